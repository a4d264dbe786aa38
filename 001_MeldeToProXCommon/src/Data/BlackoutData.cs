using System;
using System.Collections;
using System.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A "marked normal" rule (a row of pxc_blackout): alarms of a client's subsystem that match
	/// it are blacked out when they are raised within a window around a repeating reference time.
	/// The subsystem part of the rule is matched as an exclusion pattern is.
	/// </summary>
	[Serializable]
	public sealed class BlackoutData
	{
		private int _blackoutId = -1;
		private string _clientId;
		private string _departmentId;
		private ExcludedEntryNew _pattern;
		private DateTime _referenceTime;
		private DayOfWeek _dayOfWeek;
		private int _before;
		private int _after;
		private Period _period;

		/// <summary>
		/// before and after are minutes on either side of the reference time; for weekly rules
		/// the day comes from dayOfWeek. Texts are compared ignoring case unless caseSensitive.
		/// </summary>
		public BlackoutData(string clientId, string departmentId, SubsystemType type, string obj, string instance,
			SubsystemDetail detail, string newValue, string oldValue, bool caseSensitive, DateTime referenceTime,
			DayOfWeek dayOfWeek, int before, int after, Period period)
		{
			_clientId = clientId;
			_departmentId = departmentId;
			_pattern = new ExcludedEntryNew(type, obj, instance, detail, newValue, oldValue, caseSensitive);
			_referenceTime = referenceTime;
			_dayOfWeek = dayOfWeek;
			_before = before;
			_after = after;
			_period = period;
		}

		private BlackoutData(DataRow row)
			: this(DbUtil.Parse(row["clientid"]), DbUtil.Parse(row["departmentid"]),
			(SubsystemType)Convert.ToInt32(row["subsystem"]), DbUtil.Parse(row["subsystemobj"]),
			DbUtil.Parse(row["subsysteminstance"]), (SubsystemDetail)Convert.ToInt32(row["detail"]),
			DbUtil.Parse(row["newvalue"]), DbUtil.Parse(row["oldvalue"]), false, DbUtil.ParseDate(row["reftime"]),
			(DayOfWeek)Convert.ToInt32(row["dayofweek"]), Convert.ToInt32(row["before"]), Convert.ToInt32(row["after"]),
			(Period)Convert.ToInt32(row["repeat"]))
		{
			_blackoutId = Convert.ToInt32(row["boid"]);
		}

		#region Properties

		/// <summary>
		/// -1 until the rule is stored.
		/// </summary>
		public int BlackoutId { get { return _blackoutId; } set { _blackoutId = value; } }
		public string ClientId { get { return _clientId; } set { _clientId = value; } }
		public string DepartmentId { get { return _departmentId; } }
		public SubsystemType Type { get { return _pattern.Type; } }
		public string Object { get { return _pattern.Object; } }
		public string Instance { get { return _pattern.Instance; } }
		public SubsystemDetail Detail { get { return _pattern.Detail; } }
		public string NewValue { get { return _pattern.NewValue; } }
		public string OldValue { get { return _pattern.OldValue; } }
		public DateTime ReferenceTime { get { return _referenceTime; } }
		public DayOfWeek DayOfWeek { get { return _dayOfWeek; } }
		public int Before { get { return _before; } }
		public int After { get { return _after; } }
		public Period Period { get { return _period; } }

		/// <summary>
		/// The subsystem name the rule is for, built from object and instance.
		/// </summary>
		public string Name
		{
			get { return Instance == null || Instance.Length == 0 ? Object : SubsystemName.GetCompositeName(Object, Instance); }
		}

		#endregion

		#region Matching

		/// <summary>
		/// Whether any rule blacks out the subsystem of the alarm raised at departmentTime.
		/// </summary>
		public static bool IsBlackedOut(AlarmData alarm, DateTime departmentTime, AlarmSubsystemData subsystem, BlackoutData[] rules)
		{
			foreach (BlackoutData rule in rules)
			{
				if (rule.Matches(alarm, subsystem) && rule.IsInWindow(departmentTime))
					return true;
			}
			return false;
		}

		private bool Matches(AlarmData alarm, AlarmSubsystemData subsystem)
		{
			return ExcludedEntryNew.Matches(_clientId, alarm.ClientId, false)
				&& ExcludedEntryNew.Matches(_departmentId, alarm.DepartmentId, false)
				&& _pattern.Matches(subsystem);
		}

		/// <summary>
		/// Whether time lies within Before minutes ahead of, or After minutes past, an occurrence
		/// of the reference time. The occurrence in the period of time and the ones next to it are
		/// tried, so windows crossing a period boundary work.
		/// </summary>
		private bool IsInWindow(DateTime time)
		{
			DateTime occurrence = GetOccurrence(time);
			for (int step = -1; step <= 1; step++)
			{
				DateTime at = Shift(occurrence, step);
				if (time.CompareTo(at.AddMinutes(-_before)) >= 0 && time.CompareTo(at.AddMinutes(_after)) <= 0)
					return true;
			}
			return false;
		}

		/// <summary>
		/// The occurrence of the reference time in the hour, day, week, month or year of time.
		/// </summary>
		private DateTime GetOccurrence(DateTime time)
		{
			TimeSpan timeOfDay = _referenceTime.TimeOfDay;
			switch (_period)
			{
				case Period.Hourly:
					return time.Date.AddHours(time.Hour).AddMinutes(_referenceTime.Minute).AddSeconds(_referenceTime.Second);
				case Period.Weekly:
					return time.Date.AddDays(_dayOfWeek - time.DayOfWeek).Add(timeOfDay);
				case Period.Monthly:
					return new DateTime(time.Year, time.Month, Math.Min(_referenceTime.Day, DateTime.DaysInMonth(time.Year, time.Month))).Add(timeOfDay);
				case Period.Yearly:
					return new DateTime(time.Year, _referenceTime.Month, Math.Min(_referenceTime.Day, DateTime.DaysInMonth(time.Year, _referenceTime.Month))).Add(timeOfDay);
				default:
					return time.Date.Add(timeOfDay);
			}
		}

		private DateTime Shift(DateTime occurrence, int step)
		{
			switch (_period)
			{
				case Period.Hourly: return occurrence.AddHours(step);
				case Period.Weekly: return occurrence.AddDays(7 * step);
				case Period.Monthly: return occurrence.AddMonths(step);
				case Period.Yearly: return occurrence.AddYears(step);
				default: return occurrence.AddDays(step);
			}
		}

		#endregion

		#region Readers

		/// <summary>
		/// One rule per row of the first table (pxc_blackout columns).
		/// </summary>
		public static BlackoutData[] GetBlackoutData(DataSet data)
		{
			if (data.Tables.Count == 0)
				return new BlackoutData[0];
			DataRowCollection rows = data.Tables[0].Rows;
			BlackoutData[] result = new BlackoutData[rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new BlackoutData(rows[i]);
			return result;
		}

		/// <summary>
		/// Rules that mark each subsystem of the alarm normal for each of the clients, around the
		/// alarm's creation time.
		/// </summary>
		public static BlackoutData[] GetBlackoutData(AlarmData alarm, int before, int after, Period period, IList clientIds)
		{
			ArrayList rules = new ArrayList();
			foreach (string clientId in clientIds)
			{
				foreach (AlarmSubsystemData sub in alarm.SubsystemData)
				{
					rules.Add(new BlackoutData(clientId, alarm.DepartmentId, sub.Type, sub.Object, sub.Instance, sub.Detail,
						sub.NewValue, sub.OldValue, false, alarm.CreationTime, alarm.CreationTime.DayOfWeek, before, after, period));
				}
			}
			return (BlackoutData[])rules.ToArray(typeof(BlackoutData));
		}

		#endregion
	}
}
