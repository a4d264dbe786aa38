/*
 * Describes a multiple-choice hint tagged MULTICHOICE, whose selectable values are the parameters
 * given to the base Hint.
 */
#region Using directives


#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for multiple choice.
	/// </summary>
	public class MultichoiceHint : Hint
	{
		#region Constructors

		public MultichoiceHint(string comment, string[] values) : base(comment, values)
		{}

		#endregion
		
		#region Method overloaded from Hint

		public override string Keyword
		{ 
			get { return "MULTICHOICE"; }
		}
		
		public string[] Values
		{
			get { 
				// The caller gets a shallow copy, so changing the returned array leaves the hint's
				// own parameters unchanged.
				return (string[])_param.Clone();
			}
		}
		
		#endregion
	}
}
