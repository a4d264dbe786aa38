/*
 * Builds one DELETE for all the given clients through an IN list and runs it against the
 * configuration source. Unless the subsystem is Any, the delete is narrowed to that one subsystem.
 */
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db.Alarm
{
	/// <summary>
	/// Ends the deferral of a subsystem for each client; SubsystemType.Any ends every deferral
	/// of those clients.
	/// </summary>
	public class RemoveDefer : Query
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

		public SubsystemType Subsystem
		{
			get { return (SubsystemType) GetParameter("subsystem", SubsystemType.Any); }
			set { SetParameter("subsystem", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			// With no clients there is nothing to delete, so no statement is built or run.
			if (ClientIds.Length == 0) return null;
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			string sql = "DELETE FROM pxc_deferred_alarm WHERE departmentid=@departmentid AND clientid IN " +
				QueryArgs.InList(args, "clientid", ClientIds);
			// An unset subsystem reads back as Any, so by default the subsystem filter is left off
			// and every deferral of the listed clients in the department is removed.
			if (Subsystem != SubsystemType.Any)
			{
				sql += " AND subsystem=@subsystem";
				args["@subsystem"] = ((char) Subsystem).ToString();
			}
			transaction.DataStorage.ExecuteQuery(sql, DataSources.Configuration, transaction, "deferred", args);
			return null;
		}
	}
}
