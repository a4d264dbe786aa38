// Stand-in for the monitoring server's SQL Server storage (SqlDataStorage): runs the project's
// queries on a SQLite file through Mono.Data.Sqlite. It rewrites only the SQL Server syntax the
// queries send and gives the result columns the .NET types SqlDataStorage would give.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Mono.Data.Sqlite;
using MeldeTo.ProX.Common.Db;

namespace ProXServer
{
	/// <summary>
	/// All data sources live in one SQLite file reached through one connection. A storage
	/// transaction holds the connection for its thread from begin to end: the outermost one is a
	/// SQLite transaction, nested ones are savepoints inside it, and SQL run outside a transaction
	/// on that thread (as some queries do) runs inside the open one.
	/// </summary>
	public class SqliteDataStorage : DataStorage
	{
		private const RegexOptions Options = RegexOptions.IgnoreCase | RegexOptions.Singleline;
		// SQLite text ends at a '\0', which packet text holds: it is stored as this character
		private const char StoredNul = '\uE000';

		private SqliteConnection _conn;
		private object _lock = new object();
		// savepoint name of each open storage transaction
		private Hashtable _open = new Hashtable();
		private int _depth = 0;

		public SqliteDataStorage(string file)
		{
			bool isNew = !File.Exists(file) || new FileInfo(file).Length == 0;
			_conn = new SqliteConnection("Data Source=" + file);
			_conn.Open();
			if (isNew)
			{
				using (Stream s = typeof(SqliteDataStorage).Assembly.GetManifestResourceStream("Schema.sql"))
				{
					Run("BEGIN", null, null);
					Run(new StreamReader(s).ReadToEnd(), null, null);
					Run("COMMIT", null, null);
				}
			}
		}

		#region Transactions
		public override StorageTransaction BeginTransaction()
		{
			Monitor.Enter(_lock);
			try
			{
				string name = "sp" + _depth;
				Run(_depth == 0 ? "BEGIN" : "SAVEPOINT " + name, null, null);
				_depth++;
				StorageTransaction transaction = base.BeginTransaction();
				_open[transaction] = name;
				return transaction;
			}
			catch
			{
				Monitor.Exit(_lock);
				throw;
			}
		}

		/// <summary>
		/// Every data source of a storage transaction shares the connection, so the provider
		/// transaction is one token that the storage transaction ends once.
		/// </summary>
		public override object BeginTransaction(string dataSource, IsolationLevel isolationLevel)
		{
			return _conn;
		}

		protected override void Commit(object transaction)
		{
		}

		protected override void Rollback(object transaction)
		{
		}

		public override void Commit(StorageTransaction transaction)
		{
			base.Commit(transaction);
			End(transaction, true);
		}

		public override void Rollback(StorageTransaction transaction)
		{
			base.Rollback(transaction);
			End(transaction, false);
		}

		private void End(StorageTransaction transaction, bool commit)
		{
			string name = (string)_open[transaction];
			if (name == null) return;
			_open.Remove(transaction);
			_depth--;
			try
			{
				if (_depth == 0)
				{
					Run(commit ? "COMMIT" : "ROLLBACK", null, null);
				}
				else
				{
					if (!commit) Run("ROLLBACK TO " + name, null, null);
					Run("RELEASE " + name, null, null);
				}
			}
			catch
			{
				if (_depth == 0 && commit) Run("ROLLBACK", null, null);
				throw;
			}
			finally
			{
				Monitor.Exit(_lock);
			}
		}
		#endregion

		#region SQL
		public override DataSet ExecuteCommand(string query, string dataSource, string table)
		{
			return Run(query, table, null);
		}

		public override DataSet ExecuteQuery(string query, string dataSource, StorageTransaction transaction, string table, Hashtable parameters)
		{
			transaction.GetTransactionObject(dataSource);
			return Run(query, table, parameters);
		}

