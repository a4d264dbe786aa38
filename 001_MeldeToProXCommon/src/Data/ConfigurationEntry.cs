using System;
using System.Globalization;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// An entry of a list in the configuration text: the value of one prefixed line, its fields
	/// joined by ClientConfiguration.FieldSeparator. ToString gives the value back, and entries are
	/// equal when their type and text are, which is what merging lists compares.
	/// </summary>
	[Serializable]
	public abstract class ConfigurationEntry
	{
		protected abstract string[] GetFields();

		public override string ToString()
		{
			return string.Join(ClientConfiguration.FieldSeparator.ToString(), GetFields());
		}

		public override bool Equals(object obj)
		{
			return obj != null && obj.GetType() == GetType() && obj.ToString().Equals(ToString());
		}

		public override int GetHashCode()
		{
			return ToString().GetHashCode();
		}

		/// <summary>
		/// Throws ArgumentException unless the value has exactly count fields.
		/// </summary>
		protected static string[] Split(string serialized, int count)
		{
			string[] fields = serialized.Split(ClientConfiguration.FieldSeparator);
			if (fields.Length != count)
				throw new ArgumentException("Invalid entry, " + count + " fields expected: " + serialized);
			return fields;
		}

		protected static int ParseInt(string field)
		{
			return int.Parse(field, NumberFormatInfo.InvariantInfo);
		}

		protected static string Format(int value)
		{
			return value.ToString(NumberFormatInfo.InvariantInfo);
		}

		protected static bool ParseBool(string field)
		{
			return field.Equals("1");
		}

		protected static string Format(bool value)
		{
			return value ? "1" : "0";
		}
	}
}
