using System;
using System.Collections;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// One subsystem of an alarm with its state: it alarms until it gets an off time
	/// (pxl_alarm_time.alroff), and it may be blacked out (marked normal).
	/// </summary>
	[Serializable]
	public sealed class AlarmSubsystemData : SubsystemData
	{
		private DateTime _offTime;
		private bool _isBlackedOut;

		public AlarmSubsystemData(AlarmData alarm, SubsystemType type, string name, Hashtable fields, DateTime offTime, bool isBlackedOut)
			: base(alarm, type, name, fields)
		{
			_offTime = offTime;
			_isBlackedOut = isBlackedOut;
		}

		internal AlarmSubsystemData(AlarmData alarm, AlarmSubsystemData other)
			: this(alarm, other.Type, other.Name, new Hashtable(other.Fields), other._offTime, other._isBlackedOut)
		{
		}

		/// <summary>
		/// DbUtil.NOT_SET while the subsystem alarms.
		/// </summary>
		public DateTime OffTime
		{
			get { return _offTime; }
			set { _offTime = value; }
		}

		public bool IsAlarming
		{
			get { return _offTime.Equals(DbUtil.NOT_SET); }
		}

		public bool IsBlackedOut
		{
			get { return _isBlackedOut; }
			set { _isBlackedOut = value; }
		}

		/// <summary>
		/// From the alarm's creation until now, or until the off time once it is off.
		/// </summary>
		public TimeSpan Duration
		{
			get { return GetDuration(DateTime.Now); }
		}

		internal TimeSpan GetDuration(DateTime now)
		{
			DateTime end = IsAlarming ? now : _offTime;
			TimeSpan duration = end.Subtract(((AlarmData)PacketData).CreationTime);
			return duration.Ticks < 0 ? TimeSpan.Zero : duration;
		}

		#region Change details

		/// <summary>
		/// Only the change subsystems carry a detail; they share the added, removed and old/new
		/// field keys, so the profile keys stand for all of them. Other keys use the same letters,
		/// which is why the type is checked first.
		/// </summary>
		internal SubsystemDetail Detail
		{
			get
			{
				switch (Type)
				{
					case SubsystemType.Application:
					case SubsystemType.CitrixApplication:
					case SubsystemType.ProfileChange:
					case SubsystemType.RegistryChange:
					case SubsystemType.NetworkProfileChanges:
					case SubsystemType.MonitoredService:
					case SubsystemType.SnmpDevices:
						break;
					default:
						return SubsystemDetail.Other;
				}
				if (this[SubsystemField.ProfileChangedItemOld] != null || this[SubsystemField.ProfileChangedItemNew] != null)
					return SubsystemDetail.Changed;
				if (this[SubsystemField.ProfileAddedItem] != null)
					return SubsystemDetail.Added;
				if (this[SubsystemField.ProfileRemovedItem] != null)
					return SubsystemDetail.Removed;
				return SubsystemDetail.Other;
			}
		}

		internal string NewValue
		{
			get
			{
				if (Detail == SubsystemDetail.Changed)
					return this[SubsystemField.ProfileChangedItemNew] + string.Empty;
				if (Detail == SubsystemDetail.Added)
					return this[SubsystemField.ProfileAddedItem];
				return string.Empty;
			}
		}

		internal string OldValue
		{
			get
			{
				if (Detail == SubsystemDetail.Changed)
					return this[SubsystemField.ProfileChangedItemOld] + string.Empty;
				if (Detail == SubsystemDetail.Removed)
					return this[SubsystemField.ProfileRemovedItem];
				return string.Empty;
			}
		}

		#endregion
	}
}
