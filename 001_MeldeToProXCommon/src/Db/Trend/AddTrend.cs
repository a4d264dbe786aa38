using System;
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.Util.SyslogClient;

//
// query which adds a trend data packet
//
namespace MeldeTo.ProX.Common.Db.Trend
{
	/// <summary>
	/// Replaces the client's live trend with a merged one and appends the received packet to the
	/// historical trend tables.
	/// </summary>
	public class AddTrend : MeldeTo.ProX.Common.Db.Query
	{		
		public TrendData TrendData
		{
			get { return( (TrendData) GetParameter( "trenddata" ) ); }
			set { SetParameter( "trenddata", value ); }
		}

		public override DataSet Execute( StorageTransaction transaction )
		{
            // update pxl_trend - insert current trend
            InsertLiveTrend( transaction );

            //
            // next, insert values into pxh_trend - insert historical trend
            //

            // generate a unique id for the historical trend
            int trendId = transaction.DataStorage.IdFactory.GetIndex( DataSources.Live, "pxl_trend" );

            InsertHistoricalTrend( trendId, transaction );

            // The new historical trend id is returned to the caller.
            return( CreateDataSet( "trendid", trendId ) );
		}

        //
        // updates the current trend data
        //
        private void InsertLiveTrend( StorageTransaction transaction )
        {
            // clone the current one from the unit (client is dumb and sends it as if it was a complete overwrite)
            TrendData trend = new TrendData( TrendData );

            //
            // first, get the data currently stored at the database, and merge with new ones
            //
            GetLiveTrend getQuery = new GetLiveTrend();
            getQuery.ClientId = TrendData.ClientId;
            getQuery.DepartmentId = TrendData.DepartmentId;

            TrendData[] trends = TrendData.GetLiveTrendData( transaction.DataStorage.ExecuteQuery( getQuery ) );

            if( trends.Length > 0 )
            {
                // The stored data is merged into the new packet, so values in the new packet take
                // part alongside those already stored.
                trend.Merge( trends[0] );
            }

            //
            // second, delete all the prev trend for this clientId
            //
            int index = DbUtil.GetTableIndex( trend.ClientId, TrendData.TableCount );

            StringBuilder deleteQuery = new StringBuilder();
            deleteQuery.Append( "DELETE FROM pxl_trend_" ).Append( index ).Append( " " );
            deleteQuery.Append( "WHERE (clientid='" ).Append( DbUtil.Encode( trend.ClientId ) ).Append( "') " );
            deleteQuery.Append( "AND (departmentid='" ).Append( DbUtil.Encode( trend.DepartmentId ) ).Append( "')" );

            // The old rows are deleted before the merged rows are inserted, so the client keeps
            // one set of rows per subsystem.
            transaction.DataStorage.ExecuteQuery( deleteQuery.ToString(), DataSources.Live, transaction );

            // All rows get one timestamp, so the whole set shows a single update time.
            string now = DbUtil.Encode( DateTime.Now );

            //
            // third, insert all the subsystem-value with timestamp
            //
            foreach( SubsystemData subsystem in trend.SubsystemData )
            {
                string[] rows = DbUtil.Split( subsystem.ToPacketString(), PacketData.FieldSize );

                for( int i = 0; i < rows.Length; i++ )
                {
                    StringBuilder insertQuery = new StringBuilder();
                    insertQuery.Append( "INSERT INTO pxl_trend_" ).Append( index ).Append( " (clientid, departmentid, subsystem, subsystemid, ppos, pvalue, updtime) VALUES( " );
                    insertQuery.Append( "'" ).Append( DbUtil.Encode( trend.ClientId ) ).Append( "', " );
                    insertQuery.Append( "'" ).Append( DbUtil.Encode( trend.DepartmentId ) ).Append( "', " );
                    insertQuery.Append( "'" ).Append( DbUtil.Encode( (char) subsystem.Type ) ).Append( "', " );
                    insertQuery.Append( "'" ).Append( DbUtil.Encode( subsystem.Name ) ).Append( "', " );
                    insertQuery.Append( i ).Append( ", " );
                    insertQuery.Append( "'" ).Append( DbUtil.Encode( rows[i] ) ).Append( "', " );
                    insertQuery.Append( "'" ).Append( now ).Append( "')" );

                    transaction.DataStorage.ExecuteQuery( insertQuery.ToString(), DataSources.Live, transaction );
                }
            }
        }

        //
        // updates the historical trend data
        //
        private void InsertHistoricalTrend( int trendId, StorageTransaction transaction )
        {
            int index = DbUtil.GetTableIndex( TrendData.ClientId, TrendData.TableCount );

            // kludge: seems the clock on CRs right clock is way off - a few minutes ahead, changing that I'd run into
            // problems with the supervisor - this will just put future reports to be done from the repository clock instead
            DateTime currentTime = DateTime.Now;

            // A future client timestamp is clamped to the repository clock. Example: the client
            // says 10:05 and the server says 10:02, so 10:02 is stored.
            DateTime updateTime = TrendData.UpdateTime.CompareTo( currentTime ) <= 0 ? TrendData.UpdateTime : currentTime;

            // insert into pxh_trend
            StringBuilder headerQuery = new StringBuilder();

            // The header row must be written before the parameter rows that point to its trendid.
            headerQuery.Append( "INSERT INTO pxh_trend_" ).Append( index ).Append( " (trendid, clientid, departmentid, updtime) VALUES( " );
            headerQuery.Append( trendId ).Append( ", " );
            headerQuery.Append( "'" ).Append( DbUtil.Encode( TrendData.ClientId ) ).Append( "', " );
            headerQuery.Append( "'" ).Append( DbUtil.Encode( TrendData.DepartmentId ) ).Append( "', " );
            headerQuery.Append( "'" ).Append( DbUtil.Encode( updateTime ) ).Append( "')" );

            transaction.DataStorage.ExecuteQuery( headerQuery.ToString(), DataSources.Historical, transaction );

            // The historical trend stores the packet as received, not the merged live data.
            string[] rows = DbUtil.Split( TrendData.SubsystemsPacketString(), PacketData.FieldSize );

            for( int i = 0; i < rows.Length; i++ )
            {
                StringBuilder insertQuery = new StringBuilder();
                insertQuery.Append( "INSERT INTO pxh_trend_param_" ).Append( index ).Append( " (trendid, ppos, pvalue) VALUES( " );
                insertQuery.Append( trendId ).Append( ", " );
                insertQuery.Append( i ).Append( ", " );
                insertQuery.Append( "'" ).Append( DbUtil.Encode( rows[i] ) ).Append( "')" );

                transaction.DataStorage.ExecuteQuery( insertQuery.ToString(), DataSources.Historical, transaction );
            }
        }
	}
}
