using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// One step of a size grid: a length may end at To, the ends of the rules being the allowed
	/// lengths (column edges). From is where the step starts and Step its length.
	/// </summary>
	internal class StepRule
	{
		public double From;
		public double To;
		public double Step;

		public StepRule( double from, double to, double step )
		{
			this.From = from;
			this.To = to;
			this.Step = step;
		}
	}

	internal class StepRuleCollection : CollectionBase
	{
		public StepRuleCollection()
		{
		}

		/// <summary>
		/// Copies each rule, so the copy can be edited without touching the source.
		/// </summary>
		public StepRuleCollection( StepRuleCollection rules )
		{
			foreach( StepRule rule in rules )
				this.Add( rule.From, rule.To, rule.Step );
		}

		public int Add( double from, double to, double step )
		{
			return this.List.Add( new StepRule( from, to, step ) );
		}

		public StepRule this[ int index ]
		{
			get
			{
				return (StepRule)this.List[ index ];
			}
		}

		/// <summary>
		/// Lowers value to the largest rule end not above it, keeping it within minValue and
		/// maxValue; index receives the number of rules that end beyond the snapped value.
		/// Example: ends 100, 150 and 200 with value 160 give 150 and index 1.
		/// </summary>
		public void Snap( ref double value, out int index, double minValue, double maxValue )
		{
			if( value > maxValue )
				value = maxValue;

			double snapped = minValue;
			index = 0;

			foreach( StepRule rule in this )
			{
				if( rule.To <= value )
				{
					if( rule.To > snapped )
						snapped = rule.To;
				}
				else
				{
					index++;
				}
			}

			if( this.Count > 0 )
				value = snapped;
		}
	}
}
