/*
 * Declares the event-handler delegates of the paper layout namespace, each pairing a sender with
 * its own event-args type. All of them take an object sender except ExpressionEventHandler, which
 * types its sender as Expression.
 */
namespace Xceed.Reporting.Paper
{
  internal delegate void BorderRenderersEventHandler( object sender, BorderRenderersEventArgs eventArgs );

  internal delegate void BoundsAssignedEventHandler( object sender, BoundsAssignedEventArgs eventArgs );

  internal delegate void BreakValueEventHandler( object sender, BreakValueEventArgs eventArgs );

  internal delegate void ChildrenSizeLimitsPostedEventHandler( object sender, ChildrenSizeLimitsPostedEventArgs eventArgs );

  internal delegate void ElementRendererEventHandler( object sender, ElementRendererEventArgs eventArgs );

  /// <summary>
  /// The sender is typed as Expression, so handlers receive it without a cast, and only an
  /// Expression can be passed as the sender.
  /// </summary>
  internal delegate void ExpressionEventHandler( Expression sender, ExpressionEventArgs eventArgs );

  internal delegate void GetMinMaxEventHandler( object sender, GetMinMaxEventArgs eventArgs );

  internal delegate void IntermediateLayoutableEventHandler( object sender, IntermediateLayoutableEventArgs eventArgs );

  internal delegate void KeepTogetherEventHandler( object sender, KeepTogetherEventArgs eventArgs );

  internal delegate void LayoutEventHandler( object sender, LayoutEventArgs eventArgs );

  internal delegate void LayoutResultsEventHandler( object sender, LayoutResultsEventArgs eventArgs );

  internal delegate void PageBorderRenderersEventHandler( object sender, PageBorderRenderersEventArgs eventArgs );

  internal delegate void RestartLayoutEventHandler( object sender, RestartLayoutEventArgs eventArgs );

  internal delegate void SizeLimitsPostedEventHandler( object sender, SizeLimitsPostedEventArgs eventArgs );
}
