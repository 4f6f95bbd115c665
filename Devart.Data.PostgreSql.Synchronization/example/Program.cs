/*
 * Each helper opens and closes its connection itself, so both connections are closed between
 * steps, and each Synchronize call builds fresh providers on them. The third run follows no new
 * edits, so its counts show whether changes applied in the second run travel back to the side they
 * came from.
 */
using System;
using Devart.Data.PostgreSql;
using Devart.Data.PostgreSql.Synchronization;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;

// Describes a table on the first database, provisions the scope on both (the second gets the table
// from the description), changes rows on each side, synchronizes both ways, then deprovisions.
class Program
{
  static void Main(string[] args)
  {
    string server = args.Length > 0 ? args[0] : "Host=localhost;Port=5432;User Id=postgres;Password=postgres";
    using (PgSqlConnection first = new PgSqlConnection(server + ";Database=sync_demo_a"))
    using (PgSqlConnection second = new PgSqlConnection(server + ";Database=sync_demo_b"))
    {
      Execute(first, "DROP TABLE IF EXISTS customer; CREATE TABLE customer (id integer PRIMARY KEY, name varchar(40) NOT NULL, city text);" +
        "INSERT INTO customer VALUES (1, 'Ann', 'Oslo'), (2, 'Bob', 'Rome')");
      Execute(second, "DROP TABLE IF EXISTS customer");

      DbSyncScopeDescription scope = new DbSyncScopeDescription("customers");
      // The table description is read once from the first database and reused for both sides, so
      // they are provisioned with the same columns and key.
      scope.Tables.Add(PgSqlSyncDescriptionBuilder.GetDescriptionForTable("customer", first));
      new PgSqlSyncScopeProvisioning(first, scope).Apply();
      new PgSqlSyncScopeProvisioning(second, scope).Apply();
      Synchronize(first, second, "first sync");

      Execute(first, "INSERT INTO customer VALUES (3, 'Cid', 'Lima'); UPDATE customer SET city = 'Bergen' WHERE id = 1");
      Execute(second, "DELETE FROM customer WHERE id = 2; INSERT INTO customer VALUES (4, 'Dee', 'Kyiv')");
      Synchronize(first, second, "after changes on both sides");
      Synchronize(first, second, "once more");
      Print(first);
      Print(second);

      // Deprovisioning is done per database and names the scope that was provisioned.
      new PgSqlSyncScopeDeprovisioning(first).DeprovisionScope("customers");
      new PgSqlSyncScopeDeprovisioning(second).DeprovisionScope("customers");
      Console.WriteLine("Deprovisioned the scope");
    }
  }

  static void Synchronize(PgSqlConnection local, PgSqlConnection remote, string title)
  {
    SyncOrchestrator orchestrator = new SyncOrchestrator();
    orchestrator.LocalProvider = new PgSqlSyncProvider("customers", local);
    orchestrator.RemoteProvider = new PgSqlSyncProvider("customers", remote);
    // The local side's changes are uploaded to the remote, then the remote's are downloaded.
    orchestrator.Direction = SyncDirectionOrder.UploadAndDownload;
    SyncOperationStatistics statistics = orchestrator.Synchronize();
    Console.WriteLine("{0}: uploaded {1}, downloaded {2}", title, statistics.UploadChangesTotal, statistics.DownloadChangesTotal);
  }

  static void Execute(PgSqlConnection connection, string sql)
  {
    // Opens and closes around one command, leaving the connection closed for the next sync call,
    // whose SyncConnection then opens it itself.
    connection.Open();
    PgSqlCommand command = connection.CreateCommand();
    command.CommandText = sql;
    command.ExecuteNonQuery();
    connection.Close();
  }

  static void Print(PgSqlConnection connection)
  {
    connection.Open();
    PgSqlCommand command = connection.CreateCommand();
    command.CommandText = "SELECT id, name, city FROM customer ORDER BY id";
    // GetString cannot read NULL; every row written here has a city.
    using (PgSqlDataReader reader = (PgSqlDataReader)command.ExecuteReader())
      while (reader.Read())
        Console.WriteLine("{0}: {1} {2}, {3}", connection.Database, reader.GetInt32(0), reader.GetString(1), reader.GetString(2));
    connection.Close();
  }
}
