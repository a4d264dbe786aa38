using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A port allowed to listen when only listed ports may ("Nc:" line: port, TCP or UDP).
	/// </summary>
	[Serializable]
	public sealed class AllowedPortEntry : ConfigurationEntry
	{
		private int _port;
		private PortType _type;

		public AllowedPortEntry(int port, PortType type)
		{
			_port = port;
			_type = type;
		}

		public AllowedPortEntry(string serialized)
		{
			string[] fields = Split(serialized, 2);
			_port = ParseInt(fields[0]);
			_type = (PortType)Enum.Parse(typeof(PortType), fields[1]);
		}

		public int Port { get { return _port; } }
		public PortType Type { get { return _type; } }

		protected override string[] GetFields()
		{
			return new string[] { Format(_port), _type.ToString() };
		}
	}
}
