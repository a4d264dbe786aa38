using System;
using System.Data;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;


namespace MeldeTo.ProX.Common.Db.Profile
{
	/// <summary>
	/// This purges all profile records in the database that are older than
	/// the specified expire time.
	/// 
	/// The resulting data set its not usable.
	/// </summary>
	public class CleanupProfile : Query
	{
		/// <summary>
		/// Purges profile records with an UpdateTime older than this point in time.
		/// </summary>
		public DateTime ExpireTime
		{
			get { return (DateTime) GetParameter("exp"); }
			set { SetParameter("exp", value); }
		}


		/// <summary>
		/// Execute the query.
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction)
		{
			// Profile records span ProfileData.TableCount tables. With 4 these are pxp_profile_0
			// to pxp_profile_3. Rows stamped exactly at ExpireTime are kept.
			for (int i=0; i<ProfileData.TableCount; i++)
			{
				transaction.DataStorage.ExecuteQuery(
					"DELETE FROM pxp_profile_" + i + " WHERE updtime< '" + DbUtil.Encode(ExpireTime) + "'",
					DataSources.Profile);
			}
			// Callers get no data set back.
			return null;
		}
	}
}
