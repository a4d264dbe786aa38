/*
 * Provides the renderer classes for grouping, borders, spanning, repeated elements, report paging,
 * solid fills and spacers in the paper rendering pipeline. Renderers move through SetupRender,
 * ResetRender, PrepareRender, Render or Export, EndRender and CleanupRender. The composite
 * renderers forward each stage to a set of children or to a page renderer. RepeatElementRenderer
 * feeds its set through a DynamicList, whose enumerator creates repetitions on demand while the
 * For condition holds and neither the per-page nor the total limit is reached. ReportRenderer
 * walks the report's pages one PageRenderer at a time. Several renderers keep per-render overrides
 * of element values in PropertyTable, filled by scheduled expressions.
 */
using System.Windows.Forms;
using System.Collections;
using System.Drawing;

namespace Xceed.Reporting.Paper.Render
{
	/// <summary>
	/// Groups child layoutable renderers under a GenericReportingGroupLayoutable with non-copying
	/// group results, and gives its own area the summed weights of those children.
	/// </summary>
	internal class RendererWrapper : GenericGroupRenderer
	{  
		// Wrapper
		public RendererWrapper() : base( new GenericReportingGroupLayoutable( new GroupAreaResultsNonCopying() ) )
		{
		}

		// Wrapper
		public RendererWrapper( params ILayoutableRenderer[] layoutableRenderers ) : base( new GenericReportingGroupLayoutable( new GroupAreaResultsNonCopying() ), layoutableRenderers )
		{
		}

		// Wrapper
		protected RendererWrapper( ILayoutable layoutable, ICollection items ) : base( layoutable, items )
		{
		}

		// Total weight for the wrapper equals the total weigth of each component
		public override bool PrepareRender( Environment environment )
		{
			// Weights are summed only when base preparation succeeded. Example: children with
			// horizontal weights 1 and 2 and vertical weights 1 and 1 give this area a horizontal
			// weight of 3 and a vertical weight of 2.
			bool retVal = base.PrepareRender( environment );

			if (retVal)
			{
				Area renderArea;
				double weight = 0.0;
				// Holds the summed vertical weight, despite its name.
				double numRows = 0.0;
				foreach( ILayoutable renderer in this.RenderingRendererList)
				{
					renderArea = renderer.Area;
					weight += renderArea.HorizontalWeight;
					numRows += renderArea.VerticalWeight;             
				}

				renderArea = this.Area;

				renderArea.HorizontalWeight = weight;
				renderArea.VerticalWeight = numRows;
			}

			return retVal;
		}

		public GenericGroupLayoutable GenericGroupLayoutable
		{
			get
			{
				// The cast throws InvalidCastException when the protected constructor was given a
				// layoutable that is not a GenericGroupLayoutable.
				return ( GenericGroupLayoutable )this.LayoutableInternal;
			}
		}

	}

	/// <summary>
	/// A wrapper that keeps a reference to the element renderer its borders surround. Constructors
	/// without a layoutable build the default wrapper layoutable.
	/// </summary>
	internal class BorderGroupRenderer : RendererWrapper
	{
		public IRepeatWithRenderer MainElementRenderer;

		// BorderGroupRenderer
		public BorderGroupRenderer( IRepeatWithRenderer mainElementRenderer )
		{
			this.Initialize( mainElementRenderer );
		}

		// BorderGroupRenderer
		public BorderGroupRenderer( IRepeatWithRenderer mainElementRenderer, params ILayoutableRenderer[] layoutableRenderers ) : base( layoutableRenderers )
		{
			this.Initialize( mainElementRenderer );
		}

		// BorderGroupRenderer
		protected BorderGroupRenderer( IRepeatWithRenderer mainElementRenderer, ILayoutable layoutable, ICollection items ) : base( layoutable, items )
		{
			this.Initialize( mainElementRenderer );
		}

		// Initialize()
		private void Initialize( IRepeatWithRenderer mainElementRenderer )
		{
			this.MainElementRenderer = mainElementRenderer;
		}

	}


	/// <summary>
	/// Built from a compiled border group, it reuses that group's layoutable and renderer
	/// collection rather than holding the group as a child.
	/// </summary>
	internal class BorderRootRenderer : BorderGroupRenderer
	{
		// BorderRootRenderer()
		public BorderRootRenderer( IRepeatWithRenderer mainElementRenderer, BorderGroupRenderer borderGroupRenderer )
			: base( mainElementRenderer, borderGroupRenderer.Layoutable, borderGroupRenderer.Renderers )
		{
		}

	}


	/// <summary>
	/// A group that stands in for MainElementRenderer in layout. FindEffectiveFromActual and
	/// IndexOfActualInEffective match on that field.
	/// </summary>
	internal class SpanGroupRenderer : GenericGroupRenderer
	{
		public ILayoutableRenderer MainElementRenderer;
		
