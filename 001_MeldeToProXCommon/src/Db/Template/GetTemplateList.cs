using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Template
{
	/// <summary>
	/// Lists the ids of the templates a department sees: its own and the base templates.
	/// </summary>
	public class GetTemplateList : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			return transaction.DataStorage.ExecuteQuery("SELECT templateid FROM pxc_template WHERE departmentid=@departmentid " +
				"UNION SELECT templateid FROM pxc_template_base", DataSources.Configuration, transaction, "template", args);
		}
	}
}
