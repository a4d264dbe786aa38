/*
 * Deletes log entries that match any mix of log id, client, department and time range from the
 * split pxl_log_ tables. A client id pins the delete to the one table chosen by
 * DbUtil.GetTableIndex. Without a client id, the same WHERE clause runs on every table from
 * pxl_log_0 up to LogData.TableCount minus one.
 */
using System;
using System.Text;
using System.Data;
using System.Collections;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Log
{	
	public class RemoveLog : Query
	{
		#region Public Properties
        
		public string ClientId
        {
            get { return (string)GetParameter("clientid"); }
            set { SetParameter("clientid", value); }
        }
        
		public string DepartmentId
        {
            get { return (string)GetParameter("departmentid"); }
            set { SetParameter("departmentid", value); }
        }
        
		public int LogId
        {
            get { return (int)GetParameter("logid"); }
            set { SetParameter("logid", value); }
        }
        
		public DateTime BeginTime
        {
            get { return (DateTime)GetParameter("from"); }
            set { SetParameter("from", value); }
        }
        
		public DateTime EndTime
        {
            get { return (DateTime)GetParameter("to"); }
            set { SetParameter("to", value); }
        }
        
		#endregion


		#region Public Methods

		public override DataSet Execute(StorageTransaction transaction)
		{
			// -1 means no single table is known, so all tables must be searched.
			int table = -1;
			ArrayList conditions = new ArrayList();

			if (HasParameter("logid"))
				conditions.Add("(logid=" + LogId + ")");

			if (HasParameter("clientid"))
			{
				conditions.Add("(clientid='" + DbUtil.Encode(ClientId) + "')");
                table = DbUtil.GetTableIndex(ClientId, LogData.TableCount);
			}

			if (HasParameter("departmentid"))
				conditions.Add("(departmentid='" + DbUtil.Encode(DepartmentId) + "')");

			// Both time bounds are inclusive, so a row whose updtime equals the begin or end time
			// is still deleted.
			if (HasParameter("from"))
				conditions.Add("(updtime >= '" + DbUtil.Encode(BeginTime) + "')");

			if (HasParameter("to"))
				conditions.Add("(updtime <= '" + DbUtil.Encode(EndTime) + "')");

			/* DELETE FROM pxl_log_* <conditions> */
			string where = GetWhereClause(conditions);
			if (table != -1)
				DeleteFromTable(table, where, transaction);
			else
			{
				// With four tables, for example, this issues deletes on pxl_log_0 through
				// pxl_log_3.
				for (int i = 0; i < LogData.TableCount; i++)
					DeleteFromTable(i, where, transaction);
			}

			return null;
		}

		private void DeleteFromTable(int table, string conditions, StorageTransaction transaction)
		{
			StringBuilder buf = new StringBuilder();
			buf.Append("DELETE FROM pxl_log_").Append(table).Append(" ");
			buf.Append(conditions);

			// Each delete goes to the live data source.
			transaction.DataStorage.ExecuteQuery(buf.ToString(), DataSources.Live);
		}
		#endregion
	}
}
