/*
 * Gathers alarm records from one or more alarms and answers duration statistics over them,
 * filtered by whether one-time and blacked-out records count. The constructor flattens alarms,
 * optionally split per subsystem, into AlarmRecord objects. Statistics are computed once per
 * filter combination into a TrendedData and kept in a four-slot cache. The Min/Max alarm lookups
 * reuse those cached values and then rescan the records for exact matches.
 */
using System;
using System.Collections;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	public class AlarmRecordList : IEnumerable
	{
		/// <summary>
		/// Flat list of every AlarmRecord; it is filled only in the constructor, so the cached
		/// statistics never go stale and are never cleared.
		/// </summary>
		private ArrayList _records = new ArrayList();
		/// <summary>
		/// One lazily built TrendedData per filter combination; the slot index is 2 for
		/// includeOneTime plus 1 for includeBlackedOut.
		/// </summary>
		TrendedData [] _cache = new TrendedData[4];

		public AlarmRecordList(AlarmData alarm, DateTime now, Hashtable clientNames)
			: this(new AlarmData[]{alarm}, now, clientNames, false) {}

		public AlarmRecordList(AlarmData alarm, DateTime now, Hashtable clientNames, bool split)
			: this(new AlarmData[]{alarm}, now, clientNames, split) {}

		public AlarmRecordList(AlarmData [] alarm, DateTime now, Hashtable clientNames)
			: this(alarm, now, clientNames, false) {}

		/// <summary>
		/// With split set, each alarm is first broken into its SplitBySubsystem results; either way
		/// every subsystem entry of every resulting alarm contributes its records.
		/// </summary>
		public AlarmRecordList(AlarmData [] alarm, DateTime now, Hashtable clientNames, bool split)
		{
			ArrayList alarms = new ArrayList();
			if (split)
			{
				for(int i = 0; i < alarm.Length; i++)
				{
					alarms.AddRange( alarm[i].SplitBySubsystem() );
				}
			}
			else
			{
				alarms.AddRange(alarm);
			}

			foreach(AlarmData ad in alarms)
			{
				foreach(AlarmSubsystemData alarmsubsys in ad.SubsystemData)
				{
					_records.AddRange( AlarmRecord.GetAlarmRecords( alarmsubsys, now, clientNames ) );
				}
			}
		}

		public int GetCount(bool includeOneTime, bool includeBlackedOut)
		{
			TrendedData cache = GetCache(includeOneTime, includeBlackedOut);
			return cache.Count;
		}

		public TimeSpan GetAverageDuration(bool includeOneTime, bool includeBlackedOut)
		{
			TrendedData cache = GetCache(includeOneTime, includeBlackedOut);
			// TrendedData holds durations as tick counts in doubles, so each statistic is rounded
			// to whole ticks before it becomes a TimeSpan; e.g. an average of 15000000.4 ticks
			// gives 1.5 seconds.
			return new TimeSpan((long)Math.Round(cache.Average));
		}

		public TimeSpan GetMinDuration(bool includeOneTime, bool includeBlackedOut)
		{
			TrendedData cache = GetCache(includeOneTime, includeBlackedOut);
			return new TimeSpan((long)Math.Round(cache.Min));
		}

		public TimeSpan GetMaxDuration(bool includeOneTime, bool includeBlackedOut)
		{
			TrendedData cache = GetCache(includeOneTime, includeBlackedOut);
			return new TimeSpan((long)Math.Round(cache.Max));
		}

		public TimeSpan GetStdDevDuration(bool includeOneTime, bool includeBlackedOut)
		{
			TrendedData cache = GetCache(includeOneTime, includeBlackedOut);
			return new TimeSpan((long)Math.Round(cache.StandardDeviation));
		}

		/// <summary>
		/// Returns every record whose duration equals the cached minimum, so ties yield several
		/// records, after applying the same two filters used to build that minimum.
		/// </summary>
		public AlarmRecord [] GetMinDurationAlarm(bool includeOneTime, bool includeBlackedOut)
		{
			ArrayList list = new ArrayList(_records.Count);
			TimeSpan min = GetMinDuration(includeOneTime, includeBlackedOut);
			foreach(AlarmRecord ar in _records)
			{
				if(!includeBlackedOut && ar.IsBlackedout)
				{
					continue;
				}
				if(!includeOneTime && ar.IsOneTime)
				{
					continue;
				}
				if(ar.Duration.Equals(min))
				{
					list.Add(ar);
				}
			}
			return (AlarmRecord [])list.ToArray(typeof(AlarmRecord));
		}

		/// <summary>
		/// Mirrors GetMinDurationAlarm against the cached maximum.
		/// </summary>
		public AlarmRecord [] GetMaxDurationAlarm(bool includeOneTime, bool includeBlackedOut)
		{
			ArrayList list = new ArrayList(_records.Count);
			TimeSpan max = GetMaxDuration(includeOneTime, includeBlackedOut);
			foreach(AlarmRecord ar in _records)
			{
				if(!includeBlackedOut && ar.IsBlackedout)
				{
					continue;
				}
				if(!includeOneTime && ar.IsOneTime)
				{
					continue;
				}
				if(ar.Duration.Equals(max))
				{
					list.Add(ar);
				}
			}
			return (AlarmRecord [])list.ToArray(typeof(AlarmRecord));
		}

		/// <summary>
		/// Filters the same way as the statistics, then orders the result by AlarmRecord's own
		/// IComparable implementation.
		/// </summary>
		public AlarmRecord [] GetSortedListByDuration(bool includeOneTime, bool includeBlackedOut)
		{
			ArrayList list = new ArrayList(_records.Count);
			foreach(AlarmRecord ar in _records)
			{
				if(!includeBlackedOut && ar.IsBlackedout)
				{
					continue;
				}
				if(!includeOneTime && ar.IsOneTime)
				{
					continue;
				}
				list.Add(ar);
			}
			list.Sort();
			return (AlarmRecord [])list.ToArray(typeof(AlarmRecord));
		}

		/// <summary>
		/// The indexer, Count and the enumerator all see every record, ignoring the one-time and
		/// blacked-out filters.
		/// </summary>
		public AlarmRecord this[int idx] { get { return (AlarmRecord)_records[idx]; } }

		public int Count { get { return _records.Count; } }

		public IEnumerator GetEnumerator()
		{
			return _records.GetEnumerator();
		}

		#region Caching
		/// <summary>
		/// Example: includeOneTime true and includeBlackedOut false select slot 2, computed on
		/// first request and reused afterwards.
		/// </summary>
		private TrendedData GetCache(bool includeOneTime, bool includeBlackedOut)
		{
			if(includeOneTime)
			{
				if(includeBlackedOut)
				{
					if(_cache[3] == null) _cache[3] = ComputeCache(true, true);
					return _cache[3];
				}
				else
				{
					if(_cache[2] == null) _cache[2] = ComputeCache(true, false);
					return _cache[2];
				}
			}
			else
			{
				if(includeBlackedOut)
				{
					if(_cache[1] == null) _cache[1] = ComputeCache(false, true);
					return _cache[1];
				}
				else
				{
					if(_cache[0] == null) _cache[0] = ComputeCache(false, false);
					return _cache[0];
				}
			}
		}

		/// <summary>
		/// Skips blacked-out and one-time records as the flags require and feeds each remaining
		/// duration's ticks as one sample.
		/// </summary>
		private TrendedData ComputeCache(bool includeOneTime, bool includeBlackedOut)
		{
			TrendedData data = new TrendedData();
			foreach(AlarmRecord ar in _records)
			{
				if(!includeBlackedOut && ar.IsBlackedout) continue;
				if(!includeOneTime && ar.IsOneTime) continue;
				data.AddSample(ar.Duration.Ticks);
			}
			return data;
		}
		#endregion
	}
}
