/*
 * Reads client status rows from pxc_status, filtered by whichever of client id and department id
 * are set. When the department's code is not -1, rows from its pxc_status_custom_<code> table are
 * merged into the same DataSet and related to the standard rows.
 */
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Client {
	public class GetClientStatus : Query {
		public string ClientId {
			get { return (string)GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}
		public string DepartmentId {
			get { return (string)GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		private static readonly string _dataSource = DataSources.Configuration;
		public override DataSet Execute(StorageTransaction transaction) {
			ArrayList whereClause = new ArrayList();
			if (HasParameter("clientid"))
				whereClause.Add("(clientid='" + DbUtil.Encode(ClientId) + "')");
			if (HasParameter("departmentid")) {
				whereClause.Add("(departmentid='" + DbUtil.Encode(DepartmentId) + "')");
				// A code of -1 means the department has no custom table, so only the standard rows
				// are returned.
				int deptCode = GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
				//standard status
				StringBuilder sb = new StringBuilder();
				sb.Append("SELECT * FROM pxc_status ");
				sb.Append(GetWhereClause(whereClause));
				DataSet ds = transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction, "status");
				if (deptCode == -1)
					return ds;
				//custom status
				sb = new StringBuilder();
				// With code 3 this reads pxc_status_custom_3 under the same filters into a table
				// named status_custom.
				sb.Append("SELECT * FROM pxc_status_custom_").Append(deptCode).Append(" ");
				sb.Append(GetWhereClause(whereClause));
				// The relation joins both tables on (clientid, departmentid), and its false
				// argument creates no constraints.
				ds.Merge(transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction, "status_custom"));
				//relation
				ds.Relations.Add(new DataRelation(
					"StatusCustom",
					new DataColumn[] { ds.Tables["status"].Columns["clientid"], ds.Tables["status"].Columns["departmentid"] },
					new DataColumn[] { ds.Tables["status_custom"].Columns["clientid"], ds.Tables["status_custom"].Columns["departmentid"] },
					false));
				return ds;
			}
			else {
				// Without a department id only pxc_status is read, even when a client id is set.
				StringBuilder sb = new StringBuilder();
				sb.Append("SELECT * FROM pxc_status ");
				sb.Append(GetWhereClause(whereClause));
				return transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction, "status");
			}
		}
	}
}
