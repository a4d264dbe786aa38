/*
 * Records one patch by inserting a row into pxc_last_patch in the configuration data source. The
 * row holds the patch's component id, OS, agent type, file id and notes. Execute runs the insert
 * inside the caller's transaction and returns null instead of a result set.
 */
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db.Patch
{
	public class AddPatch : Query
	{
		/// <summary>
		/// These component ids are available for a patch's ComponentId, but Execute does not check
		/// the value against them.
		/// </summary>
		public static readonly string AgentComponentId = "agent";
		public static readonly string AgentUpdaterComponentId = "agtupdater";
		public static readonly string GatewayComponentId = "gateway";
		public static readonly string GatewayUpdaterComponentId = "gwupdater";

		private static readonly string _dataSource = DataSources.Configuration;

		public PatchData Patch
		{
			// Reading casts the stored value to PatchFileData, so the getter only succeeds if that
			// subtype was set.
			get { return (PatchFileData)GetParameter("patch"); }
			set { SetParameter("patch", value); }
		}
		
		public override DataSet Execute(StorageTransaction transaction)
		{
			StringBuilder query = new StringBuilder();
			
			query.Append("INSERT INTO pxc_last_patch (componentid, ostype, agttype, fileid, notes) VALUES (");
			query.Append("'").Append(DbUtil.Encode(Patch.ComponentId)).Append("', ");
			query.Append("'").Append(DbUtil.Encode(Patch.ComponentOs)).Append("', ");
			query.Append("'").Append(DbUtil.Encode(Patch.ComponentType)).Append("', ");
			query.Append("'").Append(DbUtil.Encode(Patch.FileId)).Append("', ");
			query.Append("'").Append(DbUtil.Encode(Patch.Notes)).Append("')");

			transaction.DataStorage.ExecuteQuery(query.ToString(), _dataSource, transaction);

			return null;
		}	
	}
}
