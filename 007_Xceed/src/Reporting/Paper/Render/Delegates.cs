/*
 * Declares the renderer event-handler delegates. ElementRenderEventHandler takes an object sender,
 * while the other five type the sender as IRenderer and differ only in the event-args type they
 * carry.
 */
namespace Xceed.Reporting.Paper.Render
{
  internal delegate void ElementRenderEventHandler( object sender, ElementRenderEventArgs eventArgs );

  internal delegate void RendererEventHandler( IRenderer sender, RendererEventArgs eventArgs );

  internal delegate void RendererRenderEventHandler( IRenderer sender, RendererRenderEventArgs eventArgs );

  internal delegate void ResultRendererEventHandler( IRenderer sender, ResultRendererEventArgs eventArgs );

  internal delegate void ResultRendererRenderEventHandler( IRenderer sender, ResultRendererRenderEventArgs eventArgs );

  internal delegate void ResultResetRendererEventHandler( IRenderer sender, ResultResetRendererEventArgs eventArgs );
}
