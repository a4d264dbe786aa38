using System;
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Department
{
	/// <summary>
	/// Reads the numeric code of a department, which names its per-department tables (for
	/// example pxl_alarm_7 for code 7).
	/// </summary>
	public class GetDepartmentCode : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			return transaction.DataStorage.ExecuteQuery("SELECT deptcode FROM pxc_department WHERE departmentid=@departmentid",
				DataSources.Configuration, transaction, "department", args);
		}

		/// <summary>
		/// Returns the department code, or -1 when the department is unknown.
		/// </summary>
		public static int GetCode(string departmentId, IDataStorage db)
		{
			GetDepartmentCode query = new GetDepartmentCode();
			query.DepartmentId = departmentId;
			return GetCode(db.ExecuteQuery(query));
		}

		public static int GetCode(string departmentId, StorageTransaction transaction)
		{
			GetDepartmentCode query = new GetDepartmentCode();
			query.DepartmentId = departmentId;
			return GetCode(transaction.DataStorage.ExecuteQuery(query, transaction));
		}

		private static int GetCode(DataSet ds)
		{
			if (ds.Tables[0].Rows.Count != 1) return -1;
			return Convert.ToInt32(ds.Tables[0].Rows[0]["deptcode"]);
		}
	}
}
