// Plain stand-in for the report designer host's parts (Microsoft.ReportingServices.DataProcessing and
// .QueryDesigners), which can't be had here: the host hands a command to the query designer, and
// the designer's base records which editor it set up.
namespace Microsoft.ReportingServices.DataProcessing
{
  public enum CommandType
  {
    Text = 1,
    StoredProcedure = 4,
    TableDirect = 512
  }

  public interface IDbCommand
  {
    CommandType CommandType { get; }
  }
}

namespace Microsoft.ReportingServices.QueryDesigners
{
  using Microsoft.ReportingServices.DataProcessing;

  public enum QueryEditor
  {
    None,
    Query,
    StoredProcedure
  }

  public abstract class VDTQueryDesigner
  {
    protected IDbCommand m_command;

    /// <summary>The command the host hands in before it initializes the designer.</summary>
    public IDbCommand Command
    {
      get { return m_command; }
      set { m_command = value; }
    }

    /// <summary>The editor that the last initialization set up.</summary>
    public QueryEditor Editor { get; private set; }

    public virtual bool InitializeQueryDesigner()
    {
      return InitQueryDesigner();
    }

    protected bool InitQueryDesigner()
    {
      Editor = QueryEditor.Query;
      return true;
    }

    protected bool InitializeStoredProcQueryDesigner()
    {
      Editor = QueryEditor.StoredProcedure;
      return true;
    }
  }
}
