#region Using directives

using System;
using System.Text;

#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// What kind of value an extension configuration pair takes, written on the line above the
	/// pair as "#KEYWORD(value1,value2) comment". The parenthesis part is left out when there are
	/// no values, and the comment may be empty.
	/// </summary>
	public abstract class Hint
	{
		protected string[] _param;
		private string _comment;

		#region Constructors

		protected Hint(string comment, string[] values)
		{
			_comment = comment;
			_param = values;
		}

		#endregion

		public abstract string Keyword
		{
			get;
		}

		public string Comment
		{
			get { return _comment; }
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder("#").Append(Keyword);
			if (_param.Length > 0)
				sb.Append('(').Append(string.Join(",", _param)).Append(')');
			if (_comment.Length > 0)
				sb.Append(' ').Append(_comment);
			return sb.ToString();
		}

		/// <summary>
		/// The hint of a "#..." line; null for a null line or an unknown keyword, so such a line is
		/// a plain comment. Bad values for a known keyword throw ArgumentException.
		/// </summary>
		public static Hint Parse(string line)
		{
			if (line == null)
				return null;
			string text = line.Trim().TrimStart('#').Trim();
			int end = 0;
			while (end < text.Length && char.IsLetter(text[end]))
				end++;
			string keyword = text.Substring(0, end).ToUpper();
			string[] values = new string[0];
			if (end < text.Length && text[end] == '(')
			{
				int close = text.IndexOf(')', end);
				if (close == -1)
					throw new ArgumentException("Unclosed hint values: " + line);
				string list = text.Substring(end + 1, close - end - 1);
				if (list.Trim().Length > 0)
				{
					values = list.Split(',');
					for (int i = 0; i < values.Length; i++)
						values[i] = values[i].Trim();
				}
				end = close + 1;
			}
			string comment = text.Substring(end).Trim();
			switch (keyword)
			{
				case "CHOICE": return new ChoiceHint(comment, values);
				case "MULTICHOICE": return new MultichoiceHint(comment, values);
				case "INT": return new IntHint(comment, values);
				case "FLOAT": return new DoubleHint(comment, values);
				case "STRING": return new StringHint(comment, values);
				case "PASSWORD": return new PasswordHint(comment, values);
				case "CRON": return new CronHint(comment, values);
				case "DURATION": return new DurationHint(comment, values);
				case "HRMIN": return new HrMinHint(comment, values);
				case "READONLY": return new ReadOnlyHint(comment, values);
				default: return null;
			}
		}
	}
}
