/*
 * Exercises change tracking and synchronization between two PostgreSQL databases: sync_a starts
 * with two product rows and sync_b starts empty. Provision describes product from A and applies
 * that one scope description to both sides. Synchronize puts a provider for each database into an
 * orchestrator, with A as local and B as remote, so Upload moves A's changes to B and Download
 * moves B's changes to A. Results are checked with catalog and table queries run through
 * TestDatabase on fresh connections. The constructor rebuilds both databases, so each test starts
 * from the same two rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using Devart.Data.PostgreSql;
using Devart.Data.PostgreSql.Synchronization;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Data;
using Npgsql;
using Xunit;

namespace Tests
{
  public class SyncTests : IDisposable
  {
    /// <summary>
    /// A is the local side and B the remote side in every orchestrator built here.
    /// </summary>
    const string A = "sync_a", B = "sync_b";
    readonly PgSqlConnection a, b;

    public SyncTests()
    {
      TestDatabase.Create(A, @"CREATE TABLE product (id integer PRIMARY KEY, ""Name"" varchar(40) NOT NULL, price numeric(10,2), region text, shipped date);
INSERT INTO product VALUES (1, 'Pen', 1.50, 'north', '2026-03-01'), (2, 'Ink', 3.00, 'south', '2026-03-02');");
      // B gets no tables, so provisioning has to create product there from A's description.
      TestDatabase.Create(B, null);
      // The connections stay closed here; only ProvisionsATableInTheCallersTransaction opens one
      // itself.
      a = new PgSqlConnection(TestDatabase.ConnectionString(A));
      b = new PgSqlConnection(TestDatabase.ConnectionString(B));
    }

    public void Dispose()
    {
      a.Dispose();
      b.Dispose();
    }

    /// <summary>
    /// Both sides get the same description built from A's table, so B receives a product table with
    /// matching columns, which ProvisionsStoreTablesTriggersFunctionsAndConfiguration checks.
    /// </summary>
    void Provision(string scopeName)
    {
      DbSyncScopeDescription scope = new DbSyncScopeDescription(scopeName);
      scope.Tables.Add(PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", a));
      new PgSqlSyncScopeProvisioning(a, scope).Apply();
      new PgSqlSyncScopeProvisioning(b, scope).Apply();
    }

    SyncOperationStatistics Synchronize(string scopeName, SyncDirectionOrder direction)
    {
      SyncOrchestrator orchestrator = new SyncOrchestrator();
      orchestrator.LocalProvider = new PgSqlSyncProvider(scopeName, a);
      orchestrator.RemoteProvider = new PgSqlSyncProvider(scopeName, b);
      orchestrator.Direction = direction;
      return orchestrator.Synchronize();
    }

    /// <summary>
    /// The unboxing cast needs the scalar to be a bigint, which count(*) yields; it fails if the
    /// query returns no row.
    /// </summary>
    static long Count(string database, string sql)
    {
      return (long)TestDatabase.Scalar(database, sql);
    }

    static long Functions(string database, string pattern)
    {
      // The pattern is sent as a parameter. Callers escape underscores as \\_ so LIKE matches them
      // literally: product\\_%\\_row matches product_x_row but not productxrow.
      return (long)TestDatabase.Scalar(database, "SELECT count(*) FROM pg_proc WHERE proname LIKE @pattern", new NpgsqlParameter("pattern", pattern));
    }

    static string Rows(string database)
    {
      // Renders the table as one comparable string, with rows ordered by id as id:Name:price. A
      // null price becomes -, and :shipped is added only when shipped is non-null, so row 3 with
      // neither becomes 3:Pad:-. An empty table yields null.
      return (string)TestDatabase.Scalar(database, "SELECT string_agg(id || ':' || \"Name\" || ':' || coalesce(price::text, '-') || coalesce(':' || shipped, ''), ',' ORDER BY id) FROM product");
    }

    [Fact]
    public void SynchronizesBothWaysAndSendsNothingTheSecondTime()
    {
      Provision("products");
      // The first upload sends both seeded rows to B.
      SyncOperationStatistics first = Synchronize("products", SyncDirectionOrder.Upload);
      Assert.Equal(2, first.UploadChangesTotal);
      Assert.Equal(Rows(A), Rows(B));

      // Changes are made on both sides between syncs: A inserts row 3 and updates row 1, while B
      // deletes row 2 and inserts row 4. That gives two changes in each direction.
      TestDatabase.Execute(A, "INSERT INTO product VALUES (3, 'Pad', NULL, 'north'); UPDATE product SET price = 2 WHERE id = 1");
      TestDatabase.Execute(B, "DELETE FROM product WHERE id = 2; INSERT INTO product VALUES (4, 'Cap', 9, 'east')");
      SyncOperationStatistics second = Synchronize("products", SyncDirectionOrder.UploadAndDownload);
      Assert.Equal(2, second.UploadChangesTotal);
      Assert.Equal(2, second.DownloadChangesTotal);
      // Row 2 is gone from A and row 4 has arrived there, and row 1 carries A's new price.
      Assert.Equal("1:Pen:2.00:2026-03-01,3:Pad:-,4:Cap:9.00", Rows(A));
      Assert.Equal(Rows(A), Rows(B));

      // A third run in the other order must find nothing new, which shows that changes applied on
      // one side are not sent back.
      SyncOperationStatistics third = Synchronize("products", SyncDirectionOrder.DownloadAndUpload);
      Assert.Equal(0, third.UploadChangesTotal + third.DownloadChangesTotal);
    }

    [Fact]
    public void DescribesAllOrTheListedColumnsOfATable()
    {
      // Composite key with quoted mixed-case names; used below to describe a single listed column.
      TestDatabase.Execute(A, "CREATE TABLE \"Item\" (\"ItemId\" integer, code char(4), PRIMARY KEY (\"ItemId\", code))");
      DbSyncTableDescription product = PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", a);
      // Columns follow table order, and UnquotedName keeps the case of the quoted Name column.
      Assert.Equal(new[] { "id", "Name", "price", "region", "shipped" }, Array.ConvertAll(ToArray(product), c => c.UnquotedName));
      DbSyncColumnDescription name = product.Columns[1], price = product.Columns[2];
      Assert.True(product.Columns[0].IsPrimaryKey && !product.Columns[0].IsNullable);
      Assert.Equal("character varying", name.Type);
      // Size is a string holding the varchar length.
      Assert.Equal("40", name.Size);
      Assert.False(name.IsNullable || name.IsPrimaryKey);
      Assert.Equal("numeric", price.Type);
      Assert.Equal(10, price.Precision);
      Assert.Equal(2, price.Scale);
      Assert.True(price.IsNullable);
      // region is text, which has no length, so its Size is null.
      Assert.Null(product.Columns[3].Size);

      // The table name is passed quoted and only the listed column code is described. It stays
      // flagged as a key column even though ItemId is left out.
      DbSyncTableDescription item = PgSqlSyncDescriptionBuilder.GetDescriptionForTable("\"Item\"", new Collection<string> { "code" }, a);
      Assert.Single(item.Columns);
      Assert.Equal("character", item.Columns[0].Type);
      Assert.True(item.Columns[0].IsPrimaryKey);
    }

    /// <summary>
    /// Copies the column collection into an array so that Array.ConvertAll can map it.
    /// </summary>
    static DbSyncColumnDescription[] ToArray(DbSyncTableDescription table)
    {
      DbSyncColumnDescription[] columns = new DbSyncColumnDescription[table.Columns.Count];
      table.Columns.CopyTo(columns, 0);
      return columns;
    }

    [Fact]
    public void ProvisionsStoreTablesTriggersFunctionsAndConfiguration()
    {
      Provision("products");
      foreach (string database in new[] { A, B })
      {
        // Each provisioned database gets one sync_sequence and a scope info row. product gets
        // three non-internal triggers with three trigger functions, plus four more functions
        // matched by the _row and select_changes patterns.
        Assert.Equal(1L, Count(database, "SELECT count(*) FROM pg_sequences WHERE sequencename = 'sync_sequence'"));
        Assert.Equal(1L, Count(database, "SELECT count(*) FROM sync_scope_info_table WHERE scope_name = 'products'"));
        Assert.Equal(3L, Count(database, "SELECT count(*) FROM pg_trigger WHERE tgrelid = 'product'::regclass AND NOT tgisinternal"));
        Assert.Equal(3L, Functions(database, "product\\_%\\_trigger\\_func"));
        Assert.Equal(4L, Functions(database, "product\\_%\\_row") + Functions(database, "product\\_select\\_changes"));
      }
      // The tracking table covers rows that existed at provisioning: A already held two, while B's
      // product table was created empty.
      Assert.Equal(2L, Count(A, "SELECT count(*) FROM product_tracking_table"));
      Assert.Equal(0L, Count(B, "SELECT count(*) FROM product_tracking_table"));
      // B's product table, created by provisioning, must describe to the same column count as A's.
      Assert.Equal(PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", a).Columns.Count,
        PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", b).Columns.Count);

      TestDatabase.Execute(B, "INSERT INTO product VALUES (7, 'Box', 1, 'west'), (8, 'Bag', 2, 'west')");
      // The timestamp is read right after the insert so it can be compared with its value after
      // the update.
      long inserted = Count(B, "SELECT sync_timestamp FROM product_tracking_table WHERE id = 7");
      TestDatabase.Execute(B, "UPDATE product SET price = 5 WHERE id = 7; DELETE FROM product WHERE id = 8");
      Assert.True(Count(B, "SELECT sync_timestamp FROM product_tracking_table WHERE id = 7") > inserted);
      // Deleted row 8 stays in the tracking table as a tombstone, while updated row 7 does not.
      Assert.Equal("7:false,8:true", TestDatabase.Scalar(B, "SELECT string_agg(id || ':' || sync_row_is_tombstone, ',' ORDER BY id) FROM product_tracking_table"));
    }

    [Fact]
    public void RefusesAnExistingTableWithOtherColumnsOrKey()
    {
      DbSyncScopeDescription scope = new DbSyncScopeDescription("products");
      scope.Tables.Add(PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", a));
      // This B table has A's columns but makes Name the key instead of id; the next one keeps id
      // as key but has other columns. Both must be refused.
      TestDatabase.Execute(B, "CREATE TABLE product (id integer, \"Name\" varchar(40) PRIMARY KEY, price numeric(10,2), region text, shipped date)");
      Assert.Throws<InvalidOperationException>(() => new PgSqlSyncScopeProvisioning(b, scope).Apply());
      TestDatabase.Execute(B, "DROP TABLE product; CREATE TABLE product (id integer PRIMARY KEY, title text)");
      Assert.Throws<InvalidOperationException>(() => new PgSqlSyncScopeProvisioning(b, scope).Apply());
      // A refused Apply must leave no sync or tracking objects behind in B.
      Assert.Equal(0L, Count(B, "SELECT count(*) FROM pg_class WHERE relname LIKE 'sync%' OR relname LIKE '%tracking%'"));
    }

    [Fact]
    public void ProvisionsATableInTheCallersTransaction()
    {
      DbSyncTableDescription table = PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", a);
      a.Open();
      using (PgSqlTransaction transaction = (PgSqlTransaction)a.BeginTransaction())
      {
        // Applying with the caller's transaction makes the tracking table visible on the same
        // connection before commit.
        new PgSqlSyncTableProvisioning(a, table).Apply(transaction);
        PgSqlCommand command = a.CreateCommand();
        command.CommandText = "SELECT count(*) FROM product_tracking_table";
        Assert.Equal(2L, command.ExecuteScalar());
        transaction.Rollback();
      }
      // The rollback must undo everything provisioning made, leaving no triggers and no product
      // functions.
      Assert.Equal(0L, Count(A, "SELECT count(*) FROM pg_trigger WHERE NOT tgisinternal") + Functions(A, "product_%"));
      using (PgSqlTransaction transaction = (PgSqlTransaction)a.BeginTransaction())
      {
        new PgSqlSyncTableProvisioning(a, table).Apply(transaction);
        // Committing the same work keeps it, and the tracking table then holds A's two rows.
        transaction.Commit();
      }
      Assert.Equal(2L, Count(A, "SELECT count(*) FROM product_tracking_table"));
    }

    [Fact]
    public void DescribesAProvisionedScopeWithAndWithoutPrefixAndSchema()
    {
      Provision("products");
      TestDatabase.Execute(A, "CREATE SCHEMA sync");
      DbSyncScopeDescription other = new DbSyncScopeDescription("regions");
      // A second scope covers the same table with only id and region, and its objects are named
      // with prefix crm in the schema sync created above.
      other.Tables.Add(PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", new Collection<string> { "id", "region" }, a));
      PgSqlSyncScopeProvisioning provisioning = new PgSqlSyncScopeProvisioning(a, other);
      provisioning.ObjectPrefix = "crm";
      provisioning.ObjectSchema = "sync";
      provisioning.Apply();

      DbSyncScopeDescription products = PgSqlSyncDescriptionBuilder.GetDescriptionForScope("products", a);
      Assert.Equal(5, products.Tables[0].Columns.Count);
      Assert.Equal("Name", products.Tables[0].Columns[1].UnquotedName);
      // The prefixed scope is read back when the same prefix and schema are given; the final
      // assertion shows that looking up regions without them throws.
      DbSyncScopeDescription regions = PgSqlSyncDescriptionBuilder.GetDescriptionForScope("regions", "crm", "sync", a);
      Assert.Equal(new[] { "id", "region" }, Array.ConvertAll(ToArray(regions.Tables[0]), c => c.UnquotedName));
      // The prefixed scope info table lives in schema sync as crm_sync_scope_info_table.
      Assert.Equal(1L, Count(A, "SELECT count(*) FROM sync.crm_sync_scope_info_table"));
      Assert.Throws<InvalidOperationException>(() => PgSqlSyncDescriptionBuilder.GetDescriptionForScope("regions", a));
    }

    [Fact]
    public void DeprovisionsAScopeKeepingWhatAnotherScopeUsesThenTheStore()
    {
      Provision("products");
      DbSyncScopeDescription regions = new DbSyncScopeDescription("regions");
      regions.Tables.Add(PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", a));
      new PgSqlSyncScopeProvisioning(a, regions).Apply();
      // Counts non-internal triggers, functions named product and the tracking table together.
      const string Objects = "SELECT (SELECT count(*) FROM pg_trigger WHERE NOT tgisinternal) + (SELECT count(*) FROM pg_proc WHERE proname LIKE 'product%') + (SELECT count(*) FROM pg_class WHERE relname = 'product_tracking_table')";

      new PgSqlSyncScopeDeprovisioning(a).DeprovisionScope("products");
      // Dropping products leaves what regions still uses: 3 triggers plus 7 functions (3 trigger
      // functions and 4 others, as counted in the provisioning test) plus 1 tracking table makes
      // 11.
      Assert.Equal(11L, Count(A, Objects));
      Assert.Equal("regions", TestDatabase.Scalar(A, "SELECT string_agg(scope_name, ',') FROM sync_scope_info_table"));

      // Dropping the last scope removes all of those objects but keeps the user's two rows.
      new PgSqlSyncScopeDeprovisioning(a).DeprovisionScope("regions");
      Assert.Equal(0L, Count(A, Objects));
      Assert.Equal(0L, Count(A, "SELECT count(*) FROM sync_scope_info_table"));
      Assert.Equal(2L, Count(A, "SELECT count(*) FROM product"));

      // DeprovisionStore then removes the remaining sync objects in each database, and the final
      // query checks both A and B.
      new PgSqlSyncScopeDeprovisioning(a).DeprovisionStore();
      new PgSqlSyncScopeDeprovisioning(b).DeprovisionStore();
      foreach (string database in new[] { A, B })
        Assert.Equal(0L, Count(database, "SELECT (SELECT count(*) FROM pg_class WHERE relname LIKE '%sync%' OR relname LIKE '%tracking%') + (SELECT count(*) FROM pg_proc WHERE proname LIKE 'product%' OR proname LIKE 'sync%') + (SELECT count(*) FROM pg_trigger WHERE NOT tgisinternal)"));
    }

    /// <summary>
    /// Provider subclass that records the isolation level of each transaction the base class
    /// creates, prefixed with the phase it was created for.
    /// </summary>
    class RecordingProvider : PgSqlSyncProvider
    {
      public readonly List<string> Transactions = new List<string>();

      public RecordingProvider(string scopeName, PgSqlConnection connection) : base(scopeName, connection)
      {
      }

      protected override IDbTransaction CreateApplicationTransaction()
      {
        IDbTransaction transaction = base.CreateApplicationTransaction();
        Transactions.Add("apply:" + transaction.IsolationLevel);
        return transaction;
      }

      protected override IDbTransaction CreateEnumerationTransaction()
      {
        IDbTransaction transaction = base.CreateEnumerationTransaction();
        Transactions.Add("enumerate:" + transaction.IsolationLevel);
        return transaction;
      }
    }

    [Fact]
    public void EnumeratesAndAppliesInSerializableTransactions()
    {
      Provision("products");
      RecordingProvider local = new RecordingProvider("products", a), remote = new RecordingProvider("products", b);
      SyncOrchestrator orchestrator = new SyncOrchestrator();
      orchestrator.LocalProvider = local;
      orchestrator.RemoteProvider = remote;
      orchestrator.Direction = SyncDirectionOrder.Upload;
      orchestrator.Synchronize();
      // An upload only enumerates on the local side and only applies on the remote side, each
      // exactly once and serializable.
      Assert.Equal(new[] { "enumerate:Serializable" }, local.Transactions);
      Assert.Equal(new[] { "apply:Serializable" }, remote.Transactions);
    }

    [Fact]
    public void FilteredScopeSendsOnlyMatchingRows()
    {
      DbSyncTableDescription table = PgSqlSyncDescriptionBuilder.GetDescriptionForTable("product", a);
      DbSyncScopeDescription scope = new DbSyncScopeDescription("north");
      scope.Tables.Add(table);
      PgSqlSyncScopeProvisioning provisioning = new PgSqlSyncScopeProvisioning(a, scope);
      // Column 3 is region. The clause refers to it through the alias side and to the p_region
      // parameter, which is set to north.
      provisioning.Tables[0].FilterColumns.Add(table.Columns[3]);
      provisioning.Tables[0].FilterClause = "side.region = p_region";
      PgSqlParameter region = new PgSqlParameter();
      region.ParameterName = "p_region";
      region.PgSqlType = PgSqlType.Text;
      region.Value = "north";
      provisioning.Tables[0].FilterParameters.Add(region);
      provisioning.Apply();
      new PgSqlSyncScopeProvisioning(b, scope).Apply();

      // Only row 1 is in region north, so a single change is uploaded.
      Assert.Equal(1, Synchronize("north", SyncDirectionOrder.Upload).UploadChangesTotal);
      Assert.Equal("1:Pen:1.50:2026-03-01", Rows(B));
      // After all rows are deleted and 5 (north) and 6 (south) are inserted, two changes go up and
      // B ends with only row 5.
      TestDatabase.Execute(A, "DELETE FROM product; INSERT INTO product VALUES (5, 'Map', 4, 'north'), (6, 'Mug', 4, 'south')");
      Assert.Equal(2, Synchronize("north", SyncDirectionOrder.Upload).UploadChangesTotal);
      Assert.Equal("5:Map:4.00", Rows(B));
    }

    [Fact]
    public void TableOfKeyColumnsOnlyWithALongNameIsProvisionedAndSynchronized()
    {
      // At 55 characters, the name plus a suffix such as _tracking_table would exceed PostgreSQL's
      // 63-byte identifier limit. The table has only key columns.
      string name = "product_tag_with_a_name_long_enough_for_generated_names";
      TestDatabase.Execute(A, "CREATE TABLE " + name + " (\"TagName\" text, \"Kind\" integer, PRIMARY KEY (\"TagName\", \"Kind\")); INSERT INTO " + name + " VALUES ('red', 1)");
      DbSyncScopeDescription scope = new DbSyncScopeDescription("tags");
      scope.Tables.Add(PgSqlSyncDescriptionBuilder.GetDescriptionForTable(name, a));
      new PgSqlSyncScopeProvisioning(a, scope).Apply();
      new PgSqlSyncScopeProvisioning(b, scope).Apply();
      Assert.Equal(3L, Count(B, "SELECT count(*) FROM pg_trigger WHERE NOT tgisinternal"));
      // Same shape as for product, with three triggers and seven functions, found here by name
      // prefix.
      Assert.Equal(7L, Count(B, "SELECT count(*) FROM pg_proc WHERE proname LIKE 'product_tag%'"));

      TestDatabase.Execute(A, "INSERT INTO " + name + " VALUES ('blue', 2)");
      Assert.Equal(2, Synchronize("tags", SyncDirectionOrder.Upload).UploadChangesTotal);
      // The no-op update on B still counts as a change, and together with the delete of blue it
      // gives two downloads.
      TestDatabase.Execute(B, "UPDATE " + name + " SET \"Kind\" = \"Kind\" WHERE \"TagName\" = 'red'; DELETE FROM " + name + " WHERE \"TagName\" = 'blue'");
      Assert.Equal(2, Synchronize("tags", SyncDirectionOrder.Download).DownloadChangesTotal);
      Assert.Equal("red", TestDatabase.Scalar(A, "SELECT string_agg(\"TagName\", ',') FROM " + name));

      // Deprovisioning the scope on B removes all of its triggers and functions.
      new PgSqlSyncScopeDeprovisioning(b).DeprovisionScope("tags");
      Assert.Equal(0L, Count(B, "SELECT (SELECT count(*) FROM pg_trigger WHERE NOT tgisinternal) + (SELECT count(*) FROM pg_proc WHERE proname LIKE 'product_tag%')"));
    }
  }
}
