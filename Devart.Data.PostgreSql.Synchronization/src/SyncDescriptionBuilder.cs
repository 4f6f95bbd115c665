/*
 * Builds sync descriptions in two ways: a scope's from the configuration saved when it was
 * provisioned, and a table's by asking the connection about the live table. Each method brackets
 * its work in BeginConnection and EndConnection, with EndConnection in finally so it runs even
 * when loading or describing throws.
 */
using System.Collections.ObjectModel;
using Microsoft.Synchronization.Data;

namespace Devart.Data.Synchronization
{
  /// <summary>
  /// Describes a table from the live database, or a provisioned scope from its configuration.
  /// </summary>
  internal static class SyncDescriptionBuilder
  {
    public static DbSyncScopeDescription GetDescriptionForScope(SyncConnection connection, string objectPrefix, string objectSchema, string scopeName)
    {
      // Prefix and schema must be set before Load, because the connection builds the scope table's
      // full name from them; null becomes empty.
      connection.ObjectPrefix = objectPrefix ?? string.Empty;
      connection.ObjectSchema = objectSchema ?? string.Empty;
      connection.BeginConnection();
      try
      {
        // Throws InvalidOperationException when no such scope is stored, so an unknown name never
        // yields an empty description.
        SyncProviderScopeConfiguration configuration = SyncProviderScopeConfiguration.Load(connection, scopeName, true);
        DbSyncScopeDescription description = new DbSyncScopeDescription(scopeName);
        foreach (SyncProviderAdapterConfiguration adapterConfiguration in configuration.AdapterConfigurations)
        {
          DbSyncTableDescription table = new DbSyncTableDescription(adapterConfiguration.TableName);
          foreach (DbSyncColumnDescription column in adapterConfiguration.Columns)
            table.Columns.Add(column);
          description.Tables.Add(table);
        }
        return description;
      }
      finally
      {
        connection.EndConnection();
      }
    }

    public static DbSyncTableDescription GetDescriptionForTable(SyncConnection connection, string tableName)
    {
      return GetDescriptionForTable(connection, tableName, null);
    }

    public static DbSyncTableDescription GetDescriptionForTable(SyncConnection connection, string tableName, Collection<string> columnNames)
    {
      connection.BeginConnection();
      try
      {
        return connection.GetTableDescription(tableName, columnNames);
      }
      finally
      {
        connection.EndConnection();
      }
    }
  }
}
