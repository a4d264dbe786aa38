using System;
using System.Drawing;
using Xceed.Grid;
using Xceed.PeldaVo;
using Xunit;

namespace Tests.PeldaVo
{
	/// <summary>
	/// The slanted and merged header rows of 006, set up in a grid the way ManageAlarmsForm's exclusions
	/// grid builds them: six fixed columns, three 22-pixel template columns under one merged "Base Templates"
	/// label, and a spacer column.
	/// </summary>
	public class HeaderRowsTests
	{
		private readonly Font _font = new Font( "Verdana", 8, FontStyle.Regular, GraphicsUnit.Point );
		private GridControl _grid;
		private SlantLabelRow _slantRow;
		private MergedCellRow _mergedRow;

		public HeaderRowsTests()
		{
			_grid = new GridControl();
			_grid.Size = new Size( 700, 400 );
			_grid.BeginInit();
			DataRow template = new DataRow();
			ColumnManagerRow columnManagerRow = new ColumnManagerRow();
			foreach( string field in new string[] { "Type", "Object", "Instance", "Detail", "Old", "New" } )
			{
				Column column = new Column();
				_grid.Columns.Add( column );
				column.Width = 60;
				column.Initialize( field, typeof( string ) );
				DataCell cell = new DataCell();
				template.Cells.Add( cell );
				cell.Initialize( field );
				ColumnManagerCell header = new ColumnManagerCell();
				columnManagerRow.Cells.Add( header );
				header.Initialize( field );
			}
			_grid.DataRowTemplate = template;
			_grid.FixedHeaderRows.Add( new GroupByRow() );
			_grid.FixedHeaderRows.Add( columnManagerRow );
			_grid.EndInit();

			_grid.FixedHeaderRows.RemoveAt( 1 );
			_slantRow = new SlantLabelRow();
			_slantRow.Angle = 46;
			_slantRow.Height = 150;
			_slantRow.Font = _font;
			_grid.FixedHeaderRows.Add( _slantRow );
			_mergedRow = new MergedCellRow();
			_grid.FixedHeaderRows.Add( _mergedRow );
			ColumnManagerRow cmRow = new ColumnManagerRow();
			cmRow.Height = 15;
			_grid.FixedHeaderRows.Add( cmRow );
			for( int i = 0; i <= 5; i++ )
			{
				_slantRow.Cells[ i ].BackColor = SystemColors.Control;
				_mergedRow.Cells[ i ].Value = "";
				_mergedRow.Cells[ i ].BackColor = SystemColors.Control;
				_mergedRow.MergeRegions.Add( new MergeRegion( _mergedRow.Cells[ i ], 1 ) );
			}
			foreach( string name in new string[] { "Alpha", "Beta template", "Gamma" } )
			{
				Column column = new Column( name );
				column.Title = name;
				column.Width = 22;
				_grid.Columns.Add( column );
				_slantRow.Cells[ name ].BackColor = Color.LightBlue;
			}
			_grid.BeginInit();
			_mergedRow.Cells[ 6 ].Value = "Base Templates";
			_mergedRow.Cells[ 6 ].ForeColor = Color.Black;
			_mergedRow.Cells[ 6 ].BackColor = Color.LightBlue;
			_mergedRow.MergeRegions.Add( new MergeRegion( _mergedRow.Cells[ 6 ], 3 ) );
			_grid.EndInit();
			Column spacer = new Column( "#SPACER" );
			spacer.Title = "";
			spacer.Width = 150;
			_grid.Columns.Add( spacer );
		}

