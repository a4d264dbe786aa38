using System;
using System.Collections;
using System.Data;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Client
{
	/// <summary>
	/// Changes the pxc_client fields that were set; fields left unset keep their stored value.
	/// </summary>
	public class UpdateClient : Query
	{
		// Property parameter names, which are also the pxc_client column names.
		private static readonly string[] _columns = new string[] { "goldensvr", "masterid", "pingip", "snmpip", "community" };

		public string ClientId
		{
			get { return (string) GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string GoldenServer
		{
			get { return (string) GetParameter("goldensvr"); }
			set { SetParameter("goldensvr", value); }
		}

		public string MasterId
		{
			get { return (string) GetParameter("masterid"); }
			set { SetParameter("masterid", value); }
		}

		public string PingIP
		{
			get { return (string) GetParameter("pingip"); }
			set { SetParameter("pingip", value); }
		}

		public string SnmpIP
		{
			get { return (string) GetParameter("snmpip"); }
			set { SetParameter("snmpip", value); }
		}

		public string CommunityString
		{
			get { return (string) GetParameter("community"); }
			set { SetParameter("community", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			ArrayList sets = new ArrayList();
			foreach (string column in _columns)
			{
				if (!HasParameter(column)) continue;
				sets.Add(column + "=@" + column);
				args["@" + column] = GetParameter(column);
			}
			// Nothing to change gives no statement, since an empty SET list is not valid SQL.
			if (sets.Count == 0) return null;

			args["@clientid"] = ClientId;
			args["@departmentid"] = DepartmentId;
			string sql = "UPDATE pxc_client SET " + string.Join(", ", (string[]) sets.ToArray(typeof(string))) +
				" WHERE clientid=@clientid AND departmentid=@departmentid";
			transaction.DataStorage.ExecuteQuery(sql, DataSources.Configuration, transaction, "client", args);
			Touch(transaction, ClientId, DepartmentId);
			return null;
		}

		/// <summary>
		/// Stamps the client's status row with the current time, so that the viewers' incremental
		/// grid read (GetGrid) returns the changed row.
		/// </summary>
		internal static void Touch(StorageTransaction transaction, string clientId, string departmentId)
		{
			Hashtable args = new Hashtable();
			args["@clientid"] = clientId;
			args["@departmentid"] = departmentId;
			args["@updtime"] = DbUtil.Encode(DateTime.Now);
			transaction.DataStorage.ExecuteQuery("UPDATE pxc_status SET updtime=@updtime WHERE clientid=@clientid AND departmentid=@departmentid",
				DataSources.Configuration, transaction, "status", args);
		}
	}
}
