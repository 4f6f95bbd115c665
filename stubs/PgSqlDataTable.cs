// Stand-in for the PostgreSQL ADO.NET provider's data set and data table (Devart.Data.PostgreSql),
// which can't be had here: the table loads through its SelectCommand and writes its cached changes
// through its Insert, Update and Delete commands and TableMapping, by the BCL's DbDataAdapter.
using System;
using System.Data;
using System.Data.Common;

namespace Devart.Data.PostgreSql
{
  [Serializable]
  public class PgSqlDataSet : DataSet
  {
  }

  [Serializable]
  public class PgSqlDataTable : DataTable
  {
    readonly DataTableMapping tableMapping = new DataTableMapping();

    public PgSqlConnection Connection { get; set; }
    public PgSqlCommand SelectCommand { get; set; }
    public PgSqlCommand InsertCommand { get; set; }
    public PgSqlCommand UpdateCommand { get; set; }
    public PgSqlCommand DeleteCommand { get; set; }
    public DataTableMapping TableMapping { get { return tableMapping; } }
    public bool CachedUpdates { get; set; }
    public bool FetchAll { get; set; }
    public int MaxRecords { get; set; }
    public bool NonBlocking { get; set; }
    public bool QueryRecordCount { get; set; }
    public bool Quoted { get; set; }
    public bool ReturnProviderSpecificTypes { get; set; }
    public int StartRecord { get; set; }
    public string UpdatingTable { get; set; }

    /// <summary>
    /// Loads the rows that SelectCommand returns, from StartRecord on, at most MaxRecords (0: all).
    /// </summary>
    public int Fill()
    {
      return CreateAdapter().Fill(StartRecord, MaxRecords, this);
    }

    /// <summary>
    /// Writes the cached inserts, edits and deletes; a row that the database no longer holds as it
    /// was loaded raises a DBConcurrencyException and is left changed.
    /// </summary>
    public int Update()
    {
      return CreateAdapter().Update(this);
    }

    DbDataAdapter CreateAdapter()
    {
      Adapter adapter = new Adapter();
      adapter.SelectCommand = SelectCommand;
      adapter.InsertCommand = InsertCommand;
      adapter.UpdateCommand = UpdateCommand;
      adapter.DeleteCommand = DeleteCommand;
      adapter.TableMappings.Add((DataTableMapping)((ICloneable)tableMapping).Clone());
      return adapter;
    }

    class Adapter : DbDataAdapter
    {
    }
  }
}
