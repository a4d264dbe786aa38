namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Data for the bounds a layouter gave one layoutable (its Results.Bounds).
	/// </summary>
	internal class BoundsAssignedEventArgs : LayoutEventArgs
	{
		public BoundsAssignedEventArgs( ILayoutable layoutable, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
			: base( layoutable, layoutPhase, parentList, context )
		{
		}
	}
}
