/*
 * Reads the profiles of several clients of a department into one DataSet. Each client is read from
 * the shard its id maps to, and the profiles and pieces are related at the end.
 */
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Profile
{
	/// <summary>
	/// Reads the system profiles of the given clients ("profile", with their text pieces in
	/// "profile_param", related by "ProfileParam").
	/// </summary>
	public class GetProfile : Query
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

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			DataSet ds = new DataSet();
			// Args is shared across clients; only @clientid is overwritten each turn.
			foreach (string clientId in ClientIds)
			{
				args["@clientid"] = clientId;
				// Clients may map to different shard tables, and ReadShard merges each result into
				// ds.
				QueryArgs.ReadShard(transaction, DataSources.Profile, "pxp_profile", DbUtil.GetTableIndex(clientId, ProfileData.TableCount),
					"profileid", "WHERE clientid=@clientid AND departmentid=@departmentid", args, ds, "profile");
			}
			// With no client ids, no table is read and an empty "profile" DataSet is returned.
			return QueryArgs.Relate(ds, "profile", "profileid", "ProfileParam");
		}
	}
}
