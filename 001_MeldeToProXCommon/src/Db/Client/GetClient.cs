/*
 * Builds and runs a SELECT on pxc_client whose WHERE clause holds one condition per set parameter,
 * so unset filters are left out. Each property stores its value in the inherited parameter store
 * under a fixed key, and Execute checks those keys with HasParameter. Results come back from the
 * configuration source as a table named client.
 */
using System.Data;
using System.Collections;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.License;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Client
{	
	/// <summary>
	/// For gettting client(s).
	/// </summary>
	public class GetClient : NolockQuery
	{
        private static readonly string _dataSource = DataSources.Configuration;

		#region Public Properties
        
		public string DepartmentId
        {
            get { return (string)GetParameter("departmentid"); }
            set { SetParameter("departmentid", value); }
        }

		public string ClientId
		{
			get { return (string)GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		public bool SummaryOnly
		{
			get { return (bool)GetParameter("sum", false); }
			set { SetParameter("sum", value); }
		}

		public string ServerId
		{
			get { return (string)GetParameter("serverid"); }
			set { SetParameter("serverid", value); }
		}

		/// <summary>
		/// Gets the customer tag, if any, for this client.
		/// </summary>
		public string CustomerId
		{
			get { return (string)GetParameter("customer"); }
			set { SetParameter("customer", value); }
		}

		/// <summary>
		/// Return whether the client is virtual.
		/// </summary>
		public bool IsVirtual
		{
			get { return (bool)GetParameter("isvirtual"); }
			set { SetParameter("isvirtual", value); }
		}

		/// <summary>
		/// Gets the ID of the virtual client's master.
		/// </summary>
		public string MasterId
		{
			get { return (string)GetParameter("masterid"); }
			set { SetParameter("masterid", value); }
		}

		#endregion


		public override DataSet Execute(StorageTransaction transaction)
		{
			// SELECT * FROM pxc_client
			// [WHERE <departmentid>...]
			// [WHERE <clientid>...]
			// [WHERE <customer>...]
			// [WHERE <isvirtual>]
			// [WHERE <masterid>]
			ArrayList conditions = new ArrayList();

			if (HasParameter("departmentid"))
				conditions.Add("pxc_client.departmentid='" + DbUtil.Encode(DepartmentId) + "'");

			if (HasParameter("clientid"))
				conditions.Add("pxc_client.clientid='" + DbUtil.Encode(ClientId) + "'");

			if (HasParameter("serverid"))
				conditions.Add("pxc_client.serverid='" + DbUtil.Encode(ServerId) + "'");

			if (HasParameter("customer"))
			{
				// The customer tag lives in a per-department table named by the department's code,
				// so code 7 gives pxc_metadata_custom_7 and this filter depends on DepartmentId as
				// well.
				int departmentCode = GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
				// With no code for the department, the query is skipped and
				// CreateDataSet("client") is returned under the same table name as a normal
				// result.
				if (departmentCode == -1)
					return CreateDataSet("client");

				conditions.Add("(pxc_client.clientid IN (SELECT clientid FROM pxc_metadata_custom_" + departmentCode +
								" WHERE pxc_metadata_custom_" + departmentCode + ".customer='" + DbUtil.Encode(CustomerId) + "'))");
			}

			// A master id implies a virtual client and takes precedence: isvirtual=1 is added even
			// if IsVirtual is set to false, and the isvirtual parameter is then ignored.
			if (HasParameter("masterid"))
			{
				conditions.Add("isvirtual=1");
				conditions.Add("masterid='" + DbUtil.Encode(MasterId) + "'");
			}
			else if (HasParameter("isvirtual"))
				conditions.Add("isvirtual=" + (IsVirtual ? "1" : "0"));

			StringBuilder buf = new StringBuilder();
			// SummaryOnly narrows the result to four columns, so callers that read other columns
			// need it false.
			if (SummaryOnly)
				buf.Append("SELECT clientid, departmentid, computer, customer FROM pxc_client WITH (NOLOCK) ");
			else
				buf.Append("SELECT * FROM pxc_client WITH (NOLOCK) ");

			buf.Append(GetWhereClause(conditions));

			return transaction.DataStorage.ExecuteQuery(buf.ToString(), _dataSource, transaction, "client");
		}
	}
}
