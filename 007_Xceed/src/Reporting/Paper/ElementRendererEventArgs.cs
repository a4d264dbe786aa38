/*
 * Passes an element renderer and the rendering environment to event handlers; the environment-only
 * constructor leaves ElementRenderer null.
 */
using System;


namespace Xceed.Reporting.Paper
{
  internal class ElementRendererEventArgs : EventArgs
  {
    public Render.ElementRenderer ElementRenderer;
    public Render.Environment     Environment;

    public ElementRendererEventArgs( Render.Environment environment )
      : this( null, environment )
    {
    }

    public ElementRendererEventArgs( Render.ElementRenderer elementRenderer, Render.Environment environment )
    {
      this.ElementRenderer = elementRenderer;
      this.Environment     = environment;
    }
  }

}
