/*
 * Query that deletes one block of a department's extension. It first fetches the block's columns
 * through GetColumn and removes each one with RemoveColumn. It then deletes the pxc_ext_block row
 * matching extension, block and department. All steps run in the caller's transaction, and Execute
 * returns null.
 */
using System.Data;
using System.Data.SqlClient;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data.Extension;

namespace MeldeTo.ProX.Common.Db.Extension{
	public class RemoveBlock : Query{
	
		private static readonly string _dataSource=DataSources.Configuration;

		public string ExtensionId{get{return (string)GetParameter("extid");} set{SetParameter("extid",value);}}
		public string BlockId{get{return (string)GetParameter("blockid");} set{SetParameter("blockid",value);}}
		public string DepartmentId{get{return (string)GetParameter("departmentid");} set{SetParameter("departmentid",value);}}

		public override DataSet Execute(StorageTransaction transaction){

			// Remove all datacolumns that belong to this block
			StringBuilder sb=new StringBuilder();

			GetColumn cmd=new GetColumn();
			cmd.ExtensionId=ExtensionId;
			cmd.BlockId=BlockId;
			cmd.DepartmentId=DepartmentId;

			DataSet columnData=transaction.DataStorage.ExecuteQuery(cmd,transaction);
			ColumnData[] columns=MeldeTo.ProX.Common.Data.Extension.ColumnData.GetColumnData(columnData);

			RemoveColumn removeColumnCmd=new RemoveColumn();
			removeColumnCmd.DepartmentId=DepartmentId;
			// A single RemoveColumn command is reused: only ColumnId changes on each pass, while
			// DepartmentId stays set. With no columns the loop is skipped.
			for(int i=0;i<columns.Length;i++){
				removeColumnCmd.ColumnId=columns[i].ColumnId;
				transaction.DataStorage.ExecuteQuery(removeColumnCmd,transaction);
			}
			// Remove block itself
			sb=new StringBuilder();

			// Columns are removed before the block row they belong to.
			sb.Append("DELETE FROM pxc_ext_block ");
			sb.Append("WHERE extid='").Append(DbUtil.Encode(ExtensionId)).Append("' ");
			sb.Append("AND blockid='").Append(DbUtil.Encode(BlockId)).Append("' ");
			sb.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("'");

			transaction.DataStorage.ExecuteQuery(sb.ToString(),_dataSource,transaction);

			return null;
		}
	}
	
}
