/*
 * The trend table is split over TrendData.TableCount shards. With client ids given, each client's
 * shard index is derived from its id and read with an extra client filter; without them, every
 * shard is read. All reads fill one DataSet, whose trend rows are then related to their parameter
 * rows. Both time bounds are inclusive.
 */
using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Trend
{
	/// <summary>
	/// Reads the historical trend samples of a department between two times ("trend", with their
	/// text pieces in "trend_param", related by "TrendParam"), of the given clients or, with
	/// none given, of all clients.
	/// </summary>
	public class GetHistoricalTrend : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string[] ClientIds
		{
			get { return (string[]) GetParameter("clientids"); }
			set { SetParameter("clientids", value); }
		}

		public DateTime BeginTime
		{
			get { return (DateTime) GetParameter("begintime"); }
			set { SetParameter("begintime", value); }
		}

		public DateTime EndTime
		{
			get { return (DateTime) GetParameter("endtime"); }
			set { SetParameter("endtime", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			args["@begintime"] = DbUtil.Encode(BeginTime);
			args["@endtime"] = DbUtil.Encode(EndTime);
			string where = "WHERE departmentid=@departmentid AND updtime>=@begintime AND updtime<=@endtime";

			DataSet ds = new DataSet();
			if (HasParameter("clientids"))
			{
				foreach (string clientId in ClientIds)
				{
					// Only @clientid changes between passes; the department and time bounds in
					// args stay as set above.
					args["@clientid"] = clientId;
					QueryArgs.ReadShard(transaction, DataSources.Historical, "pxh_trend", DbUtil.GetTableIndex(clientId, TrendData.TableCount),
						"trendid", where + " AND clientid=@clientid", args, ds, "trend");
				}
			}
			else
			{
				// Without clients every shard index is scanned, for example 0, 1, 2 and 3 when
				// TableCount is 4.
				for (int i = 0; i < TrendData.TableCount; i++)
				{
					QueryArgs.ReadShard(transaction, DataSources.Historical, "pxh_trend", i, "trendid", where, args, ds, "trend");
				}
			}
			return QueryArgs.Relate(ds, "trend", "trendid", "TrendParam");
		}
	}
}
