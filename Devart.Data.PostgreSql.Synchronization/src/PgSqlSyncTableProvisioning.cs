using System.Data.Common;
using Microsoft.Synchronization.Data;
using Devart.Data.PostgreSql;
using Devart.Data.Synchronization;

namespace Devart.Data.PostgreSql.Synchronization
{
  /// <summary>
  /// Provides functionality of provisioning synchronization scope for tables.
  /// </summary>
  public class PgSqlSyncTableProvisioning : SyncTableProvisioning
  {
    /// <summary>
    /// Initializes a new instance of the PgSqlSyncTableProvisioning class with the specified table description and specified connection. 
    /// </summary>
    /// <param name="connection">The specified connection.</param>
    /// <param name="tableDescription">The specified table description.</param>
    public PgSqlSyncTableProvisioning(PgSqlConnection connection, DbSyncTableDescription tableDescription)
      : base(new PgSqlSyncConnection(connection), tableDescription)
    {
    }

    /// <summary>
    /// This constructor is for callers that already hold a sync connection, so one wrapper is
    /// shared between scope and table provisioning.
    /// </summary>
    internal PgSqlSyncTableProvisioning(SyncConnection connection, DbSyncTableDescription tableDescription)
      : base(connection, tableDescription)
    {
    }

    /// <summary>
    /// Provisions the specified synchronization scope for tables with the specified PgSqlTransaction object.
    /// If the provisioning tables already exist, the list of columns and the list of primary keys are compared with the parameters specified in the synchronization scope.
    /// </summary>
    /// <param name="transaction">A PgSqlTransaction object to provision the tables.</param>
    public void Apply(PgSqlTransaction transaction)
    {
      // Delegates to the base logic. The public signature exists so callers pass a PostgreSQL
      // transaction.
      base.Apply(transaction);
    }
  }
}
