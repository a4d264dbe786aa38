using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A server agent whose C2S latency listener this client pings ("Li:" line: address, port,
	/// server name).
	/// </summary>
	[Serializable]
	public sealed class LanPingEntry : ConfigurationEntry
	{
		private string _ip;
		private int _port;
		private string _description;

		public LanPingEntry(string ip, int port, string description)
		{
			_ip = ip;
			_port = port;
			_description = description;
		}

		public LanPingEntry(string serialized)
		{
			string[] fields = Split(serialized, 3);
			_ip = fields[0];
			_port = ParseInt(fields[1]);
			_description = fields[2];
		}

		public string IP { get { return _ip; } }
		public int Port { get { return _port; } }
		public string Description { get { return _description; } }

		protected override string[] GetFields()
		{
			return new string[] { _ip, Format(_port), _description };
		}
	}
}
