using System;
using System.Collections;
using System.Text;
using MeldeTo.ProX.Common.Communication;

namespace MeldeTo.ProX.Common.License
{
	/// <summary>
	/// A record of named values stored in encoded form (the administrator passwords). Encode
	/// gives Base64 text of the entries "name\0value\0...", in the order put, passed through
	/// Authenticator.EncodePacket; the reading end reverses the two steps.
	/// </summary>
	public class ProXLicense
	{
		private ArrayList _entries = new ArrayList();

		public ProXLicense()
		{
		}

		public void Put(string key, string value)
		{
			_entries.Add(key);
			_entries.Add(value);
		}

		public string Encode()
		{
			StringBuilder sb = new StringBuilder();
			foreach (string s in _entries)
				sb.Append(s).Append('\0');
			byte[] data = Encoding.UTF8.GetBytes(sb.ToString());
			Authenticator.EncodePacket(data, 0, data.Length);
			return Convert.ToBase64String(data);
		}
	}
}
