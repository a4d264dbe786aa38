/*
 * Renders an element container whose layout settings come from per-renderer overrides in
 * PropertyTable, filled by EvaluateExpressions at matching schedules, and otherwise from the
 * element itself. Each render phase first picks the effective renderer set and then calls the base
 * phase: the intermediate set when one exists, the main set otherwise. Layout events from group
 * area results arrive through explicit interface methods, pass to protected virtual handlers and
 * by default go on to the Engine. A posted intermediate group gets a child renderer, configured
 * from the next ElementContainerList entry and brought to the render stage in the intermediate
 * set.
 */
using System;
using System.Collections;
using System.Drawing.Printing;

namespace Xceed.Reporting.Paper.Render
{
  /// <summary>
  /// Derived classes supply Items. MainSetOfRenderers starts null, and nothing in this class
  /// assigns it.
  /// </summary>
  internal abstract class ElementContainerRenderer
    : ElementRenderer
    , IGroup
    , GroupAreaResults.IKeepTogetherFailed
    , GroupAreaResults.IPartialChildrenSizeLimitsPosted
    , GroupAreaResults.IAllChildrenCutOff
    , GroupAreaResults.INewIntermediateLayoutablePosted
  {
    #region SUB-CLASSES [Public]

    /// <summary>
    /// Renderer built for an intermediate group during layout. Its rendering list is the list
    /// handed to the constructor, which is the group area's own Layoutables list.
    /// </summary>
    public class IntermediateGroupRenderer
      : GenericGroupRenderer
      , AreaResults.ILayoutCompleted
    {
      /// <summary>
      /// Set once OnLayoutCompleted has copied the rendering renderers, so later layout completions
      /// add nothing a second time.
      /// </summary>
      protected bool Sourced;

      public IntermediateGroupRenderer(
        ILayoutable layoutable
        , IList renderingRendererList
      )
        : base( layoutable , renderingRendererList )
      {
        this.Sourced = false;
      }

      /// <summary>
      /// On the first call only, every renderer in RenderingRendererList is appended to both the
      /// setup and active lists. No Engine setup or reset calls are made for them.
      /// </summary>
      public void OnLayoutCompleted( AreaResults sender , LayoutResultsEventArgs eventArgs )
      {
        if( this.Sourced )
        {
          return;
        }

        IList setupRendererList = this.SetupRendererList;
        IList activeRendererList = this.ActiveRendererList;

        foreach( ILayoutableRenderer renderer in this.RenderingRendererList )
        {
          setupRendererList.Add( renderer );
          activeRendererList.Add( renderer );
        }

        this.Sourced = true;
      }

      /// <summary>
      /// Partial size-limit requests are either absorbed here or passed on to the base handler.
      /// </summary>
      protected override void OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender , ChildrenSizeLimitsPostedEventArgs eventArgs )
      {
        // cut off is allowed only if it does not resolve in adding new rows/columns - otherwise new cells will have to be added to this layout
        // and new row/column detection must not be cut off. This prevents eg infinite loops in Many-To-Many reports
        Axis expandAxis = this.LayoutableInternal.Area.Layouter.ToAxis();
        // Cleared by the branches below when the request would add a new row or column. Those
        // branches also clear the space needed along the expand axis.
        bool allowCutoff = true;

        // Example on a horizontal expand axis: a NeededSpace of width 30 and height 0 becomes
        // width 0 and never reaches the base handler. Width 30 with height 10 passes through
        // unchanged. The vertical branch mirrors this with the axes swapped.
        if( expandAxis == Axis.Horizontal )
        {
          if( eventArgs.NeededSpace.Width > 0 && eventArgs.NeededSpace.Height <= 0 )
          {
            eventArgs.NeededSpace.Width = 0;

            if( eventArgs.CutOffPoint != null )
            {
              // When there is a cut-off point, its results get their size-limits failure count
              // reset. Without one, only the needed space is cleared.
              eventArgs.CutOffPoint.Results.ResetSizeLimitsFailureCount();
            }

            allowCutoff = false;
          }
        }
        else if( expandAxis == Axis.Vertical )
        {
          if( eventArgs.NeededSpace.Height > 0 && eventArgs.NeededSpace.Width <= 0 )
          {
            eventArgs.NeededSpace.Height = 0;

            if( eventArgs.CutOffPoint != null )
            {
              eventArgs.CutOffPoint.Results.ResetSizeLimitsFailureCount();
            }

            allowCutoff = false;
          }
        }

        // Requests that matched neither branch reach the base handler, and so does any axis value
        // other than these two.
        if( allowCutoff )
          base.OnPartialChildrenSizeLimitsPosted( sender , eventArgs );
      }
    }
    #endregion

