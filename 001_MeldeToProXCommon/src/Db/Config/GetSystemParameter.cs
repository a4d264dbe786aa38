/*
 * Reads repository system parameters from pxc_sys_param without taking read locks, either all rows
 * or one row filtered by name. The static Get overloads wrap the query for a single value and can
 * substitute a default. GetAll returns every parameter as a name-to-value Hashtable. The
 * DbConnector overloads forward to its Repository storage.
 */
using System.Data;
using System.Text;
using System.Collections;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;

//
// query which get a repository parameter
//
namespace MeldeTo.ProX.Common.Db.Config
{
	public class GetSystemParameter : NolockQuery
	{		
        public static readonly string UtcOffset = "UtcOffset";
        public static readonly string TimeZoneDescription = "TZDescription";

		public string Name
		{
			get { return( (string) GetParameter( "pname" ) ); }
			set { SetParameter( "pname", value ); }
		}

		public override DataSet Execute( StorageTransaction transaction )
		{
			ArrayList arr = new ArrayList();

			if( HasParameter( "pname") )
			{
				arr.Add( "pname='" + DbUtil.Encode( Name ) + "'"  );
			}

            StringBuilder query = new StringBuilder();
            query.Append( "SELECT * FROM pxc_sys_param WITH (NOLOCK) " );
            query.Append( GetWhereClause( arr ) );

		    return( transaction.DataStorage.ExecuteQuery( query.ToString(), DataSources.Configuration, transaction, "sys_param" ) );
		}

        public static string Get( string name, DbConnector db, string def )
        {
            return( Get( name, db.Repository, def ) );
        }

        public static string Get( string name, DataStorage db, string def )
        {
            string res = Get( name, db );

            if( res == null ) return( def );
            else return( res );
        }

        public static string Get( string name, DbConnector db )
        {
            return( Get( name, db.Repository ) );
        }

        public static string Get( string name, DataStorage db )
        {
            GetSystemParameter query = new GetSystemParameter();
            query.Name = name;
            
            DataSet ds = db.ExecuteQuery( query );

            // Only a single matching row counts as found. Zero rows, or several rows with the same
            // name, give null, which the overload taking a default turns into def.
            if( ds.Tables[0].Rows.Count == 1 ) 
            {
                return( DbUtil.Parse( ds.Tables[0].Rows[0]["pvalue"] ) );
            }

            return( null );
        }

        public static Hashtable GetAll( DbConnector db )
        {
            return( GetAll( db.Repository ) );
        }

        public static Hashtable GetAll( DataStorage db )
        {
            Hashtable res = new Hashtable();

            DataSet ds = db.ExecuteQuery( new GetSystemParameter() );

            foreach( DataRow row in ds.Tables[0].Rows )
            {
                // Hashtable.Add throws ArgumentException if two rows have the same parsed name, so
                // duplicate names make GetAll fail rather than keep one of the values.
                res.Add( DbUtil.Parse( row["pname"] ), DbUtil.Parse( row["pvalue"] ) );
            }

            return( res );
        }
	}
}
