using System.Collections;
using System.Data;
using System.Text;

namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// Helpers of queries that bind their values as named parameters.
	/// </summary>
	internal sealed class QueryArgs
	{
		private QueryArgs()
		{
		}

		/// <summary>
		/// Returns "(@name0, @name1, ...)" and puts each value into args under its marker. The
		/// list must not be empty, because "()" is not valid SQL.
		/// </summary>
		public static string InList(Hashtable args, string name, IList values)
		{
			StringBuilder sb = new StringBuilder("(");
			for (int i = 0; i < values.Count; i++)
			{
				if (i > 0) sb.Append(", ");
				string marker = "@" + name + i;
				sb.Append(marker);
				args[marker] = values[i];
			}
			return sb.Append(")").ToString();
		}

		/// <summary>
		/// Returns the WHERE clause (or "") matching each of columns whose parameter, named like
		/// the column, was set on the query, and binds those values.
		/// </summary>
		public static string Where(Query query, Hashtable args, params string[] columns)
		{
			ArrayList conditions = new ArrayList();
			foreach (string column in columns)
			{
				if (!query.HasParameter(column)) continue;
				conditions.Add("(" + column + "=@" + column + ")");
				args["@" + column] = query.GetParameter(column);
			}
			return Query.GetWhereClause(conditions);
		}

		/// <summary>
		/// Adds to ds the rows of one shard (table prefix_index) that match where, as table name,
		/// and their text pieces (prefix_param_index: id, ppos, pvalue) in order, as name_param.
		/// </summary>
		public static void ReadShard(StorageTransaction transaction, string dataSource, string prefix, int index, string idColumn,
			string where, Hashtable args, DataSet ds, string name)
		{
			string table = prefix + "_" + index + " " + where;
			ds.Merge(transaction.DataStorage.ExecuteQuery("SELECT * FROM " + table, dataSource, transaction, name, args));
			ds.Merge(transaction.DataStorage.ExecuteQuery("SELECT " + idColumn + ", ppos, pvalue FROM " + prefix + "_param_" + index +
				" WHERE " + idColumn + " IN (SELECT " + idColumn + " FROM " + table + ") ORDER BY " + idColumn + ", ppos",
				dataSource, transaction, name + "_param", args));
		}

		/// <summary>
		/// Relates the tables read by ReadShard; with no shard read, an empty table name is
		/// returned instead.
		/// </summary>
		public static DataSet Relate(DataSet ds, string name, string idColumn, string relation)
		{
			if (ds.Tables[name] == null) return Query.CreateDataSet(name);
			Relate(ds, relation, name, name + "_param", idColumn);
			return ds;
		}

		/// <summary>
		/// Adds relation from parent to child over the given key columns, without constraints, so
		/// rows without a partner do not make it fail.
		/// </summary>
		public static void Relate(DataSet ds, string relation, string parent, string child, params string[] columns)
		{
			DataColumn[] parentColumns = new DataColumn[columns.Length];
			DataColumn[] childColumns = new DataColumn[columns.Length];
			for (int i = 0; i < columns.Length; i++)
			{
				parentColumns[i] = ds.Tables[parent].Columns[columns[i]];
				childColumns[i] = ds.Tables[child].Columns[columns[i]];
			}
			ds.Relations.Add(relation, parentColumns, childColumns, false);
		}
	}
}
