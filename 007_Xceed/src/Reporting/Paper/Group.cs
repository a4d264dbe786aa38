/*
 * Holds a group's elements and an optional expression that can supply them, with the schedule for
 * evaluating it, on top of the layouter and spacing inherited from ElementContainer. Every
 * constructor runs Initialize, so the collection starts non-null and the schedule starts at
 * OnSetup.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// An element container that lays out a list of elements with its layouter. The list may come
	/// from ElementsExpression, evaluated by the renderer.
	/// </summary>
	[DefaultRenderer( typeof( GroupRenderer ) )]
	internal class Group : ElementContainer
	{
		protected ElementCollection           ElementsInternal;
		protected ElementCollectionExpression ElementsExpressionInternal;
		protected ExpressionSchedule          ElementsExpressionScheduleInternal;

		public Group( Layouter layouter ) : base( layouter )
		{
			this.Initialize( new ElementCollection() );
		}

		/// <summary>
		/// Passes no layouter to the base constructor, so a subclass such as HorizontalGroup
		/// assigns LayouterInternal itself.
		/// </summary>
		public Group( ElementCollection elements )
		{
			this.Initialize( elements );
		}

		public Group( Layouter layouter, params Element[] elements ) : base( layouter )
		{
			this.Initialize( new ElementCollection( elements ) );
		}

		public Group( Layouter layouter, SpacingList spacing, params Element[] elements ) : base( layouter )
		{
			this.Initialize( new ElementCollection( elements ) );
			this.Spacing = spacing;
		}

		private void Initialize( ElementCollection elements )
		{
			// A null collection becomes an empty one, so Elements is non-null right after
			// construction.
			this.ElementsInternal = ( elements != null ) ? elements : new ElementCollection();
			this.ElementsExpressionScheduleInternal = ExpressionSchedule.OnSetup;
		}

		public ElementCollection Elements
		{
			get
			{
				return this.ElementsInternal;
			}
			set
			{
				this.ElementsInternal = value;
			}
		}

		/// <summary>
		/// The renderer evaluates this to get the list of elements; it is null unless set.
		/// </summary>
		public ElementCollectionExpression ElementsExpression
		{
			get
			{
				return this.ElementsExpressionInternal;
			}
			set
			{
				this.ElementsExpressionInternal = value;
			}
		}

		public ExpressionSchedule ElementsExpressionSchedule
		{
			get
			{
				return this.ElementsExpressionScheduleInternal;
			}
			set
			{
				this.ElementsExpressionScheduleInternal = value;
			}
		}
	}
}
