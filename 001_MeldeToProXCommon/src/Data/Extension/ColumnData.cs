using System;
using System.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data.Extension
{
	/// <summary>
	/// A column an extension block adds to the grid (a row of pxc_ext_column): an alarm
	/// indicator, a trended value, a metadata field, or several of these. Its subsystem code,
	/// above 1000, is given when the column is added to a department.
	/// </summary>
	[Serializable]
	public sealed class ColumnData
	{
		private string _extensionId;
		private string _blockId;
		private string _columnId;
		private string _departmentId;
		private string _label;
		private bool _isAlarm;
		private bool _isTrend;
		private bool _isMetadata;
		private bool _isFilter;
		private SubsystemType _subsystem = SubsystemType.Unknown;

		public ColumnData(string extensionId, string blockId, string columnId, string departmentId, string label,
			bool isAlarm, bool isTrend, bool isMetadata, bool isFilter)
		{
			_extensionId = extensionId;
			_blockId = blockId;
			_columnId = columnId;
			_departmentId = departmentId;
			_label = label;
			_isAlarm = isAlarm;
			_isTrend = isTrend;
			_isMetadata = isMetadata;
			_isFilter = isFilter;
		}

		/// <summary>
		/// The code is stored as one character.
		/// </summary>
		private ColumnData(DataRow row)
			: this(DbUtil.Parse(row["extid"]), DbUtil.Parse(row["blockid"]), DbUtil.Parse(row["columnid"]),
			DbUtil.Parse(row["departmentid"]), DbUtil.Parse(row["label"]), DbUtil.ParseBool(row["isalarm"]),
			DbUtil.ParseBool(row["istrend"]), DbUtil.ParseBool(row["ismeta"]), DbUtil.ParseBool(row["isfilter"]))
		{
			_subsystem = (SubsystemType)DbUtil.Parse(row["subsystemcode"])[0];
		}

		public string ExtensionId { get { return _extensionId; } }
		public string BlockId { get { return _blockId; } }
		public string ColumnId { get { return _columnId; } }
		public string DepartmentId { get { return _departmentId; } }
		public string Label { get { return _label; } }
		public bool IsAlarm { get { return _isAlarm; } }
		public bool IsTrend { get { return _isTrend; } }
		public bool IsMetadata { get { return _isMetadata; } }
		public bool IsFilter { get { return _isFilter; } }

		/// <summary>
		/// Unknown until the column has been added to a department.
		/// </summary>
		public SubsystemType Subsystem { get { return _subsystem; } set { _subsystem = value; } }

		public static ColumnData[] GetColumnData(DataSet data)
		{
			if (data.Tables.Count == 0)
				return new ColumnData[0];
			DataRowCollection rows = data.Tables[0].Rows;
			ColumnData[] result = new ColumnData[rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new ColumnData(rows[i]);
			return result;
		}
	}
}
