using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Extension
{
	/// <summary>
	/// Reads the extension blocks enabled in a department, of one extension when ExtensionId is
	/// set.
	/// </summary>
	public class GetBlock : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string ExtensionId
		{
			get { return (string) GetParameter("extid"); }
			set { SetParameter("extid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			return transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_ext_block " + QueryArgs.Where(this, args, "departmentid", "extid"),
				DataSources.Configuration, transaction, "extension_block", args);
		}
	}
}
