/*
 * Checks the PostgreSQL schema reader against a freshly built database that holds two related
 * tables and a view. The constructor recreates that database, opens one connection and binds it to
 * the shared schema object. Each test then calls GetSchema with a collection name and a positional
 * restriction array: schema, then table, then column or key name. xUnit builds a new instance for
 * each test, so every test starts from the same rebuilt database, and Dispose closes the
 * connection.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Linq;
using Devart.Common.AnalysisServices;
using Devart.Data.PostgreSql;
using Devart.Data.PostgreSql.AnalysisServices;
using Xunit;

namespace Tests
{
  public class PgSqlSchemaTests : IDisposable
  {
    /// <summary>
    /// Name of the database that is dropped and recreated before each test.
    /// </summary>
    const string Db = "schema_test";
    readonly PgSqlConnection connection;
    /// <summary>
    /// Shared by the tests of one instance; it reads catalog data only after the constructor
    /// assigns DbConnection.
    /// </summary>
    readonly PgSqlSchema schema = new PgSqlSchema();

    public PgSqlSchemaTests()
    {
      // The view rich selects from emp, so the Tables collection lists it with type VIEW beside
      // the two base tables. The REFERENCES clause yields the emp_dept_id_fkey constraint checked
      // in the key test.
      TestDatabase.Create(Db, @"
CREATE TABLE dept (id integer PRIMARY KEY, name varchar(30) NOT NULL);
CREATE TABLE emp (id integer PRIMARY KEY, dept_id integer REFERENCES dept, salary numeric(10,2));
CREATE VIEW rich AS SELECT * FROM emp WHERE salary > 1000;");
      connection = new PgSqlConnection(TestDatabase.ConnectionString(Db));
      connection.Open();
      schema.DbConnection = connection;
    }

    public void Dispose()
    {
      connection.Dispose();
    }

    [Fact]
    public void TablesMarkViewsAsView()
    {
      // The third restriction, anything, is passed with a null table name, and the expected rows
      // show it does not narrow the result. The Select call keeps only schema public, sorted by
      // TableName.
      DataTable tables = schema.GetSchema("Tables", new string[] { "public", null, "anything" });
      Assert.Equal(new[] { "dept:TABLE", "emp:TABLE", "rich:VIEW" },
        Array.ConvertAll(tables.Select("SchemaName = 'public'", "TableName"), r => r["TableName"] + ":" + r["TableType"]));
    }

    [Fact]
    public void ColumnsKeysAndForeignKeysComeWithTheDesignerNames()
    {
      // With schema, table and column given, Rows[0] is the single salary row; Ordinal 3 is its
      // position, counting id as 1.
      DataRow salary = schema.GetSchema("Columns", new string[] { "public", "emp", "salary" }).Rows[0];
      Assert.Equal("numeric", salary["NativeDataType"]);
      Assert.Equal(3, salary["Ordinal"]);
      Assert.Equal("emp", salary["TableName"]);
      // DataSize carries the varchar length, 30 for dept.name.
      Assert.Equal(30, schema.GetSchema("Columns", new string[] { "public", "dept", "name" }).Rows[0]["DataSize"]);

      // For UniqueKeys the key name comes under ColumnName, here the primary key constraint
      // emp_pkey.
      DataTable keys = schema.GetSchema("UniqueKeys", new string[] { "public", "emp", null });
      Assert.Equal("emp_pkey", keys.Rows[0]["ColumnName"]);
      DataTable keyColumns = schema.GetSchema("UniqueKeyColumns", new string[] { "public", "emp", "emp_pkey" });
      Assert.Equal("id", keyColumns.Rows[0]["ColumnName"]);
      Assert.Equal(1, keyColumns.Rows[0]["Ordinal"]);

      // ReferencedColumnName holds the referenced key constraint, dept_pkey, rather than a column.
      // ForeignKeyColumns with two restrictions is expected to return null.
      DataRow foreignKey = schema.GetSchema("ForeignKeys", new string[] { "public", "emp" }).Rows[0];
      Assert.Equal("emp_dept_id_fkey", foreignKey["ForeignKeyName"]);
      Assert.Equal("dept", foreignKey["ReferencedTableName"]);
      Assert.Equal("dept_pkey", foreignKey["ReferencedColumnName"]);
      Assert.Null(schema.GetSchema("ForeignKeyColumns", new string[] { "public", "emp" }));

      Assert.Contains(schema.GetSchema("Sequences").Columns.Cast<DataColumn>(), c => c.ColumnName == "Name");
    }

    [Fact]
    public void TooFewRestrictionsOrNoConnectionAreRefused()
    {
      // A single restriction for Columns is refused with a plain Exception, and its message is
      // compared word for word.
      Exception error = Assert.Throws<Exception>(() => schema.GetSchema("Columns", new string[] { "public" }));
      Assert.Equal("The number of restrictions is not valid.", error.Message);
      // After Dispose the schema has no usable connection, so both the restricted and the
      // parameterless GetSchema overloads must throw InvalidOperationException.
      schema.Dispose();
      Assert.Throws<InvalidOperationException>(() => schema.GetSchema("Tables"));
      Assert.Throws<InvalidOperationException>(() => schema.GetSchema());
    }

    [Fact]
    public void QueryDesignerCreatedByClassNameIsBoundToTheProvider()
    {
      // The designer is expected to report this same invariant name and to hand out connections
      // from this factory.
      DbProviderFactories.RegisterFactory("Devart.Data.PostgreSql", PgSqlProviderFactory.Instance);
      // The designer type is loaded by name from the schema assembly and built with Activator's
      // nonPublic flag set, which also allows a non-public constructor.
      Type type = typeof(PgSqlSchema).Assembly.GetType("Devart.Data.PostgreSql.AnalysisServices.PgSqlQueryDesigner");
      DbQueryDesigner designer = (DbQueryDesigner)Activator.CreateInstance(type, true);
      Assert.Equal("Devart.Data.PostgreSql", designer.ProviderInvariantName);
      Assert.IsType<PgSqlConnection>(designer.ProviderFactory.CreateConnection());
    }
  }
}
