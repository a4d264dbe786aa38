/*
 * Holds one alarm exclusion pattern that round-trips through its configuration line: the string
 * constructor reads the seven fields, GetFields writes them back in the same order, and
 * ConfigurationEntry compares entries by that text. Matches tests an alarm subsystem field by
 * field, and every field must agree. GetExcludedEntry derives one case-insensitive pattern per
 * subsystem of an alarm.
 */
using System;
using System.Collections;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A pattern of alarms the agent must not raise ("EN:" line: subsystem type code, object,
	/// instance, detail code, new value, old value, 1 if texts compare case-sensitively). Empty or
	/// "*" texts match anything, as do the Any type and the Any detail.
	/// </summary>
	[Serializable]
	public sealed class ExcludedEntryNew : ConfigurationEntry
	{
		public static readonly string Wildcard = "*";

		private SubsystemType _type;
		private string _object;
		private string _instance;
		private SubsystemDetail _detail;
		private string _newValue;
		private string _oldValue;
		private bool _caseSensitive;

		public ExcludedEntryNew(SubsystemType type, string obj, string instance, SubsystemDetail detail, string newValue, string oldValue,
			bool caseSensitive)
		{
			_type = type;
			_object = obj;
			_instance = instance;
			_detail = detail;
			_newValue = newValue;
			_oldValue = oldValue;
			_caseSensitive = caseSensitive;
		}

		public ExcludedEntryNew(string serialized)
		{
			// The field order here must stay the same as in GetFields, or an entry that is written
			// out reads back with its fields shuffled.
			string[] fields = Split(serialized, 7);
			_type = (SubsystemType)ParseInt(fields[0]);
			_object = fields[1];
			_instance = fields[2];
			_detail = (SubsystemDetail)ParseInt(fields[3]);
			_newValue = fields[4];
			_oldValue = fields[5];
			_caseSensitive = ParseBool(fields[6]);
		}

		public SubsystemType Type { get { return _type; } }
		public string Object { get { return _object; } }
		public string Instance { get { return _instance; } }
		public SubsystemDetail Detail { get { return _detail; } }
		public string NewValue { get { return _newValue; } }
		public string OldValue { get { return _oldValue; } }

		protected override string[] GetFields()
		{
			return new string[] { Format((int)_type), _object, _instance, Format((int)_detail), _newValue, _oldValue, Format(_caseSensitive) };
		}

		internal bool Matches(AlarmSubsystemData subsystem)
		{
			// Type and detail compare as enum values, and Any on the pattern side accepts every
			// value of the subsystem.
			return (_type == SubsystemType.Any || _type == subsystem.Type)
				&& Matches(_object, subsystem.Object, _caseSensitive)
				&& Matches(_instance, subsystem.Instance, _caseSensitive)
				&& (_detail == SubsystemDetail.Any || _detail == subsystem.Detail)
				&& Matches(_newValue, subsystem.NewValue, _caseSensitive)
				&& Matches(_oldValue, subsystem.OldValue, _caseSensitive);
		}

		internal static bool Matches(string pattern, string value, bool caseSensitive)
		{
			// A null, empty or "*" pattern accepts any value, even a null one, without comparing.
			if (pattern == null || pattern.Length == 0 || pattern.Equals(Wildcard))
				return true;
			// With caseSensitive false, the third argument makes the comparison ignore case, so
			// the pattern Disk matches disk; a null value never matches a non-empty pattern.
			return string.Compare(pattern, value, !caseSensitive) == 0;
		}

		/// <summary>
		/// Entries that exclude exactly the subsystems of the alarm.
		/// </summary>
		public static ExcludedEntryNew[] GetExcludedEntry(AlarmData alarm)
		{
			ArrayList entries = new ArrayList();
			// Passing false for caseSensitive means these entries also match texts that differ
			// from the alarm's only in case.
			foreach (AlarmSubsystemData sub in alarm.SubsystemData)
				entries.Add(new ExcludedEntryNew(sub.Type, sub.Object, sub.Instance, sub.Detail, sub.NewValue, sub.OldValue, false));
			return (ExcludedEntryNew[])entries.ToArray(typeof(ExcludedEntryNew));
		}
	}
}
