/*
 * Wraps a connection, command and reader for reading rows one at a time. SetupDataReader opens the
 * connection if it is not already open and executes the command; ReaderReadNext then advances
 * until no row is left and closes the reader and connection at that point. After that close
 * IsReaderReady is false, so another SetupDataReader call executes the command again.
 */
using System.Data;
using System.Data.Common;

namespace Xceed.Reporting.Paper
{
  internal class DataSource
  {
    public IDbConnection Connection;        // data source connection
    public IDbCommand    Command;           // data source command
    public IDataReader   Reader;            // data source reader
    
    public DataSource( IDbDataAdapter dbDataAdapter )
      : this( dbDataAdapter.SelectCommand )
    {
    }

    public DataSource( IDbCommand command )
      : this( command.Connection, command )
    {
    }

    /// <summary>
    /// Rebinds the command to the given connection so that ExecuteReader later runs on Connection;
    /// a null command throws here.
    /// </summary>
    public DataSource( IDbConnection connection, IDbCommand command )
    {
      this.Connection = connection;
      this.Command    = command;
      this.Reader     = null;

      this.Command.Connection = connection;
    }

    protected DataSource()
    {
      this.Connection = null;
      this.Command    = null;
      this.Reader     = null;
    }

    public bool IsReaderReady()
    {
      return ( Reader != null) && !Reader.IsClosed;
    }

    /// <summary>
    /// Returns true when a reader was already open and nothing was done, and false when it has just
    /// opened and executed.
    /// </summary>
    public bool SetupDataReader()
    {
      bool readerWasReady = IsReaderReady();

      if( !readerWasReady )
      {
        IDbConnection connection = this.Connection;

        // Open the datasource's connection
        if( connection.State != ConnectionState.Open )
          connection.Open();

        // Execute the datasource's command
        this.Reader = this.Command.ExecuteReader();
      }

      return readerWasReady;
    }

    public bool ReaderReadNext()
    {
      bool hasReadNext;

      if( IsReaderReady() )
      {
        IDataReader reader = this.Reader;

        if( ( hasReadNext = reader.Read() ) == false )
        {
          IDbConnection connection = this.Connection;

          // Close the reader and connection
          reader.Close();
          connection.Close();
        }
      }
      else
      {
        hasReadNext = false;
      }

      return hasReadNext;
    }
  }

}
