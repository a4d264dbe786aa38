using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// How long a monitored service may be down before it alarms ("SA:" line: service name,
	/// seconds); a negative timeframe means the global one applies.
	/// </summary>
	[Serializable]
	public sealed class ServiceTimeframeEntry : ConfigurationEntry
	{
		private string _serviceName;
		private int _timeframe;

		public ServiceTimeframeEntry(string serialized)
		{
			string[] fields = Split(serialized, 2);
			_serviceName = fields[0];
			_timeframe = ParseInt(fields[1]);
		}

		public string ServiceName { get { return _serviceName; } }
		public int Timeframe { get { return _timeframe; } }

		protected override string[] GetFields()
		{
			return new string[] { _serviceName, Format(_timeframe) };
		}
	}
}
