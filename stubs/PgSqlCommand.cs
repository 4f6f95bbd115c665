// Stand-in for the PostgreSQL ADO.NET provider's command, parameter and their helpers
// (Devart.Data.PostgreSql), which can't be had here: a small working replacement that hands the
// work on to Npgsql. Commands take ":name" parameters; a StoredProcedure command calls a function.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Npgsql;

namespace Devart.Data.PostgreSql
{
  public class PgSqlCommand : DbCommand
  {
    readonly NpgsqlCommand command = new NpgsqlCommand();
    PgSqlConnection connection;
    PgSqlTransaction transaction;
    CommandType commandType = CommandType.Text;

    public PgSqlCommand(string commandText, PgSqlConnection connection)
    {
      CommandText = commandText;
      this.connection = connection;
    }

    public override string CommandText { get; set; }
    public override int CommandTimeout { get { return command.CommandTimeout; } set { command.CommandTimeout = value; } }
    public override CommandType CommandType { get { return commandType; } set { commandType = value; } }
    public override bool DesignTimeVisible { get; set; }
    public override UpdateRowSource UpdatedRowSource { get; set; }
    protected override DbParameterCollection DbParameterCollection { get { return command.Parameters; } }

    protected override DbConnection DbConnection
    {
      get { return connection; }
      set { connection = (PgSqlConnection)value; }
    }

    protected override DbTransaction DbTransaction
    {
      get { return transaction; }
      set { transaction = (PgSqlTransaction)value; }
    }

    public override void Cancel()
    {
      command.Cancel();
    }

    /// <summary>
    /// Prepare does nothing in this stub, so no statement is ever prepared on the server; the
    /// provider's Prepare creates a prepared version of the command on the data source.
    /// </summary>
    public override void Prepare()
    {
    }

    protected override DbParameter CreateDbParameter()
    {
      return new PgSqlParameter();
    }

    public override int ExecuteNonQuery()
    {
      return Bind().ExecuteNonQuery();
    }

    public override object ExecuteScalar()
    {
      return Bind().ExecuteScalar();
    }

    protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
    {
      return new PgSqlDataReader(Bind().ExecuteReader(behavior));
    }

    /// <summary>
    /// A function is called as "SELECT * FROM name(:a, :b)" with its input parameters in order.
    /// </summary>
    NpgsqlCommand Bind()
    {
      command.Connection = connection.Connection;
      if (commandType != CommandType.StoredProcedure)
      {
        command.CommandText = CommandText;
        return command;
      }
      List<string> arguments = new List<string>();
      foreach (NpgsqlParameter parameter in command.Parameters)
        if (parameter.Direction == ParameterDirection.Input || parameter.Direction == ParameterDirection.InputOutput)
          arguments.Add(":" + parameter.ParameterName);
      command.CommandText = string.Format("SELECT * FROM {0}({1})", CommandText, string.Join(", ", arguments));
      return command;
    }
  }

  public class PgSqlParameter : NpgsqlParameter
  {
    public PgSqlType PgSqlType { get; set; }
  }

  public enum PgSqlType
  {
    Boolean, SmallInt, Int, BigInt, Numeric, Real, Double, Char, VarChar, Text, Date, Time, TimeStamp, Uuid, ByteA
  }

  public static class PgSqlUtils
  {
    static readonly string[] typeNames = { "boolean", "smallint", "integer", "bigint", "numeric", "real", "double precision",
      "character", "character varying", "text", "date", "time", "timestamp", "uuid", "bytea" };

    public static string PgSqlTypeToString(PgSqlType type)
    {
      return typeNames[(int)type];
    }
  }

  public static class PgSqlCommandBuilder
  {
    /// <summary>
    /// Fills the command's parameters from the signature of the function it names, in order; the
    /// PostgreSQL type of each is set so that values are sent as the argument types.
    /// </summary>
    public static void DeriveParameters(PgSqlCommand command)
    {
      command.Parameters.Clear();
      using (NpgsqlCommand query = new NpgsqlCommand(@"SELECT COALESCE(p.proargnames[s.i], 'p' || s.i), t.typname, COALESCE(s.m, 'i')
FROM pg_proc p CROSS JOIN LATERAL unnest(COALESCE(p.proallargtypes, CAST(p.proargtypes AS oid[])), p.proargmodes) WITH ORDINALITY AS s(oid, m, i)
  JOIN pg_type t ON t.oid = s.oid
WHERE p.oid = CAST(:name AS regproc) ORDER BY s.i", ((PgSqlConnection)command.Connection).Connection))
      {
        query.Parameters.AddWithValue("name", command.CommandText);
        using (NpgsqlDataReader reader = query.ExecuteReader())
          while (reader.Read())
          {
            PgSqlParameter parameter = new PgSqlParameter();
            parameter.ParameterName = reader.GetString(0);
            parameter.DataTypeName = reader.GetString(1);
            switch (reader.GetChar(2))
            {
              case 'i': parameter.Direction = ParameterDirection.Input; break;
              case 'b': parameter.Direction = ParameterDirection.InputOutput; break;
              default: parameter.Direction = ParameterDirection.Output; break;
            }
            command.Parameters.Add(parameter);
          }
      }
    }
  }
}
