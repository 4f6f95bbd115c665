// Stand-in for the PostgreSQL ADO.NET provider's factory (Devart.Data.PostgreSql), which can't be
// had here; a host registers it under the provider's invariant name, as an installed provider is.
using System.Data.Common;

namespace Devart.Data.PostgreSql
{
  public sealed class PgSqlProviderFactory : DbProviderFactory
  {
    public static readonly PgSqlProviderFactory Instance = new PgSqlProviderFactory();

    public override DbConnection CreateConnection()
    {
      return new PgSqlConnection(null);
    }
  }
}
