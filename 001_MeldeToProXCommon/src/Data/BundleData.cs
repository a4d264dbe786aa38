using System;
using System.IO;
using Xceed.Zip;
using Xceed.FileSystem;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data {
	/// <summary>
	/// Description of a bundle.
	/// You can obtain info about the bundle either through Properties, or as a whole.
	/// </summary>
	[Serializable]
	public sealed class BundleData {

		#region Confidential variables.

		/// <summary>
		/// License for working with ZIP files.
		/// </summary>
		private static string _registerZIP = "YOUR-XCEED-ZIP-LICENSE-KEY";

		/// <summary>
		/// Initializes class.
		/// </summary>
		static BundleData(){
			// Register
			Licenser.LicenseKey = _registerZIP;}

		#endregion

		#region Fields
		
		// Confidential
		private string _description;
		/// <summary>
		/// All fields are set only in the ZippedFolder constructor, which the path and stream
		/// constructors both delegate to.
		/// </summary>
		private string _version;
		private string _bundleType;
		private string[] _bundleOs;
		private string _cmd;

		#endregion

		#region Properties

		/// <summary>Gets bundle description.</summary>
		public string Description{
			get {return _description;}}

		/// <summary>Gets bundle version.</summary>
		public string Version{
			get {return _version;}}

		/// <summary>Gets bundle type.</summary>
		public string BundleType{
			get {return _bundleType;}}

		/// <summary>Gets array of applicable platforms.</summary>
		public string[] BundleOs{
			// Returns a copy so callers cannot alter the stored platform list.
			get {return (string[])_bundleOs.Clone();}}

		/// <summary>Gets cmd line.</summary>
		public string Cmd{
			get {return _cmd;}}
			
		#endregion

		#region Construction/destruction

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fName">Physical path to the bundle.</param>
		public BundleData(string fName) : this(new ZippedFolder(new DiskFile(fName), "\\")){}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="stream">Stream containing the bundle.</param>
		public BundleData(Stream stream) : this(new ZippedFolder(new StreamFile(stream), "\\")){}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="zip">Zipped bundle folder.</param>
		public BundleData(ZippedFolder zip){
			// Read the manifest
			IniFile mf = new IniFile(zip.GetFile("manifest.ini").OpenRead());

			// Init
			_bundleOs = mf.GetValue("General", "OS", string.Empty).Split(new char[]{','});
			// String.Split always returns at least one element, so this never throws; a missing OS
			// key yields a single empty platform entry.
			if(_bundleOs.Length == 0)
				throw new ArgumentException("At least one OS must be provided.");

			_bundleType = mf.GetValue("General", "Bundle", string.Empty);
			// Only the bundle type is mandatory; cmd, description and version default to empty
			// strings.
			if(_bundleType.Length == 0)
				throw new ArgumentException("Bundle type must be provided.");

			// Keys are read from the "General" section of manifest.ini at the archive root; a
			// missing manifest fails in GetFile before any field is set.
			_cmd = mf.GetValue("General", "cmd", string.Empty);
			_description = mf.GetValue("General", "Description", string.Empty);
			_version = mf.GetValue("General", "Version", string.Empty);}

		#endregion
	}
}
