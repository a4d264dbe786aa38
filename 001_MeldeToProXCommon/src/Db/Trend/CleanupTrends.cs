/*
 * Removes trend data updated before ExpireTime: first from each numbered live trend table, then
 * from each historical trend table together with that table's parameter rows.
 */
using System;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Trend
{
	public class CleanupTrends : Query
	{
		public DateTime ExpireTime
		{
			get { return (DateTime)GetParameter("exp"); }
			set { SetParameter("exp", value); }
		}

        public override DataSet Execute(StorageTransaction transaction)
        {
			// Each table number gets its own transaction, committed before the next one starts, so
			// a failure rolls back and rethrows only the current table's delete while earlier
			// tables stay cleaned.
			for (int tableno = 0; tableno < TrendData.TableCount; tableno++)
			{
				StorageTransaction tran = transaction.DataStorage.BeginTransaction();
				try
				{
					tran.DataStorage.ExecuteQuery("DELETE FROM pxl_trend_" + tableno + " WHERE updtime < '" + DbUtil.Encode(ExpireTime) + "'", DataSources.Live);
					transaction.DataStorage.Commit(tran);
				}
				catch
				{
					transaction.DataStorage.Rollback(tran);
					throw;
				}
			}

			for (int tableno = 0; tableno < TrendData.TableCount; tableno++)
			{
				//1) delete all data of expired trends from trend parameter table
				StorageTransaction tran = transaction.DataStorage.BeginTransaction();
				try
				{
					// Parameter rows are deleted first, selected through the trend rows that are
					// still present; deleting the trends first would leave this subquery matching
					// nothing.
					tran.DataStorage.ExecuteQuery("DELETE FROM pxh_trend_param_" + tableno + " WHERE trendid IN (SELECT trendid FROM  pxh_trend_" + tableno + " WHERE updtime < '" + DbUtil.Encode(ExpireTime) + "')", DataSources.Historical);
					//2) delete all expired trends
					tran.DataStorage.ExecuteQuery("DELETE FROM pxh_trend_" + tableno + " WHERE updtime < '" + DbUtil.Encode(ExpireTime) + "'", DataSources.Historical);
					transaction.DataStorage.Commit(tran);
				}
				catch
				{
					transaction.DataStorage.Rollback(tran);
					throw;
				}
			}

			return null;
        }
	}
}