		public bool SpanningLayer;


		// Span
		public SpanGroupRenderer( ILayoutableRenderer mainElementRenderer )
		{
			this.Initialize( mainElementRenderer );
		}

		// Span
		public SpanGroupRenderer( ILayoutableRenderer mainElementRenderer, params ILayoutableRenderer[] layoutableRenderers ) : base( layoutableRenderers )
		{
			this.Initialize( mainElementRenderer );
		}

		// Span
		protected SpanGroupRenderer( ILayoutableRenderer mainElementRenderer, ILayoutable layoutable, ICollection items ) : base( layoutable, items )
		{
			this.Initialize( mainElementRenderer );
		}

		// Initialize()
		private void Initialize( ILayoutableRenderer mainElementRenderer )
		{
			this.MainElementRenderer = mainElementRenderer;
			// Every constructor path starts with SpanningLayer false.
			this.SpanningLayer = false;
		}

	}


	/// <summary>
	/// A plain GenericGroupRenderer whose constructors pass each base overload through unchanged.
	/// </summary>
	internal class PageBordersRenderer : GenericGroupRenderer
	{
		public PageBordersRenderer()
		{
		}

		public PageBordersRenderer( ILayoutable layoutable ) : base( layoutable )
		{
		}

		public PageBordersRenderer( params ILayoutableRenderer[] items ) : base( items )
		{
		}

		public PageBordersRenderer( ILayoutable layoutable, params ILayoutableRenderer[] items ) : base( layoutable, items )
		{
		}

		// Constructor from an IList
		public PageBordersRenderer( IList renderingRendererList ) : base( renderingRendererList )
		{	
		}

		// Constructor from an ILayoutable and ICollection
		public PageBordersRenderer( ILayoutable layoutable, ICollection items ) : base( layoutable, items )
		{	
		}
	}


	/// <summary>
	/// Renders a RepeatElement by producing repetitions of a repeated element into an ElementSet
	/// backed by a DynamicList. The loop is driven by the element's For expression: its
	/// initializer, condition and iterator.
	/// </summary>
	internal class RepeatElementRenderer : ElementContainerRenderer
	{
		protected RepeatElementRenderer.DynamicList m_list;
		/// <summary>
		/// Repetitions added since the last PrepareRender, checked against MaxRepetitionsPerPage.
		/// </summary>
		protected int m_local;
		/// <summary>
		/// Repetitions added since the last ResetRender, checked against MaxRepetitions and exposed
		/// as RepetitionCount.
		/// </summary>
		protected int m_total;
		protected ElementSet m_set;
		
		/// <summary>
		/// Each static object gives a distinct identity key for a PropertyTable override.
		/// </summary>
		private static readonly object MaxRepetitionsPerPagePropertyKey = new object();
		private static readonly object MaxRepetitionsPropertyKey = new object();
		private static readonly object RepeatedElementPropertyKey = new object();

		public RepeatElementRenderer( RepeatElement repeatElement ) : base( repeatElement )
		{
			// The list and set are created together, but their links to this renderer are wired
			// only in SetupRender.
			m_list = new DynamicList();
			m_set = new ElementSet( m_list );
		}
		
		public override Area CreateArea( Environment environment )
		{
			return new GroupArea();
		}

		public override AreaResults CreateAreaResults( Area area, Environment environment )
		{
			GroupAreaResults retVal = new GroupAreaResultsNonCopying();
			return retVal;
		}

		public override bool SetupRender( Environment environment )
		{
			// Assigned before base.SetupRender so the base sees this set as the main set.
			// CleanupRender clears it again.
			MainSetOfRenderers = m_set;

			bool retVal;

			if( retVal = base.SetupRender( environment ) )
			{
				m_set.Owner = this;
				m_list.RepeatElementRenderer = this;
				m_list.Set = m_set;
				m_set.SetupRender( environment );
			}

			return retVal;
		}

		public override void ResetRender( Environment environment )
		{
			base.ResetRender( environment );

			GroupArea area = this.GroupArea;

			area.HorizontalSpacing = this.HorizontalSpacing;
			area.VerticalSpacing = this.VerticalSpacing;
			// The initializer runs on every reset, restarting the loop state before the set is
			// reset and the total count is zeroed.
			this.For.EvaluateInitializer( this, environment );

			m_set.ResetRender( environment );

			m_total = 0;
		}

