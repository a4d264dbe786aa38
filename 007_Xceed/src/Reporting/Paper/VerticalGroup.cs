/*
 * A Group fixed to the vertical layouter. Most constructors pass the layouter, elements and
 * spacing to Group.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	[DefaultRenderer( typeof( GroupRenderer ) )]
	internal class VerticalGroup : Group
	{
		public VerticalGroup() : base( Layouters.VerticalLayouter )
		{
		}

		public VerticalGroup( params Element[] elements ) : base( Layouters.VerticalLayouter, elements )
		{
		}

		public VerticalGroup( SpacingList spacing, params Element[] elements ) : base( Layouters.VerticalLayouter, spacing, elements )
		{
		}

		public VerticalGroup( SpacingList spacing ) : base( Layouters.VerticalLayouter, spacing, null )
		{
		}

		/// <summary>
		/// This base constructor takes no layouter, so the layouter is set afterward.
		/// </summary>
		public VerticalGroup( ElementCollection elements ) : base( elements )
		{
			LayouterInternal = Layouters.VerticalLayouter;
		}
	}
}
