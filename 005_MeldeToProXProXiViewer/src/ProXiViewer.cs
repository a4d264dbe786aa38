using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI;
using Xceed.Grid;
using Xceed.Grid.Editors;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>

		///  Used to take over the rendering of cells.
		/// </summary>
		/// <remarks>
		///  This class implements Xceed.Grid.ICellViewer and provides specialized rendering for
		///  individual cells. The class could include properties that control viewing modes,
		///  selection behavior, etc.
		/// </remarks>
		public class IconSeverityViewer : Xceed.Grid.ICellViewer
    {
		/// <summary>
		/// Image list supplied by the caller; it must hold images keyed "RED", "YELLOW" and "BLUE",
		/// one of which is drawn for every cell.
		/// </summary>
		ImageList _icons;

		public IconSeverityViewer(ImageList icons )
	{
	    _icons = icons;
	}

        #region ICellViewer Members

        int Xceed.Grid.ICellViewer.GetFittedHeight(Cell cell, AutoHeightMode mode)
        {
            return -1;
        }

        int Xceed.Grid.ICellViewer.GetFittedWidth(Cell cell)
        {
            return -1;
        }

        bool Xceed.Grid.ICellViewer.PaintCellValue( GridPaintEventArgs e, Cell cell)
        {
	try{
		Graphics g = e.Graphics;
		int w = cell.ClientRectangle.Width;
		int h = cell.ClientRectangle.Height;
		int dotWidth = 15;
		int dotHeight = 15;
		// Centers a 15x15 icon; with a 40x20 cell the icon is drawn at (13, 3).
		int x = w / 2 - dotWidth / 2;
		int y = h / 2 - dotHeight / 2;

		// A null cell value throws here, the exception is printed, and the cell is left without an
		// icon.
		string severity = cell.Value.ToString();

		// Matching is exact and case-sensitive, so anything other than "critical" or "warning",
		// including "Critical", gets the blue icon.
		if(severity.Equals( "critical" ))
			g.DrawImage(_icons.Images["RED"], x, y);
		else if(severity.Equals( "warning" ))
			g.DrawImage(_icons.Images["YELLOW"], x, y);
		else
			g.DrawImage(_icons.Images["BLUE"], x, y);
	}catch( Exception ex ){
		ProXiUtil.Print( ex );
	}

        // Returning true tells the grid this viewer painted the cell, even when drawing failed.
        return true;
        }

        #endregion
    }

/// <summary>
		///  Used to take over the rendering of cells.
		/// </summary>
		/// <remarks>
		///  This class implements Xceed.Grid.ICellViewer and provides specialized rendering for
		///  individual cells. The class could include properties that control viewing modes,
		///  selection behavior, etc.
		/// </remarks>
		public class HourViewer : Xceed.Grid.ICellViewer
    {
        #region ICellViewer Members
	public HourViewer()
	{
	}

        int Xceed.Grid.ICellViewer.GetFittedHeight(Cell cell, AutoHeightMode mode)
        {
            return -1;
        }

        int Xceed.Grid.ICellViewer.GetFittedWidth(Cell cell)
        {
            return -1;
        }

        bool Xceed.Grid.ICellViewer.PaintCellValue( GridPaintEventArgs e, Cell cell)
        {
	try{
		Graphics g = e.Graphics;
		int w = cell.ClientRectangle.Width;
		int h = cell.ClientRectangle.Height;

		string fdate = "N/A";
		// The value must be a Windows file time in UTC ticks; the format shows only the hour, so
		// minutes are dropped, not rounded. Any parse failure leaves "N/A".
		try{	fdate=DateTime.FromFileTimeUtc( long.Parse( cell.Value.ToString() ) ).ToString( "MMM d, yyyy  h tt" );
		}catch( Exception ex ){}

		Brush b = System.Drawing.Brushes.Black;

		// Fills with the row background first so the text is not drawn over stale content.
		g.FillRectangle(new System.Drawing.SolidBrush(cell.ParentRow.BackColor) , cell.ClientRectangle );
		g.DrawString( fdate, cell.Font, Brushes.Black, 0, 0);
	}catch( Exception ex ){
		ProXiUtil.Print( ex );
	}
        	return true;
        }
        #endregion
    }

		/// <summary>
		///  Used to take over the rendering of cells.
		/// </summary>
		/// <remarks>
		///  This class implements Xceed.Grid.ICellViewer and provides specialized rendering for
		///  individual cells. The class could include properties that control viewing modes,
		///  selection behavior, etc.
		/// </remarks>
		public class ThresholdViewer : Xceed.Grid.ICellViewer
    {
	private string _div;
        #region ICellViewer Members
	public ThresholdViewer( string div )
	{
		// Separator placed between the threshold value and the duration text.
		_div = div;
	}

        int Xceed.Grid.ICellViewer.GetFittedHeight(Cell cell, AutoHeightMode mode)
        {
            return -1;
        }

        int Xceed.Grid.ICellViewer.GetFittedWidth(Cell cell)
        {
            return -1;
        }

        bool Xceed.Grid.ICellViewer.PaintCellValue( GridPaintEventArgs e, Cell cell)
        {
	try{
		string s = (string)cell.Value;

		Graphics g = e.Graphics;
		int w = cell.ClientRectangle.Width;
		int h = cell.ClientRectangle.Height;

		string drawValue= s;
		if( s != null ){
			// Expects "COMPARATOR|value|seconds"; values with any other piece count are drawn
			// unchanged.
			string[] pieces = s.Split("|".ToCharArray());

			if( pieces.Length == 3 ){
				string comp = pieces[0];
				// Codes outside this list are shown as given.
				if( comp.Equals( "EQ" ) ) comp = "=";
				else if( comp.Equals( "GT" ) ) comp = ">";
				else if( comp.Equals( "GE" ) ) comp = ">=";
				else if( comp.Equals( "LT" ) ) comp = "<";
				else if( comp.Equals( "LE" ) ) comp = "<=";
				else if( comp.Equals( "NE" ) ) comp = "<>";

				int seconds = int.Parse( pieces[2] );
				// Seconds become whole minutes, so "GT|90|150" with a " for " separator gives ">90
				// for 3 min." (150/60 = 2.5 rounds to even, 2; 210 gives 4).
				drawValue = comp + pieces[1] + _div + (int)Math.Round(seconds/60.0f) + " min.";
			}


			Brush b = new System.Drawing.SolidBrush(cell.ForeColor);
			// Uses the highlight text color when the row is current but this cell is not current
			// and the row is not being edited.
			if(  !((Row)cell.ParentRow).IsBeingEdited && ((Row)cell.ParentRow).IsCurrent && !cell.IsCurrent ){
				b = new System.Drawing.SolidBrush(SystemColors.HighlightText);
			}
			g.DrawString( drawValue, cell.Font, b, 0, 0);
		}
	}catch( Exception ex ){
		ProXiUtil.Print( ex );
	}
        	return true;
        }
        #endregion
    }
}
