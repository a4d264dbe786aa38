using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Patch
{
	/// <summary>
	/// Reads the latest patches ("patch", from pxc_last_patch), of one component when
	/// ComponentId is set.
	/// </summary>
	public class GetPatch : Query
	{
		public string ComponentId
		{
			get { return (string) GetParameter("componentid"); }
			set { SetParameter("componentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			return transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_last_patch " + QueryArgs.Where(this, args, "componentid"),
				DataSources.Configuration, transaction, "patch", args);
		}
	}
}
