/*
 * A stream wrapper that passes reads and writes through to an optional inner stream and updates a
 * running checksum over every byte, using the supplied IChecksumAlgorithm. When a read returns
 * zero bytes, the checksum is compared with a nonzero expected value and an IOException is thrown
 * on a mismatch. With no inner stream, reading is unsupported, while writes only update the
 * checksum. The running value starts at 0 and is handed to the algorithm as the previous result on
 * the first call; the Checksum setter lets a caller set another starting value. Seeking always
 * throws.
 */
using System;
using System.IO;

namespace Xceed.Utils.Streams
{
	internal class ChecksumStream : System.IO.Stream
	{
		#region Constructors
		public ChecksumStream() : this(null, null)
		{
		}

		public ChecksumStream( IChecksumAlgorithm algorithm ) : this(null, algorithm)
		{
		}

		public ChecksumStream( System.IO.Stream inner, IChecksumAlgorithm algorithm ) : this( inner, algorithm, 0 )
		{
		}
		#endregion

		#region Members
		private System.IO.Stream m_innerStream = null;
		private uint m_checksum = 0;
		/// <summary>
		/// Zero turns verification off.
		/// </summary>
		private uint m_expectedChecksum = 0;
		private IChecksumAlgorithm m_algorithm = null;
		#endregion
		#region Constructors

		public ChecksumStream(System.IO.Stream inner, IChecksumAlgorithm algorithm, int expectedChecksum)
		{
			m_innerStream = inner;
			m_algorithm = algorithm;
			// The casts between int and uint keep the bits, so -1 is stored as 0xFFFFFFFF and read
			// back as -1.
			m_expectedChecksum = ((uint)expectedChecksum);
		}
		#endregion
		#region Properties

		public override bool CanRead
		{
			get
			{
				if (m_innerStream != null)
				{
					CheckIfDisposed();
					return m_innerStream.CanRead;
				}
				
				return false;
			}
		}
		
		public override bool CanSeek
		{
			get
			{
				CheckIfDisposed();
				return false;
			}
		}
		
		public override bool CanWrite
		{
			get
			{
				if (m_innerStream != null)
				{
					CheckIfDisposed();
					return m_innerStream.CanWrite;
				}
				
				// With no inner stream, writes are accepted and only update the checksum.
				return true;
			}
		}
		
		public override long Length
		{
			get
			{
				if (m_innerStream != null)
				{
					CheckIfDisposed();
					return m_innerStream.Length;
				}
				
				return 0;
			}
		}
		
		public override long Position
		{
			get
			{
				if (m_innerStream != null)
				{
					CheckIfDisposed();
					return m_innerStream.Position;
				}
				
				return 0;
			}

			set
			{
				CheckIfDisposed();
			}
		}
		
		public int Checksum
		{
			get
			{
				return ((int)m_checksum);
			}
			set
			{
				m_checksum = ((uint)value);
			}
		}
		
		public int ExpectedChecksum
		{
			get
			{
				return ((int)m_expectedChecksum);
			}
			set
			{
				CheckIfDisposed();
				m_expectedChecksum = ((uint)value);
			}
		}
		#endregion
		#region Methods

		public override void Flush()
		{
			if (m_innerStream != null)
			{
				CheckIfDisposed();
				m_innerStream.Flush();
			}
		}
		
		public override long Seek(long offset, SeekOrigin origin)
		{
			CheckIfDisposed();
			throw new NotSupportedException("A ChecksumStream object is not seekable.");
		}
		
		public override void SetLength(long value)
		{
			if (m_innerStream != null)
			{
				CheckIfDisposed();
				m_innerStream.SetLength(value);
			}
		}
		
		public override int Read(byte[] buffer, int offset, int count)
		{
			CheckIfDisposed();

			// CanRead is false without an inner stream, so reading requires one.
			if (!CanRead)
			{
				throw new NotSupportedException("The ChecksumStream object does not support reading.");
			}

			if (buffer == null)
			{
				throw new ArgumentNullException("buffer");
			}
			
			int bytesRead = m_innerStream.Read(buffer, offset, count);
			
			if (bytesRead > 0)
			{
				if (m_algorithm != null)
				{
					m_checksum = m_algorithm.CalculateChecksum(m_checksum, buffer, offset, bytesRead);
				}
			}
			else
			{
				// Verification happens only on a zero-byte read. A caller that stops at the exact
				// length without a final read never triggers it, and any further empty read checks
				// again.
				if ((m_expectedChecksum != 0) && (m_checksum != m_expectedChecksum))
				{
					throw new IOException("The checksum for the data read from the stream does not match the expected checksum.");
				}
			}
			
			return bytesRead;
		}
		
		public override void Write(byte[] buffer, int offset, int count)
		{
			CheckIfDisposed();

			if (!CanWrite)
			{
				throw new NotSupportedException("The ChecksumStream object does not support writing.");
			}

			if (buffer == null)
			{
				throw new ArgumentNullException("buffer");
			}

			// An empty write skips the algorithm but is still forwarded to the inner stream.
			if (count > 0)
			{
				if (m_algorithm != null)
				{
					m_checksum = m_algorithm.CalculateChecksum(m_checksum, buffer, offset, count);
				}
			}
			
			if (m_innerStream != null)
			{
				m_innerStream.Write(buffer, offset, count);
			}
		}

		private void CheckIfDisposed()
		{
		}
		#endregion
	}
}
