#region "Auto-generated classes for Common_DB database"

#region "Views"

namespace MeldeTo.ProX.Common.Data
{
    /// <summary>
    /// Explicit values rather than declaration order are what get stored and exchanged, so
    /// reordering members is harmless but renumbering one breaks existing data. Values run from 65
    /// to 118 with gaps (92, 106, 107 unused), so a new member needs a number not already taken. The
    /// upper-case names are other spellings of existing values.
    /// </summary>
    [global::System.Serializable()]
    public enum SubsystemType 
    {
        /// <summary>
        /// Negative so it can never collide with a real subsystem code; also the value to use when
        /// a stored number matches no member.
        /// </summary>
        Unknown = -1,
	    /// <summary>Subsystem.Application</summary>
	    Application = 65,
	    /// <summary>Subsystem.CitrixApplication</summary>
	    CitrixApplication = 97,
	    /// <summary>Subsystem.Snmp</summary>
	    Snmp = 66,
	    /// <summary>Subsystem.Ica</summary>
	    Ica = 98,
	    /// <summary>Subsystem.CPU</summary>
	    CPU = 67,
	    /// <summary>Subsystem.Icmp</summary>
	    Icmp = 99,
	    /// <summary>Subsystem.Disk</summary>
	    Disk = 68,
	    /// <summary>Subsystem.DiskTimePercent</summary>
	    DiskTimePercent = 100,
	    /// <summary>Subsystem.MonitoredService</summary>
	    MonitoredService = 69,
	    /// <summary>Subsystem.SnmpDevices</summary>
	    SnmpDevices = 101,
	    /// <summary>Subsystem.ContextSwitches</summary>
	    ContextSwitches = 70,
	    /// <summary>Subsystem.Site</summary>
	    Site = 102,
	    /// <summary>Subsystem.RegistryChange</summary>
	    RegistryChange = 71,
	    /// <summary>Subsystem.Internet</summary>
	    Internet = 103,
	    /// <summary>Subsystem.ProfileChange</summary>
	    ProfileChange = 72,
	    /// <summary>Subsystem.Handle</summary>
	    Handle = 104,
	    /// <summary>Subsystem.WAN</summary>
	    WAN = 73,
	    /// <summary>Subsystem.LANPing</summary>
	    LANPing = 105,
	    /// <summary>Subsystem.LAN</summary>
	    LAN = 74,
	    /// <summary>Subsystem.ApplicationCrash</summary>
	    ApplicationCrash = 76,
	    /// <summary>Subsystem.Log</summary>
	    Log = 108,
	    /// <summary>Subsystem.NIC</summary>
	    NIC = 75,
	    /// <summary>Subsystem.Memory</summary>
	    Memory = 77,
	    /// <summary>Subsystem.PageFault</summary>
	    PageFault = 109,
	    /// <summary>Subsystem.Network</summary>
	    Network = 78,
	    /// <summary>Subsystem.NetworkProfileChanges</summary>
	    NetworkProfileChanges = 110,
	    /// <summary>Subsystem.IORead</summary>
	    IORead = 79,
	    /// <summary>Subsystem.Port</summary>
	    Port = 111,
	    /// <summary>Subsystem.Process</summary>
	    Process = 80,
	    /// <summary>Subsystem.MonitoredProcess</summary>
	    MonitoredProcess = 112,
	    /// <summary>Subsystem.Reboot</summary>
	    Reboot = 82,
	    /// <summary>Subsystem.ProcessesCount</summary>
	    ProcessesCount = 114,
	    /// <summary>Subsystem.System</summary>
	    System = 83,
	    /// <summary>Subsystem.Sessions</summary>
	    Sessions = 115,
	    /// <summary>Subsystem.Temperature</summary>
	    Temperature = 84,
	    /// <summary>Subsystem.Thread</summary>
	    Thread = 116,
	    /// <summary>Subsystem.TraceRoute</summary>
	    TraceRoute = 85,
	    /// <summary>Subsystem.Summary</summary>
	    Summary = 117,
	    /// <summary>Subsystem.Url</summary>
	    Url = 86,
	    /// <summary>Subsystem.Server</summary>
	    Server = 118,
	    /// <summary>Subsystem.IOWrite</summary>
	    IOWrite = 87,
	    /// <summary>Subsystem.Any</summary>
	    Any = 88,
	    Hardware = 81,
	    ApplicationAdded = 89,
	    ApplicationRemoved = 90,
	    EnvironmentPositive = 91,
	    EnvironmentNegative = 93,
	    Logon = 94,
	    Logoff = 95,
	    GroupPolicy = 96,
	    ST_BAR3IMPACTPROC = ProcessesCount,
	    ST_BAR4IMPACTUSER = Sessions,
	    Patch = 113,
	    HANDLE = Handle,
	    HandleUsage = Handle,
	    THREAD = Thread,
	    ThreadUsage = Thread,
	    DISK = Disk,
	    SNMP = Snmp,
	    ICMP = Icmp,
	    ICA = Ica,
	    URL = Url,
	    MEMORY = Memory,
	    Processor = CPU,
	    TERMINAL_SESSIONS = Sessions,
	    LAN_LATENCY = LANPing,
	    PING = WAN,
	    CALLS_PER_SEC = ContextSwitches,
	    DISK_TIME_PERCENT = DiskTimePercent,
	    IOPS_READ = IORead,
	    IOPS_WRITE = IOWrite,
	    PAGE_FAULTS = PageFault,
	    RUNNING_PROCESSES = ProcessesCount,
	    Service = MonitoredService,
	    ListeningPort = Port,
	    LogEntryHandler = Log,
	    AlarmEventLog = Log,
	    SYSTEM_WIDE = Any,
	    ST_ALARMS = Any,
        /// <summary>
        /// Upper bound of the reserved range; every subsystem value stays below it, so do not add
        /// members at or above 1000.
        /// </summary>
        LastReserved = 1000
    }
}

#endregion
#endregion