    #region FIELDS [Protected]

    /// <summary>
    /// Position in ElementContainerList of the last entry used to configure an intermediate group.
    /// It is null from construction and is reset to null whenever ElementContainerList is assigned.
    /// </summary>
    protected IListPosition ElementContainerListPositionInternal;
    /// <summary>
    /// Set made effective when no intermediate set exists. This class only reads it.
    /// </summary>
    protected SetBase MainSetOfRenderers;
    /// <summary>
    /// Created by the first intermediate layoutable posted in a pass and dropped by SetupRender and
    /// CleanupRender. While it is non-null it replaces MainSetOfRenderers in Render, Export and
    /// EndRender.
    /// </summary>
    protected RendererSet IntermediateSetOfRenderers;
    /// <summary>
    /// Reassigned at the start of every render phase method in this class.
    /// </summary>
    private SetBase m_effectiveSetOfRenderers;

    #endregion


    #region PROPERTIES

    #region SizeLimits

    /// <summary>
    /// A fresh object per property serves as an identity key in PropertyTable, so no two overrides
    /// can share a key.
    /// </summary>
    private static readonly object SizeLimitsPropertyKey = new object();

    /// <summary>
    /// The attribute names the element's expression and schedule properties, the same ones
    /// EvaluateExpressions reads to fill this override.
    /// </summary>
    [BindToElementExpression( "SizeLimitsExpression" , "SizeLimitsExpressionSchedule" )]
    public SizeLimits SizeLimits
    {
      get
      {
        // Contains decides, not a null check. Once any value is stored, even null, it hides the
        // element's value for this renderer; the same holds for every override below.
        if( ( PropertyTable.Contains( SizeLimitsPropertyKey ) ) == true )
        {
          return ( SizeLimits )this.PropertyTable[ SizeLimitsPropertyKey ];
        }
        else
        {
          return this.ElementContainer.SizeLimits;
        }
      }
      set
      {
        this.PropertyTable[ SizeLimitsPropertyKey ] = value;
      }
    }
    #endregion SizeLimits

    #region HorizontalSpacing

    private static readonly object HorizontalSpacingPropertyKey = new object();

    [BindToElementExpression( "HorizontalSpacingExpression" , "HorizontalSpacingExpressionSchedule" )]
    public SpacingList HorizontalSpacing
    {
      get
      {
        if( ( PropertyTable.Contains( HorizontalSpacingPropertyKey ) ) == true )
        {
          return ( SpacingList )this.PropertyTable[ HorizontalSpacingPropertyKey ];
        }
        else
        {
          return this.ElementContainer.HorizontalSpacing;
        }
      }
      set
      {
        this.PropertyTable[ HorizontalSpacingPropertyKey ] = value;
      }
    }
    #endregion HorizontalSpacing

    #region VerticalSpacing

    private static readonly object VerticalSpacingPropertyKey = new object();

