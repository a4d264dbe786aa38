/*
 * Reads redirect rows from pxo_redirect into a table named "redirect", optionally limited to one
 * department.
 */
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Redirect
{
	/// <summary> 
	/// Retrieves redirect settings for department.
	/// </summary>
	public class GetRedirect : NolockQuery {
		/// <summary>
		/// Department Id.
		/// </summary>
		public string DepartmentId {
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction) {

			ArrayList conditions =new ArrayList();

			if (HasParameter("departmentid")) {
				conditions.Add("departmentid='" + DbUtil.Encode(DepartmentId) + "'");
			}

			StringBuilder strBuilder = new StringBuilder();

			// WITH (NOLOCK) reads without taking shared locks, so rows from uncommitted
			// transactions can be returned.
			strBuilder.Append("SELECT * FROM pxo_redirect WITH (NOLOCK) ");
			strBuilder.Append(GetWhereClause(conditions));

			// This query targets DataSources.Local rather than the configuration source.
			return transaction.DataStorage.ExecuteQuery( strBuilder.ToString(), DataSources.Local, transaction, "redirect");
		}
	}
}
