/*
 * Reads the metadata row of one client from the department's own pxc_metadata_custom_N table.
 */
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Db.Department;

namespace MeldeTo.ProX.Common.Db.Meta
{
	/// <summary>
	/// Reads the metadata row of a client ("metadata", from pxc_metadata_custom_N), whose columns
	/// are named by pxc_mapping.
	/// </summary>
	public class GetClientMetadata : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string ClientId
		{
			get { return (string) GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			int deptCode = GetDepartmentCode.GetCode(DepartmentId, transaction);
			// A department code of -1 gives an empty "metadata" result instead of a query against
			// a table with no department code in its name.
			if (deptCode == -1) return CreateDataSet("metadata");

			Hashtable args = new Hashtable();
			args["@clientid"] = ClientId;
			// The table name carries the department code, so it is concatenated, while the client
			// id is bound.
			return transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_metadata_custom_" + deptCode + " WHERE clientid=@clientid",
				DataSources.Configuration, transaction, "metadata", args);
		}
	}
}
