using System;
using Devart.Data.PostgreSql.ReportingServices.Design;
using Microsoft.ReportingServices.DataProcessing;

// Does the report designer's part: hands the query designer a command, initializes it, and shows
// which editor it set up.
class Program
{
    class HostCommand : IDbCommand
    {
        public CommandType CommandType { get; set; }
    }

    static void Main()
    {
        foreach (CommandType type in new CommandType[] { CommandType.Text, CommandType.StoredProcedure })
        {
            PostgreSqlQueryDesigner designer = new PostgreSqlQueryDesigner();
            designer.Command = new HostCommand { CommandType = type };
            bool initialized = designer.InitializeQueryDesigner();
            Console.WriteLine("{0} command: InitializeQueryDesigner returned {1}, editor: {2}", type, initialized, designer.Editor);
        }
    }
}
