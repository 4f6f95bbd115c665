/*
 * Reshapes a DbConnection's schema collections into the table layouts the IDbSchema consumer
 * expects. The caller must assign the connection through the DbConnection property first, because
 * each GetSchema overload throws InvalidOperationException while it is null. Dispose sets it back
 * to null. The restricted GetSchema overload first trims the caller's restriction array with
 * ConvertRestrictions. For Tables, Columns, UniqueKeys, UniqueKeyColumns and ForeignKeys it then
 * reads a provider collection and renames its columns to names such as SchemaName, TableName and
 * Ordinal. Any other collection name is passed straight through to the provider.
 */
using System;
using Microsoft.DataWarehouse.Design;
using System.Data;
using System.Data.Common;
using System.Security.Permissions;

namespace Devart.Data.PostgreSql.AnalysisServices
{
  [StrongNameIdentityPermission(SecurityAction.InheritanceDemand,
    PublicKey = "0024000004800000940000000602000000240000525341310004000001000100272736AD6E5F9586BAC2D531EABC3ACC666C2F8EC879FA94F8F7B0327D2FF2ED523448F83C3D5C5DD2DFC7BC99C5286B2C125117BF5CBE242B9D41750732B2BDFFE649C6EFB8E5526D526FDD130095ECDB7BF210809C6CDAD8824FAA9AC0310AC3CBA2AA0523567B2DFA7FE250B30FACBD62D4EC99B94AC47C7D3B28F1F6E4C8")]
  [StrongNameIdentityPermission(SecurityAction.LinkDemand,
    PublicKey = "0024000004800000940000000602000000240000525341310004000001000100272736AD6E5F9586BAC2D531EABC3ACC666C2F8EC879FA94F8F7B0327D2FF2ED523448F83C3D5C5DD2DFC7BC99C5286B2C125117BF5CBE242B9D41750732B2BDFFE649C6EFB8E5526D526FDD130095ECDB7BF210809C6CDAD8824FAA9AC0310AC3CBA2AA0523567B2DFA7FE250B30FACBD62D4EC99B94AC47C7D3B28F1F6E4C8")]
  public class PgSqlSchema : IDbSchema
  {
    /// <summary>
    /// Connection that every schema query runs against. Only the property setter assigns it, and
    /// Dispose only drops the reference, so the connection is never closed here.
    /// </summary>
    DbConnection dbConnection;

    /// <summary>
    /// Convert restrictions to fit a schema
    /// </summary>
    /// <param name="collectionName">schema collection name</param>
    /// <param name="restrictionValues">restrictions</param>
    /// <returns>changed restrictions</returns>
    static string[] ConvertRestrictions(string collectionName, string[] restrictionValues)
    {
      // Null or empty input gives null, whatever the collection name.
      if (restrictionValues == null || restrictionValues.Length == 0)
        return null;
      string[] res = null;
      // When the caller passes fewer values than a branch indexes, the resulting
      // IndexOutOfRangeException becomes the generic message below. For example, Columns with
      // {"db","public"} fails when it reads index 2.
      try
      {
        switch (collectionName)
        {
          case "Tables":
            // Keeps two values and blanks the third slot, so {"db","public","orders"} becomes
            // {"db","public",null} and the table-name filter is dropped.
            res = new string[] { restrictionValues[0], restrictionValues[1], null };
            break;
          case "Views":
            res = new string[] { restrictionValues[0], restrictionValues[1] };
            break;
          case "Columns":
            // Keeps only the first three values and discards any extra ones. UniqueKeys and
            // UniqueKeyColumns below do the same.
            res = new string[] { restrictionValues[0], restrictionValues[1], restrictionValues[2] };
            break;
          case "UniqueKeys":
            res = new string[] { restrictionValues[0], restrictionValues[1], restrictionValues[2] };
            break;
          case "UniqueKeyColumns":
            res = new string[] { restrictionValues[0], restrictionValues[1], restrictionValues[2] };
            break;
          case "ForeignKeys":
          case "ForeignKeyColumns":
            // The same array instance passes through at any length.
            res = restrictionValues;
            break;
        }
      }
      catch (Exception)
      {
        throw new Exception("The number of restrictions is not valid.");
      }
      // A collection name with no case leaves res null, so its restrictions never reach the
      // provider.
      return res;
    }

    #region IDbSchema Members

    #region IDisposable Members

    [StrongNameIdentityPermission(SecurityAction.InheritanceDemand,
      PublicKey = "0024000004800000940000000602000000240000525341310004000001000100272736AD6E5F9586BAC2D531EABC3ACC666C2F8EC879FA94F8F7B0327D2FF2ED523448F83C3D5C5DD2DFC7BC99C5286B2C125117BF5CBE242B9D41750732B2BDFFE649C6EFB8E5526D526FDD130095ECDB7BF210809C6CDAD8824FAA9AC0310AC3CBA2AA0523567B2DFA7FE250B30FACBD62D4EC99B94AC47C7D3B28F1F6E4C8")]
    public void Dispose()
    {
      dbConnection = null;
    }

    #endregion

    [StrongNameIdentityPermission(SecurityAction.InheritanceDemand,
      PublicKey = "0024000004800000940000000602000000240000525341310004000001000100272736AD6E5F9586BAC2D531EABC3ACC666C2F8EC879FA94F8F7B0327D2FF2ED523448F83C3D5C5DD2DFC7BC99C5286B2C125117BF5CBE242B9D41750732B2BDFFE649C6EFB8E5526D526FDD130095ECDB7BF210809C6CDAD8824FAA9AC0310AC3CBA2AA0523567B2DFA7FE250B30FACBD62D4EC99B94AC47C7D3B28F1F6E4C8")]
    public DataTable GetSchema()
    {
      if (dbConnection == null)
        throw new InvalidOperationException("The DbConnection is not initialized.");

      // Returns the provider's own metadata table as is, with none of the renaming done by the
      // other overload.
      return dbConnection.GetSchema();
    }

