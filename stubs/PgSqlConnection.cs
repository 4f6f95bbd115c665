// Stand-in for the PostgreSQL ADO.NET provider's connection and transaction (Devart.Data.PostgreSql),
// which can't be had here: a small working replacement that hands the work on to Npgsql.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Devart.Data.PostgreSql
{
  public class PgSqlConnection : DbConnection
  {
    readonly NpgsqlConnection connection;

    public PgSqlConnection(string connectionString)
    {
      connection = new NpgsqlConnection(connectionString);
    }

    internal NpgsqlConnection Connection { get { return connection; } }

    public override string ConnectionString
    {
      get { return connection.ConnectionString; }
      set { connection.ConnectionString = value; }
    }

    public override string Database { get { return connection.Database; } }
    public override string DataSource { get { return connection.DataSource; } }
    public override string ServerVersion { get { return connection.ServerVersion; } }
    public override ConnectionState State { get { return connection.State; } }

    public override void ChangeDatabase(string databaseName)
    {
      connection.ChangeDatabase(databaseName);
    }

    public override void Open()
    {
      connection.Open();
    }

    public override void Close()
    {
      connection.Close();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        connection.Dispose();
      base.Dispose(disposing);
    }

    protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
    {
      return new PgSqlTransaction(this, connection.BeginTransaction(isolationLevel));
    }

    public new PgSqlCommand CreateCommand()
    {
      return new PgSqlCommand(null, this);
    }

    protected override DbCommand CreateDbCommand()
    {
      return CreateCommand();
    }

    /// <summary>
    /// The collection list here is Npgsql's, so it need not name the collections that the
    /// three-argument overload below serves itself, such as ssistables or Triggers. A provider's
    /// own list names the collections that provider serves.
    /// </summary>
    public override DataTable GetSchema()
    {
      return connection.GetSchema();
    }

    public override DataTable GetSchema(string collectionName)
    {
      return GetSchema(collectionName, null);
    }

    /// <summary>
    /// The collections below are read from the catalog; restriction i filters the i-th name of the
    /// collection's restriction list, and a null restriction does not filter. Any other collection
    /// is handed on to Npgsql.
    /// </summary>
    public override DataTable GetSchema(string collectionName, string[] restrictionValues)
    {
      string query, order = "1, 2, 3";
      string[] restrictionColumns;
      switch (collectionName)
      {
        case "ssistables":
        case "Tables":
          restrictionColumns = new string[] { "Schema", "Name", "TableType" };
          query = @"SELECT n.nspname AS ""Schema"", c.relname AS ""Name"",
  CASE WHEN c.relkind IN ('v', 'm') THEN 'View' ELSE 'Table' END AS ""TableType""
FROM pg_class c JOIN pg_namespace n ON n.oid = c.relnamespace
WHERE c.relkind IN ('r', 'p', 'v', 'm') AND n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg_toast%'";
          break;
        case "Columns":
          restrictionColumns = new string[] { "Schema", "Table", "Name" };
          query = @"SELECT n.nspname AS ""Schema"", c.relname AS ""Table"", a.attname AS ""Name"", CAST(a.attnum AS int) AS ""Position"",
  format_type(a.atttypid, NULL) AS ""TypeName"",
  CASE WHEN a.atttypid IN (1042, 1043) AND a.atttypmod > 4 THEN a.atttypmod - 4 END AS ""Length"",
  CASE WHEN a.atttypid = 1700 AND a.atttypmod > 4 THEN ((a.atttypmod - 4) >> 16) & 65535 END AS ""Precision"",
  CASE WHEN a.atttypid = 1700 AND a.atttypmod > 4 THEN (a.atttypmod - 4) & 65535 END AS ""Scale"",
  NOT a.attnotnull AS ""Nullable"", pg_get_expr(d.adbin, d.adrelid) AS ""Default""
FROM pg_attribute a JOIN pg_class c ON c.oid = a.attrelid JOIN pg_namespace n ON n.oid = c.relnamespace
  LEFT JOIN pg_attrdef d ON d.adrelid = a.attrelid AND d.adnum = a.attnum
WHERE a.attnum > 0 AND NOT a.attisdropped AND c.relkind IN ('r', 'p', 'v', 'm')
  AND n.nspname NOT IN ('pg_catalog', 'information_schema')";
          order = "1, 2, 4";
          break;
        case "Indexes":
          restrictionColumns = new string[] { "Schema", "Table", "Name" };
          query = @"SELECT n.nspname AS ""Schema"", t.relname AS ""Table"", i.relname AS ""Name"",
  CAST(row_number() OVER (PARTITION BY t.oid ORDER BY i.relname) AS int) AS ""Position"",
  x.indisunique AS ""Unique"", x.indisprimary AS ""Primary""
FROM pg_index x JOIN pg_class i ON i.oid = x.indexrelid JOIN pg_class t ON t.oid = x.indrelid
  JOIN pg_namespace n ON n.oid = t.relnamespace
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg_toast%'";
          break;
        case "IndexColumns":
          restrictionColumns = new string[] { "Schema", "Table", "Index", "Name" };
          query = @"SELECT n.nspname AS ""Schema"", t.relname AS ""Table"", i.relname AS ""Index"", a.attname AS ""Name"",
  CAST(k.i AS int) AS ""Position""
FROM pg_index x JOIN pg_class i ON i.oid = x.indexrelid JOIN pg_class t ON t.oid = x.indrelid
  JOIN pg_namespace n ON n.oid = t.relnamespace
  CROSS JOIN LATERAL unnest(CAST(x.indkey AS int2[])) WITH ORDINALITY AS k(attnum, i)
  JOIN pg_attribute a ON a.attrelid = t.oid AND a.attnum = k.attnum
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema') AND n.nspname NOT LIKE 'pg_toast%'";
          order = "1, 2, 3, 5";
          break;
        case "ForeignKeys":
          restrictionColumns = new string[] { "Schema", "Table", "Name" };
          query = @"SELECT current_database() AS ""Database"", n.nspname AS ""Schema"", k.conname AS ""Name"", t.relname AS ""Table"",
  rn.nspname AS ""ReferencedSchema"", r.relname AS ""ReferencedTable"", rk.relname AS ""ReferencedKey""
FROM pg_constraint k JOIN pg_class t ON t.oid = k.conrelid JOIN pg_namespace n ON n.oid = t.relnamespace
  JOIN pg_class r ON r.oid = k.confrelid JOIN pg_namespace rn ON rn.oid = r.relnamespace
  JOIN pg_class rk ON rk.oid = k.conindid
WHERE k.contype = 'f'";
          break;
        case "Functions":
          restrictionColumns = new string[] { "Schema", "Name", "Arguments", "ReturnType" };
          query = @"SELECT n.nspname AS ""Schema"", p.proname AS ""Name"", pg_get_function_identity_arguments(p.oid) AS ""Arguments"",
  format_type(p.prorettype, NULL) AS ""ReturnType""
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema')";
          break;
        case "Arguments":
          restrictionColumns = new string[] { "Schema", "Function", "Name", "Position", "Signature" };
          query = @"SELECT n.nspname AS ""Schema"", p.proname AS ""Function"", COALESCE(p.proargnames[s.i], '') AS ""Name"",
  CAST(s.i AS int) AS ""Position"", pg_get_function_identity_arguments(p.oid) AS ""Signature"",
  format_type(s.t, NULL) AS ""TypeName"", CAST(s.t AS bigint) AS ""TypeOid"", CAST(COALESCE(s.m, 'i') AS text) AS ""Mode"",
  format_type(p.prorettype, NULL) AS ""ReturnType"",
  CASE COALESCE(s.m, 'i') WHEN 'i' THEN 'IN' WHEN 'b' THEN 'INOUT' WHEN 'v' THEN 'VARIADIC' ELSE 'OUT' END AS ""Direction""
FROM pg_proc p JOIN pg_namespace n ON n.oid = p.pronamespace
  CROSS JOIN LATERAL unnest(COALESCE(p.proallargtypes, CAST(p.proargtypes AS oid[])), p.proargmodes) WITH ORDINALITY AS s(t, m, i)
WHERE n.nspname NOT IN ('pg_catalog', 'information_schema')";
          order = "1, 2, 5, 4";
          break;
        case "Triggers":
          restrictionColumns = new string[] { "Database", "Schema", "Name", "Event", "Timing", "Function", "Table" };
          query = @"SELECT current_database() AS ""Database"", n.nspname AS ""Schema"", g.tgname AS ""Name"",
  concat_ws(' OR ', CASE WHEN g.tgtype & 4 <> 0 THEN 'INSERT' END, CASE WHEN g.tgtype & 16 <> 0 THEN 'UPDATE' END,
    CASE WHEN g.tgtype & 8 <> 0 THEN 'DELETE' END) AS ""Event"",
  CASE WHEN g.tgtype & 2 <> 0 THEN 'BEFORE' WHEN g.tgtype & 64 <> 0 THEN 'INSTEAD OF' ELSE 'AFTER' END AS ""Timing"",
  p.proname AS ""Function"", t.relname AS ""Table""
FROM pg_trigger g JOIN pg_class t ON t.oid = g.tgrelid JOIN pg_namespace n ON n.oid = t.relnamespace
  JOIN pg_proc p ON p.oid = g.tgfoid
WHERE NOT g.tgisinternal";
          break;
        case "Sequences":
          restrictionColumns = new string[] { "Schema", "Name", "StartValue", "Increment" };
          query = @"SELECT schemaname AS ""Schema"", sequencename AS ""Name"", start_value AS ""StartValue"", increment_by AS ""Increment""
FROM pg_sequences";
          break;
        default:
          return restrictionValues == null ? connection.GetSchema(collectionName) : connection.GetSchema(collectionName, restrictionValues);
      }
      List<string> conditions = new List<string>();
      using (NpgsqlCommand command = new NpgsqlCommand(null, connection))
      {
        for (int i = 0; restrictionValues != null && i < restrictionValues.Length && i < restrictionColumns.Length; i++)
          if (restrictionValues[i] != null)
          {
            conditions.Add(string.Format("CAST(q.\"{0}\" AS text) = :r{1}", restrictionColumns[i], i));
            command.Parameters.AddWithValue("r" + i, restrictionValues[i]);
          }
        command.CommandText = "SELECT * FROM (" + query + ") q" +
          (conditions.Count > 0 ? " WHERE " + string.Join(" AND ", conditions) : "") + " ORDER BY " + order;
        DataTable table = new DataTable(collectionName);
        using (NpgsqlDataReader reader = command.ExecuteReader())
          table.Load(reader);
        foreach (DataColumn column in table.Columns)
          column.ReadOnly = false;
        return table;
      }
    }
  }

  public class PgSqlTransaction : DbTransaction
  {
    readonly PgSqlConnection connection;
    readonly NpgsqlTransaction transaction;

    internal PgSqlTransaction(PgSqlConnection connection, NpgsqlTransaction transaction)
    {
      this.connection = connection;
      this.transaction = transaction;
    }

    protected override DbConnection DbConnection { get { return connection; } }
    public override IsolationLevel IsolationLevel { get { return transaction.IsolationLevel; } }

    public override void Commit()
    {
      transaction.Commit();
    }

    public override void Rollback()
    {
      transaction.Rollback();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
        transaction.Dispose();
      base.Dispose(disposing);
    }
  }
}
