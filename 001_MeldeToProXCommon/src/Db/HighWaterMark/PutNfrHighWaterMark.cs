/*
 * Replaces the NFR high water mark row for one department and timestamp. It deletes any existing
 * row with that key and inserts one built from the usage counts, both on the Configuration data
 * source within the caller's transaction.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.HighWaterMark
{
	public class PutNfrHighWaterMark : Query
	{
        private static readonly String _dataSource = DataSources.Configuration;

        public UsageData UsageData
        {
            get { return (UsageData) GetParameter("usg"); }
            set { SetParameter("usg", value); }
        }

		/// <summary>
		/// Both statements run on the passed transaction, so a rollback undoes the delete and the
		/// insert together; the method returns null because nothing is read back.
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction)
        {
            ArrayList clauses = new ArrayList();

            //
            // First, delete the existing high water mark for this department and timestamp.
            //
            clauses.Add("departmentid='" + DbUtil.Encode(UsageData.DepartmentId) + "'");
            clauses.Add("timestamp='" + DbUtil.Encode(UsageData.TimeStamp) + "'");
        	
            StringBuilder sql = new StringBuilder();

            sql.Append("DELETE FROM pxc_high_water_mark_nfr ");
            sql.Append(GetWhereClause(clauses));
            
            transaction.DataStorage.ExecuteQuery(sql.ToString(), _dataSource, transaction);
            

            //
            // Second, insert the new high water mark.
            //
        	
            sql = new StringBuilder();
            sql.Append("INSERT INTO pxc_high_water_mark_nfr ");
            // The column list and the values appended below must stay in the same order; each
            // count is appended as a bare number.
            sql.Append("(departmentid, timestamp, customercount, network, server_mon_man, server_mon, server_man, ");
            sql.Append("works_mon_man, works_mon, works_man, standalone)");
            sql.Append("VALUES (");
            sql.Append("'").Append(DbUtil.Encode(UsageData.DepartmentId)).Append("', ");
            sql.Append("'").Append(DbUtil.Encode(UsageData.TimeStamp)).Append("', ");
            sql.Append(UsageData.CustomerUserCount).Append(", ");
            sql.Append(UsageData.NetworkDeviceCount).Append(", ");
            sql.Append(UsageData.ServerMonitoringAndManagementCount).Append(", ");
            sql.Append(UsageData.ServerMonitoringCount).Append(", ");
            sql.Append(UsageData.ServerManagementCount).Append(", ");
            sql.Append(UsageData.WorkstationMonitoringAndManagementCount).Append(", ");
            sql.Append(UsageData.WorkstationMonitoringCount).Append(", ");
            sql.Append(UsageData.WorkstationManagementCount).Append(", ");
            sql.Append(UsageData.StandaloneCount).Append(")");
        	
            transaction.DataStorage.ExecuteQuery(sql.ToString(), _dataSource, transaction);
        	
            return null;
         }
	}
}
