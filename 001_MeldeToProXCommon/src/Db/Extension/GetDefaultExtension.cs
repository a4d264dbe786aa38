/*
 * Queries pxc_ext_def on the configuration data source and returns a table named "extension",
 * filtered by extension id and department when those are set.
 */
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Extension {
	/// <summary> 
	/// Retrieves default extension.
	/// </summary>
	public class GetDefaultExtension : Query {
		/// <summary>
		/// Extension id.
		/// </summary>
		public string ExtensionId {
			get { return (string) GetParameter("extensionid"); }
			set { SetParameter("extensionid", value); }
		}
		public string DepartmentId {
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction) {
			
			ArrayList conditions = new ArrayList();

			// With neither parameter set, the condition list stays empty and GetWhereClause
			// receives no conditions.
			if (HasParameter("extensionid")) {
				conditions.Add("(extid='" + DbUtil.Encode(ExtensionId) + "')");
			}
			// A department filter also matches rows stored under ExtensionData.AllDepartments, so
			// entries shared by all departments come back with the department's own.
			if (HasParameter("departmentid")) {
				conditions.Add("(departmentid='" + DbUtil.Encode(DepartmentId) + "') OR " +
								"(departmentid='" + DbUtil.Encode(ExtensionData.AllDepartments ) + "')" );
			}

			string query = "SELECT * FROM pxc_ext_def " + GetWhereClause(conditions);
			return transaction.DataStorage.ExecuteQuery(query, _dataSource, transaction, "extension");
		}

		private static readonly string	_dataSource	= DataSources.Configuration;
	}
}
