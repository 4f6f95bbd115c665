/*
 * Adapts the shared synchronization provider to PostgreSQL. PgSqlSyncProvider hands the base
 * provider a PgSqlSyncConnection and opens Serializable transactions for applying and enumerating
 * changes. PgSqlSyncConnection supplies the PostgreSQL dialect: double-quoted identifiers, a
 * 63-character name limit, a sequence read with nextval as the peer timestamp source, and
 * positional restriction arrays for schema lookups. Each row trigger is paired with a trigger
 * function; the function is created before its trigger and dropped after it. The sequence is
 * created before the base store objects and dropped after them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Devart.Data.PostgreSql;
using Devart.Data.Synchronization;
using Devart.Data.Synchronization.Extensions;
using Microsoft.Synchronization.Data;

namespace Devart.Data.PostgreSql.Synchronization
{
  /// <summary>
  /// Creates and driven PgSqlSyncProvider object.
  /// </summary>
  public class PgSqlSyncProvider : DbSyncProviderBase
  {
    /// <summary>
    /// Initializes a new instance of the PgSqlSyncProvider class.
    /// </summary>
    public PgSqlSyncProvider() : base(null, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PgSqlSyncProvider class with the specified name of the synchronization scope and connection.
    /// </summary>
    /// <param name="scopeName">The name of the synchronization scope.</param>
    /// <param name="connection">The new connection to the database.</param>
    public PgSqlSyncProvider(string scopeName, PgSqlConnection connection) :
      base (scopeName, connection, string.Empty, null)
    {
    }

    /// <summary>
    /// Initializes a new instance of the PgSqlSyncProvider class with the specified name of the synchronization scope, connection and object prefix.
    /// </summary>
    /// <param name="scopeName">The name of the synchronization scope.</param>
    /// <param name="connection">The new connection to the database.</param>
    /// <param name="objectPrefix">The prefix of synchronization objects.</param>
    public PgSqlSyncProvider(string scopeName, PgSqlConnection connection, string objectPrefix) :
      base(scopeName, connection, objectPrefix, null)
    {

    }

    /// <summary>
    /// Initializes a new instance of the PgSqlSyncProvider class with the specified name of the synchronization scope, connection, object prefix and object schema.
    /// </summary>
    /// <param name="scopeName">The name of the synchronization scope.</param>
    /// <param name="connection">The new connection to the database.</param>
    /// <param name="objectPrefix">The prefix of synchronization objects.</param>
    /// <param name="objectSchema">The schema of synchronization objects.</param>
    public PgSqlSyncProvider(string scopeName, PgSqlConnection connection, string objectPrefix, string objectSchema) :
      base(scopeName, connection, objectPrefix, objectSchema)
    {
    }

    /// <summary>
    /// Every SQL statement the base provider builds goes through this wrapper, so quoting, naming
    /// and templates follow PostgreSQL rules.
    /// </summary>
    internal override SyncConnection CreateSyncConnection(DbConnection connection)
    {
      return new PgSqlSyncConnection(connection);
    }

    /// <summary>
    /// Creates the application transaction.
    /// </summary>
    /// <returns>The IDbTransaction object.</returns>
    protected override IDbTransaction CreateApplicationTransaction()
    {
      // Serializable is PostgreSQL's strictest level; a concurrent write that conflicts with this
      // transaction makes it fail rather than be partly seen. Enumeration below uses the same
      // level.
      return Connection.BeginTransaction(IsolationLevel.Serializable);
    }

    /// <summary>
    /// Creates the enumeration transaction.
    /// </summary>
    /// <returns>The IDbTransaction object.</returns>
    protected override IDbTransaction CreateEnumerationTransaction()
    {
      return Connection.BeginTransaction(IsolationLevel.Serializable);
    }
  }

  /// <summary>
  /// Dialect object shared by the provider, provisioning and deprovisioning classes; each of them
  /// wraps its DbConnection in one of these.
  /// </summary>
  internal class PgSqlSyncConnection : SyncConnection
  {
    public PgSqlSyncConnection(DbConnection dbConnection) : base(dbConnection)
    {
    }

    public override string Quote
    {
      get
      {
        return "\"";
      }
    }

    public override bool QuoteTable
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Equals PostgreSQL's default identifier limit of 63 bytes; the server truncates longer
    /// identifiers.
    /// </summary>
    protected override int MaxNameLength
    {
      get { return 63; }
    }

    /// <summary>
    /// Creates a new instance of a <see cref="PgSqlParameter">PgSqlParameter</see> object.
    /// </summary>
    /// <returns>A <see cref="PgSqlParameter">PgSqlParameter</see> object.</returns>
    public override DbParameter CreateParameter()
    {
      return new PgSqlParameter();
    }

    /// <summary>
    /// Guid.ToString() gives the 36-character hyphenated form, which is then written as an ordinary
    /// string literal.
    /// </summary>
    public override string EscapeGuid(Guid guid)
    {
      return EscapeString(guid.ToString());
    }

    public override void DropProcedure(string procedureName)
    {
      BeginConnection();
      try
      {
        // Quotes are stripped because schema restrictions compare against raw names, for example
        // "public"."f" becomes public.f before it is split into schema and name.
        string schemaProcedureName = procedureName.Replace(Quote, "");
        DataTable argsInfo = DbConnection.GetSchema("Arguments", GetArgumentsConstraints(schemaProcedureName));

        StringBuilder args = new StringBuilder(30);
        // PostgreSQL identifies a function by its name plus its input argument types, so only IN
        // rows are kept. Two IN arguments of types integer and text give "integer,text".
        for (int i = 0; i < argsInfo.Rows.Count; ++i)
        {
          DataRow argInfo = argsInfo.Rows[i];
          // DIRECTION
          if ((string)argInfo[9] == "IN")
          {
            // For PostgreSQL, we only need the args type, instead of name.
            if (args.Length > 0)
              args.Append(",");
            args.Append((string)argInfo[5]);
          }
        }
        // With no IN arguments the list is empty and the statement becomes DROP FUNCTION name().
        DropProcedure(procedureName, args.ToString());
      }
      finally
      {
        EndConnection();
      }
    }
    public void DropProcedure(string procedureName, string arguments)
    {
      ExecuteCommand(string.Format("DROP FUNCTION {0}({1})", procedureName, arguments));
    }

    public override void DropTrigger(string tableName, string triggerName)
    {
      // The trigger is dropped first because its function cannot be dropped while a trigger still
      // depends on it. Trigger functions take no arguments, hence the empty list.
      ExecuteCommand(string.Format("DROP TRIGGER {0} ON {1}", triggerName, tableName));
      DropProcedure(GetTriggerFuncName(triggerName), string.Empty);
    }

    public override void CreateStoreObjects()
    {
      // The sequence is created first and dropped last, so it exists for as long as any store
      // object that reads it, such as the timestamp function built below.
      CreateObject(SyncObjectType.Sequence);
      base.CreateStoreObjects();
    }

    public override void DropStoreObjects()
    {
      base.DropStoreObjects();
      DropObject(SyncObjectType.Sequence);
    }

    public override void CreateObject(SyncObjectType type, string name, object parameters)
    {
      switch (type)
      {
        // Two statements run in order: the trigger function from the "InsertTriggerFunc",
        // "UpdateTriggerFunc" or "DeleteTriggerFunc" template, then the trigger itself, whose
        // template receives that function's name. CREATE TRIGGER fails if the function does not
        // exist yet.
        case SyncObjectType.InsertTrigger:
        case SyncObjectType.UpdateTrigger:
        case SyncObjectType.DeleteTrigger:
          {
            ExecuteCommand(GenerateTemplate(Enum.GetName(typeof(SyncObjectType), type) + "Func", GetTriggerFuncName(name), parameters));
            ExecuteCommand(base.GenerateTemplate(type, name, new { Table = ((TableTemplateParameters)parameters).Table, FunctionName = GetTriggerFuncName(name)}));
            break;
          }
        case SyncObjectType.Trigger:
          base.CreateObject(SyncObjectType.Trigger, name, parameters);
          break;
        case SyncObjectType.TriggerSelector:
          // Here the template's Table placeholder receives the full name of the Procedure store
          // object, not a user table.
          base.CreateObject(type, name, new { Table = GetFullName(SyncObjectType.Procedure) });
          break;
        case SyncObjectType.TimestampFunction:
          // The Table placeholder receives the sequence's full name.
          base.CreateObject(type, name, new { Table = GetFullName(SyncObjectType.Sequence)});
          break;
        default:
          base.CreateObject(type, name, parameters);
          break;
      }
    }

    /// <summary>
    /// Expects a name that ends in a closing quote: "orders_ins" becomes "orders_ins_func", and
    /// "s"."t" becomes "s"."t_func". An empty name makes Substring throw
    /// ArgumentOutOfRangeException.
    /// </summary>
    private string GetTriggerFuncName(string name)
    {
      return string.Format("{0}_func{1}", name.Substring(0, name.Length - 1), Quote); 
    }

    protected override string LocalCreatePeerTimestamp
    {
      // Each evaluation advances the sequence, so every peer timestamp is unique and larger than
      // the previous one.
      get { return "nextval('" + GetFullName(SyncObjectType.Sequence) + "')"; }
    }

    protected override string[] GetTableConstraints(string name)
    {
      string schema, table;
      ParseObjectName(name, out schema, out table);
      // Positional restrictions for the Tables collection: schema, then name, with the third left
      // unrestricted.
      return new string[] { schema, table, null };
    }

    protected override string[] GetSequenceConstraints(string name)
    {
      string schema, sequenceName;
      ParseObjectName(name, out schema, out sequenceName);
      return new string[] { schema, sequenceName, null, null };
    }

    protected override string GetProceduresSchemaCollectionName()
    {
      return "Functions";
    }

    protected override string[] GetTriggerConstraints(string name)
    {
      string schema, table;
      ParseObjectName(name, out schema, out table);
      // For triggers the schema goes in slot 1 and the parsed name in slot 6; all other slots stay
      // unrestricted.
      return new string[] { null, schema, null, null, null, null, table};
    }

    protected override void DeriveParameters(IDbCommand command)
    {
      // The connection is opened when needed but is not closed here.
      if (command.Connection.State != ConnectionState.Open)
        command.Connection.Open();
      PgSqlCommandBuilder.DeriveParameters((PgSqlCommand)command);
      foreach (DbParameter parameter in command.Parameters)
      {
        // PostgreSQL folds unquoted names to lowercase. Function arguments named with a p_ prefix
        // are then mapped to column names: "P_Order_Id" becomes "p_order_id" and then "order_id".
        parameter.ParameterName = parameter.ParameterName.ToLower();
        if (parameter.ParameterName.StartsWith("p_"))
          parameter.ParameterName = parameter.ParameterName.Substring(2);
      }
    }

    protected override void GetDataType(DataRow columnDesc, out string type, out int length, out int precision, out int scale, out bool nullable)
    {
      type = (string)columnDesc["TypeName"];
      // A null or negative Length is reported as 0. Precision and Scale map null to 0 as well.
      length = columnDesc.IsNull("Length") ? 0 : ((int)columnDesc["Length"] < 0 ? 0 : (int)columnDesc["Length"]);
      precision = columnDesc.IsNull("Precision") ? 0 : (int)columnDesc["Precision"];
      scale = columnDesc.IsNull("Scale") ? 0 : (int)columnDesc["Scale"];
      // Only the text "false", in any case, marks a column NOT NULL; DBNull turns into an empty
      // string and counts as nullable.
      nullable = !string.Equals(columnDesc["nullable"].ToString(), "false", StringComparison.InvariantCultureIgnoreCase);
    }

    public override TableTemplateParameters CreateTableTemplateParameters(string tableName, string trackingTableName, string trackingTableNameShort,
      IEnumerable<DbSyncColumnDescription> columns, IEnumerable<DbSyncColumnDescription> filterColumns, IEnumerable<DbParameter> filterParameters, string filterClause)
    {
      // The primary-key columns serve two purposes: they are removed from the SET list, and they
      // form the WHERE condition.
      IEnumerable<DbSyncColumnDescription> primaryKeyColumns = ExtHelper.Where<DbSyncColumnDescription>(columns, c => c.IsPrimaryKey);

      TableTemplateParameters parameters = base.CreateTableTemplateParameters(tableName, trackingTableName, trackingTableNameShort,
        columns, filterColumns, filterParameters, filterClause);

      // UPDATE statement, not containing primary keys columns.
      parameters.TableUpdateColumns = GetColumnEqualParametersList(string.Empty,
                ExtHelper.Except<DbSyncColumnDescription>(columns, primaryKeyColumns), ", ");
      // If no columns in update, add primary keys columns
      if (string.IsNullOrEmpty(parameters.TableUpdateColumns))
        parameters.TableUpdateColumns = GetColumnEqualParametersList(string.Empty, primaryKeyColumns, ", ");

      // The primary key condition joins the columns with AND, for example "a" = p_a AND "b" = p_b.
      parameters.TablePrimaryKeyCondition = GetColumnEqualParametersList(string.Empty, primaryKeyColumns, " AND ");
      // For a table whose only column is the key id, SET falls back to "id" = p_id, so the UPDATE
      // never has an empty SET list.
      return parameters;
    }

    protected override List<string> GetPrimaryKeys(string tableName)
    {

      // A missing table yields an empty list without opening the connection.
      if (!TableExists(tableName))
        return new List<string>();

      BeginConnection();
      try
      {
        List<string> list = new List<string>();
        using (DbCommand command = DbConnection.CreateCommand())
        {
          // Casting to regclass resolves the name by PostgreSQL's rules, including search_path and
          // quoting. The query keeps the attributes whose attnum appears in the key of the table's
          // primary index.
          command.CommandText =
            @" SELECT pg_attribute.attname as name
FROM pg_index, pg_class, pg_attribute
WHERE
  pg_class.oid = CAST(:tableName AS regclass) AND
  indrelid = pg_class.oid AND
  pg_attribute.attrelid = pg_class.oid AND
  pg_attribute.attnum = any(pg_index.indkey)
 AND indisprimary";
          DbParameter tableNameParameter = command.CreateParameter();
          tableNameParameter.ParameterName = "tableName";
          tableNameParameter.Value = tableName;
          command.Parameters.Add(tableNameParameter);
          
          using (DbDataReader dr = command.ExecuteReader())
          {
            while (dr.Read())
              list.Add(dr["name"] as string);
          }
        }
        return list;
      }
      finally
      {
        EndConnection();
      }
    }

    protected override string GetColumnTypeDefinition(DbSyncColumnDescription column)
    {
      string columnLength = string.Empty;
      // numeric with precision 10 and scale 2 gives "numeric(10,2)". Other types not listed here
      // get no length suffix.
      switch(column.Type)
      {
        case "numeric":
          columnLength = string.Format("({0},{1})", column.Precision, column.Scale);
          break;
        case "character varying":
        case "varchar":
        case "character":
        case "char":
          // A Size of "50" gives "varchar(50)". An empty Size or "0" adds no length. A non-numeric
          // Size makes int.Parse throw FormatException.
          if (!string.IsNullOrEmpty(column.Size) && int.Parse(column.Size) > 0)
            columnLength = string.Format("({0})", column.Size);
          break;
      }
      string nullable = string.Empty;
      if (!column.IsNullable)
        nullable = " NOT NULL";
      // For example, a non-nullable varchar of size 50 yields "varchar(50) NOT NULL".
      return string.Format("{0}{1}{2}", column.Type, columnLength, nullable);
    }

    protected override string GetFilterParameterDefinition(DbParameter filterParameter)
    {
      // Yields "name type" for a function signature. The cast requires a PgSqlParameter, otherwise
      // it throws InvalidCastException.
      return string.Format("{0} {1}", filterParameter.ParameterName, PgSqlUtils.PgSqlTypeToString(((PgSqlParameter)filterParameter).PgSqlType));
    }

    protected override string GenerateTemplate(string templateName, string objectName, object parameters)
    {
      // The object name is injected into the "Name" placeholder first; the remaining placeholders
      // are then filled from the properties of the parameters object.
      return GetTemplate(templateName).InjectSingleValue("Name", objectName).Inject(parameters);
    }

    protected override string[] GetProcedureConstraints(string name)
    {
      string schema, procedureName;
      ParseObjectName(name, out schema, out procedureName);
      return new string[] { schema, procedureName, null, null, null, null, null, null};
    }

    private string[] GetArgumentsConstraints(string name)
    {
      string schema, procedure;
      ParseObjectName(name, out schema, out procedure);
      return new string[] { schema, procedure, null, null, null };
    }

    protected override string GetColumnName(DbSyncColumnDescription column)
    {
      // Wraps the unquoted name in double quotes, so Col becomes "Col" and its letter case is
      // preserved.
      return string.Format("{1}{0}{1}", column.UnquotedName, Quote);
    }
  }
}
