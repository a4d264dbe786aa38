using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.User
{
	/// <summary>
	/// Reads users with their parameters ("user" and "user_param", related by "UserParam").
	/// Each id that is set narrows the result; with none set, every user is read.
	/// </summary>
	public class GetUser : Query
	{
		public string UserId
		{
			get { return (string) GetParameter("userid"); }
			set { SetParameter("userid", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			string where = QueryArgs.Where(this, args, "userid", "departmentid");

			DataSet ds = transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_user " + where,
				DataSources.Configuration, transaction, "user", args);
			ds.Merge(transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_user_param " + where,
				DataSources.Configuration, transaction, "user_param", args));

			QueryArgs.Relate(ds, "UserParam", "user", "user_param", "userid", "departmentid");
			return ds;
		}
	}
}
