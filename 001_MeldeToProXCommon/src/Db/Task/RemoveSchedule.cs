/*
 * Deletes one schedule by id within the caller's transaction, removing its parameter rows before
 * the schedule row itself.
 */
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Task
{
	/// <summary>
	/// Deletes a schedule with its parameters.
	/// </summary>
	public class RemoveSchedule : Query
	{
		public int ScheduleId
		{
			get { return (int) GetParameter("scheduleid"); }
			set { SetParameter("scheduleid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@scheduleid"] = ScheduleId;
			// Parameters go first, so no parameter row is left behind for a schedule that no
			// longer exists.
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxo_schedule_param WHERE scheduleid=@scheduleid",
				DataSources.Local, transaction, "schedule", args);
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxo_schedule WHERE scheduleid=@scheduleid",
				DataSources.Local, transaction, "schedule", args);
			return null;
		}
	}
}
