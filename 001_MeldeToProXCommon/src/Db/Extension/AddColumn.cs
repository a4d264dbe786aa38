/*
 * Registers an extension column for a department and assigns it a subsystem code. Execute draws
 * the next index for the department from IdFactory, derives the code and stores it back on
 * ColumnData, then inserts the pxc_ext_column row. For alarm columns it also adds an int column to
 * the department's pxc_status_custom_N table, and for metadata columns it runs AddMetadataColumn.
 * The new code is returned in a one-value data set under "subsystemcode".
 */
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Data.Extension;

namespace MeldeTo.ProX.Common.Db.Extension
{
	public class AddColumn : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

		public ColumnData ColumnData
		{
			get
			{
				return (ColumnData) GetParameter("col");
			}

			set
			{
				SetParameter("col", value);
			}
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			// The index counter is kept separately per department, under "pxc_ext_column_" plus
			// the department id.
			int index = transaction.DataStorage.IdFactory.GetIndex(_dataSource, "pxc_ext_column_" + ColumnData.DepartmentId);
			// The code is the index offset by 1001; for example, index 5 gives subsystem 1006.
			int subsystem = index + 1000 + 1;

			// The code is set before the INSERT because the subsystemcode value below, and the
			// MetadataMapping built later, both read it from ColumnData.
			ColumnData.Subsystem = (SubsystemType) subsystem;

			StringBuilder sql = new StringBuilder();
			sql.Append("INSERT INTO pxc_ext_column (extid, blockid, columnid, departmentid, label, subsystemcode, isalarm, istrend, ismeta, isfilter) VALUES(");
			sql.Append("'").Append(DbUtil.Encode(ColumnData.ExtensionId)).Append("', ");
			sql.Append("'").Append(DbUtil.Encode(ColumnData.BlockId)).Append("', ");
			sql.Append("'").Append(DbUtil.Encode(ColumnData.ColumnId)).Append("', ");
			sql.Append("'").Append(DbUtil.Encode(ColumnData.DepartmentId)).Append("', ");
			sql.Append("'").Append(DbUtil.Encode(ColumnData.Label)).Append("', ");
			// The code is stored as a single character, which is the same form GetDeferHistory
			// matches subsystems in.
			sql.Append("'").Append(DbUtil.Encode((char)ColumnData.Subsystem)).Append("', ");
			sql.Append(ColumnData.IsAlarm ? "1" : "0").Append(", ");
			sql.Append(ColumnData.IsTrend ? "1" : "0").Append(", ");
			sql.Append(ColumnData.IsMetadata ? "1" : "0").Append(", ");
			sql.Append(ColumnData.IsFilter ? "1" : "0").Append(")");

			transaction.DataStorage.ExecuteQuery(sql.ToString(), _dataSource, transaction);

			if (ColumnData.IsAlarm)
			{
				int departmentCode = Db.Department.GetDepartmentCode.GetCode(ColumnData.DepartmentId, transaction);

				sql = new StringBuilder();
				sql.Append("ALTER TABLE dbo.pxc_status_custom_").Append(departmentCode).Append(" ADD ");
				// The column is named "c" plus the code, the name UpdateClientStatus writes custom
				// alarm values to. NOT NULL with a default of 0 fills the existing client rows
				// with 0.
				sql.Append("\tc").Append(subsystem).Append(" int NOT NULL ");
				sql.Append("CONSTRAINT DF_pxc_status_custom_").Append(departmentCode).Append("_c").Append(subsystem).Append(" DEFAULT 0 ");

				transaction.DataStorage.ExecuteQuery(sql.ToString(), _dataSource, transaction);
			}

			if (ColumnData.IsMetadata)
			{
				Db.Meta.AddMetadataColumn query = new Db.Meta.AddMetadataColumn();
				query.DepartmentId = ColumnData.DepartmentId;
				query.Mapping = new MetadataMapping(ColumnData);
				transaction.DataStorage.ExecuteQuery(query, transaction);
			}

			return CreateDataSet("subsystemcode", subsystem);
		}
	}
}
