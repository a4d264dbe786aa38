/*
 * The user row is inserted first, then the parameters are written by two shared helpers that
 * UpdateUser also calls. GetUserArgs builds the key and column arguments common to insert and
 * update. PutUserParameters rewrites the parameter rows from the user's current parameter names.
 */
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.User
{
	/// <summary>
	/// Inserts a user into pxc_user, with its parameters in pxc_user_param. Role and client type
	/// are stored as their enum numbers.
	/// </summary>
	public class AddUser : Query
	{
		public UserData UserData
		{
			get { return (UserData) GetParameter("user"); }
			set { SetParameter("user", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = GetUserArgs(UserData);
			// Only the insert writes logintime; GetUserArgs leaves it out so an update keeps the
			// stored value.
			args["@logintime"] = DbUtil.Encode(UserData.LastLoginTime);
			transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_user (userid, departmentid, pwd, roleid, typeid, enabled, logintime) " +
				"VALUES (@userid, @departmentid, @pwd, @roleid, @typeid, @enabled, @logintime)",
				DataSources.Configuration, transaction, "user", args);
			PutUserParameters(UserData, transaction);
			return null;
		}

		internal static Hashtable GetUserArgs(UserData user)
		{
			Hashtable args = new Hashtable();
			args["@userid"] = user.UserId;
			args["@departmentid"] = user.Department;
			args["@pwd"] = user.Password;
			args["@roleid"] = (int) user.Role;
			args["@typeid"] = (int) user.Type;
			args["@enabled"] = user.Enabled;
			return args;
		}

		/// <summary>
		/// Replaces the stored parameters of the user with the ones it holds now.
		/// </summary>
		internal static void PutUserParameters(UserData user, StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@userid"] = user.UserId;
			args["@departmentid"] = user.Department;
			// All old parameter rows of this user are deleted first, so a parameter no longer in
			// UserData also disappears from the table.
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_user_param WHERE userid=@userid AND departmentid=@departmentid",
				DataSources.Configuration, transaction, "user_param", args);

			foreach (string name in user.ParameterNames)
			{
				// The args table is reused for each parameter: @userid and @departmentid stay, and
				// only the name and value change per insert.
				args["@pname"] = name;
				args["@pvalue"] = user[name];
				transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_user_param (userid, departmentid, pname, pvalue) " +
					"VALUES (@userid, @departmentid, @pname, @pvalue)", DataSources.Configuration, transaction, "user_param", args);
			}
		}
	}
}
