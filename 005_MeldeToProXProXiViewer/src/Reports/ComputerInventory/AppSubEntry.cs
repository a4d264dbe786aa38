namespace MeldeTo.ProX.ProXiViewer.Reports.ComputerInventory
{
	/// <summary>
	/// One installed application of a computer in the inventory report: its name and its version.
	/// </summary>
	public class AppSubEntry
	{
		string _attribute;
		string _value;
		public AppSubEntry(string attribute, string value)
		{
			_attribute = attribute;
			_value = value;
		}

		public string Attribute
		{
			get { return _attribute; }
		}

		public string Value
		{
			get { return _value; }
		}
	}
}
