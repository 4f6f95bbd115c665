using System.Data.Common;

namespace Devart.Common.AnalysisServices
{
  /// <summary>
  /// Base of the query designers: binds the designer to the ADO.NET provider registered under the
  /// invariant name that the derived class passes.
  /// </summary>
  public abstract class DbQueryDesigner
  {
    readonly string providerInvariantName;
    readonly DbProviderFactory providerFactory;

    protected DbQueryDesigner(string providerInvariantName)
    {
      this.providerInvariantName = providerInvariantName;
      providerFactory = DbProviderFactories.GetFactory(providerInvariantName);
    }

    public string ProviderInvariantName
    {
      get { return providerInvariantName; }
    }

    public DbProviderFactory ProviderFactory
    {
      get { return providerFactory; }
    }
  }
}
