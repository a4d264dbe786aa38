using System.Data;
using System.Text;
using MeldeTo.ProX.Common.License;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.User{
	/// <summary>
	/// Describes all query needed to remove a user.
	/// </summary>
	public class RemoveUser : Query {

		#region Confidential (Methods/static)

		/// <summary>
		/// Datasource value
		/// </summary>
		private static readonly string _dataSource = DataSources.Configuration;

		#endregion

		#region Parameters

		/// <summary>
		/// Id of the user that has to be removed by the query.
		/// </summary>
		public string UserId{
			get{ return (string)GetParameter("userid");}
			set{ SetParameter("userid", value);}}

		/// <summary>
		/// Id of department which user has to be removed by the query.
		/// </summary>
		public string DepartmentId{
			get{ return (string)GetParameter("departmentid");}
			set{ SetParameter("departmentid", value);}}

		#endregion

		#region Query

		/// <summary>
		/// Executes a query.
		/// </summary>
		/// <param name="transaction">Transaction to execute query.</param>
		/// <returns>Query results.</returns>
		public override DataSet Execute(StorageTransaction transaction){
			// Compose command
			StringBuilder sb = new StringBuilder();
			sb.Append("DELETE FROM pxc_user ");
			// Both ids are passed through DbUtil.Encode before being placed inside the quoted
			// literals; any new condition must be encoded the same way.
			sb.Append("WHERE userid='"+DbUtil.Encode(UserId)+"' ");
			sb.Append("AND departmentid='"+DbUtil.Encode(DepartmentId)+"'");
			
			// Runs inside the caller's transaction against the configuration data source; the
			// method always returns null because a delete yields no rows.
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);
				
			return null;}

		#endregion
	}
}
