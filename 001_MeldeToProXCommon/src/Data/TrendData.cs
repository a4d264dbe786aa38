using System;
using System.Collections;
using System.Data;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Trend statistics of a client's subsystems: the live trend (pxl_trend_i, one row set per
	/// subsystem) or one historical sample (pxh_trend_i with its pxh_trend_param_i text).
	/// </summary>
	[Serializable]
	public sealed class TrendData : PacketData
	{
		/// <summary>
		/// Number of pxl_trend_i / pxh_trend_i shards.
		/// </summary>
		public static readonly int TableCount = 10;

		private DateTime _updateTime;

		public DateTime UpdateTime
		{
			get { return _updateTime; }
		}

		public TrendData(string clientId, string departmentId) : base(clientId, departmentId)
		{
			_updateTime = DateTime.Now;
		}

		/// <summary>
		/// Deep copy.
		/// </summary>
		public TrendData(TrendData other) : base(other)
		{
			_updateTime = other._updateTime;
		}

		/// <summary>
		/// A trend packet: client\0department\0update time\0 and the subsystem records.
		/// </summary>
		public TrendData(Packet pkt)
		{
			try
			{
				string[] strings = pkt.GetStrings();
				_clientId = strings[0];
				_departmentId = strings[1];
				_updateTime = DbUtil.ParseDate(strings[2]);
				ParseSubsystems(strings, 3);
			}
			catch (Exception e)
			{
				throw new MalformedPacketException(pkt, e);
			}
		}

		private TrendData(string clientId, string departmentId, DateTime updateTime, string text) : base(clientId, departmentId)
		{
			_updateTime = updateTime;
			ParseSubsystems(text.Split(new char[1]), 0);
		}

		/// <summary>
		/// One TrendData per client of the live rows (clientid, departmentid, subsystem,
		/// subsystemid, ppos, pvalue, updtime); its update time is the latest of its rows.
		/// </summary>
		public static TrendData[] GetLiveTrendData(DataSet data)
		{
			if (data.Tables.Count == 0)
				return new TrendData[0];
			// client\0department -> subsystem\0name -> rows
			Hashtable clients = new Hashtable();
			Hashtable times = new Hashtable();
			ArrayList order = new ArrayList();
			foreach (DataRow row in data.Tables[0].Rows)
			{
				string clientKey = DbUtil.Parse(row["clientid"]) + "\0" + DbUtil.Parse(row["departmentid"]);
				Hashtable subs = (Hashtable)clients[clientKey];
				if (subs == null)
				{
					subs = new Hashtable();
					clients[clientKey] = subs;
					order.Add(clientKey);
				}
				string subKey = DbUtil.Parse(row["subsystem"]) + "\0" + DbUtil.Parse(row["subsystemid"]);
				ArrayList rows = (ArrayList)subs[subKey];
				if (rows == null)
				{
					rows = new ArrayList();
					subs[subKey] = rows;
				}
				rows.Add(row);
				DateTime updTime = DbUtil.ParseDate(row["updtime"]);
				if (times[clientKey] == null || updTime.CompareTo((DateTime)times[clientKey]) > 0)
					times[clientKey] = updTime;
			}
			TrendData[] result = new TrendData[order.Count];
			for (int i = 0; i < result.Length; i++)
			{
				string clientKey = (string)order[i];
				string text = string.Empty;
				foreach (ArrayList rows in ((Hashtable)clients[clientKey]).Values)
					text += PacketChunks.Join((DataRow[])rows.ToArray(typeof(DataRow)));
				string[] ids = clientKey.Split('\0');
				result[i] = new TrendData(ids[0], ids[1], (DateTime)times[clientKey], text);
			}
			return result;
		}

		/// <summary>
		/// One TrendData per row of the "trend" table (trendid, clientid, departmentid, updtime),
		/// its text from the "TrendParam" child rows.
		/// </summary>
		public static TrendData[] GetHistoricalTrendData(DataSet data)
		{
			if (!data.Tables.Contains("trend"))
				return new TrendData[0];
			DataRowCollection rows = data.Tables["trend"].Rows;
			TrendData[] result = new TrendData[rows.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = new TrendData(DbUtil.Parse(rows[i]["clientid"]), DbUtil.Parse(rows[i]["departmentid"]),
					DbUtil.ParseDate(rows[i]["updtime"]), PacketChunks.Join(rows[i], "TrendParam"));
			}
			return result;
		}
	}
}
