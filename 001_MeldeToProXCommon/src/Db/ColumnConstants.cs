/*
 * Provides one string constant per grid column; the value, not the field name, is the column id,
 * and the class itself has no logic.
 */
namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// Ids of the grid columns, placed after the column prefix of DbConnector. DbConnector's
	/// static constructor gives the columns their display names at run time.
	/// </summary>
	public sealed class ColumnConstants
	{
		/// <summary>
		/// The private constructor stops instances; the class only holds its constants.
		/// </summary>
		private ColumnConstants() {}

		/// <summary>
		/// Being const, these values are copied into each compiled caller, so changing one needs
		/// the callers rebuilt as well as this file.
		/// </summary>
		public const string AGENT_IP = "Agent IP";
		public const string AGENT_TYPE = "Agent Type";
		public const string AGENT_VERSION = "Agent Version";
		public const string ALARM_INDICATOR = "Alarm Indicator";
		public const string ALARM_WAV_PATH = "Alarm WAV Path";
		public const string BEGIN_ALARM_TIME = "Begin Alarm Time";
		/// <summary>
		/// The id of CLIENT_NAME is "Computer", while ID and IP below carry a "Client" prefix, so
		/// look columns up by the value.
		/// </summary>
		public const string CLIENT_NAME = "Computer";
		public const string COMMUNITY_STRING = "SNMP Community";
		public const string CONFIGURATION_GROUP = "Monitoring Group";
		public const string CUSTOMER = "Customer";
		public const string END_ALARM_TIME = "End Alarm Time";
		public const string EXT_LIST = "Installed Extensions";
		public const string FMITRC = "FMITRC";
		public const string FMITRCPWD = "FMITRCPWD";
		public const string FMIT_ROBOT_ID = "FMIT RobotID";
		public const string GATEWAY_IP = "Gateway IP";
		public const string GEO_CODE = "GeoCode";
		public const string GOLDEN_SERVER = "Golden Server";
		public const string GW_ID = "Gateway ID";
		public const string GW_PATCH_DATE = "Gateway Patch Date";
		public const string ID = "Client ID";
		public const string IP = "Client IP";
		public const string IS_MANUAL_PATCHING = "Is Manually Patched";
		public const string IS_VIRTUAL = "Virtual";
		public const string KUID_ID = "KUID";
		public const string LAST_ALARM_TIME = "Last Alarm Time";
		public const string LMI_HOST_ID = "LMI HostID";
		public const string LOCATION = "Location";
		/// <summary>
		/// MASTER_ID's id reads "Monitoring Agent ID", and PING_IP and SNMP_IP likewise name
		/// devices rather than addresses.
		/// </summary>
		public const string MASTER_ID = "Monitoring Agent ID";
		public const string NET_MAP_REMOTE_CONTROL = "Remote Control";
		public const string OS = "OS";
		public const string OS_TYPE = "OS Type";
		/// <summary>
		/// The two PERF ids are short labels, "ICMP" and "Bandwidth Utilization", that do not
		/// mention thresholds.
		/// </summary>
		public const string PERF_ICMP_THRESHOLD = "ICMP";
		public const string PERF_SNMP_THRESHOLD = "Bandwidth Utilization";
		public const string PING_IP = "Pinged Device";
		public const string PROTOCOL_VERSION = "Protocol";
		public const string SILO = "Silo";
		public const string SNMPDEVICE_ALARM = "Network Change";
		public const string SNMP_IP = "SNMP Monitored Device";
		public const string TEMPLATE_CRC = "Monitoring Template CRC";
		public const string UPDATE_STATUS = "Updated";
		public const string UPDATE_TIME = "Update Time";
	}
}
