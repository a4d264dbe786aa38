/*
 * Resolves both department codes, then runs two groups of statements that share one args table.
 * The profile statements run first against the profile source and remove the clients' extension
 * profile parameters before the profiles they belong to. The configuration statements then run in
 * the order listed. Old-department data is deleted before the department id changes in pxc_status
 * and pxc_client, and the inserts that seed new custom status and config rows come last.
 */
using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Db.Department;

namespace MeldeTo.ProX.Common.Db.Client
{
	/// <summary>
	/// Moves clients to another department. What belongs to the old department only (its
	/// templates, metadata, deferrals, extension profiles and custom status) is dropped; each
	/// client starts in the new department on the base template of its agent type.
	/// </summary>
	public class ChangeClientDepartment : Query
	{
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

		public string NewDepartmentId
		{
			get { return (string) GetParameter("newdepartmentid"); }
			set { SetParameter("newdepartmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			int oldCode = GetDepartmentCode.GetCode(DepartmentId, transaction);
			int newCode = GetDepartmentCode.GetCode(NewDepartmentId, transaction);
			// Both codes are checked before the empty-list return, so an unknown department throws
			// even when no clients are given.
			if (oldCode == -1 || newCode == -1) throw new ArgumentException("Unknown department.");
			if (ClientIds.Length == 0) return null;

			Hashtable args = new Hashtable();
			string inList = "clientid IN " + QueryArgs.InList(args, "clientid", ClientIds);
			// This subquery finds parameters through the profile rows, so the parameter delete
			// must run before the profile delete.
			string profiles = "SELECT profileid FROM pxp_ext_profile_" + oldCode + " WHERE departmentid=@departmentid AND " + inList;
			string[] profileStatements = new string[] {
				"DELETE FROM pxp_ext_profile_param_" + oldCode + " WHERE profileid IN (" + profiles + ")",
				"DELETE FROM pxp_ext_profile_" + oldCode + " WHERE departmentid=@departmentid AND " + inList };
			// The two INSERTs find clients only by the new department id, so they must come after
			// the UPDATEs; the config insert seeds position 0 with the client's agent type as its
			// group.
			string[] statements = new string[] {
				"DELETE FROM pxc_metadata_custom_" + oldCode + " WHERE " + inList,
				"DELETE FROM pxc_status_custom_" + oldCode + " WHERE departmentid=@departmentid AND " + inList,
				"DELETE FROM pxc_client_template_override WHERE departmentid=@departmentid AND " + inList,
				"DELETE FROM pxc_client_config WHERE departmentid=@departmentid AND " + inList,
				"DELETE FROM pxc_deferred_alarm WHERE departmentid=@departmentid AND " + inList,
				"UPDATE pxc_status SET departmentid=@newdepartmentid WHERE departmentid=@departmentid AND " + inList,
				"UPDATE pxc_client SET departmentid=@newdepartmentid WHERE departmentid=@departmentid AND " + inList,
				"INSERT INTO pxc_status_custom_" + newCode + " (clientid, departmentid) " +
					"SELECT clientid, departmentid FROM pxc_status WHERE departmentid=@newdepartmentid AND " + inList,
				"INSERT INTO pxc_client_config (clientid, departmentid, ppos, groupid) " +
					"SELECT clientid, departmentid, 0, agttype FROM pxc_client WHERE departmentid=@newdepartmentid AND " + inList };

			args["@departmentid"] = DepartmentId;
			args["@newdepartmentid"] = NewDepartmentId;
			foreach (string sql in profileStatements)
			{
				transaction.DataStorage.ExecuteQuery(sql, DataSources.Profile, transaction, "client", args);
			}
			foreach (string sql in statements)
			{
				transaction.DataStorage.ExecuteQuery(sql, DataSources.Configuration, transaction, "client", args);
			}
			return null;
		}
	}
}
