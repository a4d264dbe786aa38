/*
 * For each client id it runs three statements in order in the caller's transaction: a delete of
 * the existing deferral for that client, department and subsystem, an insert of the new deferral,
 * and an insert into the history table under a freshly drawn id. One args table is shared by all
 * of them. The deferral time is taken once before the loop, so every history row written by one
 * call carries the same time.
 */
using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Alarm
{
	/// <summary>
	/// Defers the alarms of a subsystem (Any for all) of each client until ToTime, replacing an
	/// earlier deferral of the same subsystem, and records who deferred in
	/// pxc_deferred_history.
	/// </summary>
	public class PutDefer : Query
	{
		public string[] ClientIds
		{
			get { return (string[]) GetParameter("clientids"); }
			set { SetParameter("clientids", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string UserId
		{
			get { return (string) GetParameter("userid"); }
			set { SetParameter("userid", value); }
		}

		public SubsystemType Subsystem
		{
			get { return (SubsystemType) GetParameter("subsystem"); }
			set { SetParameter("subsystem", value); }
		}

		public DateTime ToTime
		{
			get { return (DateTime) GetParameter("totime"); }
			set { SetParameter("totime", value); }
		}

		public string Reason
		{
			get { return (string) GetParameter("reason", ""); }
			set { SetParameter("reason", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			args["@subsystem"] = ((char) Subsystem).ToString();
			args["@totime"] = DbUtil.Encode(ToTime);
			args["@reason"] = DbUtil.Parse(Reason);
			args["@userid"] = UserId;
			args["@deftime"] = DbUtil.Encode(DateTime.Now);
			foreach (string clientId in ClientIds)
			{
				args["@clientid"] = clientId;
				// A new history id is drawn for each client, so each client gets its own history
				// row; it is set before the statements so the history insert can bind it.
				args["@historyid"] = transaction.DataStorage.IdFactory.GetIndex(DataSources.Configuration, "pxc_deferred_history");
				// Deleting before inserting means a repeated call for the same client and
				// subsystem replaces the row instead of adding a second one; the match is on the
				// exact subsystem letter, so a deferral stored under Any and deferrals of single
				// subsystems are separate rows here.
				transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_deferred_alarm WHERE clientid=@clientid AND departmentid=@departmentid AND subsystem=@subsystem",
					DataSources.Configuration, transaction, "deferred", args);
				transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_deferred_alarm (clientid, departmentid, subsystem, totime, reason) " +
					"VALUES (@clientid, @departmentid, @subsystem, @totime, @reason)", DataSources.Configuration, transaction, "deferred", args);
				transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_deferred_history (historyid, clientid, departmentid, subsystem, userid, totime, reason, deftime) " +
					"VALUES (@historyid, @clientid, @departmentid, @subsystem, @userid, @totime, @reason, @deftime)",
					DataSources.Configuration, transaction, "deferred", args);
			}
			return null;
		}
	}
}
