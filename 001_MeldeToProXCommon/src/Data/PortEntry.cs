using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A port whose listening state is watched ("NC:" line: port, TCP or UDP, 1 to alarm when it
	/// stops listening or 0 to alarm when it listens).
	/// </summary>
	[Serializable]
	public sealed class PortEntry : ConfigurationEntry
	{
		private int _port;
		private PortType _type;
		private bool _alarmWithPortDown;

		public PortEntry(int port, PortType type, bool alarmWithPortDown)
		{
			_port = port;
			_type = type;
			_alarmWithPortDown = alarmWithPortDown;
		}

		public PortEntry(string serialized)
		{
			string[] fields = Split(serialized, 3);
			_port = ParseInt(fields[0]);
			_type = (PortType)Enum.Parse(typeof(PortType), fields[1]);
			_alarmWithPortDown = ParseBool(fields[2]);
		}

		public int Port { get { return _port; } }
		public PortType Type { get { return _type; } }
		public bool AlarmWithPortDown { get { return _alarmWithPortDown; } }

		protected override string[] GetFields()
		{
			return new string[] { Format(_port), _type.ToString(), Format(_alarmWithPortDown) };
		}
	}
}