    [BindToElementExpression( "VerticalSpacingExpression" , "VerticalSpacingExpressionSchedule" )]
    public SpacingList VerticalSpacing
    {
      get
      {
        if( ( PropertyTable.Contains( VerticalSpacingPropertyKey ) ) == true )
        {
          return ( SpacingList )this.PropertyTable[ VerticalSpacingPropertyKey ];
        }
        else
        {
          return this.ElementContainer.VerticalSpacing;
        }
      }
      set
      {
        this.PropertyTable[ VerticalSpacingPropertyKey ] = value;
      }
    }
    #endregion VerticalSpacing

    #region Spacing

    /// <summary>
    /// Write-only shortcut: one assignment stores the same SpacingList as both the horizontal and
    /// the vertical override.
    /// </summary>
    [BindToElementExpression( "SpacingExpression" , "SpacingExpressionSchedule" )]
    public SpacingList Spacing
    {
      set
      {
        this.HorizontalSpacing = value;
        this.VerticalSpacing = value;
      }
    }
    #endregion Spacing

    #region HorizontalSizeLimitsInterpretation

    /// <summary>
    /// This and the pass-through properties after it have no PropertyTable slot, so they always
    /// read the element.
    /// </summary>
    public SizeLimitsInterpretation HorizontalSizeLimitsInterpretation
    {
      get
      {
        return this.ElementContainer.HorizontalSizeLimitsInterpretation;
      }
    }
    #endregion HorizontalSizeLimitsInterpretation

    #region VerticalSizeLimitsInterpretation

    public SizeLimitsInterpretation VerticalSizeLimitsInterpretation
    {
      get
      {
        return this.ElementContainer.VerticalSizeLimitsInterpretation;
      }
    }
    #endregion VerticalSizeLimitsInterpretation

    #region KeepTogether

    private static readonly object KeepTogetherPropertyKey = new object();

    [BindToElementExpression( "KeepTogetherExpression" , "KeepTogetherExpressionSchedule" )]
    public bool KeepTogether
    {
      get
      {
        if( ( PropertyTable.Contains( KeepTogetherPropertyKey ) ) == true )
        {
          return ( bool )this.PropertyTable[ KeepTogetherPropertyKey ];
        }
        else
        {
          return this.ElementContainer.KeepTogether;
        }
      }
      set
      {
        this.PropertyTable[ KeepTogetherPropertyKey ] = value;
      }
    }
    #endregion KeepTogether

    #region MinMaxIsBox

    public bool MinMaxIsBox
    {
      get
      {
        return this.ElementContainer.MinMaxIsBox;
      }
    }
    #endregion MinMaxIsBox

    #region ZeroMinMaxIsBox

    public bool ZeroMinMaxIsBox
    {
      get
      {
        return this.ElementContainer.ZeroMinMaxIsBox;
      }
    }
    #endregion ZeroMinMaxIsBox

    #region RightToLeft

    public bool RightToLeft
    {
      get
      {
        return this.ElementContainer.RightToLeft;
      }
    }
    #endregion RightToLeft

    #region BottomToTop

    public bool BottomToTop
    {
      get
      {
        return this.ElementContainer.BottomToTop;
      }
    }
    #endregion BottomToTop

    #region UseRemovedChildrenSizeLimits

    public bool UseRemovedChildrenSizeLimits
    {
      get
      {
        return this.ElementContainer.UseRemovedChildrenSizeLimits;
      }
    }
    #endregion UseRemovedChildrenSizeLimits

    #region RenderEvenWhenEmpty

    public bool RenderEvenWhenEmpty 
    {
      get
      {
        return this.ElementContainer.RenderEvenWhenEmpty;
      }
    }
    #endregion RenderEvenWhenEmpty

    #region ElementContainerList

    private static readonly object ElementContainerListPropertyKey = new object();

    [BindToElementExpression( "ElementContainerListExpression" , "ElementContainerListExpressionSchedule" )]
    public ElementContainerList ElementContainerList
    {
      get
      {
        if( ( PropertyTable.Contains( ElementContainerListPropertyKey ) ) == true )
        {
          return ( ElementContainerList )this.PropertyTable[ ElementContainerListPropertyKey ];
        }
        else
        {
          return this.ElementContainer.ElementContainerList;
        }
      }
      set
      {
        // The saved position belongs to the previous list. It is discarded so that the next
        // intermediate group opens the new list from a null position.
        this.PropertyTable[ ElementContainerListPropertyKey ] = value;
        this.ElementContainerListPositionInternal = null;
      }
    }
    #endregion ElementContainerList