		public override bool PrepareRender( Environment environment )
		{
			// The enumerator evaluates For expressions with this environment, so it must be set
			// before any enumeration.
			m_list.Environment = environment;
			//  Must call PrepareRender before gathering items in case another Element is using us as a source

			bool retVal;

			if ( retVal = base.PrepareRender( environment ) )
			{
				SetBase set;
			
				GroupArea area = this.GroupArea;

				set = this.EffectiveSetOfRenderers;

				// The per-page count restarts on each prepare, so the per-page limit applies per
				// pass while m_total keeps growing.
				m_local = 0;

				set.PrepareRender( environment );

				retVal = true;

				area.HorizontalSizeLimitsInterpretation = this.HorizontalSizeLimitsInterpretation;
				area.VerticalSizeLimitsInterpretation = this.VerticalSizeLimitsInterpretation;
				area.KeepTogether = this.KeepTogether;
				area.MinMaxIsBox = this.MinMaxIsBox;
				area.ZeroMinMaxIsBox = this.ZeroMinMaxIsBox;
				area.RightToLeft = this.RightToLeft;
				area.BottomToTop = this.BottomToTop;

				area.Layoutables = m_set.RenderingRendererList;
			}

			return retVal;
		}

		public override bool Render( Environment environment )
		{
			bool retVal = base.Render( environment );

			SetBase set = this.EffectiveSetOfRenderers;

			retVal = set.Render( environment );

			return retVal;
		}

		public override bool Export( Exporter exporter, Environment environment )
		{
			bool retVal = base.Export( exporter, environment );

			SetBase set = this.EffectiveSetOfRenderers;

			retVal = set.Export( exporter, environment );

			return retVal;
		}

		public override bool EndRender( Environment environment, ref bool inconclusive )
		{
			base.EndRender( environment, ref inconclusive );

			bool retVal;

			SetBase set = this.EffectiveSetOfRenderers;

			// False from the set means it has nothing left. The For condition is then checked, so
			// a true result asks for another pass while repetitions remain.
			retVal = set.EndRender( environment, ref inconclusive );

			// Enough elements have been renderered
			if( retVal == false )
			{
				// Check if Condition is still true
				ForExpression thisFor = this.For;

				retVal = thisFor.EvaluateCondition( this, environment );
			}

			this.GroupArea.MaxPrimaryAxisItemsPosition = this.GroupAreaResults.MaxPrimaryAxisItemsPosition;

			return retVal;
		}

		public override void CleanupRender( Environment environment )
		{
			// Cleanup runs in reverse of setup: the set is cleaned, then unlinked, then
			// MainSetOfRenderers is dropped, and the base cleanup comes last.
			m_set.CleanupRender( environment );
			m_set.Owner = null;

			this.MainSetOfRenderers = null;

			base.CleanupRender( environment );
		}


		public override IList Items
		{
			get
			{
				return m_set.SourceList;
			}
		}


		protected override void OnCutOff( AreaResults sender, LayoutEventArgs eventArgs )
		{
			// OnCutOff must pass the cutoff information to each of the renderers.
			base.OnCutOff( sender, eventArgs );

			AreaResults results;

			// Warn non-renderered objects that they won't be renderered
			foreach( ILayoutableRenderer layoutable in m_set.RenderingRendererList )
			{
				// The same eventArgs object is reused for every child, with Layoutable switched to
				// that child before each trigger.
				results = layoutable.Results;

				eventArgs.Layoutable = layoutable;
				results.TriggerCutOff( eventArgs );
			}
		}

		public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
		{
			// For each of the three expressions, its own schedule applies unless it is Inherit, in
			// which case the element's matching schedule property decides. The value is stored as
			// an override only when that schedule equals currentTime.
			ExpressionSchedule expressionSchedule;

			RepeatElement repeatElement = this.RepeatElement;

			base.EvaluateExpressions( currentTime, environment );

			Int32Expression int32Expression = repeatElement.MaxRepetitionsPerPageExpression;

			int int32Value;

			if( int32Expression != null )
			{
				expressionSchedule = int32Expression.EvaluationSchedule;
				if( expressionSchedule == ExpressionSchedule.Inherit )
					expressionSchedule = repeatElement.MaxRepetitionsPerPageExpressionSchedule;

				if( expressionSchedule == currentTime )
				{
					int32Value = int32Expression.EvaluateInt32( this, environment );
					this.MaxRepetitionsPerPage = int32Value;
				}
			}

			int32Expression = repeatElement.MaxRepetitionsExpression;

			if( int32Expression != null )
			{
				expressionSchedule = int32Expression.EvaluationSchedule;
				if( expressionSchedule == ExpressionSchedule.Inherit )
					expressionSchedule = repeatElement.MaxRepetitionsExpressionSchedule;

				if( expressionSchedule == currentTime )
				{
					int32Value = int32Expression.EvaluateInt32( this, environment );
					this.MaxRepetitions = int32Value;
				}
			}
			ElementExpression elementExpression = repeatElement.ElementExpression;

			if( elementExpression != null )
			{
				expressionSchedule = elementExpression.EvaluationSchedule;
				if( expressionSchedule == ExpressionSchedule.Inherit )
					expressionSchedule = repeatElement.ElementExpressionSchedule;

				// An EveryPage element expression is skipped here. The enumerator evaluates it
				// through EvaluateRepeatedElementExpression once per repetition.
				if( expressionSchedule != ExpressionSchedule.EveryPage && expressionSchedule == currentTime )
				{
					Element element = elementExpression.EvaluateElement( this, environment );
					this.RepeatedElement = element;
				}
			}
		}

