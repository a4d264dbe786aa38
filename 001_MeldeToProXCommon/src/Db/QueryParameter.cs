using System;

namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// One named value of a query. It travels with the query, so the value must be serializable.
	/// </summary>
	[Serializable]
	public class QueryParameter
	{
		private string _parameterName;
		private object _value;

		public QueryParameter()
		{
		}

		public QueryParameter(string name, object value)
		{
			_parameterName = name;
			_value = value;
		}

		public string ParameterName
		{
			get { return _parameterName; }
			set { _parameterName = value; }
		}

		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}
	}
}
