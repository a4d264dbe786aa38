namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Data for a layoutable whose layout is complete (its Results.Bounds are set).
	/// </summary>
	internal class LayoutResultsEventArgs : LayoutEventArgs
	{
		public LayoutResultsEventArgs( ILayoutable layoutable, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
			: base( layoutable, layoutPhase, parentList, context )
		{
		}
	}
}
