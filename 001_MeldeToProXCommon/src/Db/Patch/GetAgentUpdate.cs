using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Patch
{
	/// <summary>
	/// Reads the update state of one component on every client of a department ("update", from
	/// pxc_component_update).
	/// </summary>
	public class GetAgentUpdate : Query
	{
		public string ComponentId
		{
			get { return (string) GetParameter("componentid"); }
			set { SetParameter("componentid", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@componentid"] = ComponentId;
			args["@departmentid"] = DepartmentId;
			return transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_component_update WHERE componentid=@componentid AND departmentid=@departmentid",
				DataSources.Configuration, transaction, "update", args);
		}
	}
}
