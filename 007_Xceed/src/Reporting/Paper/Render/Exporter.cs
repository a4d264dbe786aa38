/*
 * Abstract base for the render engine's output targets. The text, bounds, font, brush, pen, color
 * and alignment values are public fields, not parameters of the abstract Export methods, so
 * subclasses read them from the instance. Reset returns every field to its default. Disposal
 * follows the standard pattern, with an empty Dispose(bool) that subclasses override.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace Xceed.Reporting.Paper.Render
{
  internal abstract class Exporter : IDisposable 
  {
    /// <summary>
    /// This field is static, so one black brush instance is shared by every exporter.
    /// </summary>
    static public SolidBrush SolidBrush = new SolidBrush( Color.Black );

    public bool Continuous;
    public RectangleD Bounds;
    public string Text;
    public bool TextDirectionRightToLeft;
    public Font Font;
    public Brush Brush;
    public Pen Pen;
    public Color Color;
    public StringAlignment HorizontalAlignment;
    public StringAlignment VerticalAlignment;
    public StringTrimming Trimming;
    public bool WordWrap;
    public bool ClipPartialLine;
    public string Name;

    #region Destructor, Dispose, Reset

    /// <summary>
    /// The finalizer passes false so that overrides release only unmanaged resources; Dispose
    /// passes true and then suppresses finalization so cleanup does not run twice.
    /// </summary>
    ~Exporter()
    {
      Dispose( false );
    }

    public void Dispose()
    {
      Dispose( true );

      // This object will be cleaned up by the Dispose method.
      // Therefore, you should call GC.SuppressFinalize to
      // take this object off the finalization queue
      // and prevent finalization code for this object
      // from executing a second time.
      GC.SuppressFinalize( this );
    }

    protected virtual void Dispose( bool disposeManagedResources )
    {
    }

    public virtual void Reset()
    {
      // Defaults: continuous on; empty bounds, text and name; Near alignment both ways; no
      // trimming, wrapping or partial-line clipping; black color; and no font, brush or pen.
      Continuous = true;
      Bounds = ( RectangleD )RectangleF.Empty;
      Text = string.Empty;
      TextDirectionRightToLeft = false;
      HorizontalAlignment = StringAlignment.Near;
      VerticalAlignment = StringAlignment.Near;
      Trimming = StringTrimming.None;
      WordWrap = false;
      ClipPartialLine = false;
      Font = null;
      Brush = null;
      Pen = null;
      Color = Color.Black;
      Name = string.Empty;
    }

    #endregion

    #region Abstract methods

    public abstract void ExportText(bool multiline);
    public abstract void ExportImage(string filename, System.Drawing.Image image, System.Drawing.Imaging.ImageAttributes attributes, System.Drawing.Drawing2D.WrapMode wrapMode, RectangleD targetBounds, RectangleD portionBounds);
    public abstract void ExportFill();
    public abstract void ExportLine(double x1, double y1, double x2, double y2);
    public abstract void ExportSpace();

    #endregion
  }
}
