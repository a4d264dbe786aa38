/*
 * Holds string constants for subsystem names and helpers that build and split composite names. A
 * composite name is the object, '\|' and the instance: GetCompositeName("TIME", "host\|a") gives
 * "TIME\|host\|a", and splitting that gives the object "TIME" and the instance "host\|a". The
 * catalogue of built-in subsystem descriptions is rebuilt on every call. The lookups by class and
 * by type each scan a fresh copy of it.
 */
using System;
using System.Collections;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Well-known subsystem names, and the composite names that join an object (what is checked)
	/// to an instance (where it is checked), such as a URL check on one address.
	/// </summary>
	public sealed class SubsystemName
	{
		/// <summary>
		/// Joins object and instance. Objects never contain it, so a composite name splits at its
		/// first occurrence and the instance may contain anything.
		/// </summary>
		public static readonly char CompositeSeparator = '|';

		/// <summary>
		/// Several constants share one value (OverallCpu, OverallHandleUtilization and
		/// OverallThreadUtilization are all "OVERALL"), so a name alone cannot tell which was
		/// meant; only the subsystem type separates them.
		/// </summary>
		public static readonly string AgentConnectionFailure = "AGENT";
		public static readonly string OverallCpu = "OVERALL";
		public static readonly string OverallHandleUtilization = "OVERALL";
		public static readonly string OverallThreadUtilization = "OVERALL";
		public static readonly string PhysicalMemory = "PHYS";
		public static readonly string VirtualMemory = "VIRT";
		public static readonly string SwapMemory = "SWAP";
		public static readonly string ActiveSessions = "ACT";
		public static readonly string InactiveSessions = "INA";
		public static readonly string TotalSessions = "TOT";
		public static readonly string TopCpu = "TOPCPU";
		public static readonly string TopMemory = "TOPMEM";
		public static readonly string TopIO = "TOPIO";
		public static readonly string TopHandles = "TOPHANDLES";
		public static readonly string TopThreads = "TOPTHREADS";
		public static readonly string TopSnmpIn = "TOPSNMPIN";
		public static readonly string TopSnmpOut = "TOPSNMPOUT";

		// Objects of composite names.
		public static readonly string IcaAvailability = "AVAIL";
		/// <summary>
		/// Objects repeat across checks: "AVAIL", "DNS" and "TIME" each appear for more than one
		/// type, so an object must be read together with the subsystem type.
		/// </summary>
		public static readonly string IcaConnectionFailure = "FAIL";
		public static readonly string IcaConnectionTime = "TIME";
		public static readonly string IcaConnectionTimedOut = "TIMEOUT";
		public static readonly string IcaDnsFailure = "DNS";
		public static readonly string IcmpAvailability = "AVAIL";
		public static readonly string IcmpDnsFailure = "DNS";
		public static readonly string IcmpPacketLoss = "LOSS";
		public static readonly string IcmpResponseTime = "TIME";
		public static readonly string SnmpDnsFailure = "DNS";
		public static readonly string SnmpEthernetIn = "ETHIN";
		public static readonly string SnmpEthernetOut = "ETHOUT";
		public static readonly string SnmpSerialIn = "SERIN";
		public static readonly string SnmpSerialOut = "SEROUT";
		public static readonly string UrlAvailability = "AVAIL";
		public static readonly string UrlConnectionTime = "TIME";
		public static readonly string UrlDnsFailure = "DNS";
		public static readonly string UrlPageFailure = "FAIL";
		public static readonly string UrlPageTimedOut = "TIMEOUT";
		public static readonly string UrlPagePattern = "PATTERN";
		public static readonly string UrlPageAntiPattern = "ANTIPATTERN";

		/// <summary>
		/// Every member is static, and the private constructor keeps the class from being
		/// instantiated.
		/// </summary>
		private SubsystemName()
		{
		}

		public static string GetCompositeName(string obj, string instance)
		{
			// An empty instance still adds the separator. "AVAIL\|" splits into object "AVAIL" and
			// an empty instance, the same parts as the plain name "AVAIL".
			return obj + CompositeSeparator + instance;
		}

		/// <summary>
		/// A plain name is its own object.
		/// </summary>
		public static string GetObjectFromCompositeName(string name)
		{
			// The first separator decides the split, so later '\|' characters stay in the
			// instance; a null name throws on IndexOf.
			int sep = name.IndexOf(CompositeSeparator);
			return sep == -1 ? name : name.Substring(0, sep);
		}

		/// <summary>
		/// A plain name has an empty instance.
		/// </summary>
		public static string GetInstanceFromCompositeName(string name)
		{
			int sep = name.IndexOf(CompositeSeparator);
			// When the separator is the last character, sep + 1 equals the length, and Substring
			// returns an empty string instead of throwing.
			return sep == -1 ? string.Empty : name.Substring(sep + 1);
		}

		/// <summary>
		/// Every built-in subsystem, as new objects on each call, so callers may change them.
		/// </summary>
		public static SubsystemDescription[] GetSubsystemDescriptions()
		{
			// The catalogue has 40 entries, and each SubsystemType appears in only one of them.
			// Display names do not always echo the type: "Ping" is WAN, "GW Ping" is LAN, "C2S
			// Latency" is LANPing, "Agent Connectivity" is Network, "Bandwidth Utilization" is
			// Snmp and "Network Change" is SnmpDevices. Match on Type rather than on the display
			// name. Callers get the entries in this array order.
			return new SubsystemDescription[] {
				new SubsystemDescription("CPU", SubsystemType.CPU, SubsystemClass.Trended, true, true),
				new SubsystemDescription("Memory", SubsystemType.Memory, SubsystemClass.Trended, true, true),
				new SubsystemDescription("Disk", SubsystemType.Disk, SubsystemClass.Trended, true, true),
				new SubsystemDescription("Disk Time", SubsystemType.DiskTimePercent, SubsystemClass.Trended, false, false),
				new SubsystemDescription("Temperature", SubsystemType.Temperature, SubsystemClass.Trended, false, true),
				new SubsystemDescription("Threads", SubsystemType.Thread, SubsystemClass.Trended, true, true),
				new SubsystemDescription("Handles", SubsystemType.Handle, SubsystemClass.Trended, true, true),
				new SubsystemDescription("Sessions", SubsystemType.Sessions, SubsystemClass.Trended, true, false),
				new SubsystemDescription("Processes", SubsystemType.ProcessesCount, SubsystemClass.Trended, false, false),
				new SubsystemDescription("Page Faults", SubsystemType.PageFault, SubsystemClass.Trended, false, false),
				new SubsystemDescription("Context Switches", SubsystemType.ContextSwitches, SubsystemClass.Trended, false, false),
				new SubsystemDescription("IO Reads", SubsystemType.IORead, SubsystemClass.Trended, false, false),
				new SubsystemDescription("IO Writes", SubsystemType.IOWrite, SubsystemClass.Trended, false, false),
				new SubsystemDescription("NIC", SubsystemType.NIC, SubsystemClass.Trended, true, false),
				new SubsystemDescription("Ping", SubsystemType.WAN, SubsystemClass.Trended, false, true),
				new SubsystemDescription("GW Ping", SubsystemType.LAN, SubsystemClass.Trended, false, true),
				new SubsystemDescription("C2S Latency", SubsystemType.LANPing, SubsystemClass.Trended, true, true),
				new SubsystemDescription("ICA", SubsystemType.Ica, SubsystemClass.Trended, true, true),
				new SubsystemDescription("URL", SubsystemType.Url, SubsystemClass.Trended, true, true),
				new SubsystemDescription("Internet", SubsystemType.Internet, SubsystemClass.Trended, true, true),
				new SubsystemDescription("ICMP", SubsystemType.Icmp, SubsystemClass.Trended, true, true),
				new SubsystemDescription("Bandwidth Utilization", SubsystemType.Snmp, SubsystemClass.Trended, true, true),
				new SubsystemDescription("Network Change", SubsystemType.SnmpDevices, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Network Profile Change", SubsystemType.NetworkProfileChanges, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Agent Connectivity", SubsystemType.Network, SubsystemClass.Numeric, true, true),
				new SubsystemDescription("Server", SubsystemType.Server, SubsystemClass.Numeric, true, true),
				new SubsystemDescription("Site", SubsystemType.Site, SubsystemClass.Numeric, true, true),
				new SubsystemDescription("Reboot", SubsystemType.Reboot, SubsystemClass.Descriptive, false, true),
				new SubsystemDescription("Application", SubsystemType.Application, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Citrix Application", SubsystemType.CitrixApplication, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Application Crash", SubsystemType.ApplicationCrash, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Profile", SubsystemType.ProfileChange, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Registry", SubsystemType.RegistryChange, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Service", SubsystemType.MonitoredService, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Process", SubsystemType.MonitoredProcess, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Event Log", SubsystemType.Log, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Port", SubsystemType.Port, SubsystemClass.Descriptive, true, true),
				new SubsystemDescription("Top Processes", SubsystemType.Process, SubsystemClass.Numeric, true, false),
				new SubsystemDescription("System", SubsystemType.System, SubsystemClass.Descriptive, false, false),
				new SubsystemDescription("Trace Route", SubsystemType.TraceRoute, SubsystemClass.Descriptive, true, false)
			};
		}

		/// <summary>
		/// Graphable is the trended class, so asking for it gives the trended subsystems.
		/// </summary>
		public static SubsystemDescription[] GetSubsystemDescriptions(SubsystemClass cls)
		{
			// Matching entries keep their catalogue order; a class with no match gives an empty
			// array, never null.
			ArrayList list = new ArrayList();
			foreach (SubsystemDescription description in GetSubsystemDescriptions())
			{
				if (description.SubsystemClass == cls)
					list.Add(description);
			}
			// ToArray with the element type is needed to get a SubsystemDescription[] rather than
			// an object[] from the ArrayList.
			return (SubsystemDescription[])list.ToArray(typeof(SubsystemDescription));
		}

		/// <summary>
		/// Null for types with no description, such as custom subsystems.
		/// </summary>
		internal static SubsystemDescription GetSubsystemDescription(SubsystemType type)
		{
			// A fresh catalogue is built for each lookup, so the object returned is new and
			// changing it does not affect later calls. Because each type appears only once, the
			// first match is the only match.
			foreach (SubsystemDescription description in GetSubsystemDescriptions())
			{
				if (description.Type == type)
					return description;
			}
			// Callers must check for null before using the result; an Unknown type also ends here,
			// since no entry has it.
			return null;
		}
	}
}
