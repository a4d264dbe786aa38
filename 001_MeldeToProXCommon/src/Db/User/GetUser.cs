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
			ArrayList conditions = new ArrayList();
			if (HasParameter("userid"))
			{
				conditions.Add("(userid=@userid)");
				args["@userid"] = UserId;
			}
			if (HasParameter("departmentid"))
			{
				conditions.Add("(departmentid=@departmentid)");
				args["@departmentid"] = DepartmentId;
			}
			string where = GetWhereClause(conditions);

			DataSet ds = transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_user " + where,
				DataSources.Configuration, transaction, "user", args);
			ds.Merge(transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_user_param " + where,
				DataSources.Configuration, transaction, "user_param", args));

			DataTable user = ds.Tables["user"];
			DataTable param = ds.Tables["user_param"];
			ds.Relations.Add("UserParam",
				new DataColumn[] { user.Columns["userid"], user.Columns["departmentid"] },
				new DataColumn[] { param.Columns["userid"], param.Columns["departmentid"] }, false);
			return ds;
		}
	}
}
