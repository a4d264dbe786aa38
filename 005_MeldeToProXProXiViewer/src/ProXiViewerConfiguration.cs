using System;
using System.Collections;
using System.IO;
using MeldeTo.Util;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// The viewer's local settings: an ini file in the user's application data folder, read
	/// through IniFile when the configuration is created and written back by Write(). It holds
	/// the preferences of the main window ("ExplorerPref"), the dashboard thresholds
	/// ("DashboardPref"), the last server login ("Connection") and the column lists of the grid
	/// views ("Views"), so it is readable before any server connection exists.
	/// </summary>
	public class ProXiViewerConfiguration
	{
		public static readonly string ConnectionSection = "Connection";
		public static readonly string ViewsSection = "Views";
		private static readonly string[] Sections = new string[] { "ExplorerPref", "DashboardPref", ConnectionSection, ViewsSection };

		private string _path;
		// section name -> (value name -> value), names matched without regard to case as IniFile does
		private Hashtable _sections = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// section name -> value names in the order they were read or first set
		private Hashtable _names = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private ArrayList _sectionOrder = new ArrayList();

		public ProXiViewerConfiguration() : this(Path.Combine(
			Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ProXiViewer.ini"))
		{
		}

		public ProXiViewerConfiguration(string path)
		{
			_path = path;
			if (!File.Exists(_path))
				return;
			IniFile ini = new IniFile(_path);
			foreach (string section in Sections)
			{
				foreach (string name in ini.GetValueNames(section))
					SetValue(section, name, ini.GetValue(section, name));
			}
		}

		/// <summary>
		/// The tab the main window opens on: [0] the main tab (DbConnector.AlarmListTab or
		/// another), [1] the view of the systems tab (DbConnector.LogicalViewTab or
		/// GridViewTab). Empty when nothing is set, which keeps the window's own choice.
		/// </summary>
		public string[] PreferredTab
		{
			get
			{
				string tab = GetValue("ExplorerPref", "PreferredTab", "");
				if (tab.Length == 0)
					return new string[0];
				return tab.Split('|');
			}
		}

		public string GetValue(string section, string key, string defaultValue)
		{
			Hashtable values = (Hashtable)_sections[section];
			if (values == null || !values.ContainsKey(key))
				return defaultValue;
			return (string)values[key];
		}

		/// <summary>
		/// A null value removes the key, so the next GetValue gives its default again.
		/// </summary>
		public void SetValue(string section, string key, string value)
		{
			Hashtable values = (Hashtable)_sections[section];
			if (values == null)
			{
				values = new Hashtable(StringComparer.OrdinalIgnoreCase);
				_sections[section] = values;
				_names[section] = new ArrayList();
				_sectionOrder.Add(section);
			}
			ArrayList names = (ArrayList)_names[section];
			if (value == null)
			{
				values.Remove(key);
				names.Remove(key);
				return;
			}
			if (!values.ContainsKey(key))
				names.Add(key);
			values[key] = value;
		}

		/// <summary>
		/// The value names of a section in order; empty for a missing section.
		/// </summary>
		public string[] GetValueNames(string section)
		{
			ArrayList names = (ArrayList)_names[section];
			if (names == null)
				return new string[0];
			return (string[])names.ToArray(typeof(string));
		}

		public void Write()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(_path));
			using (StreamWriter writer = new StreamWriter(_path, false))
			{
				foreach (string section in _sectionOrder)
				{
					writer.WriteLine("[" + section + "]");
					foreach (string name in (ArrayList)_names[section])
						writer.WriteLine(name + "=" + GetValue(section, name, ""));
					writer.WriteLine();
				}
			}
		}
	}
}
