/*
 * Reads client configuration rows from the configuration data source, optionally filtered by
 * client id and department id, and returns them in a DataSet table named client_config.
 */
using System.Collections;
using System.Data;
using System.Text;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.ConfigurationGroup 
{
	public class GetClientConfiguration : Query 
	{
		private static readonly string _dataSource = DataSources.Configuration;

		#region Properties ...
		// Required = { string : clientid }
		public string ClientId { get { return (string) GetParameter("clientid"); } set { SetParameter("clientid", value); } }

		// Required = { string : departmentid }
		public string DepartmentId { get { return (string) GetParameter("departmentid"); } set { SetParameter("departmentid", value); } }
		#endregion
	
		#region Query Implementation ...
		public override DataSet Execute(StorageTransaction transaction) 
		{
			// create an arraylist and add conditions with logical and operator
			ArrayList conds = new ArrayList();
			// Each filter is added only when its parameter was set, so either id may be omitted;
			// values pass through DbUtil.Encode before being placed inside quotes.
			if (HasParameter("clientid"))
				// encode and remove spaces
				conds.Add("clientid='" + DbUtil.Encode(ClientId) + "'");
			if (HasParameter("departmentid"))
				// encode and remove spaces
				conds.Add("departmentid='" + DbUtil.Encode(DepartmentId) + "'");


			StringBuilder query = new StringBuilder();

			query.Append("SELECT * FROM pxc_client_config ");		
			query.Append(GetWhereClause(conds));
			// Sorting by clientid then ppos keeps each client's rows together in position order.
			query.Append(" ORDER BY clientid, ppos ASC");

			DataSet client_config  = transaction.DataStorage.ExecuteQuery(query.ToString(), GetClientConfiguration._dataSource, transaction, "client_config");
			return client_config;
		}
    #endregion
	}
}