		public override DataSet ExecuteReportingQuery(string query, string dataSource, StorageTransaction transaction, string table)
		{
			return ExecuteQuery(query, dataSource, transaction, table, null);
		}

		public override void Dispose()
		{
			_conn.Dispose();
		}

		/// <summary>
		/// Runs a batch; the result is the first row set a statement of it gives, in a table named
		/// table (an empty table when none gives rows), as SqlDataAdapter.Fill does.
		/// </summary>
		private DataSet Run(string sql, string table, Hashtable parameters)
		{
			lock (_lock)
			{
				DataTable result = null;
				ArrayList literals = new ArrayList();
				string masked = Mask(sql, literals);
				Match branch = Regex.Match(masked, @"^\s*if\s+exists\s*\((.*?)\)\s*begin\s+(.*?)\s+end\s+else\s+begin\s+(.*)\s+end\s*$", Options);
				if (branch.Success)
				{
					DataTable exists = Fill("SELECT EXISTS (" + branch.Groups[1].Value + ")", literals, parameters, "exists");
					masked = Convert.ToInt32(exists.Rows[0][0]) != 0 ? branch.Groups[2].Value : branch.Groups[3].Value;
				}
				foreach (string statement in Split(masked))
				{
					foreach (string rewritten in Rewrite(statement))
					{
						DataTable t = Fill(rewritten, literals, parameters, table);
						if (result == null && t.Columns.Count > 0) result = t;
					}
				}
				DataSet ds = new DataSet();
				ds.Tables.Add(result == null ? new DataTable(table) : result);
				return ds;
			}
		}

		private DataTable Fill(string masked, ArrayList literals, Hashtable parameters, string table)
		{
			SqliteCommand cmd = _conn.CreateCommand();
			cmd.CommandText = Unmask(masked, literals);
			foreach (Match m in Regex.Matches(masked, @"@\w+"))
			{
				if (cmd.Parameters.Contains(m.Value) || parameters == null || !parameters.ContainsKey(m.Value)) continue;
				object value = parameters[m.Value];
				if (value is bool) value = (bool)value ? 1 : 0;
				else if (value is char) value = value.ToString();
				if (value is string) value = ((string)value).Replace('\0', StoredNul);
				cmd.Parameters.Add(new SqliteParameter(m.Value, value == null ? DBNull.Value : value));
			}

			DataTable t = new DataTable(table);
			ArrayList rows = new ArrayList();
			using (SqliteDataReader reader = cmd.ExecuteReader())
			{
				Type[] types = new Type[reader.FieldCount];
				for (int i = 0; i < types.Length; i++)
				{
					types[i] = ColumnType(reader.GetDataTypeName(i));
				}
				while (reader.Read())
				{
					object[] row = new object[types.Length];
					for (int i = 0; i < row.Length; i++)
					{
						row[i] = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
						if (row[i] is string) row[i] = ((string)row[i]).Replace(StoredNul, '\0');
						// a computed column takes the type of its first value
						if (types[i] == null && row[i] != DBNull.Value) types[i] = row[i] is long ? typeof(int) : row[i].GetType();
					}
					rows.Add(row);
				}
				for (int i = 0; i < types.Length; i++)
				{
					string name = reader.GetName(i);
					for (int n = 1; t.Columns.Contains(name); n++) name = reader.GetName(i) + n;
					t.Columns.Add(name, types[i] == null ? typeof(string) : types[i]);
				}
			}
			foreach (object[] row in rows)
			{
				for (int i = 0; i < row.Length; i++)
				{
					if (row[i] != DBNull.Value && row[i].GetType() != t.Columns[i].DataType)
						row[i] = Convert.ChangeType(row[i], t.Columns[i].DataType);
				}
				t.Rows.Add(row);
			}
			t.AcceptChanges();
			return t;
		}

