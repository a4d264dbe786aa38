/*
 * Reads high-water-mark rows for one department from the configuration data source, newest
 * timestamp first, optionally limited to rows at or before a given timestamp. GetUsage normalises
 * the date with UsageData.GetTimeStamp and runs this query in either a caller's transaction or its
 * own. It returns the newest matching row, restamped with the requested stamp. If no row matches,
 * it returns a new UsageData for the department and stamp.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.Data;
namespace MeldeTo.ProX.Common.Db.HighWaterMark {
	public class GetHighWaterMark : Query {
		static private readonly string _dataSource = DataSources.Configuration;
		
		public string DepartmentId {
			get {
				return (string) GetParameter("departmentid");
			}
			set {
				SetParameter("departmentid", value);
			}
		}

    public DateTime TimeStamp {
      get {
        return (DateTime)GetParameter("timestamp");
      }
      set {
        // The value is stored after UsageData.GetTimeStamp has normalised it, not as passed in.
        SetParameter("timestamp", MeldeTo.ProX.Common.Data.UsageData.GetTimeStamp(value));
      }
    }

		public override DataSet Execute(StorageTransaction transaction) {

			// build read query

			ArrayList queryatts = new ArrayList();
			queryatts.Add("departmentid='" + DbUtil.Encode(DepartmentId) + "'");
      // The timestamp condition is added only once TimeStamp has been set; otherwise every row for
      // the department is returned.
      if (HasParameter("timestamp"))
        queryatts.Add("timestamp <='" + DbUtil.Encode(TimeStamp) + "'");

			StringBuilder query = new StringBuilder();
			query.Append("SELECT * FROM pxc_high_water_mark ");
			query.Append(Query.GetWhereClause(queryatts));
      // Descending order puts the latest row at or before the timestamp first, which GetUsage
      // relies on by taking element 0.
      query.Append("ORDER BY timestamp DESC");
			
			return transaction.DataStorage.ExecuteQuery(query.ToString(), _dataSource, transaction, "highwatermark");
		}

    /// <summary>
    /// Opens and commits its own transaction. On any exception it rolls back and rethrows the
    /// original.
    /// </summary>
    static public UsageData GetUsage(string departmentId, DateTime date, IDataStorage db) {
      StorageTransaction trans = null;
      try {
        trans = db.BeginTransaction();
        UsageData usage = GetUsage(departmentId, date, trans);
        db.Commit(trans);
        // Clearing trans after the commit stops the catch block from rolling back a transaction
        // that has already been committed.
        trans = null;

        return usage;
      }
      catch {
        if (trans != null) {
          db.Rollback(trans);
          trans = null;
        }
        throw;
      }
    }

    static public UsageData GetUsage(string departmentId, DateTime date, StorageTransaction trans) {
      DateTime stamp = UsageData.GetTimeStamp(date);

      GetHighWaterMark query = new GetHighWaterMark();
      query.DepartmentId = departmentId;
      query.TimeStamp = stamp;

      UsageData[] requests = UsageData.GetUsageData(trans.DataStorage.ExecuteQuery(query, trans));
      if (requests.Length == 0)
        return new UsageData(departmentId, stamp);

      // A row older than the requested period is returned under the requested stamp, so the caller
      // sees the period it asked for.
      requests[0].TimeStamp = stamp;
      return requests[0];
    }
	}
}
