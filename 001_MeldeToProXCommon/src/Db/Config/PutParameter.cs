/*
 * Reuses PutSystemParameter.PutValues with departmentid as an extra key, so each given name is
 * deleted and reinserted for this department only. PutAll runs the query in a transaction of its
 * own.
 */
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Config
{
	/// <summary>
	/// Stores the parameters of one department in pxc_department_param, the department
	/// counterpart of pxc_sys_param.
	/// </summary>
	public class PutParameter : PutSystemParameter
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable keys = new Hashtable();
			// The @ is required: PutValues strips it to get the column name.
			keys["@departmentid"] = DepartmentId;
			PutValues(transaction, "pxc_department_param", keys);
			return null;
		}

		public static void PutAll(string departmentId, Hashtable values, DataStorage db)
		{
			PutParameter query = new PutParameter();
			query.DepartmentId = departmentId;
			query.Values = values;
			db.ExecuteQuery(query);
		}
	}
}
