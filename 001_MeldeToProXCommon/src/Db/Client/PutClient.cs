/*
 * Adds one client to a department inside the caller's transaction. It resolves the department code
 * first, then looks for a pxc_client row with the same client and department. If one exists, it
 * deletes that row and its dependent rows when Overwrite is set, and throws otherwise. It then
 * inserts the client row, a status row of alarm columns, a key-only row in the department's custom
 * status table and the ppos 0 configuration row. All of these draw on one args table that gains
 * markers as it goes.
 */
using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Client
{
	/// <summary>
	/// Inserts a client: its pxc_client row, an empty status (pxc_status and the department's
	/// pxc_status_custom_N) and its base configuration group (ppos 0 of pxc_client_config).
	/// </summary>
	public class PutClient : Query
	{
		// Agent types; each is also the id of the base template for clients of that type.
		public static readonly string StandardClient = "StandardClient";
		public static readonly string StandardServer = "StandardServer";
		public static readonly string CitrixServer = "CitrixServer";
		public static readonly string GatewayServer = "GatewayServer";
		public static readonly string NetworkDevice = "NetworkDevice";
		/// <summary>
		/// Execute itself only ever picks StandardClient or NetworkDevice, chosen from IsVirtual.
		/// </summary>
		public static readonly string[] AgentTypes = new string[] { StandardClient, StandardServer, CitrixServer, GatewayServer, NetworkDevice };

		public static readonly string DefaultExcludesTemplate = "Default Excludes";
		public static readonly string WorkstationExcludesTemplate = "Workstation Excludes";

		/// <summary>
		/// Each name is a pxc_status column that Execute fills in this order, so a name added here
		/// needs a matching column; all 29 start at AlarmStatus.None except network.
		/// </summary>
		private static readonly string[] _alarmColumns = new string[] { "reboot", "cpu", "xdisk", "memory", "network",
			"temperature", "ping", "lanping", "app", "citrixapp", "profile", "crash", "service", "process", "logalr",
			"registry", "portalr", "thread", "handle", "icmp", "ica", "xurl", "snmp", "snmpdevice", "netprofile",
			"xserver", "xsite", "internet", "lan" };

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

		public string Group
		{
			get { return (string) GetParameter("group"); }
			set { SetParameter("group", value); }
		}

		public string MasterId
		{
			get { return (string) GetParameter("masterid", ""); }
			set { SetParameter("masterid", value); }
		}

		public string PingIP
		{
			get { return (string) GetParameter("pingip", ""); }
			set { SetParameter("pingip", value); }
		}

		public string SnmpIP
		{
			get { return (string) GetParameter("snmpip", ""); }
			set { SetParameter("snmpip", value); }
		}

		public string CommunityString
		{
			get { return (string) GetParameter("community", ""); }
			set { SetParameter("community", value); }
		}

		public bool IsVirtual
		{
			get { return (bool) GetParameter("isvirtual", false); }
			set { SetParameter("isvirtual", value); }
		}

		/// <summary>
		/// A disconnected client starts with its network alarm active.
		/// </summary>
		public bool Disconnected
		{
			get { return (bool) GetParameter("disconnected", false); }
			set { SetParameter("disconnected", value); }
		}

		/// <summary>
		/// When false, a client that already exists makes the query fail; when true, it is
		/// replaced.
		/// </summary>
		public bool Overwrite
		{
			get { return (bool) GetParameter("overwrite", false); }
			set { SetParameter("overwrite", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			// The code is needed before any write, since it forms the custom status table name;
			// GetCode returns -1 when the lookup does not find exactly one row, and the throw
			// leaves nothing written.
			int deptCode = GetDepartmentCode.GetCode(DepartmentId, transaction);
			if (deptCode == -1) throw new ArgumentException("Unknown department: " + DepartmentId);

			Hashtable args = new Hashtable();
			args["@clientid"] = ClientId;
			args["@departmentid"] = DepartmentId;
			string key = " WHERE clientid=@clientid AND departmentid=@departmentid";

			DataSet existing = transaction.DataStorage.ExecuteQuery("SELECT clientid FROM pxc_client" + key,
				DataSources.Configuration, transaction, "client", args);
			if (existing.Tables[0].Rows.Count > 0)
			{
				if (!Overwrite) throw new ArgumentException("Client " + ClientId + " already exists.");
				// Dependent rows are deleted before the pxc_client row they refer to.
				string[] tables = new string[] { "pxc_client_config", "pxc_status_custom_" + deptCode, "pxc_status", "pxc_client" };
				foreach (string table in tables)
				{
					transaction.DataStorage.ExecuteQuery("DELETE FROM " + table + key, DataSources.Configuration, transaction, "client", args);
				}
			}

			// The agent type also serves as the default configuration group further down.
			string agentType = IsVirtual ? NetworkDevice : StandardClient;
			args["@agttype"] = agentType;
			args["@isvirtual"] = IsVirtual;
			args["@masterid"] = MasterId;
			args["@pingip"] = PingIP;
			args["@snmpip"] = SnmpIP;
			args["@community"] = CommunityString;
			transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_client (clientid, departmentid, agttype, isvirtual, masterid, pingip, snmpip, community) " +
				"VALUES (@clientid, @departmentid, @agttype, @isvirtual, @masterid, @pingip, @snmpip, @community)",
				DataSources.Configuration, transaction, "client", args);

			// Example: the first alarm column appends ", reboot" to columns and ", @none" to
			// markers, while network appends ", @network", so both lists keep the same length and
			// order.
			string columns = "clientid, departmentid, updtime, lstalrtime, alrbegin, alrend";
			string markers = "@clientid, @departmentid, @notset, @notset, @notset, @notset";
			foreach (string column in _alarmColumns)
			{
				columns += ", " + column;
				markers += column.Equals("network") ? ", @network" : ", @none";
			}
			// These values are bound when the statement runs, so adding them after the markers are
			// built works.
			args["@notset"] = DbUtil.NOT_SET_STRING;
			args["@none"] = (int) AlarmStatus.None;
			args["@network"] = (int) (Disconnected ? AlarmStatus.Active : AlarmStatus.None);
			transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_status (" + columns + ") VALUES (" + markers + ")",
				DataSources.Configuration, transaction, "status", args);
			// Only the key columns are given; the remaining columns of the custom table take
			// whatever defaults the table defines.
			transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_status_custom_" + deptCode + " (clientid, departmentid) VALUES (@clientid, @departmentid)",
				DataSources.Configuration, transaction, "status", args);

			// A Group that was set wins; otherwise the base group is the agent type, which doubles
			// as the base template id.
			args["@groupid"] = HasParameter("group") ? Group : agentType;
			transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_client_config (clientid, departmentid, ppos, groupid) VALUES (@clientid, @departmentid, 0, @groupid)",
				DataSources.Configuration, transaction, "client_config", args);
			// The work is all writes, so there is no result set to return.
			return null;
		}
	}
}
