/*
 * Exercises the paper layout engine with two small fakes: Box, a leaf that reports a fixed size
 * range, and Group, a container laid out by a chosen layouter. Each test builds a tree, lays it
 * out on one page rectangle through Layouter.AutoLayout and reads the bounds placed in each item's
 * results. Children that do not fit are dropped from their group's list and told through OnCutOff.
 * The tests then hand the remaining children back in a new list to lay out the next page, counting
 * callbacks to see how often each item was cut.
 */
using System.Collections;
using Xceed.Reporting.Paper;
using Xunit;

namespace Tests.Reporting
{
	public class LayoutTests
	{
		// A leaf of given min/default/max size that records being cut off.
		internal class Box : ILayoutable, AreaResults.ICutOff
		{
			public Area AreaValue = new Area();
			public AreaResults ResultsValue = new AreaResults();
			public int CutOffs;
			private MinMax m_size;

			public Box( double minWidth, double minHeight, double maxWidth, double maxHeight )
			{
				m_size = new MinMax( minWidth, minHeight, maxWidth, maxHeight, minWidth, minHeight );
			}

			public void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
			{
				// Adds this box's own range into the one the layouter collects; the constraints
				// and parent list are not consulted.
				minmax.Add( m_size );
			}

			public Area Area { get { return AreaValue; } }
			public AreaResults Results { get { return ResultsValue; } }
			public RectangleD Bounds { get { return ResultsValue.Bounds; } }

			void AreaResults.ICutOff.OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
			{
				CutOffs++;
			}
		}

		// A group that records the keep-together failures posted to it and its own cut-offs.
		internal class Group : GenericGroupLayoutable, GroupAreaResults.IKeepTogetherFailed, AreaResults.ICutOff
		{
			public int KeepTogetherFailures;
			public int CutOffs;

			public Group( Layouter layouter, params ILayoutable[] children ) : base( new GroupAreaResultsNonCopying() )
			{
				GroupArea.Layouter = layouter;
				// The children go straight into the group's area; after layout Layoutables holds
				// only those that fit.
				GroupArea.Layoutables = new LayoutableCollection( children );
			}

			public void OnKeepTogetherFailed( GroupAreaResults sender, KeepTogetherEventArgs eventArgs )
			{
				KeepTogetherFailures++;
			}

			void AreaResults.ICutOff.OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
			{
				CutOffs++;
			}
		}

		private static Box[] Boxes( int count, double height )
		{
			Box[] boxes = new Box[ count ];
			for( int i = 0; i < count; i++ )
				boxes[ i ] = new Box( 10, height, double.PositiveInfinity, height );
			return boxes;
		}

		private static bool LayOutPage( ILayoutable root, double width, double height )
		{
			// Lays the tree out on one page at the origin and returns the layouter's success flag,
			// which every test expects to be true.
			return Layouter.AutoLayout( null, root, new RectangleD( 0, 0, width, height ) );
		}

		[Fact]
		public void VerticalGroupStacksChildrenWithSpacingAcrossItsWidth()
		{
			Box[] boxes = { new Box( 10, 10, double.PositiveInfinity, 10 ), new Box( 10, 20, 60, 20 ), new Box( 10, 30, double.PositiveInfinity, 30 ) };
			Group group = new Group( Layouters.VerticalLayouter, boxes );
			group.GroupArea.VerticalSpacing = (SpacingList)5f;

			Assert.True( LayOutPage( group, 100, 200 ) );

			Assert.Equal( new RectangleD( 0, 0, 100, 10 ), boxes[ 0 ].Bounds );
			// With 5 between children the boxes start at 0, 10 + 5 = 15 and 15 + 20 + 5 = 40. The
			// second box stops at its maximum width of 60, while the others fill all 100.
			Assert.Equal( new RectangleD( 0, 15, 60, 20 ), boxes[ 1 ].Bounds );
			Assert.Equal( new RectangleD( 0, 40, 100, 30 ), boxes[ 2 ].Bounds );
			// 10 + 5 + 20 + 5 + 30 = 70.
			Assert.Equal( 70, group.Results.MinMax.MinSize.Height );
		}

