using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Patch
{
	/// <summary>
	/// Schedules (or, with UpdateTime not set, cancels) the update of a component on one client.
	/// Scheduling clears the updated flag, so the update counts as pending again.
	/// </summary>
	public class UpdateAgentUpdate : Query
	{
		public UpdateData UpdateData
		{
			get { return (UpdateData) GetParameter("update"); }
			set { SetParameter("update", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@updatetime"] = DbUtil.Encode(UpdateData.UpdateTime);
			args["@componentid"] = UpdateData.ComponentId;
			args["@clientid"] = UpdateData.ClientId;
			args["@departmentid"] = UpdateData.Department;
			string set = UpdateData.UpdateScheduled ? "updatetime=@updatetime, updated=0" : "updatetime=@updatetime";
			transaction.DataStorage.ExecuteQuery("UPDATE pxc_component_update SET " + set +
				" WHERE componentid=@componentid AND clientid=@clientid AND departmentid=@departmentid",
				DataSources.Configuration, transaction, "update", args);
			return null;
		}
	}
}
