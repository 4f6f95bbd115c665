// Stand-in for the PostgreSQL ADO.NET provider's data reader (Devart.Data.PostgreSql), which can't
// be had here: it reads through Npgsql, giving date values, and their type in the schema table, as
// DateTime, as the typed DataSets hold them.
using System;
using System.Collections;
using System.Data.Common;
using Npgsql;

namespace Devart.Data.PostgreSql
{
  public class PgSqlDataReader : DbDataReader
  {
    readonly NpgsqlDataReader reader;

    internal PgSqlDataReader(NpgsqlDataReader reader)
    {
      this.reader = reader;
    }

    public override object GetValue(int ordinal)
    {
      object value = reader.GetValue(ordinal);
      return value is DateOnly ? ((DateOnly)value).ToDateTime(TimeOnly.MinValue) : value;
    }

    public override int GetValues(object[] values)
    {
      int count = Math.Min(values.Length, reader.FieldCount);
      for (int i = 0; i < count; i++)
        values[i] = GetValue(i);
      return count;
    }

    public override Type GetFieldType(int ordinal)
    {
      Type type = reader.GetFieldType(ordinal);
      return type == typeof(DateOnly) ? typeof(DateTime) : type;
    }

    public override object this[int ordinal] { get { return GetValue(ordinal); } }
    public override object this[string name] { get { return GetValue(reader.GetOrdinal(name)); } }
    public override int Depth { get { return reader.Depth; } }
    public override int FieldCount { get { return reader.FieldCount; } }
    public override bool HasRows { get { return reader.HasRows; } }
    public override bool IsClosed { get { return reader.IsClosed; } }
    public override int RecordsAffected { get { return reader.RecordsAffected; } }
    public override bool GetBoolean(int ordinal) { return reader.GetBoolean(ordinal); }
    public override byte GetByte(int ordinal) { return reader.GetByte(ordinal); }
    public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) { return reader.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length); }
    public override char GetChar(int ordinal) { return reader.GetChar(ordinal); }
    public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) { return reader.GetChars(ordinal, dataOffset, buffer, bufferOffset, length); }
    public override string GetDataTypeName(int ordinal) { return reader.GetDataTypeName(ordinal); }
    public override DateTime GetDateTime(int ordinal) { return reader.GetDateTime(ordinal); }
    public override decimal GetDecimal(int ordinal) { return reader.GetDecimal(ordinal); }
    public override double GetDouble(int ordinal) { return reader.GetDouble(ordinal); }
    public override float GetFloat(int ordinal) { return reader.GetFloat(ordinal); }
    public override Guid GetGuid(int ordinal) { return reader.GetGuid(ordinal); }
    public override short GetInt16(int ordinal) { return reader.GetInt16(ordinal); }
    public override int GetInt32(int ordinal) { return reader.GetInt32(ordinal); }
    public override long GetInt64(int ordinal) { return reader.GetInt64(ordinal); }
    public override string GetName(int ordinal) { return reader.GetName(ordinal); }
    public override int GetOrdinal(string name) { return reader.GetOrdinal(name); }
    public override string GetString(int ordinal) { return reader.GetString(ordinal); }
    public override bool IsDBNull(int ordinal) { return reader.IsDBNull(ordinal); }
    public override bool NextResult() { return reader.NextResult(); }
    public override bool Read() { return reader.Read(); }
    public override IEnumerator GetEnumerator() { return new DbEnumerator(this); }
    public override System.Data.DataTable GetSchemaTable()
    {
      System.Data.DataTable schema = reader.GetSchemaTable();
      foreach (System.Data.DataRow row in schema.Rows)
        if ((row["DataType"] as Type) == typeof(DateOnly))
          row["DataType"] = typeof(DateTime);
      return schema;
    }
    public override void Close() { reader.Close(); }
  }
}
