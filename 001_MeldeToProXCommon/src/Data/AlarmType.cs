/*
 * A fixed catalogue of the alarm and trend kinds a monitoring template can switch on. Each entry
 * pairs a string ID with a category label, the subsystem type of its grid column, a display
 * description and a flag string. Every boolean property answers by looking for one letter in that
 * flag string. The constructor is private, so the static array All holds every instance; AlarmData
 * exposes that same array as AlarmData.AlarmTypes.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// One kind of alarm (or trend) a monitoring template can switch on, as the template editor
	/// lists them. The ID ties a row to its settings in ClientConfiguration.
	/// </summary>
	[Serializable]
	public sealed class AlarmType
	{
		/// <summary>
		/// Checked entry by entry, no two rows of All share an ID, so the ID alone picks out one
		/// row.
		/// </summary>
		private string _id;
		private string _category;
		/// <summary>
		/// Several rows share one subsystem: CPUUTIL, CPUUTILBYPROC and TRENDCPU all map to CPU. A
		/// subsystem type therefore cannot be mapped back to a single AlarmType.
		/// </summary>
		private SubsystemType _column;
		private string _description;
		/// <summary>
		/// Only which letters are present matters, not their order or repeats. An empty string, as
		/// the Changes rows use, makes every flag property false.
		/// </summary>
		private string _flags;

		/// <summary>
		/// flags holds one letter per property that is true: T threshold, F timeframe, A add-on,
		/// N network device, G gateway only, S server only, R trend.
		/// </summary>
		private AlarmType(string id, string category, SubsystemType column, string description, string flags)
		{
			_id = id;
			_category = category;
			_column = column;
			_description = description;
			// Every row of All passes a literal, at least an empty string, so the IndexOf calls in
			// the properties never run on null.
			_flags = flags;
		}

		public string ID
		{
			get { return _id; }
		}

		public string Category
		{
			// Rows with the same category label are kept next to each other in All, so a reader
			// that walks All in order meets each category as one run.
			get { return _category; }
		}

		/// <summary>
		/// The subsystem whose grid column shows this alarm.
		/// </summary>
		public SubsystemType Column
		{
			get { return _column; }
		}

		public string AlarmDescription
		{
			// This is the text shown for the row. It is not unique: "C2S Latency" appears both
			// under Connectivity (C2SLAT) and under Trends (TRENDC2S).
			get { return _description; }
		}

		public bool HasThreshold
		{
			// The letter test is case-sensitive. For example, "TF" gives HasThreshold and
			// HasTimeFrame true and IsAddOn false, while "tf" would give all three false.
			get { return _flags.IndexOf('T') != -1; }
		}

		public bool HasTimeFrame
		{
			// Rows with F but no T, such as SERVER, SITE and SERVAUTO, have a timeframe without a
			// threshold.
			get { return _flags.IndexOf('F') != -1; }
		}

		/// <summary>
		/// Whether an add-on (mergeable) template can carry it.
		/// </summary>
		public bool IsAddOn
		{
			// For example, SERVAUTO's "FA" makes both HasTimeFrame and IsAddOn true.
			get { return _flags.IndexOf('A') != -1; }
		}

		public bool IsNetworkDeviceAlarm
		{
			// N marks every Network Device row and the four ping and device-profile trend rows,
			// whose flags are "RN". IsTrend and IsNetworkDeviceAlarm are therefore not exclusive.
			get { return _flags.IndexOf('N') != -1; }
		}

		public bool GatewayOnly
		{
			// In All, only INTERNET ("AG") carries G.
			get { return _flags.IndexOf('G') != -1; }
		}

		public bool ServerOnly
		{
			// In All, only C2SLATLISTEN ("TFAS") carries S. It is the only row with four flags.
			get { return _flags.IndexOf('S') != -1; }
		}

		public bool IsTrend
		{
			// Checked row by row, R appears on exactly the rows of the Trends category.
			get { return _flags.IndexOf('R') != -1; }
		}

		/// <summary>
		/// The readonly modifier fixes only the array reference. Its elements can still be
		/// replaced, and since AlarmData.AlarmTypes holds the same array, any such change would
		/// show through both names.
		/// </summary>
		internal static readonly AlarmType[] All = new AlarmType[] {
			new AlarmType("SERVER", "Connectivity", SubsystemType.Server, "Agent to Gateway Connectivity", "F"),
			new AlarmType("SITE", "Connectivity", SubsystemType.Site, "Network Connectivity", "F"),
			new AlarmType("E2ECONN", "Connectivity", SubsystemType.Network, "Agent to Agent Connectivity", "F"),
			new AlarmType("INTERNET", "Connectivity", SubsystemType.Internet, "Internet Availability", "AG"),
			new AlarmType("LAN", "Connectivity", SubsystemType.LAN, "Agent to Gateway (LAN) Latency", "TF"),
			new AlarmType("E2ELAT", "Connectivity", SubsystemType.WAN, "Agent to NetServer (WAN) Latency", "TF"),
			new AlarmType("C2SLAT", "Connectivity", SubsystemType.LANPing, "C2S Latency", "A"),
			new AlarmType("C2SLATLISTEN", "Connectivity", SubsystemType.LANPing, "C2S Latency Listener", "TFAS"),
			new AlarmType("ICACONN", "Connectivity", SubsystemType.Ica, "ICA Connection Test", "A"),
			new AlarmType("URL", "Connectivity", SubsystemType.Url, "Check URLs", "A"),
			new AlarmType("CPUUTIL", "Performance", SubsystemType.CPU, "Total CPU Utilization High", "TF"),
			new AlarmType("CPUUTILBYPROC", "Performance", SubsystemType.CPU, "CPU Utilization by Process High", "TF"),
			new AlarmType("PHYSMEM", "Performance", SubsystemType.Memory, "Physical Memory Utilization High", "TF"),
			new AlarmType("PHYSMEMMB", "Performance", SubsystemType.Memory, "Available Memory Low", "TF"),
			new AlarmType("VIRTMEM", "Performance", SubsystemType.Memory, "Virtual Memory Utilization High", "TF"),
			new AlarmType("MEMBYPROC", "Performance", SubsystemType.Memory, "Memory Utilization by Process High", "TF"),
			new AlarmType("DISKCAPACITY", "Performance", SubsystemType.Disk, "Disk Utilization High", "TF"),
			new AlarmType("DISKCAPACITYMB", "Performance", SubsystemType.Disk, "Free Disk Space Low", "TF"),
			new AlarmType("DISKUTIL", "Performance", SubsystemType.Disk, "Disk Time Active High", "TF"),
			new AlarmType("HANDLESTOT", "Performance", SubsystemType.Handle, "Total Handles High", "TF"),
			new AlarmType("HANDLESPROC", "Performance", SubsystemType.Handle, "Handles by Process High", "TF"),
			new AlarmType("THREADSTOT", "Performance", SubsystemType.Thread, "Total Threads High", "TF"),
			new AlarmType("THREADSPROC", "Performance", SubsystemType.Thread, "Threads by Process High", "TF"),
			new AlarmType("SERVDOWN", "Services", SubsystemType.MonitoredService, "Monitor Specific Services", "A"),
			new AlarmType("SERVAUTO", "Services", SubsystemType.MonitoredService, "Automatically Started Service Not Running", "FA"),
			new AlarmType("SERVCHANGE", "Services", SubsystemType.MonitoredService, "Service State Change", "A"),
			new AlarmType("PROCDOWN", "Services", SubsystemType.MonitoredProcess, "Process Availability", "A"),
			new AlarmType("PORTLISTEN", "Services", SubsystemType.Port, "Listening Ports", "A"),
			new AlarmType("EVTLOG", "Services", SubsystemType.Log, "Windows Event Logs", "A"),
			new AlarmType("BOOT", "Changes", SubsystemType.Reboot, "System Reboot", ""),
			new AlarmType("PROFCHANGE", "Changes", SubsystemType.ProfileChange, "System Profile Change", ""),
			new AlarmType("REGCHANGE", "Changes", SubsystemType.RegistryChange, "Registry Change", ""),
			new AlarmType("APPCHANGE", "Changes", SubsystemType.Application, "Installed Application Change", ""),
			new AlarmType("PUBAPPCHANGE", "Changes", SubsystemType.CitrixApplication, "Citrix Published Application Change", ""),
			new AlarmType("APPCRASH", "Changes", SubsystemType.ApplicationCrash, "Application Crash", ""),
			new AlarmType("ICMPFAIL", "Network Device", SubsystemType.Icmp, "Ping Failure", "N"),
			new AlarmType("ICMPPKTLOSS", "Network Device", SubsystemType.Icmp, "Ping Packet Loss High", "TN"),
			new AlarmType("ICMPSLOW", "Network Device", SubsystemType.Icmp, "Ping Response Slow", "TN"),
			new AlarmType("SNMPUTILSERIALIN", "Network Device", SubsystemType.Snmp, "Serial Inbound Utilization High", "TN"),
			new AlarmType("SNMPUTILSERIALOUT", "Network Device", SubsystemType.Snmp, "Serial Outbound Utilization High", "TN"),
			new AlarmType("SNMPUTILETHIN", "Network Device", SubsystemType.Snmp, "Ethernet Inbound Utilization High", "TN"),
			new AlarmType("SNMPUTILETHOUT", "Network Device", SubsystemType.Snmp, "Ethernet Outbound Utilization High", "TN"),
			new AlarmType("NETPROFCHANGE", "Network Device", SubsystemType.NetworkProfileChanges, "Device Profile Change", "N"),
			new AlarmType("NETCONNDEVCHANGE", "Network Device", SubsystemType.SnmpDevices, "Connected Devices Change", "N"),
			new AlarmType("TRENDCPU", "Trends", SubsystemType.CPU, "CPU", "R"),
			new AlarmType("TRENDMEM", "Trends", SubsystemType.Memory, "Memory", "R"),
			new AlarmType("TRENDDISKSPACE", "Trends", SubsystemType.Disk, "Disk Space", "R"),
			new AlarmType("TRENDDISKUTIL", "Trends", SubsystemType.DiskTimePercent, "Disk Time", "R"),
			new AlarmType("TRENDIOREADS", "Trends", SubsystemType.IORead, "IO Reads", "R"),
			new AlarmType("TRENDIOWRITES", "Trends", SubsystemType.IOWrite, "IO Writes", "R"),
			new AlarmType("TRENDTOTHANDLES", "Trends", SubsystemType.Handle, "Total Handles", "R"),
			new AlarmType("TRENDTOTTHREADS", "Trends", SubsystemType.Thread, "Total Threads", "R"),
			new AlarmType("TRENDSESSIONS", "Trends", SubsystemType.Sessions, "Sessions", "R"),
			new AlarmType("TRENDWANPING", "Trends", SubsystemType.WAN, "WAN Ping", "R"),
			new AlarmType("TRENDC2S", "Trends", SubsystemType.LANPing, "C2S Latency", "R"),
			new AlarmType("TRENDURL", "Trends", SubsystemType.Url, "URLs", "R"),
			new AlarmType("TRENDICACONN", "Trends", SubsystemType.Ica, "ICA Connections", "R"),
			new AlarmType("TRENDEVTLOG", "Trends", SubsystemType.Log, "Event Logs", "R"),
			new AlarmType("TRENDPROFILE", "Trends", SubsystemType.System, "System Profile", "R"),
			new AlarmType("TRENDAPPS", "Trends", SubsystemType.Application, "Application List", "R"),
			new AlarmType("TRENDICMPRT", "Trends", SubsystemType.Icmp, "Ping Response Time", "RN"),
			new AlarmType("TRENDICMPPKTLOSS", "Trends", SubsystemType.Icmp, "Ping Packet Loss", "RN"),
			new AlarmType("TRENDICMPAVAIL", "Trends", SubsystemType.Icmp, "Ping Availability", "RN"),
			new AlarmType("TRENDNETPROFILE", "Trends", SubsystemType.NetworkProfileChanges, "Device Profile", "RN")
		};
	}
}
