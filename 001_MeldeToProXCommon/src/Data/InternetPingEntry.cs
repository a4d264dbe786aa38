using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// An address the gateway pings to tell whether the Internet is reachable ("cf:" line:
	/// address, retries).
	/// </summary>
	[Serializable]
	public sealed class InternetPingEntry : ConfigurationEntry
	{
		private string _ip;
		private int _retries;

		public InternetPingEntry(string serialized)
		{
			string[] fields = Split(serialized, 2);
			_ip = fields[0];
			_retries = ParseInt(fields[1]);
		}

		protected override string[] GetFields()
		{
			return new string[] { _ip, Format(_retries) };
		}
	}
}
