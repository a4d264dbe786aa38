/*
 * Measures, draws and exports a report label's text with GDI+, using per-renderer values that
 * override the ones on the Label element. Each overridable property reads its override from
 * PropertyTable under a static key. When no override is stored, it falls back to the Label's
 * value. EvaluateExpressions fills those overrides by evaluating whichever of the Label's
 * expressions are scheduled for the current evaluation time. GetMinMax, Render and Export then
 * read the resulting Text, Font, alignment, trimming, wrap and brush values, so overrides set
 * earlier change later measurement and drawing.
 */
using System;
using System.Drawing;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Rectangle = System.Drawing.Rectangle;

namespace Xceed.Reporting.Paper.Render
{
  internal class LabelRenderer : ElementRenderer
  {
    public LabelRenderer( Label label )
      : base( label )
    {
    }

    /// <summary>
    /// Adds the text's measured size to the sizes already set by the base class. The measurement
    /// box has unbounded width and is one line tall, rounded up: a font whose height on the
    /// measurement graphics is 13.8 units gives a 14-unit layout height. Max width gets infinity,
    /// so width can grow without limit. Min, default and max height all receive the same measured
    /// height, so the label's height is pinned to its text.
    /// </summary>
    public override void GetMinMax( MinMax minmax, MinMax constraints, Xceed.Reporting.Paper.LayoutableCollection parentList, object context )
    {
      string text = this.Text;
      Font font = this.Font;
      // The context must be an Environment; any other object makes this cast throw.
      Environment environment = (Environment)context;
      // Sizes come from the environment's measurement graphics, not from the graphics that Render
      // draws on.
      Graphics graphics = environment.MeasurementGraphics;

      base.GetMinMax( minmax, constraints, parentList, context );

      SizeD desiredSize;

      using( StringFormat format = new StringFormat() )
      {
        // Trimming is turned off while measuring so the whole text is measured, whatever Trimming
        // the label later draws with; ClipPartialLine is not applied here either.
        format.Trimming = StringTrimming.None;

        // Without word wrap the text is measured as one unbroken line.
        if( !this.WordWrap )
          format.FormatFlags |= StringFormatFlags.NoWrap;

        SizeD layoutSize = new SizeD( double.PositiveInfinity, System.Math.Ceiling( font.GetHeight( graphics ) ) );

        desiredSize = Engine.MeasureString( text, font, layoutSize, format, graphics );
      }

      // These add to the base sizes instead of replacing them, so any extent the base class set
      // stays beneath the text size.
      minmax.MinSize.Width += desiredSize.Width;
      minmax.DefaultSize.Width += desiredSize.Width;
      minmax.MaxSize.Width += double.PositiveInfinity;
      minmax.MinSize.Height += desiredSize.Height;
      minmax.DefaultSize.Height += desiredSize.Height;
      minmax.MaxSize.Height += desiredSize.Height;
    }

    /// <summary>
    /// Draws the text inside the laid-out bounds, converted from the double-precision layout
    /// results to the float rectangle that GDI+ takes.
    /// </summary>
    public override bool Render( Environment environment )
    {
      base.Render( environment );
      RectangleF bounds = (RectangleF)this.ResultsInternal.Bounds;

      StringFormatFlags stringFormatFlags = 0;

      if( !this.WordWrap )
        stringFormatFlags |= StringFormatFlags.NoWrap;

      // LineLimit lays out only whole lines, so a line that the bottom of the bounds would cut is
      // left out instead of shown in part.
      if( this.ClipPartialLine )
        stringFormatFlags |= StringFormatFlags.LineLimit;

      using( StringFormat format = new StringFormat( stringFormatFlags ) )
      {
        // Alignment, line alignment and trimming come from the override-or-element properties, so
        // values set by EvaluateExpressions take effect here.
        format.Alignment = this.HorizontalAlignment;
        format.LineAlignment = this.VerticalAlignment;
        format.Trimming = this.Trimming;

        environment.Graphics.DrawString( this.Text, this.Font, this.Brush, bounds, format );
      }

      return false;
    }

