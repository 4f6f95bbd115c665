using Microsoft.Synchronization.Data;
using Devart.Data.PostgreSql;
using System.Data.Common;
using Devart.Data.Synchronization;

namespace Devart.Data.PostgreSql.Synchronization
{
  /// <summary>
  /// Provides functionality of provisioning synchronization scope.
  /// </summary>
  public class PgSqlSyncScopeProvisioning : SyncScopeProvisioning
  {
    /// <summary>
    /// Initializes a new instance of the PgSqlSyncScopeProvisioning class with the specified connection.
    /// </summary>
    /// <param name="connection">The specified connection.</param>
    public PgSqlSyncScopeProvisioning(PgSqlConnection connection)
      : this (connection, null, SyncScopeProvisioningType.None)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PgSqlSyncScopeProvisioning class with the specified connection and scope description.
    /// </summary>
    /// <param name="connection">The specified connection.</param>
    /// <param name="scopeDescription">The specified scope description.</param>
    public PgSqlSyncScopeProvisioning(PgSqlConnection connection, DbSyncScopeDescription scopeDescription)
      : this(connection, scopeDescription, SyncScopeProvisioningType.None)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PgSqlSyncScopeProvisioning class with the specified connection and provisioning type of synchronization scope.
    /// </summary>
    /// <param name="connection">The specified connection.</param>
    /// <param name="provisioningType">The provisioning type of synchronization scope.</param>
    public PgSqlSyncScopeProvisioning(PgSqlConnection connection, SyncScopeProvisioningType provisioningType)
      : this(connection, null, provisioningType)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PgSqlSyncScopeProvisioning class with the specified connection, scope description and provisioning type of synchronization scope.
    /// </summary>
    /// <param name="connection">The specified connection.</param>
    /// <param name="scopeDescription">The specified scope description.</param>
    /// <param name="provisioningType">The provisioning type of synchronization scope.</param>
    public PgSqlSyncScopeProvisioning(PgSqlConnection connection, DbSyncScopeDescription scopeDescription, SyncScopeProvisioningType provisioningType)
      : base(connection, scopeDescription, provisioningType)
    {
    }

    /// <summary>
    /// The plain connection is wrapped in the PostgreSQL dialect before the base class uses it.
    /// </summary>
    internal override SyncConnection CreateSyncConnection(DbConnection connection)
    {
      return new PgSqlSyncConnection(connection);
    }

    /// <summary>
    /// Creates an instance of SyncTableProvisioning class.
    /// </summary>
    /// <param name="connection">The connection object to be supplied to SyncTableProvisioning.ctor.</param>
    /// <param name="tableDescription">The table synchronization description to be supplied to SyncTableProvisioning.ctor.</param>
    /// <returns>SyncTableProvisioning object</returns>
    protected override SyncTableProvisioning CreateTableProvisioning(DbConnection connection, DbSyncTableDescription tableDescription)
    {
      // The dialect connection from this provisioning object is reused, and the connection
      // argument is ignored, so all tables share one wrapper and its settings.
      return new PgSqlSyncTableProvisioning(syncConnection, tableDescription);
    }
  }
}