		[Fact]
		public void HorizontalRowSharesFreeWidthByWeight()
		{
			Box text = new Box( 20, 12, double.PositiveInfinity, 12 );
			Box image = new Box( 30, 16, 30, 16 );
			Box narrow = new Box( 20, 12, double.PositiveInfinity, 12 );
			// Weight 0 keeps this box at its minimum width when the free width is shared out.
			narrow.AreaValue.Weight = 0;
			Group row = new Group( Layouters.HorizontalLayouter, text, image, narrow );
			row.GroupArea.HorizontalSpacing = (SpacingList)4f;

			Assert.True( LayOutPage( row, 200, 100 ) );

			// 200 - 2 * 4 spacing - (20 + 30 + 20): the 122 left go to the only child that may grow.
			Assert.Equal( new RectangleD( 0, 0, 142, 12 ), text.Bounds );
			// 142 + 4 = 146, then 146 + 30 + 4 = 180, ending at 200; the row is as tall as its
			// tallest child, 16.
			Assert.Equal( new RectangleD( 146, 0, 30, 16 ), image.Bounds );
			Assert.Equal( new RectangleD( 180, 0, 20, 12 ), narrow.Bounds );
			Assert.Equal( 16, row.Results.Bounds.Height );
		}

		[Fact]
		public void ChildrenBeyondThePageEndAreCutOffAndPlacedOnTheNextPage()
		{
			Box[] boxes = Boxes( 7, 30 );
			Group page = new Group( Layouters.VerticalLayouter, boxes );

			Assert.True( LayOutPage( page, 100, 100 ) );

			// Three boxes fill 90 of the 100; a fourth would end at 120, so boxes 3 to 6 are cut
			// off once each and only three stay in the list.
			Assert.Equal( 3, page.GroupArea.Layoutables.Count );
			for( int i = 0; i < boxes.Length; i++ )
				Assert.Equal( ( i < 3 ) ? 0 : 1, boxes[ i ].CutOffs );
			Assert.Equal( 60, boxes[ 2 ].Bounds.Y );

			// The next page starts with the first child cut off.
			page.GroupArea.Layoutables = new LayoutableCollection( new ArrayList( boxes ).GetRange( 3, 4 ) );
			Assert.True( LayOutPage( page, 100, 100 ) );
			Assert.Equal( 3, page.GroupArea.Layoutables.Count );
			Assert.Equal( 0, boxes[ 3 ].Bounds.Y );
			Assert.Equal( 2, boxes[ 6 ].CutOffs );
		}

		[Fact]
		public void KeptTogetherGroupMovesWholeThenSplitsWhenItCannotFitAPage()
		{
			Box first = new Box( 10, 50, double.PositiveInfinity, 50 );
			Box[] rows = Boxes( 3, 20 );
			Group kept = new Group( Layouters.VerticalLayouter, rows );
			kept.GroupArea.KeepTogether = true;
			Group page = new Group( Layouters.VerticalLayouter, first, kept );

			Assert.True( LayOutPage( page, 100, 80 ) );

			// 20 + 20 + 20 does not fit the 30 left: the group goes to the next page whole.
			Assert.Single( page.GroupArea.Layoutables );
			// The whole group is cut off once and told once that it could not be kept together,
			// and its last row is cut off with it.
			Assert.Equal( 1, kept.CutOffs );
			Assert.Equal( 1, kept.KeepTogetherFailures );
			Assert.Equal( 1, rows[ 2 ].CutOffs );

			// Alone on a page too small for it (its rows offered again), it is split instead.
			kept.GroupArea.Layoutables = new LayoutableCollection( rows );
			page.GroupArea.Layoutables = new LayoutableCollection( new ILayoutable[] { kept } );
			// 50 is less than the 60 the rows need, so the group is split: rows 0 and 1 stay at 0
			// and 20, and row 2 is cut off a second time.
			Assert.True( LayOutPage( page, 100, 50 ) );
			Assert.Equal( 2, kept.KeepTogetherFailures );
			Assert.Equal( 2, kept.GroupArea.Layoutables.Count );
			Assert.Equal( 2, rows[ 2 ].CutOffs );
			Assert.Equal( new RectangleD( 0, 20, 100, 20 ), rows[ 1 ].Bounds );
		}

		[Fact]
		public void ChildTallerThanAPageIsForcedInOnItsSecondTry()
		{
			Box tall = new Box( 10, 300, double.PositiveInfinity, 300 );
			Group page = new Group( Layouters.VerticalLayouter, new Box( 10, 20, 10, 20 ), tall );

			Assert.True( LayOutPage( page, 100, 100 ) );
			// First pass: the 300-tall box does not fit below the 20-tall one and is cut off.
			Assert.Equal( 1, tall.CutOffs );

			page.GroupArea.Layoutables = new LayoutableCollection( new ILayoutable[] { tall } );
			Assert.True( LayOutPage( page, 100, 100 ) );
			// Second pass, alone at the top of the page, it is placed anyway and given the whole
			// page, 100 x 100.
			Assert.Equal( new RectangleD( 0, 0, 100, 100 ), tall.Bounds );
		}
	}
}
