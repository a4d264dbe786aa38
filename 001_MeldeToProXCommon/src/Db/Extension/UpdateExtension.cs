/*
 * Overwrites the description, template id and version of one extension row, matched by extension
 * id and department, inside the caller's transaction. The result of the update is not checked and
 * null is returned, so an id that matches no row changes nothing and raises no error.
 */
using System;
using System.Data;
using System.Text;

namespace MeldeTo.ProX.Common.Db.Extension
{
	using Util = MeldeTo.Util;

	public class UpdateExtension : Query
	{
		public MeldeTo.ProX.Common.Data.Extension.ExtensionData ExtensionData {
			get { return (MeldeTo.ProX.Common.Data.Extension.ExtensionData) base.GetParameter("ext"); }
			set { base.SetParameter("ext", value); }
		}
		
		private static readonly string _dataSource = DataSources.Configuration;
		
		public override DataSet Execute(StorageTransaction transaction)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("UPDATE pxc_ext SET ");
			sb.Append("description='").Append(Util.DbUtil.Encode(this.ExtensionData.Description)).Append("', ");
			sb.Append("templateid='").Append(Util.DbUtil.Encode(this.ExtensionData.TemplateId)).Append("', ");
			// Version is written unquoted as a number, unlike the encoded text columns around it.
			sb.Append("version=").Append(this.ExtensionData.Version).Append(" ");
			sb.Append("WHERE extid='").Append(Util.DbUtil.Encode(this.ExtensionData.ExtensionId)).Append("' ");
			sb.Append("AND departmentid='").Append(Util.DbUtil.Encode(this.ExtensionData.DepartmentId)).Append("'");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);
			return null;
		}
	}
}
