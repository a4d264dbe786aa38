using System;
using System.Collections;
using System.Globalization;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A group of like event log entries reported in a Log subsystem. Each is a field named "e"
	/// and its index, holding the source, how many entries there were and the message, separated
	/// by tabs.
	/// </summary>
	[Serializable]
	public sealed class LogEntry
	{
		public static readonly string FieldPrefix = "e";

		private string _source;
		private int _count;
		private string _message;

		private LogEntry(string value)
		{
			string[] parts = value.Split(new char[] { ClientConfiguration.FieldSeparator }, 3);
			if (parts.Length != 3)
				throw new ArgumentException("Invalid log entry: " + value);
			_source = parts[0];
			_count = int.Parse(parts[1], NumberFormatInfo.InvariantInfo);
			_message = parts[2];
		}

		public string Source { get { return _source; } }
		public int Count { get { return _count; } }

		public override string ToString()
		{
			return _message;
		}

		/// <summary>
		/// The entries of the log in index order.
		/// </summary>
		public static LogEntry[] GetLogEntries(SubsystemData log)
		{
			ArrayList indexes = new ArrayList();
			foreach (string key in log.Fields.Keys)
			{
				if (key.Length > FieldPrefix.Length && key.StartsWith(FieldPrefix))
					indexes.Add(int.Parse(key.Substring(FieldPrefix.Length), NumberFormatInfo.InvariantInfo));
			}
			indexes.Sort();
			LogEntry[] entries = new LogEntry[indexes.Count];
			for (int i = 0; i < entries.Length; i++)
				entries[i] = new LogEntry(log[FieldPrefix + indexes[i]]);
			return entries;
		}
	}
}
