namespace MeldeTo.ProX.Common.Data
{
	using System;
	using System.Data;
	using System.Text;
	using System.Collections;
	using MeldeTo.Util;

	/// <summary>
	/// Holds the status of the client.
	/// </summary>
	[Serializable]
	public sealed class ClientStatusData
	{
		private string _clientId;				// Client ID
		private string _departmentId;			// Department ID
		private DateTime _updTime;				// Machine last updated time
		private DateTime _lstAlrTime;			// Alarm Creation time
		private DateTime _alarmBegin;			// Time that the alarms started.
		private DateTime _alarmEnd;				// Time that the alarms ended.

		// alarm status
		private AlarmStatus _reboot;
		private AlarmStatus _disk;
		private AlarmStatus _mem;
		private AlarmStatus _temperature;
		private AlarmStatus _network;
		private AlarmStatus _server;
		private AlarmStatus _site;
		private AlarmStatus _internet;
		private AlarmStatus _networkProfile;
		private AlarmStatus _cpu;
		private AlarmStatus _thread;
		private AlarmStatus _handle;
		private AlarmStatus _icmp;
		private AlarmStatus _ica;
		private AlarmStatus _url;
		private AlarmStatus _snmp;
		private AlarmStatus _snmpDevice;
		private AlarmStatus _wan;
		private AlarmStatus _lan;
		private AlarmStatus _LANPing;
		private AlarmStatus _app;
		private AlarmStatus _citrixApp;
		private AlarmStatus _profile;
		private AlarmStatus _registry;
		private AlarmStatus _crash;
		private AlarmStatus _monitoredService;
		private AlarmStatus _monitoredProcess;
		private AlarmStatus _log;
		private AlarmStatus _port;

		/// <summary>
		/// The initial capacity only sizes the table up front. Hashtable still grows past 101
		/// entries, so this is not a limit on the number of extended subsystems.
		/// </summary>
		private Hashtable _custom = new Hashtable(101);  // Hash table sized so that extended subsystem shouldn't have collisions

		private bool _extendedFormat;		// true if this status object considers extended subsystems.

		/// <summary>Client ID</summary>
		public string ClientId { get { return _clientId; } }

		/// <summary>Department ID</summary>
		public string DepartmentId { get { return _departmentId; } }

		/// <summary>Machine last updated time</summary>
		public DateTime UpdateTime { get { return _updTime; } }

		/// <summary>Alarm Creation time</summary>
		public DateTime LastAlarmTime { get { return _lstAlrTime; } set { _lstAlrTime = value; } }

		/// <summary>Time that the alarms started</summary>
		public DateTime AlarmBegin { get { return _alarmBegin; } set { _alarmBegin = value; } }

		/// <summary>Time that the alarms ended</summary>
		public DateTime AlarmEnd { get { return _alarmEnd; } set { _alarmEnd = value; } }

