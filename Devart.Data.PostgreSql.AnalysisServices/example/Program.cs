/*
 * Recreates a customers and orders schema with one view, opens PgSqlSchema on the live connection
 * to read four schema collections, and prints chosen fields of every returned row. The provider
 * factory is registered first because the query designer built at the end resolves its factory in
 * DbQueryDesigner's constructor by invariant name.
 */
using System;
using System.Data;
using System.Data.Common;
using Devart.Common.AnalysisServices;
using Devart.Data.PostgreSql;
using Devart.Data.PostgreSql.AnalysisServices;

// Does the analysis designer's part: registers the provider, sets the schema reader's connection,
// prints the collections it returns, and creates the query designer by its class name.
class Program
{
  static void Main(string[] args)
  {
    string connectionString = args.Length > 0 ? args[0] : "Host=localhost;Port=5432;User Id=postgres;Password=postgres;Database=analysis_demo";
    // GetFactory fails for invariant names that were never registered, so this must run before the
    // designer is created.
    DbProviderFactories.RegisterFactory("Devart.Data.PostgreSql", PgSqlProviderFactory.Instance);
    using (PgSqlConnection connection = new PgSqlConnection(connectionString))
    {
      connection.Open();
      PgSqlCommand command = connection.CreateCommand();
      // The view goes first because it depends on orders; dropping everything first makes the
      // setup repeatable.
      command.CommandText = @"DROP VIEW IF EXISTS big_orders; DROP TABLE IF EXISTS orders, customers;
CREATE TABLE customers (id integer PRIMARY KEY, name varchar(40) NOT NULL);
CREATE TABLE orders (id integer PRIMARY KEY, customer_id integer REFERENCES customers, total numeric(10,2));
CREATE VIEW big_orders AS SELECT * FROM orders WHERE total > 1000;";
      command.ExecuteNonQuery();

      PgSqlSchema schema = new PgSqlSchema();
      schema.DbConnection = connection;
      // By the usual GetSchema rule, restriction arrays are positional and null leaves a position
      // open: here every table of schema public.
      Print(schema.GetSchema("Tables", new string[] { "public", null }), "SchemaName", "TableName", "TableType");
      Print(schema.GetSchema("Columns", new string[] { "public", "orders", null }), "TableName", "ColumnName", "NativeDataType", "Ordinal", "DataSize");
      Print(schema.GetSchema("UniqueKeys", new string[] { "public", null, null }), "TableName", "ColumnName", "Unique");
      Print(schema.GetSchema("ForeignKeys", new string[] { "public", null, null }), "ForeignKeyName", "TableName", "ReferencedTableName", "ReferencedColumnName");
    }

    Type designerType = typeof(PgSqlSchema).Assembly.GetType("Devart.Data.PostgreSql.AnalysisServices.PgSqlQueryDesigner");
    // nonPublic true lets Activator use a non-public parameterless constructor.
    DbQueryDesigner designer = (DbQueryDesigner)Activator.CreateInstance(designerType, true);
    Console.WriteLine("{0} is bound to {1} ({2})", designerType.Name, designer.ProviderInvariantName, designer.ProviderFactory.GetType().Name);
  }

  static void Print(DataTable table, params string[] columns)
  {
    foreach (DataRow row in table.Rows)
    {
      string[] values = new string[columns.Length];
      for (int i = 0; i < columns.Length; i++)
        values[i] = columns[i] + "=" + row[columns[i]];
      Console.WriteLine(string.Join(", ", values));
    }
  }
}
