/*
 * Replaces a client's ppos 0 row of pxc_client_config within the caller's transaction. It deletes
 * that row, inserts the new group, then stamps the status row's update time through
 * UpdateClient.Touch.
 */
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.ConfigurationGroup
{
	/// <summary>
	/// Assigns a client's base configuration group, the ppos 0 row of pxc_client_config; add-on
	/// groups (ppos above 0) are kept.
	/// </summary>
	public class SetBaseClientConfiguration : Query
	{
		public string ClientId
		{
			get { return (string) GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string GroupId
		{
			get { return (string) GetParameter("groupid"); }
			set { SetParameter("groupid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@clientid"] = ClientId;
			args["@departmentid"] = DepartmentId;
			args["@groupid"] = GroupId;
			// Deleting first keeps a single ppos 0 row; if none existed the delete removes nothing
			// and the insert still adds one.
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_client_config WHERE clientid=@clientid AND departmentid=@departmentid AND ppos=0",
				DataSources.Configuration, transaction, "client_config", args);
			transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_client_config (clientid, departmentid, ppos, groupid) VALUES (@clientid, @departmentid, 0, @groupid)",
				DataSources.Configuration, transaction, "client_config", args);
			// The stamp comes after the config change, so it marks the new state.
			Client.UpdateClient.Touch(transaction, ClientId, DepartmentId);
			return null;
		}
	}
}
