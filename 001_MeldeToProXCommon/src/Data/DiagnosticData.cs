using System;
using System.Data;
using System.Text;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// The results of the tests an agent ran when it raised an alarm (pxl_alarm_diag_N), kept in
	/// the packet form of subsystems, so that for example GetTopCpu lists the busiest processes.
	/// </summary>
	[Serializable]
	public sealed class DiagnosticData : PacketData
	{
		private int _alarmId;

		public int AlarmId
		{
			get { return _alarmId; }
		}

		/// <summary>
		/// An alarm without diagnostics.
		/// </summary>
		public DiagnosticData(int alarmId)
		{
			_alarmId = alarmId;
		}

		/// <summary>
		/// Reads the rows of one alarm (alarmid, ppos, pvalue) from the first table, as GetDiagnostic
		/// returns them.
		/// </summary>
		public DiagnosticData(DataSet data) : this(-1)
		{
			if (data.Tables.Count == 0 || data.Tables[0].Rows.Count == 0)
				return;
			DataTable table = data.Tables[0];
			DataRow[] rows = new DataRow[table.Rows.Count];
			table.Rows.CopyTo(rows, 0);
			_alarmId = Convert.ToInt32(rows[0]["alarmid"]);
			ParseSubsystems(PacketChunks.Join(rows).Split(new char[1]), 0);
		}

		internal DiagnosticData(int alarmId, string text) : this(alarmId)
		{
			ParseSubsystems(text.Split(new char[1]), 0);
		}

		/// <summary>
		/// One line per test and its fields.
		/// </summary>
		public override string ToString()
		{
			if (_sub.Length == 0)
				return "No diagnostic data.";
			StringBuilder sb = new StringBuilder();
			foreach (SubsystemData sub in _sub)
				sb.Append(sub.ToString()).Append('\n');
			return sb.ToString();
		}
	}
}
