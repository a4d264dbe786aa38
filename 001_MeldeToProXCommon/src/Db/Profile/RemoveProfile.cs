/*
 * Deletes a client's system profile and its text pieces from the shard its client id maps to.
 */
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Profile
{
	/// <summary>
	/// Deletes the system profile of a client with its text pieces.
	/// </summary>
	public class RemoveProfile : Query
	{
		public string ClientId
		{
			get { return (string) GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			// The same shard index as GetProfile uses, so the delete finds the tables the profile
			// was read from.
			int table = DbUtil.GetTableIndex(ClientId, ProfileData.TableCount);
			Hashtable args = new Hashtable();
			args["@clientid"] = ClientId;
			args["@departmentid"] = DepartmentId;
			string where = " WHERE clientid=@clientid AND departmentid=@departmentid";
			// The pieces are deleted first, because their subquery finds profileid through the
			// profile rows. Deleting those first would leave the pieces unmatched.
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxp_profile_param_" + table + " WHERE profileid IN (SELECT profileid FROM pxp_profile_" + table + where + ")",
				DataSources.Profile, transaction, "profile", args);
			// Both deletes run in the caller's transaction.
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxp_profile_" + table + where, DataSources.Profile, transaction, "profile", args);
			return null;
		}
	}
}
