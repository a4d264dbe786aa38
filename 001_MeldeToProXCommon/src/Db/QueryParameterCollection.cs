using System;
using System.Collections;

namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// The parameters of a query, looked up by name.
	/// </summary>
	[Serializable]
	public class QueryParameterCollection
	{
		private ArrayList _list = new ArrayList();

		public int IndexOf(string name)
		{
			for (int i = 0; i < _list.Count; i++)
			{
				if (((QueryParameter)_list[i]).ParameterName == name)
					return i;
			}
			return -1;
		}

		public bool Contains(string name)
		{
			return IndexOf(name) != -1;
		}

		public void Add(QueryParameter parameter)
		{
			_list.Add(parameter);
		}

		public void RemoveAt(int index)
		{
			_list.RemoveAt(index);
		}

		/// <summary>
		/// The parameter of that name, or null if there is none.
		/// </summary>
		public QueryParameter this[string name]
		{
			get
			{
				int index = IndexOf(name);
				return index == -1 ? null : (QueryParameter)_list[index];
			}
		}
	}
}
