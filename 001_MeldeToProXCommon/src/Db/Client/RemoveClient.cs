using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Db.Department;

namespace MeldeTo.ProX.Common.Db.Client
{
	/// <summary>
	/// Deletes clients of one department with their configuration, status, metadata and
	/// deferrals.
	/// </summary>
	public class RemoveClient : Query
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

		public override DataSet Execute(StorageTransaction transaction)
		{
			if (ClientIds.Length == 0) return null;
			int deptCode = GetDepartmentCode.GetCode(DepartmentId, transaction);

			Hashtable args = new Hashtable();
			string inList = QueryArgs.InList(args, "clientid", ClientIds);
			args["@departmentid"] = DepartmentId;
			string where = " WHERE departmentid=@departmentid AND clientid IN " + inList;

			// Children before parents, so no foreign key is left pointing at a removed row.
			ArrayList tables = new ArrayList(new string[] { "pxc_client_config", "pxc_client_template_override", "pxc_deferred_alarm" });
			if (deptCode != -1)
			{
				tables.Add("pxc_status_custom_" + deptCode);
				// The metadata table has no department column; the department is in its name.
				transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_metadata_custom_" + deptCode + " WHERE clientid IN " + inList,
					DataSources.Configuration, transaction, "client", args);
			}
			tables.Add("pxc_status");
			tables.Add("pxc_client");
			foreach (string table in tables)
			{
				transaction.DataStorage.ExecuteQuery("DELETE FROM " + table + where, DataSources.Configuration, transaction, "client", args);
			}
			return null;
		}
	}
}
