using System;
using System.Data;
using Devart.Data.PostgreSql;
using Devart.Data.PostgreSql.Synchronization;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Xunit;

namespace Tests
{
  public class SyncTests : IDisposable
  {
    const string A = "sync_a", B = "sync_b";
    readonly PgSqlConnection a, b;

    public SyncTests()
    {
      TestDatabase.Create(A, @"CREATE TABLE product (id integer PRIMARY KEY, ""Name"" varchar(40) NOT NULL, price numeric(10,2), region text);
INSERT INTO product VALUES (1, 'Pen', 1.50, 'north'), (2, 'Ink', 3.00, 'south');");
      TestDatabase.Create(B, null);
      a = new PgSqlConnection(TestDatabase.ConnectionString(A));
      b = new PgSqlConnection(TestDatabase.ConnectionString(B));
    }

    public void Dispose()
    {
      a.Dispose();
      b.Dispose();
    }

    DbSyncScopeDescription Provision(string scopeName)
    {
      DbSyncScopeDescription scope = new DbSyncScopeDescription(scopeName);
      scope.Tables.Add(PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", a));
      new PgSqlSyncScopeProvisioning(a, scope).Apply();
      new PgSqlSyncScopeProvisioning(b, scope).Apply();
      return scope;
    }

    SyncOperationStatistics Synchronize(string scopeName, SyncDirectionOrder direction)
    {
      SyncOrchestrator orchestrator = new SyncOrchestrator();
      orchestrator.LocalProvider = new PgSqlSyncProvider(scopeName, a);
      orchestrator.RemoteProvider = new PgSqlSyncProvider(scopeName, b);
      orchestrator.Direction = direction;
      return orchestrator.Synchronize();
    }

    static string Rows(string database)
    {
      return (string)TestDatabase.Scalar(database, "SELECT string_agg(id || ':' || \"Name\" || ':' || coalesce(price::text, '-'), ',' ORDER BY id) FROM product");
    }

    [Fact]
    public void SynchronizesBothWaysAndSendsNothingTheSecondTime()
    {
      Provision("products");
      SyncOperationStatistics first = Synchronize("products", SyncDirectionOrder.Upload);
      Assert.Equal(2, first.UploadChangesTotal);
      Assert.Equal(Rows(A), Rows(B));

      TestDatabase.Execute(A, "INSERT INTO product VALUES (3, 'Pad', NULL, 'north'); UPDATE product SET price = 2 WHERE id = 1");
      TestDatabase.Execute(B, "DELETE FROM product WHERE id = 2; INSERT INTO product VALUES (4, 'Cap', 9, 'east')");
      SyncOperationStatistics second = Synchronize("products", SyncDirectionOrder.UploadAndDownload);
      Assert.Equal(2, second.UploadChangesTotal);
      Assert.Equal(2, second.DownloadChangesTotal);
      Assert.Equal("1:Pen:2.00,3:Pad:-,4:Cap:9.00", Rows(A));
      Assert.Equal(Rows(A), Rows(B));

      SyncOperationStatistics third = Synchronize("products", SyncDirectionOrder.DownloadAndUpload);
      Assert.Equal(0, third.UploadChangesTotal + third.DownloadChangesTotal);
    }
  }
}
