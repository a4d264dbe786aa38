/*
 * Defines the single-character keys under which SubsystemData stores values in its Fields table,
 * reads them through its indexer (null when absent) and writes them into packets. Because every
 * key here is one character long, SubsystemData.ToPacketString emits each field as one token, key
 * then value then '\0', and never uses the PacketData.CustomField form meant for longer keys.
 * Values are appended unescaped, so a value containing '\0' would split into extra tokens. The
 * same letter means different things in different records, so a key is read together with the
 * record's SubsystemType.
 */
namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Keys of the fields inside a subsystem record. A key only has to be unique among the fields
	/// of one subsystem type, so the same letter serves several types. Trend statistics use the
	/// same digits everywhere (0 count, 2 min, 3 max, 4 average, 5 standard deviation), which is
	/// what LiveTrendData and the trend aggregation read directly.
	/// </summary>
	public sealed class SubsystemField
	{
		/// <summary>
		/// The private constructor and the sealed class leave only the constants; nothing can
		/// create or derive an instance.
		/// </summary>
		private SubsystemField()
		{
		}

		// CPU
		public const string CpuUtilization = "u";
		/// <summary>
		/// These statistic keys sit in the same table as the raw "u" value and the "t" threshold.
		/// No key in this class uses "1".
		/// </summary>
		public const string CpuUtilizationCount = "0";
		public const string CpuUtilizationMin = "2";
		public const string CpuUtilizationMax = "3";
		public const string CpuUtilizationAverage = "4";
		public const string CpuUtilizationStdDev = "5";
		/// <summary>
		/// Most types put their threshold under "t"; see DiskTimePercentThreshold for the
		/// exception.
		/// </summary>
		public const string CpuUtilizationThreshold = "t";
		public const string CpuCount = "c";

		// Memory
		public const string MemoryPercent = "p";
		public const string MemoryPercentCount = "0";
		public const string MemoryPercentMin = "2";
		public const string MemoryPercentMax = "3";
		public const string MemoryPercentAverage = "4";
		public const string MemoryPercentStdDev = "5";
		public const string MemoryPercentThreshold = "t";
		/// <summary>
		/// "s" carries a total size here and in DiskSize; only the record type tells them apart.
		/// </summary>
		public const string MemoryTotal = "s";

		// Disk; DiskTimePercent also stands alone as its own type
		public const string DiskPercent = "p";
		public const string DiskPercentCount = "0";
		public const string DiskPercentMin = "2";
		public const string DiskPercentMax = "3";
		public const string DiskPercentAverage = "4";
		public const string DiskPercentStdDev = "5";
		public const string DiskPercentThreshold = "t";
		public const string DiskSize = "s";
		/// <summary>
		/// "d" keeps the disk-time value apart from DiskPercent's "p". Its statistic keys are the
		/// same strings as DiskPercent's, so one table holds only one set of these statistics,
		/// since a Hashtable keeps one value per key.
		/// </summary>
		public const string DiskTimePercent = "d";
		public const string DiskTimePercentCount = "0";
		public const string DiskTimePercentMin = "2";
		public const string DiskTimePercentMax = "3";
		public const string DiskTimePercentAverage = "4";
		public const string DiskTimePercentStdDev = "5";
		/// <summary>
		/// "e" rather than "t", so this threshold and DiskPercentThreshold are different keys.
		/// </summary>
		public const string DiskTimePercentThreshold = "e";

		// Temperature
		public const string Temperature = "v";
		public const string TemperatureCount = "0";
		public const string TemperatureMin = "2";
		public const string TemperatureMax = "3";
		public const string TemperatureAverage = "4";
		public const string TemperatureStdDev = "5";
		public const string TemperatureThreshold = "t";

		// Thread and Handle
		public const string ThreadUtilization = "u";
		public const string ThreadUtilizationCount = "0";
		public const string ThreadUtilizationMin = "2";
		public const string ThreadUtilizationMax = "3";
		public const string ThreadUtilizationAverage = "4";
		public const string ThreadUtilizationStdDev = "5";
		public const string ThreadUtilizationThreshold = "t";
		public const string HandleUtilization = "u";
		public const string HandleUtilizationCount = "0";
		public const string HandleUtilizationMin = "2";
		public const string HandleUtilizationMax = "3";
		public const string HandleUtilizationAverage = "4";
		public const string HandleUtilizationStdDev = "5";
		public const string HandleUtilizationThreshold = "t";

		// Icmp
		public const string Icmp = "v";
		public const string IcmpCount = "0";
		public const string IcmpMin = "2";
		public const string IcmpMax = "3";
		public const string IcmpAverage = "4";
		public const string IcmpStdDev = "5";
		public const string IcmpThreshold = "t";
		/// <summary>
		/// Icmp, Internet, Snmp and the connection-loss types all store retries under "r".
		/// </summary>
		public const string IcmpRetries = "r";

		// Ica
		public const string Ica = "v";
		public const string IcaCount = "0";
		public const string IcaMin = "2";
		public const string IcaMax = "3";
		public const string IcaAverage = "4";
		public const string IcaStdDev = "5";
		public const string IcaThreshold = "t";

		// Url
		public const string Url = "v";
		public const string UrlCount = "0";
		public const string UrlMin = "2";
		public const string UrlMax = "3";
		public const string UrlAverage = "4";
		public const string UrlStdDev = "5";
		public const string UrlThreshold = "t";
		/// <summary>
		/// "p" and "a" are free in a Url record, because its value is "v" and its threshold is "t".
		/// </summary>
		public const string UrlPattern = "p";
		public const string UrlAntiPattern = "a";

		// Internet
		public const string Internet = "v";
		public const string InternetCount = "0";
		public const string InternetMin = "2";
		public const string InternetMax = "3";
		public const string InternetAverage = "4";
		public const string InternetStdDev = "5";
		public const string InternetThreshold = "t";
		public const string InternetRetries = "r";

		// Snmp
		public const string Snmp = "v";
		public const string SnmpThreshold = "t";
		public const string SnmpRetries = "r";
		public const string SnmpPort = "o";
		public const string SnmpMode = "m";
		public const string SnmpIp = "i";
		/// <summary>
		/// "e" because "m" is already taken by SnmpMode in the same record; AgentToGWTimeout uses
		/// "m" since that record has no mode.
		/// </summary>
		public const string SnmpTimeout = "e";

		// LANPing, WAN and LAN
		public const string LANPing = "v";
		public const string LANPingCount = "0";
		public const string LANPingMin = "2";
		public const string LANPingMax = "3";
		public const string LANPingAverage = "4";
		public const string LANPingStdDev = "5";
		public const string LANPingThreshold = "t";
		/// <summary>
		/// The RoundTrip keys serve the WAN and LAN records, so both use the same keys as LANPing.
		/// </summary>
		public const string RoundTrip = "v";
		public const string RoundTripCount = "0";
		public const string RoundTripMin = "2";
		public const string RoundTripMax = "3";
		public const string RoundTripAverage = "4";
		public const string RoundTripStdDev = "5";
		public const string RoundTripThreshold = "t";

		// IORead/IOWrite, NIC, Sessions, ProcessesCount, PageFault, ContextSwitches
		public const string Bps = "v";
		public const string BpsCount = "0";
		public const string BpsMin = "2";
		public const string BpsMax = "3";
		public const string BpsAverage = "4";
		public const string BpsStdDev = "5";
		/// <summary>
		/// Bps and KBps share "v"; the unit comes from the record type, not from the key.
		/// </summary>
		public const string KBps = "v";
		public const string KBpsCount = "0";
		public const string KBpsMin = "2";
		public const string KBpsMax = "3";
		public const string KBpsAverage = "4";
		public const string KBpsStdDev = "5";
		public const string Sessions = "v";
		public const string SessionsCount = "0";
		public const string SessionsMin = "2";
		public const string SessionsMax = "3";
		public const string SessionsAverage = "4";
		public const string SessionsStdDev = "5";
		public const string ProcessesCount = "v";
		public const string ProcessesCountCount = "0";
		public const string ProcessesCountMin = "2";
		public const string ProcessesCountMax = "3";
		public const string ProcessesCountAverage = "4";
		public const string ProcessesCountStdDev = "5";
		public const string PageFault = "v";
		public const string PageFaultCount = "0";
		public const string PageFaultMin = "2";
		public const string PageFaultMax = "3";
		public const string PageFaultAverage = "4";
		public const string PageFaultStdDev = "5";
		public const string ContextSwitches = "v";
		public const string ContextSwitchesCount = "0";
		public const string ContextSwitchesMin = "2";
		public const string ContextSwitchesMax = "3";
		public const string ContextSwitchesAverage = "4";
		public const string ContextSwitchesStdDev = "5";

		// Change subsystems (applications, profile, registry, services, SNMP devices) share the added,
		// removed, old and new keys
		public const string ApplicationAddedVersion = "a";
		public const string ApplicationRemovedVersion = "r";
		public const string ApplicationCurrentVersion = "v";
		public const string CitrixApplicationAddedVersion = "a";
		public const string CitrixApplicationRemovedVersion = "r";
		public const string CitrixApplicationCurrentVersion = "v";
		public const string ProfileAddedItem = "a";
		public const string ProfileRemovedItem = "r";
		public const string ProfileChangedItemOld = "o";
		public const string ProfileChangedItemNew = "n";
		public const string RegistryAddedItem = "a";
		public const string RegistryRemovedItem = "r";
		public const string RegistryChangedItemOld = "o";
		public const string RegistryChangedItemNew = "n";
		public const string AddedService = "a";
		public const string RemovedService = "r";
		public const string OldServiceState = "o";
		public const string NewServiceState = "n";
		public const string SnmpAddedDevice = "a";
		public const string SnmpRemovedDevice = "r";

		// Port
		public const string PortType = "y";
		/// <summary>
		/// "u" here holds the port state, not a utilization as in CPU, Thread and Handle records.
		/// </summary>
		public const string IsPortUp = "u";

		// Network (agent connectivity), Server (agent to gateway) and Site (gateway to NetServer)
		public const string ConnectionLossTime = "l";
		public const string ConnectionLossThreshold = "t";
		public const string ConnectionLossRetries = "r";
		public const string ConnectionLossSnmpPort = "o";
		public const string ConnectionLossPingVerificationIP = "i";
		public const string AgentToGWConnectionLossTime = "l";
		public const string AgentToGWConnectionLossThreshold = "t";
		/// <summary>
		/// Only the agent-to-gateway record has a timeout, under "m".
		/// </summary>
		public const string AgentToGWTimeout = "m";
		public const string AgentToGWRetries = "r";
		public const string AgentToGWPingVerificationIP = "i";
		public const string GWToNSConnectionLossTime = "l";
		public const string GWToNSConnectionLossThreshold = "t";
		public const string GWToNSRetries = "r";
		public const string GWToNSPingVerificationIP = "i";

		// Summary lists, tab-separated
		public const string MountPoints = "m";
		/// <summary>
		/// Items are joined with tab characters in one value, so an item that contains a tab reads
		/// back as two items.
		/// </summary>
		public const string NICs = "n";
		public const string Gateways = "g";

		// TraceRoute
		public const string TraceRouteData = "v";

		// Custom (extension) subsystems; the upper-case message keys may also appear on built-in
		// subsystems, so they must not clash with the lower-case keys above
		public const string CustomCount = "0";
		/// <summary>
		/// These are the keys the SubsystemData constructor taking a TrendedData fills, each number
		/// formatted with the invariant culture. For example, a Min of 12.5 is stored as "12.5"
		/// under "2", and a built-in record reads that value back through keys such as
		/// CpuUtilizationMin, which hold the same string.
		/// </summary>
		public const string CustomMin = "2";
		public const string CustomMax = "3";
		public const string CustomAverage = "4";
		public const string CustomStdDev = "5";
		/// <summary>
		/// Upper-case letters, so these keys can be merged into built-in records (for example
		/// through MergeFields) without overwriting any lower-case key or digit above.
		/// </summary>
		public const string CustomMessage = "M";
		public const string CustomAlarmMessage = "A";
		public const string CustomAlarmDiag = "D";
	}
}