		// alarms
		/// <summary>Alarm status for reboot subsystem</summary>
		public AlarmStatus RebootAlarm { get { return _reboot; } set { _reboot = value; } }
		/// <summary>Alarm status for disk subsystem</summary>
		public AlarmStatus DiskAlarm { get { return _disk; } set { _disk = value; } }
		/// <summary>Alarm status for memory subsystem</summary>
		public AlarmStatus MemoryAlarm { get { return _mem; } set { _mem = value; } }
		/// <summary>Alarm status for temperature subsystem</summary>
		public AlarmStatus TemperatureAlarm { get { return _temperature; } set { _temperature = value; } }
		/// <summary>Alarm status for network subsystem</summary>
		public AlarmStatus NetworkAlarm { get { return _network; } set { _network = value; } }
		/// <summary>Alarm status for server subsystem</summary>
		public AlarmStatus ServerAlarm { get { return _server; } set { _server = value; } }
		/// <summary>Alarm status for site subsystem</summary>
		public AlarmStatus SiteAlarm { get { return _site; } set { _site = value; } }
		/// <summary>Alarm status for internet subsystem</summary>
		public AlarmStatus InternetAlarm { get { return _internet; } set { _internet = value; } }
		/// <summary>Alarm status for network profile subsystem</summary>
		public AlarmStatus NetworkProfileChangeAlarm { get { return _networkProfile; } set { _networkProfile = value; } }
		/// <summary>Alarm status for cpu subsystem</summary>
		public AlarmStatus CpuAlarm { get { return _cpu; } set { _cpu = value; } }
		/// <summary>Alarm status for thread subsystem</summary>
		public AlarmStatus ThreadAlarm { get { return _thread; } set { _thread = value; } }
		/// <summary>Alarm status for handle subsystem</summary>
		public AlarmStatus HandleAlarm { get { return _handle; } set { _handle = value; } }
		/// <summary>Alarm status for  ICMP subsystem</summary>
		public AlarmStatus IcmpAlarm { get { return _icmp; } set { _icmp = value; } }
		/// <summary>Alarm status for ICA subsystem</summary>
		public AlarmStatus IcaAlarm { get { return _ica; } set { _ica = value; } }
		/// <summary>Alarm status for url subsystem</summary>
		public AlarmStatus UrlAlarm { get { return _url; } set { _url = value; } }
		/// <summary>Alarm status for snmp subsystem</summary>
		public AlarmStatus SnmpAlarm { get { return _snmp; } set { _snmp = value; } }
		/// <summary>Alarm status for snmp device subsystem</summary>
		public AlarmStatus SnmpDeviceAlarm { get { return _snmpDevice; } set { _snmpDevice = value; } }
		/// <summary>Alarm status for wan subsystem</summary>
		public AlarmStatus WANAlarm { get { return _wan; } set { _wan = value; } }
		/// <summary>Alarm status for lan subsystem</summary>
		public AlarmStatus LANAlarm { get { return _lan; } set { _lan = value; } }
		/// <summary>Alarm status for lan ping subsystem</summary>
		public AlarmStatus LANPingAlarm { get { return _LANPing; } set { _LANPing = value; } }
		/// <summary>Alarm status for app subsystem</summary>
		public AlarmStatus ApplicationChangeAlarm { get { return _app; } set { _app = value; } }
		/// <summary>Alarm status for citrix app subsystem</summary>
		public AlarmStatus CitrixApplicationChangeAlarm { get { return _citrixApp; } set { _citrixApp = value; } }
		/// <summary>Alarm status for profile subsystem</summary>
		public AlarmStatus ProfileChangeAlarm { get { return _profile; } set { _profile = value; } }
		/// <summary>Alarm status for registry subsystem</summary>
		public AlarmStatus RegistryChangeAlarm { get { return _registry; } set { _registry = value; } }
		/// <summary>Alarm status for crash subsystem</summary>
		public AlarmStatus ApplicationCrashAlarm { get { return _crash; } set { _crash = value; } }
		/// <summary>Alarm status for monitored service subsystem</summary>
		public AlarmStatus MonitoredServiceAlarm { get { return _monitoredService; } set { _monitoredService = value; } }
		/// <summary>Alarm status for monitored process subsystem</summary>
		public AlarmStatus MonitoredProcessAlarm { get { return _monitoredProcess; } set { _monitoredProcess = value; } }
		/// <summary>Alarm status for log subsystem</summary>
		public AlarmStatus LogAlarm { get { return _log; } set { _log = value; } }
		/// <summary>Alarm status for port subsystem</summary>
		public AlarmStatus PortAlarm { get { return _port; } set { _port = value; } }

		/// <summary>
		/// Returns true if this status object is considering extended subsystems.
		/// Extended subsystems are subsytems that will probably be added in future
		/// releases.  For backwards compatibility with older servers, the clients
		/// will not send any data regarding those subsystems unless the server
		/// requests it.  When that happens this flag becomes true.
		/// </summary>
		public bool ExtendedFormat { get { return _extendedFormat; } }

