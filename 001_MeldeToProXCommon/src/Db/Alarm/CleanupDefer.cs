/*
 * Purges pxc_deferred_alarm rows whose department no longer exists in pxc_department or whose
 * totime has passed, and returns no data.
 */
using System;
using System.Data;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Alarm
{
	public class CleanupDefer : Query
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			// Remove deferred alarms of deleted departments from the deferred table
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_deferred_alarm WHERE departmentid NOT IN (SELECT departmentid FROM pxc_department)", DataSources.Configuration);

			// The cutoff is the local current time, so a row whose totime is exactly now is kept.
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_deferred_alarm WHERE (totime < '" + DbUtil.Encode(DateTime.Now) + "')", DataSources.Configuration, transaction);
			return null;
		}
	}
}
