/*
 * Implements DataStorage over SQL Server with one connection string, read from Repository.ini in
 * the repository installation folder or passed to the constructor. Each BeginTransaction opens its
 * own connection and returns the SqlTransaction as an opaque object. ExecuteQuery and
 * ExecuteReportingQuery run on that transaction's connection, and Commit or Rollback end the
 * transaction and close the connection. ExecuteCommand opens and disposes a connection of its own.
 * All three fill methods retry a statement that fails with a deadlock, for up to three attempts in
 * all.
 */
using System;
using System.IO;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.Util.SyslogClient;

namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// DBMS interface for Microsoft SQL Server
	/// </summary>
	public class SqlDataStorage : DataStorage
	{	
        private string _connString;

        //
        // construction
        //
        public SqlDataStorage() 
        {
            // The DB/ConnectionString value is read once, here. Later changes to the file are not
            // seen by this instance.
            string fileName = Path.Combine( RegistryUtil.GetRepositoryInstallationFolder(), "Repository.ini" );
            IniFile iniFile = new IniFile( fileName );

            _connString = iniFile.GetValue( "DB", "ConnectionString" );
        }

        public SqlDataStorage( string connString )
        {
            _connString = connString;
        }

		/// <summary>
		/// Open connection and begin database transaction
		/// </summary>
		public override object BeginTransaction( string dataSource )
		{
            SqlConnection conn = null;

            try 
            {
                conn = new SqlConnection( _connString );
                conn.Open();

                // Read committed is the default isolation level. The overload below lets callers
                // choose another.
                SqlTransaction trans = conn.BeginTransaction( IsolationLevel.ReadCommitted  );

                return( trans );
            } 
            catch 
            {
                // If opening the connection or starting the transaction fails, the connection is
                // disposed before rethrowing, because no transaction object will exist to close it
                // later.
                if( conn != null ) conn.Dispose();
                
                throw;
            }
		}

		/// <summary>
		/// Open connection and begin database transaction with specified isolation
		/// </summary>
		public override object BeginTransaction( string dataSource, IsolationLevel isolationLevel )
		{
            SqlConnection conn = null;

            try 
            {
                conn = new SqlConnection( _connString );
                conn.Open();

                SqlTransaction trans = conn.BeginTransaction( isolationLevel );

                return( trans );
            } 
            catch 
            {
                if( conn != null ) conn.Dispose();
                
                throw;
            }
		}

		/// <summary>
		/// Commit database transaction and 
		/// close the connection
		/// </summary>
		protected override void Commit( object trans )
		{
            SqlTransaction tr = (SqlTransaction) trans;
			// The connection is captured before committing, because a finished transaction no
			// longer reports its connection and finally still has to close it.
			SqlConnection conn = tr.Connection;

			try 
            {
				tr.Commit();
			}
			finally 
            { 
                // The connection is closed whether or not the commit succeeded. A close failure is
                // only logged, so the caller sees the commit exception.
                try
                {
                    conn.Close();
                }
                catch( Exception e )
                {
                    LocalSyslog.Log( e );
                }
			}
		}

		/// <summary>
		/// Rollback database transaction and 
		/// close the connection
		/// </summary>
		protected override void Rollback( object trans )
		{
            SqlTransaction tr = (SqlTransaction) trans;
			SqlConnection conn = tr.Connection;

			try 
            {
				// Rollback errors are discarded and close errors are only logged, so once the cast
				// succeeds this method does not throw.
				try 
				{
					tr.Rollback();
				} 
				catch ( Exception ) 
				{
				}
			}
			finally 
            { 
                try
                {
				    conn.Close();
                }
                catch( Exception e )
                {
                    LocalSyslog.Log( e );
                }
			}
		}

		/// <summary>
		/// Runs the statement on a fresh connection, outside any transaction. Returns one table
		/// named tableName in a new DataSet, and the connection is disposed in every case.
		/// </summary>
		public override DataSet ExecuteCommand( string query, string dataSource, string tableName ) 
		{
            SqlConnection conn = null;

            try 
            {
                conn = new SqlConnection( _connString );
                conn.Open();

                SqlCommand cmd = conn.CreateCommand();
                
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = query;

                SqlDataAdapter dataAdapter = new SqlDataAdapter( cmd );

                DataTable table = new DataTable( tableName );

                // A deadlock on attempt 1 or 2 loops again, while any other SqlException or a
                // third failure is rethrown. For example, deadlock, deadlock, success fills the
                // table on the third attempt.
                int trys = 1;
                while( true )
                {
                    try
                    {
                        dataAdapter.Fill( table );
                        break;
                    }
                    catch( SqlException e )
                    {
                        // if we don't have any more trys, or it's not a deadlock, bail!
                        if( trys >= 3 || !DbUtil.IsDeadlocked( e ) ) throw;
                    }

                    trys++;
                }

                DataSet ds = new DataSet();

                ds.Tables.Add( table );

                return( ds );
            }
            finally
            {
                if( conn != null ) conn.Dispose();
            }
		}

		/// <summary>
		/// Execute query in transaction and
		/// return result in a DataSet
		/// </summary>
		public override DataSet ExecuteQuery( string query, string dataSource, StorageTransaction trans, string tableName, Hashtable parameters ) 
		{
            // The transaction comes from BeginTransaction for this data source. The command has to
            // be enlisted in it because its connection holds an open transaction.
            SqlTransaction tr = (SqlTransaction) trans.GetTransactionObject( dataSource );

            SqlCommand cmd = tr.Connection.CreateCommand();

            cmd.CommandType = CommandType.Text;
            cmd.CommandText = query;
            cmd.Transaction = tr;
            // Parameters are bound by key. Null values are sent as DBNull.Value, because ADO.NET
            // treats a null parameter value as missing rather than as SQL NULL.
            if( parameters != null )
                foreach( DictionaryEntry p in parameters )
                    cmd.Parameters.AddWithValue( (string) p.Key, p.Value == null ? DBNull.Value : p.Value );

            SqlDataAdapter dataAdapter = new SqlDataAdapter( cmd );
            // Upsert together with AcceptChangesDuringFill leaves the filled rows marked
            // unchanged.
            dataAdapter.FillLoadOption = LoadOption.Upsert;
            dataAdapter.AcceptChangesDuringFill = true;

            DataTable table = new DataTable( tableName );

            int trys = 1;
            while( true )
            {
                try
                {
                    dataAdapter.Fill( table );
                    break;
                }
                catch( SqlException e )
                {
                    // if we don't have any more trys, or it's not a deadlock, bail!
                    if( trys >= 3 || !DbUtil.IsDeadlocked( e ) ) throw;
                }

                trys++;
            }

            DataSet ds = new DataSet();

            ds.Tables.Add( table );

            return( ds );
		}

		/// <summary>
		/// Execute reporting query in transaction
		/// and return it in a DataSet
		/// </summary>
		public override DataSet ExecuteReportingQuery( string query, string dataSource, StorageTransaction trans, string tableName ) 
		{
            // Uses the same transactional fill and deadlock retry as ExecuteQuery, but takes no
            // parameters.
            SqlTransaction tr = (SqlTransaction) trans.GetTransactionObject( dataSource );

            SqlCommand cmd = tr.Connection.CreateCommand();

            cmd.CommandType = CommandType.Text;
            cmd.CommandText = query;
            cmd.Transaction = tr;

            SqlDataAdapter dataAdapter = new SqlDataAdapter( cmd );
            dataAdapter.FillLoadOption = LoadOption.Upsert;
            dataAdapter.AcceptChangesDuringFill = true;

            DataTable table = new DataTable( tableName );

            int trys = 1;
            while( true )
            {
                try
                {
                    dataAdapter.Fill( table );
                    break;
                }
                catch( SqlException e )
                {
                    // if we don't have any more trys, or it's not a deadlock, bail!
                    if( trys >= 3 || !DbUtil.IsDeadlocked( e ) ) throw;
                }

                trys++;
            }

            DataSet ds = new DataSet();

            ds.Tables.Add( table );

            return( ds );
		}
	}
}
