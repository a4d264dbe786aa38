using System;
using System.Collections;
using System.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data.Extension
{
	/// <summary>
	/// What an extension last reported about a client (pxp_ext_profile_N with its named values in
	/// pxp_ext_profile_param_N).
	/// </summary>
	[Serializable]
	public sealed class ExtensionProfileData
	{
		private string _clientId;
		private string _extensionId;
		private Hashtable _values = new Hashtable();

		/// <summary>
		/// A row of the "profile" table with its "ProfileParam" child rows (pname, pvalue).
		/// </summary>
		private ExtensionProfileData(DataRow row)
		{
			_clientId = DbUtil.Parse(row["clientid"]);
			_extensionId = DbUtil.Parse(row["extid"]);
			foreach (DataRow param in row.GetChildRows("ProfileParam"))
				_values[DbUtil.Parse(param["pname"])] = DbUtil.Parse(param["pvalue"]);
		}

		public string ClientId { get { return _clientId; } }
		public string ExtensionId { get { return _extensionId; } }

		/// <summary>
		/// Value name to value.
		/// </summary>
		public Hashtable Values { get { return _values; } }

		public static ExtensionProfileData[] GetExtensionProfileData(DataSet data)
		{
			if (!data.Tables.Contains("profile"))
				return new ExtensionProfileData[0];
			DataRowCollection rows = data.Tables["profile"].Rows;
			ExtensionProfileData[] result = new ExtensionProfileData[rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new ExtensionProfileData(rows[i]);
			return result;
		}
	}
}
