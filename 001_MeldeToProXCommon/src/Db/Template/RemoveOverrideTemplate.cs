/*
 * Deletes the rows in pxc_client_template_override that match one client, one department and one
 * template id, using the configuration data source. Execute returns null.
 */
using System.Data;
using System.Text;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Template
{
	/// <summary> 
	/// remove overide template for this client on this department.
	/// </summary>
	public class RemoveOverrideTemplate : Query
	{
		
		public string TemplateId
		{
			get {return (string) GetParameter("templateid");}
			set {SetParameter("templateid",value);}
		}

		public string DepartmentId
		{
			get 
			{
				// Reads the department with "None" as the second argument; UpdateTemplate's
				// base-template check compares against the same literal.
				return (string) GetParameter("departmentid","None");
			}
			set
			{
				SetParameter("departmentid", value );
			}
		}

		public string ClientId
		{
			get { return (string) GetParameter("clientid");}
			set { SetParameter("clientid", value ); }
		}

		public MeldeTo.ProX.Common.Data.ClientConfiguration Template
		{
			get {return (MeldeTo.ProX.Common.Data.ClientConfiguration) GetParameter("template");}
			set {SetParameter("template",value);}
		}

		/// <summary> 
		/// Removes override templates from database.
		/// </summary> 
		public override DataSet Execute(StorageTransaction transaction)
		{
			DeleteOverrideTemplate(transaction);
			return null;
		}

		private void DeleteOverrideTemplate(StorageTransaction transaction)
		{
			StringBuilder strBuilder = new StringBuilder();
			
			// A row is deleted only when all three values match; the method does not check how
			// many rows were affected.
			strBuilder.Append("delete from pxc_client_template_override where clientid='"+DbUtil.Encode(ClientId)+"' and departmentid ='"+DbUtil.Encode(DepartmentId)+"' and templateid='"+DbUtil.Encode(TemplateId)+"' ");
			
			transaction.DataStorage.ExecuteQuery(strBuilder.ToString(), DataSources.Configuration, transaction);
		}
	}
}
