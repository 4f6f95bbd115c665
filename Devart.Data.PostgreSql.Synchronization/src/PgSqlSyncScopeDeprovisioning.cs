using System;
using System.Collections.Generic;
using System.Data.Common;
using Devart.Data.PostgreSql;
using Devart.Data.Synchronization;
using Devart.Data.Synchronization.Extensions;
using Microsoft.Synchronization.Data;

namespace Devart.Data.PostgreSql.Synchronization
{
  /// <summary>
  /// Provides functionality of deprovisioning synchronization scope.
  /// </summary>
  public class PgSqlSyncScopeDeprovisioning : SyncScopeDeprovisioning
  {
    /// <summary>
    /// Initializes a new instance of the PgSqlSyncScopeDeprovisioning class with the specified connection.
    /// </summary>
    /// <param name="connection">The connection that is used in the synchronization adapter for connections with the database.</param>
    public PgSqlSyncScopeDeprovisioning(PgSqlConnection connection):base(connection)
    {
    }

    internal override SyncConnection CreateSyncConnection(DbConnection connection)
    {
      return new PgSqlSyncConnection(connection);
    }

    /// <summary>
    /// Only triggers on tables that no other scope uses are dropped, because triggers on a shared
    /// table still serve those scopes.
    /// </summary>
    protected override void DropTriggers(SyncProviderScopeConfiguration configuration)
    {
      Dictionary<string, List<string>> triggers = GetUniqueScopeTriggers(configuration);
      foreach (KeyValuePair<string, List<string>> item in triggers)
        foreach (string trigger in item.Value)
          syncConnection.DropTrigger(item.Key, trigger);
    }

    /// <summary>
    /// This collects the triggers of every scope but the one given (of every scope when none is
    /// given), keyed by table. Only the first adapter seen for a table contributes its trigger names.
    /// </summary>
    private Dictionary<string, List<string>> GetDistinctStoreTriggers(SyncProviderScopeConfiguration exceptConfiguration)
    {
      Dictionary<string, List<string>> triggers = new Dictionary<string, List<string>>();
      foreach (SyncProviderScopeConfiguration c in GetAllConfigurationWithExcept(exceptConfiguration))
        foreach (SyncProviderAdapterConfiguration ac in c.AdapterConfigurations)
          if (!triggers.ContainsKey(ac.TableName))
          {
            List<string> tableTriggers = new List<string>();
            tableTriggers.AddRange(GetAdapterTriggers(ac));
            triggers.Add(ac.TableName, tableTriggers);
          }
      return triggers;
    }

    private Dictionary<string, List<string>> GetUniqueScopeTriggers(SyncProviderScopeConfiguration scopeConfiguration)
    {
      Dictionary<string, List<string>> storeTriggers = GetDistinctStoreTriggers(scopeConfiguration);
      // When only one scope exists or no scope is given, there is nothing else to protect, and the
      // triggers of every scope are dropped.
      if (ExtHelper.Count<SyncProviderScopeConfiguration>(allConfigurationsCache) == 1 || scopeConfiguration == null)
        return GetDistinctStoreTriggers(null);

      Dictionary<string, List<string>> scopeTriggers = new Dictionary<string, List<string>>();
      foreach (SyncProviderAdapterConfiguration ac in scopeConfiguration.AdapterConfigurations)
      {
        if (!scopeTriggers.ContainsKey(ac.TableName))
        {
          List<string> tableTriggers = new List<string>();
          tableTriggers.AddRange(GetAdapterTriggers(ac));
          scopeTriggers.Add(ac.TableName, tableTriggers);
        }
      }
      // Any table that another scope still tracks is removed from the list, so its triggers stay
      // in place.
      foreach (KeyValuePair<string, List<string>> item in storeTriggers)
        if (scopeTriggers.ContainsKey(item.Key))
          scopeTriggers.Remove(item.Key);

      return scopeTriggers;
    }
  }
}
