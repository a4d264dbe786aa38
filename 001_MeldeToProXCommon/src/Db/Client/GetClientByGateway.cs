using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;


namespace MeldeTo.ProX.Common.Db.Client
{
	/// <summary>
	/// Use this query to get all the clients registered by one gateway.  This is not
	/// normally used to find out if a client has been registered before.  It is only
	/// used when a gateway is not responding and must be removed, so the associated
	/// clients are removed as well.
	/// </summary>
	public class GetClientByGateway : Query
	{
		/// <summary>
		/// The department to get clients frome
		/// </summary>
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		/// <summary>
		/// The gateway to find clients for.
		/// </summary>
		public string GatewayId
		{
			get { return (string) GetParameter("gw"); }
			set { SetParameter("gw", value); }
		}


		/// <summary>
		/// An unknown department gives an empty "client" data set.
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction)
		{
			// Check department.
			int departmentCode = GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
			if (departmentCode == -1) return CreateDataSet("client");


			// Get the client id's from the gateway.
			StringBuilder sql = new StringBuilder();
			// The gateway id is stored in the department's custom metadata table, joined to
			// pxc_client on client id.
			sql.Append("SELECT pxc_client.clientid, pxc_client.agttype, pxagentip FROM pxc_client, pxc_metadata_custom_").Append(departmentCode).Append(" ");
			// The department filter applies to pxc_client. The metadata table is chosen by the
			// department code.
			sql.Append("WHERE pxc_client.departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("' ");
			sql.Append("AND pxc_metadata_custom_").Append(departmentCode).Append(".pxgatewayid='").Append(DbUtil.Encode(GatewayId)).Append("' ");
			sql.Append("AND pxc_client.clientid=pxc_metadata_custom_").Append(departmentCode).Append(".clientid");
			return transaction.DataStorage.ExecuteQuery(sql.ToString(), DataSources.Configuration, transaction, "client");
		}
	}
}
