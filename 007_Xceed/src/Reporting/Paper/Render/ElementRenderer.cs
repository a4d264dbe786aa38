using System.Collections;
using Xceed.Utils.Collections;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// A renderer that can be laid out: the stages of IRenderer plus the layout of ILayoutable and
	/// the stage results.
	/// </summary>
	internal interface ILayoutableRenderer : ILayoutable, IRenderer, IRendererResults
	{
	}

	/// <summary>
	/// The runtime twin of an Element for one print job. Each value an expression sets is kept in
	/// PropertyTable and wins over the element's own, so the element is never changed. Setup makes
	/// the area and results, each page's preparation copies the values onto the area, and the
	/// layout writes the bounds the element is drawn or exported in.
	/// </summary>
	internal class ElementRenderer : IRepeatWithRenderer, ILayoutableRenderer, IRenderer, ILayoutable, IRendererResults,
		IBorderMainRenderer, AreaResults.ICutOff, AreaResults.IInadequateSizeLimitsPosted
	{
		protected Element ElementInternal;
		protected IDictionary PropertyTable;
		protected Area AreaInternal;
		protected AreaResults ResultsInternal;

		protected BooleanObject m_setupRenderResult;
		protected BooleanObject m_prepareRenderResult;
		protected BooleanObject m_renderResult;
		protected bool m_exportResult;
		protected BooleanObject m_endRenderResult;
		protected bool m_endRenderResultInconclusive;
		protected IRepeatWithRenderer m_repeatWith;

		public ElementRenderer( Element element )
		{
			this.ElementInternal = element;
			this.PropertyTable = new LightHashtable();
			this.AreaInternal = new Area();
			this.ResultsInternal = new AreaResults();
		}

		#region Stages

		/// <summary>
		/// Makes the area and its results, applies the OnSetup expressions and finds the renderer
		/// of the element this one repeats with.
		/// </summary>
		public virtual bool SetupRender( Environment environment )
		{
			this.AreaInternal = this.CreateArea( environment );
			this.ResultsInternal = this.CreateAreaResults( this.AreaInternal, environment );

			Engine.EvaluateRendererExpressions( ExpressionSchedule.OnSetup, this, environment );

			Element repeatWithElement = this.RepeatWithElement;
			if( repeatWithElement != null )
				this.RepeatWith = environment.RendererDictionary[ repeatWithElement ];

			return true;
		}

		/// <summary>
		/// Starts the renderer over: the results of earlier layouts (cut-offs, failures) are dropped.
		/// </summary>
		public virtual void ResetRender( Environment environment )
		{
			this.ResultsInternal = this.CreateAreaResults( this.AreaInternal, environment );
		}

		/// <summary>
		/// Applies the EveryPage expressions and copies the renderer's values onto its area. A
		/// hidden renderer takes no part in the page.
		/// </summary>
		public virtual bool PrepareRender( Environment environment )
		{
			Engine.EvaluateRendererExpressions( ExpressionSchedule.EveryPage, this, environment );

			if( !this.Visible )
				return false;

			Element element = this.ElementInternal;
			Area area = this.AreaInternal;

			area.Layouter = this.Layouter;
			area.HorizontalWeight = element.Weight;
			area.VerticalWeight = element.Weight;
			area.FixedBounds = element.FixedBounds;
			area.RelativeBounds = element.RelativeBounds;
			area.SizeLimitOverrides = this.SizeLimitOverrides;
			area.UseDefaultWidth = element.UseDefaultWidth;
			area.UseDefaultHeight = element.UseDefaultHeight;
			area.FavorPhysicalWidth = this.FavorPhysicalWidth;
			area.FavorPhysicalHeight = this.FavorPhysicalHeight;
			area.HorizontalStepRules = element.HorizontalStepRules;
			area.VerticalStepRules = element.VerticalStepRules;

			return true;
		}

		/// <summary>
		/// Draws nothing: an element of its own has no look. False tells that it is done.
		/// </summary>
		public virtual bool Render( Environment environment )
		{
			return false;
		}

		/// <summary>
		/// Hands the exporter the bounds the element was laid out in.
		/// </summary>
		public virtual bool Export( Exporter exporter, Environment environment )
		{
			exporter.Bounds = this.ResultsInternal.Bounds;
			return false;
		}

		/// <summary>
		/// An element is done once rendered; containers go on while they have content left.
		/// </summary>
		public virtual bool EndRender( Environment environment, ref bool inconclusive )
		{
			return false;
		}

		public virtual void CleanupRender( Environment environment )
		{
			this.RepeatWith = null;
		}

		#endregion Stages

		#region Layout

		/// <summary>
		/// An element adds nothing of its own to the size limits; its overrides are applied by the
		/// layouter through the area.
		/// </summary>
		public virtual void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
		{
		}

		public virtual Area CreateArea( Environment environment )
		{
			return new Area();
		}

		public virtual AreaResults CreateAreaResults( Area area, Environment environment )
		{
			return new AreaResults();
		}

		public Area Area
		{
			get
			{
				return this.AreaInternal;
			}
		}

		public AreaResults Results
		{
			get
			{
				return this.ResultsInternal;
			}
		}

		void AreaResults.ICutOff.OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
		{
			this.OnCutOff( sender, eventArgs );
		}

		protected virtual void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
		{
			this.Engine.OnCutOffFromPage( this, sender, eventArgs );
		}

		void AreaResults.IInadequateSizeLimitsPosted.OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
		{
			this.OnInadequateSizeLimitsPosted( sender, eventArgs );
		}

		protected virtual void OnInadequateSizeLimitsPosted( AreaResults sender, SizeLimitsPostedEventArgs eventArgs )
		{
			this.Engine.OnInadequateSizeLimitsPosted( this, sender, eventArgs );
		}

		/// <summary>
		/// The engine that hears the renderer's layout events, shared by every renderer.
		/// </summary>
		protected Engine Engine
		{
			get
			{
				return ElementRenderer.SharedEngine;
			}
		}

		private static readonly Engine SharedEngine = new Engine();

		#endregion Layout

		#region Expressions

		/// <summary>
		/// Applies each of the element's expressions whose schedule is currentTime; an expression
		/// that does not care takes the schedule stored on the element. Visible comes first, as the
		/// expressions of derived renderers read it.
		/// </summary>
		public virtual void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
		{
			Element element = this.ElementInternal;

			BooleanExpression visibleExpression = element.VisibleExpression;
			if( visibleExpression != null && ElementRenderer.IsDue( visibleExpression, element.VisibleExpressionSchedule, currentTime ) )
				this.Visible = visibleExpression.EvaluateBoolean( this, environment );

			BorderCollectionExpression bordersExpression = element.BordersExpression;
			if( bordersExpression != null && ElementRenderer.IsDue( bordersExpression, element.BordersExpressionSchedule, currentTime ) )
				this.Borders = bordersExpression.EvaluateBorderCollection( this, environment );

			ElementExpression repeatWithExpression = element.RepeatWithExpression;
			if( repeatWithExpression != null && ElementRenderer.IsDue( repeatWithExpression, element.RepeatWithExpressionSchedule, currentTime ) )
				this.RepeatWithElement = repeatWithExpression.EvaluateElement( this, environment );

			DoubleExpression doubleExpression = element.MinHeightExpression;
			if( doubleExpression != null && ElementRenderer.IsDue( doubleExpression, element.MinHeightExpressionSchedule, currentTime ) )
				this.MinHeight = doubleExpression.EvaluateDouble( this, environment );

			doubleExpression = element.MaxHeightExpression;
			if( doubleExpression != null && ElementRenderer.IsDue( doubleExpression, element.MaxHeightExpressionSchedule, currentTime ) )
				this.MaxHeight = doubleExpression.EvaluateDouble( this, environment );

			doubleExpression = element.WidthExpression;
			if( doubleExpression != null && ElementRenderer.IsDue( doubleExpression, element.WidthExpressionSchedule, currentTime ) )
				this.Width = doubleExpression.EvaluateDouble( this, environment );
		}

		private static bool IsDue( Expression expression, ExpressionSchedule elementSchedule, ExpressionSchedule currentTime )
		{
			ExpressionSchedule schedule = expression.EvaluationSchedule;
			if( schedule == ExpressionSchedule.DontCare )
				schedule = elementSchedule;

			return ( schedule == currentTime );
		}

		#endregion Expressions

		#region Properties

		public Element Element
		{
			get
			{
				return this.ElementInternal;
			}
		}

		[BindToElementExpression( "VisibleExpression", "VisibleExpressionSchedule" )]
		public bool Visible
		{
			get
			{
				if( this.PropertyTable.Contains( ElementRenderer.VisiblePropertyKey ) )
					return ( bool )this.PropertyTable[ ElementRenderer.VisiblePropertyKey ];

				return this.ElementInternal.Visible;
			}
			set
			{
				this.PropertyTable[ ElementRenderer.VisiblePropertyKey ] = value;
			}
		}

		[BindToElementExpression( "BordersExpression", "BordersExpressionSchedule" )]
		public BorderCollection Borders
		{
			get
			{
				if( this.PropertyTable.Contains( ElementRenderer.BordersPropertyKey ) )
					return ( BorderCollection )this.PropertyTable[ ElementRenderer.BordersPropertyKey ];

				return this.ElementInternal.Borders;
			}
			set
			{
				this.PropertyTable[ ElementRenderer.BordersPropertyKey ] = value;
			}
		}

		[BindToElementExpression( "RepeatWithExpression", "RepeatWithExpressionSchedule" )]
		public Element RepeatWithElement
		{
			get
			{
				if( this.PropertyTable.Contains( ElementRenderer.RepeatWithElementPropertyKey ) )
					return ( Element )this.PropertyTable[ ElementRenderer.RepeatWithElementPropertyKey ];

				return this.ElementInternal.RepeatWith;
			}
			set
			{
				this.PropertyTable[ ElementRenderer.RepeatWithElementPropertyKey ] = value;
			}
		}

		public Layouter Layouter
		{
			get
			{
				if( this.PropertyTable.Contains( ElementRenderer.LayouterPropertyKey ) )
					return ( Layouter )this.PropertyTable[ ElementRenderer.LayouterPropertyKey ];

				return this.ElementInternal.Layouter;
			}
			set
			{
				this.PropertyTable[ ElementRenderer.LayouterPropertyKey ] = value;
			}
		}

		/// <summary>
		/// Takes all the room offered, as the element asks or as the border that holds it does.
		/// </summary>
		public bool FavorPhysicalWidth
		{
			get
			{
				return this.PropertyTable.Contains( ElementRenderer.FavorPhysicalWidthPropertyKey ) || this.ElementInternal.FavorPhysicalWidth;
			}
			set
			{
				if( value )
					this.PropertyTable[ ElementRenderer.FavorPhysicalWidthPropertyKey ] = value;
			}
		}

		public bool FavorPhysicalHeight
		{
			get
			{
				return this.PropertyTable.Contains( ElementRenderer.FavorPhysicalHeightPropertyKey ) || this.ElementInternal.FavorPhysicalHeight;
			}
			set
			{
				if( value )
					this.PropertyTable[ ElementRenderer.FavorPhysicalHeightPropertyKey ] = value;
			}
		}

		/// <summary>
		/// The element's size limit overrides, or this renderer's own copy once a size was set on it.
		/// </summary>
		public SizeLimits SizeLimitOverrides
		{
			get
			{
				if( this.PropertyTable.Contains( ElementRenderer.SizeLimitOverridesPropertyKey ) )
					return ( SizeLimits )this.PropertyTable[ ElementRenderer.SizeLimitOverridesPropertyKey ];

				return this.ElementInternal.SizeLimitOverrides;
			}
		}

		[BindToElementExpression( "MinHeightExpression", "MinHeightExpressionSchedule" )]
		public double MinHeight
		{
			set
			{
				this.OwnSizeLimitOverrides().MinSize.Height = value;
			}
		}

		[BindToElementExpression( "MaxHeightExpression", "MaxHeightExpressionSchedule" )]
		public double MaxHeight
		{
			set
			{
				this.OwnSizeLimitOverrides().MaxSize.Height = value;
			}
		}

		[BindToElementExpression( "WidthExpression", "WidthExpressionSchedule" )]
		public double Width
		{
			set
			{
				this.OwnSizeLimitOverrides().FixedWidth = value;
			}
		}

		public double Height
		{
			set
			{
				this.OwnSizeLimitOverrides().FixedHeight = value;
			}
		}

		private SizeLimits OwnSizeLimitOverrides()
		{
			SizeLimits sizeLimits = ( SizeLimits )this.PropertyTable[ ElementRenderer.SizeLimitOverridesPropertyKey ];
			if( sizeLimits == null )
			{
				sizeLimits = new SizeLimits( this.ElementInternal.SizeLimitOverrides );
				this.PropertyTable[ ElementRenderer.SizeLimitOverridesPropertyKey ] = sizeLimits;
			}

			return sizeLimits;
		}

		public IRepeatWithRenderer RepeatWith
		{
			get
			{
				return m_repeatWith;
			}
			set
			{
				m_repeatWith = value;
			}
		}

		public IList BorderElementRenderers
		{
			get
			{
				IList borderElementRenderers = ( IList )this.PropertyTable[ ElementRenderer.BorderElementRenderersPropertyKey ];
				if( borderElementRenderers == null )
				{
					borderElementRenderers = new ArrayList();
					this.PropertyTable[ ElementRenderer.BorderElementRenderersPropertyKey ] = borderElementRenderers;
				}

				return borderElementRenderers;
			}
		}

		public BorderRootRenderer BorderRootRenderer
		{
			get
			{
				return ( BorderRootRenderer )this.PropertyTable[ ElementRenderer.BorderRootRendererPropertyKey ];
			}
			set
			{
				this.PropertyTable[ ElementRenderer.BorderRootRendererPropertyKey ] = value;
			}
		}

		#endregion Properties

		#region Results

		public BooleanObject SetupRenderResult
		{
			get
			{
				return m_setupRenderResult;
			}
			set
			{
				m_setupRenderResult = value;
			}
		}

		public BooleanObject PrepareRenderResult
		{
			get
			{
				return m_prepareRenderResult;
			}
			set
			{
				m_prepareRenderResult = value;
			}
		}

		public BooleanObject RenderResult
		{
			get
			{
				return m_renderResult;
			}
			set
			{
				m_renderResult = value;
			}
		}

		public bool ExportResult
		{
			get
			{
				return m_exportResult;
			}
			set
			{
				m_exportResult = value;
			}
		}

		public BooleanObject EndRenderResult
		{
			get
			{
				return m_endRenderResult;
			}
			set
			{
				m_endRenderResult = value;
			}
		}

		public bool EndRenderResultInconclusive
		{
			get
			{
				return m_endRenderResultInconclusive;
			}
			set
			{
				m_endRenderResultInconclusive = value;
			}
		}

		#endregion Results

		private static readonly object VisiblePropertyKey = new object();
		private static readonly object BordersPropertyKey = new object();
		private static readonly object RepeatWithElementPropertyKey = new object();
		private static readonly object LayouterPropertyKey = new object();
		private static readonly object FavorPhysicalWidthPropertyKey = new object();
		private static readonly object FavorPhysicalHeightPropertyKey = new object();
		private static readonly object SizeLimitOverridesPropertyKey = new object();
		private static readonly object BorderElementRenderersPropertyKey = new object();
		private static readonly object BorderRootRendererPropertyKey = new object();
	}
}
