using System.Data.Common;
using Microsoft.Synchronization.Data;
using System.Collections.ObjectModel;
using Devart.Data.PostgreSql;
using Devart.Data.Synchronization;

namespace Devart.Data.PostgreSql.Synchronization
{
  /// <summary>
  /// Provides static methods to return synchronization descriptions for tables and scopes.
  /// </summary>
  public class PgSqlSyncDescriptionBuilder
  {
    /// <summary>
    /// Obtains a synchronization description for a scope with the specified name.
    /// </summary>
    /// <param name="scopeName">The specified scope name.</param>
    /// <param name="connection">The specified connection to the database.</param>
    /// <returns>The description for a synchronization scope with the specified name.</returns>
    public static DbSyncScopeDescription GetDescriptionForScope(string scopeName, PgSqlConnection connection)
    {
      // No object prefix and no schema are given, so the defaults apply when the scope's objects
      // are looked up.
      return SyncDescriptionBuilder.GetDescriptionForScope(new PgSqlSyncConnection(connection), string.Empty, string.Empty, scopeName);
    }

    /// <summary>
    /// Obtains a synchronization description for a scope with the specified name.
    /// </summary>
    /// <param name="scopeName">The specified scope name.</param>
    /// <param name="objectPrefix">The object prefix.</param>
    /// <param name="connection">The specified connection to the database.</param>
    /// <returns>The description for a synchronization scope with the specified name.</returns>
    public static DbSyncScopeDescription GetDescriptionForScope(string scopeName, string objectPrefix, PgSqlConnection connection)
    {
      // The prefix must match the one used when provisioning, otherwise the scope's objects are
      // not found.
      return SyncDescriptionBuilder.GetDescriptionForScope(new PgSqlSyncConnection(connection), objectPrefix, string.Empty, scopeName);
    }

    /// <summary>
    /// Obtains a synchronization description for a scope with the specified name and the specified object schema.
    /// </summary>
    /// <param name="scopeName">The specified scope name.</param>
    /// <param name="objectPrefix">The object prefix.</param>
    /// <param name="objectSchema">The object schema.</param>
    /// <param name="connection">The specified connection to the database.</param>
    /// <returns>The description for a synchronization scope with the specified name.</returns>
    public static DbSyncScopeDescription GetDescriptionForScope(string scopeName, string objectPrefix, string objectSchema, PgSqlConnection connection)
    {
      return SyncDescriptionBuilder.GetDescriptionForScope(new PgSqlSyncConnection(connection), objectPrefix, objectSchema, scopeName);
    }

    /// <summary>
    /// Obtains a synchronization description for a table with the specified name.
    /// </summary>
    /// <param name="tableName">The specified table name.</param>
    /// <param name="connection">The specified connection to the database.</param>
    /// <returns>The description for a synchronization table with the specified name.</returns>
    public static DbSyncTableDescription GetDescriptionForTable(string tableName, PgSqlConnection connection)
    {
      // The description is read from the live database through the PostgreSQL dialect: types,
      // lengths and primary keys.
      return SyncDescriptionBuilder.GetDescriptionForTable(new PgSqlSyncConnection(connection), tableName);
    }

    /// <summary>
    /// Obtains a synchronization description for a table with the specified name.
    /// </summary>
    /// <param name="tableName">The specified table name.</param>
    /// <param name="columnNames">The column names to get the description.</param>
    /// <param name="connection">The specified connection to the database.</param>
    /// <returns>The description for a synchronization table with the specified name.</returns>
    public static DbSyncTableDescription GetDescriptionForTable(string tableName, Collection<string> columnNames, PgSqlConnection connection)
    {
      // Only the listed columns are described. The primary key columns still have to be among them
      // for changes to be tracked.
      return SyncDescriptionBuilder.GetDescriptionForTable(new PgSqlSyncConnection(connection), tableName, columnNames);
    }
  }
}
