using System;
using Microsoft.Win32;

namespace MeldeTo.Util
{
	/// <summary>
	/// Reads install locations that setup writes to the registry.
	/// </summary>
	public class RegistryUtil
	{
		private RegistryUtil() {}

		private const string RepositoryKey = @"SOFTWARE\MeldeTo\ProX\Repository";

		/// <summary>
		/// The repository's install folder (InstallFolder under the repository key), or the folder
		/// of the running program when setup left none.
		/// </summary>
		public static string GetRepositoryInstallationFolder()
		{
			using(RegistryKey key = Registry.LocalMachine.OpenSubKey(RepositoryKey))
			{
				string folder = key == null ? null : key.GetValue("InstallFolder") as string;
				if(folder == null || folder.Length == 0)
					folder = AppDomain.CurrentDomain.BaseDirectory;
				return folder;
			}
		}
	}
}
