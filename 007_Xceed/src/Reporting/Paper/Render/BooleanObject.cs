namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// A bool that can be shared and changed by reference: stage results and search contexts.
	/// </summary>
	internal class BooleanObject
	{
		public bool Value;

		public BooleanObject( bool value )
		{
			this.Value = value;
		}
	}
}
