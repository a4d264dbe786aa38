using System;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// An event log entry that raises an alarm ("LC:" line: log name, source, event id, entry
	/// type); an empty source or type matches any.
	/// </summary>
	[Serializable]
	public sealed class MonitoredLogEntry : ConfigurationEntry
	{
		private string _log;
		private string _source;
		private int _eventId;
		private string _entryType;

		public MonitoredLogEntry(string serialized)
		{
			string[] fields = Split(serialized, 4);
			_log = fields[0];
			_source = fields[1];
			_eventId = ParseInt(fields[2]);
			_entryType = fields[3];
		}

		protected override string[] GetFields()
		{
			return new string[] { _log, _source, Format(_eventId), _entryType };
		}
	}
}
