#region Using directives


#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for values shown but not edited.
	/// </summary>
	public class ReadOnlyHint : Hint
	{
		#region Constructors

		public ReadOnlyHint(string comment, string[] values) : base(comment, values)
		{}

		#endregion

		#region Method overloaded from Hint

		public override string Keyword
		{
			get { return "READONLY"; }
		}

		#endregion
	}
}
