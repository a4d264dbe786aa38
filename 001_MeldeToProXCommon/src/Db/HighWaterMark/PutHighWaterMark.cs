using System.Data;
using System.Collections;
using System.Text;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;


namespace MeldeTo.ProX.Common.Db.HighWaterMark
{
	/// <summary>
	/// Stores the high water mark in the table pxc_high_water_mark.  The existing
	/// row for the department and time stamp is deleted and a new one is inserted.
	/// </summary>
	public class PutHighWaterMark : Query
	{
		/// <summary>
		/// The usage data.
		/// </summary>
		public UsageData UsageData
		{
			get { return (UsageData) GetParameter("usg"); }
			set { SetParameter("usg", value); }
		}


		/// <summary>
		/// Execute the query.
		/// </summary>
		/// <param name="transaction"></param>
		/// <returns>Always returns null</returns>
		public override DataSet Execute(StorageTransaction transaction)
		{
			// Department id and time stamp identify the row.
			ArrayList pkey = new ArrayList();
			pkey.Add("departmentid='" + DbUtil.Encode(UsageData.DepartmentId) + "'");
			pkey.Add("timestamp='" + DbUtil.Encode(UsageData.TimeStamp) + "'");

			//Delete original database entry.
			StringBuilder sql = new StringBuilder();
			// Deleting before inserting replaces any earlier row, so repeated runs leave one row
			// per department and time stamp.
			sql.Append("DELETE FROM pxc_high_water_mark ");
			sql.Append(GetWhereClause(pkey));
			transaction.DataStorage.ExecuteQuery(sql.ToString(), _dataSource, transaction);

			//Insert the high water mark.
			sql = new StringBuilder();
			sql.Append("INSERT INTO pxc_high_water_mark ");
			// The column order must match the value order below.
			sql.Append("(departmentid, timestamp, customercount, network, server_mon_man, server_mon, server_man, ");
			sql.Append("works_mon_man, works_mon, works_man, standalone )");
			sql.Append("VALUES (");
			sql.Append("'").Append(DbUtil.Encode(UsageData.DepartmentId)).Append("', ");
			sql.Append("'").Append(DbUtil.Encode(UsageData.TimeStamp)).Append("', ");

			// Counts are written as bare integers, without quotes.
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

		private static readonly string _dataSource = DataSources.Configuration;
	}
}