		/// <summary>
		/// Checks to see whether the specified subsytem takes part in the client's alarms
		/// computation - i.e. the subsystem belongs to the extended group.
		/// </summary>
		/// <param name="type">Subsystem in question</param>
		/// <returns>true if yes, false otherwise</returns>
		public bool ContainsCustomSubsystem(SubsystemType type)
		{
			return _custom.ContainsKey(type);
		}

		/// <summary>
		/// Gets all the extended subsystem in this object that are participating in
		/// the alarm state computation.
		/// </summary>
		public IEnumerable CustomAlarmSubsystems
		{
		    get
		    {
		        // Returns the table's live key collection, not a copy. Changing the set through
		        // SetCustomAlarm while a caller enumerates it makes the enumeration throw.
		        // Hashtable gives no defined key order.
		        return _custom.Keys;
		    }    
		}

		/// <summary>
		/// Gets the alarm state of the specified extended subsystem
		/// </summary>
		/// <param name="type">Extended subsystem</param>
		/// <returns>The subsystem's alarm state</returns>
		public AlarmStatus GetCustomAlarm(SubsystemType type)
		{
			// Hashtable returns null for a missing key instead of throwing. A subsystem that is
			// not in the extended set therefore reads as None, which matches an explicitly cleared
			// one.
			Object alr = _custom[type];
			if(alr == null)
				return AlarmStatus.None;

			// Values are boxed AlarmStatus. Storing anything else under a key would make this
			// unbox throw.
			return (AlarmStatus)alr;
		}

		/// <summary>
		/// Sets the alarm state for an extended subsystem.
		/// </summary>
		/// <param name="type">Extended subsystem to change</param>
		/// <param name="status">Alarm state to set on the subsystem</param>
		public void SetCustomAlarm(SubsystemType type, AlarmStatus status)
		{
			// Adds the subsystem to the extended set if it is absent, so after this call
			// ContainsCustomSubsystem(type) is true even when the status set is None.
			_custom[type] = status;
		}

		/// <summary>
		/// Checks to see if the specified subsystem has an alarm set on it
		/// </summary>
		/// <param name="type">Subsystem to check</param>
		/// <returns>true if alarm is set on it, false otherwise</returns>
		public bool HasCustomAlarm(SubsystemType type)
		{
			return (GetCustomAlarm(type) != AlarmStatus.None);
		}

		/// <summary>
		/// Checks to see if there are any alarms on any of the extended subsystems
		/// </summary>
		/// <returns>true if yes, false otherwise</returns>
		public bool HasCustomAlarms
		{
			get
			{
				// The values are unboxed to AlarmStatus as they are enumerated. An empty table
				// returns false.
				foreach(AlarmStatus s in _custom.Values)
				{
					if(s != AlarmStatus.None)
						return true;
				}

				return false;
			}
		}

