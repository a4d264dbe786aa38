using System.Collections.Generic;
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;


namespace MeldeTo.ProX.Common.Db.Template
{
	/// <summary>
	/// This retrieves all the override templates from the database for a given department.
	/// The data is returned in a dataset.
	/// 
	/// The override templates are retrieved from the table pxc_client_template_override.
	/// </summary>
	public class GetOverrideTemplates : Query
	{
		/// <summary>
		/// The department id for the templates to retrieve.
		/// </summary>
		public string DepartmentId
		{
			get {return (string) GetParameter("departmentid");}
			set {SetParameter("departmentid", value);}
		}


		/// <summary>
		/// The full query string is composed from the pieces.
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction)
		{
			StringBuilder sql = new StringBuilder();
			// Reads the configuration store and filters on the department id column, so no
			// department code is needed.
			sql.Append("SELECT clientid, templateid, pvalue FROM pxc_client_template_override ");
			sql.Append("WHERE departmentid='")
					.Append(DbUtil.Encode(DepartmentId)).Append("' ");

			return transaction.DataStorage.ExecuteQuery(sql.ToString(), DataSources.Configuration, transaction, "overridetemplate");
		}

		/// <summary>
		/// Retrieves the department's override templates, keyed by client id and template id,
		/// or null if there are none.
		/// </summary>
		public static Dictionary<string, OverrideClientConfiguration> Get(string departmentId, IDataStorage db)
		{
			Dictionary<string, OverrideClientConfiguration> templates = null;

			// Commits on success. On any failure it rolls back and rethrows.
			StorageTransaction transaction = db.BeginTransaction();
			try
			{
				templates = Get(departmentId, transaction);
				db.Commit(transaction);
			}
			catch
			{
				db.Rollback(transaction);
				throw;
			}
			return templates;
        }

		/// <summary>
		/// Retrieves the department's override templates, keyed by client id and template id,
		/// or null if there are none.
		/// </summary>
		public static Dictionary<string, OverrideClientConfiguration> Get(string departmentId, StorageTransaction transaction)
		{
			Dictionary<string, OverrideClientConfiguration> templates = new Dictionary<string,OverrideClientConfiguration>();

			GetOverrideTemplates query = new GetOverrideTemplates();
			query.DepartmentId = departmentId;

			DataSet ds = transaction.DataStorage.ExecuteQuery(query, transaction);
			
			// No rows gives null, not an empty dictionary, so callers must check for null.
			if (ds.Tables[0].Rows.Count == 0) return null;

			foreach (DataRow row in ds.Tables[0].Rows)
			{
				// The key is client id, "~", template id, as in "c1~t7". On duplicate keys the
				// first row wins and later rows are ignored.
				string Key = row[0].ToString() + "~" + row[1];
				if (! templates.ContainsKey(Key))
				{
					// The pvalue text becomes the base configuration, which is then wrapped as an
					// override.
					ClientConfiguration cfg = new ClientConfiguration(DbUtil.Parse(row[2].ToString()));
					OverrideClientConfiguration cfg2 = new OverrideClientConfiguration(cfg);
					templates.Add(Key, cfg2);
				}
			}
			return templates;
		}
	}
}
