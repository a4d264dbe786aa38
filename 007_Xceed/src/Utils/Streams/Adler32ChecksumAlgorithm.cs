/*
 * Computes an Adler-32 checksum as an update: the running value is split into its low sum (bytes
 * plus one) and high sum (running total of the low sum). Bytes are added in blocks of at most 5552
 * so that neither 32-bit sum can overflow before each block reduces them modulo 65521. A null
 * buffer returns 1, the Adler-32 starting value. Example: from 1, the single byte 97 gives sum1 =
 * 98 and sum2 = 98, which yields 0x00620062.
 */
namespace Xceed.Utils.Streams
{
	internal class Adler32ChecksumAlgorithm : IChecksumAlgorithm
	{
		#region public methods
		public uint CalculateChecksum( uint adler, byte[] buf, int startindex, int count )
		{
			uint sum1 = adler & (uint)65535;
			uint sum2 = (uint)((adler>>16) & 65535);

			if (buf == null)
			{
				return (uint)1;
			}
			
			uint remaining = (uint)count;

			while (remaining > 0)
			{
				unchecked 
				{
					// 5552 is the largest byte count for which sum2 stays below 2^32 before the
					// modulo.
					uint blockSize = remaining < 5552 ? remaining : 5552;
					remaining -= blockSize;
					// Unrolled by 16. Any remainder of 1 to 15 bytes is handled by the loop that
					// follows.
					while (blockSize >= 16)
					{
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						sum1 += (uint)buf[startindex++];
						sum2 += sum1;
						blockSize -= 16;
					}

					if (blockSize != 0)
					{	
						uint nextBlockSize;
						do
						{	
							sum1 += (uint)buf[startindex++];
							sum2 += sum1;
							nextBlockSize = blockSize - 1;
							blockSize = nextBlockSize;
						}
						while (nextBlockSize != 0);
					
					}

					sum1 %= ADLER32_BASE;
					sum2 %= ADLER32_BASE;
				}
    
 			}
 			
 			// With count 0 no block runs and the original value is rebuilt unchanged.
 			return (sum2 << 16) | sum1;
		}
		#endregion

		#region constructors
		#endregion

		#region members
		/// <summary>
		/// The largest prime below 65536, the Adler-32 modulus.
		/// </summary>
		private const uint ADLER32_BASE = 65521;
		#endregion
	}
}