		/// <summary>
		/// Uses the same schedule resolution as the element part of EvaluateExpressions, but
		/// without the EveryPage exclusion, so the enumerator can refresh RepeatedElement for each
		/// repetition.
		/// </summary>
		protected void EvaluateRepeatedElementExpression( ExpressionSchedule currentTime, Environment environment )
		{
			ExpressionSchedule expressionSchedule;

			RepeatElement repeatElement = this.RepeatElement;

			ElementExpression elementExpression = repeatElement.ElementExpression;

			if( elementExpression != null )
			{
				expressionSchedule = elementExpression.EvaluationSchedule;
				if( expressionSchedule == ExpressionSchedule.Inherit )
					expressionSchedule = repeatElement.ElementExpressionSchedule;

				if( expressionSchedule == currentTime )
				{
					Element element = elementExpression.EvaluateElement( this, environment );
					this.RepeatedElement = element;
				}
			}
		}

		public ForExpression For
		{
			get
			{
				ForExpression retVal = this.RepeatElement.For;
				return retVal;
			}
		}


		public int RepetitionCount
		{
			get
			{
				return m_total;
			}
		}


		public void IncrementRepetitionCountForPage()
		{
			m_local++;
		}

		public bool MaxRepetitionsForPageReached
		{
			get
			{
				int maxRepetitionsPerPage = this.MaxRepetitionsPerPage;
				// A negative limit means no limit. Example: with a limit of 3, three increments
				// bring m_local to 3 and this returns true, stopping repetitions for the pass.
				return( ( maxRepetitionsPerPage >= 0 ) && ( m_local >= maxRepetitionsPerPage ) );
			}
		}


		public void IncrementRepetitionCount()
		{
			m_total++;
		}

		public bool MaxRepetitionsReached
		{
			get
			{
				int maxRepetitions = this.MaxRepetitions;
				// A limit of 0 is already reached when m_total is 0, so no repetition is produced.
				return( ( maxRepetitions >= 0 ) && ( m_total >= maxRepetitions ) );
			}
		}


		[BindToElementExpression( "MaxRepetitionsPerPageExpression", "MaxRepetitionsPerPageExpressionSchedule" )]
		public int MaxRepetitionsPerPage
		{
			get
			{
				int retVal;

				// A value stored by an expression in PropertyTable takes precedence over the
				// element's own setting.
				if( PropertyTable.Contains( MaxRepetitionsPerPagePropertyKey ) )
				{
					retVal = ( int )PropertyTable[MaxRepetitionsPerPagePropertyKey];
					return( retVal );
				}

				retVal = this.RepeatElement.MaxRepetitionsPerPage;

				return retVal;
			}

			set
			{
				PropertyTable[MaxRepetitionsPerPagePropertyKey] = value;
			}
		}

		[BindToElementExpression( "MaxRepetitionsExpression", "MaxRepetitionsExpressionSchedule" )]
		public int MaxRepetitions
		{
			get
			{
				int retVal;

				if( PropertyTable.Contains( MaxRepetitionsPropertyKey ) )
				{
					retVal = ( int )PropertyTable[MaxRepetitionsPropertyKey];
					return( retVal );
				}

				retVal = this.RepeatElement.MaxRepetitions;

				return retVal;
			}

			set
			{
				PropertyTable[MaxRepetitionsPropertyKey] = value;
			}
		}

		// RepetitionExpression
		[BindToElementExpression( "ElementExpression", "ElementExpressionSchedule" )]
		public Element RepeatedElement
		{
			get
			{
				if( PropertyTable.Contains( RepeatedElementPropertyKey ) )
				{
					Element retVal = ( Element )PropertyTable[RepeatedElementPropertyKey];
					return( retVal );
				}

				// Without an override, the element configured on the RepeatElement is repeated.
				return this.RepeatElement.Element;
			}

			set
			{
				PropertyTable[RepeatedElementPropertyKey] = value;
			}
		}

		public RepeatElement RepeatElement
		{
			get
			{
				return ( RepeatElement )this.ElementInternal;
			}
		}

		public GroupArea GroupArea
		{
			get
			{
				return( GroupArea )this.AreaInternal;
			}
		}

