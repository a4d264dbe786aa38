/*
 * Ensures a name exists in report_delivery_names by sending one batch that updates the matching
 * row if there is one and inserts it otherwise. Failures are rethrown as a plain Exception whose
 * message includes the query text built so far, and the method returns null.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Report
{
	/// <summary>
	/// SetReportDeliveryName make new or update existing name
	/// </summary>
	public class SetReportDeliveryName : Query
	{
		#region Properties ...
		// Required = { string : name }
		public string Name { get { return (string) GetParameter("name"); } set { SetParameter("name", value); } }	
		#endregion

		#region Query Implementation ...

		private static readonly string _dataSource = DataSources.Configuration;

		public override DataSet Execute(StorageTransaction transaction)
		{
			DataSet res = null;

			// build query manually for more than one statement
			StringBuilder query = new StringBuilder();

			try
			{
				ArrayList conds = new ArrayList();
				conds.Add("name='" + DbUtil.Encode(Name) + "' ");
				string clause = GetWhereClause(conds);

				// if exists then update
				query.Append("if exists (select * from report_delivery_names " + clause + " )");
				// The update writes the same name it matched on, so an existing row keeps its
				// value and only the insert branch changes the table.
				query.Append("begin update report_delivery_names set name = '" + DbUtil.Encode(Name) + "' " + clause + " end ");

				// else insert into
				query.Append("else begin insert into report_delivery_names values ('" + DbUtil.Encode(Name) + "') end ");

				transaction.DataStorage.ExecuteReportingQuery(query.ToString(), _dataSource, transaction, "report_delivery_name");
			}
			catch (Exception e)
			{
				throw new Exception("Error updating report delivery settings : " + query.ToString() + " , " + e.Message);
			}

			return res;
		}
		#endregion
	}
}
