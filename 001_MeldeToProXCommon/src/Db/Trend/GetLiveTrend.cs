/*
 * Reads live trend rows as a "trend" table, filtered by client and/or department. Execute runs one
 * query, or, when a list of client ids is set, one query per id and merges the results. When a
 * client id is set, ExecuteSingle reads that client's trend table, chosen by DbUtil.GetTableIndex
 * from the id; otherwise it reads all_live_trends.
 */
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;


namespace MeldeTo.ProX.Common.Db.Trend
{
	/// <summary>
	/// Summary description for GetLiveTrend.
	/// </summary>
	public class GetLiveTrend : Query
	{
		public string ClientId
		{
			get { return (string) GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		public string[] ClientIds
		{
			get { return (string[]) GetParameter("clientids"); }
			set { SetParameter("clientids", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			DataSet ds = new DataSet();
			if (HasParameter("clientids"))
			{
				foreach (string clientId in ClientIds)
				{
					// Setting ClientId stores the clientid parameter, which stays on the query
					// after Execute returns; each id selects its own trend table.
					ClientId = clientId;
					ds.Merge(ExecuteSingle((transaction)));
				}
			}
			else
			{
				ds = ExecuteSingle(transaction);
			}
			return ds;
		}

		private DataSet ExecuteSingle(StorageTransaction transaction)
		{
			//Set table.
			int tableIndex = -1;

			//Construct the where clause.
			System.Collections.ArrayList where = new System.Collections.ArrayList();
			if (HasParameter("clientid"))
			{
				where.Add("(clientid='" + DbUtil.Encode(ClientId) + "')");
				// The table index depends only on the client id and TrendData.TableCount, so a
				// client's rows always come from the same table.
				tableIndex = DbUtil.GetTableIndex(ClientId, TrendData.TableCount);
			}
			if (HasParameter("departmentid"))
			{
				where.Add("(departmentid='" + DbUtil.Encode(DepartmentId) + "')");
			}

			//Get data.
			StringBuilder sql = new StringBuilder();
			if (tableIndex == -1)
			{
				sql.Append("SELECT * FROM all_live_trends ");
			}
			else
			{
				sql.Append("SELECT * FROM pxl_trend_").Append(tableIndex).Append(" ");
			}
			sql.Append(GetWhereClause(where));
			// Rows come back grouped by client, department and subsystem, with ppos ascending
			// within each group.
			sql.Append(" ORDER BY clientid, departmentid, subsystem, subsystemid, ppos ASC");
			return transaction.DataStorage.ExecuteQuery(sql.ToString(), DataSources.Live, transaction, "trend");
		}
	}
}