		/// <summary>
		/// Checks to see if there are alarms set on the machine.
		/// </summary>
		public bool HasAlarm
		{
			get
			{
				// Every fixed subsystem field must be listed here. A field added to the class but
				// left out of this check would never raise HasAlarm. Extended subsystems are only
				// checked once all fixed ones are None.
				if((_cpu == AlarmStatus.None) &&
					(_reboot == AlarmStatus.None) &&
					(_disk == AlarmStatus.None) &&
					(_mem == AlarmStatus.None) &&
					(_temperature == AlarmStatus.None) &&
					(_network == AlarmStatus.None) &&
					(_wan == AlarmStatus.None) &&
					(_lan == AlarmStatus.None) &&
					(_LANPing == AlarmStatus.None) &&
					(_app == AlarmStatus.None) &&
					(_citrixApp == AlarmStatus.None) &&
					(_profile == AlarmStatus.None) &&
					(_registry == AlarmStatus.None) &&
					(_crash == AlarmStatus.None) &&
					(_monitoredService == AlarmStatus.None) &&
					(_monitoredProcess == AlarmStatus.None) &&
					(_log == AlarmStatus.None) &&
					(_port == AlarmStatus.None) &&
					(_thread == AlarmStatus.None) &&
					(_handle == AlarmStatus.None) &&
					(_icmp == AlarmStatus.None) &&
					(_ica == AlarmStatus.None) &&
					(_url == AlarmStatus.None) &&
					(_snmp == AlarmStatus.None) &&
					(_snmpDevice == AlarmStatus.None) &&
					(_networkProfile == AlarmStatus.None) &&
					(_server == AlarmStatus.None) &&
					(_site == AlarmStatus.None) &&
					(_internet == AlarmStatus.None))
				{
					// With every fixed subsystem clear, the answer depends only on the extended
					// subsystems. An empty custom set gives false.
					return HasCustomAlarms;
				}

				return true; // some alarm
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="clientId">Client ID</param>
		/// <param name="department">Department ID</param>
		public ClientStatusData(string clientId, string department)
		{
			_clientId = clientId;
			_departmentId = department;
			_updTime = DateTime.Now;
			// All three alarm times start at the DbUtil.NOT_SET marker instead of
			// DateTime.MinValue, so code that tests for an unset time has to compare against
			// NOT_SET.
			_alarmEnd = _alarmBegin = _lstAlrTime = MeldeTo.Util.DbUtil.NOT_SET;
			// Clear sets every fixed alarm to None and leaves _custom empty, so an object built
			// here has no extended subsystems and _extendedFormat stays false.
			Clear();
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="row">A DataRow to build this object from.</param>
		public ClientStatusData(DataRow row)
		{
			// Identity and time columns go through DbUtil helpers, unlike the alarm columns below,
			// which are cast directly.
			_clientId = DbUtil.Parse(row["clientid"]);
			_departmentId = DbUtil.Parse(row["departmentid"]);
			_updTime = DbUtil.ParseDate(row["updtime"]);
			_lstAlrTime = DbUtil.ParseDate(row["lstalrtime"]);
			_alarmBegin = DbUtil.ParseDate(row["alrbegin"]);
			_alarmEnd = DbUtil.ParseDate(row["alrend"]);

			// alarms
			_cpu = (AlarmStatus) (int) row["cpu"];
			_thread = (AlarmStatus) (int) row["thread"];
			_handle	= (AlarmStatus) (int) row["handle"];
			_icmp	= (AlarmStatus) (int) row["icmp"];
			_ica	= (AlarmStatus) (int) row["ica"];
			// Several column names differ from the field names (xurl, xdisk, xserver, xsite, ping
			// for WAN, logalr, portalr). Keep these strings in step with the database schema, not
			// with the field names.
			_url	= (AlarmStatus) (int) row["xurl"];
			_snmp	= (AlarmStatus) (int) row["snmp"];
			_snmpDevice = (AlarmStatus) (int) row["snmpdevice"];
			_disk = (AlarmStatus) (int) row["xdisk"];
			_mem = (AlarmStatus) (int) row["memory"];
			_network = (AlarmStatus) (int) row["network"];
			_server = (AlarmStatus) (int) row["xserver"];
			_site	= (AlarmStatus) (int) row["xsite"];
			_internet = (AlarmStatus) (int) row["internet"];
			_networkProfile	= (AlarmStatus) (int) row["netprofile"];
			_reboot = (AlarmStatus) (int) row["reboot"];
			_temperature = (AlarmStatus) (int) row["temperature"];
			_app = (AlarmStatus) (int) row["app"];
			_citrixApp = (AlarmStatus) (int) row["citrixapp"];
			// The WAN alarm is read from the "ping" column.
			_wan = (AlarmStatus) (int) row["ping"];
			_lan = (AlarmStatus) (int) row["lan"];
			_LANPing = (AlarmStatus) (int) row["lanping"];
			_profile = (AlarmStatus) (int) row["profile"];
			_registry = (AlarmStatus) (int) row["registry"];
			_crash = (AlarmStatus) (int) row["crash"];
			_monitoredService = (AlarmStatus) (int) row["service"];
			_monitoredProcess = (AlarmStatus) (int) row["process"];
			_log = (AlarmStatus) (int) row["logalr"];
			_port = (AlarmStatus) (int) row["portalr"];

			// extended format fields
			if(row.Table.ChildRelations.Contains("StatusCustom"))
			{
				// extended case
				_extendedFormat = true;
				// Only the first child row is read, so the relation is expected to give one custom
				// row per status row. With no child row, indexing [0] throws, and the constructor
				// fails instead of leaving the extended set empty.
				DataRow rowCustom = row.GetChildRows("StatusCustom")[0]; // a 1-1 relation
				// Columns 0 and 1 are skipped, so the first two columns of the custom table must
				// not be subsystem columns. Every later column is taken as one. Adding another
				// non-subsystem column after them would break the parsing below.
				for(int i=2; i<rowCustom.Table.Columns.Count; i++)
				{
					String colName = rowCustom.Table.Columns[i].ColumnName; // the format is C1, C2 - where C means extended subsystem, and the number is the subsystem's id (i.e. "type")
					// Drops the first character and parses the rest, so "C12" gives subsystem id
					// 12. A name whose tail is not an integer makes int.Parse throw, and the whole
					// row fails to load.
					int id = int.Parse((colName.Substring(1))); // gets the type of the subsystem
					// The id is cast to SubsystemType without a range check, so an id with no
					// named member is still stored and later prints as its number. A repeated id
					// in two columns keeps the last column's value.
					_custom[(SubsystemType) id] = (AlarmStatus) (int)rowCustom[i]; // sets the alarm state on that subsystem
				}
			}
			else
			{
				// older format
				_extendedFormat = false;
			}
		}

		/// <summary>
		/// Gets all of the status objects as an array.
		/// </summary>
		/// <param name="ds">The dataset to extract the statuses from.</param>
		/// <returns>An array of status objects.</returns>
		public static ClientStatusData[] GetClientStatusData(DataSet ds)
		{
			// The dataset must contain a table named "status", otherwise the indexer returns null
			// and this line throws. An empty table gives an empty array. Any row that fails to
			// parse aborts the whole call.
			ClientStatusData[] statuses = new ClientStatusData[ds.Tables["status"].Rows.Count];
			for(int i=0; i<statuses.Length; i++)
			{
				// Rows are read in table order, so index i in the result matches row i of the
				// status table.
				statuses[i] = new ClientStatusData(ds.Tables["status"].Rows[i]);
			}

			return statuses;
		}
		#region Methods

		/// <summary>
		/// Clears all alarms.
		/// </summary>
		public void Clear()
		{
			_cpu = AlarmStatus.None;
			_thread = AlarmStatus.None;
			_handle= AlarmStatus.None;
			_icmp= AlarmStatus.None;
			_ica= AlarmStatus.None;
			_url= AlarmStatus.None;
			_snmp= AlarmStatus.None;
			_snmpDevice = AlarmStatus.None;
			_disk = AlarmStatus.None;
			_mem = AlarmStatus.None;
			_network = AlarmStatus.None;
			_server = AlarmStatus.None;
			_site= AlarmStatus.None;
			_internet = AlarmStatus.None;
			_networkProfile= AlarmStatus.None;
			_reboot = AlarmStatus.None;
			_temperature = AlarmStatus.None;
			_wan = AlarmStatus.None;
			_lan = AlarmStatus.None;
			_LANPing = AlarmStatus.None;
			_app = AlarmStatus.None;
			_citrixApp = AlarmStatus.None;
			_profile = AlarmStatus.None;
			_registry = AlarmStatus.None;
			_crash = AlarmStatus.None;
			_monitoredService= AlarmStatus.None;
			_monitoredProcess= AlarmStatus.None;
			_log = AlarmStatus.None;
			_port = AlarmStatus.None;

			// A fresh table holding the same keys replaces the old one. This keeps the set of
			// extended subsystems taking part while resetting each of them to None, so
			// ContainsCustomSubsystem and CustomAlarmSubsystems give the same answers after Clear.
			// Writing into _custom while looping over its keys would throw.
			Hashtable newCustom = new Hashtable(_custom.Count);
			// On the first call from the constructor _custom is still empty, so the new table is
			// empty too, with capacity 0.
			foreach(SubsystemType type in _custom.Keys)
			{
				newCustom[type] = AlarmStatus.None;
			}
			_custom = newCustom;
		}

		/// <summary>
		/// Returns the informational data in this object as a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			StringBuilder strBuilder = new StringBuilder("\n=== Status Data: ===\n");
			strBuilder.Append("Client ID            : ").Append(_clientId).Append('\n');
			strBuilder.Append("Department ID        : ").Append(_departmentId).Append("\n\n");

			// DateTime.ToString uses the current culture, so this text changes with the machine's
			// locale. A time never set shows the NOT_SET value itself.
			strBuilder.Append("Alarms started at    : ").Append(_alarmBegin.ToString()).Append('\n');
			strBuilder.Append("Alarms ended at      : ").Append(_alarmEnd.ToString()).Append('\n');
			strBuilder.Append("Last alarm created at: ").Append(_lstAlrTime.ToString()).Append('\n');
			strBuilder.Append("Last Updated at      : ").Append(_updTime.ToString()).Append("\n\n");

			strBuilder.Append("Application Change: ").Append(_app).Append('\n');
			strBuilder.Append("CITRIX Application Change: ").Append(_citrixApp).Append('\n');
			strBuilder.Append("CPU: ").Append(_cpu).Append('\n');
			strBuilder.Append("Application Crash: ").Append(_crash).Append('\n');
			strBuilder.Append("Disk: ").Append(_disk).Append('\n');
			strBuilder.Append("Handles: ").Append(_handle).Append('\n');
			strBuilder.Append("ICA: ").Append(_ica).Append('\n');
			strBuilder.Append("ICMP: ").Append(_icmp).Append('\n');
			strBuilder.Append("Internet: ").Append(_internet).Append('\n');
			strBuilder.Append("LAN: ").Append(_lan).Append('\n');
			strBuilder.Append("LAN Ping: ").Append(_LANPing).Append('\n');
			strBuilder.Append("Log: ").Append(_log).Append('\n');
			strBuilder.Append("Memory: ").Append(_mem).Append('\n');
			strBuilder.Append("Monitored Processes: ").Append(_monitoredProcess).Append('\n');
			strBuilder.Append("Monitored Services: ").Append(_monitoredService).Append('\n');
			strBuilder.Append("Network: ").Append(_network).Append('\n');
			strBuilder.Append("Network Profile: ").Append(_networkProfile).Append('\n');
			strBuilder.Append("Port: ").Append(_port).Append('\n');
			strBuilder.Append("Profile: ").Append(_profile).Append('\n');
			strBuilder.Append("Reboot: ").Append(_reboot).Append('\n');
			strBuilder.Append("Registry: ").Append(_registry).Append('\n');
			strBuilder.Append("Server Down: ").Append(_server).Append('\n');
			strBuilder.Append("Site Down: ").Append(_site).Append('\n');
			strBuilder.Append("SNMP: ").Append(_snmp).Append('\n');
			strBuilder.Append("SNMP Device: ").Append(_snmpDevice).Append('\n');
			strBuilder.Append("Temperature: ").Append(_temperature).Append('\n');
			strBuilder.Append("Thread: ").Append(_thread).Append('\n');
			strBuilder.Append("URL: ").Append(_url).Append('\n');
			strBuilder.Append("WAN: ").Append(_wan).Append('\n');

			// Extended values are printed only when the object was built from a row that had the
			// custom relation. Custom alarms set by hand on an object built without it are left
			// out of this text.
			if(_extendedFormat)
			{
				strBuilder.Append("Extended subsystem were considered:\n");
				// Keys come out in hash order, so the order of the extended lines can differ from
				// the column order they were loaded in.
				foreach(SubsystemType type in _custom.Keys)
				{
					strBuilder.Append(type).Append(": ").Append(_custom[type]).Append('\n');
				}
			}
			else
			{
				strBuilder.Append("Extended subsystem were not considered.\n");
			}
			strBuilder.Append("======\n");

			return strBuilder.ToString();
		}

		#endregion
	}
}
