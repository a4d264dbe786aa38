using System.Data;
using System.Text;

using MeldeTo.ProX.Common.License;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.User{
	/// <summary>
	/// Describes all query needed to store the system administrator password in the database.
	/// </summary>
	public class PutSysadminPassword : Query {

		#region Parameters

		/// <summary>
		/// New administrator password.
		/// </summary>
		public string Password{
			get{return (string)GetParameter("pwd");}
			set{SetParameter("pwd", value);}}

		#endregion

		#region Confidental (Methods/static)

		/// <summary>
		/// Datasource value
		/// </summary>
		private static readonly string _dataSource = DataSources.Configuration;

		#endregion

		#region Query

		/// <summary>
		/// Executes a query.
		/// </summary>
		/// <param name="transaction">Transaction to execute query.</param>
		/// <returns>Query results.</returns>
		public override DataSet Execute(StorageTransaction transaction){
			// Encode password and save to db
			ProXLicense info = new ProXLicense();
			// The password is encoded for the database and then packed into a license record,
			// whose encoded form is what gets stored.
			info.Put("pwd", DbUtil.Encode(Password));

			// Save info
			string enc = info.Encode();
			// The table keeps a single password row: all existing rows are cleared before the
			// insert, and both statements share the caller's transaction so a failed insert can
			// roll back the delete.
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_su_pwd", _dataSource, transaction);
			StringBuilder sb = new StringBuilder();
			sb.Append("INSERT INTO pxc_su_pwd (pwd) VALUES (");
			// The encoded record is inserted as a quoted literal without further escaping.
			sb.Append("'").Append(enc).Append("')");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);

			// Finish
			return null;}

		#endregion
	}
}
