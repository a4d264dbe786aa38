/*
 * Query that copies one extension's definition rows into per-department tables inside the caller's
 * transaction. Execute returns null at once when pxc_ext already holds exactly one row for the
 * extension and department. Otherwise it loads the default definition through GetDefaultExtension.
 * It requires that exactly one definition exists and that its department is either
 * ExtensionData.AllDepartments or the requested one. It then inserts the extension row, its blocks
 * and, through AddColumn, each column. ExtensionId and DepartmentId must be set before Execute.
 */
using System;

using System.Data;
using System.Data.SqlClient;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data.Extension;

namespace MeldeTo.ProX.Common.Db.Extension{

	public class EnableExtension : Query{
	
		/// <summary>
		/// All hand-built SQL in this query targets the configuration data source.
		/// </summary>
		private static readonly string _dataSource=DataSources.Configuration;

		public string ExtensionId{get{return (string)GetParameter("extid");} set{SetParameter("extid",value);}}
		public string DepartmentId{get{return (string)GetParameter("departmentid");} set{SetParameter("departmentid",value);}}

		public override DataSet Execute(StorageTransaction transaction){

			// Check if the extension has not been enabled already
			StringBuilder sb=new StringBuilder();
			sb.Append("SELECT COUNT(*) FROM pxc_ext ");
			sb.Append("WHERE extid='").Append(DbUtil.Encode(ExtensionId)).Append("' ");
			sb.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("' ");

			DataSet tmp=transaction.DataStorage.ExecuteQuery(sb.ToString(),_dataSource,transaction,"tmp");
			// Only a count of exactly one is treated as already enabled; a count of zero continues
			// to the copy.
			if(GetNumericResult(tmp,"tmp")==1)
				return null;
				
			// Check for default Extension
 			GetDefaultExtension getDefaultCmd=new GetDefaultExtension();
			getDefaultCmd.ExtensionId=ExtensionId;
			ExtensionData[] extensions=ExtensionData.GetExtensionData(transaction.DataStorage.ExecuteQuery(getDefaultCmd,transaction));
 			// Zero or several default definitions both raise an ArgumentException before anything
 			// is written.
 			if(extensions.Length!=1)
 				throw new ArgumentException("Extension "+ExtensionId+" cannot be found.");

			// Check if the dealer is allowed to use this extension
			if(!extensions[0].DepartmentId.Equals(ExtensionData.AllDepartments) && !extensions[0].DepartmentId.Equals(DepartmentId)){
				throw new ArgumentException("This VAR is not allowed to use this extension.");
			}

			// Create extension for department
			sb=new StringBuilder();

			// Copies description, templateid and version from the definition row, substituting the
			// requested department.
			sb.Append("INSERT INTO pxc_ext (extid, departmentid, description, templateid, version) ");
			sb.Append("SELECT extid, '").Append(DbUtil.Encode(DepartmentId)).Append("', description, templateid, version ");
			sb.Append("FROM pxc_ext_def ");
			sb.Append("WHERE extid='").Append(DbUtil.Encode(ExtensionId)).Append("' ");

			transaction.DataStorage.ExecuteQuery(sb.ToString(),_dataSource,transaction);

			// Create blocks for the dealer
			sb=new StringBuilder();

			// Each block of the definition gets a department-specific copy.
			sb.Append("INSERT INTO pxc_ext_block (extid, blockid, departmentid, description) ");
			sb.Append("SELECT extid, blockid, '").Append(DbUtil.Encode(DepartmentId)).Append("', description ");
			sb.Append("FROM pxc_ext_block_def ");
			sb.Append("WHERE extid='").Append(DbUtil.Encode(ExtensionId)).Append("'");
				
			transaction.DataStorage.ExecuteQuery(sb.ToString(),_dataSource,transaction);

			// Create all datacolumns for all blocks for the dealer
			sb=new StringBuilder();

			sb.Append("SELECT * FROM pxc_ext_column_def ");
			sb.Append("WHERE extid='").Append(DbUtil.Encode(ExtensionId)).Append("'");

			tmp=transaction.DataStorage.ExecuteQuery(sb.ToString(),_dataSource,transaction,"col");

			// Each column is added through its own AddColumn command; the department on every
			// ColumnData is the requested one, not a value read from the row.
			foreach(DataRow dr in tmp.Tables[0].Rows){
				// Initialize column object
				ColumnData col=new ColumnData(DbUtil.Parse(dr["extid"]),DbUtil.Parse(dr["blockid"]),DbUtil.Parse(dr["columnid"]),
					DepartmentId,DbUtil.Parse(dr["label"]),DbUtil.ParseBool(dr["isalarm"]),
					DbUtil.ParseBool(dr["istrend"]),DbUtil.ParseBool(dr["ismeta"]),DbUtil.ParseBool(dr["isfilter"]));

				// Create column
				AddColumn addColumnCmd=new AddColumn();
				addColumnCmd.ColumnData=col;
				transaction.DataStorage.ExecuteQuery(addColumnCmd,transaction);
			}

			// There is no result set; callers get null both here and when the extension was
			// already enabled.
			return null;
		}
	}
	
}
