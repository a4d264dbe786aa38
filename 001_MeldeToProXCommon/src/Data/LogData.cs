using System;
using System.Data;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Event log entries of a client, one subsystem per log (pxl_log_i with its pxl_log_param_i
	/// text).
	/// </summary>
	[Serializable]
	public sealed class LogData : PacketData
	{
		/// <summary>
		/// Number of pxl_log_i shards.
		/// </summary>
		public static readonly int TableCount = 10;

		private DateTime _updateTime;

		public DateTime UpdateTime
		{
			get { return _updateTime; }
		}

		/// <summary>
		/// A log packet: client\0department\0update time\0 and one subsystem record per log.
		/// </summary>
		public LogData(Packet pkt)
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

		private LogData(DataRow log) : base(DbUtil.Parse(log["clientid"]), DbUtil.Parse(log["departmentid"]))
		{
			_updateTime = DbUtil.ParseDate(log["updtime"]);
			ParseSubsystems(PacketChunks.Join(log, "LogParam").Split(new char[1]), 0);
		}

		/// <summary>
		/// One LogData per row of the "log" table (logid, clientid, departmentid, logname,
		/// updtime), its text from the "LogParam" child rows.
		/// </summary>
		public static LogData[] GetLogData(DataSet data)
		{
			if (!data.Tables.Contains("log"))
				return new LogData[0];
			DataRowCollection rows = data.Tables["log"].Rows;
			LogData[] result = new LogData[rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new LogData(rows[i]);
			return result;
		}
	}
}
