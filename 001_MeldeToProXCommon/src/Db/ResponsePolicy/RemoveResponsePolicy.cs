/*
 * Deletes response-policy rows from the configuration data source, matched on department,
 * subsystem type, or both. It always returns null, because a delete produces no data set.
 */
using System.Collections;
using System.Data;
using System.Text;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;
namespace MeldeTo.ProX.Common.Db.ResponsePolicy {
	public class RemoveResponsePolicy : Query {

		public string DepartmentId {
			get {
				return (string) GetParameter("departmentid");
			}
			set {
				SetParameter("departmentid", value);
			}
		}

		public string SubsystemType {
			get {
				return (string) GetParameter("subsystem");
			}
			set {
				SetParameter("subsystem", value);
			}
		}
		
		public override DataSet Execute(StorageTransaction transaction) {

			// build delete query

			ArrayList dependatts = new ArrayList();
			// Each parameter that was set adds one parenthesised condition to the WHERE clause
			// built by Query.GetWhereClause.
			if (HasParameter("departmentid"))
				dependatts.Add("(departmentid='" + DbUtil.Encode(DepartmentId) + "')");
			if (HasParameter("subsystem"))
				dependatts.Add("(subsystemtype='" + DbUtil.Encode(SubsystemType) + "')");

			StringBuilder query = new StringBuilder();
			query.Append("DELETE FROM pxc_response_policy ");
			query.Append(Query.GetWhereClause(dependatts));
			
			transaction.DataStorage.ExecuteQuery(query.ToString(), DataSources.Configuration, transaction, "response");

			// Callers get no row count or result back from this query.
			return null;
		}
	}
}
