/*
 * Describes a single-choice hint tagged CHOICE, whose allowed values are the parameters given to
 * the base Hint.
 */
#region Using directives


#endregion

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Hint for single choice.
	/// </summary>
	public class ChoiceHint : Hint
	{
		#region Constructors

		public ChoiceHint(string comment, string[] values) : base(comment, values)
		{}

		#endregion
		
		#region Method overloaded from Hint

		public override string Keyword
		{ 
			get { return "CHOICE"; }
		}
		
		public string[] Values
		{
			get { 
				// Clone returns a shallow copy, so callers can change the returned array without
				// altering the hint's own parameters.
				return (string[])_param.Clone();
			}
		}
		
		#endregion
	}
}
