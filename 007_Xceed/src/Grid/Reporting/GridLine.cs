/*
 * Turns a ReportLine's thickness, color and dash style into a pen and a height for a border
 * element that GridLineRenderer draws. Double thicknesses reuse the single-line widths but mark
 * the line as double, so the renderer draws two strokes. The element owns its pen and disposes it
 * with itself.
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
  [DefaultRenderer( typeof( Xceed.Grid.Reporting.GridLineRenderer ) )]
  internal class GridLine : BorderElement
  {
    /// <summary>
    /// Pen widths used for the narrow, medium and thick styles, single or double.
    /// </summary>
    private static readonly float NarrowWidth = 1f;
    private static readonly float MediumWidth = 2f;
    private static readonly float ThickWidth = 3f;

    /// <summary>
    /// Space left between the two strokes of a double line; the renderer uses it to place the
    /// second stroke.
    /// </summary>
    internal static readonly float DoubleGap = 2f;

    private Pen m_pen = null;
    private bool m_double = false;

    public GridLine( ReportLine reportLine )
      : base( false )
    {
      this.Initialize( reportLine );
    }

    private void Initialize( ReportLine reportLine )
    {
      // A line with no thickness has nothing to draw, so it is rejected with the offending value.
      if( reportLine.Thickness == ReportLineThickness.None )
        throw new ArgumentOutOfRangeException("reportLine", reportLine.Thickness, "This value is not supported." );

      switch( reportLine.Thickness )
      {
        case ReportLineThickness.DoubleNarrow:
          m_double = true;
          m_pen = new Pen( reportLine.ForeColor, NarrowWidth );
          break;

        case ReportLineThickness.DoubleMedium:
          m_double = true;
          m_pen = new Pen( reportLine.ForeColor, MediumWidth );
          break;

        case ReportLineThickness.DoubleThick:
          m_double = true;
          m_pen = new Pen( reportLine.ForeColor, ThickWidth );
          break;

        case ReportLineThickness.Narrow:
          m_pen = new Pen( reportLine.ForeColor, NarrowWidth );
          break;

        case ReportLineThickness.Medium:
          m_pen = new Pen( reportLine.ForeColor, MediumWidth );
          break;

        case ReportLineThickness.Thick:
          m_pen = new Pen( reportLine.ForeColor, ThickWidth );
          break;
      }

      // m_pen stays null when the thickness matches none of the cases above.
      if( m_pen != null )
        m_pen.DashStyle = reportLine.DashStyle;

      // Height fits both strokes plus the gap and one extra unit. For example, DoubleMedium gives
      // 2*2 + 2 + 1 = 7, while Medium gives 2 + 1 = 3.
      if( m_double )
        this.Height = ( m_pen.Width * 2 ) + DoubleGap + 1;
      else
        this.Height = m_pen.Width + 1;
    }

    protected override void Dispose( bool disposeManagedResources )
    {
      if( disposeManagedResources )
      {
        if( m_pen != null )
        {
          m_pen.Dispose();
          m_pen = null;
        }
      }
      base.Dispose( disposeManagedResources );
    }

    public Pen Pen
    {
      get
      {
        return m_pen;
      }
    }

    public bool Double
    {
      get
      {
        return m_double;
      }
    }
  }
}
