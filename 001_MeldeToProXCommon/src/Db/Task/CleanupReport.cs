/*
 * Deletes a department's CustomerReport schedules whose CustomerId parameter names a customer that
 * no longer appears in that department's pxc_metadata_custom_<code> table. It first collects the
 * distinct customer ids from the configuration data source. It then reads the schedule and
 * parameter rows from the local data source and deletes each schedule whose customer is not in
 * that list. Execute returns null.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Department;

//
// query which cleans up all reports that refer to nonexisting customers
//
namespace MeldeTo.ProX.Common.Db.Task
{
	public class CleanupReport : Query
	{		
		public string DepartmentId
		{
			get { return( (string) GetParameter( "departmentid" ) ); }
			set { SetParameter( "departmentid", value ); }
		}

		public override DataSet Execute( StorageTransaction transaction )
		{
            // get all the existing customer ids
            int departmentCode = GetDepartmentCode.GetCode( DepartmentId, transaction.DataStorage );

            StringBuilder customerQuery = new StringBuilder();
            customerQuery.Append( "SELECT DISTINCT customer FROM pxc_metadata_custom_" ).Append( departmentCode );

            DataSet existingCustomers = transaction.DataStorage.ExecuteQuery( customerQuery.ToString(), DataSources.Configuration, "customers" );

            // fill the customer ids into an arraylist
            ArrayList thelist = new ArrayList();
            foreach(DataRow row in existingCustomers.Tables[0].Rows) 
            {
                thelist.Add( DbUtil.Parse( row[ "customer" ] ) );
            }

            // then get all the reports that refer to customer
            StringBuilder reportQuery = new StringBuilder();
            reportQuery.Append( "SELECT departmentid, pxo_schedule.scheduleid AS schedule, pxo_schedule_param.pvalue AS customer " );
            reportQuery.Append( "FROM pxo_schedule INNER JOIN pxo_schedule_param ON pxo_schedule.scheduleid = pxo_schedule_param.scheduleid " );
            reportQuery.Append( "WHERE (departmentid='" ).Append( DbUtil.Encode( DepartmentId ) ).Append( "') " );
            reportQuery.Append( "AND (pxo_schedule.taskid = 'CustomerReport') AND (pxo_schedule_param.pname = 'CustomerId')" );

            existingCustomers = transaction.DataStorage.ExecuteQuery( reportQuery.ToString(), DataSources.Local, "reports" );

            string customerId;
            foreach( DataRow row in existingCustomers.Tables[0].Rows )
            {
                customerId = DbUtil.Parse( row[ "customer" ] );
                // Matching is exact string equality through ArrayList.Contains, so an id that
                // differs only in case counts as missing. For example, with customers C1 and C2, a
                // schedule for C3 is deleted and no other.
                if( !thelist.Contains( customerId ) )
                {
                    reportQuery = new StringBuilder();
                    // The schedule id is read as an int and is the only key used for the delete.
                    reportQuery.Append( "DELETE FROM pxo_schedule WHERE scheduleid=" ).Append( (int) row["schedule"] );

                    transaction.DataStorage.ExecuteQuery( reportQuery.ToString(), DataSources.Local );
                }
            }

			return( null );
		}
	}
}
