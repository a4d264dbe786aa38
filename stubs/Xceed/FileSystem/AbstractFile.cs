// Stand-in for Xceed.FileSystem (component library), written from its callers in 001 (BundleData):
// files on disk or in a stream, and folders that hand out their files.
using System;
using System.IO;

namespace Xceed.FileSystem
{
	public abstract class AbstractFile
	{
		/// <summary>
		/// A new stream over the file's content, read from the start; the caller closes it.
		/// </summary>
		public abstract Stream OpenRead();
	}

	public abstract class AbstractFolder
	{
		/// <summary>
		/// The file of that name inside the folder; throws FileNotFoundException when there is none.
		/// </summary>
		public abstract AbstractFile GetFile(string fileName);
	}

	public class DiskFile : AbstractFile
	{
		private string _fullName;

		public DiskFile(string fullName)
		{
			_fullName = fullName;
		}

		public override Stream OpenRead()
		{
			return File.OpenRead(_fullName);
		}
	}

	/// <summary>
	/// A file whose content is a stream. The stream is read once, on the first OpenRead, so the
	/// file can be opened any number of times.
	/// </summary>
	public class StreamFile : AbstractFile
	{
		private Stream _stream;
		private byte[] _data;

		public StreamFile(Stream stream)
		{
			_stream = stream;
		}

		public override Stream OpenRead()
		{
			if(_data == null)
			{
				MemoryStream copy = new MemoryStream();
				_stream.CopyTo(copy);
				_data = copy.ToArray();
			}
			return new MemoryStream(_data, false);
		}
	}
}
