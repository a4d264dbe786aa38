namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Data for size limits that do not fit their constraints. SizeLimits is the layoutable's own
	/// result object, so a handler may change it; it then sets Fit when they fit.
	/// </summary>
	internal class SizeLimitsPostedEventArgs : LayoutEventArgs
	{
		public SizeLimitsPostedEventArgs( ILayoutable layoutable, SizeLimits sizeLimits, Axis neededSpaceAxes, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
			: base( layoutable, layoutPhase, parentList, context )
		{
			this.SizeLimits = sizeLimits;
			this.NeededSpaceAxes = neededSpaceAxes;
			this.Fit = false;
		}

		public SizeLimits SizeLimits;
		/// <summary>
		/// The axes on which the minimum size exceeds the constraints.
		/// </summary>
		public Axis NeededSpaceAxes;
		public bool Fit;
	}
}
