using System;
using System.Collections;
using System.Globalization;
using System.IO;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data.Extension
{
	/// <summary>
	/// An extension as described by its definition file, ready to be registered. The file is an
	/// ini file:
	/// [Extension] ID, Description, Version, Template (template id), TemplateFile (optional
	/// monitoring template, relative to the definition file), Blocks (comma-separated block ids);
	/// [Block id] Description, Columns (comma-separated column ids);
	/// [Column blockid.columnid] Label, Alarm, Trend, Metadata, Filter (1 or 0).
	/// </summary>
	[Serializable]
	public sealed class ExtensionDefinition
	{
		private ExtensionData _extension;
		private ClientConfiguration _template;
		private BlockData[] _blocks;
		private ColumnData[] _columns;

		public ExtensionData Extension
		{
			get { return _extension; }
		}

		/// <summary>
		/// Null when the definition brings no template.
		/// </summary>
		public ClientConfiguration Template
		{
			get { return _template; }
		}

		public BlockData[] Blocks
		{
			get { return _blocks; }
		}

		public ColumnData[] Columns
		{
			get { return _columns; }
		}

		/// <summary>
		/// A definition for every department.
		/// </summary>
		public static ExtensionDefinition Read(string defFile)
		{
			return Read(defFile, ExtensionData.AllDepartments);
		}

		/// <summary>
		/// A definition for one department. Throws ArgumentException when the ID or a listed
		/// block or column section is missing.
		/// </summary>
		public static ExtensionDefinition Read(string defFile, string departmentId)
		{
			IniFile ini = new IniFile(defFile);
			ExtensionDefinition def = new ExtensionDefinition();
			string extensionId = Require(ini, "Extension", "ID");
			def._extension = new ExtensionData(extensionId, departmentId, ini.GetValue("Extension", "Description", string.Empty),
				ini.GetValue("Extension", "Template", extensionId), int.Parse(ini.GetValue("Extension", "Version", "1"), NumberFormatInfo.InvariantInfo));

			string templateFile = ini.GetValue("Extension", "TemplateFile");
			if (templateFile != null)
			{
				string dir = Path.GetDirectoryName(Path.GetFullPath(defFile));
				def._template = new ClientConfiguration(File.OpenRead(Path.Combine(dir, templateFile)));
			}

			ArrayList blocks = new ArrayList();
			ArrayList columns = new ArrayList();
			foreach (string blockId in GetList(ini, "Extension", "Blocks"))
			{
				string blockSection = "Block " + blockId;
				if (ini.GetValueNames(blockSection).Length == 0)
					throw new ArgumentException("The extension definition lacks the section [" + blockSection + "].");
				blocks.Add(new BlockData(extensionId, blockId, departmentId, ini.GetValue(blockSection, "Description", string.Empty)));
				foreach (string columnId in GetList(ini, blockSection, "Columns"))
				{
					string section = "Column " + blockId + "." + columnId;
					columns.Add(new ColumnData(extensionId, blockId, columnId, departmentId, Require(ini, section, "Label"),
						DbUtil.ParseBool(ini.GetValue(section, "Alarm")), DbUtil.ParseBool(ini.GetValue(section, "Trend")),
						DbUtil.ParseBool(ini.GetValue(section, "Metadata")), DbUtil.ParseBool(ini.GetValue(section, "Filter"))));
				}
			}
			def._blocks = (BlockData[])blocks.ToArray(typeof(BlockData));
			def._columns = (ColumnData[])columns.ToArray(typeof(ColumnData));
			return def;
		}

		private static string Require(IniFile ini, string section, string name)
		{
			string value = ini.GetValue(section, name);
			if (value == null || value.Length == 0)
				throw new ArgumentException("The extension definition lacks " + name + " in [" + section + "].");
			return value;
		}

		private static ArrayList GetList(IniFile ini, string section, string name)
		{
			ArrayList items = new ArrayList();
			foreach (string item in ini.GetValue(section, name, string.Empty).Split(','))
			{
				if (item.Trim().Length > 0)
					items.Add(item.Trim());
			}
			return items;
		}
	}
}