		public GroupAreaResults GroupAreaResults
		{
			get
			{
				return( GroupAreaResults )this.ResultsInternal;
			}
		}


		/// <summary>
		/// A renderer collection whose items are added lazily. IDynamicList hands out an
		/// Enumerable, and its enumerators grow the list by asking the ElementSet to add the next
		/// repetition. With the parameterless constructor, the three public fields start null until
		/// SetupRender and PrepareRender fill them.
		/// </summary>
		protected class DynamicList : RendererCollection, IDynamicList
		{
			public RepeatElementRenderer RepeatElementRenderer;
			public ElementSet Set;
			public Environment Environment;

			protected DynamicList.Enumerable ListEnumerable;


			public DynamicList()
			{
				this.Initialize( null, null, null );
			}

			public DynamicList( RepeatElementRenderer repeatElementRenderer, ElementSet set )
			{
				this.Initialize( repeatElementRenderer, set, null );
			}

			public DynamicList( RepeatElementRenderer repeatElementRenderer, ElementSet set, Environment environment )
			{
				this.Initialize( repeatElementRenderer, set, environment );
			}


			private void Initialize( RepeatElementRenderer repeatElementRenderer, ElementSet elementSet, Environment environment )
			{
				this.RepeatElementRenderer = repeatElementRenderer;
				this.Set = elementSet;
				this.Environment = environment;

				// One Enumerable is kept per list, and each GetEnumerator call returns a new
				// Enumerator positioned before the first item.
				this.ListEnumerable = new DynamicList.Enumerable( this );
			}

			IEnumerable IDynamicList.GetEnumerable()
			{
				return this.ListEnumerable;
			}


			protected class Enumerable : IEnumerable
			{
				public DynamicList List;

				public Enumerable( DynamicList list )
				{
					this.List = list;
				}

				public IEnumerator GetEnumerator()
				{
					return new DynamicList.Enumerator( this.List );
				}
			}


			protected class Enumerator : IEnumerator
			{
				public DynamicList List;
				protected int Index;


				public Enumerator( DynamicList list )
				{
					this.List = list;

					this.Reset();
				}


				public void Reset()
				{
					// An index of -1 places the enumerator before the first item, as IEnumerator
					// requires.
					this.Index = -1;
				}

				public object Current
				{
					get
					{
						// Reads the live list, so Current sees items just added by MoveNext.
						return this.List[this.Index];
					}
				}

				/// <summary>
				/// Items already in the list are yielded first, and a repetition is created only
				/// past the end. Each loop round checks the For condition, increments both
				/// counters, refreshes the EveryPage element, asks the set to add it, then runs the
				/// iterator. The loop ends on the first successful add or when the condition is
				/// false. The limits are checked once before the loop, and a failed add still
				/// counts toward both counters.
				/// </summary>
				public bool MoveNext()
				{
					bool keepGoing;

					int count;
					count = this.List.Count;

					// Example: with 2 items and Index at 1, the list is exhausted and the else
					// branch tries to create a third item.
					if( this.Index < ( count - 1 ) )
					{
						this.Index++;
						keepGoing = true;
					}
					else
					{
						RepeatElementRenderer repeatElementRenderer = this.List.RepeatElementRenderer;
						ForExpression thisFor = repeatElementRenderer.For;
						Environment environment = this.List.Environment;

						Element element;

						// Since we render first, then evaluate the condition,
						// we have to check it first, to avoid rendering the first element if we just evaluated our condition
						// and it's false.
						if( repeatElementRenderer.MaxRepetitionsForPageReached || repeatElementRenderer.MaxRepetitionsReached )
						{
							keepGoing = false;
						}
						else
						{
							while( ( keepGoing = thisFor.EvaluateCondition( repeatElementRenderer, environment ) ) == true )
							{
								repeatElementRenderer.IncrementRepetitionCountForPage();

								repeatElementRenderer.IncrementRepetitionCount();

								repeatElementRenderer.EvaluateRepeatedElementExpression( ExpressionSchedule.EveryPage, environment );

								element = repeatElementRenderer.RepeatedElement;

								if( ( keepGoing = this.List.Set.AddUpToRenderStage( element, environment ) ) == true )
								{
									this.Index++;
								}

								// The iterator runs after every attempt, successful or not, so the
								// next condition check sees the advanced loop state.
								thisFor.EvaluateIterator( repeatElementRenderer, environment );

								if( keepGoing )
									break;
							}
						}
					}
					return keepGoing;
				}
			}
		}
	}


	/// <summary>
	/// Renders a Report page by page. It holds an enumerator over Report.Pages and at most one live
	/// PageRenderer. PrepareRender creates the renderer for the current page, and EndRender
	/// discards it once the page reports it is done.
	/// </summary>
	internal class ReportRenderer : IRenderer
	{
		protected Report ReportInternal;
		public int TotalNumberOfPages;

