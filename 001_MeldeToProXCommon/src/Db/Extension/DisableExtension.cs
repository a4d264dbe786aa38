/*
 * Disables an extension for one department inside the caller's transaction. It deletes the
 * extension's profiles, then every block found for it, and finally its row in pxc_ext. Each step
 * reuses ExtensionId and DepartmentId, which must be set before Execute runs. All steps but the
 * last delegate to other Query objects through transaction.DataStorage; the final delete is built
 * as SQL text.
 */
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Extension {
	/// <summary>
	/// disable an extension and remove its profiles and blocks
	/// </summary>
	public class DisableExtension : Query {
		private static readonly string _dataSource = DataSources.Configuration;

		public DisableExtension() {
		}

		/// <summary>
		/// Extension的標識
		/// </summary>
		public string ExtensionId {// {{{
			get {
				return (string) GetParameter("extid");
			}
			set {
				SetParameter("extid", value);
			}
		}// }}}

		/// <summary>
		/// Department的標識
		/// </summary>
		public string DepartmentId {// {{{
			get {
				return (string) GetParameter("departmentid");
			}
			set {
				SetParameter("departmentid", value);
			}
		}// }}}

		/// <summary>
		/// 執行DisableExtension指令
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction) {// {{{
			StringBuilder sb = new StringBuilder();

			RemoveExtensionProfile cmdRemProfile = new RemoveExtensionProfile();
			cmdRemProfile.DepartmentId = DepartmentId;
			cmdRemProfile.ExtensionId = ExtensionId;
			transaction.DataStorage.ExecuteQuery(cmdRemProfile, transaction);

			// Blocks are read first and then removed one at a time, since RemoveBlock takes a
			// single BlockId per run; one RemoveBlock instance is reused, with only BlockId
			// changing on each pass.
			GetBlock cmdGetBlock = new GetBlock();
			cmdGetBlock.ExtensionId = ExtensionId;
			cmdGetBlock.DepartmentId = DepartmentId;
			BlockData[] extDatas = BlockData.GetBlockData(
				transaction.DataStorage.ExecuteQuery(cmdGetBlock, transaction));
			RemoveBlock cmdRemoveBlock = new RemoveBlock();
			cmdRemoveBlock.ExtensionId = ExtensionId;
			cmdRemoveBlock.DepartmentId = DepartmentId;
			for (int i = 0; i < extDatas.Length; i++)
			{
				cmdRemoveBlock.BlockId = extDatas[i].BlockId;
				transaction.DataStorage.ExecuteQuery(cmdRemoveBlock, transaction);
			}


			// The pxc_ext row is deleted last, after its dependent profiles and blocks; Execute
			// returns null because nothing is read back.
			sb = new StringBuilder();
			sb.Append("DELETE FROM pxc_ext ");
			sb.Append("WHERE extid='").Append(DbUtil.Encode(ExtensionId)).Append("' ");
			sb.Append("AND departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("'");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), DataSources.Configuration,transaction);

			return null;
		}// }}}
	}
}
