namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Data for measuring one layoutable (its Results.SizeLimits and Results.Constraints).
	/// </summary>
	internal class GetMinMaxEventArgs : LayoutEventArgs
	{
		public GetMinMaxEventArgs( ILayoutable layoutable, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
			: base( layoutable, layoutPhase, parentList, context )
		{
		}
	}
}
