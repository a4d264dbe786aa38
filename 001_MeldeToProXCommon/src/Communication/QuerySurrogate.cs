using System;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.Common.Communication
{
	/// <summary>
	/// Serializable form of a query: its type and its parameters, from which the receiving end
	/// builds the query again.
	/// </summary>
	[Serializable]
	public class QuerySurrogate
	{
		private string _type;
		private QueryParameterCollection _parameters;

		public QuerySurrogate(Query query)
		{
			_type = query.GetType().AssemblyQualifiedName;
			_parameters = query.Parameters;
		}

		public Query GetQuery()
		{
			Type type = Type.GetType(_type, true);
			if (!type.IsSubclassOf(typeof(Query)))
				throw new ProXProtocolException("Not a query: " + _type);
			Query query = (Query)Activator.CreateInstance(type);
			query.Parameters = _parameters;
			return query;
		}
	}
}
