/*
 * Describes a STRING hint that holds a maximum length, parsed from at most one parameter and
 * checked in the constructor.
 */
#region Using directives

using System;
using System.Globalization;

#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for strings.
	/// </summary>
	public class StringHint : Hint
	{
		private int _maxLength;
		
		#region Constructors

		public StringHint(string comment, string[] values) : base(comment, values)
		{
			// With no parameter the limit is int.MaxValue; one parameter such as "40" sets it to
			// 40.
			if( _param.Length == 0 )
				_maxLength = int.MaxValue;
			else if( _param.Length == 1 )
				_maxLength = int.Parse(_param[0], NumberFormatInfo.InvariantInfo);
			else
				throw new ArgumentException("Must provide maximum length for STRING");
			
			// Zero or negative lengths, for example "0" or "-1", are rejected, so a valid limit is
			// always at least 1.
			if( _maxLength <= 0 )
				throw new ArgumentException("Minimum STRING length is 1.");
		}

		#endregion
		
		#region Method overloaded from Hint

		public override string Keyword
		{ 
			get { return "STRING"; }
		}
		
		public int MaxLength
		{
			get {
				return _maxLength;
			}
		}

		#endregion
	}
}
