using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A web site the gateway loads to tell whether the Internet is reachable ("ce:" line: URL,
	/// timeout in milliseconds).
	/// </summary>
	[Serializable]
	public sealed class InternetUrlEntry : ConfigurationEntry
	{
		private string _url;
		private int _timeout;

		public InternetUrlEntry(string serialized)
		{
			string[] fields = Split(serialized, 2);
			_url = fields[0];
			_timeout = ParseInt(fields[1]);
		}

		protected override string[] GetFields()
		{
			return new string[] { _url, Format(_timeout) };
		}
	}
}