		protected IEnumerator m_pages;
		protected PageRenderer m_renderer;


		public ReportRenderer( Report report )
		{
			this.ReportInternal = report;
			// Starts at -1, and nothing in this class changes it.
			this.TotalNumberOfPages = -1;
		}

		public virtual bool SetupRender( Environment environment )
		{
			environment.ReportRenderer = this;

			m_pages = this.ReportInternal.Pages.GetEnumerator();
			m_pages.Reset();
			// Returns false for a report with no pages, because MoveNext on an empty enumeration
			// fails.
			return m_pages.MoveNext();
		}

		public virtual void ResetRender( Environment environment )
		{
			// Needs m_pages from SetupRender. Any live page renderer is cleaned up before the
			// enumerator is rewound to the first page.
			if ( m_renderer != null )
			{
				Engine.CleanupRender( environment, m_renderer );
			}

			m_renderer = null;
			m_pages.Reset();
			m_pages.MoveNext();
		}

		public virtual bool PrepareRender( Environment environment )
		{
			bool retVal;

			// A page whose setup fails is skipped: its renderer, if one was made, is cleaned up
			// and the loop moves on. The method returns false when no page is left. Example: if
			// page one fails setup and page two succeeds, m_renderer becomes page two's renderer,
			// reset and prepared.
			if( m_renderer == null )
			{
				do
				{
					Page page = m_pages.Current as Page;

					if( retVal = Engine.SetupRender( environment, page, out m_renderer ) )
					{
						environment.PageRenderer = m_renderer;
						
						Engine.ResetRender( environment, m_renderer );
						retVal = Engine.PrepareRender( environment, m_renderer );
						break;
					}

					if( m_renderer != null )
					{
						Engine.CleanupRender( environment, m_renderer );
						m_renderer = null;
					}

					environment.PageRenderer = null;
				}
				while( retVal = m_pages.MoveNext() );
			}
			else
			{
				// A page that is still running is only prepared again for its next pass.
				retVal = Engine.PrepareRender( environment, m_renderer );
			}

			return retVal;
		}

		public virtual bool Render( Environment environment )
		{
			return Engine.Render( environment, m_renderer );
		}

		public virtual bool Export( Exporter exporter, Environment environment )
		{
			return Engine.Export( exporter, environment, m_renderer );
		}

		public virtual bool EndRender( Environment environment, ref bool inconclusive )
		{
			bool retVal;

			if( m_renderer != null )
			{
				// False from the page renderer means the page is finished. Its renderer is cleaned
				// up, the next page becomes current, and the result tells whether such a page
				// exists. True keeps the same renderer for another pass.
				if( ( retVal = Engine.EndRender( environment, ( IRenderer )m_renderer, ref inconclusive ) ) == false )
				{
					Engine.CleanupRender( environment, m_renderer );

					m_renderer = null;

					retVal = m_pages.MoveNext();
				}
			}
			else
			{
				retVal = m_pages.MoveNext();
			}

			return retVal;
		}

		public virtual void CleanupRender( Environment environment )
		{
			// The reset cleans up the page renderer and rewinds before m_pages is dropped, after
			// which CurrentPage returns null.
			ResetRender( environment );

			m_pages = null;
		}

		public Report Report
		{
			get
			{
				return this.ReportInternal;
			}
		}

		public PageRenderer CurrentPageRenderer
		{
			get
			{
				return m_renderer;
			}
		}

		public Page CurrentPage
		{
			get
			{
				if( m_pages != null )
					return ( Page )m_pages.Current;
				else
					return null;
			}
		}

		public bool CalculateTotalNumberOfPages
		{
			get
			{
				return this.Report.CalculateTotalNumberOfPages;
			}
		}
	}


	/// <summary>
	/// Renders a SolidFill. Its color is an override that ColorExpression has stored in
	/// PropertyTable, or otherwise the fill's own Color.
	/// </summary>
	internal class SolidFillRenderer : FillRenderer
	{
		private static readonly object ColorPropertyKey = new object();

		public SolidFillRenderer( SolidFill solidFill ) : base( solidFill )
		{
		}

		public override void EvaluateExpressions( ExpressionSchedule currentTime, Environment environment )
		{
			ExpressionSchedule expressionSchedule;

			SolidFill solidFill = this.SolidFill;

			base.EvaluateExpressions( currentTime, environment );

			ColorExpression colorExpression = solidFill.ColorExpression;

			if( colorExpression != null )
			{
				// An Inherit schedule defers to the fill's ColorExpressionSchedule, and the color
				// is stored only when the resolved schedule equals currentTime.
				expressionSchedule = colorExpression.EvaluationSchedule;
				if( expressionSchedule == ExpressionSchedule.Inherit )
					expressionSchedule = solidFill.ColorExpressionSchedule;

				if( expressionSchedule == currentTime )
				{
					Color value = colorExpression.EvaluateColor( this, environment );
					this.Color = value;
				}
			}
		}

