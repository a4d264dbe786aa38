/*
 * Event argument types for the renderer, in two chains. RendererEventArgs carries the environment,
 * ResultRendererEventArgs adds a result flag, and ElementRenderEventArgs and
 * ResultResetRendererEventArgs extend that with bounds or a reset flag. Separately,
 * RendererRenderEventArgs carries the environment, graphics, bounds and margin bounds, and
 * ResultRendererRenderEventArgs adds a result flag. All fields are public and writable.
 */
using System;
using System.Xml.Xsl;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Printing;

namespace Xceed.Reporting.Paper.Render
{
  internal class RendererEventArgs: EventArgs
  {
    public Environment Environment;

    public RendererEventArgs( Environment environment )
    {
      this.Environment = environment;
    }
  }

  internal class ResultRendererEventArgs: RendererEventArgs
  {
    public bool Result;

    public ResultRendererEventArgs( Environment environment, bool result )
      : base( environment )
    {
      Result = result;
    }
  }

  internal class ElementRenderEventArgs: ResultRendererEventArgs
  {
    public RectangleF Bounds;

    public ElementRenderEventArgs( Environment environment, RectangleF bounds, bool result )
      : base ( environment, result )
    {
      Bounds = bounds;
    }
  }


  internal class RendererRenderEventArgs: EventArgs
  {
    public Environment Environment;
    public RectangleF MarginBounds;
    public RectangleF Bounds;
    public Graphics Graphics;

    /// <summary>
    /// Bounds comes before marginBounds in the parameter list.
    /// </summary>
    public RendererRenderEventArgs( Environment environment, RectangleF bounds, RectangleF marginBounds )
    {
      this.Environment = environment;
      // Graphics is read from the environment once, at construction, so environment must not be
      // null, and a later change to environment.Graphics does not show here.
      this.Graphics = environment.Graphics;
      this.Bounds = bounds;
      this.MarginBounds = marginBounds;
    }
  }

  internal class ResultRendererRenderEventArgs: RendererRenderEventArgs
  {
    public bool Result;

    public ResultRendererRenderEventArgs( Environment environment, RectangleF bounds, RectangleF marginBounds, bool result )
      : base ( environment, bounds, marginBounds )
    {
      Result = result;
    }
  }

  internal class ResultResetRendererEventArgs: ResultRendererEventArgs
  {
    public bool ResetRender;

    public ResultResetRendererEventArgs( Environment environment, bool result, bool resetRender )
      : base( environment, result )
    {
      ResetRender = resetRender;
    }
  }
}
