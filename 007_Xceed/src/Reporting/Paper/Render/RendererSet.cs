/*
 * A renderer set whose source list is its own Renderers collection, kept apart from the base list
 * of every renderer that went through setup. The second constructor adopts the caller's list as
 * the rendering list.
 */
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
  internal class RendererSet : SetBase
  {
    #region FIELDS [Public]

    public RendererCollection Renderers;

    #endregion FIELDS [Public]

    #region CONSTRUCTORS

    public RendererSet()
      : base()
    {
      this.Renderers = new RendererCollection();
    }

    public RendererSet( IList renderingRendererList )
      : base( renderingRendererList )
    {
      this.Renderers = new RendererCollection();
    }
    #endregion

    #region PROPERTIES

    public override IList SourceList
    {
      get
      {
        return this.Renderers;
      }
    }
    #endregion
  }
}
