using System;
using System.Data;
using System.Text;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Packet text is stored cut into PacketData.FieldSize pieces, one row per piece (ppos,
	/// pvalue); this puts it back together.
	/// </summary>
	internal sealed class PacketChunks
	{
		private PacketChunks()
		{
		}

		/// <summary>
		/// The pvalue of the rows joined in ppos order.
		/// </summary>
		internal static string Join(DataRow[] rows)
		{
			int[] positions = new int[rows.Length];
			for (int i = 0; i < rows.Length; i++)
				positions[i] = Convert.ToInt32(rows[i]["ppos"]);
			Array.Sort(positions, rows);
			StringBuilder sb = new StringBuilder();
			foreach (DataRow row in rows)
				sb.Append(DbUtil.Parse(row["pvalue"]));
			return sb.ToString();
		}

		/// <summary>
		/// Joins the row's children in the relation; empty when the data set lacks the relation.
		/// </summary>
		internal static string Join(DataRow row, string relation)
		{
			if (!row.Table.DataSet.Relations.Contains(relation))
				return string.Empty;
			return Join(row.GetChildRows(relation));
		}
	}
}
