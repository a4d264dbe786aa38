/*
 * Runs a single DELETE on pxc_blackout keyed by the blackout id in the caller's transaction and
 * returns no data; an id that matches no row deletes nothing.
 */
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Blackout
{
	/// <summary>
	/// Deletes one blackout rule.
	/// </summary>
	public class RemoveBlackout : Query
	{
		public int BlackoutId
		{
			get { return (int) GetParameter("boid"); }
			set { SetParameter("boid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@boid"] = BlackoutId;
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_blackout WHERE boid=@boid",
				DataSources.Configuration, transaction, "blackout", args);
			return null;
		}
	}
}
