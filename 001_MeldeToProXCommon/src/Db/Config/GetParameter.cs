using System.Collections;
using System.Data;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Config
{
	/// <summary>
	/// Reads the parameters of one department from pxc_department_param. The key names match
	/// those of the repository parameters.
	/// </summary>
	public class GetParameter : Query
	{
		public static readonly string UtcOffset = GetSystemParameter.UtcOffset;
		public static readonly string TimeZoneDescription = GetSystemParameter.TimeZoneDescription;

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			return transaction.DataStorage.ExecuteQuery("SELECT pname, pvalue FROM pxc_department_param WHERE departmentid=@departmentid",
				DataSources.Configuration, transaction, "param", args);
		}

		/// <summary>
		/// Returns the department's parameters keyed by name.
		/// </summary>
		public static Hashtable GetAll(string departmentId, DataStorage db)
		{
			GetParameter query = new GetParameter();
			query.DepartmentId = departmentId;
			Hashtable res = new Hashtable();
			foreach (DataRow row in db.ExecuteQuery(query).Tables[0].Rows)
			{
				res[DbUtil.Parse(row["pname"])] = DbUtil.Parse(row["pvalue"]);
			}
			return res;
		}
	}
}
