using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Extension
{
	/// <summary>
	/// Reads the extensions enabled in a department ("extension", rows of pxc_ext).
	/// </summary>
	public class GetExtension : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			return transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_ext " + QueryArgs.Where(this, args, "departmentid"),
				DataSources.Configuration, transaction, "extension", args);
		}
	}
}
