/*
 * DataSource built from an OLE DB connection string. Each constructor creates the connection and,
 * when given command text, a command bound to it, then stores both through Initialize. The
 * protected base constructor has already set all three fields to null, so Reader stays null until
 * SetupDataReader runs.
 */
using System.Data;
using System.Data.OleDb;

namespace Xceed.Reporting.Paper
{
  internal class OleDbDataSource : DataSource
  {
    public static string MicrosoftJetProvider =
      "Provider=Microsoft.Jet.OLEDB.4.0;";

    public OleDbDataSource( string connectionString, string sqlQuery )
    {
      OleDbConnection connection = new OleDbConnection( connectionString );
      OleDbCommand    command    = new OleDbCommand( sqlQuery, connection );
      command.CommandType        = CommandType.Text;

      this.Initialize( connection, command );
    }

    public OleDbDataSource( string connectionString, CommandType commandType, string name )
    {
      OleDbConnection connection = new OleDbConnection( connectionString );
      OleDbCommand    command    = new OleDbCommand( name, connection );
      command.CommandType        = commandType;

      this.Initialize( connection, command );
    }

    public OleDbDataSource( string connectionString )
    {
      OleDbConnection connection = new OleDbConnection( connectionString );

      // Command stays null here, so one must be assigned before SetupDataReader executes it.
      this.Initialize( connection, null );
    }

    private void Initialize( IDbConnection connection, IDbCommand command )
    {
      this.Connection = connection;
      this.Command    = command;
    }
  }

}