    #region MaxElementsOnPrimaryAxis

    private static readonly object MaxElementsOnPrimaryAxisPropertyKey = new object();

    [BindToElementExpression( "MaxElementsOnPrimaryAxisExpression" , "MaxElementsOnPrimaryAxisExpressionSchedule" )]
    public int MaxElementsOnPrimaryAxis
    {
      get
      {
        if( ( PropertyTable.Contains( MaxElementsOnPrimaryAxisPropertyKey ) ) == true )
        {
          return ( int )this.PropertyTable[ MaxElementsOnPrimaryAxisPropertyKey ];
        }
        else
        {
          return this.ElementContainer.MaxElementsOnPrimaryAxis;
        }
      }
      set
      {
        this.PropertyTable[ MaxElementsOnPrimaryAxisPropertyKey ] = value;
      }
    }
    #endregion MaxElementsOnPrimaryAxis

    #region MaxElementsOnSecondaryAxis

    private static readonly object MaxElementsOnSecondaryAxisPropertyKey = new object();

    [BindToElementExpression( "MaxElementsOnSecondaryAxisExpression" , "MaxElementsOnSecondaryAxisExpressionSchedule" )]
    public int MaxElementsOnSecondaryAxis
    {
      get
      {
        if( ( PropertyTable.Contains( MaxElementsOnSecondaryAxisPropertyKey ) ) == true )
        {
          return ( int )this.PropertyTable[ MaxElementsOnSecondaryAxisPropertyKey ];
        }
        else
        {
          return this.ElementContainer.MaxElementsOnSecondaryAxis;
        }
      }
      set
      {
        this.PropertyTable[ MaxElementsOnSecondaryAxisPropertyKey ] = value;
      }
    }
    #endregion MaxElementsOnSecondaryAxis

    #region ElementContainer

    /// <summary>
    /// The cast succeeds as long as ElementInternal holds the container given to the constructor.
    /// </summary>
    public ElementContainer ElementContainer
    {
      get
      {
        return ( ElementContainer )this.ElementInternal;
      }
    }
    #endregion ElementContainer

    #region Items

    public abstract IList Items
    {
      get;
    }
    #endregion Items

    #region EffectiveSetOfRenderers

    /// <summary>
    /// Holds the set chosen by the most recent render phase method of this class.
    /// </summary>
    protected SetBase EffectiveSetOfRenderers
    {
      get
      {
        return m_effectiveSetOfRenderers;
      }
    }
    #endregion EffectiveSetOfRenderers

    #endregion PROPERTIES


    #region CONSTRUCTORS

    protected ElementContainerRenderer( ElementContainer elementContainer )
      : base( elementContainer )
    {
      this.ElementContainerListPositionInternal = null;
      this.MainSetOfRenderers = null;
      this.IntermediateSetOfRenderers = null;
    }
    #endregion CONSTRUCTORS


    #region Render(...)

    /// <summary>
    /// Drops any intermediate set reference, so a new pass starts with only the main set effective.
    /// </summary>
    public override bool SetupRender( Environment environment )
    {
      m_effectiveSetOfRenderers = this.MainSetOfRenderers;

      this.IntermediateSetOfRenderers = null;

      bool result = base.SetupRender( environment );

      return result;
    }

    /// <summary>
    /// Reset, and prepare below, always work on the main set, even while an intermediate set
    /// exists.
    /// </summary>
    public override void ResetRender( Environment environment )
    {
      m_effectiveSetOfRenderers = this.MainSetOfRenderers;

      base.ResetRender( environment );
    }

