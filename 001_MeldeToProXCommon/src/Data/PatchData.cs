/*
 * Holds the identifiers and notes of one patch, filled either from explicit values or from a
 * database row, and builds an array of them from a DataSet's "patch" table. Instances sort by file
 * id through CompareTo, and ToString gives a short readable label.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.Util;


namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Value object for one patch.
	/// </summary>
	[Serializable]
	public class PatchData : IComparable
	{
		private string _fileId;
		private string _componentId;
		private string _osType;
		private string _componentType;
		private string _notes;

		public string FileId
		{
			get { return _fileId; }
		}

		public string ComponentId
		{
			get { return _componentId; }
		}

		public string ComponentOs
		{
			get { return _osType; }
		}

		public string ComponentType
		{
			get { return _componentType; }
		}

		public string Notes
		{
			get { return _notes; }
		}


		/// <summary>
		/// The agentType argument is stored as the component type.
		/// </summary>
		public PatchData(string fileId, string componentId, string osType, string agentType, string notes)
		{
			_fileId = fileId;
			_componentId = componentId;
			_osType = osType;
			_componentType = agentType;
			_notes = notes;
		}

		/// <summary>
		/// Reads the fileid, componentid, ostype, agttype and notes columns through DbUtil.Parse,
		/// so the row must carry all five columns.
		/// </summary>
		public PatchData(DataRow row)
		{
			_fileId = DbUtil.Parse(row["fileid"]);
			_componentId = DbUtil.Parse(row["componentid"]);
			_osType = DbUtil.Parse(row["ostype"]);
			_componentType = DbUtil.Parse(row["agttype"]);
			_notes = DbUtil.Parse(row["notes"]);
		}

		public static PatchData[] GetPatchData(DataSet ds)
		{
			// One entry per row of the "patch" table, in row order; the DataSet must contain a
			// table of that name.
			PatchData[] result = new PatchData[ds.Tables["patch"].Rows.Count];
			for (int i=0; i<result.Length; i++)
			{
				result[i] = new PatchData(ds.Tables["patch"].Rows[i]);
			}
			return result;
		}

		public int CompareTo(object obj)
		{
			PatchData target;
			try
			{
				// A cast from any non-PatchData object fails here and is reported as an
				// ArgumentException instead.
				target = (PatchData) obj;
			}
			catch (Exception)
			{
				throw new ArgumentException("Type mismatch");
			}

			// Orders by file id only, with culture-sensitive string comparison, so two patches
			// with equal file ids compare as equal.
			return _fileId.CompareTo(target._fileId);
		}

		public override string ToString()
		{
			StringBuilder result = new StringBuilder();
			result.Append("Patch ").Append(_fileId);
			// Example: file id F1 for component C, OS W and type A gives "Patch F1 for C/W/A";
			// notes are left out.
			result.Append(" for ").Append(_componentId).Append("/").Append(_osType).Append("/").Append(_componentType);
			return result.ToString();
		}

	}
}
