using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.HighWaterMark
{
	/// <summary>
	/// Reads the NFR (trial) licence usage of a department from pxc_high_water_mark_nfr, newest
	/// first, up to TimeStamp.
	/// </summary>
	public class GetNfrHighWaterMark : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public DateTime TimeStamp
		{
			get { return (DateTime) GetParameter("timestamp"); }
			set { SetParameter("timestamp", UsageData.GetTimeStamp(value)); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			args["@timestamp"] = DbUtil.Encode(TimeStamp);
			return transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_high_water_mark_nfr WHERE departmentid=@departmentid " +
				"AND timestamp<=@timestamp ORDER BY timestamp DESC", DataSources.Configuration, transaction, "highwatermark", args);
		}

		/// <summary>
		/// Returns the latest NFR usage up to the metering period of date, stamped with that
		/// period, or an empty usage when there is none.
		/// </summary>
		public static UsageData GetUsage(string departmentId, DateTime date, StorageTransaction transaction)
		{
			GetNfrHighWaterMark query = new GetNfrHighWaterMark();
			query.DepartmentId = departmentId;
			query.TimeStamp = date;

			UsageData[] usage = UsageData.GetUsageData(transaction.DataStorage.ExecuteQuery(query, transaction));
			if (usage.Length == 0) return new UsageData(departmentId, query.TimeStamp);
			usage[0].TimeStamp = query.TimeStamp;
			return usage[0];
		}
	}
}
