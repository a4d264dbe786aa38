#region Using directives


#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for a time of day in hours and minutes.
	/// </summary>
	public class HrMinHint : Hint
	{
		#region Constructors

		public HrMinHint(string comment, string[] values) : base(comment, values)
		{}

		#endregion

		#region Method overloaded from Hint

		public override string Keyword
		{
			get { return "HRMIN"; }
		}

		#endregion
	}
}
