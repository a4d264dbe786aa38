/*
 * Groups the alarm indicator column ids as string constants; the class is sealed and has a private
 * constructor, so it only serves as a place for these values.
 */
namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// Ids of the alarm indicator columns, placed after the indicator prefix of DbConnector.
	/// DbConnector's static constructor gives the columns their display names at run time.
	/// </summary>
	public sealed class AlarmSystemConstants
	{
		private AlarmSystemConstants() {}

		/// <summary>
		/// These are const, so their values are copied into each assembly that uses them when it is
		/// compiled; changing one means rebuilding those callers too.
		/// </summary>
		public const string APP_CHANGE_ALARM_COLUMN_ID = "Application";
		public const string APP_CRASH_ALARM_COLUMN_ID = "Crash";
		public const string CITRIX_APP_CHANGE_ALARM_COLUMN_ID = "CitrixApplication";
		public const string CPU_ALARM_COLUMN_ID = "CPU";
		public const string DISK_ALARM_COLUMN_ID = "Disk";
		public const string HANDLE_ALARM_COLUMN_ID = "Handle";
		public const string ICA_ALARM_COLUMN_ID = "ICA";
		public const string INTERNET_ALARM_COLUMN_ID = "Internet";
		/// <summary>
		/// Names and values differ here: LAN_ALARM_COLUMN_ID holds "GW Ping",
		/// LAN_PING_ALARM_COLUMN_ID holds "LAN" and WAN_ALARM_COLUMN_ID holds "Ping"; callers get
		/// the value, not the name.
		/// </summary>
		public const string LAN_ALARM_COLUMN_ID = "GW Ping";
		public const string LAN_PING_ALARM_COLUMN_ID = "LAN";
		public const string LOG_ALARM_COLUMN_ID = "Log";
		public const string MEMORY_ALARM_COLUMN_ID = "Mem";
		public const string NETWORK_PROFILE_CHANGES_ALARM_COLUMN_ID = "Network Profile Change";
		public const string PORT_ALARM_COLUMN_ID = "Port";
		public const string PROCESS_ALARM_COLUMN_ID = "Process";
		public const string PROFILE_CHANGE_ALARM_COLUMN_ID = "Profile";
		public const string REGISTRY_CHANGE_ALARM_COLUMN_ID = "Registry";
		public const string SERVER_ALARM_COLUMN_ID = "Server";
		public const string SERVICE_ALARM_COLUMN_ID = "Service";
		public const string SITE_ALARM_COLUMN_ID = "Site";
		public const string SYSTEM_REBOOT_ALARM_COLUMN_ID = "Reboot";
		public const string TEMPERATURE_ALARM_COLUMN_ID = "Temp";
		public const string THREAD_ALARM_COLUMN_ID = "Thread";
		public const string URL_ALARM_COLUMN_ID = "URL";
		public const string WAN_ALARM_COLUMN_ID = "Ping";
	}
}
