/*
 * Tracks renderers through the render stages by moving them between five lists: every renderer set
 * up, those whose setup succeeded, those active this pass, those still rendering and those
 * finished. The stage methods expect the order SetupRender, ResetRender, PrepareRender, Render or
 * Export, EndRender and CleanupRender, because each one consumes the list the previous one filled.
 * Per-renderer work goes to the Engine, and the result decides which list a renderer lands in.
 * SourceList, supplied by derived classes, is where renderers come from. The Add methods bring
 * late renderers into a set mid-pass.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;

namespace Xceed.Reporting.Paper.Render
{
  internal abstract class SetBase
    : IRenderer
  {
    #region FIELDS [Public]

    /// <summary>
    /// Defaults to the set itself. EndRender pushes it onto the environment's ParentList and
    /// compares inconclusive renderers' effective master against it, so reassigning it changes
    /// both.
    /// </summary>
    public IRenderer Owner;

    #endregion FIELDS [Public]


    #region FIELDS [Protected]

    /// <summary>
    /// Every renderer that went through setup, whether it succeeded or not. CleanupRender walks
    /// this list.
    /// </summary>
    protected RendererCollection m_renderers;
    /// <summary>
    /// Renderers whose setup succeeded. ResetRender rebuilds the active list from it.
    /// </summary>
    protected RendererCollection m_setupRenderers;
    /// <summary>
    /// Renderers taking part in the current pass. EndRenderCore removes the ones that finish
    /// conclusively.
    /// </summary>
    protected RendererCollection m_activeRenderers;
    /// <summary>
    /// May be a list supplied by the caller and stored as is, so clearing it here also empties it
    /// for the caller.
    /// </summary>
    protected IList m_renderingRenderers;
    /// <summary>
    /// Renderers whose prepare returned false, or that finished rendering or exporting in this
    /// pass.
    /// </summary>
    protected RendererCollection m_renderedRenderers;

    #endregion FIELDS [Protected]


    #region CONSTRCUTORS

    public SetBase()
    {
      this.Initialize(
        new RendererCollection()
        , new RendererCollection()
        , new RendererCollection()
        , new RendererCollection()
        , new RendererCollection() );
    }

    public SetBase( IList renderingRendererList )
    {
      this.Initialize(
        new RendererCollection()
        , new RendererCollection()
        , new RendererCollection()
        , renderingRendererList
        , new RendererCollection() );
    }

    private void Initialize(
      RendererCollection rendererList
      , RendererCollection setupRendererList
      , RendererCollection activeRendererList
      , IList renderingRendererList
      , RendererCollection renderedRendererList )
    {
      m_renderers = rendererList;
      m_setupRenderers = setupRendererList;
      m_activeRenderers = activeRendererList;
      m_renderingRenderers = renderingRendererList;
      m_renderedRenderers = renderedRendererList;
      this.Owner = this;
    }
    #endregion CONSTRCUTORS

    #region PROPERTIES

    /// <summary>
    /// The list SetupRender reads and the Add methods append to.
    /// </summary>
    public abstract IList SourceList
    {
      get;
    }

    public RendererCollection RendererList
    {
      get
      {
        return m_renderers;
      }
    }

    public RendererCollection SetupRendererList
    {
      get
      {
        return m_setupRenderers;
      }
      set
      {
        m_setupRenderers = value;
      }
    }

    public RendererCollection ActiveRendererList
    {
      get
      {
        return m_activeRenderers;
      }
    }

    public IList RenderingRendererList
    {
      get
      {
        return m_renderingRenderers;
      }
      set
      {
        m_renderingRenderers = value;
      }
    }

    public RendererCollection RenderedRendererList
    {
      get
      {
        return m_renderedRenderers;
      }
    }
    #endregion PROPERTIES


    #region METHODS [Public]

    /// <summary>
    /// The setup list is not cleared here, so the result also counts entries left by earlier calls.
    /// It is true when any are present.
    /// </summary>
    public virtual bool SetupRender( Environment environment )
    {
      IList sourceList = this.SourceList;
      IList setupRendererList = this.SetupRendererList;

      foreach( IRenderer renderer in sourceList )
      {
        this.SetupRenderCore( environment , renderer );
      }

      return setupRendererList.Count > 0;
    }

    protected virtual bool SetupRenderCore( Environment environment , IRenderer renderer )
    {
      IList rendererList = this.RendererList;
      IList setupRendererList = this.SetupRendererList;

      bool result;
      if( result = Engine.SetupRender( environment , renderer ) )
      {
        setupRendererList.Add( renderer );
      }
      // Every renderer enters RendererList whatever its setup outcome, which lets CleanupRender
      // reach failed ones too.
      rendererList.Add( renderer );

      return result;
    }

    /// <summary>
    /// Rebuilds the active list from scratch. Each successfully set-up renderer is reset and made
    /// active again, including those EndRender removed in the previous pass.
    /// </summary>
    public virtual void ResetRender( Environment environment )
    {
      IList setupRendererList = this.SetupRendererList;
      IList activeRendererList = this.ActiveRendererList;

      activeRendererList.Clear();

      foreach( IRenderer renderer in setupRendererList )
      {
        this.ResetRenderCore( environment , renderer );
      }
    }

    protected virtual void ResetRenderCore( Environment environment , IRenderer renderer )
    {
      IList activeRendererList = this.ActiveRendererList;
      Engine.ResetRender( environment , renderer );
      activeRendererList.Add( renderer );
    }

    /// <summary>
    /// Both output lists are cleared first, so the split reflects only this pass. True from
    /// Engine.PrepareRender sends a renderer to the rendering list, false to the rendered list.
    /// </summary>
    public virtual bool PrepareRender( Environment environment )
    {
      IList activeRendererList = this.ActiveRendererList;
      IList renderingRendererList = this.RenderingRendererList;
      IList renderedRendererList = this.RenderedRendererList;

      renderingRendererList.Clear();
      renderedRendererList.Clear();

      foreach( IRenderer renderer in activeRendererList )
      {
        this.PrepareRenderCore( environment , renderer );
      }

      return renderingRendererList.Count > 0;
    }

    protected virtual bool PrepareRenderCore( Environment environment , IRenderer renderer )
    {
      IList renderedRendererList = this.RenderedRendererList;
      IList renderingRendererList = this.RenderingRendererList;

      bool result;
      if( result = Engine.PrepareRender( environment , renderer ) )
      {
        renderingRendererList.Add( renderer );
      }
      else
      {
        renderedRendererList.Add( renderer );
      }

      return result;
    }

    /// <summary>
    /// The index advances only when a renderer stays, which keeps the loop correct while removing.
    /// Example: with rendering [A, B, C], B returns false, so it moves to rendered, count drops to
    /// 2, i stays 1 and C is visited next. Sleep(0) yields the thread after each step.
    /// </summary>
    public virtual bool Render( Environment environment )
    {
      IRenderer renderer;
      IList renderingRendererList = this.RenderingRendererList;
      RendererCollection renderedRendererList = this.RenderedRendererList;

      int i = 0;
      int count = renderingRendererList.Count;

      while( environment.Cancel == false && i < count )
      {
        renderer = (IRenderer)renderingRendererList[i];
        if( Engine.Render( environment , renderer ) == false )
        {
          renderingRendererList.RemoveAt( i );
          renderedRendererList.Add( renderer );
          count = renderingRendererList.Count;
        }
        else
        {
          i++;
        }

        System.Threading.Thread.Sleep( 0 );
      }

      // True only when not cancelled and some renderer still has more to render.
      return ( environment.Cancel == false && renderingRendererList.Count > 0 );
    }

    /// <summary>
    /// Uses the same removal loop as Render, calling Engine.Export instead.
    /// </summary>
    public virtual bool Export( Exporter exporter , Environment environment )
    {
      IRenderer renderer;
      IList renderingRendererList = this.RenderingRendererList;
      RendererCollection renderedRendererList = this.RenderedRendererList;

      int i = 0;
      int count = renderingRendererList.Count;

      while( environment.Cancel == false && i < count )
      {
        renderer = (IRenderer)renderingRendererList[i];
        if( Engine.Export( exporter, environment, renderer ) == false )
        {
          renderingRendererList.RemoveAt( i );
          renderedRendererList.Add( renderer );
          count = renderingRendererList.Count;
        }
        else
        {
          i++;
        }

        System.Threading.Thread.Sleep( 0 );
      }

      return ( environment.Cancel == false && renderingRendererList.Count > 0 );
    }

    public virtual bool EndRender( Environment environment , ref bool inconclusive )
    {
      bool result;

      IList activeRendererList = this.ActiveRendererList;
      IList renderingRendererList = this.RenderingRendererList;
      IList renderedRendererList = this.RenderedRendererList;

      result = false;

      int count = 0;
      bool readInconclusive;

      // Owner stays at the front of ParentList while the children end, and is removed before the
      // result is worked out.
      environment.ParentList.Insert( 0, this.Owner );

      foreach( IRenderer renderer in renderingRendererList )
      {
        readInconclusive = false;
        this.EndRenderCore( environment , renderer , ref readInconclusive );
        count += ( readInconclusive ) ? 1 : 0;
        inconclusive |= readInconclusive;
      }
      foreach( IRenderer renderer in renderedRendererList )
      {
        readInconclusive = false;
        this.EndRenderCore( environment, renderer, ref readInconclusive );
        count += ( readInconclusive ) ? 1 : 0;
        inconclusive |= readInconclusive;
      }

      renderingRendererList.Clear();
      renderedRendererList.Clear();

      environment.ParentList.RemoveAt( 0 );

      // Finished renderers were already removed from the active list, so the remainder minus the
      // inconclusive count gives the renderers still going.
      int activeCount = activeRendererList.Count - count;

      // Any renderer still going keeps the set alive and clears any inconclusive flag gathered
      // from the children.
      if( ( result = ( activeCount > 0 ) ) == true )
      {
        inconclusive = false;
      }
      else
      {
        // Example: three active renderers, two finish and one is inconclusive, giving activeCount
        // 0 and count 1. If InconclusiveRenderers holds one entry whose effective master is Owner,
        // that entry is removed, count drops to 0 and inconclusive ends false.
        if( count > 0 )
        {
          RendererCollection inconclusiveRenderers = environment.InconclusiveRenderers;
          // Walking backward keeps RemoveAt from shifting entries not yet visited.
          for( int i = inconclusiveRenderers.Count - 1 ; i >= 0 ; i-- )
          {
            IRepeatWithRenderer repeatWithRenderer = inconclusiveRenderers[i] as IRepeatWithRenderer;
            if( Engine.GetEffectiveMaster( repeatWithRenderer ) == this.Owner )
            {
              count--;
              inconclusiveRenderers.RemoveAt( i );
            }
          }

          inconclusive = ( count > 0 );
        }
      }

      return result;
    }

    protected virtual bool EndRenderCore( Environment environment , IRenderer renderer , ref bool inconclusive )
    {
      bool result;
      IList activeRendererList = this.ActiveRendererList;

      result = Engine.EndRender( environment , renderer , ref inconclusive );
      // Only a renderer that is done and not inconclusive leaves the active list. Inconclusive
      // ones stay in it.
      if( result == false && inconclusive == false )
      {
        activeRendererList.Remove( renderer );
      }

      return result;
    }

    /// <summary>
    /// Cleans up every renderer that went through setup, then empties all five stage lists.
    /// SourceList is left as is.
    /// </summary>
    public virtual void CleanupRender( Environment environment )
    {
      IList rendererList = this.RendererList;
      IList setupRendererList = this.SetupRendererList;
      IList activeRendererList = this.ActiveRendererList;
      IList renderingRendererList = this.RenderingRendererList;
      IList renderedRendererList = this.RenderedRendererList;

      foreach( IRenderer renderer in rendererList )
      {
        Engine.CleanupRender( environment, renderer );
      }

      renderedRendererList.Clear();
      renderingRendererList.Clear();
      activeRendererList.Clear();
      setupRendererList.Clear();
      rendererList.Clear();
    }
    #endregion METHODS [Public]



    #region METHODS [Protected]

    public void AddReadyMadeUpToPrepareRenderStage( Environment environment , IRenderer renderer )
    {
      // Appends at the tail.
      this.AddReadyMadeUpToPrepareRenderStage( environment , renderer , true );
    }

    /// <summary>
    /// For renderers set up and reset elsewhere: no Engine call is made. The renderer goes into the
    /// source, setup, renderer and active lists, at the end of each or, with addToTail false, at
    /// the front.
    /// </summary>
    public void AddReadyMadeUpToPrepareRenderStage( Environment environment , IRenderer renderer , bool addToTail )
    {
      IList rendererList = this.RendererList;
      IList setupRendererList = this.SetupRendererList;
      IList activeRendererList = this.ActiveRendererList;

      if( addToTail )
      {
        this.SourceList.Add( renderer );
        setupRendererList.Add( renderer );
        rendererList.Add( renderer );
        activeRendererList.Add( renderer );
      }
      else
      {
        this.SourceList.Insert( 0 , renderer );
        setupRendererList.Insert( 0 , renderer );
        rendererList.Insert( 0 , renderer );
        activeRendererList.Insert( 0 , renderer );
      }
    }

    /// <summary>
    /// Appends each renderer of the sequence to the same four lists, in order, without Engine
    /// calls.
    /// </summary>
    public void AddReadyMadeUpToPrepareRenderStage( Environment environment , IEnumerable rendererList )
    {
      IList rendererList2 = this.RendererList;
      IList setupRendererList = this.SetupRendererList;
      IList activeRendererList = this.ActiveRendererList;

      foreach( IRenderer renderer in rendererList )
      {
        this.SourceList.Add( renderer );
        setupRendererList.Add( renderer );
        rendererList2.Add( renderer );
        activeRendererList.Add( renderer );
      }
    }

    /// <summary>
    /// The renderer joins the source list either way. When setup succeeds it is also reset, which
    /// makes it active for the next PrepareRender.
    /// </summary>
    public bool AddUpToPrepareRenderStage( IRenderer renderer , Environment environment )
    {
      this.SourceList.Add( renderer );

      bool result;
      if( result = this.SetupRenderCore( environment , renderer ) )
      {
        this.ResetRenderCore( environment , renderer );
      }
      return result;
    }

    /// <summary>
    /// Copies every source renderer into the renderer, setup and active lists without Engine calls.
    /// Each call appends them again.
    /// </summary>
    public void AdvanceSourceRenderersUpToPrepareRenderStage(Environment environment)
    {
      IList sourceList = this.SourceList;
      IList setupRendererList = this.SetupRendererList;
      IList rendererList = this.RendererList;
      IList activeRendererList = this.ActiveRendererList;

      foreach( IRenderer renderer in sourceList )
      {
        rendererList.Add( renderer );
        setupRendererList.Add( renderer );
        activeRendererList.Add( renderer );
      }
    }

    /// <summary>
    /// Adds the prepare step to AddUpToPrepareRenderStage. The result is the prepare result, and
    /// the renderer lands in the rendering list on true or the rendered list on false, ready for
    /// the next Render call.
    /// </summary>
    public bool AddUpToRenderStage( IRenderer renderer , Environment environment )
    {
      this.SourceList.Add( renderer );

      bool result;
      if( result = this.SetupRenderCore( environment , renderer ) )
      {
        this.ResetRenderCore( environment , renderer );
        result = this.PrepareRenderCore( environment , renderer );
      }

      return result;
    }

    /// <summary>
    /// Looks only at SourceList, so renderers placed directly in the other lists do not count.
    /// </summary>
    public bool IsEmpty()
    {
      return ( this.SourceList.Count < 1 );
    }
    #endregion METHODS [Protected]
  }
}
