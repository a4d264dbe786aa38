/*
 * Base event data for expression evaluation: a renderer and environment, plus a result exposed
 * through the abstract ResultObject, whose storage each subclass supplies.
 */
using System;


namespace Xceed.Reporting.Paper
{
  internal abstract class ExpressionEventArgs : EventArgs
  {
    public Render.ElementRenderer      ElementRenderer;
    public Render.Environment          Environment;

    public ExpressionEventArgs( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      this.ElementRenderer = elementRenderer;
      this.Environment = environment;
    }

    public ExpressionEventArgs( Render.ElementRenderer elementRenderer, Render.Environment environment, object result )
    {
      this.ElementRenderer = elementRenderer;
      this.Environment    = environment;
      // ResultObject is set from the base constructor, so a subclass setter runs before the
      // subclass constructor body does.
      this.ResultObject   = result;
    }

    public abstract object ResultObject
    {
      get;
      set;
    }
  }

}
