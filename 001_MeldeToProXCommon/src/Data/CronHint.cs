/*
 * Marks a pair taking cron schedule text; Hint.Parse creates it for the CRON keyword and ToString
 * writes it back.
 */
#region Using directives


#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for cron schedule text.
	/// </summary>
	public class CronHint : Hint
	{
		#region Constructors

		public CronHint(string comment, string[] values) : base(comment, values)
		{}

		#endregion

		#region Method overloaded from Hint

		public override string Keyword
		{
			get { return "CRON"; }
		}

		#endregion
	}
}