    /// <summary>
    /// Hands the exporter the same text and formatting state that Render uses, then asks it to
    /// write the text; whether the text is fitted comes from the area's FavorPhysicalHeight flag.
    /// </summary>
    public override bool Export( Exporter exporter, Environment environment )
    {
      base.Export( exporter, environment );

      exporter.Brush = this.Brush;
      exporter.Font = this.Font;
      exporter.HorizontalAlignment = this.HorizontalAlignment;
      exporter.VerticalAlignment = this.VerticalAlignment;
      exporter.Trimming = this.Trimming;
      exporter.WordWrap = this.WordWrap;
      exporter.ClipPartialLine = this.ClipPartialLine;
      exporter.Text = this.Text;

      bool fitText = this.AreaInternal.FavorPhysicalHeight;

      exporter.ExportText(fitText);

      return false;
    }

    /// <summary>
    /// Each block below follows one rule: an expression's own EvaluationSchedule decides when it
    /// runs, and when that is Default the Label's matching per-property schedule is used instead.
    /// The value is computed and stored as an override only when that schedule equals currentTime,
    /// so a missing expression or a different time leaves the current value untouched.
    /// </summary>
    public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
    {
      Label label = this.Label;

      // The base class evaluates its own expressions before any label property.
      base.EvaluateExpressions( currentTime, environment );

      StringExpression textExpression = label.TextExpression;

      if( textExpression != null )
      {
        ExpressionSchedule textSchedule = textExpression.EvaluationSchedule;

        if( textSchedule == ExpressionSchedule.Default )
          textSchedule = label.TextExpressionSchedule;

        // Assigning through the property setter stores an override, so later reads of Text return
        // the evaluated string instead of the Label's text.
        if( textSchedule == currentTime )
        {
          string text = textExpression.EvaluateString( this, environment );

          this.Text = text;
        }
      }

      StringAlignmentExpression horizontalAlignmentExpression = label.HorizontalAlignmentExpression;

      if( horizontalAlignmentExpression != null )
      {
        ExpressionSchedule horizontalAlignmentSchedule = horizontalAlignmentExpression.EvaluationSchedule;

        if( horizontalAlignmentSchedule == ExpressionSchedule.Default )
          horizontalAlignmentSchedule = label.HorizontalAlignmentExpressionSchedule;

        if( horizontalAlignmentSchedule == currentTime )
        {
          StringAlignment horizontalAlignment = horizontalAlignmentExpression.EvaluateStringAlignment( this, environment );

          this.HorizontalAlignment = horizontalAlignment;
        }
      }

      StringAlignmentExpression verticalAlignmentExpression = label.VerticalAlignmentExpression;

      if( verticalAlignmentExpression != null )
      {
        ExpressionSchedule verticalAlignmentSchedule = verticalAlignmentExpression.EvaluationSchedule;

        if( verticalAlignmentSchedule == ExpressionSchedule.Default )
          verticalAlignmentSchedule = label.VerticalAlignmentExpressionSchedule;

        if( verticalAlignmentSchedule == currentTime )
        {
          StringAlignment verticalAlignment = verticalAlignmentExpression.EvaluateStringAlignment( this, environment );

          this.VerticalAlignment = verticalAlignment;
        }
      }

      StringTrimmingExpression trimmingExpression = label.TrimmingExpression;

      if( trimmingExpression != null )
      {
        ExpressionSchedule trimmingSchedule = trimmingExpression.EvaluationSchedule;

        if( trimmingSchedule == ExpressionSchedule.Default )
          trimmingSchedule = label.TrimmingExpressionSchedule;

        if( trimmingSchedule == currentTime )
        {
          StringTrimming trimming = trimmingExpression.EvaluateStringTrimming( this, environment );

          this.Trimming = trimming;
        }
      }

      BooleanExpression clipPartialLineExpression = label.ClipPartialLineExpression;

      if( clipPartialLineExpression != null )
      {
        ExpressionSchedule clipPartialLineSchedule = clipPartialLineExpression.EvaluationSchedule;

        if( clipPartialLineSchedule == ExpressionSchedule.Default )
          clipPartialLineSchedule = label.ClipPartialLineExpressionSchedule;

        if( clipPartialLineSchedule == currentTime )
        {
          bool clipPartialLine = clipPartialLineExpression.EvaluateBoolean( this, environment );

          this.ClipPartialLine = clipPartialLine;
        }
      }

      BooleanExpression wordWrapExpression = label.WordWrapExpression;

      if( wordWrapExpression != null )
      {
        ExpressionSchedule wordWrapSchedule = wordWrapExpression.EvaluationSchedule;

        if( wordWrapSchedule == ExpressionSchedule.Default )
          wordWrapSchedule = label.WordWrapExpressionSchedule;

        if( wordWrapSchedule == currentTime )
        {
          bool wordWrap = wordWrapExpression.EvaluateBoolean( this, environment );

          this.WordWrap = wordWrap;
        }
      }

      ColorExpression colorExpression = label.ColorExpression;

      if( colorExpression != null )
      {
        ExpressionSchedule colorSchedule = colorExpression.EvaluationSchedule;

        if( colorSchedule == ExpressionSchedule.Default )
          colorSchedule = label.ColorExpressionSchedule;

        if( colorSchedule == currentTime )
        {
          Color color = colorExpression.EvaluateColor( this, environment );

          this.Color = color;
        }
      }

      BrushExpression brushExpression = label.BrushExpression;

      if( brushExpression != null )
      {
        ExpressionSchedule brushSchedule = brushExpression.EvaluationSchedule;

        if( brushSchedule == ExpressionSchedule.Default )
          brushSchedule = label.BrushExpressionSchedule;

        if( brushSchedule == currentTime )
        {
          Brush brush = brushExpression.EvaluateBrush( this, environment );

          this.Brush = brush;
        }
      }

      // Font size and font style are applied before the Font expression, so a Font expression due
      // at the same time replaces the font they built.
      SingleExpression fontSizeExpression = label.FontSizeExpression;

      if( fontSizeExpression != null )
      {
        ExpressionSchedule fontSizeSchedule = fontSizeExpression.EvaluationSchedule;

        if( fontSizeSchedule == ExpressionSchedule.Default )
          fontSizeSchedule = label.FontSizeExpressionSchedule;

        if( fontSizeSchedule == currentTime )
        {
          float fontSize = fontSizeExpression.EvaluateSingle( this, environment );

          this.FontSize = fontSize;
        }
      }

      FontStyleExpression fontStyleExpression = label.FontStyleExpression;

      if( fontStyleExpression != null )
      {
        ExpressionSchedule fontStyleSchedule = fontStyleExpression.EvaluationSchedule;

        if( fontStyleSchedule == ExpressionSchedule.Default )
          fontStyleSchedule = label.FontStyleExpressionSchedule;

        if( fontStyleSchedule == currentTime )
        {
          FontStyle fontStyle = fontStyleExpression.EvaluateFontStyle( this, environment );

          this.FontStyle = fontStyle;
        }
      }

      FontExpression fontExpression = label.FontExpression;

      if( fontExpression != null )
      {
        ExpressionSchedule fontSchedule = fontExpression.EvaluationSchedule;

        if( fontSchedule == ExpressionSchedule.Default )
          fontSchedule = label.FontExpressionSchedule;

        if( fontSchedule == currentTime )
        {
          Font font = fontExpression.EvaluateFont( this, environment );

          this.Font = font;
        }
      }
    }