		/// <summary>
		/// The type SqlDataStorage gives a column of the declared SQL type, or null when the column
		/// is computed.
		/// </summary>
		private static Type ColumnType(string declared)
		{
			string type = Regex.Replace(declared == null ? "" : declared.ToLower(), @"\s*\(.*$", "");
			switch (type)
			{
				case "": return null;
				case "int": case "integer": return typeof(int);
				case "bit": return typeof(bool);
				case "smallint": return typeof(short);
				case "tinyint": return typeof(byte);
				case "bigint": return typeof(long);
				case "float": case "real": case "double": return typeof(double);
				default: return typeof(string);
			}
		}
		#endregion

		#region SQL Server syntax
		/// <summary>
		/// Replaces the string literals by markers, so that rewriting never touches a value, and
		/// drops comments.
		/// </summary>
		private static string Mask(string sql, ArrayList literals)
		{
			StringBuilder sb = new StringBuilder();
			int i = 0;
			while (i < sql.Length)
			{
				if (sql[i] == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
				{
					while (i < sql.Length && sql[i] != '\n') i++;
					continue;
				}
				if (sql[i] != '\'')
				{
					sb.Append(sql[i++]);
					continue;
				}
				int end = i + 1;
				while (end < sql.Length && (sql[end] != '\'' || (end + 1 < sql.Length && sql[end + 1] == '\'')))
				{
					end += sql[end] == '\'' ? 2 : 1;
				}
				literals.Add(sql.Substring(i, Math.Min(end + 1, sql.Length) - i));
				sb.Append('\u0001').Append(literals.Count - 1).Append('\u0001');
				i = end + 1;
			}
			return sb.ToString();
		}

		private static string Unmask(string masked, ArrayList literals)
		{
			StringBuilder sb = new StringBuilder();
			string[] parts = masked.Split('\u0001');
			for (int i = 0; i < parts.Length; i++)
			{
				sb.Append(i % 2 == 0 ? parts[i] : ((string)literals[int.Parse(parts[i])]).Replace('\0', StoredNul));
			}
			return sb.ToString();
		}

		/// <summary>
		/// Splits a batch where SQL Server would: at ';' and where a new statement begins without
		/// one, and drops the SQL Server-only decorations.
		/// </summary>
		private static string[] Split(string masked)
		{
			masked = Regex.Replace(masked, @"WITH\s*\(\s*NOLOCK\s*\)", " ", Options);
			masked = Regex.Replace(masked, @"\bON\s+\[PRIMARY\]", " ", Options);
			masked = Regex.Replace(masked, @"\bCOLLATE\s+\w+", " ", Options);
			masked = Regex.Replace(masked, @"(\[dbo\]|\bdbo)\.", "", Options);
			masked = Regex.Replace(masked, @"\[(\w+)\]", "$1");
			masked = Regex.Replace(masked, @"\[([^\]]*)\]", "\"$1\"");

			ArrayList statements = new ArrayList();
			int depth = 0, start = 0;
			for (int i = 0; i < masked.Length; i++)
			{
				char c = masked[i];
				if (c == '(') depth++;
				else if (c == ')') depth--;
				else if (depth == 0 && c == ';')
				{
					statements.Add(masked.Substring(start, i - start));
					start = i + 1;
				}
				else if (depth == 0 && i > start && Char.IsLetter(c) && !Char.IsLetterOrDigit(masked[i - 1]) && masked[i - 1] != '_'
					&& Regex.IsMatch(masked.Substring(i), @"^(CREATE|ALTER|INSERT|UPDATE|DELETE|DROP)\b", Options)
					&& masked.Substring(start, i - start).Trim().Length > 0
					&& !Regex.IsMatch(masked.Substring(start, i - start), @"(\bON|^\s*ALTER\s+TABLE\s+\S+)\s*$", Options))
				{
					statements.Add(masked.Substring(start, i - start));
					start = i;
				}
			}
			statements.Add(masked.Substring(start));

			ArrayList result = new ArrayList();
			foreach (string s in statements)
			{
				if (s.Trim().Length > 0) result.Add(s.Trim());
			}
			return (string[])result.ToArray(typeof(string));
		}

		/// <summary>
		/// A statement in the forms SQLite takes: constraints added after CREATE TABLE become
		/// indexes (keys) and triggers (cascading deletes); defaults added afterwards and foreign
		/// keys without a cascade are left out; index names are made unique per table; TOP becomes
		/// LIMIT.
		/// </summary>
		private static string[] Rewrite(string statement)
		{
			Match m = Regex.Match(statement, @"^ALTER\s+TABLE\s+(\w+)\s+(WITH\s+NOCHECK\s+)?ADD\s+CONSTRAINT\s+(\w+)\s+PRIMARY\s+KEY\s+(NONCLUSTERED\s+|CLUSTERED\s+)?(\(.*\))\s*$", Options);
			if (m.Success)
				return new string[] { "CREATE UNIQUE INDEX " + m.Groups[1].Value + "_" + m.Groups[3].Value + " ON " + m.Groups[1].Value + " " + m.Groups[5].Value };

			if (Regex.IsMatch(statement, @"^ALTER\s+TABLE\s+\w+\s+(WITH\s+NOCHECK\s+)?ADD\s+CONSTRAINT\s+\w+\s+(FOREIGN\s+KEY|DEFAULT)", Options))
			{
				string table = Regex.Match(statement, @"^ALTER\s+TABLE\s+(\w+)", Options).Groups[1].Value;
				ArrayList triggers = new ArrayList();
				foreach (Match fk in Regex.Matches(statement, @"CONSTRAINT\s+(\w+)\s+FOREIGN\s+KEY\s*\(([^)]*)\)\s*REFERENCES\s+(\w+)\s*\(([^)]*)\)\s*ON\s+DELETE\s+CASCADE", Options))
				{
					string[] columns = fk.Groups[2].Value.Split(',');
					string[] parents = fk.Groups[4].Value.Split(',');
					StringBuilder where = new StringBuilder();
					for (int i = 0; i < columns.Length; i++)
					{
						where.Append(i == 0 ? "" : " AND ").Append(columns[i].Trim()).Append(" = OLD.").Append(parents[i].Trim());
					}
					triggers.Add("CREATE TRIGGER " + fk.Groups[1].Value + " AFTER DELETE ON " + fk.Groups[3].Value +
						" BEGIN DELETE FROM " + table + " WHERE " + where + "; END");
				}
				return (string[])triggers.ToArray(typeof(string));
			}

			if (Regex.IsMatch(statement, @"^ALTER\s+TABLE\s+\w+\s+DROP\s+CONSTRAINT\b", Options))
				return new string[0];

			m = Regex.Match(statement, @"^CREATE\s+(UNIQUE\s+)?INDEX\s+(\w+)\s+ON\s+(\w+)", Options);
			if (m.Success)
				statement = "CREATE " + m.Groups[1].Value + "INDEX " + m.Groups[3].Value + "_" + m.Groups[2].Value + " ON " + m.Groups[3].Value + statement.Substring(m.Length);

			for (m = Regex.Match(statement, @"\bSELECT\s+TOP\s+(\d+)\s+", Options); m.Success; m = Regex.Match(statement, @"\bSELECT\s+TOP\s+(\d+)\s+", Options))
			{
				// the LIMIT goes where this SELECT ends: at the parenthesis closing it, or the end
				int end = m.Index, depth = 0;
				while (end < statement.Length && depth >= 0)
				{
					if (statement[end] == '(') depth++;
					else if (statement[end] == ')') depth--;
					if (depth >= 0) end++;
				}
				statement = statement.Substring(0, m.Index) + "SELECT " + statement.Substring(m.Index + m.Length, end - m.Index - m.Length) +
					" LIMIT " + m.Groups[1].Value + statement.Substring(end);
			}
			return new string[] { statement };
		}
		#endregion
	}
}
