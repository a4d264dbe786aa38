using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Blackout
{
	/// <summary>
	/// Reads the blackout rules of a department ("blackout", rows of pxc_blackout).
	/// </summary>
	public class GetBlackout : Query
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
			return transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_blackout WHERE departmentid=@departmentid",
				DataSources.Configuration, transaction, "blackout", args);
		}
	}
}