		[BindToElementExpression( "ColorExpression", "ColorExpressionSchedule" )]
		public Color Color
		{
			get
			{
				if( PropertyTable.Contains( ColorPropertyKey ) )
				{
					Color retVal = ( Color )PropertyTable[ColorPropertyKey];
					return( retVal );
				}

				return this.SolidFill.Color;
			}
			set
			{
				PropertyTable[ColorPropertyKey] = value;
			}
		}

		public SolidFill SolidFill
		{
			get
			{
				return( SolidFill )this.ElementInternal;
			}
		}
	}


	internal class SpacerRenderer : ElementRenderer
	{
		public SpacerRenderer( Spacer spacer ) : base( spacer )
		{
		}

		public override void GetMinMax( MinMax sizeLimits, MinMax constraints, LayoutableCollection parentList, object context )
		{
			Spacer spacer = this.Spacer;
			// The layout context is taken to be the Environment; any other non-null type throws
			// InvalidCastException.
			Environment environment = ( Environment )context;

			base.GetMinMax( sizeLimits, constraints, parentList, context );

			// Without DemandMaximumSize, the spacer's own SizeLimits are added to the limits.
			if( spacer.DemandMaximumSize == false )
			{
				sizeLimits.Add( spacer.SizeLimits );
			}
			else
			{
				bool isCurrentPageInfinite = environment.IsCurrentPageInfinite();

				// On a finite page the minimum grows by the constraint's maximum and the maximum
				// becomes infinite, so the spacer claims all available room. Example: constraints
				// with a maximum of 200 by 300 add 200 to the minimum width and 300 to the minimum
				// height. On an infinite page nothing is added beyond the base limits.
				if( !isCurrentPageInfinite )
				{
					sizeLimits.MinSize.Width += constraints.MaxSize.Width;
					sizeLimits.MinSize.Height += constraints.MaxSize.Height;
					sizeLimits.MaxSize.Width += double.PositiveInfinity;
					sizeLimits.MaxSize.Height += double.PositiveInfinity;
				}
			}
		}

		public override bool Render( Environment environment )
		{
			return base.Render( environment );
		}

		public Spacer Spacer
		{
			get
			{
				return ( Spacer )this.ElementInternal;
			}
		}
	}


	/// <summary>
	/// Keeps two lists in step: the collection's own list of actual renderers and
	/// EffectiveSpanningListInternal, which holds the renderers used in their place. An effective
	/// renderer may be a SpanGroupRenderer whose MainElementRenderer is the actual renderer. The
	/// remove and clear hooks of CollectionBase trim the effective list to match.
	/// </summary>
	internal class SpanningLayoutableRendererCollection : CollectionBase
	{
		protected ArrayList EffectiveSpanningListInternal;

		public SpanningLayoutableRendererCollection()
		{
			this.EffectiveSpanningListInternal = new ArrayList();
		}


		public bool IsEmpty
		{
			get
			{
				return ( base.Count <= 0 );
			}
		}


		// Add()
		public int Add( ILayoutableRenderer effectiveRenderer, ILayoutableRenderer actualRenderer )
		{
			int retVal;

			// A null actual renderer adds nothing and returns -1. Duplicates are accepted in both
			// lists.
			if( actualRenderer != null )
			{
				retVal = this.List.Add( actualRenderer );
				this.EffectiveSpanningListInternal.Add( effectiveRenderer );
			}
			else
			{
				retVal = -1;
			}

			return retVal;
		}


		// AddUnique
		public int AddUnique( ILayoutableRenderer effectiveRenderer, ILayoutableRenderer actualRenderer )
		{
			int retVal;

			// An actual renderer that is already present is refused. An effective renderer that is
			// already present is not added again, so one effective entry can stand for several
			// actual ones.
			if( ( actualRenderer != null ) && !this.List.Contains( actualRenderer ) )
			{
				retVal = this.List.Add( actualRenderer );

				if( !this.EffectiveSpanningListInternal.Contains( effectiveRenderer ) )
				{
					this.EffectiveSpanningListInternal.Add( effectiveRenderer );
				}
			}
			else
			{
				retVal = -1;
			}

			return retVal;
		}


		// Remove()
		public void Remove( ILayoutableRenderer item )
		{
			if( item != null )
			{
				this.List.Remove( item );
			}
		}


