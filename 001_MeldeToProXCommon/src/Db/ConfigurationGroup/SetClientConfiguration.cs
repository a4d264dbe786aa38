/*
 * Replaces one client's ordered list of configuration groups within a department, using three
 * kinds of statement in the caller's transaction. It first deletes every pxc_client_config row for
 * the client and department. It then deletes that client's template overrides whose templateid is
 * no longer among the given groups, and inserts one row per group, using the array index as the
 * position. Each group is looked up with Template.GetTemplate.Get just before its insert, so an
 * unknown group throws an ArgumentException after the deletes and any earlier inserts have already
 * run in that transaction.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;

namespace MeldeTo.ProX.Common.Db.ConfigurationGroup
{
	using Util = MeldeTo.Util;

	/// <summary>
	/// This query will:
	/// 1) delete client configuration
	/// 2) delete overrides (for missing groups)
	/// 3) insert new client configuration
	/// </summary>
	public class SetClientConfiguration : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

		public string ClientId {
			get { return (string) base.GetParameter("clientid"); }
			set { base.SetParameter("clientid", value); }
		}
		
		public string DepartmentId {
			get { return (string) base.GetParameter("departmentid"); }
			set { base.SetParameter("departmentid", value); }
		}
		
		public string[] Groups {
			get { return (string[]) base.GetParameter("cfg"); }
			set { base.SetParameter("cfg", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			// An empty group list is rejected before any statement runs, so the stored
			// configuration is left as it was.
			if (this.Groups.Length < 1) {
				throw new ArgumentException("Client configuration for " + this.ClientId + "." + this.DepartmentId + " must contain at least base template.");
			}

			// delete client configuration
			ArrayList columns = new ArrayList();
			// These two conditions are reused for the override delete, so both deletes touch only
			// this client in this department.
			columns.Add("clientid='" + Util.DbUtil.Encode(this.ClientId) + "'");
			columns.Add("departmentid='" + Util.DbUtil.Encode(this.DepartmentId) + "'");
			StringBuilder sb = new StringBuilder();
			sb.Append("DELETE FROM pxc_client_config ");
			sb.Append(Query.GetWhereClause(columns));
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);

			// delete obsolete overrides
			string groupsForInClause = "";
			foreach (string group in this.Groups) {
				// Adds a comma before every group except the first. After one group the string
				// holds at least its two quotes, so the test is already true: groups A and B give
				// 'A','B'.
				if (groupsForInClause.Length > 1) { groupsForInClause += ","; }
				groupsForInClause += "'" + Util.DbUtil.Encode(group) + "'";
			}
			sb = new StringBuilder();
			sb.Append("DELETE FROM pxc_client_template_override ");
			sb.Append(Query.GetWhereClause(columns));
			// Overrides for templates still in the new list are kept; only those for groups that
			// were dropped are removed.
			sb.Append(" and templateid not in (").Append(groupsForInClause).Append(") ");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);
			
			// insert groups
			for (int i=0; i < this.Groups.Length; i++) {
				// The template is fetched only to check that the group exists for this department;
				// its contents are not used.
				MeldeTo.ProX.Common.Data.ClientConfiguration cfg = Template.GetTemplate.Get(this.Groups[i], this.DepartmentId, transaction);
				if (cfg == null) throw new ArgumentException("Cannot find template: " + this.Groups[i]);

				sb = new StringBuilder();
				sb.Append("INSERT INTO pxc_client_config (clientid, departmentid, ppos, groupid) VALUES (");
				sb.Append("'").Append(Util.DbUtil.Encode(this.ClientId)).Append("', ");
				sb.Append("'").Append(Util.DbUtil.Encode(this.DepartmentId)).Append("', ");
				// ppos stores the group's array index, so the order of Groups is kept: the first
				// group gets 0 and the second gets 1.
				sb.Append(i).Append(", ");
				sb.Append("'").Append(Util.DbUtil.Encode(this.Groups[i])).Append("')");
				transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);
			}

			return null;
		}
	}
}
