/*
 * Deletes one golden server of a department together with its profile pieces.
 */
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Profile
{
	/// <summary>
	/// Deletes a golden server of a department with its profile text.
	/// </summary>
	public class RemoveGoldenServer : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string GoldenServerId
		{
			get { return (string) GetParameter("gserverid"); }
			set { SetParameter("gserverid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			args["@gserverid"] = GoldenServerId;
			// Pieces are deleted before the header row, and both deletes use the same department
			// and golden server condition.
			foreach (string table in new string[] { "pxp_golden_server_param", "pxp_golden_server" })
			{
				transaction.DataStorage.ExecuteQuery("DELETE FROM " + table + " WHERE departmentid=@departmentid AND gserverid=@gserverid",
					DataSources.Profile, transaction, "goldensvr", args);
			}
			return null;
		}
	}
}
