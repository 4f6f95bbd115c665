/*
 * Query designer that hands its base class the "Devart.Data.PostgreSql" provider name.
 */
using Devart.Common.AnalysisServices;

namespace Devart.Data.PostgreSql.AnalysisServices
{
  internal class PgSqlQueryDesigner : DbQueryDesigner
  {
    public PgSqlQueryDesigner()
      : base("Devart.Data.PostgreSql")
    {
    }
  }
}
