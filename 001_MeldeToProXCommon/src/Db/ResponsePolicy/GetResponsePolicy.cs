/*
 * Selects rows from pxc_response_policy in the configuration data source into a table named
 * "response". Rows are filtered by department and subsystem type when those parameters are set.
 */
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy {
	/// <summary>
	/// Retrieve policies.
	/// </summary>
	public class GetResponsePolicy : Query {
		public GetResponsePolicy() {
		}

		public string DepartmentId {// {{{
			get {
				return (string) GetParameter("departmentid");
			}
			set {
				SetParameter("departmentid", value);
			}
		}// }}}

		/// <summary>
		/// Stored under the parameter key "subsystem" but matched against the subsystemtype column.
		/// </summary>
		public string SubsystemType {// {{{
			get {
				return (string) GetParameter("subsystem");
			}
			set {
				SetParameter("subsystem", value);
			}
		}// }}}

		/// <summary>
		/// 執行指令.
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction) {// {{{
			ArrayList args = new ArrayList();

			// Each condition is wrapped in parentheses before GetWhereClause combines them.
			if (HasParameter("departmentid")) {
				args.Add("(departmentid='" + DbUtil.Encode(DepartmentId) + "')");
			}
			if (HasParameter("subsystem")) {
				args.Add("(subsystemtype='" + DbUtil.Encode(SubsystemType) + "')");
			}

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT * FROM pxc_response_policy ");
			sb.Append(GetWhereClause(args));

			return transaction.DataStorage.ExecuteQuery(sb.ToString(),
				DataSources.Configuration, transaction, "response");
		}// }}}
	}
}
