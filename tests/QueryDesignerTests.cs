/*
 * Verifies that the report query designer picks its editor from the host command's CommandType.
 * Initialize assigns the command, runs InitializeQueryDesigner and asserts its success flag before
 * the test reads the Editor property.
 */
using Devart.Data.PostgreSql.ReportingServices.Design;
using Microsoft.ReportingServices.DataProcessing;
using Microsoft.ReportingServices.QueryDesigners;
using Xunit;

namespace Tests
{
  public class QueryDesignerTests
  {
    /// <summary>
    /// Minimal host command that exposes only CommandType, the one member these tests set.
    /// </summary>
    class HostCommand : IDbCommand
    {
      public CommandType CommandType { get; set; }
    }

    static PostgreSqlQueryDesigner Initialize(IDbCommand command, bool expected)
    {
      PostgreSqlQueryDesigner designer = new PostgreSqlQueryDesigner();
      designer.Command = command;
      Assert.Equal(expected, designer.InitializeQueryDesigner());
      return designer;
    }

    [Fact]
    public void CommandTypeChoosesTheEditor()
    {
      Assert.Equal(QueryEditor.Query, Initialize(new HostCommand { CommandType = CommandType.Text }, true).Editor);
      Assert.Equal(QueryEditor.StoredProcedure, Initialize(new HostCommand { CommandType = CommandType.StoredProcedure }, true).Editor);
      Assert.Equal(QueryEditor.StoredProcedure, Initialize(new HostCommand { CommandType = CommandType.TableDirect }, true).Editor);
      // Text maps to the query editor, and StoredProcedure and TableDirect both map to the stored
      // procedure editor. The undefined value 0 and a null command both make initialization return
      // false and leave no editor.
      Assert.Equal(QueryEditor.None, Initialize(new HostCommand { CommandType = (CommandType)0 }, false).Editor);
      Assert.Equal(QueryEditor.None, Initialize(null, false).Editor);
    }
  }
}
