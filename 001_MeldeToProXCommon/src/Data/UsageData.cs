using System;
using System.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// The peak number of agents of each licence kind and of customer users a department had in
	/// one metering period (a row of pxc_high_water_mark or pxc_high_water_mark_nfr).
	/// </summary>
	[Serializable]
	public sealed class UsageData
	{
		private string _departmentId;
		private DateTime _timeStamp;
		private int _networkDeviceCount;
		private int _serverManagementCount;
		private int _serverMonitoringCount;
		private int _serverMonitoringAndManagementCount;
		private int _workstationManagementCount;
		private int _workstationMonitoringCount;
		private int _workstationMonitoringAndManagementCount;
		private int _standaloneCount;
		private int _customerUserCount;

		/// <summary>
		/// All counts start at zero.
		/// </summary>
		public UsageData(string departmentId, DateTime timeStamp)
		{
			_departmentId = departmentId;
			_timeStamp = timeStamp;
		}

		private UsageData(DataRow row) : this(DbUtil.Parse(row["departmentid"]), DbUtil.ParseDate(row["timestamp"]))
		{
			_customerUserCount = Convert.ToInt32(row["customercount"]);
			_networkDeviceCount = Convert.ToInt32(row["network"]);
			_serverMonitoringAndManagementCount = Convert.ToInt32(row["server_mon_man"]);
			_serverMonitoringCount = Convert.ToInt32(row["server_mon"]);
			_serverManagementCount = Convert.ToInt32(row["server_man"]);
			_workstationMonitoringAndManagementCount = Convert.ToInt32(row["works_mon_man"]);
			_workstationMonitoringCount = Convert.ToInt32(row["works_mon"]);
			_workstationManagementCount = Convert.ToInt32(row["works_man"]);
			_standaloneCount = Convert.ToInt32(row["standalone"]);
		}

		public string DepartmentId { get { return _departmentId; } }
		public DateTime TimeStamp { get { return _timeStamp; } set { _timeStamp = value; } }
		public int NetworkDeviceCount { get { return _networkDeviceCount; } set { _networkDeviceCount = value; } }
		public int ServerManagementCount { get { return _serverManagementCount; } set { _serverManagementCount = value; } }
		public int ServerMonitoringCount { get { return _serverMonitoringCount; } set { _serverMonitoringCount = value; } }
		public int ServerMonitoringAndManagementCount { get { return _serverMonitoringAndManagementCount; } set { _serverMonitoringAndManagementCount = value; } }
		public int WorkstationManagementCount { get { return _workstationManagementCount; } set { _workstationManagementCount = value; } }
		public int WorkstationMonitoringCount { get { return _workstationMonitoringCount; } set { _workstationMonitoringCount = value; } }
		public int WorkstationMonitoringAndManagementCount { get { return _workstationMonitoringAndManagementCount; } set { _workstationMonitoringAndManagementCount = value; } }
		public int StandaloneCount { get { return _standaloneCount; } set { _standaloneCount = value; } }
		public int CustomerUserCount { get { return _customerUserCount; } set { _customerUserCount = value; } }

		/// <summary>
		/// Usage is metered per calendar month, so every time of a month maps to its first day.
		/// </summary>
		public static DateTime GetTimeStamp(DateTime time)
		{
			return new DateTime(time.Year, time.Month, 1);
		}

		/// <summary>
		/// One UsageData per row of the first table, in row order.
		/// </summary>
		public static UsageData[] GetUsageData(DataSet data)
		{
			if (data.Tables.Count == 0)
				return new UsageData[0];
			DataRowCollection rows = data.Tables[0].Rows;
			UsageData[] result = new UsageData[rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new UsageData(rows[i]);
			return result;
		}
	}
}
