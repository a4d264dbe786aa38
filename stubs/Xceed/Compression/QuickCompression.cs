// Stand-in for Xceed.Compression (component library), written from its callers in 001 (Packet).
// QuickCompression deflates with System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace Xceed.Compression
{
	public class Licenser
	{
		private static string _licenseKey;

		public static string LicenseKey
		{
			get { return _licenseKey; }
			set { _licenseKey = value; }
		}
	}

	public enum CompressionMethod
	{
		Deflated
	}

	public enum CompressionLevel
	{
		Lowest
	}

	/// <summary>
	/// Compresses whole buffers in one call.
	/// </summary>
	public class QuickCompression
	{
		private QuickCompression() {}

		/// <summary>
		/// The method and level arguments are ignored in this stub, unlike Xceed's, which
		/// compresses by them; here data is always deflated at the Fastest level.
		/// </summary>
		public static byte[] Compress(byte[] buffer, CompressionMethod method, CompressionLevel level)
		{
			MemoryStream output = new MemoryStream();
			using(DeflateStream deflate = new DeflateStream(output, System.IO.Compression.CompressionLevel.Fastest, true))
			{
				deflate.Write(buffer, 0, buffer.Length);
			}
			return output.ToArray();
		}

		public static byte[] Decompress(byte[] buffer, CompressionMethod method)
		{
			MemoryStream output = new MemoryStream();
			using(DeflateStream inflate = new DeflateStream(new MemoryStream(buffer), CompressionMode.Decompress))
			{
				inflate.CopyTo(output);
			}
			return output.ToArray();
		}
	}
}
