/*
 * Serves as the client-side gateway to a repository connection: it holds a RepositoryConnector,
 * runs queries and commands through it, and exposes the current user, department and role from the
 * connection's stream. Column identifier constants are built from short prefixes plus shared
 * constants, and GetColumnDisplayName maps them to readable labels. Most repository calls take
 * lock(this) and wrap the work between BeginDataTransfer and EndDataTransfer; derived classes
 * implement both, along with ShowError, and user operations turn failures into ShowError messages
 * with false or empty results. Connect must run before any query, because the accessors and time
 * conversions read Repository.Stream, while Disconnect and Dispose flush the caches and release
 * the repository and the alarm reader pool. Times convert between local, server and department
 * clocks using the stream's server time lag and a department-to-server offset that is computed
 * once from stored UTC offsets and kept until FlushCaches.
 */
using System ;
using System.Data ;
using System.Diagnostics ;
using System.Collections ;
using System.Collections.Generic ;
using System.Runtime.Remoting ;
using System.Runtime.Remoting.Channels ;
using MeldeTo.ProX.Common.Data ;
using MeldeTo.ProX.Common.Db ;
using MeldeTo.ProX.Common.Db.Config ;
using MeldeTo.ProX.Common.Db.Client ;
using MeldeTo.ProX.Common.Db.Log ;
using MeldeTo.ProX.Common.Db.User ;
using MeldeTo.ProX.Common.Communication ;
using MeldeTo.Util ;

namespace MeldeTo.ProX.Common.Db
{
	public abstract partial class DbConnector : IDisposable
	{
		#region Attributes
		/// <summary>
		/// Column prefix for all alarm indicator columns such as CPU Alarm and WAN Alarm
		/// </summary>
		public static readonly string ActiveAlarmIndicatorColumn = "!s" + ColumnConstants.ALARM_INDICATOR;
		/// <summary>
		/// Customer, client name and agent IP share the "$o" prefix, while location, geo code and
		/// OS type share "$l". The prefix is part of the identifier, so comparisons elsewhere must
		/// use these fields rather than the bare constants.
		/// </summary>
		public static readonly string CustomerColumn = "$o" + ColumnConstants.CUSTOMER;
		public static readonly string LocationColumn = "$l" + ColumnConstants.LOCATION;
		public static readonly string ClientNameColumn = "$o" + ColumnConstants.CLIENT_NAME;
		public static readonly string AgentIPColumn = "$o" + ColumnConstants.AGENT_IP		;
		public static readonly string GeoCodeColumn = "$l" + ColumnConstants.GEO_CODE		;
		public static readonly string OSTypeColumn = "$l" + ColumnConstants.OS_TYPE		;
		/// <summary>
		/// Network alarm identifiers use the "!c" prefix, unlike the system alarm identifiers
		/// below, which use "!s".
		/// </summary>
		public static readonly string NetworkAlarmIndicatorColumn = "!c" + ColumnConstants.ALARM_INDICATOR;
		public static readonly string NetworkProfileChangesAlarmIndicatorColumn = "!c" + AlarmSystemConstants.NETWORK_PROFILE_CHANGES_ALARM_COLUMN_ID;
		/// <summary>
		/// Each system alarm identifier is "!s" followed by that alarm's column id from
		/// AlarmSystemConstants, so IsAlarmIndicatorColumn recognises all of them.
		/// </summary>
		public static readonly string WanAlarmIndicatorColumn = "!s" + AlarmSystemConstants.WAN_ALARM_COLUMN_ID;
		public static readonly string LanAlarmIndicatorColumn = "!s" + AlarmSystemConstants.LAN_ALARM_COLUMN_ID;
		public static readonly string LANPingAlarmIndicatorColumn = "!s" + AlarmSystemConstants.LAN_PING_ALARM_COLUMN_ID;
		public static readonly string CpuAlarmIndicatorColumn = "!s" + AlarmSystemConstants.CPU_ALARM_COLUMN_ID;
		public static readonly string MemoryAlarmIndicatorColumn = "!s" + AlarmSystemConstants.MEMORY_ALARM_COLUMN_ID;
		public static readonly string DiskAlarmIndicatorColumn = "!s" + AlarmSystemConstants.DISK_ALARM_COLUMN_ID;
		public static readonly string TemperatureAlarmIndicatorColumn = "!s" + AlarmSystemConstants.TEMPERATURE_ALARM_COLUMN_ID;
		public static readonly string RebootAlarmIndicatorColumn = "!s" + AlarmSystemConstants.SYSTEM_REBOOT_ALARM_COLUMN_ID;
		public static readonly string ApplicationChangeAlarmIndicatorColumn = "!s" + AlarmSystemConstants.APP_CHANGE_ALARM_COLUMN_ID;
		public static readonly string CitrixApplicationChangeAlarmIndicatorColumn = "!s" + AlarmSystemConstants.CITRIX_APP_CHANGE_ALARM_COLUMN_ID;
		public static readonly string ProfileChangeAlarmIndicatorColumn = "!s" + AlarmSystemConstants.PROFILE_CHANGE_ALARM_COLUMN_ID;
		public static readonly string RegistryChangeAlarmIndicatorColumn = "!s" + AlarmSystemConstants.REGISTRY_CHANGE_ALARM_COLUMN_ID;
		public static readonly string ApplicationCrashAlarmIndicatorColumn = "!s" + AlarmSystemConstants.APP_CRASH_ALARM_COLUMN_ID;
		public static readonly string ServiceAlarmIndicatorColumn = "!s" + AlarmSystemConstants.SERVICE_ALARM_COLUMN_ID;
		public static readonly string ProcessAlarmIndicatorColumn = "!s" + AlarmSystemConstants.PROCESS_ALARM_COLUMN_ID;
		public static readonly string LogAlarmIndicatorColumn = "!s" + AlarmSystemConstants.LOG_ALARM_COLUMN_ID;
		public static readonly string PortAlarmIndicatorColumn = "!s" + AlarmSystemConstants.PORT_ALARM_COLUMN_ID;
        public static readonly string ThreadAlarmIndicatorColumn = "!s" + AlarmSystemConstants.THREAD_ALARM_COLUMN_ID;
        public static readonly string HandleAlarmIndicatorColumn = "!s" + AlarmSystemConstants.HANDLE_ALARM_COLUMN_ID;
		public static readonly string IcaAlarmIndicatorColumn = "!s" + AlarmSystemConstants.ICA_ALARM_COLUMN_ID;
		public static readonly string UrlAlarmIndicatorColumn = "!s" + AlarmSystemConstants.URL_ALARM_COLUMN_ID;
		public static readonly string ServerAlarmIndicatorColumn = "!s" + AlarmSystemConstants.SERVER_ALARM_COLUMN_ID;
		public static readonly string SiteAlarmIndicatorColumn = "!s" + AlarmSystemConstants.SITE_ALARM_COLUMN_ID;
		public static readonly string InternetAlarmIndicatorColumn = "!s" + AlarmSystemConstants.INTERNET_ALARM_COLUMN_ID;

