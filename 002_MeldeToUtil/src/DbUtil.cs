using System;
using System.Collections;
using System.Data.SqlClient;
using System.Globalization;

namespace MeldeTo.Util
{
	/// <summary>
	/// Turns values into the text placed inside SQL statements and reads column values back.
	/// Dates travel as 14-character text (yyyyMMddHHmmss), which sorts in time order; bools as 1/0.
	/// </summary>
	public class DbUtil
	{
		private DbUtil() {}

		private const string DateFormat = "yyyyMMddHHmmss";

		/// <summary>
		/// Marks a date that has no value. It encodes to NOT_SET_STRING and parses back from it.
		/// </summary>
		public static readonly DateTime NOT_SET = DateTime.MinValue;
		public static readonly string NOT_SET_STRING = NOT_SET.ToString(DateFormat, CultureInfo.InvariantCulture);

		// SQL Server error number of a transaction chosen as deadlock victim
		private const int DeadlockError = 1205;

		//
		// encoding
		//

		/// <summary>
		/// Text for use inside a quoted literal: trimmed, quotes doubled. Null gives an empty string.
		/// </summary>
		public static string Encode(string value)
		{
			if(value == null)
				return string.Empty;
			return value.Trim().Replace("'", "''");
		}

		public static string Encode(DateTime value)
		{
			return value.ToString(DateFormat, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A bare SQL literal, 1 or 0.
		/// </summary>
		public static string Encode(bool value)
		{
			return value ? "1" : "0";
		}

		public static string Encode(char value)
		{
			return Encode(value.ToString());
		}

		//
		// parsing
		//

		/// <summary>
		/// A column value as text; null and DBNull give an empty string.
		/// </summary>
		public static string Parse(object value)
		{
			if(value == null || value is DBNull)
				return string.Empty;
			return value.ToString();
		}

		public static bool ParseBool(object value)
		{
			if(value == null || value is DBNull)
				return false;
			if(value is bool)
				return (bool) value;
			if(value is string)
				return ParseBool((string) value);
			return Convert.ToInt64(value) != 0;
		}

		/// <summary>
		/// True for "1" and "true" in any case; anything else is false.
		/// </summary>
		public static bool ParseBool(string value)
		{
			if(value == null)
				return false;
			value = value.Trim();
			return value == "1" || string.Compare(value, "true", true, CultureInfo.InvariantCulture) == 0;
		}

		public static DateTime ParseDate(object value)
		{
			if(value is DateTime)
				return (DateTime) value;
			return ParseDate(Parse(value));
		}

		/// <summary>
		/// Reads 14-character date text. An empty value is NOT_SET; other text that is not a date
		/// throws FormatException.
		/// </summary>
		public static DateTime ParseDate(string value)
		{
			if(value == null || value.Trim().Length == 0)
				return NOT_SET;
			return DateTime.ParseExact(value.Trim(), DateFormat, CultureInfo.InvariantCulture);
		}

		//
		// helpers
		//

		/// <summary>
		/// Cuts text into pieces of at most maxLength characters, in order.
		/// </summary>
		public static string[] Split(string value, int maxLength)
		{
			ArrayList pieces = new ArrayList();
			for(int pos = 0; value != null && pos < value.Length; pos += maxLength)
			{
				pieces.Add(value.Substring(pos, Math.Min(maxLength, value.Length - pos)));
			}
			return (string[]) pieces.ToArray(typeof(string));
		}

		/// <summary>
		/// The table a client's rows go to when they are spread over tableCount tables. The same
		/// id always gives the same index, on every machine and run.
		/// </summary>
		public static int GetTableIndex(string clientId, int tableCount)
		{
			int hash = 0;
			foreach(char c in clientId.ToLower(CultureInfo.InvariantCulture))
			{
				hash = (hash * 31 + c) & 0x7fffffff;
			}
			return hash % tableCount;
		}

		public static bool IsDeadlocked(SqlException e)
		{
			foreach(SqlError error in e.Errors)
			{
				if(error.Number == DeadlockError)
					return true;
			}
			return false;
		}
	}
}
