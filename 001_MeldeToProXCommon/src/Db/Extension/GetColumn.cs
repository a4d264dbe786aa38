using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Extension
{
	/// <summary>
	/// Reads the extension columns of a department, narrowed to an extension and block when
	/// those are set.
	/// </summary>
	public class GetColumn : Query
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

		public string BlockId
		{
			get { return (string) GetParameter("blockid"); }
			set { SetParameter("blockid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			return transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_ext_column " + QueryArgs.Where(this, args, "departmentid", "extid", "blockid"),
				DataSources.Configuration, transaction, "column", args);
		}
	}
}