        /// <summary>
        /// Per-client attribute columns all carry the "$c" prefix followed by a ColumnConstants
        /// value.
        /// </summary>
        public static readonly string ClientIPColumn = "$c" + ColumnConstants.IP;
        public static readonly string GatewayIPColumn = "$c" + ColumnConstants.GATEWAY_IP; 
        public static readonly string ClientIdColumn = "$c" + ColumnConstants.ID;
        public static readonly string ClientAgentVersionColumn = "$c" + ColumnConstants.AGENT_VERSION;
        public static readonly string ClientOsColumn = "$c" + ColumnConstants.OS;
        public static readonly string ClientAgentTypeColumn = "$c" + ColumnConstants.AGENT_TYPE;
        public static readonly string ClientProtocolVersionColumn = "$c" + ColumnConstants.PROTOCOL_VERSION;
        public static readonly string ConfigurationGroupColumn = "$c" + ColumnConstants.CONFIGURATION_GROUP;

        public static readonly string GoldenServerColumn = "$c" + ColumnConstants.GOLDEN_SERVER;
		public static readonly string LastAlarmTimeColumn = "$c" + ColumnConstants.LAST_ALARM_TIME;

		public static readonly string BeginAlarmTimeColumn = "$c" + ColumnConstants.BEGIN_ALARM_TIME;
        public static readonly string EndAlarmTimeColumn = "$c" + ColumnConstants.END_ALARM_TIME;
        public static readonly string UpdateTimeColumn = "$c" + ColumnConstants.UPDATE_TIME;
        /// <summary>
        /// The two aggregated indicators are literal identifiers with no prefix constant;
        /// GetColumnDisplayName maps them to "Network" and "System".
        /// </summary>
        public static readonly string AggregatedNetAlarmIndicatorColumn = "@A";
		public static readonly string AggregatedSysAlarmIndicatorColumn = "@S";
        public static readonly string GatewayIDColumn = "$c" + ColumnConstants.GW_ID;
        public static readonly string RemoteControlColumn = "$c" + ColumnConstants.NET_MAP_REMOTE_CONTROL;
        public static readonly string GatewayPatchDateColumn = "$c" + ColumnConstants.GW_PATCH_DATE;
        public static readonly string LMIHostIDColumn = "$c" + ColumnConstants.LMI_HOST_ID;
        public static readonly string FmitRobotIDColumn = "$c" + ColumnConstants.FMIT_ROBOT_ID;
        public static readonly string UpdateStatusColumn = "$c" + ColumnConstants.UPDATE_STATUS;
        public static readonly string ExtensionListColumn = "$c" + ColumnConstants.EXT_LIST;
        public static readonly string TemplateCrcColumn = "$c" + ColumnConstants.TEMPLATE_CRC;
        public static readonly string KuidIDColumn = "$c" + ColumnConstants.KUID_ID;
        public static readonly string AlarmWavPathColumn = "$c" + ColumnConstants.ALARM_WAV_PATH;
        
        public static readonly string IsManualPatchingColumn = "$c" + ColumnConstants.IS_MANUAL_PATCHING;
        public static readonly string FMITRCColumn = "$c" + ColumnConstants.FMITRC;
        public static readonly string FMITRCPWDColumn = "$c" + ColumnConstants.FMITRCPWD;
        public static readonly string SiloColumn = "$c" + ColumnConstants.SILO;

        public static readonly string IsVirtualColumn = "$c" + ColumnConstants.IS_VIRTUAL;
        public static readonly string MasterIdColumn = "$c" + ColumnConstants.MASTER_ID;
        public static readonly string PingIpColumn = "$c" + ColumnConstants.PING_IP;
        public static readonly string SnmpIpColumn = "$c" + ColumnConstants.SNMP_IP;
        public static readonly string CommunityStringColumn = "$c" + ColumnConstants.COMMUNITY_STRING;
        /// <summary>
        /// The ICMP, SNMP and SNMP device alarm identifiers reuse the "!c" prefix with the
        /// performance threshold and device alarm constants.
        /// </summary>
        public static readonly string IcmpAlarmIndicatorColumn = "!c" + ColumnConstants.PERF_ICMP_THRESHOLD;
        public static readonly string SnmpAlarmIndicatorColumn = "!c" + ColumnConstants.PERF_SNMP_THRESHOLD;
        public static readonly string SnmpDeviceAlarmIndicatorColumn = "!c" + ColumnConstants.SNMPDEVICE_ALARM;

        public static readonly string[] DefaultColumns = new string[] { GatewayIDColumn, RemoteControlColumn, LMIHostIDColumn, FmitRobotIDColumn, ConfigurationGroupColumn, ExtensionListColumn, IsManualPatchingColumn, IsVirtualColumn, FMITRCColumn, FMITRCPWDColumn, SiloColumn };
		public static readonly string[] AdditionalColumns = new string[] { GatewayPatchDateColumn, GoldenServerColumn, LastAlarmTimeColumn,
																		   CustomerColumn, LocationColumn, ClientNameColumn,
																		   AgentIPColumn, GeoCodeColumn, ClientIdColumn, OSTypeColumn};

