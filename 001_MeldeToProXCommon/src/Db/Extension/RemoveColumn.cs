/*
 * Undoes an extension column of a department. It reads the matching pxc_ext_column rows, drops the
 * status table column of each alarm column and removes the metadata column of each metadata
 * column. It then deletes the rows it read, all in the caller's transaction.
 */
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.Db.Meta;

namespace MeldeTo.ProX.Common.Db.Extension
{
	/// <summary>
	/// Removes an extension column from a department, undoing AddColumn: the alarm column of
	/// pxc_status_custom_N with its default, the metadata column, and the pxc_ext_column row.
	/// </summary>
	public class RemoveColumn : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string ColumnId
		{
			get { return (string) GetParameter("columnid"); }
			set { SetParameter("columnid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			// Only parameters that were set narrow the filter. The same where and args serve the
			// select and the final delete, so exactly the rows processed are deleted.
			string where = QueryArgs.Where(this, args, "departmentid", "columnid");
			ColumnData[] columns = ColumnData.GetColumnData(transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_ext_column " + where,
				_dataSource, transaction, "column", args));

			foreach (ColumnData column in columns)
			{
				if (column.IsAlarm)
				{
					int deptCode = GetDepartmentCode.GetCode(DepartmentId, transaction);
					string table = "pxc_status_custom_" + deptCode;
					// For department code 3 and subsystem 7 this gives column c7 of
					// pxc_status_custom_3, with default constraint DF_pxc_status_custom_3_c7.
					string name = "c" + (int) column.Subsystem;
					// The default constraint is dropped first, because a column still bound to a
					// default cannot be dropped.
					transaction.DataStorage.ExecuteQuery("ALTER TABLE " + table + " DROP CONSTRAINT DF_" + table + "_" + name, _dataSource, transaction);
					transaction.DataStorage.ExecuteQuery("ALTER TABLE " + table + " DROP COLUMN " + name, _dataSource, transaction);
				}
				if (column.IsMetadata)
				{
					RemoveMetadataColumn remove = new RemoveMetadataColumn();
					remove.DepartmentId = DepartmentId;
					remove.ColumnName = column.Label;
					remove.Force = true;
					transaction.DataStorage.ExecuteQuery(remove, transaction);
				}
			}
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_ext_column " + where, _dataSource, transaction, "column", args);
			return null;
		}
	}
}
