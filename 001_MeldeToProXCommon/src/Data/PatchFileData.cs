using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Contains patch data that has the file checksum and relative path. Used by installer.
	/// </summary>
	[Serializable]
	public class PatchFileData : PatchData
	{
		/// <summary>
		/// Set only by the constructor and exposed read-only, so the checksum and path stay as
		/// given at creation, including after serialization.
		/// </summary>
		private uint _checksum;
		private string _path;

		public uint Checksum { get { return _checksum; } }
		public string Path { get { return _path; } }

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fileId">Filename</param>
		/// <param name="checksum">CRC32 checksum/hash of the file.</param>
		/// <param name="componentType">Agent/Server/Repository</param>
		/// <param name="osType">Windows/UNIX</param>
		/// <param name="agentType">Siebel/Oracle ...</param>
		/// <param name="path">Relative path within the patch bundle.</param>
		/// <param name="notes">General notes (Displayed to user prior to patch.)</param>
		public PatchFileData(string fileId, uint checksum, string componentType, string osType, string agentType, string path, string notes) : base (fileId, componentType, osType, agentType, notes)
		{
			// Nothing is checked here; a null path or any checksum value is stored as passed.
			_checksum = checksum;
			_path = path;
		}

		public override string ToString()
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("Patch ").Append(FileId);
			// A null path or component value appends nothing, leaving an empty segment between the
			// slashes.
			sb.Append(" for ").Append(ComponentId).Append("/").Append(ComponentOs).Append("/").Append(ComponentType).Append("/").Append(_path);
			// The checksum prints as unsigned decimal, so 0xFFFFFFFF shows as 4294967295, not -1.
			sb.Append(" (").Append(Notes).Append(") [").Append(_checksum).Append("]");
			return sb.ToString();
		}
	}
}
