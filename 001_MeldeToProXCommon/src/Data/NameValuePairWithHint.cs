namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A name=value pair of an extension configuration block, with the hint written above it
	/// (null when there is none).
	/// </summary>
	public sealed class NameValuePairWithHint
	{
		private string _name;
		private string _value;
		private Hint _hint;

		public NameValuePairWithHint(string name, string value, Hint hint)
		{
			_name = name;
			_value = value;
			_hint = hint;
		}

		public string Name { get { return _name; } }
		public string Value { get { return _value; } }
		public Hint Hint { get { return _hint; } }
	}
}
