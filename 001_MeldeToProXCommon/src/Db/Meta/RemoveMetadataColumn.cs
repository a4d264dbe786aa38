using System;

using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Meta
{
	/// <summary>
	/// Drops a custom metadata column, which means removing its mapping row and also the physical
	/// column in the department's custom table.
	/// </summary>
	public class RemoveMetadataColumn : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

		public RemoveMetadataColumn()
		{
		}

		public string DepartmentId
		{// {{{
			get
			{
				return (string)GetParameter("departmentid");
			}
			set
			{
				SetParameter("departmentid", value);
			}
		}// }}}

		public string ColumnName
		{// {{{
			get
			{
				return (string)GetParameter("column");
			}
			set
			{
				SetParameter("column", value);
			}
		}// }}}

		public bool Force
		{// {{{
			get
			{
                return (bool)GetParameter("force",false);
			}
			set
			{
				SetParameter("force", value);
			}
		}// }}}

		public override System.Data.DataSet Execute(StorageTransaction transaction)
		{// {{{
			int departmentCode = GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
			// When the department is unknown nothing happens and null is returned, with no error.
			if (departmentCode == -1)
				return null;

			// Without Force, the listed system labels are refused. The comparison is exact and
			// case-sensitive.
			if (!Force)
			{
				if (ColumnName.Equals("PX_Updater")
					|| ColumnName.Equals("Customer")
					|| ColumnName.Equals("Farm")
					|| ColumnName.Equals("Silo")
					|| ColumnName.Equals("PX_Gateway")
					|| ColumnName.Equals("PX_Connectivity")
					|| ColumnName.Equals("Computer")
					|| ColumnName.Equals("Location")
					|| ColumnName.Equals("Internal Alert")
					|| ColumnName.Equals("Agent IP")
					|| ColumnName.Equals("OS Type")
					|| ColumnName.Equals("Gateway IP")
					|| ColumnName.Equals("GeoCode")
					|| ColumnName.Equals("Gateway ID")
					|| ColumnName.Equals("Remote Control")
					|| ColumnName.Equals("Gateway Patch Date")
					|| ColumnName.Equals("LMI HostID")
					|| ColumnName.Equals("Updated")
					|| ColumnName.Equals("Installed Extensions")
					|| ColumnName.Equals("FMIT RobotID")
					|| ColumnName.Equals("Monitoring Template CRC")
					|| ColumnName.Equals("Alarm WAV Path")
					|| ColumnName.Equals("KUID")
					|| ColumnName.Equals("Is Manually Patched"))
				{
					throw new Exception("\"" + ColumnName + "\" is a system column that cannot be removed");
				}
			}

			// remove from mapping
			GetMapping get = new GetMapping();
			get.DepartmentId = DepartmentId;

			System.Data.DataSet ds = transaction.DataStorage.ExecuteQuery(get, transaction);
			MeldeTo.ProX.Common.Data.MetadataMapping[] mappings =
				MeldeTo.ProX.Common.Data.MetadataMapping.GetMetadataMapping(ds);

			// The label given by the caller is matched against the mapping labels, and the SQL
			// then uses the internal column name. Only the first match is removed.
			for (int i = 0; i < mappings.Length; i++)
			{
				if (!mappings[i].Label.Equals(ColumnName)) continue;

				transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_mapping WHERE departmentid='" +
					DbUtil.Encode(DepartmentId) + "' AND name='" + mappings[i].Name + "'", _dataSource, transaction);

				// A DDL statement inside the transaction. If there is no matching label, nothing
				// is dropped.
				transaction.DataStorage.ExecuteQuery("ALTER TABLE pxc_metadata_custom_" +
					departmentCode + " DROP COLUMN " + mappings[i].Name, _dataSource, transaction);

				break;
			}

			return null;
		}// }}}
	}
}
