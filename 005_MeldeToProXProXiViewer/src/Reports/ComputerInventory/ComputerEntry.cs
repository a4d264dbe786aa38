/*
 * Turns the three hashtables of attribute/value strings for one computer into lists sorted by
 * attribute name, ignoring case. Each key and value must be a string, otherwise the casts in the
 * constructor throw. The lists are built once in the ComputerEntry constructor and are returned as
 * live objects, so a caller that edits them changes the entry and can break the sort order.
 */
using System.Collections.Generic;
using System.Collections;

namespace MeldeTo.ProX.ProXiViewer.Reports.ComputerInventory
{
	/// <summary>
	/// Case-insensitive comparer, so "OS" and "os" compare equal; List.Sort is unstable, so the
	/// order of such pairs is not fixed.
	/// </summary>
	class ProfileComparer : IComparer<ProfileSubEntry>
	{
		#region IComparer<ProfileSubEntry> Members

		public int Compare(ProfileSubEntry x, ProfileSubEntry y)
		{
			return new CaseInsensitiveComparer().Compare(x.AttributeP, y.AttributeP);
		}

		#endregion
	}

	class AppComparer : IComparer<AppSubEntry>
	{
		#region IComparer<AppSubEntry> Members

		public int Compare(AppSubEntry x, AppSubEntry y)
		{
			return new CaseInsensitiveComparer().Compare(x.Attribute, y.Attribute);
		}

		#endregion
	}

	class MiscComparer : IComparer<MiscSubEntry>
	{
		#region IComparer<MiscSubEntry> Members

		public int Compare(MiscSubEntry x, MiscSubEntry y)
		{
			return new CaseInsensitiveComparer().Compare(x.AttributeM, y.AttributeM);
		}

		#endregion
	}

	/// <summary>
	/// A plain attribute/value pair; the P suffix on its properties is what ProfileComparer reads.
	/// </summary>
	public class ProfileSubEntry
	{
		string _attribute;
		string _value;
		public ProfileSubEntry(string attribute, string value)
		{
			_attribute = attribute;
			_value = value;
		}

		public string AttributeP
		{
			get { return _attribute; }
			set { _attribute = value; }
		}

		public string ValueP
		{
			get { return _value; }
			set { _value = value; }
		}
	}

	/// <summary>
	/// Same shape as ProfileSubEntry, with an M suffix on its properties, which is what
	/// MiscComparer reads.
	/// </summary>
	public class MiscSubEntry
	{
		string _attribute;
		string _value;
		public MiscSubEntry(string attribute, string value)
		{
			_attribute = attribute;
			_value = value;
		}

		public string AttributeM
		{
			get { return _attribute; }
			set { _attribute = value; }
		}

		public string ValueM
		{
			get { return _value; }
			set { _value = value; }
		}
	}

	public class ComputerEntry
	{
		string _clientID;
		string _computerName;
		string _customer;
		List<AppSubEntry> _apps = new List<AppSubEntry>();
		List<ProfileSubEntry> _profile = new List<ProfileSubEntry>();
		List<MiscSubEntry> _misc = new List<MiscSubEntry>();

		public ComputerEntry(string clientID, string computerName, string customer, 
			Hashtable profile, Hashtable apps, Hashtable misc)
		{
			_clientID = clientID;
			_computerName = computerName;
			_customer = customer;

			// All three hashtables must be non-null. For example, misc {"RAM":"8GB","cpu":"x"}
			// sorts as cpu, RAM, whereas an ordinal sort would put RAM first.
			foreach (DictionaryEntry entry in misc)
			{
				MiscSubEntry mentry = new MiscSubEntry((string) entry.Key, (string) entry.Value);
				_misc.Add(mentry);
			}
			MiscComparer cm = new MiscComparer();
			_misc.Sort(cm);

			foreach (DictionaryEntry entry in profile)
			{
				ProfileSubEntry pentry = new ProfileSubEntry((string)entry.Key, (string)entry.Value);
				_profile.Add(pentry);
			}
			ProfileComparer cp = new ProfileComparer();
			_profile.Sort(cp);
			
			foreach(DictionaryEntry entry in apps)
			{
				AppSubEntry aentry = new AppSubEntry((string)entry.Key, (string)entry.Value);
				_apps.Add(aentry);
			}
			AppComparer ca = new AppComparer();
			_apps.Sort(ca);
		}

		public string ClientID
		{
			get { return _clientID; }
			set { _clientID = value; }
		}

		public string ComputerName
		{
			get { return _computerName; }
			set { _computerName = value; }
		}

		public string Customer
		{
			get { return _customer; }
			set { _customer = value; }
		}

		public List<AppSubEntry> Apps
		{
			get { return _apps; }
		}

		public List<ProfileSubEntry> Profile
		{
			get { return _profile; }
		}

		public List<MiscSubEntry> Misc
		{
			get { return _misc; }
		}
	}
}
