/*
 * Carries the renderer, its element and border collection, the environment and an optional root
 * renderer to handlers of a border-renderers event. Element and Borders are read from the renderer
 * at construction, so elementRenderer must not be null and the fields keep the references it held
 * at that moment.
 */
using System;


namespace Xceed.Reporting.Paper
{
  internal class BorderRenderersEventArgs : EventArgs
  {
    public Render.Environment             Environment;
    public Render.ElementRenderer         ElementRenderer;
    public Element                        Element;
    public BorderCollection               Borders;
    public Render.ILayoutableRenderer     RootRenderer;

    public BorderRenderersEventArgs( Render.ElementRenderer elementRenderer, Render.Environment environment)
    {
      this.ElementRenderer = elementRenderer;
      this.Element         = elementRenderer.Element;
      this.Borders         = elementRenderer.Borders;
      this.Environment     = environment;
      // The shorter constructor leaves RootRenderer null.
      this.RootRenderer    = null;
    }

    public BorderRenderersEventArgs( Render.ElementRenderer elementRenderer, Render.ILayoutableRenderer rootRenderer, Render.Environment environment)
    {
      this.ElementRenderer = elementRenderer;
      this.Element         = elementRenderer.Element;
      this.Borders         = elementRenderer.Borders;
      this.Environment     = environment;
      this.RootRenderer    = rootRenderer;
    }
  }

}
