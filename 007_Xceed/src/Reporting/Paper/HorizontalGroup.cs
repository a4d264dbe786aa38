using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// A group whose elements are placed side by side, as the cells of a row.
	/// </summary>
	[DefaultRenderer( typeof( GroupRenderer ) )]
	internal class HorizontalGroup : Group
	{
		public HorizontalGroup() : base( Layouters.HorizontalLayouter )
		{
		}

		public HorizontalGroup( ElementCollection elements ) : base( elements )
		{
			this.LayouterInternal = Layouters.HorizontalLayouter;
		}
	}
}
