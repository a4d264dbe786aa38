/*
 * Reads all pxc_mapping rows whose departmentid equals DepartmentId from the configuration data
 * source and returns them as a DataSet table named mapping.
 */
using System.Data;
using System.Text;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Meta
{
	public class GetMapping : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

		public string DepartmentId
		{
			get { return (string)GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}
		
		public override DataSet Execute(StorageTransaction transaction)
		{
			StringBuilder query = new StringBuilder();
		
			query.Append("SELECT * FROM pxc_mapping ");
			// DepartmentId is run through DbUtil.Encode before it is quoted into the WHERE clause.
			query.Append("WHERE departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("'");

			return transaction.DataStorage.ExecuteQuery(query.ToString(), _dataSource, transaction, "mapping");
		}
	}
}
