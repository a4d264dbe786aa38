using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Report
{
	/// <summary>
	/// Lists the report types (typeid, description) from pxc_report_type.
	/// </summary>
	public class GetReportType : Query
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			return transaction.DataStorage.ExecuteQuery("SELECT typeid, description FROM pxc_report_type",
				DataSources.Configuration, transaction, "report_type", new Hashtable());
		}
	}
}
