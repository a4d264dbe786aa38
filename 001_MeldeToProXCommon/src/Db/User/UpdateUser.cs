using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db.User
{
	/// <summary>
	/// Rewrites password, role, client type, enabled flag and parameters of an existing user. The
	/// last login time is left as stored.
	/// </summary>
	public class UpdateUser : Query
	{
		public UserData UserData
		{
			get { return (UserData) GetParameter("user"); }
			set { SetParameter("user", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = AddUser.GetUserArgs(UserData);
			transaction.DataStorage.ExecuteQuery("UPDATE pxc_user SET pwd=@pwd, roleid=@roleid, typeid=@typeid, enabled=@enabled " +
				"WHERE userid=@userid AND departmentid=@departmentid", DataSources.Configuration, transaction, "user", args);
			AddUser.PutUserParameters(UserData, transaction);
			return null;
		}
	}
}
