using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// An ICA connection test ("II:" line: host, port, check rate in seconds, timeframe in
	/// seconds, threshold in milliseconds).
	/// </summary>
	[Serializable]
	public sealed class IcaPortEntry : ConfigurationEntry
	{
		private string _host;
		private int _port;
		private int _rate;
		private int _timeframe;
		private int _threshold;

		public IcaPortEntry(string host, int port, int rate, int timeframe, int threshold)
		{
			_host = host;
			_port = port;
			_rate = rate;
			_timeframe = timeframe;
			_threshold = threshold;
		}

		public IcaPortEntry(string serialized)
		{
			string[] fields = Split(serialized, 5);
			_host = fields[0];
			_port = ParseInt(fields[1]);
			_rate = ParseInt(fields[2]);
			_timeframe = ParseInt(fields[3]);
			_threshold = ParseInt(fields[4]);
		}

		public string Host { get { return _host; } }
		public int Port { get { return _port; } }

		protected override string[] GetFields()
		{
			return new string[] { _host, Format(_port), Format(_rate), Format(_timeframe), Format(_threshold) };
		}
	}
}
