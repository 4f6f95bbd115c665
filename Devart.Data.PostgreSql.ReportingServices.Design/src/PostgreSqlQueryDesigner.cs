/*
 * Chooses how to initialize the query designer from the current command's type: text uses the text
 * designer, stored procedures and table-direct share the stored-procedure designer, and anything
 * else fails.
 */
using Microsoft.ReportingServices.DataProcessing;
using Microsoft.ReportingServices.QueryDesigners;

namespace Devart.Data.PostgreSql.ReportingServices.Design
{
    public class PostgreSqlQueryDesigner : VDTQueryDesigner
    {
        public override bool InitializeQueryDesigner()
        {
            // Without a command there is no type to choose from, so initialization fails.
            if (m_command == null)
                return false;

            switch (m_command.CommandType)
            {
                case CommandType.Text:
                    return InitQueryDesigner();
                case CommandType.StoredProcedure:
                case CommandType.TableDirect:
                    return InitializeStoredProcQueryDesigner();
            }
            return false;
        }
    }
}