    [StrongNameIdentityPermission(SecurityAction.InheritanceDemand,
      PublicKey = "0024000004800000940000000602000000240000525341310004000001000100272736AD6E5F9586BAC2D531EABC3ACC666C2F8EC879FA94F8F7B0327D2FF2ED523448F83C3D5C5DD2DFC7BC99C5286B2C125117BF5CBE242B9D41750732B2BDFFE649C6EFB8E5526D526FDD130095ECDB7BF210809C6CDAD8824FAA9AC0310AC3CBA2AA0523567B2DFA7FE250B30FACBD62D4EC99B94AC47C7D3B28F1F6E4C8")]
    public DataTable GetSchema(string collectionName)
    {
      // A null restriction array makes ConvertRestrictions return null as well.
      return GetSchema(collectionName, null);
    }

    [StrongNameIdentityPermission(SecurityAction.InheritanceDemand,
      PublicKey = "0024000004800000940000000602000000240000525341310004000001000100272736AD6E5F9586BAC2D531EABC3ACC666C2F8EC879FA94F8F7B0327D2FF2ED523448F83C3D5C5DD2DFC7BC99C5286B2C125117BF5CBE242B9D41750732B2BDFFE649C6EFB8E5526D526FDD130095ECDB7BF210809C6CDAD8824FAA9AC0310AC3CBA2AA0523567B2DFA7FE250B30FACBD62D4EC99B94AC47C7D3B28F1F6E4C8")]
    public DataTable GetSchema(string collectionName, string[] restrictionValues)
    {
      if (dbConnection == null)
        throw new InvalidOperationException("The DbConnection is not initialized.");

      DataTable dataTable = null;
      // Conversion runs before any query, so an array that is too short throws here without
      // touching the connection.
      restrictionValues = ConvertRestrictions(collectionName, restrictionValues);
      switch (collectionName)
      {
        case "Tables":
          // Tables come from the "ssistables" collection, with null restrictions replaced by an
          // empty array.
          dataTable = dbConnection.GetSchema("ssistables", 
            restrictionValues == null ? new string[0] : restrictionValues);
          dataTable.Columns["Schema"].ColumnName = "SchemaName";
          dataTable.Columns["Name"].ColumnName = "TableName";
          foreach (DataRow row in dataTable.Rows) {
            // Only a value equal to "View", ignoring case, becomes "VIEW". Any other value,
            // including a null or DBNull cell (the as cast yields null for DBNull), becomes
            // "TABLE".
            if (!String.Equals(row["TableType"] as string, "View", StringComparison.InvariantCultureIgnoreCase))
              row["TableType"] = "TABLE";
            else
              row["TableType"] = "VIEW";
          }
          break;
        case "Columns":
          // Each rename assumes the provider returned that column. DataColumnCollection's indexer
          // returns null for a missing name, so the ColumnName assignment would then throw
          // NullReferenceException.
          dataTable = dbConnection.GetSchema(collectionName, restrictionValues);
          dataTable.Columns["Schema"].ColumnName = "SchemaName";
          dataTable.Columns["Table"].ColumnName = "TableName";
          dataTable.Columns["Name"].ColumnName = "ColumnName";
          dataTable.Columns["TypeName"].ColumnName = "NativeDataType";
          dataTable.Columns["Position"].ColumnName = "Ordinal";
          dataTable.Columns["Length"].ColumnName = "DataSize";
          break;
        case "UniqueKeys":
        case "UniqueKeyColumns":
          // UniqueKeys reads the Indexes collection and UniqueKeyColumns reads IndexColumns; both
          // receive the same renames.
          string indexCollectionName = collectionName == "UniqueKeys" ? "Indexes" : "IndexColumns";
          dataTable = dbConnection.GetSchema(indexCollectionName, restrictionValues);
          dataTable.Columns["Schema"].ColumnName = "SchemaName";
          dataTable.Columns["Table"].ColumnName = "TableName";
          dataTable.Columns["Name"].ColumnName = "ColumnName";
          dataTable.Columns["Position"].ColumnName = "Ordinal";
          break;
        case "ForeignKeys":
          dataTable = dbConnection.GetSchema(collectionName, restrictionValues);
          dataTable.Columns["Name"].ColumnName = "ForeignKeyName";
          // Here the Database column, not Schema, supplies SchemaName.
          dataTable.Columns["Database"].ColumnName = "SchemaName";
          dataTable.Columns["Table"].ColumnName = "TableName";
          dataTable.Columns["ReferencedTable"].ColumnName = "ReferencedTableName";
          dataTable.Columns["ReferencedKey"].ColumnName = "ReferencedColumnName";
          break;
        case "ForeignKeyColumns":
          break;
        default:
          // This branch also serves Views, which arrives with its two-value restriction array from
          // ConvertRestrictions.
          return dbConnection.GetSchema(collectionName, restrictionValues);
      }
      return dataTable;
    }

    /// <summary>
    /// Gets or sets the DbConnection.
    /// </summary>
    /// <returns>The DbConnection.</returns>
    public DbConnection DbConnection
    {
      get
      {
        return dbConnection;
      }
      set
      {
        // The setter neither opens nor checks the connection. Assigning null returns the object to
        // the uninitialized state that GetSchema rejects.
        dbConnection = value;
      }
    }
    #endregion
  }
}
