/*
 * Base for database commands: subclasses implement Execute on a StorageTransaction and read inputs
 * from a parameter collection keyed by name, while ExecuteCommand passes the whole object to an
 * IDataStorage. Static helpers build one-row DataSets, join conditions into a WHERE clause and
 * read a single integer result, falling back to 0.
 */
using System;
using System.Data;
using System.IO;
using System.Text;
using System.Collections;

namespace MeldeTo.ProX.Common.Db
{
	public abstract class Query
	{
		public abstract DataSet Execute(StorageTransaction transaction);

		QueryParameterCollection _parameters = new QueryParameterCollection();
		internal QueryParameterCollection Parameters
		{
			get { return _parameters; }
			set { _parameters = value; }
		}

		public QueryParameter CreateParameter()
		{
			return new QueryParameter();
		}

		public void SetParameter(QueryParameter parameter)
		{
			// Removing by name before adding means a repeated name replaces the earlier parameter
			// instead of adding a second one.
			int index = _parameters.IndexOf(parameter.ParameterName);
			if (index != -1) _parameters.RemoveAt(index);
			_parameters.Add(parameter);
		}

		public void SetParameter(string name, object val)
		{
			SetParameter(new QueryParameter(name, val));
		}

		public object GetParameter(string name)
		{
			return ((QueryParameter)Parameters[name]).Value;
		}

		public object GetParameter(string name, object def)
		{
			if (Parameters.Contains(name))
				return ((QueryParameter)Parameters[name]).Value;
			else
				return def;
		}

		public bool HasParameter(string name)
		{
			return Parameters.Contains(name);
		}

		public virtual DataSet ExecuteCommand(IDataStorage db)
		{
			return db.ExecuteQuery(this);
		}
		#region Utils
		public static DataSet CreateDataSet(string column, object cvalue)
		{
			return CreateDataSet(null, column, cvalue);
		}

		public static DataSet CreateDataSet(string table)
		{
			return CreateDataSet(table, new string[0], new object[0]);
		}

		public static DataSet CreateDataSet(string table, string column, object cvalue)
		{
			return CreateDataSet(table, new string[] {column}, new object[] {cvalue});
		}

		public static DataSet CreateDataSet(string[] columns, object[] values)
		{
			return CreateDataSet(null, columns, values);
		}

		public static DataSet CreateDataSet(string table, string[] columns, object[] values)
		{
			// Columns and values pair up by index, and each column's type comes from
			// values[i].GetType(), so every value must be non-null. Example: {"n"} with {5} gives
			// an int column n holding one row 5, while empty arrays give a table with no columns
			// or rows.
			if (columns.Length != values.Length)
			{
				throw new ArgumentException("Columns length (" + columns.Length + ") does not match values length (" + values.Length + ")");
			}

			DataSet ds = new DataSet();

			if (table != null)
				ds.Tables.Add(table);
			else
				ds.Tables.Add();

			if (columns.Length > 0)
			{
				for (int i = 0; i < columns.Length; i++)
				{
					ds.Tables[0].Columns.Add(columns[i], values[i].GetType());
				}
            
				ds.Tables[0].Rows.Add(values);
			}

			return ds;
		}

		public static string GetWhereClause(IList conditions)
		{
			// An empty list gives an empty string rather than a bare WHERE. Example: {"a=1","b=2"}
			// yields "WHERE a=1 AND b=2".
			if (conditions.Count == 0)
				return "";

			StringBuilder sb = new StringBuilder("WHERE ");
			for (int i = 0; i < conditions.Count; i++)
			{
				if (i > 0)
					sb.Append(" AND ");

				sb.Append((string)conditions[i]);
			}

			return sb.ToString();
		}

		public static string GetWhereClause(string[] conditions)
		{
			ArrayList l = new ArrayList(conditions);
			return GetWhereClause(l);
		}

		public static int GetNumericResult(DataSet ds, string tableName)
		{
			// Any failure, such as a missing table or a null DataSet, is turned into 0.
			try
			{
				return GetNumericResult(ds.Tables[tableName]);
			}
			catch (Exception)
			{
				return 0;
			}
		}

		public static int GetNumericResult(DataTable table)
		{
			// Only a table with exactly one row yields a value, read from its first cell; zero or
			// several rows, or a first cell that is not a boxed int, give 0.
			if (table.Rows.Count == 1)
			{
				try
				{
					return (int)(table.Rows[0][0]);
				}
				catch (Exception)
				{
					return 0;

				}
			}

			return 0;
		}

		protected string ToString(DataSet ds)
		{
			MemoryStream ms = new MemoryStream();
			ds.WriteXml(ms, XmlWriteMode.WriteSchema);
			string str = Encoding.UTF8.GetString(ms.ToArray());
			return "Tables: " + ds.Tables.Count + "\n" + str;
		}
		#endregion

	}
}
