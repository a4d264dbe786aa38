/*
 * Writes labelled metadata values of a client into the department's metadata table. It maps each
 * label through pxc_mapping to a column and binds each value under the column name. It then
 * inserts a new row or updates the stored one, and finally touches the client.
 */
using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Meta
{
	/// <summary>
	/// Writes metadata values of a client, keyed by column label, into its row of
	/// pxc_metadata_custom_N (made when missing). Labels with no mapping are skipped. Unless
	/// OverwriteCustomerId is set, a customer already stored is kept.
	/// </summary>
	public class UpdateClientMetadata : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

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

		public Hashtable Fields
		{
			get { return (Hashtable) GetParameter("fields"); }
			set { SetParameter("fields", value); }
		}

		public bool OverwriteCustomerId
		{
			get { return (bool) GetParameter("overwritecustomer", false); }
			set { SetParameter("overwritecustomer", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			int deptCode = GetDepartmentCode.GetCode(DepartmentId, transaction);
			// Unlike GetClientMetadata, a code of -1 here is an error, since there is no table to
			// write into.
			if (deptCode == -1) throw new ArgumentException("Unknown department: " + DepartmentId);
			string table = "pxc_metadata_custom_" + deptCode;

			Hashtable args = new Hashtable();
			args["@clientid"] = ClientId;
			// The stored row is read first: it decides between insert and update and supplies the
			// customer already kept.
			DataTable stored = transaction.DataStorage.ExecuteQuery("SELECT * FROM " + table + " WHERE clientid=@clientid",
				_dataSource, transaction, "metadata", args).Tables[0];

			GetMapping getMapping = new GetMapping();
			getMapping.DepartmentId = DepartmentId;
			ArrayList columns = new ArrayList();
			foreach (MetadataMapping mapping in MetadataMapping.GetMetadataMapping(transaction.DataStorage.ExecuteQuery(getMapping, transaction)))
			{
				// Labels in Fields that have no mapping are never visited, so they are dropped
				// silently.
				if (!Fields.ContainsKey(mapping.Label)) continue;
				// A customer is kept when a row exists, its customer parses to a non-empty value
				// and OverwriteCustomerId is false. An empty stored customer is always filled in.
				if (mapping.Name.Equals("customer") && !OverwriteCustomerId && stored.Rows.Count > 0 &&
					DbUtil.Parse(stored.Rows[0]["customer"]).Length > 0) continue;
				columns.Add(mapping.Name);
				args["@" + mapping.Name] = DbUtil.Parse(Fields[mapping.Label]);
			}

			string sql;
			// A new row is inserted even if no column was selected, giving a row holding only
			// clientid.
			if (stored.Rows.Count == 0)
			{
				string names = "clientid";
				string markers = "@clientid";
				foreach (string column in columns)
				{
					names += ", " + column;
					markers += ", @" + column;
				}
				sql = "INSERT INTO " + table + " (" + names + ") VALUES (" + markers + ")";
			}
			else
			{
				// With a row already stored and nothing to change, it returns early without
				// touching the client.
				if (columns.Count == 0) return null;
				string sets = "";
				foreach (string column in columns)
				{
					sets += (sets.Length > 0 ? ", " : "") + column + "=@" + column;
				}
				sql = "UPDATE " + table + " SET " + sets + " WHERE clientid=@clientid";
			}
			transaction.DataStorage.ExecuteQuery(sql, _dataSource, transaction, "metadata", args);
			// Runs only after the write, in the same transaction.
			Client.UpdateClient.Touch(transaction, ClientId, DepartmentId);
			return null;
		}
	}
}
