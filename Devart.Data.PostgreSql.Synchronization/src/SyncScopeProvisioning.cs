/*
 * Records sync scopes in the database and creates or removes the objects behind them. Scope
 * provisioning runs in one transaction. It creates the store objects if they are absent and checks
 * that the scope name is free. Each table provisioning then creates its table, tracking table,
 * triggers and functions and returns their names, and all those names are saved as one XML row in
 * the scope info table. Deprovisioning reads every stored scope back, drops the objects of tables
 * that no other scope lists, and then deletes the scope's row or, for the whole store, the store
 * objects. Replica id and knowledge sit in their own columns beside the XML.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.IO;
using System.Xml.Serialization;
using Devart.Data.Synchronization.Extensions;
using Microsoft.Synchronization.Data;

namespace Devart.Data.Synchronization
{
  /// <summary>
  /// How a scope is provisioned; None is the plain way, from the scope's own description.
  /// </summary>
  public enum SyncScopeProvisioningType
  {
    None
  }

  /// <summary>
  /// The objects of one table in a scope, and the values of its filter parameters.
  /// </summary>
  public class SyncProviderAdapterConfiguration
  {
    public string TableName { get; set; }
    public string TrackingTableName { get; set; }
    public string InsertTriggerName { get; set; }
    public string UpdateTriggerName { get; set; }
    public string DeleteTriggerName { get; set; }
    public string SelectChangesName { get; set; }
    public string InsertRowName { get; set; }
    public string UpdateRowName { get; set; }
    public string DeleteRowName { get; set; }
    /// <summary>
    /// Copied from the table description at provisioning; GetDescriptionForScope rebuilds a table
    /// description from this list.
    /// </summary>
    public List<DbSyncColumnDescription> Columns { get; set; }
    /// <summary>
    /// Snapshot of each filter parameter's Value taken when Provision ran, in the order of
    /// FilterParameters; later changes to the parameters do not reach it.
    /// </summary>
    public List<object> FilterParameterValues { get; set; }
  }

  /// <summary>
  /// A scope as the store keeps it: its tables' objects, its replica id, and the last timestamp it
  /// has received from each other replica.
  /// </summary>
  public class SyncProviderScopeConfiguration
  {
    /// <summary>
    /// Built once for the type; it writes ScopeName and AdapterConfigurations and skips the two
    /// XmlIgnore properties, which Load and SaveKnowledge keep in their own columns.
    /// </summary>
    static readonly XmlSerializer serializer = new XmlSerializer(typeof(SyncProviderScopeConfiguration));

    public SyncProviderScopeConfiguration()
    {
      // Created here so Apply can add adapter configurations straight away, without a null check.
      AdapterConfigurations = new List<SyncProviderAdapterConfiguration>();
    }

    public string ScopeName { get; set; }
    public List<SyncProviderAdapterConfiguration> AdapterConfigurations { get; set; }
    [XmlIgnore]
    public string ReplicaId { get; set; }
    [XmlIgnore]
    public Dictionary<string, long> Knowledge { get; set; }

    /// <summary>
    /// The configurations of the store, or of the named scope only.
    /// </summary>
    internal static List<SyncProviderScopeConfiguration> Load(SyncConnection connection, string scopeName)
    {
      // A null scopeName makes COALESCE compare scope_name with itself, so every row with a
      // non-null name matches; a given name matches only its own rows, ordered by scope_name.
      List<SyncProviderScopeConfiguration> configurations = new List<SyncProviderScopeConfiguration>();
      using (DbCommand command = connection.CreateCommand("SELECT scope_config, scope_id, scope_knowledge FROM " +
        connection.GetFullName(SyncObjectType.ScopeInfoTable) + " WHERE scope_name = COALESCE(:scope_name, scope_name) ORDER BY scope_name",
        "scope_name", scopeName))
      using (DbDataReader reader = command.ExecuteReader())
        while (reader.Read())
        {
          // Column 0 holds the XML written by Insert; ReplicaId and Knowledge are then filled from
          // columns 1 and 2.
          SyncProviderScopeConfiguration configuration = (SyncProviderScopeConfiguration)serializer.Deserialize(new StringReader(reader.GetString(0)));
          configuration.ReplicaId = reader.GetString(1);
          configuration.Knowledge = new Dictionary<string, long>();
          // A NULL column or an empty string gives an empty dictionary. Example: "r1=40;r2=7"
          // splits into "r1=40" and "r2=7", giving r1→40 and r2→7. A repeated id makes Add throw,
          // and a non-numeric value makes long.Parse throw.
          foreach (string item in (reader.IsDBNull(2) ? string.Empty : reader.GetString(2)).Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            configuration.Knowledge.Add(item.Split('=')[0], long.Parse(item.Split('=')[1]));
          configurations.Add(configuration);
        }
      return configurations;
    }

    internal static SyncProviderScopeConfiguration Load(SyncConnection connection, string scopeName, bool provisioned)
    {
      // Without the store there can be no scope, so the scope table is not queried.
      List<SyncProviderScopeConfiguration> configurations = connection.StoreExists() ?
        Load(connection, scopeName) : new List<SyncProviderScopeConfiguration>();
      // provisioned=true demands at least one row and false demands none; either mismatch throws.
      // Apply uses the false form only to check that the name is free.
      if (provisioned != (configurations.Count > 0))
        throw new InvalidOperationException(string.Format(provisioned ? "The scope {0} is not provisioned." : "The scope {0} is already provisioned.", scopeName));
      // Rows matching one name are the same scope, so the first is returned; the false case has
      // nothing to return.
      return provisioned ? configurations[0] : null;
    }

    internal void Insert(SyncConnection connection)
    {
      // Writes only the XML and a fresh Guid as scope_id; scope_knowledge is not written here, and
      // Load reads a NULL there as no knowledge.
      StringWriter writer = new StringWriter();
      serializer.Serialize(writer, this);
      using (DbCommand command = connection.CreateCommand("INSERT INTO " + connection.GetFullName(SyncObjectType.ScopeInfoTable) +
        " (scope_name, scope_id, scope_config) VALUES (:scope_name, :scope_id, :scope_config)",
        "scope_name", ScopeName, "scope_id", Guid.NewGuid().ToString(), "scope_config", writer.ToString()))
        command.ExecuteNonQuery();
    }

    internal void SaveKnowledge(SyncConnection connection)
    {
      // Knowledge must be set before this call. This is the inverse of Load's parsing: {r1→40,
      // r2→7} is stored as "r1=40;r2=7", and an empty dictionary as an empty string, which Load
      // reads back as empty.
      List<string> items = new List<string>();
      foreach (KeyValuePair<string, long> item in Knowledge)
        items.Add(item.Key + "=" + item.Value);
      using (DbCommand command = connection.CreateCommand("UPDATE " + connection.GetFullName(SyncObjectType.ScopeInfoTable) +
        " SET scope_knowledge = :scope_knowledge WHERE scope_name = :scope_name", "scope_knowledge", string.Join(";", items), "scope_name", ScopeName))
        command.ExecuteNonQuery();
    }

    internal void Delete(SyncConnection connection)
    {
      // Removes only the scope's row; its tables' objects are dropped by SyncScopeDeprovisioning
      // before this.
      using (DbCommand command = connection.CreateCommand("DELETE FROM " + connection.GetFullName(SyncObjectType.ScopeInfoTable) +
        " WHERE scope_name = :scope_name", "scope_name", ScopeName))
        command.ExecuteNonQuery();
    }
  }

  /// <summary>
  /// Provisions one table: the table itself where the database lacks it, its tracking table filled
  /// from the existing rows, its triggers and its sync functions. Objects that another scope has
  /// already created for the table are kept as they are.
  /// </summary>
  public abstract class SyncTableProvisioning
  {
    internal readonly SyncConnection syncConnection;
    readonly DbSyncTableDescription tableDescription;
    /// <summary>
    /// Filled by the caller before Apply or Provision; both collections are handed to the object
    /// templates.
    /// </summary>
    readonly Collection<DbSyncColumnDescription> filterColumns = new Collection<DbSyncColumnDescription>();
    readonly Collection<DbParameter> filterParameters = new Collection<DbParameter>();

    internal SyncTableProvisioning(SyncConnection connection, DbSyncTableDescription tableDescription)
    {
      syncConnection = connection;
      this.tableDescription = tableDescription;
    }

    public DbSyncTableDescription TableDescription { get { return tableDescription; } }

    /// <summary>Columns copied into the tracking table, so that FilterClause can read them as side."column".</summary>
    public Collection<DbSyncColumnDescription> FilterColumns { get { return filterColumns; } }

    /// <summary>A condition on the tracking table "side" and the filter parameters; only matching rows are sent.</summary>
    public string FilterClause { get; set; }

    /// <summary>The arguments FilterClause takes, with the values this scope sends them.</summary>
    public Collection<DbParameter> FilterParameters { get { return filterParameters; } }

    /// <summary>
    /// Creates the store objects and one table's objects inside a transaction the caller owns,
    /// which this method neither commits nor rolls back. The configuration Provision returns is
    /// discarded, so no scope row is written. The transaction is cleared in finally so later
    /// commands do not pick it up.
    /// </summary>
    protected void Apply(DbTransaction transaction)
    {
      syncConnection.BeginConnection();
      syncConnection.Transaction = transaction;
      try
      {
        if (!syncConnection.StoreExists())
          syncConnection.CreateStoreObjects();
        Provision();
      }
      finally
      {
        syncConnection.Transaction = null;
        syncConnection.EndConnection();
      }
    }

    internal SyncProviderAdapterConfiguration Provision()
    {
      // Every object name below is derived from this resolved table name. Two scopes provisioning
      // the same table therefore compute the same names, which lets the existence checks below
      // skip objects another scope made.
      string table = syncConnection.GetTableName(tableDescription.LocalName);
      SyncProviderAdapterConfiguration configuration = new SyncProviderAdapterConfiguration();
      configuration.TableName = table;
      configuration.TrackingTableName = syncConnection.GetTableObjectName(SyncObjectType.TrackingTable, table);
      configuration.InsertTriggerName = syncConnection.GetTableObjectName(SyncObjectType.InsertTrigger, table);
      configuration.UpdateTriggerName = syncConnection.GetTableObjectName(SyncObjectType.UpdateTrigger, table);
      configuration.DeleteTriggerName = syncConnection.GetTableObjectName(SyncObjectType.DeleteTrigger, table);
      configuration.SelectChangesName = syncConnection.GetTableObjectName(SyncObjectType.SelectChanges, table);
      configuration.InsertRowName = syncConnection.GetTableObjectName(SyncObjectType.InsertRow, table);
      configuration.UpdateRowName = syncConnection.GetTableObjectName(SyncObjectType.UpdateRow, table);
      configuration.DeleteRowName = syncConnection.GetTableObjectName(SyncObjectType.DeleteRow, table);
      configuration.Columns = new List<DbSyncColumnDescription>(tableDescription.Columns);
      // Only the values are recorded; the parameter objects themselves go to the templates below.
      configuration.FilterParameterValues = new List<object>();
      foreach (DbParameter parameter in filterParameters)
        configuration.FilterParameterValues.Add(parameter.Value);

      string trackingTableShort;
      string schema;
      // The templates need only the short tracking table name; the schema part is discarded.
      syncConnection.ParseObjectName(configuration.TrackingTableName, out schema, out trackingTableShort);
      TableTemplateParameters parameters = syncConnection.CreateTableTemplateParameters(table, configuration.TrackingTableName, trackingTableShort,
        tableDescription.Columns, filterColumns, filterParameters, FilterClause);

      // An existing table is never altered. It must match the description's columns and primary
      // key; otherwise provisioning stops with an exception before any tracking object is made.
      if (!syncConnection.TableExists(table))
        syncConnection.CreateObject(SyncObjectType.Table, table, parameters);
      else if (!syncConnection.TableMatches(tableDescription))
        throw new InvalidOperationException(string.Format("The table {0} exists with other columns or primary key than its description.", table));

      // The table must exist before triggers are attached to it. Each object is created only when
      // it is absent.
      if (!syncConnection.ObjectExists(SyncObjectType.TrackingTable, configuration.TrackingTableName))
        syncConnection.CreateObject(SyncObjectType.TrackingTable, configuration.TrackingTableName, parameters);
      CreateTrigger(SyncObjectType.InsertTrigger, table, configuration.InsertTriggerName, parameters);
      CreateTrigger(SyncObjectType.UpdateTrigger, table, configuration.UpdateTriggerName, parameters);
      CreateTrigger(SyncObjectType.DeleteTrigger, table, configuration.DeleteTriggerName, parameters);
      CreateProcedure(SyncObjectType.SelectChanges, configuration.SelectChangesName, parameters);
      CreateProcedure(SyncObjectType.InsertRow, configuration.InsertRowName, parameters);
      CreateProcedure(SyncObjectType.UpdateRow, configuration.UpdateRowName, parameters);
      CreateProcedure(SyncObjectType.DeleteRow, configuration.DeleteRowName, parameters);
      return configuration;
    }

    void CreateTrigger(SyncObjectType type, string table, string name, TableTemplateParameters parameters)
    {
      // Triggers are looked up by table and name, other objects by type and name.
      if (!syncConnection.TriggerExists(table, name))
        syncConnection.CreateObject(type, name, parameters);
    }

    void CreateProcedure(SyncObjectType type, string name, TableTemplateParameters parameters)
    {
      if (!syncConnection.ObjectExists(type, name))
        syncConnection.CreateObject(type, name, parameters);
    }
  }

  /// <summary>
  /// Provisions a scope in one transaction: the store objects where the database lacks them, each
  /// table, and the scope's configuration.
  /// </summary>
  public abstract class SyncScopeProvisioning
  {
    internal readonly SyncConnection syncConnection;
    readonly DbConnection connection;
    readonly Collection<SyncTableProvisioning> tables = new Collection<SyncTableProvisioning>();
    /// <summary>
    /// Null until a description is given; Apply reads its ScopeName, so one must be set before
    /// Apply.
    /// </summary>
    DbSyncScopeDescription scopeDescription;

    protected SyncScopeProvisioning(DbConnection connection, DbSyncScopeDescription scopeDescription, SyncScopeProvisioningType provisioningType)
    {
      this.connection = connection;
      syncConnection = CreateSyncConnection(connection);
      ProvisioningType = provisioningType;
      // A null description leaves Tables empty for the caller to populate later.
      if (scopeDescription != null)
        PopulateFromScopeDescription(scopeDescription);
    }

    internal abstract SyncConnection CreateSyncConnection(DbConnection connection);

    protected abstract SyncTableProvisioning CreateTableProvisioning(DbConnection connection, DbSyncTableDescription tableDescription);

    public SyncScopeProvisioningType ProvisioningType { get; private set; }

    /// <summary>The provisioning of each table of the scope, where its filter is set.</summary>
    public Collection<SyncTableProvisioning> Tables { get { return tables; } }

    public string ObjectPrefix
    {
      get { return syncConnection.ObjectPrefix; }
      set { syncConnection.ObjectPrefix = value ?? string.Empty; }
    }

    public string ObjectSchema
    {
      get { return syncConnection.ObjectSchema; }
      set { syncConnection.ObjectSchema = value ?? string.Empty; }
    }

    /// <summary>
    /// Replaces every table provisioning, so filters set on earlier entries of Tables are lost.
    /// </summary>
    public void PopulateFromScopeDescription(DbSyncScopeDescription scopeDescription)
    {
      this.scopeDescription = scopeDescription;
      tables.Clear();
      foreach (DbSyncTableDescription tableDescription in scopeDescription.Tables)
        tables.Add(CreateTableProvisioning(connection, tableDescription));
    }

    public void Apply()
    {
      syncConnection.BeginConnection();
      try
      {
        // Every step shares this transaction. If any check, table or the configuration insert
        // throws, the transaction is disposed uncommitted and nothing is kept.
        using (DbTransaction transaction = connection.BeginTransaction())
        {
          syncConnection.Transaction = transaction;
          if (!syncConnection.StoreExists())
            syncConnection.CreateStoreObjects();
          // Throws if a row with this scope name already exists; the return value is null and
          // ignored.
          SyncProviderScopeConfiguration.Load(syncConnection, scopeDescription.ScopeName, false);
          SyncProviderScopeConfiguration configuration = new SyncProviderScopeConfiguration();
          configuration.ScopeName = scopeDescription.ScopeName;
          foreach (SyncTableProvisioning table in tables)
            configuration.AdapterConfigurations.Add(table.Provision());
          // Inserted after all tables so the row lists every table's object names, in the order of
          // Tables.
          configuration.Insert(syncConnection);
          transaction.Commit();
        }
      }
      finally
      {
        syncConnection.Transaction = null;
        syncConnection.EndConnection();
      }
    }
  }

  /// <summary>
  /// Removes a scope, or the whole store: the triggers, sync functions and tracking tables of the
  /// tables that no other scope uses, and the scope's configuration; for the store, its objects too.
  /// </summary>
  public abstract class SyncScopeDeprovisioning
  {
    internal readonly SyncConnection syncConnection;
    readonly DbConnection connection;
    /// <summary>
    /// Every scope read at the start of the current Deprovision, including the one being removed.
    /// GetAllConfigurationWithExcept reads it, so it is filled only from that point on.
    /// </summary>
    protected IEnumerable<SyncProviderScopeConfiguration> allConfigurationsCache;

    protected SyncScopeDeprovisioning(DbConnection connection)
    {
      this.connection = connection;
      syncConnection = CreateSyncConnection(connection);
    }

    internal abstract SyncConnection CreateSyncConnection(DbConnection connection);

    /// <summary>
    /// Receives the configuration being removed, or null when the whole store is removed.
    /// </summary>
    protected abstract void DropTriggers(SyncProviderScopeConfiguration configuration);

    public string ObjectPrefix
    {
      get { return syncConnection.ObjectPrefix; }
      set { syncConnection.ObjectPrefix = value ?? string.Empty; }
    }

    public string ObjectSchema
    {
      get { return syncConnection.ObjectSchema; }
      set { syncConnection.ObjectSchema = value ?? string.Empty; }
    }

    public void DeprovisionScope(string scopeName)
    {
      Deprovision(scopeName);
    }

    public void DeprovisionStore()
    {
      // A null name makes Deprovision act on every scope and then drop the store objects.
      Deprovision(null);
    }

    void Deprovision(string scopeName)
    {
      syncConnection.BeginConnection();
      try
      {
        using (DbTransaction transaction = connection.BeginTransaction())
        {
          syncConnection.Transaction = transaction;
          allConfigurationsCache = syncConnection.StoreExists() ?
            SyncProviderScopeConfiguration.Load(syncConnection, null) : new List<SyncProviderScopeConfiguration>();
          SyncProviderScopeConfiguration configuration = null;
          // Linear search with ordinal string comparison; if several entries share the name, the
          // last one is kept.
          foreach (SyncProviderScopeConfiguration c in allConfigurationsCache)
            if (c.ScopeName == scopeName)
              configuration = c;
          // A name that matches nothing stops here, before anything is dropped; the store case
          // passes even when there are no scopes.
          if (scopeName != null && configuration == null)
            throw new InvalidOperationException(string.Format("The scope {0} is not provisioned.", scopeName));

          DropTriggers(configuration);
          // Collects the tables still listed by other scopes, whose shared objects must survive.
          // In the store case this holds every table but is not consulted.
          List<string> otherTables = new List<string>();
          foreach (SyncProviderScopeConfiguration c in GetAllConfigurationWithExcept(configuration))
            foreach (SyncProviderAdapterConfiguration ac in c.AdapterConfigurations)
              otherTables.Add(ac.TableName);
          // Example: with scopes A{orders, items} and B{orders}, removing A drops only the
          // functions and tracking table of items and keeps those of orders for B. Removing the
          // store drops them for every table of every scope. Triggers are left to DropTriggers.
          foreach (SyncProviderScopeConfiguration c in configuration == null ? allConfigurationsCache : new SyncProviderScopeConfiguration[] { configuration })
            foreach (SyncProviderAdapterConfiguration ac in c.AdapterConfigurations)
              if (configuration == null || !otherTables.Contains(ac.TableName))
              {
                syncConnection.DropObject(SyncObjectType.SelectChanges, ac.SelectChangesName);
                syncConnection.DropObject(SyncObjectType.InsertRow, ac.InsertRowName);
                syncConnection.DropObject(SyncObjectType.UpdateRow, ac.UpdateRowName);
                syncConnection.DropObject(SyncObjectType.DeleteRow, ac.DeleteRowName);
                syncConnection.DropObject(SyncObjectType.TrackingTable, ac.TrackingTableName);
              }

          // Removing a scope keeps the store; removing the store drops the store objects instead
          // of a single row.
          if (configuration != null)
            configuration.Delete(syncConnection);
          else
            syncConnection.DropStoreObjects();
          transaction.Commit();
        }
      }
      finally
      {
        syncConnection.Transaction = null;
        syncConnection.EndConnection();
      }
    }

    /// <summary>
    /// Every configuration of the store but the given one; all of them when it is null.
    /// </summary>
    protected IEnumerable<SyncProviderScopeConfiguration> GetAllConfigurationWithExcept(SyncProviderScopeConfiguration exceptConfiguration)
    {
      // Compares by reference, which works because the argument comes from the same cache; a null
      // argument excludes nothing.
      return ExtHelper.Where<SyncProviderScopeConfiguration>(allConfigurationsCache, c => c != exceptConfiguration);
    }

    /// <summary>
    /// The three trigger names of one table, in insert, update, delete order, for DropTriggers
    /// implementations.
    /// </summary>
    protected IEnumerable<string> GetAdapterTriggers(SyncProviderAdapterConfiguration adapterConfiguration)
    {
      return new string[] { adapterConfiguration.InsertTriggerName, adapterConfiguration.UpdateTriggerName, adapterConfiguration.DeleteTriggerName };
    }
  }
}
