// Stand-in for Xceed.Zip (component library), written from its callers in 001 (BundleData).
// ZippedFolder reads a zip file with System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;
using Xceed.FileSystem;

namespace Xceed.Zip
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

	/// <summary>
	/// A folder inside a zip file. Paths may use '\' or '/'; "\" is the root of the archive.
	/// </summary>
	public class ZippedFolder : AbstractFolder
	{
		private AbstractFile _zipFile;
		private string _folderName;

		public ZippedFolder(AbstractFile zipFile, string folderName)
		{
			_zipFile = zipFile;
			_folderName = folderName.Replace('\\', '/').Trim('/');
		}

		/// <summary>
		/// The file's content is read out of the archive at once.
		/// </summary>
		public override AbstractFile GetFile(string fileName)
		{
			string path = fileName.Replace('\\', '/').Trim('/');
			if(_folderName.Length > 0)
				path = _folderName + "/" + path;
			using(ZipArchive archive = new ZipArchive(_zipFile.OpenRead(), ZipArchiveMode.Read))
			{
				ZipArchiveEntry entry = archive.GetEntry(path);
				if(entry == null)
					throw new FileNotFoundException("No such file in the zip file.", fileName);
				MemoryStream content = new MemoryStream();
				using(Stream input = entry.Open())
				{
					input.CopyTo(content);
				}
				content.Position = 0;
				return new StreamFile(content);
			}
		}
	}
}
