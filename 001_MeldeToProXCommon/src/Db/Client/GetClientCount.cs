/*
 * Counts rows of pxc_client through the configuration data source, optionally narrowed by
 * department and agent type, and returns the number as a one-value DataSet named "count".
 */
using System;
using System.Data;
using System.Collections;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db.Client
{
	public class GetClientCount : Query {

		public string DepartmentId {
			get { return (string)GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string AgentType {
			get { return (string)GetParameter("agttype"); }
			set { SetParameter("agttype", value); }
		}


		private static readonly string _dataSource = DataSources.Configuration;

		public override DataSet Execute(StorageTransaction transaction) {
			ArrayList clause = new ArrayList();
			// A filter is added only when its parameter was set, so with neither set the clause
			// list stays empty.
			if (HasParameter("departmentid")) {
				clause.Add(string.Concat("(pxc_client.departmentid='", DbUtil.Encode(DepartmentId), "')"));
			}
			if (HasParameter("agttype")) {
				clause.Add(string.Concat("(pxc_client.agttype='", DbUtil.Encode(AgentType), "')"));
			}
			DataSet ds = transaction.DataStorage.ExecuteQuery("SELECT COUNT(clientid) FROM pxc_client " + GetWhereClause(clause), _dataSource, transaction, "tmp");
			int count = 0;
			// If the result has no row or the value is not an int, the exception is dropped and 0
			// is returned.
			try {
				count = (int)ds.Tables[0].Rows[0][0];
			} catch (Exception) { }
			return Query.CreateDataSet("count", "count", count);
		}
	}
}
