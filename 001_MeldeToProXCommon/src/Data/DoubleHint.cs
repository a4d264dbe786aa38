/*
 * Describes a FLOAT hint whose parameters give a minimum and a maximum. The constructor parses and
 * checks them once, and the read-only properties expose them afterwards.
 */
#region Using directives

using System;
using System.Globalization;

#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for doubles.
	/// </summary>
	public class DoubleHint : Hint
	{
		private double _min;
		private double _max;
		
		#region Constructors

		public DoubleHint(string comment, string[] values) : base(comment, values)
		{
			// With no parameters the range spans the whole double domain, from double.MinValue to
			// double.MaxValue.
			if( _param.Length == 0 )
			{
				_min = double.MinValue;
				_max = double.MaxValue;
			}
			else if( _param.Length == 2 )
			{
				// The invariant culture means "1.5" parses as 1.5 whatever the local decimal
				// separator is; unparseable text makes double.Parse throw FormatException.
				_min = double.Parse(_param[0], NumberFormatInfo.InvariantInfo);
				_max = double.Parse(_param[1], NumberFormatInfo.InvariantInfo);
			}
			else
				throw new ArgumentException("Must provide min and max values for FLOAT");
			
			// Equal bounds such as "2" and "2" are accepted; "3" and "2" throw.
			if( _min > _max )
				throw new ArgumentException("FLOAT min cannot be greather of max.");
		}

		#endregion
		
		#region Method overloaded from Hint

		public override string Keyword
		{ 
			get { return "FLOAT"; }
		}
		
		public double Min
		{
			get {
				return _min;
			}
		}
		
		public double Max
		{
			get {
				return _max;
			}
		}
		
		#endregion
	}
}
