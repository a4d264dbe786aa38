/*
 * Holds one agent's monitoring configuration and converts it to and from a line-based text format.
 * The configuration covers alarm, trend and profile switches, connectivity checks, monitored
 * lists, extension blocks and update identifiers, and each text row starts with a two-character
 * tag and a colon, such as "LS:10", with tab-separated fields inside the row. ToString picks which
 * blocks to write from the agent type and the mergeable flag, then appends the extension blocks
 * and the identifier section. The constructors send ASCII bytes through Parse, which cuts off
 * those trailing sections and hands the main rows to ParseStandard. Merge folds another
 * configuration in by joining lists and switching on alarm groups, and the Clear methods switch
 * flags off, including in the ping and SNMP parts. Parsing swallows errors, so bad rows are
 * skipped silently and their fields keep their defaults.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data{
	/// <summary>
	/// Runtime serialization through this attribute copies the fields directly, including the
	/// extension table, the ping and SNMP parts and every list; it does not use the tagged text
	/// that ToString writes and Parse reads.
	/// </summary>
	[Serializable]
	public class ClientConfiguration {
		public static readonly string AgentUpdateTemplatePrefix = "__UPDATE__";
        public static readonly string EmptyField = "PX_EMPTY";
        public static readonly string DefaultExclusionTemplate = PutClient.DefaultExcludesTemplate;
        /// <summary>
        /// One static CRC32 instance, built with this constant, serves the Checksum property of
        /// every configuration.
        /// </summary>
        private static CRC32 _crc32 = new CRC32(0xedb88320);

		public static readonly int FieldSize = 4000;
		/// <summary>
		/// Rows of the text format end with this character, and fields inside a row are separated
		/// by the tab below. A value written into a row must contain neither character, or the row
		/// splits differently when it is parsed back.
		/// </summary>
		public static readonly char LineSeparator = '\n';
		public static readonly char FieldSeparator = '\t';
		/// <summary>
		/// Marker that starts each extension block. It is wrapped in line separators so it always
		/// stands on a line of its own. Parse splits the text at every occurrence, so block text
		/// must not contain it.
		/// </summary>
		public static readonly string ExtensionSeparator = LineSeparator + "PX_EXT_SEPARATOR" + LineSeparator;
		/// <summary>
		/// Marker that starts the trailing section of update identifiers, one per line. ToString
		/// writes it after all extension blocks, and Parse cuts it off before reading anything
		/// else.
		/// </summary>
		public static readonly string UpdateGuidSeparator = LineSeparator + "PX_PATCH_GUID_SEPARATOR" + LineSeparator;
		/// <summary>
		/// The ToString text encoded as ASCII and rebuilt on every access. It is the form used for
		/// copying and checksumming. Characters outside ASCII come out as '?', so they do not
		/// survive a copy through these bytes.
		/// </summary>
		public byte[] Bytes {
			get{ return Encoding.ASCII.GetBytes( ToString() ); }
		}
		/// <summary>
		/// Recomputed from Bytes on each read, so it changes whenever a serialized value changes.
		/// Settings that ToString leaves out for this agent type, or for a mergeable configuration,
		/// do not affect it.
		/// </summary>
		public uint Checksum {
			get{ return _crc32.GetHash( Bytes ); }
		}


        #region fields
        #region Extension support
        /// <summary>
        /// Extension blocks keyed by extension id, a NUL character and block id, for example "ext"
        /// + '\0' + "blk"; each value is the block's raw text. Keys are split back on the NUL, so
        /// an id that contains a NUL yields more than two pieces.
        /// </summary>
        private Hashtable _extensions = new Hashtable();
        /// <summary>
        /// Update identifiers written after UpdateGuidSeparator, one per line. Parse appends to
        /// this list, and both ToString and Parse accept a null list.
        /// </summary>
        private List<string> _windowsUpdateGuids = new List<string>();

        /// <summary>
        /// The setter replaces the list reference. Null is accepted and means no identifier section
        /// is written.
        /// </summary>
        public List<string> WindowsUpdateGuids
        {
            get { return this._windowsUpdateGuids; }
            set { this._windowsUpdateGuids = value; }
        }

        #endregion

        #region Ping
        /// <summary>
        /// Ping monitoring part. ParseStandard offers it every row whose tag it does not recognise.
        /// ToString appends its text only for network-device or empty agent types that are not
        /// mergeable. Every Clear method also clears it.
        /// </summary>
        private PingConfiguration _pingConfiguration = new PingConfiguration();
        public PingConfiguration PingConfiguration {
            get { return _pingConfiguration; }
        }
        #endregion

        #region Snmp
        /// <summary>
        /// Handled like the ping part: it sees the rows the ping parser rejects, is written in the
        /// same block and is cleared by the same calls.
        /// </summary>
        private SnmpConfiguration _snmpConfiguration = new SnmpConfiguration();
        public SnmpConfiguration SnmpConfiguration
        {
            get { return _snmpConfiguration; }
        }
        #endregion

        #region 10/- Agent
		/// <summary>
		/// Written as the CT row. The readable summary shows 0 as "Direct" and any other value as
		/// "Transient".
		/// </summary>
		private int _connectivityType = 0;

		/// <summary>
		/// Written as the NV row, only for non-mergeable configurations of agent types other than
		/// network devices.
		/// </summary>
		private int _virtualAgentsThreads = 1;

		/// <summary>
		/// The network connectivity alarm flag and its threshold travel together in the A7 row as
		/// flag, tab, threshold.
		/// </summary>
		private bool _isNetworkConnectivityAlarmsEnabled = true;

		private int _networkConnectivityAlarmsThreshold = 10;

		/// <summary>
		/// Connectivity ping verification is stored in the cd row as flag, IP, retries and timeout.
		/// The readable summary labels the timeout in milliseconds and shows an empty IP as "Agent
		/// IP".
		/// </summary>
		private bool _isConnectivityPingVerificationEnabled = false;

		private string _connectivityPingIP = string.Empty;

		private int _ConnectivityPingRetries = 0;

		private int _ConnectivityPingTimeout = 10000;

		/// <summary>
		/// Agent-to-gateway settings span three rows. ca holds this flag and its threshold, cb
		/// holds the ping verification flag, IP, retries and timeout, and cc holds the ping alarm
		/// flag, IP, rate, retries and timeout.
		/// </summary>
		private bool _isAgentToGWConnectivityAlarmsEnabled = false;

		private int _agentToGWConnectivityAlarmsThreshold = 10;

		private bool _isAgentToGWPingVerificationEnabled = false;

		private string _agentToGWPingVerificationIP = string.Empty;

		private int _agentToGWPingVerificationRetries = 0;

		private int _agentToGWPingVerificationTimeout = 10000;

		private bool _isAgentToGWPingAlarmsEnabled = false;

		private string _agentToGWPingAlarmsIP = string.Empty;

		private int _agentToGWPingAlarmsRate = 0;

		private int _agentToGWPingAlarmsRetries = 0;

		private int _agentToGWPingAlarmsTimeout = 10000;
        #endregion

		/// <summary>
		/// Heartbeat settings, written as HB and HL. The readable summary labels the rate in
		/// seconds and the latency in milliseconds.
		/// </summary>
		private int _HbRate = 10;

		private int _HbLatency = 5000;

		/// <summary>
		/// Decides which blocks ToString writes. Network devices get the header and, when not
		/// mergeable, the global trend row plus ping and SNMP text. Gateway servers also get the
		/// internet and update-request rows. Every type except network devices gets the agent rows.
		/// It must not be null, because ToString and the readable summary call Equals on it.
		/// </summary>
		private string _agentType = string.Empty;

		/// <summary>
		/// Header flags written as pp, bb and mm with 1 or 0. The mergeable flag also drops the
		/// block of agent-wide settings from ToString and empties the readable summary.
		/// </summary>
		private bool _public = false;

		private bool _base = false;

		private bool _mergeable = false;

		/// <summary>
		/// Written as-is in the cu row and read back as everything after the first colon.
		/// </summary>
		private string _customerId = string.Empty;

		#region Trend Collection
		/// <summary>
		/// The global trend switch and rate share the TO row. When the switch is on, the readable
		/// summary reports all metrics as collected and hides the per-metric list and TrendRate.
		/// </summary>
		private bool _globalTrendEnabled = true;

		private int _globalTrendRate = 3600;
		#endregion

		#region 8/- Alarms	
		/// <summary>
		/// Still round-trips in the A8 row, even though the WAN flag itself is fixed at false by
		/// its property.
		/// </summary>
		private int _wanAlarmsThreshold = 1000;

		private int _wanAlarmsTimeframe = 10;

		/// <summary>
		/// LAN latency alarm: flag, threshold and timeframe share the cg row, and the check rate
		/// travels alone in the hb row.
		/// </summary>
		private bool _isLanAlarmsEnabled = false;

		private int _lanAlarmsThreshold = 1000;

		private int _lanAlarmsTimeframe = 10;

		private int _lanAlarmsRate = 60;

		/// <summary>
		/// LAN latency trend flag, written as the cm row.
		/// </summary>
		private bool _isTrendLANEnabled = false;
		#region SDC
		/// <summary>
		/// Client-to-server latency alarm, written in the Ai row as flag, threshold, timeframe and
		/// rate. All four fields must be present, or parsing drops the whole row.
		/// </summary>
		private bool _isLANPingAlarmsEnabled = false;

		private int _LANPingAlarmsThreshold = 1000;

		private int _LANPingAlarmsTimeframe = 10;

		private int _LANPingAlarmsRate = 10;

		/// <summary>
		/// Client-to-server latency trend flag, written as the Ti row.
		/// </summary>
		private bool _isTrendLANPingEnabled = false;

		/// <summary>
		/// Listener port and thread count, written as Pi and Si. Merge copies both from the other
		/// configuration only when its thread count is positive, so a template with 0 threads
		/// leaves them untouched.
		/// </summary>
		private int _LANPingPort = 29100;

		private int _LANPingThreads = 0;

		#endregion

		#endregion
		#region 9/- Profiles

		/// <summary>
		/// Agent sizes and rates written as LS, PR, CR, CC and P0. The readable summary labels the
		/// rates in seconds.
		/// </summary>
		private int _maxLogSize = 10;

		private int _pingRate = 60;

		private int _collectionPollRate = 10;

		private int _configurationPollRate = 180;

		private int _profileRate = 3600;

		/// <summary>
		/// Profile switches written as P1 to P4, all starting on.
		/// </summary>
		private bool _isProfileMemoryEnabled = true;

		private bool _isProcessMemoryAlarmsEnabled = false;

		private int _processMemoryAlarmsTimeframe = 120;

		/// <summary>
		/// Written and parsed with the invariant culture in the AY row, so a value such as 50.5
		/// keeps its dot on any machine locale.
		/// </summary>
		private double _processMemoryAlarmsThreshold = 50;

		private bool _isProfileDiskEnabled = true;

		private bool _isProfileSysInfoEnabled = true;

		private bool _isProfileApplicationListEnabled = true;

		#endregion
		#region 1/- Trends

		/// <summary>
		/// Per-metric trend rate, written as T0. It is shown only when the global trend switch is
		/// off.
		/// </summary>
		private int _trendRate = 3600;

		/// <summary>
		/// Per-metric trend switches, written as T2 to T8 and as Ts, Tr, Tm, Td and TF. Memory,
		/// disk, NIC, temperature and I/O start on; sessions, process count, page faults, disk
		/// time, context switches and event log start off.
		/// </summary>
		private bool _isTrendMemoryEnabled = true;

		private bool _isDefaultTrendDiskEnabled = true;

		private bool _isDefaultTrendNICEnabled = true;

		private bool _isTrendTemperatureEnabled = true;

		private bool _isTrendIOEnabled = true;

		private bool _isTrendSessionsEnabled = false;

		private bool _isTrendProcessCountEnabled = false;

		private bool _isTrendPageFaultsEnabled = false;

		private bool _isTrendDiskTimeEnabled = false;

		private bool _isTrendContextSwitchesEnabled = false;

		private bool _isTrendLogEnabled = false;

		#endregion
		#region 7/- Alarms
		/// <summary>
		/// Master alarm switch, row A0. When it is off, the readable summary prints a warning that
		/// monitoring is disabled.
		/// </summary>
		private bool _isCheckAlarmsEnabled = true;

		private bool _isRebootAlarmsEnabled = true;

		/// <summary>
		/// Physical memory, virtual memory, temperature and CPU alarms each keep a flag, a
		/// timeframe and a threshold. Each is written as one row (A3, A4, A5, A6) in the order
		/// flag, threshold, timeframe.
		/// </summary>
		private bool _isPhysicalMemoryAlarmsEnabled = true;

		private int _physicalMemoryAlarmsTimeframe = 30;

		private double _physicalMemoryAlarmsThreshold = 90;

		private bool _isVirtualMemoryAlarmsEnabled = true;

		private int _virtualMemoryAlarmsTimeframe = 30;

		private double _virtualMemoryAlarmsThreshold = 70;

		private bool _isTemperatureAlarmsEnabled = true;

		private int _temperatureAlarmsTimeframe = 30;

		private double _temperatureAlarmsThreshold = 75;

		private bool _isTrendCpuEnabled = true;

		private bool _isCpuAlarmsEnabled = true;

		private int _cpuAlarmsTimeframe = 30;

		private double _cpuAlarmsThreshold = 95;

		/// <summary>
		/// Per-process CPU alarm, row AU, with fields in the same three-field order.
		/// </summary>
		private bool _isProcessCpuAlarmsEnabled = true;

		private int _processCpuAlarmsTimeframe = 120;

		private double _processCpuAlarmsThreshold = 50;

		/// <summary>
		/// Disk alarms by percentage (A2), by megabytes (AM) and by percent disk time (Ad), each
		/// written as flag, threshold, timeframe. The megabyte thresholds are integers and start at
		/// 0.
		/// </summary>
		private bool _isDefaultDiskAlarmsEnabled = true;

		private int _defaultDiskAlarmsTimeframe = 60;

		private double _defaultDiskAlarmsThreshold = 95;

		private bool _isMBDiskAlarmsEnabled = false;

		private int _MBDiskAlarmsTimeframe = 60;

		private int _MBDiskAlarmsThreshold = 0;

		/// <summary>
		/// Memory alarm by megabytes, row AK. It is serialized and parsed but does not appear in
		/// the readable summary.
		/// </summary>
		private bool _isMBMemAlarmsEnabled = false;

		private int _MBMemAlarmsTimeframe = 60;

		private int _MBMemAlarmsThreshold = 0;

		private bool _isTimePercentDiskAlarmsEnabled = true;

		private int _timePercentDiskAlarmsTimeframe = 120;

		private double _timePercentDiskAlarmsThreshold = 50;

		/// <summary>
		/// Change and crash alarms are single-flag rows: A9, AR, AA, Aa and AC.
		/// </summary>
		private bool _isProfileChangedAlarmsEnabled = true;

		private bool _isRegistryChangedAlarmsEnabled = true;

		private bool _isApplicationChangedAlarmsEnabled = true;

		private bool _isApplicationCrashedAlarmsEnabled = true;

		private bool _isCitrixApplicationChangedAlarmsEnabled = true;

		/// <summary>
		/// Self-check switch, row MC.
		/// </summary>
		private bool _doSelfChecks = false;

		/// <summary>
		/// No initializer, so it starts at 0. It is written as AF and shown as the global service
		/// alarm timeframe.
		/// </summary>
		private int _serviceAlarmsTimeframe;

		/// <summary>
		/// Service lists: SC rows hold service names, SA rows hold ServiceTimeframeEntry objects
		/// built from the row text, and SD rows hold clustered service names. Parsing appends, so
		/// repeated rows give repeated entries.
		/// </summary>
		private ArrayList _monitoredServices = new ArrayList();

		private ArrayList _monitoredServicesTimeframe = new ArrayList();

		private ArrayList _monitoredClusteredServices = new ArrayList();

		/// <summary>
		/// Restart attempts, row SS. When the other configuration has auto-service alarms on, Merge
		/// keeps the larger of the two values.
		/// </summary>
		private int _monitoredServicesRestarts = 0;

		/// <summary>
		/// Service alarm flags, written as AE, AS, AT and At. Merge turns each one on when the
		/// other configuration has it on.
		/// </summary>
		private bool _isServiceAlarmsEnabled = false;

		private bool _isAutoServiceAlarmsEnabled = false;

		private bool _isServiceStateAlarmsEnabled = false;

		private bool _isServiceInstallationAlarmsEnabled = false;

		/// <summary>
		/// Process names from PC rows, listed under process availability.
		/// </summary>
		private ArrayList _monitoredProcesses = new ArrayList();

		private bool _isProcessDownAlarmsEnabled = false;

		/// <summary>
		/// Event log names come from WL rows, and MonitoredLogEntry objects come from LC rows.
		/// </summary>
		private ArrayList _monitoredLogs = new ArrayList();

		private ArrayList _monitoredLogEntries = new ArrayList();

		/// <summary>
		/// The allowed-port and port-down flags are written as An and AN.
		/// </summary>
		private bool _isAllowedPortAlarmsEnabled = false;

		/// <summary>
		/// Lists of AllowedPortEntry objects from Nc rows, PortEntry objects from NC rows and
		/// LanPingEntry objects from Li rows. Each entry's ToString supplies the row text.
		/// </summary>
		private ArrayList _allowedPorts = new ArrayList();

		private bool _isPortAlarmsEnabled = false;

		private ArrayList _monitoredPorts = new ArrayList();

		private ArrayList _LANPingPorts = new ArrayList();

		/// <summary>
		/// Log alarm flag AW, advanced logging LA and diagnostics D0. Diagnostics starts on.
		/// </summary>
		private bool _isLogAlarmsEnabled = false;

		private bool _isAdvancedLogEnabled = false;

		private bool _isDiagnosticEnabled = true;

		#region thread

		/// <summary>
		/// Thread and handle monitoring. The trend flags are Tt and Th, and the four alarm rows As,
		/// Ar, Ah and Al each hold flag, threshold and timeframe. All thresholds start at 0.
		/// </summary>
		private bool _isTrendThreadEnabled = false;

		private bool _isThreadAlarmsEnabled = false;

		private int _threadAlarmsTimeframe = 30;

		private int _threadAlarmsThreshold = 0;

		private bool _isProcessThreadAlarmsEnabled = false;

		private int _processThreadAlarmsTimeframe = 120;

		private int _processThreadAlarmsThreshold = 0;

		private bool _isTrendHandleEnabled = false;

		private bool _isHandleAlarmsEnabled = false;

		private int _handleAlarmsTimeframe = 30;

		private int _handleAlarmsThreshold = 0;

		private bool _isProcessHandleAlarmsEnabled = false;

		private int _processHandleAlarmsTimeframe = 120;

		private int _processHandleAlarmsThreshold = 0;

		#endregion
		/// <summary>
		/// ExcludedEntryNew objects from EN rows. They are written for every agent type except
		/// network devices and are joined with the other side's entries by Merge.
		/// </summary>
		private ArrayList _excludedNew = new ArrayList();

		/// <summary>
		/// ICA alarm and trend flags, rows I0 and I1.
		/// </summary>
		private bool _isIcaAlarmsEnabled = false;

		private bool _isTrendIcaEnabled = false;

		/// <summary>
		/// IcaPortEntry objects from II rows.
		/// </summary>
		private ArrayList _icaPorts = new ArrayList();

		/// <summary>
		/// URL trend and alarm flags, rows U1 and U0.
		/// </summary>
		private bool _isTrendUrlEnabled = false;

		private bool _isUrlAlarmsEnabled = false;

		/// <summary>
		/// UrlEntry objects from UU rows.
		/// </summary>
		private ArrayList _urls = new ArrayList();

		#region nuevos de DC4
		/// <summary>
		/// Internet HTTP availability uses trend row U2 and alarm row U4. Internet ping
		/// availability uses trend row U3 and alarm row cl.
		/// </summary>
		private bool _isTrendInternetEnabled = false;

		private bool _isInternetAlarmsEnabled = false;

		/// <summary>
		/// Starts at 0. It is written as ch, and its ping counterpart as ci, only for gateway
		/// servers that are not mergeable.
		/// </summary>
		private int _internetCheckRate;

		/// <summary>
		/// InternetUrlEntry objects from ce rows. Like the InternetPingEntry objects from cf rows,
		/// they are written for gateway servers, mergeable or not.
		/// </summary>
		private ArrayList _internetUrls = new ArrayList();

		private bool _isTrendInternetPingEnabled = false;

		private bool _isInternetPingAlarmsEnabled = false;

		private int _internetPingCheckRate;

		private ArrayList _internetPings = new ArrayList();

		/// <summary>
		/// Plain strings from UP rows, written only for gateway servers.
		/// </summary>
		private ArrayList _updateRequests = new ArrayList();

		#endregion

		#endregion

		#endregion //fields

		#region Properties

		public int ConnectivityType {
			get {
				return _connectivityType;
			}
			set {
				_connectivityType = value;
			}
		}


		public int VirtualAgentsThreads  {
			get {
				return _virtualAgentsThreads;
			}
			set {
				_virtualAgentsThreads = value;
			}
		}


		public bool IsNetworkConnectivityAlarmsEnabled  {
			get {
				return _isNetworkConnectivityAlarmsEnabled;
			}
			set {
				_isNetworkConnectivityAlarmsEnabled = value;
			}
		}


		public int NetworkConnectivityAlarmsThreshold  {
			get {
				return _networkConnectivityAlarmsThreshold;
			}
			set {
				_networkConnectivityAlarmsThreshold = value;
			}
		}


		public bool IsConnectivityPingVerificationEnabled  {
			get {
				return _isConnectivityPingVerificationEnabled;
			}
			set {
				_isConnectivityPingVerificationEnabled = value;
			}
		}


		public string ConnectivityPingIP  {
			get {
				return _connectivityPingIP;
			}
			set {
				_connectivityPingIP = value;
			}
		}


		public int ConnectivityPingRetries  {
			get {
				return _ConnectivityPingRetries;
			}
			set {
				_ConnectivityPingRetries = value;
			}
		}


		public int ConnectivityPingTimeout  {
			get {
				return _ConnectivityPingTimeout;
			}
			set {
				_ConnectivityPingTimeout = value;
			}
		}


		public bool IsAgentToGWConnectivityAlarmsEnabled  {
			get {
				return _isAgentToGWConnectivityAlarmsEnabled;
			}
			set {
				_isAgentToGWConnectivityAlarmsEnabled = value;
			}
		}


		public int AgentToGWConnectivityAlarmsThreshold  {
			get {
				return _agentToGWConnectivityAlarmsThreshold;
			}
			set {
				_agentToGWConnectivityAlarmsThreshold = value;
			}
		}


		public bool IsAgentToGWPingVerificationEnabled  {
			get {
				return _isAgentToGWPingVerificationEnabled;
			}
			set {
				_isAgentToGWPingVerificationEnabled = value;
			}
		}


		public string AgentToGWPingVerificationIP  {
			get {
				return _agentToGWPingVerificationIP;
			}
			set {
				_agentToGWPingVerificationIP = value;
			}
		}


		public int AgentToGWPingVerificationRetries  {
			get {
				return _agentToGWPingVerificationRetries;
			}
			set {
				_agentToGWPingVerificationRetries = value;
			}
		}


		public int AgentToGWPingVerificationTimeout  {
			get {
				return _agentToGWPingVerificationTimeout;
			}
			set {
				_agentToGWPingVerificationTimeout = value;
			}
		}


		public bool IsAgentToGWPingAlarmsEnabled  {
			get {
				return _isAgentToGWPingAlarmsEnabled;
			}
			set {
				_isAgentToGWPingAlarmsEnabled = value;
			}
		}


		public string AgentToGWPingAlarmsIP  {
			get {
				return _agentToGWPingAlarmsIP;
			}
			set {
				_agentToGWPingAlarmsIP = value;
			}
		}


		public int AgentToGWPingAlarmsRate  {
			get {
				return _agentToGWPingAlarmsRate;
			}
			set {
				_agentToGWPingAlarmsRate = value;
			}
		}


		public int AgentToGWPingAlarmsRetries  {
			get {
				return _agentToGWPingAlarmsRetries;
			}
			set {
				_agentToGWPingAlarmsRetries = value;
			}
		}


		public int AgentToGWPingAlarmsTimeout  {
			get {
				return _agentToGWPingAlarmsTimeout;
			}
			set {
				_agentToGWPingAlarmsTimeout = value;
			}
		}


		public int HbRate {
			get {
				return _HbRate;
			}
			set {
				_HbRate = value;
			}
		}


		public int HbLatency {
			get {
				return _HbLatency;
			}
			set {
				_HbLatency = value;
			}
		}


		public string AgentType {
			get {
				return _agentType;
			}
			set {
				_agentType = value;
			}
		}


		public bool IsPublic {
			get {
				return _public;
			}
			set {
				_public = value;
			}
		}



		public bool IsBase {
			get {
				return _base;
			}
			set {
				_base = value;
			}
		}



		public bool IsMergeable {
			get {
				return _mergeable;
			}
			set {
				_mergeable = value;
			}
		}



		public string CustomerId {
			get {
				return _customerId;
			}
			set {
				_customerId = value;
			}
		}


		public bool IsGlobalTrendEnabled {
			get{ return _globalTrendEnabled; }
			set{ _globalTrendEnabled = value; }
		}
		public int GlobalTrendRate {
			get{ return _globalTrendRate; }
			set{ _globalTrendRate = value; }
		}
		/// <summary>
		/// Always reads false and discards writes. As a result, the A8 row always carries 0,
		/// parsing it changes nothing, and the WAN alarm never appears in the readable summary.
		/// </summary>
		public bool IsWANAlarmsEnabled {
			get{ return false; }
			set{ }
		}
		public int WANAlarmsThreshold {
			get{ return _wanAlarmsThreshold; }
			set{ _wanAlarmsThreshold = value; }
		}
		public int WANAlarmsTimeframe {
			get{ return _wanAlarmsTimeframe; }
			set{ _wanAlarmsTimeframe = value; }
		}
		/// <summary>
		/// Fixed at false the same way, so the T5 row always carries 0 and the WAN trend never
		/// appears in the summary.
		/// </summary>
		public bool IsTrendWANEnabled {
			get{ return false; }
			set{  }
		}

		public bool IsLANAlarmsEnabled {
			get{ return _isLanAlarmsEnabled; }
			set{ _isLanAlarmsEnabled = value; }
		}

		public int LANAlarmsThreshold {
			get{ return _lanAlarmsThreshold; }
			set{ _lanAlarmsThreshold = value; }
		}
		public int LANAlarmsTimeframe {
			get{ return _lanAlarmsTimeframe; }
			set{ _lanAlarmsTimeframe = value; }
		}
		public int LANAlarmsRate
		{
			get { return _lanAlarmsRate; }
			set { _lanAlarmsRate = value; }
		}
		public bool IsTrendLANEnabled
		{
			get{ return _isTrendLANEnabled; }
			set{ _isTrendLANEnabled = value; }
		}

		public bool IsLANPingAlarmsEnabled {
			get{ return _isLANPingAlarmsEnabled; }
			set{ _isLANPingAlarmsEnabled = value; }
		}
		public int LANPingAlarmsThreshold {
			get{ return _LANPingAlarmsThreshold; }
			set{ _LANPingAlarmsThreshold = value; }
		}
		public int LANPingAlarmsTimeframe {
			get{ return _LANPingAlarmsTimeframe; }
			set{ _LANPingAlarmsTimeframe = value; }
		}
		public int LANPingAlarmsRate {
			get{ return _LANPingAlarmsRate; }
			set{ _LANPingAlarmsRate = value; }
		}
		public bool IsTrendLANPingEnabled {
			get{ return _isTrendLANPingEnabled; }
			set{ _isTrendLANPingEnabled = value; }
		}
		public int LANPingPort {
			get{ return _LANPingPort; }
			set{ _LANPingPort = value; }
		}
		public int LANPingThreads {
			get{ return _LANPingThreads; }
			set{ _LANPingThreads = value; }
		}
		public int MaxLogSize {
			get{ return _maxLogSize; }
			set{ _maxLogSize = value; }
		}
		public int PingRate {
			get{ return _pingRate; }
			set{ _pingRate = value; }
		}
		public int CollectionPollRate {
			get{ return _collectionPollRate; }
			set{ _collectionPollRate = value; }
		}
		public int ConfigurationPollRate {
			get{ return _configurationPollRate; }
			set{ _configurationPollRate = value; }
		}
		public int ProfileRate {
			get{ return _profileRate; }
			set{ _profileRate = value; }
		}
		public bool IsProfileMemoryEnabled {
			get{ return _isProfileMemoryEnabled; }
			set{ _isProfileMemoryEnabled = value; }
		}
		public bool IsProcessMemoryAlarmsEnabled {
			get{ return _isProcessMemoryAlarmsEnabled; }
			set{ _isProcessMemoryAlarmsEnabled = value; }
		}
		public int ProcessMemoryAlarmsTimeframe {
			get{ return _processMemoryAlarmsTimeframe; }
			set{ _processMemoryAlarmsTimeframe = value; }
		}
		public double ProcessMemoryAlarmsThreshold {
			get{ return _processMemoryAlarmsThreshold; }
			set{ _processMemoryAlarmsThreshold = value; }
		}
		public bool IsProfileDiskEnabled {
			get{ return _isProfileDiskEnabled; }
			set{ _isProfileDiskEnabled = value; }
		}
		public bool IsProfileSysInfoEnabled {
			get{ return _isProfileSysInfoEnabled; }
			set{ _isProfileSysInfoEnabled = value; }
		}
		public bool IsProfileApplicationListEnabled {
			get{ return _isProfileApplicationListEnabled; }
			set{ _isProfileApplicationListEnabled = value; }
		}
		public int TrendRate {
			get{ return _trendRate; }
			set{ _trendRate = value; }
		}

		public bool IsTrendMemoryEnabled {
			get{ return _isTrendMemoryEnabled; }
			set{ _isTrendMemoryEnabled = value; }
		}
		public bool IsDefaultTrendDiskEnabled {
			get{ return _isDefaultTrendDiskEnabled; }
			set{ _isDefaultTrendDiskEnabled = value; }
		}
		public bool IsDefaultTrendNICEnabled {
			get{ return _isDefaultTrendNICEnabled; }
			set{ _isDefaultTrendNICEnabled = value; }
		}
		public bool IsTrendTemperatureEnabled {
			get{ return _isTrendTemperatureEnabled; }
			set{ _isTrendTemperatureEnabled = value; }
		}
		public bool IsTrendIOEnabled {
			get{ return _isTrendIOEnabled; }
			set{ _isTrendIOEnabled = value; }
		}
		public bool IsTrendSessionsEnabled {
			get{ return _isTrendSessionsEnabled; }
			set{ _isTrendSessionsEnabled = value; }
		}
		public bool IsTrendProcessCountEnabled {
			get { return _isTrendProcessCountEnabled; }
			set { _isTrendProcessCountEnabled = value; }
		}
		public bool IsTrendPageFaultsEnabled {
			get { return _isTrendPageFaultsEnabled; }
			set { _isTrendPageFaultsEnabled = value; }
		}
		public bool IsTrendDiskTimeEnabled {
			get { return _isTrendDiskTimeEnabled; }
			set { _isTrendDiskTimeEnabled = value; }
		}
		public bool IsTrendContextSwitchesEnabled
		{
			get { return _isTrendContextSwitchesEnabled; }
			set { _isTrendContextSwitchesEnabled = value; }
		}
		public bool IsTrendLogEnabled {
			get{ return _isTrendLogEnabled; }
			set{ _isTrendLogEnabled = value; }
		}
		public bool IsCheckAlarmsEnabled {
			get{ return _isCheckAlarmsEnabled; }
			set{ _isCheckAlarmsEnabled = value; }
		}
		
		public bool IsRebootAlarmsEnabled {
			get{ return _isRebootAlarmsEnabled; }
			set{ _isRebootAlarmsEnabled = value; }
		}
		public bool IsPhysicalMemoryAlarmsEnabled {
			get{ return _isPhysicalMemoryAlarmsEnabled; }
			set{ _isPhysicalMemoryAlarmsEnabled = value; }
		}
		public int PhysicalMemoryAlarmsTimeframe {
			get{ return _physicalMemoryAlarmsTimeframe; }
			set{ _physicalMemoryAlarmsTimeframe = value; }
		}
		public double PhysicalMemoryAlarmsThreshold {
			get{ return _physicalMemoryAlarmsThreshold; }
			set{ _physicalMemoryAlarmsThreshold = value; }
		}
		public bool IsVirtualMemoryAlarmsEnabled {
			get{ return _isVirtualMemoryAlarmsEnabled; }
			set{ _isVirtualMemoryAlarmsEnabled = value; }
		}
		public int VirtualMemoryAlarmsTimeframe {
			get{ return _virtualMemoryAlarmsTimeframe; }
			set{ _virtualMemoryAlarmsTimeframe = value; }
		}
		public double VirtualMemoryAlarmsThreshold {
			get{ return _virtualMemoryAlarmsThreshold; }
			set{ _virtualMemoryAlarmsThreshold = value; }
		}
		
		public bool IsTemperatureAlarmsEnabled {
			get{ return _isTemperatureAlarmsEnabled; }
			set{ _isTemperatureAlarmsEnabled = value; }
		}
		public int TemperatureAlarmsTimeframe {
			get{ return _temperatureAlarmsTimeframe; }
			set{ _temperatureAlarmsTimeframe = value; }
		}
		public double TemperatureAlarmsThreshold {
			get{ return _temperatureAlarmsThreshold; }
			set{ _temperatureAlarmsThreshold = value; }
		}

		public bool IsTrendCpuEnabled {
			get{ return _isTrendCpuEnabled; }
			set{ _isTrendCpuEnabled = value; }
		}
		public bool IsCpuAlarmsEnabled {
			get{ return _isCpuAlarmsEnabled; }
			set{ _isCpuAlarmsEnabled = value; }
		}
		public int CpuAlarmsTimeframe {
			get{ return _cpuAlarmsTimeframe; }
			set{ _cpuAlarmsTimeframe = value; }
		}
		public double CpuAlarmsThreshold {
			get{ return _cpuAlarmsThreshold; }
			set{ _cpuAlarmsThreshold = value; }
		}

		public bool IsProcessCpuAlarmsEnabled {
			get{ return _isProcessCpuAlarmsEnabled; }
			set{ _isProcessCpuAlarmsEnabled = value; }
		}
		public int ProcessCpuAlarmsTimeframe {
			get{ return _processCpuAlarmsTimeframe; }
			set{ _processCpuAlarmsTimeframe = value; }
		}
		public double ProcessCpuAlarmsThreshold {
			get{ return _processCpuAlarmsThreshold; }
			set{ _processCpuAlarmsThreshold = value; }
		}

		public bool IsDefaultDiskAlarmsEnabled {
			get{ return _isDefaultDiskAlarmsEnabled; }
			set{ _isDefaultDiskAlarmsEnabled = value; }
		}
		public int DefaultDiskAlarmsTimeframe {
			get{ return _defaultDiskAlarmsTimeframe; }
			set{ _defaultDiskAlarmsTimeframe = value; }
		}
		public double DefaultDiskAlarmsThreshold {
			get{ return _defaultDiskAlarmsThreshold; }
			set{ _defaultDiskAlarmsThreshold = value; }
		}
		public bool IsMBDiskAlarmsEnabled {
			get{ return _isMBDiskAlarmsEnabled; }
			set{ _isMBDiskAlarmsEnabled = value; }
		}
		public int MBDiskAlarmsTimeframe {
			get{ return _MBDiskAlarmsTimeframe; }
			set{ _MBDiskAlarmsTimeframe = value; }
		}
		public int MBDiskAlarmsThreshold {
			get{ return _MBDiskAlarmsThreshold; }
			set{ _MBDiskAlarmsThreshold = value; }
		}
		public bool IsMBMemAlarmsEnabled {
			get{ return _isMBMemAlarmsEnabled; }
			set{ _isMBMemAlarmsEnabled = value; }
		}
		public int MBMemAlarmsTimeframe {
			get{ return _MBMemAlarmsTimeframe; }
			set{ _MBMemAlarmsTimeframe = value; }
		}
		public int MBMemAlarmsThreshold {
			get{ return _MBMemAlarmsThreshold; }
			set{ _MBMemAlarmsThreshold = value; }
		}
		public bool IsTimePercentDiskAlarmsEnabled {
			get{ return _isTimePercentDiskAlarmsEnabled; }
			set{ _isTimePercentDiskAlarmsEnabled = value; }
		}
		public int TimePercentDiskAlarmsTimeframe {
			get{ return _timePercentDiskAlarmsTimeframe; }
			set{ _timePercentDiskAlarmsTimeframe = value; }
		}
		public double TimePercentDiskAlarmsThreshold {
			get{ return _timePercentDiskAlarmsThreshold; }
			set{ _timePercentDiskAlarmsThreshold = value; }
		}
		
		public bool IsProfileChangedAlarmsEnabled {
			get{ return _isProfileChangedAlarmsEnabled; }
			set{ _isProfileChangedAlarmsEnabled = value; }
		}
		public bool IsRegistryChangedAlarmsEnabled {
			get{ return _isRegistryChangedAlarmsEnabled; }
			set{ _isRegistryChangedAlarmsEnabled = value; }
		}
		public bool IsApplicationChangedAlarmsEnabled {
			get{ return _isApplicationChangedAlarmsEnabled; }
			set{ _isApplicationChangedAlarmsEnabled = value; }
		}
		public bool IsApplicationCrashedAlarmsEnabled {
			get{ return _isApplicationCrashedAlarmsEnabled; }
			set{ _isApplicationCrashedAlarmsEnabled = value; }
		}
		public bool IsCitrixApplicationChangedAlarmsEnabled {
			get{ return _isCitrixApplicationChangedAlarmsEnabled; }
			set{ _isCitrixApplicationChangedAlarmsEnabled = value; }
		}
		public bool DoSelfChecks {
			get{ return _doSelfChecks; }
			set{ _doSelfChecks = value; }
		}
		public int ServiceAlarmsTimeframe {
			get{ return _serviceAlarmsTimeframe; }
			set{ _serviceAlarmsTimeframe = value; }
		}
		/// <summary>
		/// List properties hand out the live list, so a caller who adds to it changes this
		/// configuration directly. Setting null makes ToString and the readable summary throw when
		/// they enumerate it, though Merge treats null as empty.
		/// </summary>
		public ArrayList MonitoredServices {
			get{ return _monitoredServices; }
			set{ _monitoredServices = value; }
		}
		public ArrayList MonitoredServicesTimeframe {
			get{ return _monitoredServicesTimeframe; }
			set{ _monitoredServicesTimeframe = value; }
		}
		public ArrayList MonitoredClusteredServices {
			get{ return _monitoredClusteredServices; }
			set{ _monitoredClusteredServices = value; }
		}
		public int MonitoredServiceRestarts {
			get{ return _monitoredServicesRestarts; }
			set{ _monitoredServicesRestarts = value; }
		}
		public bool IsServiceAlarmsEnabled {
			get{ return _isServiceAlarmsEnabled; }
			set{ _isServiceAlarmsEnabled = value; }
		}
		public bool IsAutoServiceAlarmsEnabled {
			get{ return _isAutoServiceAlarmsEnabled; }
			set{ _isAutoServiceAlarmsEnabled = value; }
		}
		public bool IsServiceStateAlarmsEnabled {
			get{ return _isServiceStateAlarmsEnabled; }
			set{ _isServiceStateAlarmsEnabled = value; }
		}
		public bool IsServiceInstallationAlarmsEnabled {
			get{ return _isServiceInstallationAlarmsEnabled; }
			set{ _isServiceInstallationAlarmsEnabled = value; }
		}
		public ArrayList MonitoredProcesses {
			get{ return _monitoredProcesses; }
			set{ _monitoredProcesses = value; }
		}
		public bool IsProcessDownAlarmsEnabled {
			get{ return _isProcessDownAlarmsEnabled; }
			set{ _isProcessDownAlarmsEnabled = value; }
		}
		public ArrayList MonitoredLogs {
			get{ return _monitoredLogs; }
			set{ _monitoredLogs = value; }
		}
		public ArrayList MonitoredLogEntries {
			get{ return _monitoredLogEntries; }
			set{ _monitoredLogEntries = value; }
		}
		public bool IsAllowedPortAlarmsEnabled {
			get{ return _isAllowedPortAlarmsEnabled; }
			set{ _isAllowedPortAlarmsEnabled = value; }
		}
		public ArrayList AllowedPorts {
			get{ return _allowedPorts; }
			set{ _allowedPorts = value; }
		}
		public bool IsPortAlarmsEnabled {
			get{ return _isPortAlarmsEnabled; }
			set{ _isPortAlarmsEnabled = value; }
		}
		public ArrayList MonitoredPorts {
			get{ return _monitoredPorts; }
			set{ _monitoredPorts = value; }
		}
		public ArrayList LANPingPorts {
			get{ return _LANPingPorts; }
			set{ _LANPingPorts = value; }
		}
		public bool IsLogAlarmsEnabled {
			get{ return _isLogAlarmsEnabled; }
			set{ _isLogAlarmsEnabled = value; }
		}
		public bool IsAdvancedLogEnabled {
			get{ return _isAdvancedLogEnabled; }
			set{ _isAdvancedLogEnabled = value; }
		}
		public bool IsDiagnosticEnabled {
			get{ return _isDiagnosticEnabled; }
			set{ _isDiagnosticEnabled = value; }
		}

		public bool IsTrendThreadEnabled {
			get{ return _isTrendThreadEnabled; }
			set{ _isTrendThreadEnabled = value; }
		}
		public bool IsThreadAlarmsEnabled {
			get{ return _isThreadAlarmsEnabled; }
			set{ _isThreadAlarmsEnabled = value; }
		}
		public int ThreadAlarmsTimeframe {
			get{ return _threadAlarmsTimeframe; }
			set{ _threadAlarmsTimeframe = value; }
		}
		public int ThreadAlarmsThreshold {
			get{ return _threadAlarmsThreshold; }
			set{ _threadAlarmsThreshold = value; }
		}
		public bool IsProcessThreadAlarmsEnabled {
			get{ return _isProcessThreadAlarmsEnabled; }
			set{ _isProcessThreadAlarmsEnabled = value; }
		}
		public int ProcessThreadAlarmsTimeframe {
			get{ return _processThreadAlarmsTimeframe; }
			set{ _processThreadAlarmsTimeframe = value; }
		}
		public int ProcessThreadAlarmsThreshold {
			get{ return _processThreadAlarmsThreshold; }
			set{ _processThreadAlarmsThreshold = value; }
		}
		public bool IsTrendHandleEnabled {
			get{ return _isTrendHandleEnabled; }
			set{ _isTrendHandleEnabled = value; }
		}
		public bool IsHandleAlarmsEnabled {
			get{ return _isHandleAlarmsEnabled; }
			set{ _isHandleAlarmsEnabled = value; }
		}
		public int HandleAlarmsTimeframe {
			get{ return _handleAlarmsTimeframe; }
			set{ _handleAlarmsTimeframe = value; }
		}
		public int HandleAlarmsThreshold {
			get{ return _handleAlarmsThreshold; }
			set{ _handleAlarmsThreshold = value; }
		}
		public bool IsProcessHandleAlarmsEnabled {
			get{ return _isProcessHandleAlarmsEnabled; }
			set{ _isProcessHandleAlarmsEnabled = value; }
		}
		public int ProcessHandleAlarmsTimeframe {
			get{ return _processHandleAlarmsTimeframe; }
			set{ _processHandleAlarmsTimeframe = value; }
		}
		public int ProcessHandleAlarmsThreshold {
			get{ return _processHandleAlarmsThreshold; }
			set{ _processHandleAlarmsThreshold = value; }
		}
		
		public bool IsTrendIcaEnabled {
			get{ return _isTrendIcaEnabled; }
			set{ _isTrendIcaEnabled = value; }
		}
		public bool IsIcaAlarmsEnabled {
			get{ return _isIcaAlarmsEnabled; }
			set{ _isIcaAlarmsEnabled = value; }
		}
		public ArrayList IcaPorts {
			get{ return _icaPorts; }
			set{ _icaPorts = value; }
		}
		
		public bool IsTrendUrlEnabled {
			get{ return _isTrendUrlEnabled; }
			set{ _isTrendUrlEnabled = value; }
		}
		public bool IsUrlAlarmsEnabled {
			get{ return _isUrlAlarmsEnabled; }
			set{ _isUrlAlarmsEnabled = value; }
		}
		public ArrayList Urls {
			get{ return _urls; }
			set{ _urls = value; }
		}
		public int InternetCheckRate {
			get{ return _internetCheckRate; }
			set{ _internetCheckRate = value; }
		}
		public bool IsTrendInternetEnabled {
			get{ return _isTrendInternetEnabled; }
			set{ _isTrendInternetEnabled = value; }
		}
		public bool IsInternetAlarmsEnabled {
			get{ return _isInternetAlarmsEnabled; }
			set{ _isInternetAlarmsEnabled = value; }
		}
		public ArrayList InternetUrls {
			get{ return _internetUrls; }
			set{ _internetUrls = value; }
		}
		public int InternetPingCheckRate {
			get{ return _internetPingCheckRate; }
			set{ _internetPingCheckRate = value; }
		}
		public bool IsTrendInternetPingEnabled {
			get{ return _isTrendInternetPingEnabled; }
			set{ _isTrendInternetPingEnabled = value; }
		}
		public bool IsInternetPingAlarmsEnabled {
			get{ return _isInternetPingAlarmsEnabled; }
			set{ _isInternetPingAlarmsEnabled = value; }
		}
		public ArrayList InternetPings {
			get{ return _internetPings; }
			set{ _internetPings = value; }
		}
		public ArrayList UpdateRequests {
			get{ return _updateRequests; }
			set{ _updateRequests = value; }
		}
		/// <summary>
		/// Exposes the exclusion list and follows the same live-list rules as the other list
		/// properties.
		/// </summary>
		public ArrayList ExcludedItemsNew {
			get{ return _excludedNew; }
			set{ _excludedNew = value; }
		}
		
		#endregion //properties

		#region constructor & co

		/// <summary>
		/// Starts from the field initializers, which turn most alarms, trends and profiles on.
		/// GetEmptyConfiguration gives a configuration with those switched off.
		/// </summary>
		public ClientConfiguration(){
		}
		/// <summary>
		/// Copies by serializing the other configuration and parsing the result. Only what ToString
		/// writes for its agent type and mergeable flag is carried over; everything else takes this
		/// class's defaults.
		/// </summary>
		public ClientConfiguration( ClientConfiguration other ) : this( other.Bytes ) {
		}
		/// <summary>
		/// Encodes the text as ASCII before parsing, so non-ASCII characters become '?'.
		/// </summary>
		public ClientConfiguration( string s ) : this( Encoding.ASCII.GetBytes(s) ) {
		}
		/// <summary>
		/// Parse swallows every error, so malformed input never throws here; the parts it cannot
		/// read keep their defaults.
		/// </summary>
		public ClientConfiguration( byte[] bytes ) {
			Parse( bytes );
		}
		/// <summary>
		/// Reads the whole stream into memory and then parses it. The stream must report its
		/// Length, so it has to be seekable. It is disposed when reading ends, even after a
		/// failure.
		/// </summary>
		public ClientConfiguration( Stream input ) {
			byte[] bytes = new byte[input.Length];
			int offset, tag;
			using( input ) {
				offset = 0;
				// Read may return fewer bytes than requested, so the loop continues at the new
				// offset until the buffer is full. A return of 0 means the stream ended before its
				// reported length.
				while( offset < bytes.Length ) {
					tag = input.Read( bytes, offset, bytes.Length-offset );
					if( tag == 0 ) throw new IOException( "Unexpected file termination" );
					offset += tag;
				}
			}
			Parse( bytes );
		}

		/// <summary>
		/// Clear switches off every alarm, trend and profile flag it covers, here and in the ping
		/// and SNMP parts. Rates, thresholds and lists keep their defaults.
		/// </summary>
		public static ClientConfiguration GetEmptyConfiguration() {
			ClientConfiguration cfg = new ClientConfiguration();
			cfg.Clear();
			return cfg;
		}
		/// <summary>
		/// Builds a cleared, mergeable, public, non-base configuration for the gateway server agent
		/// type. Because it is mergeable, ToString leaves out its block of agent-wide settings,
		/// trend flags and alarm thresholds.
		/// </summary>
		public static ClientConfiguration GetAgentUpdateConfiguration() {
            ClientConfiguration cfg = new ClientConfiguration();
			cfg.Clear();
			cfg._base = false;
			cfg._public = true;
			cfg._mergeable = true;
			cfg._agentType = PutClient.GatewayServer;
			return cfg;
		}

		/// <summary>
		/// Folds another configuration into this one. For each alarm group the other has on, this
		/// side's flag turns on and its list becomes the union of both lists. If this side had the
		/// group off, its own list is emptied first so old entries do not come back. Groups the
		/// other has off, and scalar settings not named here, stay as they are.
		/// </summary>
		public void Merge( ClientConfiguration other ) {
			// Exclusions are joined without any flag check.
			_excludedNew = MergeLists( _excludedNew, other._excludedNew );

			// The other's extension blocks replace blocks with the same id pair; blocks that only
			// this side has are kept.
			foreach( string key in other._extensions.Keys ) {
				_extensions[key] = other._extensions[key];
			}

			// A positive thread count in the other configuration brings its listener port and
			// threads along. A count of 0 or less brings neither.
			if( other._LANPingThreads > 0 ) {
				_LANPingThreads = other._LANPingThreads;
				_LANPingPort = other._LANPingPort;
			}
			// Besides the list, the other's threshold, timeframe and rate replace this side's
			// values, for this group only.
			if( other.IsLANPingAlarmsEnabled ) {
				// Example: this side has LAN ping alarms off with entries [a], and the other has
				// them on with [b]. The list is cleared and merged to [b], and the other's three
				// settings are taken.
				if( !_isLANPingAlarmsEnabled )
					_LANPingPorts.Clear();
				_LANPingPorts = MergeLists( _LANPingPorts, other._LANPingPorts );
				_isLANPingAlarmsEnabled = true;
				_LANPingAlarmsThreshold = other._LANPingAlarmsThreshold;
				_LANPingAlarmsTimeframe = other._LANPingAlarmsTimeframe;
				_LANPingAlarmsRate = other._LANPingAlarmsRate;
			}
			// The ICA, allowed-port, port, process, log, URL and internet groups below follow the
			// same pattern and copy no thresholds.
			if( other.IsIcaAlarmsEnabled ) {
				if( !_isIcaAlarmsEnabled )
					_icaPorts.Clear();
				_isIcaAlarmsEnabled = true;
				_icaPorts = MergeLists( _icaPorts, other._icaPorts );
			}
			if( other.IsAllowedPortAlarmsEnabled ) {
				if( !_isAllowedPortAlarmsEnabled )
					_allowedPorts.Clear();
				_isAllowedPortAlarmsEnabled = true;
				_allowedPorts = MergeLists( _allowedPorts, other._allowedPorts );
			}
			if( other.IsPortAlarmsEnabled ) {
				if( !_isPortAlarmsEnabled )
					_monitoredPorts.Clear();
				_isPortAlarmsEnabled = true;
				_monitoredPorts = MergeLists( _monitoredPorts, other._monitoredPorts );
			}
			if( other.IsProcessDownAlarmsEnabled ) {
				if( !_isProcessDownAlarmsEnabled ) 
					_monitoredProcesses.Clear();
				_isProcessDownAlarmsEnabled = true;
				_monitoredProcesses = MergeLists( _monitoredProcesses, other._monitoredProcesses );
			}
			if( other.IsLogAlarmsEnabled ) {
				if( !_isLogAlarmsEnabled ) 
					_monitoredLogEntries.Clear();
				_isLogAlarmsEnabled = true;
				_monitoredLogEntries = MergeLists( _monitoredLogEntries, other._monitoredLogEntries );
			}
			// Monitored log names and log entries are merged whatever the log alarm flags say.
			_monitoredLogs = MergeLists( _monitoredLogs, other._monitoredLogs );
			_monitoredLogEntries = MergeLists( _monitoredLogEntries, other._monitoredLogEntries );
			if( other.IsUrlAlarmsEnabled ) {
				if( !_isUrlAlarmsEnabled ) 
					_urls.Clear();
				_isUrlAlarmsEnabled = true;
				_urls = MergeLists( _urls, other._urls );
			}
			if( other.IsInternetAlarmsEnabled ) {
				if( !_isInternetAlarmsEnabled )
				_internetUrls.Clear();
				_isInternetAlarmsEnabled = true;
				_internetUrls = MergeLists( _internetUrls, other._internetUrls );
			}
			if( other.IsInternetPingAlarmsEnabled ) {
				if( !_isInternetPingAlarmsEnabled ) 
					_internetPings.Clear();
				_isInternetPingAlarmsEnabled = true;
				_internetPings = MergeLists( _internetPings, other._internetPings );
			}
			// The three service lists are emptied together and then each is joined with the other
			// side's matching list.
			if( other.IsServiceAlarmsEnabled ) {
				if( !_isServiceAlarmsEnabled )	{
					_monitoredServices.Clear();
					_monitoredServicesTimeframe.Clear();
					_monitoredClusteredServices.Clear();
				}
				_isServiceAlarmsEnabled = true;
				_monitoredServices = MergeLists( _monitoredServices, other._monitoredServices );
				_monitoredServicesTimeframe = MergeLists( _monitoredServicesTimeframe, other._monitoredServicesTimeframe );
				_monitoredClusteredServices = MergeLists( _monitoredClusteredServices, other._monitoredClusteredServices );
			}
			if( other.IsServiceInstallationAlarmsEnabled ) {
				// service names were added in the test above already
				_isServiceInstallationAlarmsEnabled = true;
			}
			if( other.IsAutoServiceAlarmsEnabled ) {
				// service names were added in the test above already
				_isAutoServiceAlarmsEnabled = true;
				// Example: 2 restarts here and 5 in the other leave 5. A smaller value in the
				// other never lowers this side's count.
				_monitoredServicesRestarts = Math.Max( _monitoredServicesRestarts, other._monitoredServicesRestarts );
			}
			if( other.IsServiceStateAlarmsEnabled ) {
				// service names were added in the test above already
				_isServiceStateAlarmsEnabled = true;
			}
			
			// Update requests are joined without any flag check, like exclusions.
			_updateRequests = MergeLists( _updateRequests, other._updateRequests );
		}
		/// <summary>
		/// Returns a new list: the items of a that other does not contain, in their order, followed
		/// by all of other. For example, a = [x, y] and other = [y, z] give [x, y, z], and an item
		/// repeated inside other stays repeated. Null inputs count as empty, and neither input is
		/// changed. Matching uses each item's Equals, so strings match by value.
		/// </summary>
		private ArrayList MergeLists( ArrayList a, ArrayList other ) {
			if( a == null ) a = new ArrayList();
			if( other == null ) other = new ArrayList();
			ArrayList retVal = new ArrayList( a.Count + other.Count );
			foreach( object i in a ) {
				if( !other.Contains( i ) ) retVal.Add( i );
			}

			retVal.AddRange( other );
			return retVal;
		}
		/// <summary>
		/// Switches off every flag listed in the three methods it calls. Rates, thresholds and
		/// lists keep their values.
		/// </summary>
		public void Clear() {
			ClearAlarms();
			ClearTrends();
			ClearProfiles();
		}

        /// <summary>
        /// Only flags change and the monitored lists stay filled. Merge later empties such a list
        /// when it turns the group's flag back on.
        /// </summary>
        public void ClearAlarms()
        {
			_isCheckAlarmsEnabled = false;
			_isNetworkConnectivityAlarmsEnabled = false;
			// Goes through the property, whose setter discards the value.
			IsWANAlarmsEnabled = false;
			_isLanAlarmsEnabled = false;
			_isLANPingAlarmsEnabled = false;
			_isIcaAlarmsEnabled = false;
			_isAgentToGWConnectivityAlarmsEnabled = false;
			_isAgentToGWPingAlarmsEnabled = false;
			_isAllowedPortAlarmsEnabled = false;
			_isPortAlarmsEnabled = false;
			_isTemperatureAlarmsEnabled = false;
			_isCpuAlarmsEnabled = false;
			_isProcessCpuAlarmsEnabled = false;
			_isPhysicalMemoryAlarmsEnabled = false;
			_isVirtualMemoryAlarmsEnabled = false;
			_isProcessMemoryAlarmsEnabled = false;
			_isDefaultDiskAlarmsEnabled = false;
			_isMBDiskAlarmsEnabled = false;
			_isTimePercentDiskAlarmsEnabled = false;
			_isApplicationChangedAlarmsEnabled = false;
			_isApplicationCrashedAlarmsEnabled = false;
			_isProcessDownAlarmsEnabled = false;
			_isLogAlarmsEnabled = false;
			_isRebootAlarmsEnabled = false;
			_isProfileChangedAlarmsEnabled = false;
			_isRegistryChangedAlarmsEnabled = false;
			_isThreadAlarmsEnabled = false;
			_isProcessThreadAlarmsEnabled = false;
			_isHandleAlarmsEnabled = false;
			_isProcessHandleAlarmsEnabled = false;
			_isUrlAlarmsEnabled = false;
			_isInternetAlarmsEnabled = false;
			_isInternetPingAlarmsEnabled = false;
			_isServiceAlarmsEnabled = false;
			_isServiceInstallationAlarmsEnabled = false;
			_isAutoServiceAlarmsEnabled = false;
			_isServiceStateAlarmsEnabled = false;
            // The ping and SNMP parts keep their own alarm flags, which their own methods clear.
            this.PingConfiguration.ClearAlarms();
            this.SnmpConfiguration.ClearAlarms();
		}

        /// <summary>
        /// With the global trend switch off, the readable summary lists the per-metric switches
        /// instead, and this method clears those too.
        /// </summary>
        public void ClearTrends()
        {
            _globalTrendEnabled = false;
            this.IsTrendWANEnabled = false;
            _isTrendLANEnabled = false;
            _isTrendLANPingEnabled = false;
            _isDefaultTrendNICEnabled = false;
            _isTrendIcaEnabled = false;
            _isTrendIOEnabled = false;
            _isTrendTemperatureEnabled = false;
            _isTrendCpuEnabled = false;
            _isTrendMemoryEnabled = false;
            _isDefaultTrendDiskEnabled = false;
            _isTrendDiskTimeEnabled = false;
            _isTrendSessionsEnabled = false;
            _isTrendProcessCountEnabled = false;
            _isTrendPageFaultsEnabled = false;
            _isTrendContextSwitchesEnabled = false;
            _isTrendLogEnabled = false;
            _isTrendThreadEnabled = false;
            _isTrendHandleEnabled = false;
            _isTrendUrlEnabled = false;
            _isTrendInternetEnabled = false;
            _isTrendInternetPingEnabled = false;
            this.PingConfiguration.ClearTrends();
            this.SnmpConfiguration.ClearTrends();
        }
        /// <summary>
        /// Only the four profile switches and the profiles of the ping and SNMP parts change; the
        /// profile rate stays.
        /// </summary>
        public void ClearProfiles()
        {
			_isProfileMemoryEnabled = false;
			_isProfileDiskEnabled = false;
			_isProfileSysInfoEnabled = false;
			_isProfileApplicationListEnabled = false;
            this.PingConfiguration.ClearProfiles();
            this.SnmpConfiguration.ClearProfiles();
		}

		#endregion



		#region Extension Support

		/// <summary>
		/// True when at least one block is stored, for any extension.
		/// </summary>
		public bool HasExtensionConfiguration() {
			return _extensions.Count > 0;
		}
		/// <summary>
		/// Scans every key split into its pieces and compares the first piece, the extension id,
		/// with ordinal, case-sensitive Equals.
		/// </summary>
		public bool HasExtensionConfiguration( string extensionId ) {
			foreach( string[] pieces in GetConfiguredExtensionBlocks() )
				if( pieces[0].Equals(extensionId) ) return true;
			return false;
		}
		/// <summary>
		/// Looks up the combined key directly. The NUL between the ids matches the key format used
		/// by every setter and by Parse.
		/// </summary>
		public bool HasExtensionConfiguration( string extensionId, string blockId ) {
			return _extensions.Contains( extensionId + '\0' + blockId );
		}

		/// <summary>
		/// Collects extension ids through a Hashtable, so an id used by several blocks appears
		/// once, and the order of the result is not defined.
		/// </summary>
		public string[] GetConfiguredExtensions() {
			Hashtable hash = new Hashtable();
			foreach( string[] pieces in GetConfiguredExtensionBlocks() ) {
				hash[pieces[0]] = pieces[0];
			}
			string[] retVal = new string[hash.Count];
			hash.Keys.CopyTo( retVal, 0 );
			return retVal;
		}
		/// <summary>
		/// Each element is the string array from splitting a key on NUL, which for keys built here
		/// is [extensionId, blockId].
		/// </summary>
		public ArrayList GetConfiguredExtensionBlocks() {
			ArrayList blocks = new ArrayList(_extensions.Count);
			foreach( string key in _extensions.Keys ) {
				blocks.Add( key.Split('\0') );
			}
			return blocks;
		}

		/// <summary>
		/// Returns null when the block is missing, because a Hashtable lookup of an absent key
		/// yields null.
		/// </summary>
		public string GetExtensionConfiguration( string extensionId, string blockId ) {
			return (string)_extensions[extensionId+'\0'+blockId];
		}

		/// <summary>
		/// Takes the part before the configuration separator and parses it into
		/// NameValuePairWithHint objects keyed by name. A missing block gives an empty table.
		/// </summary>
		public Hashtable GetExtensionConfigurationNameValues( string extensionId, string blockId ) {
			string cfg = GetExtensionConfiguration(extensionId, blockId);
			string nv = SplitExtensionConfiguration(cfg)[0];
			return ParseNameValuesWithHints(nv);
		}

		/// <summary>
		/// Returns the text after the configuration separator. It is empty when the block is
		/// missing or has nothing after the separator.
		/// </summary>
		public string GetExtensionConfigurationFreeForm( string extensionId, string blockId ) {
			string cfg = GetExtensionConfiguration(extensionId, blockId);
			return SplitExtensionConfiguration(cfg)[1];
		}

		/// <summary>
		/// Stores the text as given and replaces any block with the same ids. Nothing checks that
		/// it contains the separator that the split methods need.
		/// </summary>
		public void SetExtensionConfiguration( string extensionId, string blockId, string config ) {
			_extensions[ extensionId+'\0'+blockId ] = config;
		}

		/// <summary>
		/// Builds the stored layout: name/value lines, a newline, the separator, then the free-form
		/// text. With no pairs the text starts with the newline, so the separator sits at index 1
		/// and splitting still yields an empty name/value part.
		/// </summary>
		public void SetExtensionConfiguration( string extensionId, string blockId, Hashtable nameValues, string freeForm ) {
			StringBuilder sb = new StringBuilder( NamevaluesToString(nameValues) );
			sb.Append( '\n' ).Append( ExtensionData.ConfigurationSeparator );
			sb.Append( freeForm );
			SetExtensionConfiguration(extensionId, blockId, sb.ToString());
		}
		/// <summary>
		/// Same layout built from name/value text that is already formatted. The text is trimmed
		/// first, and a null string throws.
		/// </summary>
		public void SetExtensionConfiguration( string extensionId, string blockId, string nameValues, string freeForm ) {
			StringBuilder sb = new StringBuilder( nameValues.Trim() );
			sb.Append( '\n' ).Append( ExtensionData.ConfigurationSeparator );
			sb.Append( freeForm );
			SetExtensionConfiguration(extensionId, blockId, sb.ToString());
		}

		/// <summary>
		/// Rewrites only the name/value part and keeps the current free-form text. A block that
		/// does not exist yet is created with empty free-form text.
		/// </summary>
		public void SetExtensionConfigurationNameValues( string extensionId, string blockId, Hashtable nameValues ) {
			string[] pieces = SplitExtensionConfiguration( GetExtensionConfiguration(extensionId, blockId) );
			SetExtensionConfiguration( extensionId, blockId, nameValues, pieces[1] );
		}

		/// <summary>
		/// Keeps the current name/value text and replaces the free-form part. A missing block is
		/// created.
		/// </summary>
		public void SetExtensionConfigurationFreeForm( string extensionId, string blockId, string freeForm ) {
			string[] pieces = SplitExtensionConfiguration(GetExtensionConfiguration(extensionId, blockId));
			SetExtensionConfiguration( extensionId, blockId, pieces[0], freeForm );
		}

		/// <summary>
		/// Removing a block that is not stored does nothing.
		/// </summary>
		public void RemoveExtensionConfiguration( string extensionId, string blockId ) {
			_extensions.Remove( extensionId+'\0'+blockId );
		}

		/// <summary>
		/// Splits stored block text at the first separator into a trimmed name/value part and an
		/// untrimmed free-form part. Null gives two empty strings, and text without the separator
		/// throws. For example, "a=1\n" + separator + "xyz" gives ["a=1", "xyz"], and a separator
		/// at index 0 gives an empty name/value part.
		/// </summary>
		private string[] SplitExtensionConfiguration( string cfg ) {
			if( cfg == null ) return new string[] { string.Empty, string.Empty };
			string nv = string.Empty;
			string ff = string.Empty;
			int p = cfg.IndexOf(ExtensionData.ConfigurationSeparator);
			if( p == -1 ) 
				throw new ArgumentException( "The extension configuration lacks a name/value and free-form part." );
			if( p == 0 ) {
				ff = cfg.Substring( ExtensionData.ConfigurationSeparator.Length );
			} else {
				nv = cfg.Substring(0, p);
				// A separator at the very end of the text leaves the free-form part empty.
				if( p + ExtensionData.ConfigurationSeparator.Length < cfg.Length ) {
					ff = cfg.Substring( p+ExtensionData.ConfigurationSeparator.Length );
				}
			}
			return new string[] { nv.Trim(), ff };
		}
		/// <summary>
		/// Parses name=value lines. A line starting with # is kept as the hint for the next pair
		/// and reset after that pair, so only the last # line before a pair counts and a # line
		/// with no pair after it is dropped. Names and values are trimmed, and each line splits at
		/// its first '=', so values may contain '='. A later duplicate name replaces the earlier
		/// one, and a line without '=' throws.
		/// </summary>
		public static Hashtable ParseNameValuesWithHints( string nv ) {
			if( nv == null ) return new Hashtable();
			string[] lines = nv.Split('\n');
			Hashtable retVal = new Hashtable(lines.Length);
			string hint = null;
			for( int i=0; i<lines.Length; i++ ) {
				string line = lines[i].Trim();
				if( line.Length == 0 ) {
					// ignore empty lines
				} else if( line.StartsWith("#") ) {
					hint = line;
				} else {
					int sep = line.IndexOf('=');
					if( sep == -1 ) throw new ArgumentException( "Invalid name/value pair: " + line );
					string n = line.Substring(0, sep).Trim();
					string v = string.Empty;
					if( sep + 1 < line.Length ) {
						v = line.Substring(sep+1).Trim();
					}
					// Example: the lines "# h" and "port = 80" give key "port" with value "80" and
					// the hint parsed from "# h".
					retVal[n] = new NameValuePairWithHint( n, v, Hint.Parse( hint ) ); 
					hint = null;
				}
			}
			return retVal;
		}
		/// <summary>
		/// Writes each pair's hint line, if any, followed by name=value, in the Hashtable's own
		/// order, and trims the outer whitespace. Every value must be a NameValuePairWithHint, or
		/// the loop's cast throws.
		/// </summary>
		private string NamevaluesToString( Hashtable nv ) {
			if( nv == null ) return string.Empty;
			StringBuilder sb = new StringBuilder();
			foreach( NameValuePairWithHint nvp in nv.Values ) {
				if( nvp.Hint != null ) sb.Append( nvp.Hint.ToString() ).Append('\n');
				sb.Append( nvp.Name ).Append('=').Append( nvp.Value ).Append('\n');
			}
			return sb.ToString().Trim();
		}
		#endregion
		#region Parsing

		/// <summary>
		/// Builds a readable summary with bracketed sections. A mergeable configuration gives an
		/// empty string, because both the general section and the detail block need the flag off.
		/// Network devices stop after the general section.
		/// </summary>
		public string ToHumanReadableString() {
			StringBuilder result = new StringBuilder();

			if( !IsMergeable ) {
				result.Append( "[General]" );
				result.Append( "\n" );
				result.Append( "Agent Type: " ).Append( AgentType ).Append( "\n" );
				result.Append( "Default: " ).Append( IsBase ? "Yes" : "No" ).Append("\n");
				result.Append( "Public: " ).Append( IsPublic ? "Yes" : "No" ).Append("\n");
				result.Append( "Customer: " ).Append( CustomerId ).Append("\n");
				result.Append( "\n" );
			}
			
			if( !this.AgentType.Equals( PutClient.NetworkDevice ) ) {
				if( !_mergeable ) {
					result.Append( "[Agent Configuration]" );
					result.Append( "\n" );
					result.Append( "Virtual Agent Threads: " ).Append( VirtualAgentsThreads ).Append( LineSeparator );
					result.Append( "Connectivity Type: " ).Append( ConnectivityType == 0 ? "Direct" : "Transient" ).Append( "\n" );
					result.Append( "Max. Agent Log Size: " ).Append( MaxLogSize ).Append( "\n" );
					result.Append( "Ping Rate(s): " ).Append( PingRate ).Append( "\n" );
					result.Append( "Data Collection Rate(s): " ).Append( CollectionPollRate ).Append( "\n" );
					result.Append( "Configuration Check Rate(s): " ).Append( ConfigurationPollRate ).Append( "\n" );
					result.Append( "Profile Rate(s): " ).Append( ProfileRate ).Append( "\n" );
					result.Append( "Diagnostics: " ).Append( IsDiagnosticEnabled ? "On" : "Off" ).Append( "\n" );
					result.Append( "Advanced Logging: " ).Append( IsAdvancedLogEnabled ? "On" : "Off" ).Append( "\n" );
					result.Append( "HeartBeat Rate(s): " ).Append( HbRate ).Append( "\n" );
					result.Append( "Max. HeartBeat Latency(ms): " ).Append( HbLatency ).Append( "\n" );
					result.Append( "Perform Self-Checks: " ).Append( DoSelfChecks ? "Yes" : "No" ).Append( "\n" );
					result.Append( "Detect Alarms: " ).Append( IsCheckAlarmsEnabled ? "Yes" : "NO!!!! (Monitoring Disabled)" ).Append( "\n" );
					result.Append( "C2S Listener Port: " ).Append( LANPingPort ).Append( "\n" );
					result.Append( "C2S Listener Threads: " ).Append( LANPingThreads ).Append( "\n" );
					result.Append( "\n" );
					
					result.Append( "[Profile Data Collection]" );
					result.Append( "\n" );
					result.Append( IsProfileMemoryEnabled ? "Memory\n" : string.Empty );
					result.Append( IsProfileDiskEnabled ? "Disk\n" : string.Empty );
					result.Append( IsProfileSysInfoEnabled ? "System\n" : string.Empty );
					result.Append( IsProfileApplicationListEnabled ? "Installed Applications\n" : string.Empty );
					result.Append( "\n" );

					result.Append( "[Trend Data Collection]" );
					result.Append( "\n" );
					// With the global switch on, only the global rate is shown and the per-metric
					// switches are skipped.
					if( IsGlobalTrendEnabled ) {
						result.Append( "Trend Rate: " ).Append( GlobalTrendRate ).Append( "\n" );
						result.Append( "All Metrics Collected." ).Append( "\n" );
					} else {
						result.Append( "Trend Rate(s): " ).Append( TrendRate ).Append("\n");
						result.Append( IsTrendCpuEnabled ? "CPU\n" : string.Empty );
						result.Append( IsTrendThreadEnabled ? "Threads\n" : string.Empty );
						result.Append( IsTrendHandleEnabled ? "Handles\n" : string.Empty );
						result.Append( IsTrendMemoryEnabled ? "Memory\n" : string.Empty );
						result.Append( IsDefaultTrendDiskEnabled ? "Disk Space Utilization\n" : string.Empty );
						result.Append( IsTrendWANEnabled ? "Agent to NetServer (WAN) Latency\n" : string.Empty );
						result.Append( IsTrendLANEnabled ? "Agent to Gateway (LAN) Latency\n" : string.Empty );
						result.Append( IsTrendLANPingEnabled ? "Client2Server Latency\n" : string.Empty );
						result.Append( IsTrendIOEnabled ? "I/O\n" : string.Empty );
						result.Append( IsTrendLogEnabled ? "Event Log\n" : string.Empty );
						result.Append( IsTrendSessionsEnabled ? "Sessions\n" : string.Empty );
						result.Append( IsTrendProcessCountEnabled ? "Process Count\n" : string.Empty );
						result.Append( IsTrendPageFaultsEnabled ? "Page Faults\n" : string.Empty );
						result.Append( IsTrendDiskTimeEnabled ? "% Disk Time\n" : string.Empty );
						result.Append( IsTrendContextSwitchesEnabled ? "Context Switches\n" : string.Empty );
						result.Append( IsTrendIcaEnabled ? "Trend ICA Connection Response Time\n" : string.Empty );
						result.Append( IsTrendUrlEnabled ? "Trend URL Response Time\n" : string.Empty );
						result.Append( IsTrendInternetEnabled ? "Trend URL Response Time for Internet Availability Sites\n" : string.Empty );
						result.Append( IsTrendInternetPingEnabled ? "Trend PING Response Time for Internet Availability Sites\n" : string.Empty );
					}
					result.Append( "\n" );
					
					result.Append( "[Alarms]" );
					result.Append( "\n" );
					result.Append( IsRebootAlarmsEnabled ? "Reboots\n" : string.Empty );
					result.Append( IsDefaultDiskAlarmsEnabled ? "Disk Space Utilization (%)\n   Threshold: " + DefaultDiskAlarmsThreshold + "\n   Timeframe(s): " + DefaultDiskAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsMBDiskAlarmsEnabled ? "Disk Space Utilization (MB)\n   Threshold: " + MBDiskAlarmsThreshold + "\n   Timeframe(s): " + MBDiskAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsTimePercentDiskAlarmsEnabled ? "% Disk Time\n   Threshold: " + TimePercentDiskAlarmsThreshold + "\n   Timeframe(s): " + TimePercentDiskAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsPhysicalMemoryAlarmsEnabled ? "% Physical Memory Utilization\n   Threshold: " + PhysicalMemoryAlarmsThreshold + "\n   Timeframe(s): " + PhysicalMemoryAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsVirtualMemoryAlarmsEnabled ? "% Virtual Memory Utilization\n   Threshold: " + VirtualMemoryAlarmsThreshold + "\n   Timeframe(s): " + VirtualMemoryAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsCpuAlarmsEnabled ? "% CPU Utilization\n   Threshold: " + CpuAlarmsThreshold + "\n   Timeframe(s): " + CpuAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsProcessCpuAlarmsEnabled ? "CPU Utilization by Process\n   Threshold: " + ProcessCpuAlarmsThreshold + "\n   Timeframe(s): " + ProcessCpuAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsThreadAlarmsEnabled ? "Overall Thread Utilization\n   Threshold: " + ThreadAlarmsThreshold + "\n   Timeframe(s): " + ThreadAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsProcessThreadAlarmsEnabled ? "Thread Utilization by Process\n   Threshold: " + ProcessThreadAlarmsThreshold + "\n   Timeframe(s): " + ProcessThreadAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsHandleAlarmsEnabled ? "Overall Handle Utilization\n   Threshold: " + HandleAlarmsThreshold + "\n   Timeframe(s): " + HandleAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsProcessHandleAlarmsEnabled ? "Handle Utilization by Process\n   Threshold: " + ProcessHandleAlarmsThreshold + "\n   Timeframe(s): " + ProcessHandleAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsProcessMemoryAlarmsEnabled ? "Memory Utilization by Process\n   Threshold: " + ProcessMemoryAlarmsThreshold + "\n   Timeframe(s): " + ProcessMemoryAlarmsTimeframe + "\n" : string.Empty );
					// Ping verification details appear only inside an enabled connectivity alarm.
					if( IsNetworkConnectivityAlarmsEnabled ) {
						result.Append( "Network Connectivity\n" );
						result.Append( "   Threshold: " ).Append( NetworkConnectivityAlarmsThreshold ).Append( "\n" );
						if( IsConnectivityPingVerificationEnabled ) {
							result.Append( "   PING Verification Enabled:\n" );
							result.Append( "      IP: " ).Append( ConnectivityPingIP.Equals( string.Empty ) ? "Agent IP" : ConnectivityPingIP ).Append( "\n" );
							result.Append( "      Retries: " ).Append( ConnectivityPingRetries ).Append( "\n" );
							result.Append( "      Timeout (ms): " ).Append( ConnectivityPingTimeout ).Append( "\n" );
						}
					}
					if( IsAgentToGWConnectivityAlarmsEnabled ) {
						result.Append( "Agent to Gateway Connectivity\n" );
						result.Append( "   Threshold: " ).Append( AgentToGWConnectivityAlarmsThreshold ).Append( "\n" );
						if( IsAgentToGWPingVerificationEnabled ) {
							result.Append( "   PING Verification Enabled:\n" );
							result.Append( "      IP: " ).Append( AgentToGWPingVerificationIP.Equals( string.Empty ) ? "Agent IP" : AgentToGWPingVerificationIP ).Append( "\n" );
							result.Append( "      Retries: " ).Append( AgentToGWPingVerificationRetries ).Append( "\n" );
							result.Append( "      Timeout (ms): " ).Append( AgentToGWPingVerificationTimeout ).Append( "\n" );
						}
					}
					if( IsAgentToGWPingAlarmsEnabled ) {
						result.Append( "Agent to Gateway Connectivity (ICMP Ping)\n" );
						result.Append( "      IP: " ).Append( AgentToGWPingAlarmsIP.Equals( string.Empty ) ? "Agent IP" : AgentToGWPingAlarmsIP ).Append( "\n" );
						result.Append( "      Rate: " ).Append( AgentToGWPingAlarmsRate ).Append( "\n" );
						result.Append( "      Retries: " ).Append( AgentToGWPingAlarmsRetries ).Append( "\n" );
						result.Append( "      Timeout (ms): " ).Append( AgentToGWPingAlarmsTimeout ).Append( "\n" );
					}
					result.Append( IsWANAlarmsEnabled ? "Agent to NetServer (WAN) Latency\n   Threshold: " + WANAlarmsThreshold + "\n   Timeframe(s): " + WANAlarmsTimeframe + "\n" : string.Empty );
					result.Append( IsLANAlarmsEnabled ? "Agent to Gateway (LAN) Latency\n   Threshold: " + LANAlarmsThreshold + "\n   Timeframe(s): " + LANAlarmsTimeframe + "\n   Check Rate(s): " + LANAlarmsRate + "\n" : string.Empty );
					result.Append( IsProfileChangedAlarmsEnabled ? "System Profile Change\n" : string.Empty );
					result.Append( IsRegistryChangedAlarmsEnabled ? "Registry Change\n" : string.Empty );
					result.Append( IsApplicationChangedAlarmsEnabled ? "Installed Application Change\n" : string.Empty );
					result.Append( IsCitrixApplicationChangedAlarmsEnabled ? "Citrix Published Application Change\n" : string.Empty );
					result.Append( IsApplicationCrashedAlarmsEnabled ? "Application Crash\n" : string.Empty );
					result.Append( IsLANPingAlarmsEnabled ? "C2S Latency\n   Threshold: " + LANPingAlarmsThreshold + "\n   Timeframe(s): " + LANPingAlarmsTimeframe + "\n   Check Rate(s): " + LANPingAlarmsRate + "\n" : string.Empty );
					// Entry lists are printed whether or not their alarm flag is on. When the flag
					// is off, the entries follow the previous heading.
					foreach( LanPingEntry pe in _LANPingPorts ) {
						result.Append( "      Server: " ).Append( pe.ToString() ).Append( "\n" );
					}
					result.Append( IsIcaAlarmsEnabled ? "ICA Connection Test\n" : string.Empty );
					foreach( IcaPortEntry pe in _icaPorts ) {
						result.Append( "   ICA: " ).Append( pe.ToString() ).Append( "\n" );
					}
					result.Append( IsPortAlarmsEnabled ? "Port Down\n" : string.Empty );
					foreach( PortEntry pe in _monitoredPorts ) {
						result.Append( "   Port: " ).Append( pe.ToString() ).Append( "\n" );
					}
					result.Append( IsAllowedPortAlarmsEnabled ? "Allow ONLY the following Listening Ports\n" : string.Empty );
					foreach( AllowedPortEntry pe in _allowedPorts ) {
						result.Append( "   Port: " ).Append( pe.ToString() ).Append( "\n" );
					}
					result.Append( IsProcessDownAlarmsEnabled ? "Process Availability\n" : string.Empty );
					foreach( string p in _monitoredProcesses ) {
						result.Append( "   Process: " ).Append( p ).Append( "\n" );
					}
					result.Append( IsLogAlarmsEnabled ? "Windows Event Logs\n" : string.Empty );
					foreach( string p in _monitoredLogs ) {
						result.Append( "   Log: " ).Append( p ).Append( "\n" );
					}
					foreach( MonitoredLogEntry me in _monitoredLogEntries ) {
						result.Append( "   Entry: " ).Append( me.ToString() ).Append( "\n" );
					}
					result.Append( IsUrlAlarmsEnabled ? "Check URLs\n" : string.Empty );
					foreach( UrlEntry url in _urls ) {
						result.Append( "   URL: " ).Append( url.ToString() ).Append( "\n" );
					}
					result.Append( IsInternetAlarmsEnabled ? "Check Internet Availability (HTTP)\n" : string.Empty );
					foreach( InternetUrlEntry url in _internetUrls ) {
						result.Append( "   URL: " ).Append( url.ToString() ).Append( "\n" );
					}
					result.Append( IsInternetPingAlarmsEnabled ? "Check Internet Availability (PING)\n" : string.Empty );
					foreach( InternetPingEntry pe in _internetPings ) {
						result.Append( "   IP: " ).Append( pe.ToString() ).Append( "\n" );
					}
					result.Append( IsAutoServiceAlarmsEnabled ? "Not Running Automatically Started Services\n" : string.Empty );
					result.Append( IsServiceStateAlarmsEnabled ? "Service State Change\n" : string.Empty );
					result.Append( IsServiceInstallationAlarmsEnabled ? "Service Installed/Uninstalled\n" : string.Empty );
					result.Append( IsServiceAlarmsEnabled ? "Monitor Specific Services\n" : string.Empty );
					foreach( string s in _monitoredServices ) {
						result.Append( "   Service: " ).Append( s ).Append( "\n" );
					}
					foreach( string s in _monitoredClusteredServices ) {
						result.Append( "   Service: " ).Append( s ).Append( "  (this is a clustered service)\n" );
					}
					result.Append( "Auto-Restart Service Tries    : " ).Append( MonitoredServiceRestarts ).Append( "\n" );
					result.Append( "Global Service Alarm Timeframe: " ).Append( ServiceAlarmsTimeframe ).Append( "\n" );
					// Entries with a negative timeframe are skipped, so only services that have
					// their own timeframe are listed.
					foreach( ServiceTimeframeEntry ste in _monitoredServicesTimeframe ) {
						if( ste.Timeframe < 0 ) continue;
						result.Append( "   Timeframe(s) for " )
							.Append( ste.ServiceName ).Append( " service: " )
							.Append( ste.Timeframe ).Append( "\n" );
					}
					result.Append( "\n" );
					// The update request and exclusion sections appear only when their lists are
					// non-empty.
					if( _updateRequests.Count > 0 ) {
						result.Append( "[Agent Update Requests]" ).Append( "\n" );
						foreach( string s in _updateRequests ) {
							result.Append( s ).Append( "\n" );
						}
						result.Append( "\n" );
					}
					if( _excludedNew.Count > 0 ) {
						result.Append( "[Exclusions]" ).Append( "\n" );
						foreach( ExcludedEntryNew ee in _excludedNew ) {
							result.Append( "Exclude: " ).Append( ee.ToString() ).Append( "\n" );
						}
						result.Append( "\n" );
					}

					// Extensions
					foreach( string key in _extensions.Keys ) {
						// Extension blocks are appended in the same raw form ToString uses: the
						// separator line, the ids joined by a tab, then the block text.
						result.Append( ExtensionSeparator );
						result.Append( key.Replace('\0', FieldSeparator) ).Append( "\n" );
						result.Append( _extensions[key] );
					}
					// The identifier section follows the extensions, as it does in the serialized
					// form.
					if( _windowsUpdateGuids!=null && _windowsUpdateGuids.Count > 0 ) {
						result.Append( UpdateGuidSeparator );
						foreach( string key in _windowsUpdateGuids ) {
							result.Append( key.Replace( '\0', FieldSeparator ) ).Append( "\n" );
						}
					}
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Serializes to the tagged rows that ParseStandard reads, ending with the extension blocks
		/// and identifier section that Parse separates first. The five header rows are always
		/// written, and the rest depends on agent type and the mergeable flag. A round trip
		/// therefore keeps only what the chosen blocks contain.
		/// </summary>
		public override string ToString() {
			StringBuilder result = new StringBuilder();
			result.Append( "at:" ).Append( AgentType ).Append( LineSeparator );
			result.Append( "bb:" ).Append( IsBase ? "1" : "0" ).Append( LineSeparator );
			result.Append( "mm:" ).Append( IsMergeable ? "1" : "0" ).Append( LineSeparator );
			result.Append( "pp:" ).Append( IsPublic ? "1" : "0" ).Append( LineSeparator );
			result.Append( "cu:" ).Append( CustomerId ).Append( LineSeparator );
			// An empty agent type also passes the later non-network-device test, so for that type
			// the TO row is written twice; parsing applies both with the same result.
			if( _agentType.Equals( PutClient.NetworkDevice ) || _agentType.Equals( string.Empty )) {
				if( !_mergeable ) {
					result.Append( "TO:" ).Append( IsGlobalTrendEnabled ? "1":"0").Append(FieldSeparator).Append( GlobalTrendRate ).Append( LineSeparator );

					// These rows are read back only through the fallback in ParseStandard, which
					// hands rows it does not recognise to these two parsers.
					result.Append( this.PingConfiguration.ToString() );
					result.Append( this.SnmpConfiguration.ToString() );
				}
			}
			// Internet availability flags and lists are written even for mergeable gateway
			// configurations, so they reach Merge.
			if( _agentType.Equals( PutClient.GatewayServer ) ) {
				result.Append( "U4:" ).Append( IsInternetAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				foreach( InternetUrlEntry url in _internetUrls ) {
					result.Append( "ce:" ).Append( url.ToString() ).Append( LineSeparator );
				}
				result.Append( "cl:" ).Append( IsInternetPingAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				foreach( InternetPingEntry pe in _internetPings ) {
					result.Append( "cf:" ).Append( pe.ToString() ).Append( LineSeparator );
				}
				if( !_mergeable ) {
					result.Append( "U2:" ).Append( IsTrendInternetEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "ch:" ).Append( InternetCheckRate ).Append( LineSeparator );
					result.Append( "U3:" ).Append( IsTrendInternetPingEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "ci:" ).Append( InternetPingCheckRate ).Append( LineSeparator );
				}
				// Each update request becomes one UP row.
				foreach( string portCommand in _updateRequests ) {
					result.Append( "UP:" ).Append( portCommand ).Append( LineSeparator );
				}
			}
			// This block goes to every agent type except network devices. Its list rows come
			// before the settings block, so a mergeable configuration still carries them.
			if( !_agentType.Equals( PutClient.NetworkDevice ) ) {
				result.Append( "Pi:" ).Append( LANPingPort ).Append( LineSeparator );
				result.Append( "Si:" ).Append( LANPingThreads ).Append( LineSeparator );
				// The Ai row packs four tab-separated fields, read back as flag, threshold,
				// timeframe and rate.
				result.Append( "Ai:" ).Append( IsLANPingAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
				result.Append( LANPingAlarmsThreshold ).Append( FieldSeparator );
				result.Append( LANPingAlarmsTimeframe ).Append( FieldSeparator );
				result.Append( LANPingAlarmsRate ).Append( LineSeparator );

				foreach( LanPingEntry pe in _LANPingPorts ) {
					result.Append( "Li:" ).Append( pe.ToString() ).Append( LineSeparator );
				}
				result.Append( "I0:" ).Append( IsIcaAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				foreach( IcaPortEntry pe in _icaPorts ) {
					result.Append( "II:" ).Append( pe.ToString() ).Append( LineSeparator );
				}

				result.Append( "AN:" ).Append( IsPortAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				result.Append( "An:" ).Append( IsAllowedPortAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				foreach( PortEntry pe in _monitoredPorts ) {
					result.Append( "NC:" ).Append( pe.ToString() ).Append( LineSeparator );
				}
				foreach( AllowedPortEntry pe in _allowedPorts ) {
					result.Append( "Nc:" ).Append( pe.ToString() ).Append( LineSeparator );
				}
				result.Append( "AP:" ).Append( IsProcessDownAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				foreach( string s in _monitoredProcesses ) {
					result.Append( "PC:" ).Append( s ).Append( LineSeparator );
				}
				result.Append( "AW:" ).Append( IsLogAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				foreach( string s in _monitoredLogs ) {
					result.Append( "WL:" ).Append( s ).Append( LineSeparator );
				}
				foreach( MonitoredLogEntry me in _monitoredLogEntries ) {
					result.Append( "LC:" ).Append( me.ToString() ).Append( LineSeparator );
				}
				result.Append( "U0:" ).Append( IsUrlAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				foreach( UrlEntry url in _urls ) {
					result.Append( "UU:" ).Append( url.ToString() ).Append( LineSeparator );
				}
				result.Append( "AE:" ).Append( IsServiceAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				result.Append( "AS:" ).Append( IsAutoServiceAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				result.Append( "AT:" ).Append( IsServiceStateAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				result.Append( "At:" ).Append( IsServiceInstallationAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
				foreach( string s in _monitoredServices ) {
					result.Append( "SC:" ).Append( s ).Append( LineSeparator );
				}
				foreach( ServiceTimeframeEntry ste in _monitoredServicesTimeframe ) {
					result.Append( "SA:" ).Append( ste.ToString() ).Append( LineSeparator );
				}
				foreach( string s in _monitoredClusteredServices ) {
					result.Append( "SD:" ).Append( s ).Append( LineSeparator );
				}
				result.Append( "SS:" ).Append( MonitoredServiceRestarts ).Append( LineSeparator );
				result.Append( "AF:" ).Append( ServiceAlarmsTimeframe ).Append( LineSeparator );
				foreach( ExcludedEntryNew ee in _excludedNew ) {
					result.Append( "EN:" ).Append( ee.ToString() ).Append( LineSeparator );
				}
			
				// Agent-wide settings, trend switches and alarm thresholds, all left out for
				// mergeable configurations.
				if( !_mergeable ) {
					result.Append( "TO:" ).Append( IsGlobalTrendEnabled ? "1":"0").Append(FieldSeparator).Append( GlobalTrendRate ).Append( LineSeparator );

					result.Append( "NV:" ).Append( VirtualAgentsThreads ).Append( LineSeparator );
					result.Append( "CT:" ).Append( ConnectivityType ).Append( LineSeparator );
					result.Append( "LS:" ).Append( MaxLogSize ).Append( LineSeparator );
					result.Append( "PR:" ).Append( PingRate ).Append( LineSeparator );
					result.Append( "CR:" ).Append( CollectionPollRate ).Append( LineSeparator );
					result.Append( "CC:" ).Append( ConfigurationPollRate ).Append( LineSeparator );
					result.Append( "P0:" ).Append( ProfileRate ).Append( LineSeparator );
					result.Append( "P1:" ).Append( IsProfileMemoryEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "P2:" ).Append( IsProfileDiskEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "P3:" ).Append( IsProfileSysInfoEnabled ? "1" : "0").Append( LineSeparator );
					result.Append( "P4:" ).Append( IsProfileApplicationListEnabled ? "1" : "0").Append( LineSeparator);
					result.Append( "T0:" ).Append( TrendRate ).Append(LineSeparator);
					result.Append( "T1:" ).Append( IsTrendCpuEnabled ? "1":"0").Append(LineSeparator);
					result.Append( "Tt:" ).Append( IsTrendThreadEnabled ? "1":"0").Append(LineSeparator);
					result.Append( "Th:" ).Append( IsTrendHandleEnabled ? "1":"0").Append(LineSeparator);
					result.Append( "T2:" ).Append( IsTrendMemoryEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "T3:" ).Append( IsDefaultTrendDiskEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "T4:" ).Append( IsTrendTemperatureEnabled ? "1" : "0" ).Append( LineSeparator );
					// T5 always carries 0, because its property is fixed at false.
					result.Append( "T5:" ).Append( IsTrendWANEnabled ? "1" : "0" ).Append( LineSeparator ); 
					result.Append( "cm:" ).Append( IsTrendLANEnabled ? "1" : "0" ).Append( LineSeparator ); 
					result.Append( "Ti:" ).Append( IsTrendLANPingEnabled ? "1" : "0" ).Append( LineSeparator ); 
					result.Append( "T6:" ).Append( IsTrendIOEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "T7:" ).Append( IsDefaultTrendNICEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "T8:" ).Append( IsTrendLogEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "Ts:" ).Append( IsTrendSessionsEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "Tr:" ).Append( IsTrendProcessCountEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "Tm:" ).Append( IsTrendPageFaultsEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "Td:" ).Append( IsTrendDiskTimeEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "TF:" ).Append( IsTrendContextSwitchesEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "A0:" ).Append( IsCheckAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "A1:" ).Append( IsRebootAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "A2:" ).Append( IsDefaultDiskAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( DefaultDiskAlarmsThreshold ).Append( FieldSeparator );
					result.Append( DefaultDiskAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "AM:" ).Append( IsMBDiskAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( MBDiskAlarmsThreshold ).Append( FieldSeparator );
					result.Append( MBDiskAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "AK:" ).Append( IsMBMemAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( MBMemAlarmsThreshold ).Append( FieldSeparator );
					result.Append( MBMemAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "Ad:" ).Append( IsTimePercentDiskAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( TimePercentDiskAlarmsThreshold ).Append( FieldSeparator );
					result.Append( TimePercentDiskAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "A3:" ).Append( IsPhysicalMemoryAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( PhysicalMemoryAlarmsThreshold ).Append( FieldSeparator );
					result.Append( PhysicalMemoryAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "A4:" ).Append( IsVirtualMemoryAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					// This threshold and the ones on A5, A6, AU and AY are formatted with the
					// invariant culture, the same culture their parsing uses.
					result.Append( VirtualMemoryAlarmsThreshold.ToString( System.Globalization.NumberFormatInfo.InvariantInfo ) ).Append( FieldSeparator );
					result.Append( VirtualMemoryAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "A5:" ).Append( IsTemperatureAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( TemperatureAlarmsThreshold.ToString( System.Globalization.NumberFormatInfo.InvariantInfo ) ).Append( FieldSeparator );
					result.Append( TemperatureAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "A6:" ).Append( IsCpuAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( CpuAlarmsThreshold.ToString( System.Globalization.NumberFormatInfo.InvariantInfo ) ).Append( FieldSeparator );
					result.Append( CpuAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "As:" ).Append( IsThreadAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( ThreadAlarmsThreshold ).Append( FieldSeparator );
					result.Append( ThreadAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "Ar:" ).Append( IsProcessThreadAlarmsEnabled ? "1" : "0" ).Append(FieldSeparator);
					result.Append( ProcessThreadAlarmsThreshold ).Append( FieldSeparator );
					result.Append( ProcessThreadAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "Ah:" ).Append( IsHandleAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( HandleAlarmsThreshold ).Append( FieldSeparator );
					result.Append( HandleAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "Al:" ).Append( IsProcessHandleAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( ProcessHandleAlarmsThreshold ).Append( FieldSeparator );
					result.Append( ProcessHandleAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "AU:" ).Append( IsProcessCpuAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( ProcessCpuAlarmsThreshold.ToString( System.Globalization.NumberFormatInfo.InvariantInfo ) ).Append( FieldSeparator );
					result.Append( ProcessCpuAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "AY:" ).Append( IsProcessMemoryAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( ProcessMemoryAlarmsThreshold.ToString( System.Globalization.NumberFormatInfo.InvariantInfo ) ).Append( FieldSeparator );
					result.Append( ProcessMemoryAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "D0:" ).Append( IsDiagnosticEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "A7:" ).Append( IsNetworkConnectivityAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( NetworkConnectivityAlarmsThreshold ).Append( LineSeparator );
					// A8 always carries 0 as its flag; its threshold and timeframe still
					// round-trip.
					result.Append( "A8:" ).Append( IsWANAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( WANAlarmsThreshold ).Append( FieldSeparator );
					result.Append( WANAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "cg:" ).Append( IsLANAlarmsEnabled ? "1" : "0" ).Append( FieldSeparator );
					result.Append( LANAlarmsThreshold ).Append( FieldSeparator );
					result.Append( LANAlarmsTimeframe ).Append( LineSeparator );
					result.Append( "hb:" ).Append( LANAlarmsRate ).Append( LineSeparator );
					result.Append( "A9:" ).Append( IsProfileChangedAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "AR:" ).Append( IsRegistryChangedAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "AA:" ).Append( IsApplicationChangedAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "Aa:" ).Append( IsCitrixApplicationChangedAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "AC:" ).Append( IsApplicationCrashedAlarmsEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "LA:" ).Append( IsAdvancedLogEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "HB:" ).Append( HbRate ).Append( LineSeparator );
					result.Append( "HL:" ).Append( HbLatency ).Append( LineSeparator );
					result.Append( "MC:" ).Append( DoSelfChecks ? "1" : "0" ).Append( LineSeparator );
					result.Append( "I1:" ).Append( IsTrendIcaEnabled ? "1" : "0" ).Append( LineSeparator );
					result.Append( "U1:" ).Append( IsTrendUrlEnabled ? "1" : "0" ).Append( LineSeparator );
                    //agent to GW Ping test
                    result.Append("ca:").Append(IsAgentToGWConnectivityAlarmsEnabled ? "1" : "0").Append(FieldSeparator).Append(AgentToGWConnectivityAlarmsThreshold).Append(LineSeparator);
                    // IP strings are written as-is between tabs. An empty IP gives an empty field,
                    // which parses back to an empty string.
                    result.Append("cb:").Append(IsAgentToGWPingVerificationEnabled ? "1" : "0").Append(FieldSeparator);
                    result.Append(AgentToGWPingVerificationIP).Append(FieldSeparator);
                    result.Append(AgentToGWPingVerificationRetries).Append(FieldSeparator);
                    result.Append(AgentToGWPingVerificationTimeout).Append(LineSeparator);
                    result.Append("cc:").Append(IsAgentToGWPingAlarmsEnabled ? "1" : "0").Append(FieldSeparator);
                    result.Append(AgentToGWPingAlarmsIP).Append(FieldSeparator);
                    result.Append(AgentToGWPingAlarmsRate).Append(FieldSeparator);
                    result.Append(AgentToGWPingAlarmsRetries).Append(FieldSeparator);
                    result.Append(AgentToGWPingAlarmsTimeout).Append(LineSeparator);
                    //connectivity PING test
                    result.Append("cd:").Append(IsConnectivityPingVerificationEnabled ? "1" : "0").Append(FieldSeparator);
                    result.Append(ConnectivityPingIP).Append(FieldSeparator);
                    result.Append(ConnectivityPingRetries).Append(FieldSeparator);
                    result.Append(ConnectivityPingTimeout).Append(LineSeparator);
				}
			}

			// Block order follows the Hashtable's enumeration, which is not defined, and Parse
			// does not depend on it.
			foreach( string key in _extensions.Keys ) {
				result.Append( ExtensionSeparator );
				result.Append( key.Replace( '\0', FieldSeparator ) ).Append( LineSeparator );
				result.Append( _extensions[key] );
			}
			if( _windowsUpdateGuids!=null && _windowsUpdateGuids.Count > 0 ) {
				result.Append( UpdateGuidSeparator );
				foreach( string key in _windowsUpdateGuids ) {
					result.Append( key.Replace( '\0', FieldSeparator ) ).Append( LineSeparator );
				}
			}
			return result.ToString();
		}

		/// <summary>
		/// Reads the ASCII text in three stages: the identifier section at the end, then the
		/// standard rows before the first extension separator, then each extension block. Every
		/// exception is caught, so if extension text is malformed the blocks read so far stay and
		/// the later ones are lost.
		/// </summary>
		private void Parse( byte[] bytes ) {
			try {
				// Bytes above 127 decode as '?'.
				string cfg = Encoding.ASCII.GetString(bytes);
				// The update identifier section is written after all extension blocks, so it is
				// read and cut off first.
				int guidSep = cfg.IndexOf(UpdateGuidSeparator);
				if( guidSep != -1 ) {
					if( _windowsUpdateGuids == null ) _windowsUpdateGuids = new List<string>();
					// Blank lines are skipped and each identifier is trimmed. Entries already in
					// the list stay, and the new ones are appended.
					foreach( string guid in cfg.Substring( guidSep + UpdateGuidSeparator.Length ).Split( LineSeparator ) ) {
						if( guid.Trim().Length > 0 ) _windowsUpdateGuids.Add( guid.Trim() );
					}
					// Cutting here keeps the identifier lines out of the last extension block's
					// text.
					cfg = cfg.Substring( 0, guidSep );
				}
				// Cleared before the blocks are read, so Parse replaces any stored extension
				// blocks instead of adding to them.
				_extensions.Clear();

				// Without an extension separator, the whole text is standard rows.
				int sep = cfg.IndexOf(ExtensionSeparator);
				if( sep == -1 ) {
					ParseStandard(cfg);
				} else {
					string main = cfg.Substring( 0, sep );
					ParseStandard(main);

					string extensions = cfg.Substring( sep + ExtensionSeparator.Length );
					// Once the first separator is removed, splitting on it gives one string per
					// block. For example, "x\tb1\nA" + separator + "y\tb2\nB" becomes ["x\tb1\nA",
					// "y\tb2\nB"].
					string[] exCfgs = extensions.Split( new string[] { ExtensionSeparator }, StringSplitOptions.None );
					for( int i=0; i < exCfgs.Length; i++ ) {
						// The first line of a block names it, and a block with no newline is
						// rejected.
						sep = exCfgs[i].IndexOf( LineSeparator );
						if( sep == -1 ) throw new Exception( "Bad format for extended configuration" );

						// parse the key, then the configuration
						string[] k = exCfgs[i].Substring(0, sep).Split( FieldSeparator );
						// The name line must split on tab into exactly two pieces, the extension
						// id and the block id.
						if( k.Length != 2 ) 
							throw new Exception( "Bad format for extended configuration" );
						string key = k[0] + '\0' + k[1];
						// Everything after the name line is kept exactly as written as the block
						// text, including any trailing newline.
						string val = exCfgs[i].Substring( sep + 1 );
						_extensions[key] = val;
					}
				}
			} catch( Exception ) {}
		}
		/// <summary>
		/// Applies each row by its three-character tag. Each row runs in its own try block, so a
		/// bad row is skipped and the rest still apply. A repeated scalar tag overwrites the
		/// earlier value, while a repeated list tag appends.
		/// </summary>
		private void ParseStandard( string cfg ) {
			string[] rows = cfg.Split( LineSeparator );
			for( int i=0; i<rows.Length; i++ ) {
				try {
				rows[i] = rows[i].Trim();
				// Rows are trimmed first, so surrounding whitespace is ignored. Blank rows and
				// rows starting with two backslashes are skipped.
				if( rows[i].Length == 0 || rows[i].StartsWith( "\\\\" ) ) continue;
				string[] items;
				// Tags are compared case-sensitively, so pairs such as AT and At, or AN and An,
				// set different fields.
				if( rows[i].StartsWith( "pp:" ) ) {
					_public = DbUtil.ParseBool( GetSimpleValueField(rows[i]) );
				} else if( rows[i].StartsWith( "bb:" ) ) {
					_base = DbUtil.ParseBool( GetSimpleValueField(rows[i]) );
				} else if( rows[i].StartsWith( "mm:" ) ) {
					_mergeable = DbUtil.ParseBool( GetSimpleValueField(rows[i]) );
				} else if( rows[i].StartsWith( "at:" ) ) {
					_agentType = GetSimpleValueField(rows[i]);
				} else if( rows[i].StartsWith( "cu:" ) ) {
					_customerId = GetSimpleValueField(rows[i]);
				} else if( rows[i].StartsWith( "NV:" ) ) {
					_virtualAgentsThreads= int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "CT:" ) ) {
					_connectivityType = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "LS:" ) ) {
					_maxLogSize = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "PR:" ) ) {
					_pingRate = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "CR:" ) ) {
					_collectionPollRate = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "CC:" ) ) {
					_configurationPollRate = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "P0:" ) ) {
					_profileRate = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "P1:" ) ) {
					_isProfileMemoryEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "P2:" ) ) {
					_isProfileDiskEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "P3:" ) ) {
					_isProfileSysInfoEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "P4:" ) ) {
					_isProfileApplicationListEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "T0:" ) ) {
					_trendRate = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "T1:" ) ) {
					_isTrendCpuEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "T2:" ) ) {
					_isTrendMemoryEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "T3:" ) ) {
					_isDefaultTrendDiskEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "T4:" ) ) {
					_isTrendTemperatureEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "T6:" ) ) {
					_isTrendIOEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "T7:" ) ) {
					_isDefaultTrendNICEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "T8:" ) ) {
					_isTrendLogEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "Ts:" ) ) {
					_isTrendSessionsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "Tr:" ) ) {
					_isTrendProcessCountEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "Tm:" ) ) {
					_isTrendPageFaultsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "Td:" ) ) {
					_isTrendDiskTimeEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "TF:" ) ) {
					_isTrendContextSwitchesEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "A0:" ) ) {
					_isCheckAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "A1:" ) ) {
					_isRebootAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "A2:" ) ) {
					// Multi-field rows are split on tabs, and the first piece still carries the
					// tag, which GetSimpleValueField strips. For example, "A2:1\t95\t60" gives
					// flag text "1", threshold 95 and timeframe 60.
					items = rows[i].Split( FieldSeparator );
					_isDefaultDiskAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_defaultDiskAlarmsThreshold = double.Parse(items[1]);
					_defaultDiskAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "AM:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isMBDiskAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_MBDiskAlarmsThreshold = int.Parse(items[1]);
					_MBDiskAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "AK:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isMBMemAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_MBMemAlarmsThreshold = int.Parse(items[1]);
					_MBMemAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "Ad:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isTimePercentDiskAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_timePercentDiskAlarmsThreshold = double.Parse(items[1]);
					_timePercentDiskAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "A3:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isPhysicalMemoryAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_physicalMemoryAlarmsThreshold = double.Parse(items[1]);
					_physicalMemoryAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "A4:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isVirtualMemoryAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_virtualMemoryAlarmsThreshold = double.Parse(items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_virtualMemoryAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "A5:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isTemperatureAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_temperatureAlarmsThreshold = double.Parse(items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_temperatureAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "A6:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isCpuAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_cpuAlarmsThreshold = double.Parse(items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_cpuAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "AU:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isProcessCpuAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_processCpuAlarmsThreshold = double.Parse(items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_processCpuAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "AY:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isProcessMemoryAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_processMemoryAlarmsThreshold = double.Parse(items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_processMemoryAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "D0:" ) ) {
					_isDiagnosticEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "A7:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isNetworkConnectivityAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_networkConnectivityAlarmsThreshold = int.Parse( items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "A8:" ) ) {
					items = rows[i].Split( FieldSeparator );
					// Assigning the WAN flag has no effect; only the threshold and timeframe are
					// kept.
					IsWANAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_wanAlarmsThreshold = int.Parse(items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_wanAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "cg:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isLanAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_lanAlarmsThreshold = int.Parse(items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_lanAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				}else if( rows[i].StartsWith( "hb:" ) ) {
					_lanAlarmsRate = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "Ai:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isLANPingAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_LANPingAlarmsThreshold = int.Parse( items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_LANPingAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
					_LANPingAlarmsRate = int.Parse( items[3], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "TO:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_globalTrendEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_globalTrendRate = int.Parse(items[1], System.Globalization.NumberFormatInfo.InvariantInfo);
				} else if( rows[i].StartsWith( "T5:" ) ) {
					// Has no effect, because the property discards the value.
					IsTrendWANEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "cm:" ) ) {
					_isTrendLANEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "Ti:" ) ) {
					_isTrendLANPingEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "Pi:" ) ) {
					_LANPingPort = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "Si:" ) ) {
					_LANPingThreads = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "A9:" ) ) {
					_isProfileChangedAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "AR:" ) ) {
					_isRegistryChangedAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "AA:" ) ) {
					_isApplicationChangedAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "Aa:" ) ) {
					_isCitrixApplicationChangedAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "AC:" ) ) {
					_isApplicationCrashedAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "AE:" ) ) {
					_isServiceAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "AS:" ) ) {
					_isAutoServiceAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "AT:" ) ) {
					_isServiceStateAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "At:" ) ) {
					_isServiceInstallationAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "AP:" ) ) {
					_isProcessDownAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "AW:" ) ) {
					_isLogAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "LA:" ) ) {
					_isAdvancedLogEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "HB:" ) ) {
					_HbRate = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "HL:" ) ) {
					_HbLatency = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "MC:" ) ) {
					_doSelfChecks = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "SC:" ) ) {
					// List rows append to the current list. A new instance starts with empty
					// lists, so each row gives one entry.
					_monitoredServices.Add( GetSimpleValueField(rows[i]) );
				} else if( rows[i].StartsWith( "SA:" ) ) {
					_monitoredServicesTimeframe.Add( new ServiceTimeframeEntry(GetSimpleValueField(rows[i])) );
				} else if( rows[i].StartsWith( "SD:" ) ) {
					_monitoredClusteredServices.Add( GetSimpleValueField(rows[i]) );
				} else if( rows[i].StartsWith( "AF:" ) ) {
					_serviceAlarmsTimeframe = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "SS:" ) ) {
					_monitoredServicesRestarts = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "PC:" ) ) {
					_monitoredProcesses.Add( GetSimpleValueField(rows[i]) );
				} else if( rows[i].StartsWith( "WL:" ) ) {
					_monitoredLogs.Add( GetSimpleValueField(rows[i]) );
				} else if( rows[i].StartsWith( "LC:" ) ) {
					_monitoredLogEntries.Add( new MonitoredLogEntry(GetSimpleValueField(rows[i])) );
				} else if( rows[i].StartsWith( "AN:" ) ) {
					_isPortAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "An:" ) ) {
					_isAllowedPortAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "NC:" ) ) {
					_monitoredPorts.Add( new PortEntry(GetSimpleValueField(rows[i])) );
				} else if( rows[i].StartsWith( "Nc:" ) ) {
					_allowedPorts.Add( new AllowedPortEntry(GetSimpleValueField(rows[i])) );
				} else if( rows[i].StartsWith( "Li:" ) ) {
					_LANPingPorts.Add( new LanPingEntry(GetSimpleValueField(rows[i])) );
				} else if( rows[i].StartsWith( "Tt:" ) ) {
					_isTrendThreadEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "As:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isThreadAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_threadAlarmsThreshold = int.Parse( items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_threadAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "Ar:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isProcessThreadAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_processThreadAlarmsThreshold = int.Parse( items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_processThreadAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "Th:" ) ) {
					_isTrendHandleEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "Ah:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isHandleAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_handleAlarmsThreshold = int.Parse( items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_handleAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "Al:" ) ) {
					items = rows[i].Split( FieldSeparator );
					_isProcessHandleAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
					_processHandleAlarmsThreshold = int.Parse( items[1], System.Globalization.NumberFormatInfo.InvariantInfo );
					_processHandleAlarmsTimeframe = int.Parse( items[2], System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "EN:" ) ) {
					_excludedNew.Add( new ExcludedEntryNew(GetSimpleValueField(rows[i])) );
				} else if( rows[i].StartsWith( "I0:" ) ) {
					_isIcaAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "I1:" ) ) {
					_isTrendIcaEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "II:" ) ) {
					_icaPorts.Add( new IcaPortEntry( GetSimpleValueField(rows[i]) ) );
				} else if( rows[i].StartsWith( "U0:" ) ) {
					_isUrlAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "U1:" ) ) {
					_isTrendUrlEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "UU:" ) ) {
					_urls.Add( new UrlEntry( GetSimpleValueField(rows[i]) ) );
				} else if( rows[i].StartsWith( "U4:" ) ) {
					_isInternetAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "U2:" ) ) {
					_isTrendInternetEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "ch:" ) ) {
					_internetCheckRate = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "ce:" ) ) {
					_internetUrls.Add( new InternetUrlEntry( GetSimpleValueField(rows[i]) ) );
				} else if( rows[i].StartsWith( "cl:" ) ) {
					_isInternetPingAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "U3:" ) ) {
					_isTrendInternetPingEnabled = DbUtil.ParseBool(GetSimpleValueField(rows[i]));
				} else if( rows[i].StartsWith( "ci:" ) ) {
					_internetPingCheckRate = int.Parse( GetSimpleValueField(rows[i]), System.Globalization.NumberFormatInfo.InvariantInfo );
				} else if( rows[i].StartsWith( "cf:" ) ) {
					_internetPings.Add( new InternetPingEntry( GetSimpleValueField(rows[i]) ) );
				} else if( rows[i].StartsWith( "UP:" ) ) {
					_updateRequests.Add( GetSimpleValueField(rows[i]) );

                }else if ( rows[i].StartsWith( "ca:") ){
                    items = rows[i].Split(FieldSeparator);
                    _isAgentToGWConnectivityAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
                    _agentToGWConnectivityAlarmsThreshold = int.Parse(items[1], System.Globalization.NumberFormatInfo.InvariantInfo);
                }else if(rows[i].StartsWith("cb:") ){
                    items = rows[i].Split(FieldSeparator);
                    _isAgentToGWPingVerificationEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
                    // IP fields are taken as written, without a tag check, and an empty field
                    // gives an empty string.
                    _agentToGWPingVerificationIP = items[1];
                    _agentToGWPingVerificationRetries = int.Parse(items[2], System.Globalization.NumberFormatInfo.InvariantInfo);
                    _agentToGWPingVerificationTimeout = int.Parse(items[3], System.Globalization.NumberFormatInfo.InvariantInfo);

                }else if (rows[i].StartsWith("cc:")) {
                    items = rows[i].Split(FieldSeparator);
                    _isAgentToGWPingAlarmsEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
                    _agentToGWPingAlarmsIP = items[1];
                    _agentToGWPingAlarmsRate = int.Parse(items[2], System.Globalization.NumberFormatInfo.InvariantInfo);
                    _agentToGWPingAlarmsRetries = int.Parse(items[3], System.Globalization.NumberFormatInfo.InvariantInfo);
                    _agentToGWPingAlarmsTimeout = int.Parse(items[4], System.Globalization.NumberFormatInfo.InvariantInfo);

                }else if (rows[i].StartsWith("cd:")) {
                    items = rows[i].Split(FieldSeparator);
                    _isConnectivityPingVerificationEnabled = DbUtil.ParseBool(GetSimpleValueField(items[0]));
                    _connectivityPingIP = items[1];
                    _ConnectivityPingRetries = int.Parse(items[2], System.Globalization.NumberFormatInfo.InvariantInfo);
                    _ConnectivityPingTimeout = int.Parse(items[3], System.Globalization.NumberFormatInfo.InvariantInfo);
				}else if( !_pingConfiguration.Parse(rows[i]) && !_snmpConfiguration.Parse(rows[i]) ) {
					throw new ArgumentException("Invalid configuration file row: " + rows[i]);
				}
			} catch( Exception ) {}
			}
		}
        

		/// <summary>
		/// Returns the text after the colon of a row whose tag is exactly two characters: "LS:10"
		/// gives "10" and "cu:" gives an empty string. Later colons stay in the value, so "cu:a:b"
		/// gives "a:b". A colon at any other position, or no colon at all, throws, and
		/// ParseStandard then drops the row.
		/// </summary>
		internal static string GetSimpleValueField(string field) {
			int sep = field.IndexOf( ':' );
			if( sep != 2 ) throw new Exception( "Invalid field: "+field );
			if( sep == field.Length - 1 ) return string.Empty;
			return field.Substring( sep+1 );
		}

		#endregion

    }
}
