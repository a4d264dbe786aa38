using System;
using System.Collections;
using System.IO;

namespace MeldeTo.Util
{
	/// <summary>
	/// Reads an ini file: [Section] headers and name=value lines. Section and value names are
	/// matched without regard to case; lines starting with ';' or '#' are comments.
	/// </summary>
	public class IniFile
	{
		// section name -> (value name -> value); each section keeps its names in file order
		private Hashtable _sections = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private Hashtable _names = new Hashtable(StringComparer.OrdinalIgnoreCase);

		public IniFile(string path)
		{
			using(StreamReader reader = new StreamReader(path))
			{
				Load(reader);
			}
		}

		public IniFile(Stream stream)
		{
			using(StreamReader reader = new StreamReader(stream))
			{
				Load(reader);
			}
		}

		private void Load(TextReader reader)
		{
			Hashtable values = null;
			ArrayList names = null;
			string line;
			while((line = reader.ReadLine()) != null)
			{
				line = line.Trim();
				if(line.Length == 0 || line[0] == ';' || line[0] == '#')
					continue;
				if(line[0] == '[' && line.EndsWith("]"))
				{
					string section = line.Substring(1, line.Length - 2).Trim();
					values = (Hashtable) _sections[section];
					if(values == null)
					{
						values = new Hashtable(StringComparer.OrdinalIgnoreCase);
						names = new ArrayList();
						_sections[section] = values;
						_names[section] = names;
					}
					else
					{
						names = (ArrayList) _names[section];
					}
					continue;
				}
				int eq = line.IndexOf('=');
				// Lines outside a section or without '=' carry no value.
				if(values == null || eq < 0)
					continue;
				string name = line.Substring(0, eq).Trim();
				if(!values.ContainsKey(name))
					names.Add(name);
				values[name] = line.Substring(eq + 1).Trim();
			}
		}

		/// <summary>
		/// The value, or null when the section or name is missing.
		/// </summary>
		public string GetValue(string section, string name)
		{
			return GetValue(section, name, null);
		}

		public string GetValue(string section, string name, string defaultValue)
		{
			Hashtable values = (Hashtable) _sections[section];
			if(values == null || !values.ContainsKey(name))
				return defaultValue;
			return (string) values[name];
		}

		/// <summary>
		/// The value names of a section in file order; empty for a missing section.
		/// </summary>
		public string[] GetValueNames(string section)
		{
			ArrayList names = (ArrayList) _names[section];
			if(names == null)
				return new string[0];
			return (string[]) names.ToArray(typeof(string));
		}
	}
}
