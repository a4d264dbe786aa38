/*
 * Query that unregisters an extension definition entirely. It looks up the default definition and
 * disables the extension for every department listed in pxc_ext through DisableExtension. It then
 * deletes the pxc_ext_def row and removes the definition's template with RemoveTemplate. Execute
 * returns the DataSet of affected department ids, or an empty "ext" set when there is not exactly
 * one definition.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db.Template;

namespace MeldeTo.ProX.Common.Db.Extension{
	public class UnregisterExtension : Query{
	
		private static readonly string _dataSource=DataSources.Configuration;

		public string ExtensionId{get{return (string)GetParameter("extid");} set{SetParameter("extid",value);}}

		public override DataSet Execute(StorageTransaction transaction){
					
			// Check for default Extension
 			GetDefaultExtension getDefaultCmd=new GetDefaultExtension();
			getDefaultCmd.ExtensionId=ExtensionId;
            ExtensionData[] extensions=ExtensionData.GetExtensionData(transaction.DataStorage.ExecuteQuery(getDefaultCmd,transaction));
  
			// Missing or duplicate definitions are not an error here; the caller gets an empty set
			// and nothing changes.
			if(extensions.Length!=1)
				return CreateDataSet("ext");

			StringBuilder sb=new StringBuilder();

			// Get all depts that use this definition
			sb.Append("SELECT departmentid FROM pxc_ext ");
			sb.Append("WHERE extid='").Append(DbUtil.Encode(ExtensionId)).Append("'");

			DataSet dt=transaction.DataStorage.ExecuteQuery(sb.ToString(),_dataSource,transaction,"ext");
			
			// Disable all instances individually
			DisableExtension disableCmd=new DisableExtension();
			disableCmd.ExtensionId=ExtensionId;
			// dt is read before the disables run, so it lists the departments as they were, and it
			// is what Execute returns.
			foreach(DataRow dr in dt.Tables[0].Rows){
				disableCmd.DepartmentId=DbUtil.Parse(dr[0]);
				transaction.DataStorage.ExecuteQuery(disableCmd,transaction);
			}

			// Drop the definition
			sb=new StringBuilder();
			sb.Append("DELETE FROM  pxc_ext_def ");
			sb.Append("WHERE extid='").Append(DbUtil.Encode(ExtensionId)).Append("'");
			transaction.DataStorage.ExecuteQuery(sb.ToString(),_dataSource,transaction);
					
			// Remove the template of the extension
			RemoveTemplate removeCmd=new RemoveTemplate();
			// TemplateId comes from the definition loaded before its row was deleted.
			removeCmd.TemplateId=extensions[0].TemplateId;
			removeCmd.DeleteBase=true;
			removeCmd.UnassingAddOn=true;
			transaction.DataStorage.ExecuteQuery(removeCmd,transaction);

			return dt;
		}
	}
	
}