    public override bool PrepareRender( Environment environment )
    {
      m_effectiveSetOfRenderers = this.MainSetOfRenderers;

      bool result = base.PrepareRender( environment );

      return result;
    }

    /// <summary>
    /// Once layout has posted an intermediate set, it replaces the main set here, in Export and in
    /// EndRender until CleanupRender.
    /// </summary>
    public override bool Render( Environment environment )
    {
      if( this.IntermediateSetOfRenderers != null )
      {
        m_effectiveSetOfRenderers = this.IntermediateSetOfRenderers;
      }
      else
      {
        m_effectiveSetOfRenderers = this.MainSetOfRenderers;
      }

      bool result = base.Render( environment );

      return result;
    }

    public override bool Export( Exporter exporter , Environment environment )
    {
      if( this.IntermediateSetOfRenderers != null )
      {
        m_effectiveSetOfRenderers = this.IntermediateSetOfRenderers;
      }
      else
      {
        m_effectiveSetOfRenderers = this.MainSetOfRenderers;
      }

      bool result = base.Export( exporter, environment );

      return result;
    }

    public override bool EndRender( Environment environment , ref bool inconclusive )
    {
      if( this.IntermediateSetOfRenderers != null )
      {
        m_effectiveSetOfRenderers = this.IntermediateSetOfRenderers;
      }
      else
      {
        m_effectiveSetOfRenderers = this.MainSetOfRenderers;
      }

      bool result = base.EndRender( environment , ref inconclusive );

      return result;
    }

    /// <summary>
    /// The intermediate set is cleaned and released here. The main set is made effective again
    /// before the base cleanup runs.
    /// </summary>
    public override void CleanupRender( Environment environment )
    {
      if( this.IntermediateSetOfRenderers != null )
      {
        this.IntermediateSetOfRenderers.CleanupRender( environment );
        this.IntermediateSetOfRenderers = null;
      }

      m_effectiveSetOfRenderers = this.MainSetOfRenderers;

      base.CleanupRender( environment );
    }
    #endregion Render(...)

    #region GetMinMax(...)

    /// <summary>
    /// Contributes only this renderer's effective SizeLimits. Constraints, parentList and context
    /// are not consulted.
    /// </summary>
    public override void GetMinMax( MinMax minmax , MinMax constraints , LayoutableCollection parentList , object context )
    {
      SizeLimits sizeLimits = this.SizeLimits;

      minmax.Add( sizeLimits );
    }
    #endregion GetMinMax(...)

    #region Event Handlers

    #region OnInadequateSizeLimitsPosted

    /// <summary>
    /// Forwards only when the sender is a GroupAreaResults that has no Layoutables or does not keep
    /// together. Senders of any other type, and keep-together groups with layoutables, are absorbed
    /// without effect.
    /// </summary>
    protected override void OnInadequateSizeLimitsPosted( AreaResults sender , SizeLimitsPostedEventArgs eventArgs )
    {
      GroupAreaResults groupSender = sender as GroupAreaResults;
      if( groupSender != null )
      {
        if( groupSender.Layoutables == null || groupSender.KeepTogether == false )
        {
          base.OnInadequateSizeLimitsPosted( sender , eventArgs );
        }
      }
    }
    #endregion OnInadequateSizeLimitsPosted

    #region IPartialChildrenSizeLimitsPosted for GroupAreaResults

