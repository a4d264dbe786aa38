/*
 * Event data for page border rendering: the page renderer, its page and that page's border
 * collection, the environment and an optional root renderer. Page and Borders are read through
 * pageRenderer.Page at construction, so pageRenderer and its Page must not be null. The shorter
 * constructor leaves RootRenderer null.
 */
using System;


namespace Xceed.Reporting.Paper
{
  internal class PageBorderRenderersEventArgs : EventArgs
  {
    public Render.Environment             Environment;
    public Render.PageRenderer            PageRenderer;
    public Page                           Page;
    public PageBorderCollection           Borders;
    public Render.ILayoutableRenderer     RootRenderer;

    public PageBorderRenderersEventArgs( Render.PageRenderer pageRenderer, Render.Environment environment)
    {
      this.PageRenderer = pageRenderer;
      this.Page         = pageRenderer.Page;
      this.Borders      = pageRenderer.Page.Borders;
      this.Environment  = environment;
      this.RootRenderer = null;
    }

    public PageBorderRenderersEventArgs( Render.PageRenderer pageRenderer, Render.ILayoutableRenderer rootRenderer, Render.Environment environment)
    {
      this.PageRenderer = pageRenderer;
      this.Page         = pageRenderer.Page;
      this.Borders      = pageRenderer.Page.Borders;
      this.Environment  = environment;
      this.RootRenderer = rootRenderer;
    }
  }

}