		[Fact]
		public void HeaderRowsTakeTheirHeightsAndPaintTheirLabels()
		{
			// The first merge region (an empty fixed column) decides the merged row's height: its minimum.
			Assert.Equal( 17, _mergedRow.Height );
			Assert.Equal( new Rectangle( 360, 0, 65, 16 ), _mergedRow.MergeRegions[ 6 ].RegionRectangle );
			// Slant labels take their column titles and lean at the row's angle from each cell's bottom-left corner.
			SlantLabelCell alpha = ( SlantLabelCell )_slantRow.Cells[ "Alpha" ];
			Assert.Equal( "Alpha", alpha.Value );
			Assert.Equal( new Point( 360, 149 ), alpha.Trapezoid.BottomLeft );
			Assert.Equal( new Point( 360 + ( int )Math.Ceiling( 150 / Math.Tan( Math.PI * 46 / 180 ) ), 0 ), alpha.Trapezoid.TopLeft );

			SlantLabelCell beta = ( SlantLabelCell )_slantRow.Cells[ "Beta template" ];
			beta.ForeColor = Color.Red;
			using( Bitmap bitmap = this.Paint() )
			{
				// The label rises at the slant from its cell's bottom-left corner: several lines tall.
				Rectangle label = this.FindColor( bitmap, _slantRow, Color.Red );
				Assert.True( label.Height > 3 * _font.Height );
				Assert.True( label.Left >= beta.Trapezoid.BottomLeft.X && label.Bottom <= 150 );
				// The merged label is drawn within its region, on the region's colour up to the third column.
				Rectangle merged = this.FindColor( bitmap, _mergedRow, Color.Black );
				Assert.True( merged.Left >= 360 && merged.Right <= 360 + 65 );
				Rectangle band = this.RowBand( _mergedRow );
				Assert.Equal( Color.LightBlue.ToArgb(), bitmap.GetPixel( band.X + 423, band.Y + 2 ).ToArgb() );
			}
			// A hidden column's label has no place on screen, so it is not piled onto the next label.
			_grid.Columns[ "Beta template" ].Visible = false;
			Assert.Equal( Trapezoid.Empty, beta.Trapezoid );
		}

		[Fact]
		public void MergedRowWrapsItsFirstLabelAndSlantRowFitsItsLongestLabel()
		{
			_mergedRow.MergeRegions.Insert( 0, _mergedRow.MergeRegions[ 6 ] );
			SlantLabelRow fitted = new SlantLabelRow();
			fitted.Angle = 46;
			fitted.Font = _font;
			_grid.FixedHeaderRows.Add( fitted );
			using( Bitmap bitmap = this.Paint() )
			using( Graphics graphics = Graphics.FromImage( bitmap ) )
			using( StringFormat format = _mergedRow.Cells[ 6 ].GetDisplayStringFormat() )
			{
				int wrapped = ( int )graphics.MeasureString( "Base Templates", _mergedRow.Cells[ 6 ].Font, new SizeF( 65, -1 ), format ).Height;
				Assert.True( wrapped > 17 );
				Assert.Equal( wrapped, _mergedRow.Height );
			}
			SlantLabelCell longest = ( SlantLabelCell )fitted.Cells[ "Beta template" ];
			Assert.Equal( longest.GetTextFittedHeight(), fitted.Height );
		}

		private Bitmap Paint()
		{
			Bitmap bitmap = new Bitmap( _grid.Width, _grid.Height );
			_grid.DrawToBitmap( bitmap, new Rectangle( Point.Empty, _grid.Size ) );
			return bitmap;
		}

		/// <summary>The row's rectangle in the grid (and so in a bitmap the grid is drawn into).</summary>
		private Rectangle RowBand( Row row )
		{
			Rectangle band = row.RectangleToScreen( row.ClientRectangle );
			return _grid.IsHandleCreated ? _grid.RectangleToClient( band ) : band;
		}

		/// <summary>The box, in the row's coordinates, of the row's pixels near the given colour (text is antialiased).</summary>
		private Rectangle FindColor( Bitmap bitmap, Row row, Color color )
		{
			Rectangle band = this.RowBand( row );
			int top = int.MaxValue, left = int.MaxValue, bottom = -1, right = -1;
			for( int y = band.Top; y < band.Bottom; y++ )
			{
				for( int x = band.Left; x < band.Right; x++ )
				{
					Color pixel = bitmap.GetPixel( x, y );
					if( Math.Abs( pixel.R - color.R ) + Math.Abs( pixel.G - color.G ) + Math.Abs( pixel.B - color.B ) > 150 )
						continue;
					top = Math.Min( top, y );
					bottom = Math.Max( bottom, y );
					left = Math.Min( left, x );
					right = Math.Max( right, x );
				}
			}
			Assert.True( bottom >= 0, "no " + color.Name + " pixels in the row" );
			return Rectangle.FromLTRB( left - band.X, top - band.Y, right + 1 - band.X, bottom + 1 - band.Y );
		}
	}
}
