using System;
using System.Collections;
using System.Data;
using System.Text;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// One alarm of a client: a row of pxl_alarm_N, its packet text from pxl_alarm_param_N and the
	/// state of each of its subsystems from pxl_alarm_time_N.
	/// </summary>
	[Serializable]
	public sealed class AlarmData : PacketData
	{
		/// <summary>
		/// The subsystem types that count as network alarms; every other type is a system alarm.
		/// </summary>
		public static readonly SubsystemType[] NetworkAlarms = new SubsystemType[] {
			SubsystemType.Network, SubsystemType.Server, SubsystemType.Site, SubsystemType.Internet,
			SubsystemType.WAN, SubsystemType.LAN, SubsystemType.LANPing, SubsystemType.Url,
			SubsystemType.Ica, SubsystemType.Icmp, SubsystemType.Snmp, SubsystemType.SnmpDevices,
			SubsystemType.NetworkProfileChanges
		};

		public static readonly AlarmType[] AlarmTypes = AlarmType.All;

		private int _alarmId = -1;
		private DateTime _creationTime;
		private string _timeStamp;
		private bool _isEnvironmental;
		private string _assignedUserId;
		private string _assignedDepartmentId;

		#region Properties

		public int AlarmId
		{
			get { return _alarmId; }
		}

		/// <summary>
		/// Server time.
		/// </summary>
		public DateTime CreationTime
		{
			get { return _creationTime; }
		}

		/// <summary>
		/// The agent's mark of the alarm, sent back when clearing it.
		/// </summary>
		public string TimeStamp
		{
			get { return _timeStamp; }
		}

		public bool IsEnvironmental
		{
			get { return _isEnvironmental; }
		}

		/// <summary>
		/// An alarm is cleared once none of its subsystems alarms any more.
		/// </summary>
		public bool IsCleared
		{
			get
			{
				foreach (AlarmSubsystemData sub in SubsystemData)
				{
					if (sub.IsAlarming)
						return false;
				}
				return true;
			}
		}

		/// <summary>
		/// True when it has subsystems and all are blacked out; setting it sets every subsystem.
		/// </summary>
		public bool IsBlackedOut
		{
			get
			{
				foreach (AlarmSubsystemData sub in SubsystemData)
				{
					if (!sub.IsBlackedOut)
						return false;
				}
				return _sub.Length > 0;
			}
			set
			{
				foreach (AlarmSubsystemData sub in SubsystemData)
					sub.IsBlackedOut = value;
			}
		}

		public string AssignedUserId
		{
			get { return _assignedUserId; }
			set { _assignedUserId = value; }
		}

		public string AssignedDepartmentId
		{
			get { return _assignedDepartmentId; }
			set { _assignedDepartmentId = value; }
		}

		public new AlarmSubsystemData[] SubsystemData
		{
			get
			{
				AlarmSubsystemData[] subs = new AlarmSubsystemData[_sub.Length];
				_sub.CopyTo(subs, 0);
				return subs;
			}
		}

		public bool IsCpuAlarm { get { return HasSubsystem(SubsystemType.CPU); } }
		public bool IsMemoryAlarm { get { return HasSubsystem(SubsystemType.Memory); } }
		public bool IsDiskAlarm { get { return HasSubsystem(SubsystemType.Disk); } }
		public bool IsThreadAlarm { get { return HasSubsystem(SubsystemType.Thread); } }
		public bool IsHandleAlarm { get { return HasSubsystem(SubsystemType.Handle); } }
		public bool IsRebootAlarm { get { return HasSubsystem(SubsystemType.Reboot); } }
		public bool IsNetworkAlarm { get { return HasSubsystem(SubsystemType.Network); } }
		public bool IsWANAlarm { get { return HasSubsystem(SubsystemType.WAN); } }
		public bool IsLANPingAlarm { get { return HasSubsystem(SubsystemType.LANPing); } }
		public bool IsIcaAlarm { get { return HasSubsystem(SubsystemType.Ica); } }
		public bool IsUrlAlarm { get { return HasSubsystem(SubsystemType.Url); } }
		public bool IsIcmpAlarm { get { return HasSubsystem(SubsystemType.Icmp); } }
		public bool IsSnmp { get { return HasSubsystem(SubsystemType.Snmp); } }
		public bool IsSnmpDevice { get { return HasSubsystem(SubsystemType.SnmpDevices); } }
		public bool IsPortAlarm { get { return HasSubsystem(SubsystemType.Port); } }
		public bool IsLogAlarm { get { return HasSubsystem(SubsystemType.Log); } }
		public bool IsMonitoredServiceAlarm { get { return HasSubsystem(SubsystemType.MonitoredService); } }
		public bool IsMonitoredProcessAlarm { get { return HasSubsystem(SubsystemType.MonitoredProcess); } }
		public bool IsProfileChangeAlarm { get { return HasSubsystem(SubsystemType.ProfileChange); } }
		public bool IsApplicationChangeAlarm { get { return HasSubsystem(SubsystemType.Application); } }
		public bool IsCitrixApplicationChangeAlarm { get { return HasSubsystem(SubsystemType.CitrixApplication); } }
		public bool IsApplicationCrashAlarm { get { return HasSubsystem(SubsystemType.ApplicationCrash); } }

		#endregion

		#region Constructors

		/// <summary>
		/// Reads a row of the "alarm" table with its "AlarmParam" and "AlarmTime" child rows. The
		/// param text is the packet form of the subsystems; each time row gives the state of one of
		/// them. A subsystem of the text without a time row counts as off since creation.
		/// </summary>
		private AlarmData(DataRow alarm)
		{
			_alarmId = Convert.ToInt32(alarm["alarmid"]);
			_clientId = DbUtil.Parse(alarm["clientid"]);
			_departmentId = DbUtil.Parse(alarm["departmentid"]);
			_creationTime = DbUtil.ParseDate(alarm["creationtime"]);
			_timeStamp = DbUtil.Parse(alarm["tmstmp"]);
			_isEnvironmental = DbUtil.ParseBool(alarm["environmental"]);
			_assignedUserId = DbUtil.Parse(alarm["assignedusr"]);
			_assignedDepartmentId = DbUtil.Parse(alarm["assigneddep"]);

			SubsystemData[] parsed = ParseSubsystems(PacketChunks.Join(alarm, "AlarmParam"));
			ArrayList subs = new ArrayList();
			if (alarm.Table.DataSet.Relations.Contains("AlarmTime"))
			{
				foreach (DataRow time in alarm.GetChildRows("AlarmTime"))
				{
					SubsystemType type = (SubsystemType)DbUtil.Parse(time["subsystem"])[0];
					string name = DbUtil.Parse(time["subsystemid"]);
					SubsystemData data = Find(parsed, type, name);
					subs.Add(new AlarmSubsystemData(this, type, name, data == null ? new Hashtable() : data.Fields,
						DbUtil.ParseDate(time["alroff"]), DbUtil.ParseBool(time["blackedout"])));
				}
			}
			foreach (SubsystemData data in parsed)
			{
				if (Find((SubsystemData[])subs.ToArray(typeof(SubsystemData)), data.Type, data.Name) == null)
					subs.Add(new AlarmSubsystemData(this, data.Type, data.Name, data.Fields, _creationTime, false));
			}
			_sub = (AlarmSubsystemData[])subs.ToArray(typeof(AlarmSubsystemData));
		}

		/// <summary>
		/// A copy of other holding only the given subsystem.
		/// </summary>
		private AlarmData(AlarmData other, AlarmSubsystemData sub) : base(other._clientId, other._departmentId)
		{
			_alarmId = other._alarmId;
			_creationTime = other._creationTime;
			_timeStamp = other._timeStamp;
			_isEnvironmental = other._isEnvironmental;
			_assignedUserId = other._assignedUserId;
			_assignedDepartmentId = other._assignedDepartmentId;
			_sub = new AlarmSubsystemData[] { new AlarmSubsystemData(this, sub) };
		}

		#endregion

		#region Subsystems

		public new AlarmSubsystemData GetSubsystem(SubsystemType type, string name)
		{
			return (AlarmSubsystemData)base.GetSubsystem(type, name);
		}

		public new AlarmSubsystemData[] GetSubsystems(SubsystemType type)
		{
			SubsystemData[] found = base.GetSubsystems(type);
			AlarmSubsystemData[] subs = new AlarmSubsystemData[found.Length];
			found.CopyTo(subs, 0);
			return subs;
		}

		/// <summary>
		/// One alarm per subsystem, each with the ids and times of this one.
		/// </summary>
		public AlarmData[] SplitBySubsystem()
		{
			AlarmData[] alarms = new AlarmData[_sub.Length];
			for (int i = 0; i < alarms.Length; i++)
				alarms[i] = new AlarmData(this, (AlarmSubsystemData)_sub[i]);
			return alarms;
		}

		private bool HasSubsystem(SubsystemType type)
		{
			return GetSubsystems(type).Length > 0;
		}

		private static SubsystemData Find(SubsystemData[] subs, SubsystemType type, string name)
		{
			foreach (SubsystemData sub in subs)
			{
				if (sub.Type == type && sub.Name.Equals(name))
					return sub;
			}
			return null;
		}

		#endregion

		#region Text

		/// <summary>
		/// A header with id, computer and creation time, then the body. Times are shown in the
		/// time of the offset's origin, i.e. server time less serverOffset.
		/// </summary>
		public string ToString(string clientName, TimeSpan serverOffset)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("Alarm ID: ").Append(_alarmId).Append('\n');
			sb.Append("Computer: ").Append(clientName).Append('\n');
			sb.Append("Created: ").Append(_creationTime.Subtract(serverOffset)).Append('\n');
			sb.Append("Status: ").Append(IsCleared ? "Cleared" : "Active").Append(IsEnvironmental ? " (environmental)" : string.Empty).Append('\n');
			sb.Append(AlarmStringBody(clientName, serverOffset));
			return sb.ToString();
		}

		/// <summary>
		/// One line per subsystem: what alarmed, the change it reports, the agent's message, and
		/// when it went off.
		/// </summary>
		public string AlarmStringBody(string clientName, TimeSpan serverOffset)
		{
			StringBuilder sb = new StringBuilder();
			foreach (AlarmSubsystemData sub in SubsystemData)
			{
				if (sb.Length > 0)
					sb.Append('\n');
				SubsystemDescription description = SubsystemName.GetSubsystemDescription(sub.Type);
				sb.Append(description == null ? sub.Type.ToString() : description.Label);
				if (sub.Name.Length > 0)
					sb.Append(" '").Append(sub.Name).Append('\'');
				sb.Append(" on ").Append(clientName);
				if (sub.Detail != SubsystemDetail.Other)
				{
					sb.Append(' ').Append(sub.Detail.ToString().ToLower());
					if (sub.OldValue.Length > 0)
						sb.Append(" from '").Append(sub.OldValue).Append('\'');
					if (sub.NewValue.Length > 0)
						sb.Append(" to '").Append(sub.NewValue).Append('\'');
				}
				string message = GetCustomAlarmMessage(sub.Type, sub.Name);
				if (message.Length > 0)
					sb.Append(": ").Append(message);
				if (sub.IsBlackedOut)
					sb.Append(" [marked normal]");
				if (!sub.IsAlarming)
					sb.Append(" (off since ").Append(sub.OffTime.Subtract(serverOffset)).Append(')');
			}
			return sb.ToString();
		}

		/// <summary>
		/// "information" for environmental alarms, "critical" while a subsystem alarms, otherwise
		/// "warning".
		/// </summary>
		public string GetSeverityString()
		{
			if (_isEnvironmental)
				return "information";
			return IsCleared ? "warning" : "critical";
		}

		/// <summary>
		/// The severity the alarm had when raised, whatever its state now.
		/// </summary>
		public string GetHistoricalSeverityString()
		{
			return _isEnvironmental ? "information" : "critical";
		}

		#endregion

		#region Readers

		public static AlarmData[] GetAlarmData(DataSet data)
		{
			return GetAlarmData(data, false);
		}

		/// <summary>
		/// One alarm per row of the "alarm" table. sortById orders them by descending id, the order
		/// the paging readers rely on.
		/// </summary>
		public static AlarmData[] GetAlarmData(DataSet data, bool sortById)
		{
			return (AlarmData[])GetAlarmAndDiagnosticData(data, sortById)[0];
		}

		/// <summary>
		/// {AlarmData[], DiagnosticData[]}, the diagnostics lined up with the alarms by index; an
		/// alarm without "AlarmDiag" rows gets an empty one.
		/// </summary>
		public static object[] GetAlarmAndDiagnosticData(DataSet data, bool sortById)
		{
			if (data == null || !data.Tables.Contains("alarm"))
				return new object[] { new AlarmData[0], new DiagnosticData[0] };
			DataTable table = data.Tables["alarm"];
			AlarmData[] alarms = new AlarmData[table.Rows.Count];
			DiagnosticData[] diags = new DiagnosticData[alarms.Length];
			int[] keys = new int[alarms.Length];
			for (int i = 0; i < alarms.Length; i++)
			{
				alarms[i] = new AlarmData(table.Rows[i]);
				diags[i] = new DiagnosticData(alarms[i].AlarmId, PacketChunks.Join(table.Rows[i], "AlarmDiag"));
				keys[i] = -alarms[i].AlarmId;
			}
			if (sortById)
			{
				int[] diagKeys = (int[])keys.Clone();
				Array.Sort(keys, alarms);
				Array.Sort(diagKeys, diags);
			}
			return new object[] { alarms, diags };
		}

		#endregion
	}
}
