/*
 * Deletes status rows in the configuration data source whose department no longer exists in
 * pxc_department, running inside the caller's transaction and returning no data.
 */
using System.Text;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Client
{
	public class CleanupClientStatus : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

        public override DataSet Execute(StorageTransaction transaction)
        {
			StringBuilder sb = new StringBuilder();

			sb.Append("DELETE FROM pxc_status ");
			sb.Append("WHERE departmentid NOT IN (SELECT departmentid FROM pxc_department)");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);

			return null;
        }

	}
}
