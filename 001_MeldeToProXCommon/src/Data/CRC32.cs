using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Table-driven CRC-32 over a reflected polynomial (0xEDB88320 gives the common CRC-32).
	/// </summary>
	public sealed class CRC32
	{
		private uint[] _table = new uint[256];

		public CRC32(uint polynomial)
		{
			for (uint i = 0; i < 256; i++)
			{
				uint crc = i;
				for (int bit = 0; bit < 8; bit++)
					crc = (crc & 1) != 0 ? (crc >> 1) ^ polynomial : crc >> 1;
				_table[i] = crc;
			}
		}

		public uint GetHash(byte[] data)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in data)
				crc = (crc >> 8) ^ _table[(crc ^ b) & 0xFF];
			return ~crc;
		}
	}
}
