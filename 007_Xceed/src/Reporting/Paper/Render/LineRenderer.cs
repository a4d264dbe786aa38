/*
 * Draws and exports a straight line along one edge of the layout bounds: the left edge when
 * Vertical is true, the top edge otherwise. Vertical and Pen are read from overrides in
 * PropertyTable, with the Line element's values as fallback. EvaluateExpressions sets those
 * overrides from scheduled expressions. ComputeLineCoordinates gives Render and Export the same
 * endpoints.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace Xceed.Reporting.Paper.Render
{
  internal class LineRenderer : ElementRenderer
  {
    public LineRenderer( Line line )
      : base( line )
    {
    }

    /// <summary>
    /// The pen width fixes the line's thickness across its direction. The line's length adds
    /// nothing to the min or default size and can grow to infinity, so the layout decides how long
    /// it is.
    /// </summary>
    public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
    {
      Environment environment = (Environment)context;
      Graphics graphics = environment.Graphics;

      base.GetMinMax( minmax, constraints, parentList, context );

      if( this.Vertical )
      {
        minmax.FixedWidth = this.Pen.Width;
        minmax.MinSize.Height += 0.0;
        minmax.DefaultSize.Height += 0.0;
        minmax.MaxSize.Height += double.PositiveInfinity;
      }
      else
      {
        minmax.FixedHeight = this.Pen.Width;
        minmax.MinSize.Width += 0.0;
        minmax.DefaultSize.Width += 0.0;
        minmax.MaxSize.Width += double.PositiveInfinity;
      }
    }

    public override bool Render( Environment environment )
    {
      base.Render( environment );

      // The double-precision endpoints are converted to float for GDI+.
      RectangleF bounds = (RectangleF)this.ComputeLineCoordinates();

      environment.Graphics.DrawLine( this.Pen, bounds.Left, bounds.Top, bounds.Right, bounds.Bottom );

      return false;
    }

    public override bool Export( Exporter exporter, Environment environment )
    {
      base.Export( exporter, environment );

      exporter.Pen = this.Pen;
      exporter.Brush = this.Pen.Brush;

      RectangleD bounds = this.ComputeLineCoordinates();

      exporter.ExportLine( bounds.Left, bounds.Top, bounds.Right, bounds.Bottom );

      return false;
    }

    /// <summary>
    /// Packs the two endpoints into a RectangleD whose Left/Top is the start and whose Right/Bottom
    /// is the end. For bounds at (10, 20) sized 100 by 5, a horizontal line runs from (10, 20) to
    /// (110, 20) and a vertical one from (10, 20) to (10, 25); the bounds' other extent is ignored.
    /// </summary>
    protected RectangleD ComputeLineCoordinates()
    {
      RectangleD bounds = this.ResultsInternal.Bounds;

      PointD first;
      PointD second;

      if( this.Vertical )
      {
        first = new PointD( bounds.Left, bounds.Top );
        second = new PointD( bounds.Left, bounds.Bottom );
      }
      else
      {
        first = new PointD( bounds.Left, bounds.Top );
        second = new PointD( bounds.Right, bounds.Top );
      }

      return new RectangleD( first, second );
    }

    /// <summary>
    /// Horizontal is evaluated before Vertical, and both write the one Vertical override, so when
    /// both are due at the same time the Vertical expression's result is kept. Each expression runs
    /// only when its own schedule equals currentTime, or the Line's schedule when its own is
    /// Default.
    /// </summary>
    public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
    {
      Line line = this.Line;

      base.EvaluateExpressions( currentTime, environment );

      BooleanExpression horizontalExpression = line.HorizontalExpression;

      if( horizontalExpression != null )
      {
        ExpressionSchedule horizontalSchedule = horizontalExpression.EvaluationSchedule;

        if( horizontalSchedule == ExpressionSchedule.Default )
          horizontalSchedule = line.HorizontalExpressionSchedule;

        if( horizontalSchedule == currentTime )
        {
          bool horizontal = horizontalExpression.EvaluateBoolean( this, environment );

          this.Horizontal = horizontal;
        }
      }

      BooleanExpression verticalExpression = line.VerticalExpression;

      if( verticalExpression != null )
      {
        ExpressionSchedule verticalSchedule = verticalExpression.EvaluationSchedule;

        if( verticalSchedule == ExpressionSchedule.Default )
          verticalSchedule = line.VerticalExpressionSchedule;

        if( verticalSchedule == currentTime )
        {
          bool vertical = verticalExpression.EvaluateBoolean( this, environment );

          this.Vertical = vertical;
        }
      }

      PenExpression penExpression = line.PenExpression;

      if( penExpression != null )
      {
        ExpressionSchedule penSchedule = penExpression.EvaluationSchedule;

        if( penSchedule == ExpressionSchedule.Default )
          penSchedule = line.PenExpressionSchedule;

        if( penSchedule == currentTime )
        {
          Pen pen = penExpression.EvaluatePen( this, environment );

          this.Pen = pen;
        }
      }
    }

    #region Public Properties
    /// <summary>
    /// Write-only inverse of Vertical: setting true stores Vertical = false.
    /// </summary>
    [BindToElementExpression( "HorizontalExpression", "HorizontalExpressionSchedule" )]
    public bool Horizontal
    {
      set
      {
        this.Vertical = !value;
      }
    }

    /// <summary>
    /// Holds the only orientation state; there is no separate horizontal flag.
    /// </summary>
    [BindToElementExpression( "VerticalExpression", "VerticalExpressionSchedule" )]
    public bool Vertical
    {
      get
      {
        if( this.PropertyTable.Contains( LineRenderer.VerticalPropertyKey ) )
          return (bool)this.PropertyTable[ LineRenderer.VerticalPropertyKey ];
        else
          return this.Line.Vertical;
      }
      set
      {
        this.PropertyTable[ LineRenderer.VerticalPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "PenExpression", "PenExpressionSchedule" )]
    public Pen Pen
    {
      get
      {
        if( this.PropertyTable.Contains( LineRenderer.PenPropertyKey ) )
          return (Pen)this.PropertyTable[ LineRenderer.PenPropertyKey ];
        else
          return this.Line.Pen;
      }
      set
      {
        this.PropertyTable[ LineRenderer.PenPropertyKey ] = value;
      }
    }

    public Line Line
    {
      get
      {
        return (Line)this.ElementInternal;
      }
    }
    #endregion

    #region Private Members

    /// <summary>
    /// Identity-based keys into PropertyTable, shared by every LineRenderer.
    /// </summary>
    static private readonly object VerticalPropertyKey = new object();
    static private readonly object PenPropertyKey = new object();

    #endregion
  }
}