		/// <summary>
		/// The computers view list includes the literal "Virtual" entry, which has no prefix;
		/// GetColumnDisplayName shows it as "Agentless". This list and DefaultNetworkColumns both
		/// end with the two aggregated indicators.
		/// </summary>
		public static readonly string[] DefaultComputersColumns = new string[]{	CustomerColumn,LocationColumn,
																				BeginAlarmTimeColumn,EndAlarmTimeColumn,UpdateTimeColumn,
																				ClientNameColumn,ClientOsColumn, ClientAgentTypeColumn, ClientProtocolVersionColumn,	"Virtual",
																				AgentIPColumn, GeoCodeColumn, OSTypeColumn,
                                                                                AggregatedNetAlarmIndicatorColumn,AggregatedSysAlarmIndicatorColumn};

		/// <summary>
		/// The network list starts with the connectivity alarm indicator. It adds ping IP, SNMP IP
		/// and community string where the computers list has client name, OS and agent details.
		/// </summary>
		public static readonly string[] DefaultNetworkColumns = new string[]{NetworkAlarmIndicatorColumn,
																				CustomerColumn,LocationColumn,
																				BeginAlarmTimeColumn,EndAlarmTimeColumn,UpdateTimeColumn,
																				PingIpColumn,SnmpIpColumn,CommunityStringColumn,
                                                                                AggregatedNetAlarmIndicatorColumn,AggregatedSysAlarmIndicatorColumn};

		/// <summary>
		/// Combined states such as "RG" and "BY" are the concatenation of two single-letter codes.
		/// </summary>
		public static readonly string AlarmNone = "";
		public static readonly string AlarmGreen = "G";
		public static readonly string AlarmRedGreen = "RG";
		public static readonly string AlarmRed = "R";
		public static readonly string AlarmBlue = "B";
		public static readonly string AlarmYellow = "Y";
		public static readonly string AlarmBlueYellow = "BY";

		public static readonly string SystemTab = "sys";
		public static readonly string AlarmListTab = "alm";
		public static readonly string LogicalViewTab = "log";
		public static readonly string DiagramViewTab = "map";
		public static readonly string GridViewTab = "ext";

        /// <summary>
        /// Public, static and not readonly, so any caller can change the page size for every
        /// instance at once; 250 is only the starting value.
        /// </summary>
        public static int ALARMPAGESIZE = 250;
        #endregion

		#region Instance Variables
		/// <summary>
		/// Lock object guarding _repository in the Repository setter, in Connect and in the
		/// Connected getter. It is separate from lock(this), which serialises the repository calls.
		/// </summary>
		private readonly object _repositorySemaphore = new object();
		private RepositoryConnector _repository;
		/// <summary>
		/// Pool for asynchronous alarm reads. ReConnect creates it and DoCleanup disposes it, so it
		/// is null before the first connect and after a disconnect.
		/// </summary>
		private ThreadPool _alarmReaders;

		/// <summary>
		/// _timeInitialized becomes true once InitTimeOffset has computed the offset below, and
		/// false again when FlushCaches calls ResetTimeOffset.
		/// </summary>
		private bool _timeInitialized = false;
		private TimeSpan _departmentToServerTimeOffset = TimeUtil.TIMESPAN_NOT_SET;

		/// <summary>
		/// These caches start either null or as empty tables; FlushCaches resets each of them,
		/// directly or through its Flush helper methods.
		/// </summary>
		private Hashtable _sysParamCache = null;
		private Hashtable _depParamCache = null;
		private MetadataMapping[] _mappingCache = null;
		private Hashtable _gridCache = null;
		private bool _gridCacheUpdated = false;
		private System.Threading.Thread _gridThread = null;
		private DateTime _lastGridCacheUpdate = DbUtil.NOT_SET;
		private int _previousCallCount = -1;
		private Hashtable _alarmCache = new Hashtable();
		private Hashtable _diagCache = new Hashtable();
		private Hashtable _clientConfigurations = null;
		private Dictionary<string, OverrideClientConfiguration> _clientOverrideConfigurations = null;
		private Hashtable _profileCache = new Hashtable();
		private Hashtable _reportTypesCache = null;
		private MeldeTo.ProX.Common.Data.Extension.ColumnData[] _extColumnsCache = null;
        #endregion

        #region Accessors
		#region Authentication Accessors
		/// <summary>
		/// Returns the user id.
		/// </summary>
		public virtual string UserId
		{
			// Returns null rather than throwing when there is no live connection.
			get{
				if (Connected) return Repository.Stream.UserId;
				else return null;
			}
		}
		/// <summary>
		/// Returns the department id.
		/// </summary>
		public virtual string DepartmentId
		{
			get{
				if (Connected) return Repository.Stream.DepartmentId;
				else return null;
			}
		}
		/// <summary>
		/// Returns the user role.
		/// </summary>
		public virtual UserRole Role
		{
			// Returns Unknown when disconnected, so no role check in the user methods below can
			// pass for a disconnected connector.
			get{
				if (Connected) return Repository.Stream.Role;
				else return UserRole.Unknown;
			}
		}
		#endregion
        #endregion

		#region Construction
        /// <summary>
        /// Protected, so instances come only from derived classes, which must implement ShowError,
        /// BeginDataTransfer and EndDataTransfer.
        /// </summary>
        protected DbConnector()
        {
        }

        /// <summary>
        /// The finalizer runs DoCleanup only while finalization is registered; Dispose suppresses
        /// it and Connect registers it again.
        /// </summary>
        ~DbConnector()
        {
            DoCleanup();
        }

