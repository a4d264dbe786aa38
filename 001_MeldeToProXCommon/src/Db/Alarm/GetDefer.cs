/*
 * Builds and runs a SELECT over pxc_deferred_alarm for rows whose totime is not before the current
 * time. Client, department and subsystem narrow it further when those parameters were set. The
 * rows come back from the configuration data source as a DataSet table named "deferred".
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Alarm {
	public class GetDefer : Query {
		public string ClientId {
			get { return (string)GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}
		public string DepartmentId {
			get { return (string)GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}
		public SubsystemType Subsystem {
			get { return (SubsystemType)GetParameter("subsystem"); }
			set { SetParameter("subsystem", value); }
		}

		private string _dataSource = DataSources.Configuration;

		public override DataSet Execute(StorageTransaction transaction) {
			ArrayList conditions = new ArrayList(3);
			// The time condition is added in every case, so even with no parameters set the query
			// returns only deferrals that have not yet ended.
			conditions.Add("(totime >= '" + DbUtil.Encode(DateTime.Now) + "')");
			if (HasParameter("clientid")) {
				conditions.Add("(clientid='" + DbUtil.Encode(ClientId) + "')");
			}
			if (HasParameter("departmentid")) {
				conditions.Add("(departmentid='" + DbUtil.Encode(DepartmentId) + "')");
			}
			if (HasParameter("subsystem")) {
				// Subsystem is cast to char, so the enum's underlying value is written into the
				// query as a single character.
				conditions.Add("(subsystem='" + (char)Subsystem + "')");
			}

			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT * FROM pxc_deferred_alarm ");
			sb.Append(GetWhereClause(conditions));

			return transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction, "deferred");
		}
	}
}