    #region Public Properties
    /// <summary>
    /// The getter returns the stored override when PropertyTable holds the key and the Label's Text
    /// otherwise; the setter only stores an override and never changes the Label. The other
    /// readable properties in this region follow the same pattern with their own keys.
    /// </summary>
    [BindToElementExpression( "TextExpression", "TextExpressionSchedule" )]
    public string Text
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.TextPropertyKey ) )
          return (string)this.PropertyTable[ LabelRenderer.TextPropertyKey ];
        else
          return this.Label.Text;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.TextPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "HorizontalAlignmentExpression", "HorizontalAlignmentExpressionSchedule" )]
    public StringAlignment HorizontalAlignment
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.HorizontalAlignmentPropertyKey ) )
          return (StringAlignment)this.PropertyTable[ LabelRenderer.HorizontalAlignmentPropertyKey ];
        else
          return this.Label.HorizontalAlignment;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.HorizontalAlignmentPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "VerticalAlignmentExpression", "VerticalAlignmentExpressionSchedule" )]
    public StringAlignment VerticalAlignment
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.VerticalAlignmentPropertyKey ) )
          return (StringAlignment)this.PropertyTable[ LabelRenderer.VerticalAlignmentPropertyKey ];
        else
          return this.Label.VerticalAlignment;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.VerticalAlignmentPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "TrimmingExpression", "TrimmingExpressionSchedule" )]
    public StringTrimming Trimming
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.TrimmingPropertyKey ) )
          return (StringTrimming)this.PropertyTable[ LabelRenderer.TrimmingPropertyKey ];
        else
          return this.Label.Trimming;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.TrimmingPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "ClipPartialLineExpression", "ClipPartialLineExpressionSchedule" )]
    public bool ClipPartialLine
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.ClipPartialLinePropertyKey ) )
          return (bool)this.PropertyTable[ LabelRenderer.ClipPartialLinePropertyKey ];
        else
          return this.Label.ClipPartialLine;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.ClipPartialLinePropertyKey ] = value;
      }
    }

    [BindToElementExpression( "WordWrapExpression", "WordWrapExpressionSchedule" )]
    public bool WordWrap
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.WordWrapPropertyKey ) )
          return (bool)this.PropertyTable[ LabelRenderer.WordWrapPropertyKey ];
        else
          return this.Label.WordWrap;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.WordWrapPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "ColorExpression", "ColorExpressionSchedule" )]
    public Color Color
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.ColorPropertyKey ) )
          return (Color)this.PropertyTable[ LabelRenderer.ColorPropertyKey ];
        else
          return this.Label.Color;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.ColorPropertyKey ] = value;
      }
    }

    [BindToElementExpression( "BrushExpression", "BrushExpressionSchedule" )]
    public Brush Brush
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.BrushPropertyKey ) )
          return (Brush)this.PropertyTable[ LabelRenderer.BrushPropertyKey ];
        else
          return this.Label.Brush;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.BrushPropertyKey ] = value;
      }
    }

    /// <summary>
    /// Write-only: it rebuilds the font from the current family and style with the new size and
    /// stores it as the Font override. That Font constructor measures size in points, so a previous
    /// font in another unit does not keep its unit.
    /// </summary>
    [BindToElementExpression( "FontSizeExpression", "FontSizeExpressionSchedule" )]
    public float FontSize
    {
      set
      {
        Font font = this.Font;

        // Until .NET implements intelligent modification of just font size,
        // we need to create a new font to obtain this functionality.

        font = new Font( font.FontFamily, value, font.Style );

        this.Font = font;
      }
    }

    /// <summary>
    /// Write-only: it creates a font with the same family and size but the given style, replacing
    /// the previous style rather than adding to it. For example, setting Italic on a Bold font
    /// gives Italic only.
    /// </summary>
    [BindToElementExpression( "FontStyleExpression", "FontStyleExpressionSchedule" )]
    public FontStyle FontStyle
    {
      set
      {
        Font font = this.Font;

        font = new Font( font, value );

        this.Font = font;
      }
    }

    /// <summary>
    /// FontSize and FontStyle both read and write through this property, so every font change ends
    /// up in the single FontPropertyKey entry.
    /// </summary>
    [BindToElementExpression( "FontExpression", "FontExpressionSchedule" )]
    public Font Font
    {
      get
      {
        if( this.PropertyTable.Contains( LabelRenderer.FontPropertyKey ) )
          return (Font)this.PropertyTable[ LabelRenderer.FontPropertyKey ];
        else
          return this.Label.Font;
      }
      set
      {
        this.PropertyTable[ LabelRenderer.FontPropertyKey ] = value;
      }
    }

    /// <summary>
    /// The element this renderer was built for; the cast throws if ElementInternal is not a Label.
    /// </summary>
    public Label Label
    {
      get
      {
        return (Label)this.ElementInternal;
      }
    }

    #endregion

    #region Private Members

    /// <summary>
    /// Static sentinel objects used as PropertyTable keys. They compare by identity, so each key is
    /// unique and shared by every LabelRenderer, while the stored values stay per instance.
    /// </summary>
    static private readonly object TextPropertyKey = new object();
    static private readonly object HorizontalAlignmentPropertyKey = new object();
    static private readonly object VerticalAlignmentPropertyKey = new object();
    static private readonly object TrimmingPropertyKey = new object();
    static private readonly object ClipPartialLinePropertyKey = new object();
    static private readonly object WordWrapPropertyKey = new object();
    static private readonly object ColorPropertyKey = new object();
    static private readonly object BrushPropertyKey = new object();
    static private readonly object FontPropertyKey = new object();

    #endregion
  }
}
