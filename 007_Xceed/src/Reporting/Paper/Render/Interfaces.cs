/*
 * Defines the renderer contracts. IRenderer has one method per render stage, and IRendererEvents
 * pairs each stage with an Invoked and a Completed event plus On-methods that raise them.
 * IRendererResults holds each stage's outcome, and IBorderMainRenderer exposes border renderers.
 * The bool-returning stages complete with result-carrying args, while ResetRender and
 * CleanupRender, which return void, complete with plain RendererEventArgs.
 */
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
  internal interface IBorderMainRenderer
  {
    IList BorderElementRenderers
    {
      get;
    }

    BorderRootRenderer BorderRootRenderer
    {
      get;
      set;
    }
  }

  internal interface IRenderer
  {
    bool SetupRender( Environment environment );
    void ResetRender( Environment environment );
    bool PrepareRender( Environment environment );
    bool Render( Environment environment );
    /// <summary>
    /// Export is the only stage that also takes an Exporter besides the Environment.
    /// </summary>
    bool Export( Exporter exporter, Environment environment );
    /// <summary>
    /// EndRender returns a bool and also reports through the ref flag whether that result is
    /// inconclusive. IRendererResults stores both values, as EndRenderResult and
    /// EndRenderResultInconclusive.
    /// </summary>
    bool EndRender( Environment environment, ref bool inconclusive );
    void CleanupRender( Environment environment );
  }

  internal interface IRendererEvents
  {
    event RendererEventHandler SetupRenderInvoked;
    event ResultRendererEventHandler SetupRenderCompleted;
    event RendererEventHandler ResetRenderInvoked;
    event RendererEventHandler ResetRenderCompleted;
    event RendererEventHandler PrepareRenderInvoked;
    event ResultRendererEventHandler PrepareRenderCompleted;
    event RendererRenderEventHandler RenderInvoked;
    event ResultRendererRenderEventHandler RenderCompleted;
    event RendererRenderEventHandler ExportInvoked;
    event ResultRendererRenderEventHandler ExportCompleted;
    event RendererEventHandler EndRenderInvoked;
    /// <summary>
    /// EndRenderCompleted has its own args type, separate from the other result-carrying events.
    /// </summary>
    event ResultResetRendererEventHandler EndRenderCompleted;
    event RendererEventHandler CleanupRenderInvoked;
    event RendererEventHandler CleanupRenderCompleted;

    void OnSetupRenderInvoked( RendererEventArgs eventArgs );
    void OnSetupRenderCompleted( ResultRendererEventArgs eventArgs );
    void OnResetRenderInvoked( RendererEventArgs eventArgs );
    void OnResetRenderCompleted( RendererEventArgs eventArgs );
    void OnPrepareRenderInvoked( RendererEventArgs eventArgs );
    void OnPrepareRenderCompleted( ResultRendererEventArgs eventArgs );
    void OnRenderInvoked( RendererRenderEventArgs eventArgs );
    void OnRenderCompleted( ResultRendererRenderEventArgs eventArgs );
    void OnExportInvoked( RendererRenderEventArgs eventArgs );
    void OnExportCompleted( ResultRendererRenderEventArgs eventArgs );
    void OnEndRenderInvoked( RendererEventArgs eventArgs );
    void OnEndRenderCompleted( ResultResetRendererEventArgs eventArgs );
    void OnCleanupRenderInvoked( RendererEventArgs eventArgs );
    void OnCleanupRenderCompleted( RendererEventArgs eventArgs );
  }

  internal interface IRendererResults
  {
    BooleanObject SetupRenderResult
    {
      get;
      set;
    }

    BooleanObject PrepareRenderResult
    {
      get;
      set;
    }

    BooleanObject RenderResult
    {
      get;
      set;
    }

    /// <summary>
    /// ExportResult is a plain bool, while the other stage results are BooleanObject values.
    /// </summary>
    bool ExportResult
    {
      get;
      set;
    }

    BooleanObject EndRenderResult
    {
      get;
      set;
    }

    bool EndRenderResultInconclusive
    {
      get;
      set;
    }
  }

  /// <summary>
  /// IRepeatWithRenderer combines layout, rendering and result storage in one type, and RepeatWith
  /// links it to another renderer of the same kind.
  /// </summary>
  internal interface IRepeatWithRenderer : ILayoutableRenderer, IRenderer, ILayoutable, IRendererResults
  {
    IRepeatWithRenderer RepeatWith
    {
      get;
      set;
    }
  }
}
