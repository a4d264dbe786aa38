using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Base of the response policy queries of one scope: the department (pxc_response_policy),
	/// or a client or customer within it, each in its own table so that a department-level read
	/// never meets a narrower policy.
	/// </summary>
	public abstract class ScopedResponsePolicy : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string SubsystemType
		{
			get { return (string) GetParameter("subsystemtype"); }
			set { SetParameter("subsystemtype", value); }
		}

		public string Action
		{
			get { return (string) GetParameter("action"); }
			set { SetParameter("action", value); }
		}

		protected abstract string Table { get; }

		/// <summary>
		/// The column (and parameter) naming the client or customer, or null for the department.
		/// </summary>
		protected abstract string ScopeColumn { get; }

		protected DataSet Add(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			args["@subsystemtype"] = SubsystemType;
			args["@action"] = Action;
			string columns = "departmentid, subsystemtype, action";
			string markers = "@departmentid, @subsystemtype, @action";
			if (ScopeColumn != null)
			{
				columns += ", " + ScopeColumn;
				markers += ", @" + ScopeColumn;
				args["@" + ScopeColumn] = GetParameter(ScopeColumn);
			}
			Run(transaction, "INSERT INTO " + Table + " (" + columns + ") VALUES (" + markers + ")", args);
			return null;
		}

		/// <summary>
		/// Reads the policies matching whichever keys were set ("response").
		/// </summary>
		protected DataSet Get(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			return Run(transaction, "SELECT * FROM " + Table + " " + Where(args), args);
		}

		/// <summary>
		/// Changes the action of the policy with these keys; nothing is inserted when none
		/// matches.
		/// </summary>
		protected DataSet Update(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@action"] = Action;
			Run(transaction, "UPDATE " + Table + " SET action=@action " + Where(args), args);
			return null;
		}

		/// <summary>
		/// Deletes the policies matching whichever keys were set.
		/// </summary>
		protected DataSet Remove(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			Run(transaction, "DELETE FROM " + Table + " " + Where(args), args);
			return null;
		}

		private string Where(Hashtable args)
		{
			if (ScopeColumn == null) return QueryArgs.Where(this, args, "departmentid", "subsystemtype");
			return QueryArgs.Where(this, args, "departmentid", "subsystemtype", ScopeColumn);
		}

		private DataSet Run(StorageTransaction transaction, string sql, Hashtable args)
		{
			return transaction.DataStorage.ExecuteQuery(sql, DataSources.Configuration, transaction, "response", args);
		}
	}

	/// <summary>
	/// Response policies of one client (pxc_response_policy_client).
	/// </summary>
	public abstract class ClientResponsePolicy : ScopedResponsePolicy
	{
		public string ClientId
		{
			get { return (string) GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		protected override string Table { get { return "pxc_response_policy_client"; } }

		protected override string ScopeColumn { get { return "clientid"; } }
	}

	/// <summary>
	/// Response policies of one customer (pxc_response_policy_customer).
	/// </summary>
	public abstract class CustomerResponsePolicy : ScopedResponsePolicy
	{
		public string CustomerId
		{
			get { return (string) GetParameter("customerid"); }
			set { SetParameter("customerid", value); }
		}

		protected override string Table { get { return "pxc_response_policy_customer"; } }

		protected override string ScopeColumn { get { return "customerid"; } }
	}
}
