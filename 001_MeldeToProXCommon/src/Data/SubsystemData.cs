using System;
using System.Collections;
using System.Globalization;
using System.Text;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// One subsystem record of a packet: its type, its name and its field table.
	/// </summary>
	[Serializable]
	public class SubsystemData
	{
		private PacketData _packetData;
		private SubsystemType _type;
		private string _name;
		private Hashtable _fields;

		public PacketData PacketData
		{
			get { return _packetData; }
		}

		public SubsystemType Type
		{
			get { return _type; }
		}

		public string Name
		{
			get { return _name; }
		}

		public Hashtable Fields
		{
			get { return _fields; }
		}

		/// <summary>
		/// The object part of a composite name, or the whole name.
		/// </summary>
		public string Object
		{
			get { return SubsystemName.GetObjectFromCompositeName(_name); }
		}

		/// <summary>
		/// The instance part of a composite name, or empty.
		/// </summary>
		public string Instance
		{
			get { return SubsystemName.GetInstanceFromCompositeName(_name); }
		}

		/// <summary>
		/// Null when the field is absent.
		/// </summary>
		public string this[string field]
		{
			get { return (string)_fields[field]; }
		}

		public SubsystemData(PacketData packetData, SubsystemType type, string name, Hashtable fields)
		{
			_packetData = packetData;
			_type = type;
			_name = name;
			_fields = fields;
		}

		/// <summary>
		/// Copies other's fields into a new table owned by packetData.
		/// </summary>
		public SubsystemData(PacketData packetData, SubsystemData other)
			: this(packetData, other._type, other._name, new Hashtable(other._fields))
		{
		}

		/// <summary>
		/// A subsystem holding the statistics of td under the trend keys.
		/// </summary>
		public SubsystemData(PacketData packetData, SubsystemType type, string name, TrendedData td)
			: this(packetData, type, name, new Hashtable())
		{
			_fields[SubsystemField.CustomCount] = td.Count.ToString(NumberFormatInfo.InvariantInfo);
			_fields[SubsystemField.CustomMin] = td.Min.ToString(NumberFormatInfo.InvariantInfo);
			_fields[SubsystemField.CustomMax] = td.Max.ToString(NumberFormatInfo.InvariantInfo);
			_fields[SubsystemField.CustomAverage] = td.Average.ToString(NumberFormatInfo.InvariantInfo);
			_fields[SubsystemField.CustomStdDev] = td.StandardDeviation.ToString(NumberFormatInfo.InvariantInfo);
		}

		/// <summary>
		/// Values of fields overwrite the ones with the same key.
		/// </summary>
		public void MergeFields(Hashtable fields)
		{
			foreach (DictionaryEntry entry in fields)
				_fields[entry.Key] = entry.Value;
		}

		/// <summary>
		/// The packet form PacketData parses: type, name, the fields, then an empty token, all
		/// ending in '\0'. A one-character key carries its value in the same token, a longer key is
		/// marked with PacketData.CustomField and its value follows as a token of its own.
		/// </summary>
		public string ToPacketString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append((char)(int)_type).Append('\0');
			sb.Append(_name).Append('\0');
			foreach (DictionaryEntry entry in _fields)
			{
				string key = (string)entry.Key;
				if (key.Length == 1)
					sb.Append(key).Append(entry.Value).Append('\0');
				else
					sb.Append(PacketData.CustomField).Append(key).Append('\0').Append(entry.Value).Append('\0');
			}
			sb.Append('\0');
			return sb.ToString();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(_type).Append(' ').Append(_name).Append(':');
			foreach (DictionaryEntry entry in _fields)
				sb.Append(' ').Append(entry.Key).Append('=').Append(entry.Value);
			return sb.ToString();
		}

		#region Grid columns

		/// <summary>
		/// The alarm indicator column of the type; custom types use "!ic" and their code, types
		/// without a column give an empty string.
		/// </summary>
		public static string GetGridColumnName(SubsystemType type)
		{
			if ((int)type > (int)SubsystemType.LastReserved)
				return "!ic" + (int)type;
			switch (type)
			{
				case SubsystemType.CPU: return DbConnector.CpuAlarmIndicatorColumn;
				case SubsystemType.Memory: return DbConnector.MemoryAlarmIndicatorColumn;
				case SubsystemType.Disk: return DbConnector.DiskAlarmIndicatorColumn;
				case SubsystemType.DiskTimePercent: return DbConnector.DiskAlarmIndicatorColumn;
				case SubsystemType.Temperature: return DbConnector.TemperatureAlarmIndicatorColumn;
				case SubsystemType.Reboot: return DbConnector.RebootAlarmIndicatorColumn;
				case SubsystemType.Application: return DbConnector.ApplicationChangeAlarmIndicatorColumn;
				case SubsystemType.CitrixApplication: return DbConnector.CitrixApplicationChangeAlarmIndicatorColumn;
				case SubsystemType.ProfileChange: return DbConnector.ProfileChangeAlarmIndicatorColumn;
				case SubsystemType.RegistryChange: return DbConnector.RegistryChangeAlarmIndicatorColumn;
				case SubsystemType.ApplicationCrash: return DbConnector.ApplicationCrashAlarmIndicatorColumn;
				case SubsystemType.MonitoredService: return DbConnector.ServiceAlarmIndicatorColumn;
				case SubsystemType.MonitoredProcess: return DbConnector.ProcessAlarmIndicatorColumn;
				case SubsystemType.Log: return DbConnector.LogAlarmIndicatorColumn;
				case SubsystemType.Port: return DbConnector.PortAlarmIndicatorColumn;
				case SubsystemType.Thread: return DbConnector.ThreadAlarmIndicatorColumn;
				case SubsystemType.Handle: return DbConnector.HandleAlarmIndicatorColumn;
				case SubsystemType.Ica: return DbConnector.IcaAlarmIndicatorColumn;
				case SubsystemType.Url: return DbConnector.UrlAlarmIndicatorColumn;
				case SubsystemType.Server: return DbConnector.ServerAlarmIndicatorColumn;
				case SubsystemType.Site: return DbConnector.SiteAlarmIndicatorColumn;
				case SubsystemType.Internet: return DbConnector.InternetAlarmIndicatorColumn;
				case SubsystemType.Network: return DbConnector.NetworkAlarmIndicatorColumn;
				case SubsystemType.NetworkProfileChanges: return DbConnector.NetworkProfileChangesAlarmIndicatorColumn;
				case SubsystemType.WAN: return DbConnector.WanAlarmIndicatorColumn;
				case SubsystemType.LAN: return DbConnector.LanAlarmIndicatorColumn;
				case SubsystemType.LANPing: return DbConnector.LANPingAlarmIndicatorColumn;
				case SubsystemType.Icmp: return DbConnector.IcmpAlarmIndicatorColumn;
				case SubsystemType.Snmp: return DbConnector.SnmpAlarmIndicatorColumn;
				case SubsystemType.SnmpDevices: return DbConnector.SnmpDeviceAlarmIndicatorColumn;
				default: return string.Empty;
			}
		}

		/// <summary>
		/// The inverse of GetGridColumnName; a column of no subsystem gives Unknown. Disk columns
		/// give Disk.
		/// </summary>
		public static SubsystemType GetTypeFromGridColumn(string column)
		{
			if (column.StartsWith("!ic"))
			{
				try
				{
					return (SubsystemType)int.Parse(column.Substring(3), NumberFormatInfo.InvariantInfo);
				}
				catch (FormatException)
				{
					return SubsystemType.Unknown;
				}
			}
			foreach (SubsystemType type in Enum.GetValues(typeof(SubsystemType)))
			{
				if (type != SubsystemType.DiskTimePercent && GetGridColumnName(type).Equals(column) && column.Length > 0)
					return type;
			}
			return SubsystemType.Unknown;
		}

		/// <summary>
		/// Whether the type is one of AlarmData.NetworkAlarms.
		/// </summary>
		public static bool IsNetworkType(SubsystemType type)
		{
			return Array.IndexOf(AlarmData.NetworkAlarms, type) != -1;
		}

		#endregion
	}
}
