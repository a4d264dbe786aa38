namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Data for a group kept together whose children do not all fit. KeepTogether tells whether the
	/// group is still kept whole (and so moves on as one); a handler may clear it to let the group
	/// be split.
	/// </summary>
	internal class KeepTogetherEventArgs : LayoutEventArgs
	{
		public KeepTogetherEventArgs( ILayoutable layoutable, bool keepTogether, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
			: base( layoutable, layoutPhase, parentList, context )
		{
			this.KeepTogether = keepTogether;
		}

		public bool KeepTogether;
	}
}
