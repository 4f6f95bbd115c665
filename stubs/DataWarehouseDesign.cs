// Plain stand-in for the analysis designer host's schema interface (Microsoft.DataWarehouse.Design),
// which can't be had here: the host sets DbConnection and asks for schema collections.
using System;
using System.Data;
using System.Data.Common;

namespace Microsoft.DataWarehouse.Design
{
  public interface IDbSchema : IDisposable
  {
    DbConnection DbConnection { get; set; }
    DataTable GetSchema();
    DataTable GetSchema(string collectionName);
    DataTable GetSchema(string collectionName, string[] restrictionValues);
  }
}
