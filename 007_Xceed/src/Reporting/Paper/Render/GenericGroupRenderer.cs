/*
 * Wraps a group layoutable so that a renderer set can take part in layout as one group. Initialize
 * gives the layoutable's GroupArea the set's RenderingRendererList, and area, results and min/max
 * queries go straight to that layoutable. SetupRender and PrepareRender adjust the base verdicts
 * using the Visible and ProceedOnEmptyChildList flags. Layout notifications (inadequate size
 * limits, cut-off, keep-together failure, all children cut off) arrive through explicit interface
 * members. They then pass through protected virtual hooks to a single static Engine. Per-stage
 * results and border data are simply stored for other code to read and write.
 */
using System;
using System.Collections;
using Xceed.Utils.Collections;
namespace Xceed.Reporting.Paper.Render
{
#pragma warning disable 1591
	internal class GenericGroupRenderer : RendererSet, IGroup, IRepeatWithRenderer, ILayoutableRenderer, IRenderer,
		ILayoutable, IRendererResults,
		IBorderMainRenderer,
		AreaResults.IInadequateSizeLimitsPosted, AreaResults.ICutOff,
		GroupAreaResults.IKeepTogetherFailed, GroupAreaResults.IPartialChildrenSizeLimitsPosted,
		GroupAreaResults.IAllChildrenCutOff
	{
#pragma warning restore 1591

		/// <summary>
		/// These stage outcomes are only stored and exposed through the matching properties; no
		/// logic in this class reads them.
		/// </summary>
		protected BooleanObject m_setupRenderResult;
		protected BooleanObject m_prepareRenderResult;
		protected BooleanObject m_renderResult;
		protected bool m_exportResult;
		protected BooleanObject m_endRenderResult;
		protected bool m_endRenderResultInconclusive;
		protected IRepeatWithRenderer m_repeatWith;
		public bool Visible;
		/// <summary>
		/// This is the layoutable that every layout query is delegated to; Initialize sets it once.
		/// </summary>
		protected ILayoutable LayoutableInternal;
		/// <summary>
		/// When true, a group with no child renderers still reports success from SetupRender and
		/// PrepareRender.
		/// </summary>
		public bool ProceedOnEmptyChildList;
		public string Name;

		/// <summary>
		/// Holds border data, keyed by the private static key objects declared at the end of the
		/// class.
		/// </summary>
		protected IDictionary PropertyTable;
		/// <summary>
		/// When no layoutable is given, a GenericReportingGroupLayoutable with non-copying group
		/// results is created.
		/// </summary>
		public GenericGroupRenderer()
		{
			this.Initialize(new GenericReportingGroupLayoutable(new GroupAreaResultsNonCopying()), null);
		}
		public GenericGroupRenderer(params ILayoutableRenderer[] items)
		{
			this.Initialize(new GenericReportingGroupLayoutable(new GroupAreaResultsNonCopying()), items);
		}
		public GenericGroupRenderer(ILayoutable layoutable, params ILayoutableRenderer[] items)
		{
			this.Initialize(layoutable, items);
		}
		/// <summary>
		/// The list goes to the base set, and Initialize then assigns the base's
		/// RenderingRendererList to the group area.
		/// </summary>
		public GenericGroupRenderer(IList renderingRendererList)
			: base(renderingRendererList)
		{
			this.Initialize(new GenericReportingGroupLayoutable(new GroupAreaResultsNonCopying()), null);
		}
		public GenericGroupRenderer(ILayoutable layoutable, ICollection items)
		{
			this.Initialize(layoutable, items);
		}
		public GenericGroupRenderer(ILayoutable layoutable, IList renderingRendererList)
			: base(renderingRendererList)
		{
			this.Initialize(layoutable, null);
		}
		/// <summary>
		/// Requires a non-null layoutable whose Area is a GroupArea. Otherwise
		/// ArgumentNullException or ArgumentException is thrown before any field is set. Assigning
		/// RenderingRendererList to groupArea.Layoutables makes layout work on the list this set
		/// renders.
		/// </summary>
		private void Initialize(ILayoutable layoutable, ICollection items)
		{
			if(layoutable == null)
				throw new ArgumentNullException();

			this.PropertyTable = new LightHashtable();

			// initialize the layoutable before
			// updating its Layoutables property

			GroupArea groupArea = layoutable.Area as GroupArea;
			if(groupArea == null)
				throw new ArgumentException();

			groupArea.Layoutables = this.RenderingRendererList;

			this.LayoutableInternal = layoutable;

			// Items are added to Renderers. The null check lets the constructors that take a list
			// pass no items.
			if(items != null)
				this.Renderers.AddRange(items);

			this.Name = null;

			this.ProceedOnEmptyChildList = true;

			this.Visible = true;
		}

		public override bool SetupRender(Environment environment)
		{
			// Only a false base result with an empty RendererList is overridden. For example, an
			// empty group returns true while ProceedOnEmptyChildList keeps its default, but a
			// group with children whose base setup fails still returns false.
			bool proceed = base.SetupRender(environment);
			if(proceed == false && this.RendererList.Count <= 0)
				proceed = this.ProceedOnEmptyChildList;

			return proceed;
		}
		public override bool PrepareRender(Environment environment)
		{
			// An invisible group returns false without calling base.PrepareRender at all.
			bool proceed = this.Visible;
			if(proceed == true)
			{
				proceed = base.PrepareRender(environment);
				// Here the emptiness test uses RenderingRendererList, whereas SetupRender checks
				// RendererList.
				if(proceed == false && this.RenderingRendererList.Count <= 0)
					proceed = this.ProceedOnEmptyChildList;
				// Visible is a public field and is read again after the base call, so if it was
				// cleared in the meantime the result is false, regardless of
				// ProceedOnEmptyChildList.
				if(proceed == true && this.Visible == false)
					proceed = false;
			}

			return proceed;
		}

		public void GetMinMax(MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context)
		{
			this.LayoutableInternal.GetMinMax(minmax, constraints, parentList, context);
		}

		public Area Area
		{
			get
			{
				return this.LayoutableInternal.Area;
			}
		}

		public AreaResults Results
		{
			get
			{
				return this.LayoutableInternal.Results;
			}
		}

		public BooleanObject SetupRenderResult
		{
			get
			{
				return this.m_setupRenderResult;
			}
			set
			{
				this.m_setupRenderResult = value;
			}
		}

		public BooleanObject PrepareRenderResult
		{
			get
			{
				return this.m_prepareRenderResult;
			}
			set
			{
				this.m_prepareRenderResult = value;
			}
		}

		public BooleanObject RenderResult
		{
			get
			{
				return this.m_renderResult;
			}
			set
			{
				this.m_renderResult = value;
			}
		}

		public bool ExportResult
		{
			get
			{
				return this.m_exportResult;
			}
			set
			{
				this.m_exportResult = value;
			}
		}

		public BooleanObject EndRenderResult
		{
			get
			{
				return this.m_endRenderResult;
			}
			set
			{
				this.m_endRenderResult = value;
			}
		}

		public bool EndRenderResultInconclusive
		{
			get
			{
				return this.m_endRenderResultInconclusive;
			}
			set
			{
				this.m_endRenderResultInconclusive = value;
			}
		}

		public IRepeatWithRenderer RepeatWith
		{
			get
			{
				return m_repeatWith;
			}
			set
			{
				this.m_repeatWith = value;
			}
		}

		/// <summary>
		/// The list is created on first read and stored, so every later read returns that same
		/// list.
		/// </summary>
		public IList BorderElementRenderers
		{
			get
			{
				IList borderElementRenderers = (IList)this.PropertyTable[BorderElementRenderersPropertyKey];
				if(borderElementRenderers == null)
				{
					borderElementRenderers = new ArrayList();
					this.PropertyTable[BorderElementRenderersPropertyKey] = borderElementRenderers;
				}
				return borderElementRenderers;
			}
		}

		public BorderRootRenderer BorderRootRenderer
		{
			get
			{
				// Returns null until a root renderer has been stored through the setter.
				BorderRootRenderer borderRootRenderer = (BorderRootRenderer)this.PropertyTable[BorderRootRendererPropertyKey];
				return borderRootRenderer;
			}
			set
			{
				this.PropertyTable[BorderRootRendererPropertyKey] = value;
			}
		}

		#region IGroup Members

		IList IGroup.Items
		{
			get
			{
				return this.Renderers;
			}
		}

		#endregion

		/// <summary>
		/// Each explicit interface member forwards to a protected virtual hook so a subclass can
		/// override the reaction. The default hooks report to the shared Engine, passing this group
		/// as the source.
		/// </summary>
		void AreaResults.IInadequateSizeLimitsPosted.OnInadequateSizeLimitsPosted(
			AreaResults sender, SizeLimitsPostedEventArgs eventArgs)
		{
			this.OnInadequateSizeLimitsPosted(sender, eventArgs);
		}
		protected virtual void OnInadequateSizeLimitsPosted(
			AreaResults sender, SizeLimitsPostedEventArgs eventArgs)
		{
			this.Engine.OnInadequateSizeLimitsPosted(this, sender, eventArgs);
		}

		void AreaResults.ICutOff.OnCutOff(AreaResults sender, LayoutEventArgs eventArgs)
		{
			this.OnCutOff(sender, eventArgs);
		}
		protected virtual void OnCutOff(AreaResults sender, LayoutEventArgs eventArgs)
		{
			// The engine is told about the group first. Then each child on RenderingRendererList
			// is cut off in turn with the same eventArgs object, whose Layoutable is switched to
			// that child before each trigger. After the loop it names the last child, or keeps its
			// incoming value when there are no children.
			this.Engine.OnCutOffFromPage(this, sender, eventArgs);

			foreach(ILayoutableRenderer childRenderer in this.RenderingRendererList)
			{
				AreaResults childResults = childRenderer.Results;
				eventArgs.Layoutable = childRenderer;
				childResults.TriggerCutOff(eventArgs);
			}
		}

		void GroupAreaResults.IPartialChildrenSizeLimitsPosted.OnPartialChildrenSizeLimitsPosted(
			GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs)
		{
			this.OnPartialChildrenSizeLimitsPosted(sender, eventArgs);
		}
		protected virtual void OnPartialChildrenSizeLimitsPosted(
			GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs)
		{
			this.Engine.OnPartialChildrenSizeLimitsPosted(this, sender, eventArgs);
		}

		void GroupAreaResults.IKeepTogetherFailed.OnKeepTogetherFailed(
			GroupAreaResults sender, KeepTogetherEventArgs eventArgs)
		{
			this.OnKeepTogetherFailed(sender, eventArgs);
		}
		protected virtual void OnKeepTogetherFailed(
			GroupAreaResults sender, KeepTogetherEventArgs eventArgs)
		{
			this.Engine.OnKeepTogetherFailed(this, sender, eventArgs);
		}

		void GroupAreaResults.IAllChildrenCutOff.OnAllChildrenCutOff(
			GroupAreaResults sender, LayoutEventArgs eventArgs)
		{
			this.OnAllChildrenCutOff(sender, eventArgs);
		}
		protected virtual void OnAllChildrenCutOff(GroupAreaResults sender, LayoutEventArgs eventArgs)
		{
			this.Engine.OnAllChildrenCutOff(this, sender, eventArgs);
		}

		public GroupArea GroupArea
		{
			get
			{
				// The 'as' cast yields null rather than throwing if Area is not a GroupArea;
				// Initialize required one when the layoutable was set.
				return this.LayoutableInternal.Area as GroupArea;
			}
		}

		public GroupAreaResults GroupAreaResults
		{
			get
			{
				// Null when the layoutable's Results is not a GroupAreaResults.
				return this.LayoutableInternal.Results as GroupAreaResults;
			}
		}

		public ILayoutable Layoutable
		{
			get
			{
				return this.LayoutableInternal;
			}
		}

		/// <summary>
		/// The engine that hears the group's layout events, shared by every group.
		/// </summary>
		protected Engine Engine
		{
			get
			{
				return GenericGroupRenderer.SharedEngine;
			}
		}

		/// <summary>
		/// Static, so a single Engine instance serves every GenericGroupRenderer.
		/// </summary>
		private static readonly Engine SharedEngine = new Engine();

		/// <summary>
		/// Each new object is equal only to itself, so these keys cannot clash with any other entry
		/// in PropertyTable.
		/// </summary>
		private static readonly object BorderElementRenderersPropertyKey = new object();
		private static readonly object BorderRootRendererPropertyKey = new object();
	}

#pragma warning restore 1591
}
