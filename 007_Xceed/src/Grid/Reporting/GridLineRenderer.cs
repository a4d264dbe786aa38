/*
 * Draws a GridLine as one or two horizontal strokes across its bounds, both on screen and through
 * an exporter. The layout lets the line stretch to any width.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Drawing.Text;
using System.Windows.Forms;

using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

using Xceed.Grid;
using Xceed.Grid.Collections;

namespace Xceed.Grid.Reporting
{
  internal class GridLineRenderer : ElementRenderer
  {
    public GridLineRenderer( GridLine line )
      : base( line )
    {
    }

    public override bool Render( Xceed.Reporting.Paper.Render.Environment environment )
    {
		
      base.Render( environment );

      RectangleF bounds = ( RectangleF )Results.Bounds;

      GridLine gridLine = this.GridLine;
      // Each stroke is centered half a pen width below its top edge, so it stays inside the
      // bounds. With width 2, the first center is at top+1. The second center is at top + 1.5*2 +
      // 2 = top+5, so that stroke spans top+4 to top+6, within the height of 7.
      if( gridLine.Double )
      {
        Pen pen = gridLine.Pen;
        float y = bounds.Top + ( pen.Width / 2 );
        environment.Graphics.DrawLine( pen, bounds.Left, y, bounds.Right, y );

        y = bounds.Top + ( 1.5f * pen.Width ) + Xceed.Grid.Reporting.GridLine.DoubleGap;
        environment.Graphics.DrawLine( pen, bounds.Left, y, bounds.Right, y );
      }
      else
      {
        Pen pen = gridLine.Pen;
        float y = bounds.Top + ( pen.Width / 2 );
        environment.Graphics.DrawLine( pen, bounds.Left, y, bounds.Right, y );
      }
      return false;
    }

    public override bool Export( Exporter exporter, Xceed.Reporting.Paper.Render.Environment environment )
    {
      base.Export( exporter, environment );

      // The exporter gets a clone of the pen so that narrowing it to 60% leaves the element's own
      // pen unchanged. The stroke positions below still come from the unscaled pen width.
      exporter.Pen = ( Pen )this.GridLine.Pen.Clone();
      exporter.Pen.Width *= 0.6f;

      GridLine gridLine = this.GridLine;
      if( gridLine.Double )
      {
        Pen pen = gridLine.Pen;
        Double y = exporter.Bounds.Top + ( pen.Width / 2 );
        exporter.ExportLine( exporter.Bounds.Left, y, exporter.Bounds.Right, y );

        y = exporter.Bounds.Top + ( 1.5f * pen.Width ) + Xceed.Grid.Reporting.GridLine.DoubleGap;
        exporter.ExportLine( exporter.Bounds.Left, y, exporter.Bounds.Right, y );
      }
      else
      {
        Pen pen = gridLine.Pen;
        Double y = exporter.Bounds.Top + ( pen.Width / 2 );
        exporter.ExportLine( exporter.Bounds.Left, y, exporter.Bounds.Right, y );
      }

      // The clone belongs to this call and is released here, leaving the exporter without a pen.
      exporter.Pen.Dispose();
      exporter.Pen = null;

      return false;
    }

    public GridLine GridLine
    {
      get
      {
        // The renderer's element is always the GridLine passed to the constructor.
        return ( GridLine )this.ElementInternal;
      }
    }
    

    public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, Object context )
    {
      base.GetMinMax( minmax, constraints, parentList, context );

      minmax.MinSize.Width += 0; 
      minmax.DefaultSize.Width += 0;

      // An unbounded maximum width lets the line stretch to whatever width its container gives.
      minmax.MaxSize.Width += double.PositiveInfinity;
    }
  }
}
