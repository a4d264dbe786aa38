using System.Data;
using MeldeTo.Util;
using System;

namespace MeldeTo.ProX.Common.Data.Extension
{
	[Serializable]
	public sealed class BlockData
	{
		private string _extensionId;
		private string _blockId;
		private string _description;

        public string ExtensionId
        {
            get { return _extensionId; }
        }

        public string BlockId
        {
            get { return _blockId; }
        }

        public string DepartmentId
        {
            get { return _departmentId; }
            set { _departmentId = value; }
        }
		
		private string _departmentId = null;
	
		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		/// <summary>
		/// Blocks built without a department go into ExtensionData.AllDepartments.
		/// </summary>
		public BlockData(string extensionId, string blockId, string description)
            : this(extensionId, blockId, ExtensionData.AllDepartments, description)
		{
		}

		public BlockData(string extensionId, string blockId, string departmentId, string description)
		{
			_extensionId = extensionId;
			_blockId = blockId;
			_departmentId = departmentId;
			_description = description;
		}

		public BlockData(BlockData other)
		{
			_extensionId = other._extensionId;
			_blockId = other._blockId;
			_departmentId = other._departmentId;
			_description = other._description;
		}

		/// <summary>
		/// When the row has no departmentid column, DepartmentId stays null. The three-argument
		/// constructor sets ExtensionData.AllDepartments instead.
		/// </summary>
		public BlockData(DataRow row)
		{
			_extensionId = DbUtil.Parse(row["extid"]);
			_blockId = DbUtil.Parse(row["blockid"]);

			// This is a bit of a hack, but right now we stuff our single block into the
			// extension's "default" department. When this situation changes it can be
			// build properly. For the moment, check to see if the row is for the default
			// block, by checking if the row contains the departmentid column
			if (row.Table.Columns.Contains("departmentid"))
			{
				_departmentId = DbUtil.Parse(row["departmentid"]);				
			}
			_description = DbUtil.Parse(row["description"]);
		}

        public static BlockData[] GetBlockData(DataSet ds)
        {
            // Reads the first table of the set, whatever its name.
            BlockData[] result = new BlockData[ds.Tables[0].Rows.Count];
            for (int i = 0; i < result.Length; i++)
                result[i] = new BlockData(ds.Tables[0].Rows[i]);

            return result;
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
                return false;

            try
            {
                BlockData other = (BlockData)obj;

                // Equality uses only the extension and block ids. Department and description are
                // ignored, so the same block in two departments compares equal.
                return (other._extensionId.Equals(_extensionId) &&
                    other._blockId.Equals(_blockId));
            }
            catch (InvalidCastException)
            {
                // An object of another type fails the cast and compares unequal instead of
                // throwing.
                return false;
            }
        }

        public override int GetHashCode()
        {
            // Hashing only the block id keeps equal blocks with equal hashes, because Equals also
            // requires matching block ids.
            return _blockId.GetHashCode();
        }
	}
}
