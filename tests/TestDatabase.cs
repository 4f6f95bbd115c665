/*
 * Helpers that build and query the test databases over plain Npgsql connections, apart from the
 * provider under test. Each call opens its own connection from ConnectionString and disposes it,
 * so nothing is shared between calls. The assembly attribute turns off parallel test runs, since
 * the test classes drop and recreate the same named databases.
 */
using System;
using Npgsql;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
  /// <summary>
  /// Databases on the local server the README starts; PGSQL_TEST_CONNECTION may point elsewhere.
  /// </summary>
  static class TestDatabase
  {
    public static string ConnectionString(string database)
    {
      // The variable supplies every setting except the database, whose key is appended after it.
      string server = Environment.GetEnvironmentVariable("PGSQL_TEST_CONNECTION");
      if (string.IsNullOrEmpty(server))
        server = "Host=localhost;Port=5432;User Id=postgres;Password=postgres";
      return server + ";Database=" + database;
    }

    /// <summary>Drops and creates the database, then runs the given SQL in it.</summary>
    public static void Create(string database, string sql)
    {
      using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString("postgres")))
      {
        connection.Open();
        // These commands run on the postgres maintenance database because a database cannot be
        // dropped while connected to it. WITH (FORCE) ends other sessions, such as pooled ones
        // left by an earlier test.
        new NpgsqlCommand("DROP DATABASE IF EXISTS \"" + database + "\" WITH (FORCE)", connection).ExecuteNonQuery();
        new NpgsqlCommand("CREATE DATABASE \"" + database + "\"", connection).ExecuteNonQuery();
      }
      // Pooled connections still point at the dropped database, so the pools are cleared before
      // new connections open.
      NpgsqlConnection.ClearAllPools();
      // Null or empty SQL, as passed for sync_b, leaves the database empty.
      if (!string.IsNullOrEmpty(sql))
        Execute(database, sql);
    }

    public static int Execute(string database, string sql)
    {
      using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString(database)))
      {
        connection.Open();
        return new NpgsqlCommand(sql, connection).ExecuteNonQuery();
      }
    }

    /// <summary>
    /// Returns the first column of the first row, or null when there is no row.
    /// </summary>
    public static object Scalar(string database, string sql, params NpgsqlParameter[] parameters)
    {
      using (NpgsqlConnection connection = new NpgsqlConnection(ConnectionString(database)))
      {
        connection.Open();
        NpgsqlCommand command = new NpgsqlCommand(sql, connection);
        command.Parameters.AddRange(parameters);
        return command.ExecuteScalar();
      }
    }
  }
}
