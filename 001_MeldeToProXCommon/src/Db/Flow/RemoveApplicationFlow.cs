/*
 * Deletes rows from pxc_app_flow in the configuration data source, filtered by whichever of
 * DepartmentId and Name have been set, and returns null.
 */
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Flow {
	/// <summary>
	/// Remove application flow
	/// </summary>
	public class RemoveApplicationFlow : Query {
		private static readonly string _dataSource = DataSources.Configuration;

        public RemoveApplicationFlow() {
		}

		// Departmentid
		public string DepartmentId {// {{{
			get {
				return (string) GetParameter("departmentid");
			}
			set {
				SetParameter("departmentid", value);
			}
		}// }}}

		// name
		public string Name {// {{{
			get {
				return (string) GetParameter("name");
			}
			set {
				SetParameter("name", value);
			}
		}// }}}

		/// <summary>
		/// 執行RemoveApplicationFlow
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction) {// {{{
			ArrayList args = new ArrayList();

			// Only parameters that were actually set become conditions. Setting both narrows the
			// delete to one department's flow of that name. With neither set, the WHERE text is
			// whatever GetWhereClause builds from an empty list.
			if (HasParameter("departmentid")) {
				args.Add("departmentid='" + DbUtil.Encode(DepartmentId) + "'");
			}
			if (HasParameter("name")) {
				args.Add("name='" + DbUtil.Encode(Name) + "'");
			}

			StringBuilder sb = new StringBuilder();
			sb.Append("DELETE FROM pxc_app_flow ");
			sb.Append(GetWhereClause(args));

			transaction.DataStorage.ExecuteQuery(
				sb.ToString(), _dataSource, transaction);

			return null;
		}// }}}
	}
}
