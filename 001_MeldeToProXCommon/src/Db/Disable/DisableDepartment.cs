/*
 * Marks a whole department as disabled by replacing its pxc_disable rows with one row whose
 * customer and client ids are empty and whose disable flag is 1, all inside the caller's
 * transaction.
 */
using System.Text;
using System.Data;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Disable
{
	public class DisableDepartment : Query
	{
		public string DepartmentId
		{
			get { return (string)GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

        public override DataSet Execute(StorageTransaction transaction)
        {
			StringBuilder b = new StringBuilder();
			// Deleting every existing row for the department first, including any per-customer or
			// per-client ones, leaves exactly one row after each call.
			b.Append("DELETE FROM pxc_disable ");
			b.Append("WHERE departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("'");
			transaction.DataStorage.ExecuteQuery(b.ToString(), DataSources.Configuration, transaction);

			b = new StringBuilder();
			b.Append("INSERT INTO pxc_disable (departmentid, customerid, clientid, disable) VALUES (");
			b.Append("'").Append(DbUtil.Encode(DepartmentId)).Append("', ");
			b.Append("'', '', 1)");
			transaction.DataStorage.ExecuteQuery(b.ToString(), DataSources.Configuration, transaction);

			return null;
        }
	}
}
