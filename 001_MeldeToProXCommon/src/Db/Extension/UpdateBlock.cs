/*
 * Writes a new description into the extension block row identified by extension, block and
 * department ids in the configuration data source, building the UPDATE as text with each value
 * passed through DbUtil.Encode inside quotes.
 */
using System.Text;
using System.Data;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data.Extension;

namespace MeldeTo.ProX.Common.Db.Extension
{
	public class UpdateBlock : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;
	
		public BlockData BlockData
		{
			get{ return (BlockData)GetParameter("block");}
			set{ SetParameter("block", value);}
		}
	
		public override DataSet Execute(StorageTransaction transaction)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("UPDATE pxc_ext_block SET ");
			sb.Append("description='").Append(DbUtil.Encode(BlockData.Description)).Append("' ");
			sb.Append("WHERE extid='").Append( DbUtil.Encode( BlockData.ExtensionId ) ).Append("' ");
			sb.Append("AND blockid='").Append( DbUtil.Encode( BlockData.BlockId ) ).Append("' ");
			sb.Append("AND departmentid='").Append( DbUtil.Encode( BlockData.DepartmentId) ).Append("'");
		
			transaction.DataStorage.ExecuteQuery( sb.ToString(), _dataSource, transaction );
			// An UPDATE produces no rows, so callers get null rather than a DataSet.
			return null;
		}
	}
}