        /// <summary>
        /// Caches are flushed before the repository is released. The finally block nulls
        /// _repository even when its Dispose throws, so Connected reports false afterwards.
        /// </summary>
        private void DoCleanup()
        {
            FlushCaches();
            if (_repository != null)
            {
                try
                {
                    _repository.Dispose();
                }
                finally
                {
                    _repository = null;
                }
            }
            if (_alarmReaders != null)
            {
                _alarmReaders.Dispose();
                _alarmReaders = null;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Disconnect also goes through here. Suppressing finalization after cleanup keeps the
        /// finalizer from repeating the work.
        /// </summary>
        public virtual void Dispose()
        {
            DoCleanup();
            GC.SuppressFinalize(this);
        }

        #endregion

        #region Error Handling and other static stuff
        /// <summary>
        /// Only the "!i", "!s" and "!@" prefixes count. columnName must not be null, because
        /// StartsWith is called on it directly.
        /// </summary>
        public static bool IsAlarmIndicatorColumn(string columnName)
        {
			return columnName.StartsWith("!i") || columnName.StartsWith("!s") || columnName.StartsWith("!@");
        }

        /// <summary>
        /// Resolves a label in a fixed order. Null gives an empty string, and extension ids ("$@")
        /// and generated alarm ids ("!@") are split on '@'. A few named identifiers get fixed
        /// labels, other alarm indicators go through the lookup chain, and anything else is
        /// returned unchanged.
        /// </summary>
        public static string GetColumnDisplayName(string columnID)
        {
            if (columnID == null) return "";
            // Requiring a length above 2 keeps a bare "$@" out of this branch, so it falls through
            // and is returned as it is.
            if (columnID.Length > 2 && columnID.StartsWith("$@"))
            {
                // extension column, ids always follow a fixed pattern starting with $@
                // so we extract the name from the id
                string colDisplayName = columnID;
                // Example: "$@a@b@c@Disk" splits into "$", "a", "b", "c", "Disk", which is five
                // tokens, so "Disk" is shown. Any other token count returns the whole id.
                string[] tokens = columnID.Split('@');
                if (tokens.Length == 5)
                {
                    colDisplayName = tokens[4];
                }
                return colDisplayName;
            }
            if (columnID.Length > 2 && columnID.StartsWith("!@"))
            {
                // With four tokens the third is the label, so "!@x@Queue@y" gives "Queue". With
                // five tokens the last is used, as for extension ids, and any other count returns
                // the id unchanged.
                string[] tokens = columnID.Split('@');
                if (tokens.Length == 4)
                {
                    string displayName = tokens[2];
                    return displayName;
                }
                else if (tokens.Length == 5)
                {
                    return tokens[4];
                }
                return columnID;
            }
            // The fixed-label checks run before IsAlarmIndicatorColumn. That way
            // ActiveAlarmIndicatorColumn, whose "!s" prefix would match it, is labelled here
            // instead of in the chain.
            if(columnID.Equals(ClientIdColumn))
            {
                return "ID";
            }
            if (columnID.Equals(ActiveAlarmIndicatorColumn))
            {
                return "Active Alarm";
            }

			if (columnID.Equals(AggregatedNetAlarmIndicatorColumn))
			{
				return "Network";
			}
			if (columnID.Equals(AggregatedSysAlarmIndicatorColumn))
			{
				return "System";
			}
            // The identifiers are compared in sequence and the first equal one wins. An alarm id
            // with no entry falls back to its text after the two-character prefix, so "!sFoo"
            // shows as "Foo".
            if (IsAlarmIndicatorColumn(columnID))
            {
				string col= null;
				if(columnID.Equals(WanAlarmIndicatorColumn))
					col = "TCP Latency";
				else if(columnID.Equals(LanAlarmIndicatorColumn))
					col = "LAN Latency";
				else if(columnID.Equals(CpuAlarmIndicatorColumn))
					col = "CPU Usage";
				else if(columnID.Equals(DiskAlarmIndicatorColumn))
					col = "Disk Usage";
				else if(columnID.Equals(MemoryAlarmIndicatorColumn))
					col = "Memory Usage";
                else if(columnID.Equals(HandleAlarmIndicatorColumn))
                    col = "Handle Usage";
                else if(columnID.Equals(ThreadAlarmIndicatorColumn))
                    col = "Thread Usage";
                else if (columnID.Equals(UrlAlarmIndicatorColumn))
                    col = "URL Performance";
                else if (columnID.Equals(IcaAlarmIndicatorColumn))
                    col = "ICA Performance";
                else if (columnID.Equals(ServerAlarmIndicatorColumn))
                    col = "Server Down";
                else if (columnID.Equals(SiteAlarmIndicatorColumn))
                    col = "Site Down";
                else if (columnID.Equals(CitrixApplicationChangeAlarmIndicatorColumn))
                    col = "Published App. Change";
                else if (columnID.Equals(IcmpAlarmIndicatorColumn))
                    col = "ICMP Ping";
                else if (columnID.Equals(NetworkProfileChangesAlarmIndicatorColumn))
                    col = "Net Device Profile Change";
                else if (columnID.Equals(SnmpDeviceAlarmIndicatorColumn))
                    col = "Connected Device Change";
                else if (columnID.Equals(SnmpAlarmIndicatorColumn))
                    col = "Bandwidth Usage";
                else if (columnID.Equals(InternetAlarmIndicatorColumn))
                    col = "Internet Down";
                else if (columnID.Equals(LANPingAlarmIndicatorColumn))
                    col = "C2S Latency";
                else if (columnID.Equals(NetworkAlarmIndicatorColumn))
                    col = "Connectivity";
                else if (columnID.Equals(ApplicationChangeAlarmIndicatorColumn))
                    col = "Application Install";
                else if (columnID.Equals(RebootAlarmIndicatorColumn))
                    col = "System Rebooted";
                else if(columnID.Equals(ProcessAlarmIndicatorColumn))
					col = "Process Down";
				else if (columnID.Equals(ProfileChangeAlarmIndicatorColumn))
					col = "System Profile Change";
				else if (columnID.Equals(ServiceAlarmIndicatorColumn))
					col = "Service Down";
				else if (columnID.Equals(RegistryChangeAlarmIndicatorColumn))
					col = "Registry Change";
				else if (columnID.Equals(PortAlarmIndicatorColumn))
					col = "Port Error";
				else if (columnID.Equals(LogAlarmIndicatorColumn))
					col = "Event Log";
				else if (columnID.Equals(MemoryAlarmIndicatorColumn))
					col = "Memory";
				else if (columnID.Equals(ApplicationCrashAlarmIndicatorColumn))
					col = "Application Crash";
				else
					col = columnID.Substring(2);

				return col;
            }
			// Matches the literal entry in DefaultComputersColumns.
			if(columnID.Equals("Virtual"))
			{
				return "Agentless";
			}
            return columnID;
        }
        #endregion

		#region Private Constants / Methods/ Variables

        /// <summary>
        /// Two seconds by default; derived classes can change it through GridRefreshRate.
        /// </summary>
        private TimeSpan _gridRefreshRate = new TimeSpan(TimeSpan.TicksPerSecond * 2);

        protected TimeSpan GridRefreshRate
        {
            get { return _gridRefreshRate; }
            set { _gridRefreshRate = value; }
        }
        /// <summary>
        /// Only clears the flag; the offset itself is recomputed on the next InitTimeOffset call.
        /// </summary>
        private void ResetTimeOffset()
		{
			_timeInitialized = false;
		}
        #endregion

		#region Lock handling
	
		/// <summary>
		/// Tests if the DbConnector.Refresh() method is locked
		/// by another thread. If it is this method returns the
		/// lock. Use it for deadlock detection,
		/// but remember: It is theoretically possible that the
		/// DbConnector is locked between this method and the subsequent
		/// call to Refresh()...
		/// </summary>
		/// <returns></returns>
		public bool IsLocked()
		{
			// Waits at most 1 ms for the monitor used by every lock(this) in this class. Monitor
			// is reentrant, so a thread that already holds the lock gets false here. When the
			// probe does acquire the lock it releases it at once, so it leaves no hold behind.
			if (System.Threading.Monitor.TryEnter(this, 1)!=false)
			{
				System.Threading.Monitor.Exit(this);
				return false;
			}
			else return true;
		}			
		#endregion 

		#region Connection/Exception Handling
		/// <summary>
		/// Derived classes decide how errors reach the user. The overloads below pass a null
		/// exception, or use the exception's message as the text.
		/// </summary>
		public abstract void ShowError(string msg, Exception e);
		public void ShowError(string msg) { ShowError(msg, null); }
		public void ShowError(Exception e) { ShowError(e.Message, e); }
		/// <summary>
		/// These are called in pairs around each repository call in this class. BeginDataTransfer
		/// sits inside the try, so EndDataTransfer runs even if BeginDataTransfer itself throws.
		/// </summary>
		public abstract void BeginDataTransfer();
		public abstract void EndDataTransfer();

		public DataSet ExecuteCommand(Query query)
		{
			// ShowLocker is called before the lock is taken. The repository call then happens
			// under lock(this), so calls made through the locked methods of this class never
			// overlap.
			ShowLocker();

			lock (this)
			{
				try
				{
					BeginDataTransfer();
					// Repository exceptions are not caught here; they reach the caller after
					// EndDataTransfer has run.
					return Repository.ExecuteCommand(query);
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		public DataSet ExecuteQuery(Query query)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					// Same pattern as ExecuteCommand, but the query goes through
					// Repository.ExecuteQuery, and the DataSet is returned as the repository
					// produced it.
					return Repository.ExecuteQuery(query);
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}
		
		/// <summary>
		/// Flushes all the caches (client configurations, metadata mappings, client id cache, grid 
		/// column cache and grid data)
		/// </summary>
		public void FlushCaches()
		{
			// Runs under lock(this), so no locked query can see a half-cleared state. The lock is
			// reentrant, which lets Connect and ReConnect call this while they already hold it.
			ShowLocker();
			lock (this)
			{
				this._mappingCache = null;
				FlushGridCache();
				_alarmCache.Clear();
				_diagCache.Clear();
				_profileCache.Clear();
				_reportTypesCache = null;
				FlushClientConfigurationCache();
				FlushExtensionColumnCache();

                // Resetting the time offset here makes InitTimeOffset recompute the
                // department-to-server offset on its next use.
                ResetTimeOffset();
                FlushSystemParameterCache();
                FlushDepartmentParameterCache();
            }
		}

		/// <summary>
		/// Reads are not synchronised, while writes take _repositorySemaphore. Assigning here
		/// replaces the connector without disposing the old one and without flushing caches.
		/// </summary>
		public RepositoryConnector Repository
		{
            get { return _repository; }
			set
			{
                object semaphore;
                System.Threading.Monitor.Enter(semaphore = _repositorySemaphore);
                try
                {
                    _repository = value;
                }
                finally
                {
                    System.Threading.Monitor.Exit(semaphore);
                }
			}
		}

		public virtual bool Connected
		{
			get
            {
                // Any exception while checking, including one from the connector's own Connected
                // property, is treated as not connected.
                try
                {
                    object semaphore;
                    System.Threading.Monitor.Enter(semaphore = _repositorySemaphore);
                    try
                    {
                        return _repository != null && _repository.Connected;
                    }
                    finally
                    {
                        System.Threading.Monitor.Exit(semaphore);
                    }
                }
                catch (Exception)
                {
                    return false;
                }
			}
		}
        /// <summary>
        /// Connects to a repository and automatically establishes a user session.
        /// </summary>
        /// <param name="repository">The repository connector.</param>
        protected virtual void Connect(RepositoryConnector repository)
		{
			// Takes lock(this) and then _repositorySemaphore, in that order. A null repository
			// throws ArgumentException before anything is disconnected, and the finally block
			// still releases the semaphore.
			ShowLocker();
			lock (this)
			{
				object semaphore;
                System.Threading.Monitor.Enter(semaphore = _repositorySemaphore);
                try
                {
                    if (repository == null) throw new ArgumentException("Unable to connect if RepositoryConnector is null", "repository");
                    // Disconnect runs Dispose, which flushes caches, disposes any previous
                    // repository and the alarm pool, and suppresses finalization. That is why
                    // finalization is registered again below once the new repository is in place.
                    Disconnect();
                    _repository = repository;
                    // ReConnect flushes the caches again and starts a fresh alarm reader pool for
                    // the new connection.
                    ReConnect();
                    GC.ReRegisterForFinalize(this); // finalize connection on garbage collection
                }
                finally
                {
                    System.Threading.Monitor.Exit(semaphore);
                }
			}
		}
		protected virtual void ReConnect()
		{
			ShowLocker();
			lock (this)
			{
				FlushCaches();
				// When reached through Connect, this runs after Disconnect has disposed and nulled
				// the previous pool.
				_alarmReaders = new ThreadPool("DbConnector asynch alarm read", 3, -1, -1, null);
			}
		}

		public virtual void Disconnect()
		{
            // Disconnecting is full disposal: caches are flushed, the repository and alarm pool
            // are released, and finalization is suppressed. Connect can be called again
            // afterwards.
            Dispose();
		}

		/// <summary>
		/// Switches the current User Role. On the server side this authenticates the user
		/// using the username (userid and department) from the current ServerConnection and the
		/// password given here. If the authentication succeeds the new user role is set.
		/// </summary>
		/// <param name="newRole">The new user role.</param>
		/// <param name="password">The password to use for the user.</param>
		public bool SwitchUserRole(UserRole newRole, string password)
		{
			// Any exception from the stream is reported through ShowError and returned as false
			// instead of propagating.
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					Repository.Stream.SwitchUserRole(newRole, password);
					return true;
				}
				catch (Exception e)
				{
					ShowError("Unable to change user role, maybe you don't have required access rights.",e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Switches user to a new username. On the server side this switches the user
		/// using the given parameters
		/// </summary>
		/// <param name="newUser">The new user.</param>
		/// <param name="newDepartment">The department of the new user.</param>
		public bool SwitchUser(string newUser, string newDepartment)
		{
			// Same pattern as SwitchUserRole: any exception becomes a ShowError message and a
			// false result.
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					Repository.Stream.SwitchUser(newUser, newDepartment);
					return true;
				}
				catch (Exception e)
				{
					ShowError("Unable to change user, maybe you don't have required access rights.",e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}
		#endregion

        #region Time methods

        /// <summary>
        /// Adds the stream's ServerTimeLag, so a lag of +30 s turns local 12:00:00 into server
        /// 12:00:30. The NOT_SET sentinel passes through unchanged instead of being shifted.
        /// </summary>
        public DateTime LocalToServerTime(DateTime clientTime)
        {
            if (clientTime.Equals(DbUtil.NOT_SET)) return DbUtil.NOT_SET;
            else return clientTime.Add(Repository.Stream.ServerTimeLag);
        }

        /// <summary>
        /// Inverse of LocalToServerTime: it subtracts the same lag and keeps NOT_SET as it is.
        /// </summary>
        public DateTime ServerToLocalTime(DateTime serverTime)
        {
            if (serverTime.Equals(DbUtil.NOT_SET)) return DbUtil.NOT_SET;
            else return serverTime.Subtract(Repository.Stream.ServerTimeLag);
        }

        /// <summary>
        /// The offset between department time and server time
        /// </summary>
        public TimeSpan DepartmentToServerTimeOffset
        {
            // Computes the offset lazily on the first read after a flush.
            get { InitTimeOffset(); return _departmentToServerTimeOffset; }
        }

        /// <summary>
        /// The offset between local time and server time
        /// </summary>
        public TimeSpan LocalToServerTimeOffset
        {
            // Read straight from the stream on every call, unlike the cached department offset.
            get { return Repository.Stream.ServerTimeLag; }
        }

		/// <summary>
		/// Returns true if the department UTC offset is set in the DB.
		/// </summary>
		public bool IsDepartmentUtcOffsetSet
		{
			get
			{
				Hashtable settings = GetDepartmentParameters();
				// A department counts as having an offset only when the UtcOffset entry is
				// present; the value is not parsed here.
				string settingValue = (string)settings[GetParameter.UtcOffset];
				return settingValue != null;
			}
		}

		/// <summary>
		/// Stored values are tick counts held as strings. Without one, the server offset is used,
		/// which makes the department-to-server offset zero. A non-numeric stored value makes
		/// long.Parse throw.
		/// </summary>
		public TimeSpan GetDepartmentUtcOffset()
		{
			Hashtable settings = GetDepartmentParameters();
			string setting = (string)settings[GetParameter.UtcOffset];
			if (setting == null)
			{
				return GetServerUtcOffset();
			}
			else
			{
				return new TimeSpan(long.Parse(setting));
			}
		}

		public void SetDepartmentUtcOffset(TimeSpan offset)
		{
			Hashtable settings = new Hashtable();
			// Stored as a tick string, so two hours becomes "72000000000". InitTimeOffset picks up
			// the new value only after FlushCaches has reset the cached offset.
			settings[GetParameter.UtcOffset] = offset.Ticks.ToString();
			SaveDepartmentParameters(settings);
		}
		
		/// <summary>
		/// A missing description yields an empty string rather than null.
		/// </summary>
		public string GetDepartmentTimeZoneDescription()
		{
			Hashtable settings = GetDepartmentParameters();
			string setting = (string)settings[GetParameter.TimeZoneDescription];
			if (setting == null)
			{
				return string.Empty;
			}
			else
			{
				return setting;
			}
		}

		public void SetDepartmentTimeZoneDescription(string dsc)
		{
            Hashtable settings = new Hashtable();
			settings[GetParameter.TimeZoneDescription] = dsc;
            SaveDepartmentParameters(settings);
		}

        public bool IsServerUtcOffsetSet
        {
            get
            {
                Hashtable settings = GetSystemParameters();
                string settingValue = (string)settings[GetSystemParameter.UtcOffset];
                return settingValue != null;
            }
        }

		/// <summary>
		/// Falls back to the UTC offset of the machine running this code at the current moment.
		/// When nothing is stored, the result can therefore change with daylight saving time.
		/// </summary>
		public TimeSpan GetServerUtcOffset()
		{
			Hashtable settings = GetSystemParameters();
			string setting = (string)settings[GetSystemParameter.UtcOffset];
			if (setting == null)
			{
				return TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
			}
			else
			{
				return new TimeSpan(long.Parse(setting));
			}
		}

		public void SetServerUtcOffset(TimeSpan offset)
		{
			Hashtable settings = new Hashtable();
			// Uses the same tick-string encoding as the department offset, saved among the system
			// parameters.
			settings[GetSystemParameter.UtcOffset] = offset.Ticks.ToString();
			SaveSystemParameters(settings);
		}

		public string GetServerTimeZoneDescription()
		{
			Hashtable settings = GetSystemParameters();
			string setting = (string)settings[GetSystemParameter.TimeZoneDescription];
			if (setting == null)
			{
				return string.Empty;
			}
			else
			{
				return setting;
			}
		}

		public void SetServerTimeZoneDescription(string dsc)
		{
			Hashtable settings = new Hashtable();
			settings[GetSystemParameter.TimeZoneDescription] = dsc;
			SaveSystemParameters(settings);
		}

		/// <summary>
		/// Adds the cached offset. With the server at UTC+1 and the department at UTC-5, the offset
		/// is 1 - (-5) = 6 hours, so department 10:00 becomes server 16:00.
		/// </summary>
		public DateTime DepartmentToServerTime(DateTime departmentTime)
		{
			if (departmentTime.Equals(DbUtil.NOT_SET)) return DbUtil.NOT_SET;
			else
			{
				InitTimeOffset();
				return departmentTime.Add( _departmentToServerTimeOffset);
			}
		}

		/// <summary>
		/// Subtracts the same offset, so in that example server 16:00 maps back to department
		/// 10:00.
		/// </summary>
		public DateTime ServerToDepartmentTime(DateTime serverTime)
		{
			if (serverTime.Equals(DbUtil.NOT_SET)) return DbUtil.NOT_SET;
			else
			{
				InitTimeOffset();
				return serverTime.Subtract(_departmentToServerTimeOffset);
			}
		}

		/// <summary>
		/// Routes through server time: the local time plus the stream lag gives server time, and
		/// subtracting the department offset gives department time.
		/// </summary>
		public DateTime LocalToDepartmentTime(DateTime localTime)
		{
			if (localTime.Equals(DbUtil.NOT_SET)) return DbUtil.NOT_SET;
			else
                return ServerToDepartmentTime(LocalToServerTime(localTime));
		}

		/// <summary>
		/// The reverse route: department to server, then server to local.
		/// </summary>
		public DateTime DepartmentToLocalTime(DateTime departmentTime)
		{
			if (departmentTime.Equals(DbUtil.NOT_SET)) return DbUtil.NOT_SET;
			else
				return ServerToLocalTime(DepartmentToServerTime(departmentTime));
		}

		/// <summary>
		/// Both start from the local clock shifted by the stream lag, and DepartmentNow is further
		/// shifted by the department offset. Both need a repository to be set.
		/// </summary>
		public DateTime DepartmentNow { get { return LocalToDepartmentTime(DateTime.Now); } }
		public DateTime ServerNow { get { return LocalToServerTime(DateTime.Now); } }

		/// <summary>
		/// Computed once per flush as the server UTC offset minus the department UTC offset. A
		/// missing department value falls back to the server offset, giving zero.
		/// </summary>
		private void InitTimeOffset()
		{
			if (!_timeInitialized)
			{
				TimeSpan serverUtcOffset = GetServerUtcOffset();
				TimeSpan departmentUtcOffset = GetDepartmentUtcOffset();

				_departmentToServerTimeOffset = serverUtcOffset.Subtract(departmentUtcOffset);

				_timeInitialized = true;
			}
		}
		#endregion
    
        #region User methods

        /// <summary>
        /// Adds a new user to the system.
        /// </summary>
        /// <param name="user">New user.</param>
        /// <returns>True, if the operation succeeded.</returns>
        public bool AddUser(UserData user)
        {
            // SuperUsers may add anyone, and department managers only users of their own
            // department, compared case-sensitively. Other roles get an access error and false,
            // and any exception is reported as "Unable to add user."
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    if (Role.Equals(UserRole.SuperUser) ||
                        (Role.Equals(UserRole.DepartmentManager) && DepartmentId.Equals(user.Department)))
                    {
                        AddUser query = new AddUser();
                        query.UserData = user;
                        // Sent through Repository.ExecuteQuery directly, not the public
                        // ExecuteQuery. The lock already held is therefore not entered again, and
                        // no second Begin/EndDataTransfer pair is made.
                        Repository.ExecuteQuery(query);
                        return true;
                    }
                    else
                    {
                        ShowError("You do not have the necessary access rights to perform this operation.");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    ShowError("Unable to add user.", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Update an existing user.
        /// </summary>
        /// <param name="user">Updated user.</param>
        /// <returns>True, if the operation succeeded.</returns>
        public bool UpdateUser(UserData user)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    // Unlike AddUser and RemoveUser, this department match ignores case. With no
                    // connection DepartmentId is null and this line throws, which the catch turns
                    // into the update error.
                    bool checkDepartment = DepartmentId.Equals(user.Department, StringComparison.OrdinalIgnoreCase);
                    // Regular users and customers may update only their own record in their own
                    // department; user ids compare case-sensitively.
                    if (Role.Equals(UserRole.SuperUser) ||
                        (Role.Equals(UserRole.DepartmentManager) && checkDepartment) ||
                        ((Role.Equals(UserRole.RegularUser) || Role.Equals(UserRole.Customer))
                          &&
                            UserId.Equals(user.UserId)
                          && checkDepartment)
                        )
                    {
                        UpdateUser query = new UpdateUser();
                        query.UserData = user;
                        Repository.ExecuteQuery(query);
                        return true;
                    }
                    else
                    {
                        ShowError("You do not have the necessary access rights to perform this operation.");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    ShowError("Unable to update user.", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Changes the password for the current user.
        /// </summary>
        /// <param name="newPassword">New password.</param>
        /// <returns>True, if the operation succeeded.</returns>
        public bool ChangePassword(string newPassword)
        {
            // Reloads the current user's full record, changes only the password and writes the
            // whole record back, with no role check. If the lookup returns no user, indexing the
            // empty array throws and the method returns false.
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    GetUser q = new GetUser();
                    q.UserId = UserId;
                    q.DepartmentId = DepartmentId;
                    UserData user = UserData.GetUserData(Repository.ExecuteQuery(q))[0];
                    user.Password = newPassword;
                    UpdateUser update = new UpdateUser();
                    update.UserData = user;
                    Repository.ExecuteQuery(update);

                    return true;
                }
                catch (Exception e)
                {
                    ShowError("Unable to change password.", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Removes a user from the system.
        /// </summary>
        /// <param name="username">Userid of user to remove.</param>
        /// <param name="department">Department of the user to remove.</param>
        /// <returns>True, if the operation succeeded.</returns>
        public bool RemoveUser(string username, string department)
        {
            // Looks the user up first. When the "user" table has no rows, the method returns true
            // without a role check, so removing a missing user counts as success. Only after that
            // may SuperUsers, or managers of that department, delete the user.
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    GetUser check = new GetUser();
                    check.UserId = username;
                    check.DepartmentId = department;
                    DataSet result = Repository.ExecuteQuery(check);
                    if (result.Tables["user"].Rows.Count == 0)
                        return true;

                    UserRole role = MeldeTo.ProX.Common.Communication.Authenticator.ParseUserRole(result.Tables["user"].Rows[0]["roleid"]);
                    if (Role.Equals(UserRole.SuperUser) ||
                        (Role.Equals(UserRole.DepartmentManager) && DepartmentId.Equals(department)))
                    {
                        RemoveUser query = new RemoveUser();
                        query.UserId = username;
                        query.DepartmentId = department;
                        Repository.ExecuteQuery(query);
                        return true;
                    }
                    else
                    {
                        ShowError("You do not have the necessary access rights to perform this operation.");
                        return false;
                    }
                }
                catch (Exception e)
                {
                    ShowError("Unable to remove user.", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }
        /// <summary>
        /// Reads all departments from the system.
        /// </summary>
        /// <returns>Department list.</returns>
        public string[] GetDepartments()
        {
            
            // Only SuperUsers receive the list. It is read from the first result table, one entry
            // per row in row order, with each row's "departmentid" passed through DbUtil.Parse.
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    if (Role.Equals(UserRole.SuperUser))
                    {
                        DataSet res = _repository.ExecuteQuery(new Department.GetDepartment());
                        string[] result = new string[res.Tables[0].Rows.Count];
                        for (int i = 0; i < result.Length; i++)
                        {
                            result[i] = DbUtil.Parse(res.Tables[0].Rows[i]["departmentid"]);
                        }
                        return result;
                    }
                    else
                    {
                        ShowError("You do not have the necessary access rights to perform this operation.");
                        return new string[0];
                    }
                }
                catch (Exception e)
                {
                    ShowError("Unable to read departments.", e);
                    return new string[0];
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        
        }
        
		/// <summary>
		/// Loads the current user through GetUser, replaces the FMIT id and password, and saves
		/// through UpdateUser. The result of UpdateUser is discarded, so its failures appear only
		/// as ShowError messages.
		/// </summary>
		public void SaveFMITCredentials(string fmitUserId, string fmitPwd)
		{
            UserData user = GetUser();
			user.FmitUserId=fmitUserId;
			user.FmitPassword=fmitPwd;
            UpdateUser(user);
		}
        /// <summary>
        /// Reads all users from the system.
        /// </summary>
        /// <returns>User list.</returns>
        public UserData[] GetAllUsers()
        {
            // Only SuperUsers get every user across departments. Others get an access error and an
            // empty array, never null.
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    if (Role.Equals(UserRole.SuperUser))
                    {
                        return UserData.GetUserData(Repository.ExecuteQuery(new GetUser()));
                    }
                    else
                    {
                        ShowError("You do not have the necessary access rights to perform this operation.");
                        return new UserData[0];
                    }
                }
                catch (Exception e)
                {
                    ShowError("Unable to read users.", e);
                    return new UserData[0];
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Reads all users from the system for the current department.
        /// </summary>
        /// <returns>User list.</returns>
        public UserData[] GetUsers()
        {
            // Delegates with role checks turned on; the unchecked form is private to this class.
            return GetUsers(this.DepartmentId, true);
        }

        /// <summary>
        /// Reads all users from the system for the specified department.
        /// </summary>
        /// <param name="departmentId">Department id.</param>
        /// <returns>User list.</returns>
        public UserData[] GetUsers(string departmentId)
        {
            return GetUsers(departmentId, true);
        }

        /// <summary>
        /// Reads users from the system.
        /// </summary>
        /// <param name="departmentId">Department id.</param>
        /// <param name="checkRoles">Whether the user roles are checked.</param>
        /// <returns>User list.</returns>
        private UserData[] GetUsers(string departmentId, bool checkRoles)
        {
            // With checkRoles false the role test is skipped entirely. Otherwise SuperUsers may
            // read any department and department managers only their own, and both errors and
            // refusals give an empty array.
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    if (!checkRoles || Role.Equals(UserRole.SuperUser) ||
                        (Role.Equals(UserRole.DepartmentManager) && DepartmentId.Equals(departmentId)))
                    {
                        GetUser query = new GetUser();
                        query.DepartmentId = departmentId;
                        return UserData.GetUserData(Repository.ExecuteQuery(query));
                    }
                    else
                    {
                        ShowError("You do not have the necessary access rights to perform this operation.");
                        return new UserData[0];
                    }
                }
                catch (Exception e)
                {
                    ShowError("Unable to read users.", e);
                    return new UserData[0];
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }
        #endregion
	}
}
