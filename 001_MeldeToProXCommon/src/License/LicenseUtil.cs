using System;
using System.Collections;
using System.Data;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.Common.License
{
	/// <summary>
	/// Sorts agents and users into licence tiers for the usage high water mark. It only counts;
	/// it grants or refuses nothing.
	/// </summary>
	public sealed class LicenseUtil
	{
		private LicenseUtil() {}

		/// <summary>
		/// Tier of one client of the grid (column name to value). Network devices form their own
		/// tier; an agent whose type ends in "Server" is a server, any other agent a workstation.
		/// An agent with a remote management robot counts as monitored and managed.
		/// </summary>
		public static LicenseType GetAgentLicenseType(Hashtable client)
		{
			string agentType = (string)client[DbConnector.ClientAgentTypeColumn];
			if (agentType == null || agentType.Length == 0)
				return LicenseType.Unknown;
			if (agentType.Equals(Db.Client.PutClient.NetworkDevice))
				return LicenseType.NetworkDevice;

			string robotId = (string)client[DbConnector.FmitRobotIDColumn];
			bool managed = robotId != null && robotId.Length > 0;
			if (agentType.EndsWith("Server"))
				return managed ? LicenseType.ServerMonitoringAndManagement : LicenseType.ServerMonitoring;
			return managed ? LicenseType.WorkstationMonitoringAndManagement : LicenseType.WorkstationMonitoring;
		}

		/// <summary>
		/// Number of users of the department with the Customer role.
		/// </summary>
		public static int GetUserCount(string departmentId, StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = departmentId;
			args["@roleid"] = (int)UserRole.Customer;
			DataSet ds = transaction.DataStorage.ExecuteQuery("SELECT COUNT(*) FROM pxc_user WHERE departmentid = @departmentid AND roleid = @roleid", DataSources.Configuration, transaction, "usercount", args);
			return Convert.ToInt32(ds.Tables[0].Rows[0][0]);
		}
	}
}
