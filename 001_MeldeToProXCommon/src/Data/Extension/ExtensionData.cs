using System;
using System.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data.Extension
{
	/// <summary>
	/// An extension as registered (pxc_ext_def) or as enabled for a department (pxc_ext), with
	/// the monitoring template that configures it.
	/// </summary>
	[Serializable]
	public sealed class ExtensionData
	{
		/// <summary>
		/// Department of extensions registered for every department.
		/// </summary>
		public static readonly string AllDepartments = "*";

		/// <summary>
		/// Line that divides an extension configuration block into its name/value part and its
		/// free-form part.
		/// </summary>
		public static readonly string ConfigurationSeparator = "PX_EXT_FREEFORM\n";

		private string _extensionId;
		private string _departmentId;
		private string _description;
		private string _templateId;
		private int _version;

		internal ExtensionData(string extensionId, string departmentId, string description, string templateId, int version)
		{
			_extensionId = extensionId;
			_departmentId = departmentId;
			_description = description;
			_templateId = templateId;
			_version = version;
		}

		public string ExtensionId { get { return _extensionId; } }
		public string DepartmentId { get { return _departmentId; } }
		public string Description { get { return _description; } }
		public string TemplateId { get { return _templateId; } }
		public int Version { get { return _version; } }

		/// <summary>
		/// One extension per row of the first table.
		/// </summary>
		public static ExtensionData[] GetExtensionData(DataSet data)
		{
			if (data.Tables.Count == 0)
				return new ExtensionData[0];
			DataRowCollection rows = data.Tables[0].Rows;
			ExtensionData[] result = new ExtensionData[rows.Count];
			for (int i = 0; i < result.Length; i++)
			{
				result[i] = new ExtensionData(DbUtil.Parse(rows[i]["extid"]), DbUtil.Parse(rows[i]["departmentid"]),
					DbUtil.Parse(rows[i]["description"]), DbUtil.Parse(rows[i]["templateid"]), Convert.ToInt32(rows[i]["version"]));
			}
			return result;
		}
	}
}
