using System;
using System.Collections;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// One check behind an Internet availability result. The Internet field lists them one per
	/// line as the check kind (DNS, Ping or Url) and its target, separated by a tab.
	/// </summary>
	[Serializable]
	public sealed class InternetEntry
	{
		private InternetEntryType _type;
		private string _target;

		private InternetEntry(InternetEntryType type, string target)
		{
			_type = type;
			_target = target;
		}

		public InternetEntryType Type { get { return _type; } }
		public string Target { get { return _target; } }

		/// <summary>
		/// An empty value gives no entries; a malformed line throws.
		/// </summary>
		public static InternetEntry[] GetInternetEntries(string fieldValue)
		{
			ArrayList entries = new ArrayList();
			foreach (string line in fieldValue.Split('\n'))
			{
				if (line.Length == 0)
					continue;
				string[] parts = line.Split(ClientConfiguration.FieldSeparator);
				if (parts.Length != 2)
					throw new ArgumentException("Invalid Internet entry: " + line);
				entries.Add(new InternetEntry((InternetEntryType)Enum.Parse(typeof(InternetEntryType), parts[0]), parts[1]));
			}
			return (InternetEntry[])entries.ToArray(typeof(InternetEntry));
		}
	}
}
