using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Template
{
	/// <summary>
	/// Reads the text rows of one template in ppos order: the department's own template when it
	/// has one, otherwise the base template of that name. Department "None" reads base
	/// templates only.
	/// </summary>
	public class GetTemplate : Query
	{
		public string TemplateId
		{
			get { return (string) GetParameter("templateid"); }
			set { SetParameter("templateid", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid", "None"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@templateid"] = TemplateId;
			args["@departmentid"] = DepartmentId;
			DataSet ds = null;
			if (!DepartmentId.Equals("None"))
			{
				ds = transaction.DataStorage.ExecuteQuery("SELECT ppos, pvalue FROM pxc_template WHERE templateid=@templateid AND departmentid=@departmentid ORDER BY ppos",
					DataSources.Configuration, transaction, "template", args);
				if (ds.Tables[0].Rows.Count > 0) return ds;
			}
			return transaction.DataStorage.ExecuteQuery("SELECT ppos, pvalue FROM pxc_template_base WHERE templateid=@templateid ORDER BY ppos",
				DataSources.Configuration, transaction, "template", args);
		}

		/// <summary>
		/// Returns the template, or null when no template of that name is visible to the
		/// department.
		/// </summary>
		public static ClientConfiguration Get(string templateId, string departmentId, IDataStorage db)
		{
			return ToConfiguration(db.ExecuteQuery(Create(templateId, departmentId)));
		}

		public static ClientConfiguration Get(string templateId, string departmentId, StorageTransaction transaction)
		{
			return ToConfiguration(transaction.DataStorage.ExecuteQuery(Create(templateId, departmentId), transaction));
		}

		private static GetTemplate Create(string templateId, string departmentId)
		{
			GetTemplate query = new GetTemplate();
			query.TemplateId = templateId;
			query.DepartmentId = departmentId;
			return query;
		}

		private static ClientConfiguration ToConfiguration(DataSet ds)
		{
			if (ds.Tables[0].Rows.Count == 0) return null;
			StringBuilder text = new StringBuilder();
			foreach (DataRow row in ds.Tables[0].Rows)
			{
				text.Append(DbUtil.Parse(row["pvalue"]));
			}
			return new ClientConfiguration(text.ToString());
		}
	}
}
