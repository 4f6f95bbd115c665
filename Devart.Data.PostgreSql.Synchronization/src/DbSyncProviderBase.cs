/*
 * Implements both halves of a sync session over one DbConnection for a named scope. GetKnowledge
 * reports the scope's replica id and stored per-peer timestamps, GetChanges builds a batch of each
 * table's changes newer than what the destination last received, and ApplyChanges writes a batch
 * and stores the source's timestamp. Every call wraps a fresh SyncConnection in BeginConnection
 * and EndConnection, so a connection already open stays open and one it opened is closed, and
 * every call reloads the scope configuration. Derived classes supply the dialect connection and
 * both transactions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;

namespace Devart.Data.Synchronization
{
  /// <summary>
  /// The provider of one scope in one database. It sends the changes of its scope that the other
  /// side has not yet got, read through the scope's select-changes functions in an enumeration
  /// transaction, and applies the other side's changes through the row functions in an application
  /// transaction, under the other side's replica id, so that they are not sent back to it.
  /// </summary>
  public abstract class DbSyncProviderBase : SyncProvider
  {
    /// <summary>
    /// Empty prefix and null schema; OpenSyncConnection turns a null into an empty string, so both
    /// mean none.
    /// </summary>
    protected DbSyncProviderBase(string scopeName, DbConnection connection)
      : this(scopeName, connection, string.Empty, null)
    {
    }

    protected DbSyncProviderBase(string scopeName, DbConnection connection, string objectPrefix, string objectSchema)
    {
      ScopeName = scopeName;
      Connection = connection;
      ObjectPrefix = objectPrefix;
      ObjectSchema = objectSchema;
    }

    public string ScopeName { get; set; }
    public DbConnection Connection { get; set; }
    public string ObjectPrefix { get; set; }
    public string ObjectSchema { get; set; }

    internal abstract SyncConnection CreateSyncConnection(DbConnection connection);

    protected abstract IDbTransaction CreateApplicationTransaction();

    protected abstract IDbTransaction CreateEnumerationTransaction();

    /// <summary>
    /// A fresh SyncConnection per call, so property changes show on the next call; every caller
    /// ends it in finally.
    /// </summary>
    SyncConnection OpenSyncConnection()
    {
      SyncConnection connection = CreateSyncConnection(Connection);
      connection.ObjectPrefix = ObjectPrefix ?? string.Empty;
      connection.ObjectSchema = ObjectSchema ?? string.Empty;
      connection.BeginConnection();
      return connection;
    }

    public override SyncKnowledge GetKnowledge()
    {
      SyncConnection connection = OpenSyncConnection();
      try
      {
        SyncProviderScopeConfiguration configuration = SyncProviderScopeConfiguration.Load(connection, ScopeName, true);
        return new SyncKnowledge(configuration.ReplicaId, configuration.Knowledge);
      }
      finally
      {
        connection.EndConnection();
      }
    }

    public override ChangeBatch GetChanges(SyncKnowledge destinationKnowledge)
    {
      SyncConnection connection = OpenSyncConnection();
      try
      {
        using (IDbTransaction transaction = CreateEnumerationTransaction())
        {
          connection.Transaction = (DbTransaction)transaction;
          long timestamp;
          // Read inside the transaction before the changes. ApplyChanges on the other side stores
          // it under this replica's id, and GetKnowledge there hands it back out, so it becomes
          // the next lower bound.
          using (DbCommand command = connection.CreateCommand("SELECT " + connection.GetFullName(SyncObjectType.TimestampFunction) + "()"))
            timestamp = Convert.ToInt64(command.ExecuteScalar());
          SyncProviderScopeConfiguration configuration = SyncProviderScopeConfiguration.Load(connection, ScopeName, true);
          long sent;
          // Stays 0 when the destination has nothing from this replica, so the first run asks for
          // changes from 0 on.
          destinationKnowledge.Received.TryGetValue(configuration.ReplicaId, out sent);
          DataSet changes = new DataSet();
          foreach (SyncProviderAdapterConfiguration adapterConfiguration in configuration.AdapterConfigurations)
            using (DbCommand command = connection.CreateProcedureCommand(adapterConfiguration.SelectChangesName))
            {
              command.Parameters["sync_min_timestamp"].Value = sent;
              command.Parameters["sync_peer"].Value = destinationKnowledge.ReplicaId;
              // The filter parameters follow the two above, in the order they were declared.
              for (int i = 0; i < adapterConfiguration.FilterParameterValues.Count; i++)
                command.Parameters[i + 2].Value = adapterConfiguration.FilterParameterValues[i] ?? DBNull.Value;
              // Named after the adapter's table, since GetRows on the receiving side finds the
              // table by that name.
              DataTable table = new DataTable(adapterConfiguration.TableName);
              using (DbDataReader reader = command.ExecuteReader())
                table.Load(reader);
              changes.Tables.Add(table);
            }
          transaction.Commit();
          return new ChangeBatch(configuration.ReplicaId, timestamp, changes);
        }
      }
      finally
      {
        connection.Transaction = null;
        connection.EndConnection();
      }
    }

    /// <summary>
    /// Inserted and updated rows are applied table by table in the scope's order, deleted rows in
    /// the reverse order; the source's timestamp is remembered in the same transaction.
    /// </summary>
    public override void ApplyChanges(ChangeBatch changes)
    {
      SyncConnection connection = OpenSyncConnection();
      // Each row function's parameters are derived once for the batch.
      Dictionary<string, DbCommand> commands = new Dictionary<string, DbCommand>();
      try
      {
        using (IDbTransaction transaction = CreateApplicationTransaction())
        {
          connection.Transaction = (DbTransaction)transaction;
          SyncProviderScopeConfiguration configuration = SyncProviderScopeConfiguration.Load(connection, ScopeName, true);
          // Runs first so that every row written below already sees the source replica as the
          // current peer.
          using (DbCommand command = connection.CreateProcedureCommand(connection.GetFullName(SyncObjectType.Procedure)))
          {
            command.Parameters["peer"].Value = changes.SourceReplicaId;
            command.ExecuteNonQuery();
          }
          List<SyncProviderAdapterConfiguration> adapterConfigurations = configuration.AdapterConfigurations;
          // Upsert per row: the update function runs first, and a result of 0 sends the row to the
          // insert function, so with id 1 stored and id 3 new, 1 is updated and 3 inserted.
          foreach (SyncProviderAdapterConfiguration adapterConfiguration in adapterConfigurations)
            foreach (DataRow row in GetRows(changes, adapterConfiguration, false))
              if (ApplyRow(connection, commands, adapterConfiguration.UpdateRowName, adapterConfiguration, row) == 0)
                ApplyRow(connection, commands, adapterConfiguration.InsertRowName, adapterConfiguration, row);
          for (int i = adapterConfigurations.Count - 1; i >= 0; i--)
            foreach (DataRow row in GetRows(changes, adapterConfigurations[i], true))
              ApplyRow(connection, commands, adapterConfigurations[i].DeleteRowName, adapterConfigurations[i], row);
          // Stored with the rows in one transaction; if any step throws, disposing the uncommitted
          // transaction rolls both back, so the batch can be applied again.
          configuration.Knowledge[changes.SourceReplicaId] = changes.Timestamp;
          configuration.SaveKnowledge(connection);
          transaction.Commit();
        }
      }
      finally
      {
        // Cached commands are disposed here whether or not the batch committed.
        foreach (DbCommand command in commands.Values)
          command.Dispose();
        connection.Transaction = null;
        connection.EndConnection();
      }
    }

    /// <summary>
    /// A batch lacking the table gives no rows; the bool prints as True or False, which the Select
    /// expression reads as a boolean literal.
    /// </summary>
    static DataRow[] GetRows(ChangeBatch changes, SyncProviderAdapterConfiguration adapterConfiguration, bool deleted)
    {
      DataTable table = changes.Changes.Tables[adapterConfiguration.TableName];
      return table == null ? new DataRow[0] : table.Select("sync_row_is_tombstone = " + deleted);
    }

    /// <summary>
    /// Reuses one command per function name across the batch. Each described column fills the
    /// parameter of its derived name only if the function has it, so a function can take a subset
    /// of the columns.
    /// </summary>
    static int ApplyRow(SyncConnection connection, Dictionary<string, DbCommand> commands, string functionName,
      SyncProviderAdapterConfiguration adapterConfiguration, DataRow row)
    {
      DbCommand command;
      if (!commands.TryGetValue(functionName, out command))
        commands.Add(functionName, command = connection.CreateProcedureCommand(functionName));
      foreach (DbSyncColumnDescription column in adapterConfiguration.Columns)
      {
        string name = connection.GetParameterName(column);
        if (command.Parameters.Contains(name))
          command.Parameters[name].Value = row[column.UnquotedName];
      }
      // Convert.ToInt32 turns a null result into 0, which makes ApplyChanges fall back to the
      // insert function.
      return Convert.ToInt32(command.ExecuteScalar());
    }
  }
}
