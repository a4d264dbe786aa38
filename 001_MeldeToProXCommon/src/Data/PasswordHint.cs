/*
 * Describes a PASSWORD hint that holds a maximum length, parsed from at most one parameter and
 * checked in the constructor.
 */
#region Using directives

using System;
using System.Globalization;

#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for passwords.
	/// </summary>
	public class PasswordHint : Hint
	{
		private int _maxLength;
		
		#region Constructors

		public PasswordHint(string comment, string[] values) : base(comment, values)
		{
			// With no parameter the limit is Int32.MaxValue; a single parameter such as "12" sets
			// it to 12.
			if( _param.Length == 0 )
				_maxLength = Int32.MaxValue;
			else if( _param.Length == 1 )
				_maxLength = Int32.Parse(_param[0], NumberFormatInfo.InvariantInfo);
			else
				throw new ArgumentException("Must provide maximum length for PASSWORD");
			
			// Zero or negative lengths, for example "0" or "-3", are rejected, so a valid limit is
			// always at least 1.
			if( _maxLength <= 0 )
				throw new ArgumentException("Minimum PASSWORD length is 1.");
		}

		#endregion
		
		#region Method overloaded from Hint

		public override string Keyword
		{ 
			get { return "PASSWORD"; }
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