		// OnRemoveComplete
		protected override void OnRemoveComplete( int index, object value )
		{
			base.OnRemoveComplete( index, value );

			// Searches from the end for an entry that is the removed item itself or a
			// SpanGroupRenderer whose MainElementRenderer is that item. With no match, the
			// effective list is left unchanged.
			index = this.IndexOfActualInEffective( value );
			if( index >= 0 )
				this.EffectiveSpanningListInternal.RemoveAt( index );
		}

		//OnClearComplete
		protected override void OnClearComplete()
		{
			base.OnClearComplete();

			this.EffectiveSpanningListInternal.Clear();
		}


		// Insert()
		public void Insert( int index, ILayoutableRenderer item )
		{
			if( item != null )
			{
				// Inserts into the actual list only, and the effective list is not touched.
				this.List.Insert( index, item );
			}
		}

		// Insert()
		public int Insert( ILayoutableRenderer item, IComparer comparer )
		{
			// Example: with items that compare as 1, 3 and 5, a new item 4 stops the scan at 3
			// (index 1) and is inserted at index 2. Equal items also stop the scan, so a new item
			// goes after its equals. A null item inserts nothing and returns the last index.
			int i = this.List.Count - 1;

			if( item != null )
			{
				// The scan runs backwards while the item compares lower, then inserts after the
				// element it stopped on. An empty list inserts at 0.
				for( ; ( i >= 0 ) && ( comparer.Compare( item, this.List[i] ) < 0 ); i-- );
				i++;
				if( i < 0 )
					i = 0;

				this.List.Insert( i, item );
			}
			return i;
		}


		// Sort()
		public virtual void Sort( IComparer comparer )
		{
			// Sorting InnerList bypasses the CollectionBase hooks and reorders only the actual
			// list.
			this.InnerList.Sort( comparer );
		}

		public virtual void Sort( int index, int count, IComparer comparer )
		{
			this.InnerList.Sort( index, count, comparer );
		}


		public ILayoutableRenderer this[ int index ]
		{
			get
			{
				return ( ILayoutableRenderer )this.List[index];
			}
			set
			{
				this.List[index] = value;
			}
		}


		public int IndexOf( ILayoutableRenderer item )
		{
			return this.List.IndexOf( item );
		}

		public int IndexOf( ILayoutable item )
		{
			return this.List.IndexOf( item );
		}

		protected int IndexOfActualInEffective( object actualLayoutableRenderer )
		{
			int i = this.EffectiveSpanningListInternal.Count - 1;

			for( ; i >= 0; i-- )
			{
				object effectiveRenderer = this.EffectiveSpanningListInternal[ i ];
				if( effectiveRenderer == actualLayoutableRenderer )
					break;

				SpanGroupRenderer spanGroupRenderer = effectiveRenderer as SpanGroupRenderer;
				if( spanGroupRenderer != null )
				{
					if( spanGroupRenderer.MainElementRenderer == actualLayoutableRenderer )
						break;
				}
			}

			// Returns -1 when no effective entry matches.
			return i;
		}


		public bool Contains( ILayoutableRenderer value )
		{
			return this.List.Contains( value );
		}

		public bool Contains( IRenderer value )
		{
			return this.List.Contains( value );
		}

		public bool ContainsEffective( object value )
		{
			return this.EffectiveSpanningListInternal.Contains( value );
		}


		public SpanGroupRenderer FindEffectiveFromActual( object actual )
		{
			// Only SpanGroupRenderer entries can match, and they are compared on
			// MainElementRenderer.
			int i = this.EffectiveSpanningListInternal.Count - 1;
			SpanGroupRenderer retVal = null;

			for( ; i >= 0; i-- )
			{
				retVal = this.EffectiveSpanningListInternal[ i ] as SpanGroupRenderer;

				if( retVal != null )
				{
					// i is the index of an layoutable, that is to be used
					// in place of the one gotten from the table.
					if( retVal.MainElementRenderer == actual )
					{
						break;
					}
				}
			}

			// When the scan runs out, retVal may still hold the cast of entry 0, so the index
			// check is what guarantees null for no match.
			if( i < 0 )
				return null;

			return retVal;
		}


		public IEnumerable EffectiveSpanningListEnumerable
		{
			get
			{
				return this.EffectiveSpanningListInternal;
			}
		}
	}


	/// <summary>
	/// A holder for three related renderers in border spanning: the border root as first compiled,
	/// the BorderRootRenderer, and a wrapper of the main renderers. It has no behavior of its own.
	/// </summary>
	internal class SpanningBorderRendererGroup
	{
		public ILayoutableRenderer OriginalBorderRootRenderer;
		public BorderRootRenderer BorderRootRenderer;
		public RendererWrapper MainRenderers;

		public SpanningBorderRendererGroup()
		{
		}
	}
}
