/*
 * Lists the distinct customer values from a department's own custom metadata table, whose name
 * ends in the department's numeric code. If the department is unknown, shown by code -1, an empty
 * data set named metadata is returned and no query runs.
 */
using System.Data;
using System.Text;

namespace MeldeTo.ProX.Common.Db.Meta
{
	/// <summary>
	/// Returns customers who registered metadata for department
	/// </summary>
	public class GetCustomers : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

		public string DepartmentId {
			get { return (string) base.GetParameter("departmentid"); }
			set { base.SetParameter("departmentid", value); }
		}
		
		public override DataSet Execute(StorageTransaction transaction)
		{
			int departmentCode = Department.GetDepartmentCode.GetCode(this.DepartmentId, transaction.DataStorage);
			if (departmentCode == -1) { return Query.CreateDataSet("metadata"); }
			
			StringBuilder sb = new StringBuilder();
			// For example, department code 7 reads from pxc_metadata_custom_7.
			sb.Append("SELECT DISTINCT customer FROM pxc_metadata_custom_").Append(departmentCode);
			return transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction, "metadata");
		}
	}
}
