namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Data for a group that could place only part of its children: CutOffPoint is the first child
	/// that did not fit and NeededSpace the room it lacked. A handler that brings NeededSpace down
	/// to zero or less on both axes turns the cut-off into a plain break: the children that are
	/// left stay with the group's list owner instead of being cut off from the page.
	/// </summary>
	internal class ChildrenSizeLimitsPostedEventArgs : LayoutEventArgs
	{
		public ChildrenSizeLimitsPostedEventArgs( ILayoutable layoutable, ILayoutable cutOffPoint, SizeD neededSpace, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
			: base( layoutable, layoutPhase, parentList, context )
		{
			this.CutOffPoint = cutOffPoint;
			this.NeededSpace = neededSpace;
		}

		public ILayoutable CutOffPoint;
		/// <summary>
		/// A field, so that handlers can change one component in place.
		/// </summary>
		public SizeD NeededSpace;
	}
}
