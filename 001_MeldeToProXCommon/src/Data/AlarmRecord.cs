using System;
using System.Collections;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// One alarm episode of one subsystem, for duration statistics and alarm lists. Records sort
	/// by duration.
	/// </summary>
	public sealed class AlarmRecord : IComparable
	{
		private AlarmData _alarmData;
		private AlarmSubsystemData _subsystem;
		private string _object;
		private TimeSpan _duration;

		private AlarmRecord(AlarmSubsystemData subsystem, DateTime now, Hashtable clientNames)
		{
			_alarmData = (AlarmData)subsystem.PacketData;
			_subsystem = subsystem;
			// Connectivity alarms name the other machine by its client id.
			string clientName = clientNames == null ? null : (string)clientNames[subsystem.Object];
			_object = clientName == null ? subsystem.Object : clientName;
			_duration = subsystem.GetDuration(now);
		}

		public AlarmData AlarmData { get { return _alarmData; } }
		public string ClientId { get { return _alarmData.ClientId; } }
		public SubsystemType Type { get { return _subsystem.Type; } }
		public string Name { get { return _subsystem.Name; } }
		public string Object { get { return _object; } }
		public string Instance { get { return _subsystem.Instance; } }
		public SubsystemDetail Detail { get { return _subsystem.Detail; } }
		public string NewValue { get { return _subsystem.NewValue; } }
		public string OldValue { get { return _subsystem.OldValue; } }
		public bool IsBlackedout { get { return _subsystem.IsBlackedOut; } }

		/// <summary>
		/// From the alarm's creation until the subsystem went off, or until now while it alarms.
		/// </summary>
		public TimeSpan Duration { get { return _duration; } }

		/// <summary>
		/// Events (environmental alarms and the descriptive subsystems, such as a reboot or a
		/// change) happen once and have no meaningful duration.
		/// </summary>
		public bool IsOneTime
		{
			get
			{
				if (_alarmData.IsEnvironmental)
					return true;
				SubsystemDescription description = SubsystemName.GetSubsystemDescription(_subsystem.Type);
				return description != null && description.SubsystemClass == SubsystemClass.Descriptive;
			}
		}

		public int CompareTo(object obj)
		{
			return _duration.CompareTo(((AlarmRecord)obj)._duration);
		}

		/// <summary>
		/// The records of one subsystem: a subsystem is alarmed once per alarm, so this is a
		/// single record. clientNames maps client ids to names.
		/// </summary>
		public static AlarmRecord[] GetAlarmRecords(AlarmSubsystemData subsystem, DateTime now, Hashtable clientNames)
		{
			return new AlarmRecord[] { new AlarmRecord(subsystem, now, clientNames) };
		}
	}
}
