/*
 * Describes an element container that repeats one child element, with the element, the total
 * repetition cap and the per-page cap each settable directly or through an expression. Each
 * expression has an ExpressionSchedule, and every schedule starts as EveryPage. A ForExpression,
 * held in For, governs the repetition. Every constructor delegates to Initialize, which defaults
 * to a VerticalLayouter, no caps (-1) and null expressions. The attribute names
 * RepeatElementRenderer as the default renderer. The class only stores this configuration; the
 * properties are plain field wrappers, and the Element setter is the one place a value is checked.
 */
using System;
using System.ComponentModel;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	[DefaultRenderer( typeof( RepeatElementRenderer ) )]
	internal class RepeatElement : ElementContainer, IElementContainer
	{
		/// <summary>
		/// Per-page cap. Initialize always sets it to -1 whatever the constructor, so only the
		/// property can change it.
		/// </summary>
		protected int						MaxRepetitionsPerPageInternal;
		protected Int32Expression			MaxRepetitionsPerPageExpressionInternal;
		protected ExpressionSchedule		MaxRepetitionsPerPageExpressionScheduleInternal;

		/// <summary>
		/// Total cap. It stays -1 unless a constructor taking maxRepetitions supplies a value.
		/// </summary>
		private int							MaxRepetitionsInternal;
		protected Int32Expression			MaxRepetitionsExpressionInternal;
		protected ExpressionSchedule		MaxRepetitionsExpressionScheduleInternal;

		protected Element					ElementInternal;
		protected ElementExpression			ElementExpressionInternal;
		protected ExpressionSchedule		ElementExpressionScheduleInternal;

		/// <summary>
		/// Repetition driver. The constructors that take no ForExpression start it as a
		/// CounterForExpression of 1.
		/// </summary>
		protected ForExpression				ForInternal;

		public RepeatElement()
		{
			Initialize( new CounterForExpression( 1 ), null, Layouters.VerticalLayouter, -1 );
		}
		
		public RepeatElement( Element element )
		{	
			Initialize( new CounterForExpression( 1 ), element, Layouters.VerticalLayouter, -1 );
		}
		
		public RepeatElement( ForExpression expression )
		{
			Initialize( expression, null, Layouters.VerticalLayouter, -1 );
		}

		public RepeatElement( ForExpression expression, Element element )
		{			
			Initialize( expression, element, Layouters.VerticalLayouter, -1 );
		}

		public RepeatElement( int maxRepetitions, ForExpression expression, Element element )
		{
			Initialize( expression, element, Layouters.VerticalLayouter, maxRepetitions );
			// Only the constructors that take a repetition cap also set KeepTogether to true.
			KeepTogether = true;
		}

		/// <summary>
		/// The borders reach the ElementContainer base constructor before Initialize runs.
		/// </summary>
		public RepeatElement( int maxRepetitions, ForExpression expression, Element element, params Border[] borders ) : base( borders )
		{
			Initialize( expression, element, Layouters.VerticalLayouter, maxRepetitions );
			KeepTogether = true;
		}
		
		public RepeatElement( Element element, Layouter layouter )
		{
			Initialize( new CounterForExpression( 1 ), element, layouter, -1 );
		}

		public RepeatElement( Element element, ForExpression expression, Layouter layouter )
		{
			Initialize( expression, element, layouter, -1 );
		}


		/// <summary>
		/// The element is assigned through the Element property rather than the field, so the
		/// self-repeat check also guards the constructors.
		/// </summary>
		private void Initialize( ForExpression expression, Element element, Layouter layouter, int maxRepetitions )
		{
			ForInternal = expression;
			Element = element;
			LayouterInternal = layouter;
			MaxRepetitionsPerPageInternal = -1;			
			MaxRepetitionsInternal = maxRepetitions;
			ElementExpressionInternal = null;			
			ElementExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			MaxRepetitionsExpressionInternal = null;			
			MaxRepetitionsExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			MaxRepetitionsPerPageExpressionInternal = null;	
			MaxRepetitionsPerPageExpressionScheduleInternal = ExpressionSchedule.EveryPage;
		}

		[ DefaultValue( -1 ) ]
		public int MaxRepetitionsPerPage
		{
			get
			{
				return MaxRepetitionsPerPageInternal ;
			}
			set
			{
				MaxRepetitionsPerPageInternal = value ;
			}
		}

		[ DefaultValue( null ) ]
		public Int32Expression MaxRepetitionsPerPageExpression
		{
			get
			{
				return MaxRepetitionsPerPageExpressionInternal ;
			}
			set
			{
				MaxRepetitionsPerPageExpressionInternal = value ;
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DefaultValue( ExpressionSchedule.EveryPage ) ]
		public ExpressionSchedule MaxRepetitionsPerPageExpressionSchedule
		{
			get
			{
				return MaxRepetitionsPerPageExpressionScheduleInternal ;
			}
			set
			{
				MaxRepetitionsPerPageExpressionScheduleInternal = value ;
			}
		}

		[ DefaultValue( -1 ) ]
		public int MaxRepetitions
		{
			get
			{
				return MaxRepetitionsInternal ;
			}
			set
			{
				MaxRepetitionsInternal = value ;
			}
		}

		[ DefaultValue( null ) ]
		public Int32Expression MaxRepetitionsExpression
		{
			get
			{
				return MaxRepetitionsExpressionInternal ;
			}
			set
			{
				MaxRepetitionsExpressionInternal = value ;
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DefaultValue( ExpressionSchedule.EveryPage ) ]
		public ExpressionSchedule MaxRepetitionsExpressionSchedule
		{
			get
			{
				return MaxRepetitionsExpressionScheduleInternal ;
			}
			set
			{
				MaxRepetitionsExpressionScheduleInternal = value ;
			}
		}
		
		[ DefaultValue( null ) ]
		public Element Element
		{
			get
			{
				return ElementInternal ;
			}
			set
			{
				// Only a direct self-reference is refused. Null is accepted and clears the
				// element.
				if( value != this )
				{
					ElementInternal = value ;
				}
				else
				{
					throw new ArgumentException( "The element cannot repeat itself." );
				}
			}
		}

		[ DefaultValue( null ) ]
		public ElementExpression ElementExpression
		{
			get
			{
				return ElementExpressionInternal ;
			}
			set
			{
				ElementExpressionInternal = value ;
			}
		}

		[ EditorBrowsable( EditorBrowsableState.Never ) ]
		[ DefaultValue( ExpressionSchedule.EveryPage ) ]
		public ExpressionSchedule ElementExpressionSchedule
		{
			get
			{
				return ElementExpressionScheduleInternal ;
			}
			set
			{
				ElementExpressionScheduleInternal = value ;
			}
		}

		/// <summary>
		/// Unlike Element, any value is stored here, including null.
		/// </summary>
		public ForExpression For
		{
			get
			{
				return ForInternal ;
			}
			set
			{
				ForInternal = value ;
			}
		}

		/// <summary>
		/// The container interface sees the same element, typed as object and read-only.
		/// </summary>
		object IElementContainer.Element
		{
			get
			{
				return ElementInternal ;
			}
		}
	}
}
