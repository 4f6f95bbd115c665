/*
 * Holds one DbConnection and gives the sync code a database-neutral layer over it. Derived classes
 * supply quoting, the name length limit, schema collection restrictions, parameter derivation and
 * template rendering. This class builds every object name, counts nested opens, checks existence
 * through GetSchema, and turns column descriptions into the text fragments that fill a table's
 * templates. Each operation that touches the database brackets itself with BeginConnection and
 * EndConnection, so calls nest inside a provider's own bracket. Commands pick up the current
 * Transaction when created, so it has to be set before they are made.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Devart.Data.Synchronization.Extensions;
using Microsoft.Synchronization.Data;

namespace Devart.Data.Synchronization
{
  /// <summary>
  /// The objects provisioning creates. Each but Trigger has a template of its name.
  /// </summary>
  internal enum SyncObjectType
  {
    // Store objects: one set a database, object prefix and schema.
    Sequence,
    /// <summary>
    /// Member names matter: GetTypeSuffix builds object names and GenerateTemplate picks templates
    /// from them, so renaming a member renames its objects. GetChanges calls this function with no
    /// arguments to stamp a batch.
    /// </summary>
    TimestampFunction,
    /// <summary>
    /// StoreExists tests this table alone.
    /// </summary>
    ScopeInfoTable,
    // The function the applying session calls to name the peer whose changes it writes.
    Procedure,
    // The function each trigger function asks for that peer, so that applied changes are recorded as the peer's.
    TriggerSelector,
    // Table objects: one set a table.
    Table,
    TrackingTable,
    InsertTrigger,
    UpdateTrigger,
    DeleteTrigger,
    // A trigger of the table's own, on no sync event; provisioning creates none, so it has no template.
    Trigger,
    /// <summary>
    /// GetChanges passes sync_min_timestamp, sync_peer, then the filter parameters.
    /// </summary>
    SelectChanges,
    InsertRow,
    /// <summary>
    /// ApplyChanges treats a result of 0 from this function as a missing row and calls InsertRow.
    /// </summary>
    UpdateRow,
    DeleteRow
  }

  /// <summary>
  /// The values a table's templates take, each by its property name.
  /// </summary>
  internal class TableTemplateParameters
  {
    /// <summary>
    /// Inject fills {Name} placeholders from these property names, so renaming one leaves its
    /// "{Name}" in the generated text.
    /// </summary>
    public string Table { get; set; }
    public string TrackingTable { get; set; }
    public string TrackingTableShort { get; set; }
    public string TableColumns { get; set; }
    public string TableColumnDefinitions { get; set; }
    public string TablePrimaryKeyColumns { get; set; }
    public string TableUpdateColumns { get; set; }
    public string TablePrimaryKeyCondition { get; set; }
    public string ColumnParameters { get; set; }
    public string ColumnParameterDefinitions { get; set; }
    public string PrimaryKeyParameterDefinitions { get; set; }
    public string TrackingColumns { get; set; }
    public string TrackingColumnDefinitions { get; set; }
    public string NewTrackingValues { get; set; }
    public string TrackingConditionOld { get; set; }
    public string TrackingFilterUpdate { get; set; }
    public string SelectColumns { get; set; }
    public string SelectColumnDefinitions { get; set; }
    public string SideJoinCondition { get; set; }
    public string FilterParameters { get; set; }
    public string FilterCondition { get; set; }
    public string TriggerSelector { get; set; }
    public string LocalCreatePeerTimestamp { get; set; }
  }

  /// <summary>
  /// A connection with the dialect of its database: names, quoting, the schema collections it
  /// reads, and the objects it creates from its templates. The sync functions take each column as
  /// an argument "p_" + its parameter name, which is what DeriveParameters gives back.
  /// </summary>
  internal abstract class SyncConnection
  {
    readonly DbConnection dbConnection;
    /// <summary>
    /// Counts nested BeginConnection calls; opened is true only when the outermost call opened the
    /// connection, so one the caller opened is never closed here.
    /// </summary>
    int connectionDepth;
    bool opened;

    protected SyncConnection(DbConnection dbConnection)
    {
      this.dbConnection = dbConnection;
      ObjectPrefix = string.Empty;
      ObjectSchema = string.Empty;
    }

    public DbConnection DbConnection { get { return dbConnection; } }
    /// <summary>
    /// Attached to each command when it is created; the providers set it inside their transactions
    /// and clear it in finally.
    /// </summary>
    public DbTransaction Transaction { get; set; }
    public string ObjectPrefix { get; set; }
    public string ObjectSchema { get; set; }

    /// <summary>
    /// May be longer than one character; ParseObjectName steps over it by its length.
    /// </summary>
    public abstract string Quote { get; }
    public abstract bool QuoteTable { get; }
    /// <summary>
    /// Counted in UTF-8 bytes, as FitName measures.
    /// </summary>
    protected abstract int MaxNameLength { get; }
    protected abstract string LocalCreatePeerTimestamp { get; }
    public abstract DbParameter CreateParameter();
    public abstract void DropProcedure(string procedureName);
    public abstract void DropTrigger(string tableName, string triggerName);
    protected abstract string[] GetTableConstraints(string name);
    protected abstract string[] GetSequenceConstraints(string name);
    protected abstract string[] GetProcedureConstraints(string name);
    protected abstract string[] GetTriggerConstraints(string name);
    protected abstract string GetProceduresSchemaCollectionName();
    protected abstract void DeriveParameters(IDbCommand command);
    protected abstract void GetDataType(DataRow columnDesc, out string type, out int length, out int precision, out int scale, out bool nullable);
    protected abstract List<string> GetPrimaryKeys(string tableName);
    protected abstract string GetColumnTypeDefinition(DbSyncColumnDescription column);
    protected abstract string GetFilterParameterDefinition(DbParameter filterParameter);
    protected abstract string GenerateTemplate(string templateName, string objectName, object parameters);

    public virtual string EscapeString(string value)
    {
      // Doubles embedded quotes: O'Neil becomes 'O''Neil'.
      return "'" + value.Replace("'", "''") + "'";
    }

    public virtual string EscapeGuid(Guid guid)
    {
      return EscapeString(guid.ToString());
    }

    #region Connection and commands

    public void BeginConnection()
    {
      // Only the outermost call opens, and only a closed connection; the depth still counts when
      // the connection was already open.
      if (connectionDepth++ == 0 && dbConnection.State != ConnectionState.Open)
      {
        dbConnection.Open();
        opened = true;
      }
    }

    public void EndConnection()
    {
      // Closes when the depth returns to 0 and this object did the opening.
      if (--connectionDepth == 0 && opened)
      {
        opened = false;
        dbConnection.Close();
      }
    }

    public DbCommand CreateCommand(string commandText, params object[] namesAndValues)
    {
      DbCommand command = dbConnection.CreateCommand();
      command.CommandText = commandText;
      command.Transaction = Transaction;
      // namesAndValues alternates name and value, so it needs an even count: ("id", 5, "n", null)
      // gives two parameters, the null sent as DBNull.Value. The caller owns and disposes the
      // command.
      for (int i = 0; i < namesAndValues.Length; i += 2)
      {
        DbParameter parameter = CreateParameter();
        parameter.ParameterName = (string)namesAndValues[i];
        parameter.Value = namesAndValues[i + 1] ?? DBNull.Value;
        command.Parameters.Add(parameter);
      }
      return command;
    }

    public void ExecuteCommand(string commandText)
    {
      BeginConnection();
      try
      {
        using (DbCommand command = CreateCommand(commandText))
          command.ExecuteNonQuery();
      }
      finally
      {
        EndConnection();
      }
    }

    /// <summary>
    /// A command that calls a sync function, its parameters derived from the function's arguments.
    /// </summary>
    public DbCommand CreateProcedureCommand(string procedureName)
    {
      // Picks up Transaction now, so providers set the transaction before creating procedure
      // commands, as GetChanges and ApplyChanges do.
      DbCommand command = CreateCommand(procedureName);
      command.CommandType = CommandType.StoredProcedure;
      DeriveParameters(command);
      return command;
    }

    DataTable GetSchema(string collectionName, string[] restrictions)
    {
      // Bracketed so a schema read works on a closed connection and leaves it closed again.
      BeginConnection();
      try
      {
        return dbConnection.GetSchema(collectionName, restrictions);
      }
      finally
      {
        EndConnection();
      }
    }

    #endregion

    #region Names

    /// <summary>
    /// Splits "schema.name", either part quoted or not, into its unquoted parts; schema is null
    /// when the name has none.
    /// </summary>
    protected internal void ParseObjectName(string name, out string schema, out string objectName)
    {
      // With Quote as a double quote, "my""s".t gives schema my"s and name t. With three parts
      // only the last two are kept, and a name without a dot yields a null schema.
      List<string> parts = new List<string>();
      StringBuilder part = new StringBuilder();
      bool quoted = false;
      for (int i = 0; i < name.Length; i++)
      {
        if (name.Substring(i).StartsWith(Quote))
        {
          // A doubled quote inside a quoted part stands for one quote character.
          if (quoted && name.Substring(i + Quote.Length).StartsWith(Quote))
          {
            part.Append(Quote);
            i += Quote.Length;
          }
          else
            quoted = !quoted;
          // With the loop's i++ this moves past the whole Quote string.
          i += Quote.Length - 1;
        }
        else if (name[i] == '.' && !quoted)
        {
          parts.Add(part.ToString());
          part.Length = 0;
        }
        else
          part.Append(name[i]);
      }
      parts.Add(part.ToString());
      schema = parts.Count > 1 ? parts[parts.Count - 2] : null;
      objectName = parts[parts.Count - 1];
    }

    public string QuoteName(string schema, string name)
    {
      // Doubles quotes inside name and qualifies it only for a non-empty schema: (s, a"b) gives
      // "s"."a""b".
      string quotedName = Quote + name.Replace(Quote, Quote + Quote) + Quote;
      return string.IsNullOrEmpty(schema) ? quotedName : QuoteName(null, schema) + "." + quotedName;
    }

    /// <summary>
    /// The name of a table as the commands write it.
    /// </summary>
    public string GetTableName(string tableName)
    {
      // When the dialect does not quote tables, the name is used as given, schema and quoting
      // included.
      if (!QuoteTable)
        return tableName;
      string schema, table;
      ParseObjectName(tableName, out schema, out table);
      return QuoteName(schema, table);
    }

    /// <summary>
    /// A name longer than MaxNameLength bytes is cut and ends in a hash of the whole name, so
    /// that two long names that share their start stay apart.
    /// </summary>
    string FitName(string name)
    {
      // With a limit of 20 bytes, a 30-byte ASCII name keeps its first 11 bytes, then _ and the
      // first 8 lowercase hex digits of the MD5 of the whole name, 20 bytes in all. Trimming
      // removes one character at a time and rechecks the byte count.
      if (Encoding.UTF8.GetByteCount(name) <= MaxNameLength)
        return name;
      string hash = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(name))).Substring(0, 8).ToLowerInvariant();
      while (Encoding.UTF8.GetByteCount(name) > MaxNameLength - hash.Length - 1)
        name = name.Substring(0, name.Length - 1);
      return name + "_" + hash;
    }

    static string GetTypeSuffix(SyncObjectType type)
    {
      // Puts an underscore before each capital that follows a lowercase letter, then lowercases:
      // InsertTrigger gives insert_trigger, and Sequence gives sequence.
      return Regex.Replace(type.ToString(), "(?<=[a-z])([A-Z])", "_$1").ToLowerInvariant();
    }

    string Prefixed(string name)
    {
      // An empty prefix adds nothing; prefix crm turns x into crm_x.
      return string.IsNullOrEmpty(ObjectPrefix) ? name : ObjectPrefix + "_" + name;
    }

    /// <summary>
    /// The name of a store object, in the object schema.
    /// </summary>
    public string GetFullName(SyncObjectType type)
    {
      // The prefix is added before fitting, so it counts toward the limit: prefix p and schema s
      // give "s"."p_sync_scope_info_table" for ScopeInfoTable.
      return QuoteName(ObjectSchema, FitName(Prefixed("sync_" + GetTypeSuffix(type))));
    }

    /// <summary>
    /// The name of one of a table's objects; a trigger's name is never qualified, as it belongs to
    /// its table.
    /// </summary>
    public string GetTableObjectName(SyncObjectType type, string tableName)
    {
      // Only the table's own name is used, its schema dropped, and the object goes into
      // ObjectSchema: table public.customer and UpdateRow give customer_update_row, quoted, and
      // qualified by ObjectSchema when one is set.
      string schema, table;
      ParseObjectName(tableName, out schema, out table);
      string name = FitName(Prefixed(table + "_" + GetTypeSuffix(type)));
      bool trigger = type == SyncObjectType.InsertTrigger || type == SyncObjectType.UpdateTrigger || type == SyncObjectType.DeleteTrigger;
      return QuoteName(trigger ? null : ObjectSchema, name);
    }

    public string GetParameterName(DbSyncColumnDescription column)
    {
      // Lowercases and turns each character outside a-z, 0-9 and _ into _: Postal Code gives
      // postal_code.
      return Regex.Replace(column.UnquotedName.ToLowerInvariant(), "[^a-z0-9_]", "_");
    }

    protected virtual string GetColumnName(DbSyncColumnDescription column)
    {
      // Virtual so a dialect can write column names its own way.
      return Quote + column.UnquotedName + Quote;
    }

    /// <summary>
    /// Joins "prefix column = p_parameter" for each column with the separator.
    /// </summary>
    protected string GetColumnEqualParametersList(string prefix, IEnumerable<DbSyncColumnDescription> columns, string separator)
    {
      // Columns id and name with an empty prefix and separator ", " give "id" = p_id, "name" =
      // p_name.
      return Join(columns, separator, c => prefix + GetColumnName(c) + " = p_" + GetParameterName(c));
    }

    static string Join(IEnumerable<DbSyncColumnDescription> columns, string separator, Converter<DbSyncColumnDescription, string> format)
    {
      List<string> items = new List<string>();
      foreach (DbSyncColumnDescription column in columns)
        items.Add(format(column));
      return string.Join(separator, items.ToArray());
    }

    #endregion

    #region Objects

    protected string GetTemplate(string name)
    {
      // Looked up in the assembly of the runtime type, so a derived dialect's templates live in
      // its own assembly; a missing resource gives a null stream, which the StreamReader
      // constructor rejects.
      using (Stream stream = GetType().Assembly.GetManifestResourceStream(name + ".sql"))
      using (StreamReader reader = new StreamReader(stream))
        return reader.ReadToEnd();
    }

    protected string GenerateTemplate(SyncObjectType type, string name, object parameters)
    {
      // The enum member name is the template name.
      return GenerateTemplate(Enum.GetName(typeof(SyncObjectType), type), name, parameters);
    }

    public void CreateObject(SyncObjectType type)
    {
      // Store objects take no parameters; the name comes from GetFullName.
      CreateObject(type, GetFullName(type), null);
    }

    public virtual void CreateObject(SyncObjectType type, string name, object parameters)
    {
      ExecuteCommand(GenerateTemplate(type, name, parameters));
    }

    public void DropObject(SyncObjectType type)
    {
      DropObject(type, GetFullName(type));
    }

    /// <summary>
    /// Drops a table, sequence or function if it exists.
    /// </summary>
    public void DropObject(SyncObjectType type, string name)
    {
      // Nothing happens if the object is absent; every type other than Sequence and the three
      // table types is dropped as a function through DropProcedure.
      if (!ObjectExists(type, name))
        return;
      if (type == SyncObjectType.Sequence)
        ExecuteCommand("DROP SEQUENCE " + name);
      else if (type == SyncObjectType.ScopeInfoTable || type == SyncObjectType.TrackingTable || type == SyncObjectType.Table)
        ExecuteCommand("DROP TABLE " + name);
      else
        DropProcedure(name);
    }

    public bool ObjectExists(SyncObjectType type, string name)
    {
      switch (type)
      {
        case SyncObjectType.Sequence:
          return GetSchema("Sequences", GetSequenceConstraints(name)).Rows.Count > 0;
        case SyncObjectType.ScopeInfoTable:
        case SyncObjectType.TrackingTable:
        case SyncObjectType.Table:
          return TableExists(name);
        default:
          // All other types are looked up in the dialect's procedures collection.
          return GetSchema(GetProceduresSchemaCollectionName(), GetProcedureConstraints(name)).Rows.Count > 0;
      }
    }

    public bool TableExists(string name)
    {
      return GetSchema("Tables", GetTableConstraints(name)).Rows.Count > 0;
    }

    public bool TriggerExists(string tableName, string triggerName)
    {
      string schema, trigger;
      ParseObjectName(triggerName, out schema, out trigger);
      // triggerName may be quoted or qualified; its unquoted last part is compared exactly with
      // each Name of the table's triggers.
      foreach (DataRow row in GetSchema("Triggers", GetTriggerConstraints(tableName)).Rows)
        if ((string)row["Name"] == trigger)
          return true;
      return false;
    }

    public bool StoreExists()
    {
      return ObjectExists(SyncObjectType.ScopeInfoTable, GetFullName(SyncObjectType.ScopeInfoTable));
    }

    public virtual void CreateStoreObjects()
    {
      // The scope info table follows the timestamp function and the selector comes last;
      // DropStoreObjects removes them in the reverse order.
      CreateObject(SyncObjectType.TimestampFunction);
      CreateObject(SyncObjectType.ScopeInfoTable);
      CreateObject(SyncObjectType.Procedure);
      CreateObject(SyncObjectType.TriggerSelector);
    }

    public virtual void DropStoreObjects()
    {
      DropObject(SyncObjectType.TriggerSelector);
      DropObject(SyncObjectType.Procedure);
      DropObject(SyncObjectType.ScopeInfoTable);
      DropObject(SyncObjectType.TimestampFunction);
    }

    public virtual TableTemplateParameters CreateTableTemplateParameters(string tableName, string trackingTableName, string trackingTableNameShort,
      IEnumerable<DbSyncColumnDescription> columns, IEnumerable<DbSyncColumnDescription> filterColumns, IEnumerable<DbParameter> filterParameters, string filterClause)
    {
      // Tracking columns are the key columns plus any filter column not already among them by
      // name: key id with filter columns region and id give tracking columns id and region, of
      // which region alone is filter-only.
      IEnumerable<DbSyncColumnDescription> primaryKeyColumns = ExtHelper.Where<DbSyncColumnDescription>(columns, c => c.IsPrimaryKey);
      List<DbSyncColumnDescription> trackingColumns = new List<DbSyncColumnDescription>(primaryKeyColumns);
      foreach (DbSyncColumnDescription column in filterColumns)
        if (!trackingColumns.Exists(c => c.UnquotedName == column.UnquotedName))
          trackingColumns.Add(column);
      IEnumerable<DbSyncColumnDescription> filterOnlyColumns = ExtHelper.Except<DbSyncColumnDescription>(trackingColumns, primaryKeyColumns);

      TableTemplateParameters parameters = new TableTemplateParameters();
      parameters.Table = tableName;
      parameters.TrackingTable = trackingTableName;
      parameters.TrackingTableShort = trackingTableNameShort;
      parameters.TableColumns = Join(columns, ", ", GetColumnName);
      parameters.TableColumnDefinitions = Join(columns, ", ", c => GetColumnName(c) + " " + GetColumnTypeDefinition(c));
      parameters.TablePrimaryKeyColumns = Join(primaryKeyColumns, ", ", GetColumnName);
      // Non-key columns as "col" = p_col pairs: with key id and column name this is "name" =
      // p_name.
      parameters.TableUpdateColumns = GetColumnEqualParametersList(string.Empty,
        ExtHelper.Except<DbSyncColumnDescription>(columns, primaryKeyColumns), ", ");
      parameters.TablePrimaryKeyCondition = GetColumnEqualParametersList(string.Empty, primaryKeyColumns, " AND ");
      parameters.ColumnParameters = Join(columns, ", ", c => "p_" + GetParameterName(c));
      parameters.ColumnParameterDefinitions = Join(columns, ", ", c => "p_" + GetParameterName(c) + " " + c.Type);
      parameters.PrimaryKeyParameterDefinitions = Join(primaryKeyColumns, ", ", c => "p_" + GetParameterName(c) + " " + c.Type);
      parameters.TrackingColumns = Join(trackingColumns, ", ", GetColumnName);
      parameters.TrackingColumnDefinitions = Join(trackingColumns, ", ", c => GetColumnName(c) + " " + GetColumnTypeDefinition(c));
      parameters.NewTrackingValues = Join(trackingColumns, ", ", c => "NEW." + GetColumnName(c));
      parameters.TrackingConditionOld = Join(primaryKeyColumns, " AND ", c => GetColumnName(c) + " = OLD." + GetColumnName(c));
      // Each filter-only column adds its own leading ", ", so no filter columns give an empty
      // string, and region gives , "region" = EXCLUDED."region".
      parameters.TrackingFilterUpdate = Join(filterOnlyColumns, "", c => ", " + GetColumnName(c) + " = EXCLUDED." + GetColumnName(c));
      // Key columns are read from side, the other columns from base.
      parameters.SelectColumns = Join(columns, ", ", c => (c.IsPrimaryKey ? "side." : "base.") + GetColumnName(c));
      parameters.SelectColumnDefinitions = Join(columns, ", ", c => GetColumnName(c) + " " + c.Type);
      parameters.SideJoinCondition = Join(primaryKeyColumns, " AND ", c => "base." + GetColumnName(c) + " = side." + GetColumnName(c));
      StringBuilder filterParameterDefinitions = new StringBuilder();
      // Each definition is preceded by ", " so the text can follow other arguments; it is empty
      // without filter parameters.
      foreach (DbParameter filterParameter in filterParameters)
        filterParameterDefinitions.Append(", ").Append(GetFilterParameterDefinition(filterParameter));
      parameters.FilterParameters = filterParameterDefinitions.ToString();
      // A clause c becomes AND (c), wrapped so that an OR inside c cannot bind to the text before
      // it.
      parameters.FilterCondition = string.IsNullOrEmpty(filterClause) ? string.Empty : " AND (" + filterClause + ")";
      parameters.TriggerSelector = GetFullName(SyncObjectType.TriggerSelector);
      parameters.LocalCreatePeerTimestamp = LocalCreatePeerTimestamp;
      return parameters;
    }

    #endregion

    #region Descriptions

    /// <summary>
    /// Describes the table's columns, in their order, or only the listed ones.
    /// </summary>
    public DbSyncTableDescription GetTableDescription(string tableName, ICollection<string> columnNames)
    {
      string schema, table;
      ParseObjectName(tableName, out schema, out table);
      // Keys are looked up by the table name as commands write it, columns by the unquoted schema
      // and name from ParseObjectName.
      List<string> primaryKeys = GetPrimaryKeys(GetTableName(tableName));
      DbSyncTableDescription description = new DbSyncTableDescription(tableName);
      foreach (DataRow row in GetSchema("Columns", new string[] { schema, table, null }).Rows)
      {
        string name = (string)row["Name"];
        // A listed name missing from the table is skipped without error.
        if (columnNames != null && !columnNames.Contains(name))
          continue;
        DbSyncColumnDescription column = new DbSyncColumnDescription();
        string type;
        int length, precision, scale;
        bool nullable;
        GetDataType(row, out type, out length, out precision, out scale, out nullable);
        column.UnquotedName = name;
        column.Type = type;
        // A length of 0 or less leaves Size null.
        column.Size = length > 0 ? length.ToString() : null;
        column.Precision = precision;
        column.Scale = scale;
        column.IsNullable = nullable;
        column.IsPrimaryKey = primaryKeys.Contains(name);
        description.Columns.Add(column);
      }
      // Zero described columns throws, including when columnNames names none of the table's
      // columns.
      if (description.Columns.Count == 0)
        throw new InvalidOperationException(string.Format("The table {0} is not found.", tableName));
      return description;
    }

    /// <summary>
    /// Whether the existing table has every described column and the same primary key.
    /// </summary>
    public bool TableMatches(DbSyncTableDescription description)
    {
      DbSyncTableDescription existing = GetTableDescription(description.LocalName, null);
      // Counts the existing key columns; each described key column found there takes one off.
      int primaryKeys = ExtHelper.Count<DbSyncColumnDescription>(ExtHelper.Where<DbSyncColumnDescription>(existing.Columns, c => c.IsPrimaryKey));
      foreach (DbSyncColumnDescription column in description.Columns)
      {
        List<DbSyncColumnDescription> found = new List<DbSyncColumnDescription>(
          ExtHelper.Where<DbSyncColumnDescription>(existing.Columns, c => c.UnquotedName == column.UnquotedName));
        // A described column must exist and agree on being a key; extra existing columns are
        // allowed.
        if (found.Count == 0 || found[0].IsPrimaryKey != column.IsPrimaryKey)
          return false;
        if (column.IsPrimaryKey)
          primaryKeys--;
      }
      // 0 means the description names every existing key column: with existing keys id and code
      // and a description keyed on id alone, 1 remains and the table does not match.
      return primaryKeys == 0;
    }

    #endregion
  }
}