    /// <summary>
    /// Each explicit interface entry point routes to a protected virtual handler that derived
    /// classes can override. By default every handler passes this renderer and the event on to the
    /// Engine.
    /// </summary>
    void GroupAreaResults.IPartialChildrenSizeLimitsPosted.OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender , ChildrenSizeLimitsPostedEventArgs eventArgs )
    {
      this.OnPartialChildrenSizeLimitsPosted( sender , eventArgs );
    }

    protected virtual void OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender , ChildrenSizeLimitsPostedEventArgs eventArgs )
    {
      this.Engine.OnPartialChildrenSizeLimitsPosted( this , sender , eventArgs );
    }
    #endregion IPartialChildrenSizeLimitsPosted for GroupAreaResults

    #region IKeepTogetherFailed for GroupAreaResults

    void GroupAreaResults.IKeepTogetherFailed.OnKeepTogetherFailed( GroupAreaResults sender , KeepTogetherEventArgs eventArgs )
    {
      this.OnKeepTogetherFailed( sender , eventArgs );
    }

    protected virtual void OnKeepTogetherFailed( GroupAreaResults sender , KeepTogetherEventArgs eventArgs )
    {
      this.Engine.OnKeepTogetherFailed( this , sender , eventArgs );
    }
    #endregion IKeepTogetherFailed for GroupAreaResults

    #region IAllChildrenCutOff for GroupAreaResults

    void GroupAreaResults.IAllChildrenCutOff.OnAllChildrenCutOff( GroupAreaResults sender , LayoutEventArgs eventArgs )
    {
      this.OnAllChildrenCutOff( sender , eventArgs );
    }

    protected virtual void OnAllChildrenCutOff( GroupAreaResults sender , LayoutEventArgs eventArgs )
    {
      this.Engine.OnAllChildrenCutOff( this , sender , eventArgs );
    }
    #endregion IAllChildrenCutOff for GroupAreaResults

    #region INewIntermediateLayoutablePosted for GroupAreaResults

    void GroupAreaResults.INewIntermediateLayoutablePosted.OnNewIntermediateLayoutablePosted( GroupAreaResults sender , IntermediateLayoutableEventArgs eventArgs )
    {
      this.OnNewIntermediateLayoutablePosted( sender , eventArgs );
    }

    /// <summary>
    /// Builds, configures and registers the renderer for an intermediate group layoutable posted
    /// during layout, then reports that renderer back through the event arguments.
    /// </summary>
    protected virtual void OnNewIntermediateLayoutablePosted( GroupAreaResults sender , IntermediateLayoutableEventArgs eventArgs )
    {
      // The first intermediate group creates the set. Its rendering list is the event's
      // ContainingList itself, so renderers the set prepares are added straight to that list.
      if( this.IntermediateSetOfRenderers == null )
      {
        this.IntermediateSetOfRenderers = new RendererSet( eventArgs.ContainingList );
      }

      GenericGroupLayoutable childLayoutable = eventArgs.IntermediateGroupLayoutable;
      // The child's rendering list is the group area's own Layoutables list.
      IntermediateGroupRenderer childRenderer = new IntermediateGroupRenderer( childLayoutable , childLayoutable.GroupArea.Layoutables );
      childRenderer.ProceedOnEmptyChildList = true;
      ILayoutableRenderer layoutableRenderer = childRenderer;
      eventArgs.IntermediateLayoutable = layoutableRenderer;

      // A context of any other type makes this cast throw.
      Environment environment = (Environment)eventArgs.Context;

      ElementContainerList elementContainerList = this.ElementContainerList;

      // With no list, or when the enumerator yields no entry, the child keeps its default
      // visibility and area settings and gets no borders. The saved position is also left
      // unchanged.
      if( elementContainerList != null )
      {
        // The enumerator is opened at the saved position and moved once. The position of the entry
        // it yields is saved below, so the next intermediate group opens from there.
        IPositionedEnumerator positionedEnumerator = elementContainerList.GetEnumerator( this.ElementContainerListPositionInternal );
        if( positionedEnumerator.MoveNext() )
        {
          ElementContainer elementContainer = (ElementContainer)positionedEnumerator.Current;

          childRenderer.Visible = elementContainer.Visible;

          GroupArea childArea = childRenderer.GroupArea;

          childArea.Weight = elementContainer.Weight;
          childArea.SizeLimitOverrides = elementContainer.SizeLimitOverrides;
          childArea.FixedBounds = elementContainer.FixedBounds;
          childArea.RelativeBounds = elementContainer.RelativeBounds;
          childArea.UseDefaultWidth = elementContainer.UseDefaultWidth;
          childArea.UseDefaultHeight = elementContainer.UseDefaultHeight;
          childArea.HorizontalStepRules = elementContainer.HorizontalStepRules;
          childArea.VerticalStepRules = elementContainer.VerticalStepRules;
          // Every other setting is copied from the entry, but the interpretation is always Content
          // rather than the container's value.
          childArea.SizeLimitsInterpretation = SizeLimitsInterpretation.Content;
          childArea.KeepTogether = elementContainer.KeepTogether;
          childArea.MinMaxIsBox = elementContainer.MinMaxIsBox;
          childArea.ZeroMinMaxIsBox = elementContainer.ZeroMinMaxIsBox;
          childArea.RightToLeft = elementContainer.RightToLeft;
          childArea.BottomToTop = elementContainer.BottomToTop;
          childArea.UseRemovedChildrenSizeLimits = elementContainer.UseRemovedChildrenSizeLimits;
          childArea.MaxPrimaryAxisItems = elementContainer.MaxElementsOnPrimaryAxis;
          childArea.MaxSecondaryAxisItems = elementContainer.MaxElementsOnSecondaryAxis;
          childArea.HorizontalSpacing = elementContainer.HorizontalSpacing;
          childArea.VerticalSpacing = elementContainer.VerticalSpacing;

          RendererFactory rendererFactory = environment.RendererFactory;

          BorderCollection borders = elementContainer.Borders;
          // When there are borders, the factory's wrapper, not the child itself, becomes the
          // renderer that is added to the set and reported.
          if( borders != null && borders.Count > 0 )
          {
            layoutableRenderer = rendererFactory.CreateBorderRenderers( borders , childRenderer );
          }

          // The position is saved only after an entry was actually read.
          this.ElementContainerListPositionInternal = positionedEnumerator.GetCurrentPosition();
        }
      }

      // The renderer goes through setup, reset and prepare at once. The returned flag is not
      // checked, and a renderer whose setup fails stays in the source and renderer lists without
      // becoming active.
      this.IntermediateSetOfRenderers.AddUpToRenderStage( layoutableRenderer , environment );

      // Reports the renderer actually added, which is the border wrapper when one was made.
      eventArgs.IntermediateLayoutable = layoutableRenderer;
    }
    #endregion INewIntermediateLayoutablePosted for GroupAreaResults

    #endregion Event Handlers

    #region Variables

    /// <summary>
    /// Every property follows one rule. The expression's own EvaluationSchedule decides, falling
    /// back to the element's matching schedule property when it is None, and evaluation happens
    /// only when that schedule equals currentTime. Example: own schedule None with an element
    /// schedule equal to currentTime is evaluated. An own schedule different from currentTime is
    /// skipped, whatever the element holds.
    /// </summary>
    public override void EvaluateExpressions( ExpressionSchedule currentTime , Environment environment )
    {
      ElementContainer elementContainer = this.ElementContainer;
      ExpressionSchedule expressionSchedule;

      base.EvaluateExpressions( currentTime, environment );

      SizeLimitsExpression sizeLimitsExpression = elementContainer.SizeLimitsExpression;
      if( sizeLimitsExpression != null )
      {
        expressionSchedule = sizeLimitsExpression.EvaluationSchedule;
        if( expressionSchedule == ExpressionSchedule.None )
        {
          expressionSchedule = elementContainer.SizeLimitsExpressionSchedule;
        }
        if( expressionSchedule == currentTime )
        {
          SizeLimits sizeLimits = sizeLimitsExpression.EvaluateSizeLimits( this , environment );
          this.SizeLimits = sizeLimits;
        }
      }

      SpacingListExpression spacingListExpression = elementContainer.HorizontalSpacingExpression;
      if( spacingListExpression != null )
      {
        expressionSchedule = spacingListExpression.EvaluationSchedule;
        if( expressionSchedule == ExpressionSchedule.None )
        {
          expressionSchedule = elementContainer.HorizontalSpacingExpressionSchedule;
        }
        if( expressionSchedule == currentTime )
        {
          SpacingList spacingList = spacingListExpression.EvaluateSpacingList( this , environment );
          this.HorizontalSpacing = spacingList;
        }
      }

      spacingListExpression = elementContainer.VerticalSpacingExpression;
      if( spacingListExpression != null )
      {
        expressionSchedule = spacingListExpression.EvaluationSchedule;
        if( expressionSchedule == ExpressionSchedule.None )
        {
          expressionSchedule = elementContainer.VerticalSpacingExpressionSchedule;
        }
        if( expressionSchedule == currentTime )
        {
          SpacingList spacingList = spacingListExpression.EvaluateSpacingList( this , environment );
          this.VerticalSpacing = spacingList;
        }
      }

      // Spacing is evaluated after the separate horizontal and vertical expressions. When all
      // three are due together, the Spacing result overwrites both.
      spacingListExpression = elementContainer.SpacingExpression;
      if( spacingListExpression != null )
      {
        expressionSchedule = spacingListExpression.EvaluationSchedule;
        if( expressionSchedule == ExpressionSchedule.None )
        {
          expressionSchedule = elementContainer.SpacingExpressionSchedule;
        }
        if( expressionSchedule == currentTime )
        {
          SpacingList spacingList = spacingListExpression.EvaluateSpacingList( this , environment );
          this.Spacing = spacingList;
        }
      }

      BooleanExpression booleanExpression = elementContainer.KeepTogetherExpression;
      if( booleanExpression != null )
      {
        expressionSchedule = booleanExpression.EvaluationSchedule;
        if( expressionSchedule == ExpressionSchedule.None )
        {
          expressionSchedule = elementContainer.KeepTogetherExpressionSchedule;
        }
        if( expressionSchedule == currentTime )
        {
          bool boolean = booleanExpression.EvaluateBoolean( this , environment );
          this.KeepTogether = boolean;
        }
      }

      ElementContainerListExpression elementContainerListExpression = elementContainer.ElementContainerListExpression;
      if( elementContainerListExpression != null )
      {
        expressionSchedule = elementContainerListExpression.EvaluationSchedule;
        if( expressionSchedule == ExpressionSchedule.None )
        {
          expressionSchedule = elementContainer.ElementContainerListExpressionSchedule;
        }
        if( expressionSchedule == currentTime )
        {
          ElementContainerList elementContainerList = elementContainerListExpression.EvaluateElementContainerList( this , environment );
          // Assigning through the setter also clears the saved list position.
          this.ElementContainerList = elementContainerList;
        }
      }

      Int32Expression int32Expression = elementContainer.MaxElementsOnPrimaryAxisExpression;
      if( int32Expression != null )
      {
        expressionSchedule = int32Expression.EvaluationSchedule;
        if( expressionSchedule == ExpressionSchedule.None )
        {
          expressionSchedule = elementContainer.MaxElementsOnPrimaryAxisExpressionSchedule;
        }
        if( expressionSchedule == currentTime )
        {
          int maxItems = int32Expression.EvaluateInt32( this , environment );
          this.MaxElementsOnPrimaryAxis = maxItems;
        }
      }

      int32Expression = elementContainer.MaxElementsOnSecondaryAxisExpression;
      if( int32Expression != null )
      {
        expressionSchedule = int32Expression.EvaluationSchedule;
        if( expressionSchedule == ExpressionSchedule.None )
        {
          expressionSchedule = elementContainer.MaxElementsOnSecondaryAxisExpressionSchedule;
        }
        if( expressionSchedule == currentTime )
        {
          int maxItems = int32Expression.EvaluateInt32( this , environment );
          this.MaxElementsOnSecondaryAxis = maxItems;
        }
      }
    }
    #endregion Variables
  }
}
