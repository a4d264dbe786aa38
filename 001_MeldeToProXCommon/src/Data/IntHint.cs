/*
 * Describes an INT hint whose parameters give a minimum and a maximum. The constructor parses and
 * validates them, and the read-only properties expose them afterwards.
 */
#region Using directives

using System;
using System.Globalization;

#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for integers.
	/// </summary>
	public class IntHint : Hint
	{
		private int _min;
		private int _max;
		
		#region Constructors

		public IntHint(string comment, string[] values) : base(comment, values)
		{
			// With no parameters the range spans every int value.
			if( _param.Length == 0 )
			{
				_min = int.MinValue;
				_max = int.MaxValue;
			}
			else if( _param.Length == 2 )
			{
				// int.Parse throws OverflowException for text beyond the int range, such as
				// "3000000000", and FormatException for text like "1.5".
				_min = int.Parse(_param[0], NumberFormatInfo.InvariantInfo);
				_max = int.Parse(_param[1], NumberFormatInfo.InvariantInfo);
			}
			else
				throw new ArgumentException("Must provide min and max values for INT");
			
			// Equal bounds are accepted, so "5" and "5" allow only the value 5.
			if( _min > _max )
				throw new ArgumentException("INT min cannot be greather of max.");
		}

		#endregion
		
		#region Method overloaded from Hint

		public override string Keyword
		{ 
			get { return "INT"; }
		}
		
		public int Min
		{
			get {
				return _min;
			}
		}
		
		public int Max
		{
			get {
				return _max;
			}
		}
		
		#endregion
	}
}
