#region Using directives


#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for durations in hours and minutes.
	/// </summary>
	public class DurationHint : Hint
	{
		#region Constructors

		public DurationHint(string comment, string[] values) : base(comment, values)
		{}

		#endregion

		#region Method overloaded from Hint

		public override string Keyword
		{
			get { return "DURATION"; }
		}

		#endregion
	}
}
