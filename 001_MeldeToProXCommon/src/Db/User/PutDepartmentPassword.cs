/*
 * Replaces a department's stored password by wrapping and encoding it through ProXLicense, then
 * deleting any existing pxc_su_dept_pwd row for the department and inserting a new row with the
 * encoded value. Both statements run in the caller's transaction.
 */
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.License;
using MeldeTo.Util;


namespace MeldeTo.ProX.Common.Db.User
{
    public class PutDepartmentPassword : Query
    {
        private static readonly string _dataSource = DataSources.Configuration;

		#region Public Properties
        
		public string DepartmentId
        {
            get { return (string)GetParameter("departmentid"); }
            set { SetParameter("departmentid", value); }
        }
        
		public string Password
        {
            get { return (string)GetParameter("pwd"); }
            set { SetParameter("pwd", value); }
        }
        
		#endregion


		#region Public Methods

        public override DataSet Execute(StorageTransaction transaction)
        {
            // The plain password is DbUtil-encoded and stored under key pwd, and the license's
            // Encode output is what gets saved.
            ProXLicense lic = new ProXLicense();
            lic.Put("pwd", DbUtil.Encode(Password));
            string pwd = lic.Encode();

            StringBuilder buf = new StringBuilder();

            // Deleting first means the insert replaces the department's row rather than adding a
            // second one.
            buf.Append("DELETE FROM pxc_su_dept_pwd ");
            buf.Append("WHERE departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("'");

            transaction.DataStorage.ExecuteQuery(buf.ToString(), _dataSource, transaction);

            buf = new StringBuilder();
            buf.Append("INSERT INTO pxc_su_dept_pwd (departmentid, pwd) VALUES (");
            buf.Append("'").Append(DbUtil.Encode(DepartmentId)).Append("', ");
            buf.Append("'").Append(pwd).Append("')");

            transaction.DataStorage.ExecuteQuery(buf.ToString(), _dataSource, transaction);

            return null;
        }

		#endregion
	}
}
