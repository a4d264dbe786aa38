/*
 * Builds trend records from database rows and exposes the statistics of one parsed subsystem.
 * GetLiveTrendData groups the rows of the first table by client and department, then by subsystem
 * and subsystem id, and joins their pvalue text. It passes each group to the constructor, which
 * requires the text to parse into exactly one subsystem. The statistic properties read numbered
 * fields of that subsystem and fall back to zero when a field cannot be parsed.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
    [Serializable]
    public sealed class LiveTrendData : PacketData
	{
		private DateTime _updateTime;

		public DateTime UpdateTime
		{
			get { return _updateTime; }
		}

		public SubsystemType Type
		{
			get { return _sub[0].Type; }
		}
		
		public string Name
		{
			get { return _sub[0].Name; }
		}
		
		public string Object
		{
			get { return _sub[0].Object; }
		}
		
		public string Instance
		{
			get { return _sub[0].Instance; }
		}

		public double Average
		{
			get 
			{
				try
				{
					// Field "4" holds the average; any exception from the lookup or from parsing
					// with invariant culture lands in the empty catch, so the value becomes 0
					// instead of throwing.
					return double.Parse(_sub[0]["4"], NumberFormatInfo.InvariantInfo);
				}
					// ReSharper disable EmptyGeneralCatchClause
				catch
				{
				}
				return 0;
                // ReSharper restore EmptyGeneralCatchClause
            }
		}
		
		public double Min
		{
			get
			{
				try
				{
					return double.Parse(_sub[0]["2"], NumberFormatInfo.InvariantInfo);
				}
					// ReSharper disable EmptyGeneralCatchClause
				catch
				{
				}
				return 0;
                // ReSharper restore EmptyGeneralCatchClause
            }
		}
		
		public double Max
		{
			get
			{
				try
				{
					return double.Parse(_sub[0]["3"], NumberFormatInfo.InvariantInfo);
				}
					// ReSharper disable EmptyGeneralCatchClause
				catch
				{
				}
				return 0;
                // ReSharper restore EmptyGeneralCatchClause
            }
		}
		
		public double StdDev
		{
			get 
			{
				try
				{
					return double.Parse(_sub[0]["5"], NumberFormatInfo.InvariantInfo);
				}
					// ReSharper disable EmptyGeneralCatchClause
				catch
				{
				}
				return 0;
                // ReSharper restore EmptyGeneralCatchClause
            }
		}
		
		public int Count
		{
			get 
			{
				try
				{
					// Field "0" is parsed as an integer, so a fractional text such as "3.5" fails
					// and yields 0.
					return int.Parse(_sub[0]["0"], NumberFormatInfo.InvariantInfo);
				}
					// ReSharper disable EmptyGeneralCatchClause
				catch
				{
				}
				return 0;
                // ReSharper restore EmptyGeneralCatchClause
            }
		}

		public LiveTrendData(string clientId, string department, DateTime updateTime, string data) : base(clientId, department)
		{
			SubsystemData[] sub = ParseSubsystems(data);
			// Zero or several subsystems are rejected here, because every property indexes _sub[0]
			// and ignores any others.
			if (sub.Length != 1) throw new ArgumentException("Data must contain a single, coded, subsystem: " + data);
			
            _updateTime = updateTime;
			_sub = sub;
		}
		
		public static LiveTrendData[] GetLiveTrendData(DataSet data)
		{
			// A DataSet with no tables gives an empty array; a first table with no rows reaches
			// the same result through the empty loops below.
			if (data.Tables.Count == 0)
			{
				return new LiveTrendData[0];
			}

			//
			// [clientid+departmentid] /-> [subsystem+id] /-> StringBuilder
			//
			Hashtable packets = new Hashtable();
			Hashtable updTimes = new Hashtable();
			
			foreach (DataRow row in data.Tables[0].Rows)
			{
				string clientid = DbUtil.Parse(row["clientid"]);
				string dept = DbUtil.Parse(row["departmentid"]);
				// The null character joins the two ids into one key and is split on again below to
				// recover client and department.
				string clientKey = clientid + "\0" + dept;

                string subsystem = DbUtil.Parse(row["subsystem"]);
                string subsystemid = DbUtil.Parse(row["subsystemid"]);
                string subsystemKey = subsystem + "\0" + subsystemid;

                Hashtable clients = (Hashtable)packets[clientKey];
                if (clients == null)
				{
					clients = new Hashtable();
					packets.Add(clientKey, clients);
				}

                StringBuilder subs = (StringBuilder)clients[subsystemKey];
                if (subs == null)
				{
					subs = new StringBuilder();
					clients.Add(subsystemKey, subs);
				}
				// Rows of the same group are appended in row order with no separator, e.g. pvalue
				// "a" then "b" gives "ab" for the constructor to parse.
				subs.Append(DbUtil.Parse(row["pvalue"]));

                // Each row overwrites the time for its group, so the last row read sets the
                // group's update time.
                updTimes[clientKey + "\0" + subsystemKey] = DbUtil.ParseDate(row["updtime"]);
			}

			//
			// Create the LiveTrendData array to return
			//
			ArrayList list = new ArrayList(101);
			
			// Hashtable enumeration has no defined order, so the returned array is not sorted by
			// client or subsystem.
			foreach (object obj in packets.Keys)
			{
				string clientKey = (string) obj;
				string[] str = clientKey.Split('\0');
                Hashtable clients = (Hashtable)packets[clientKey];
				
				foreach (object sub in clients.Keys)
				{
					string subsystemKey = (string) sub;
					StringBuilder subs = (StringBuilder) clients[subsystemKey];
					DateTime updTime = (DateTime) updTimes[clientKey + "\0" + subsystemKey];
					list.Add(new LiveTrendData(str[0], str[1], updTime, subs.ToString()));
				}
			}

			return (LiveTrendData[]) list.ToArray(typeof(LiveTrendData));
		}
	}
}
