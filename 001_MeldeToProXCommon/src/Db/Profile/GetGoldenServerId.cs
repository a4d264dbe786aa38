using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Profile
{
	/// <summary>
	/// Lists the golden server ids of a department ("goldensvr": gserverid), of one customer
	/// when CustomerId is set.
	/// </summary>
	public class GetGoldenServerId : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string CustomerId
		{
			get { return (string) GetParameter("customerid"); }
			set { SetParameter("customerid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			return transaction.DataStorage.ExecuteQuery("SELECT gserverid FROM pxp_golden_server " + GetWhere(args),
				DataSources.Profile, transaction, "goldensvr", args);
		}

		/// <summary>
		/// The filter on pxp_golden_server made of department, customer and golden server id,
		/// each when set.
		/// </summary>
		protected string GetWhere(Hashtable args)
		{
			return QueryArgs.Where(this, args, "departmentid", "customerid", "gserverid");
		}
	}
}
