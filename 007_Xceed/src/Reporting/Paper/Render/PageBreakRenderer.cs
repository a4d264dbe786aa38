namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Ends the page where it stands: the first time it is laid out it asks for more height than
	/// the room left, so it and what follows it are cut off to the next page, where it takes no
	/// room. On an endless page it does nothing.
	/// </summary>
	internal class PageBreakRenderer : ElementRenderer
	{
		public PageBreakRenderer( PageBreak pageBreak ) : base( pageBreak )
		{
		}

		public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
		{
			Environment environment = ( Environment )context;

			base.GetMinMax( minmax, constraints, parentList, context );

			double room = constraints.MaxSize.Height;

			if( this.ResultsInternal.CutOffCount == 0 && !environment.IsCurrentPageInfinite() && Limits.IsSizeValid( room ) && !Limits.IsInfinite( room ) )
			{
				minmax.MinSize.Height += room + 1;
				minmax.DefaultSize.Height += room + 1;
				minmax.MaxSize.Height += room + 1;
			}
		}

		public PageBreak PageBreak
		{
			get
			{
				return ( PageBreak )this.ElementInternal;
			}
		}
	}
}
