/*
 * Holds the settings a container element gives the group area its children are laid out in: its
 * own size limits and how they combine with the children's, spacing, keeping together, item counts
 * and placement order. Most settings come in threes: a value, an expression that may replace it,
 * and a schedule for that expression. Every schedule starts at EveryPage. All three constructors
 * run Initialize after the base constructor, so they share one set of defaults. The members here
 * only store and return values; the combining is done by the layouters, as AreaLayouter shows for
 * a group area's size limits.
 */
namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Base of the elements that hold other elements. It keeps the design-time settings of the
	/// group area its renderer lays the children out in; each setting that an expression may set
	/// has the expression and its schedule beside it, as in Element.
	/// </summary>
	internal abstract class ElementContainer : Element
	{
		/// <summary>
		/// Starts as Limits.InvalidMinMax, so no component is set; in AreaLayouter.Combine an unset
		/// own length leaves the children's length as it is.
		/// </summary>
		protected SizeLimits               SizeLimitsInternal;
		/// <summary>
		/// Initialize leaves every expression field unset, while it starts each matching schedule
		/// field at EveryPage.
		/// </summary>
		protected SizeLimitsExpression     SizeLimitsExpressionInternal;
		protected ExpressionSchedule       SizeLimitsExpressionScheduleInternal;
		/// <summary>
		/// These start from Limits.DefaultHorizontalSpacing and Limits.DefaultVerticalSpacing, cast
		/// to SpacingList; the Spacing setter writes both fields at once.
		/// </summary>
		protected SpacingList              HorizontalSpacingInternal;
		protected SpacingListExpression    HorizontalSpacingExpressionInternal;
		protected ExpressionSchedule       HorizontalSpacingExpressionScheduleInternal;
		protected SpacingList              VerticalSpacingInternal;
		protected SpacingListExpression    VerticalSpacingExpressionInternal;
		protected ExpressionSchedule       VerticalSpacingExpressionScheduleInternal;
		/// <summary>
		/// False by default; in AreaLayouter a group area's KeepTogether is copied to its
		/// GroupAreaResults while its size limits are measured.
		/// </summary>
		protected bool                     KeepTogetherInternal;
		protected BooleanExpression        KeepTogetherExpressionInternal;
		protected ExpressionSchedule       KeepTogetherExpressionScheduleInternal;
		/// <summary>
		/// Not set by Initialize; the list and its expression stay unset until assigned.
		/// </summary>
		protected ElementContainerList     ElementContainerListInternal;
		protected ElementContainerListExpression ElementContainerListExpressionInternal;
		protected ExpressionSchedule       ElementContainerListExpressionScheduleInternal;
		/// <summary>
		/// Both item counts start at Limits.UnlimitedItems.
		/// </summary>
		protected int                      MaxElementsOnPrimaryAxisInternal;
		protected Int32Expression          MaxElementsOnPrimaryAxisExpressionInternal;
		protected ExpressionSchedule       MaxElementsOnPrimaryAxisExpressionScheduleInternal;
		protected int                      MaxElementsOnSecondaryAxisInternal;
		protected Int32Expression          MaxElementsOnSecondaryAxisExpressionInternal;
		protected ExpressionSchedule       MaxElementsOnSecondaryAxisExpressionScheduleInternal;
		/// <summary>
		/// Unlike the other expressions, SpacingExpression has no value field of its own; the value
		/// it pairs with is written through the Spacing setter into both axis fields.
		/// </summary>
		protected SpacingListExpression    SpacingExpressionInternal;
		protected ExpressionSchedule       SpacingExpressionScheduleInternal;
		/// <summary>
		/// Initialize does not set these, so both start at the enum's default value.
		/// </summary>
		protected SizeLimitsInterpretation HorizontalSizeLimitsInterpretationInternal;
		protected SizeLimitsInterpretation VerticalSizeLimitsInterpretationInternal;
		/// <summary>
		/// Both flags start false. With MinMaxIsBox, AreaLayouter treats both axes of a group area
		/// as Box; with ZeroMinMaxIsBox it does so only while the children's minimum and default
		/// sizes are both empty.
		/// </summary>
		protected bool                     MinMaxIsBoxInternal;
		protected bool                     ZeroMinMaxIsBoxInternal;
		/// <summary>
		/// These four flags start false, since Initialize leaves them unset.
		/// </summary>
		protected bool                     RightToLeftInternal;
		protected bool                     BottomToTopInternal;
		protected bool                     UseRemovedChildrenSizeLimitsInternal;
		protected bool                     RenderEvenWhenEmptyInternal;

		protected ElementContainer()
		{
			this.Initialize();
		}

		protected ElementContainer( Layouter layouter ) : base( layouter )
		{
			this.Initialize();
		}

		protected ElementContainer( params Border[] borders ) : base( borders )
		{
			this.Initialize();
		}

		/// <summary>
		/// Sets only the defaults that differ from the fields' zero values; the flags,
		/// interpretations and expressions keep theirs.
		/// </summary>
		private void Initialize()
		{
			this.SizeLimitsInternal = Limits.InvalidMinMax;
			this.HorizontalSpacingInternal = (SpacingList)Limits.DefaultHorizontalSpacing;
			this.VerticalSpacingInternal = (SpacingList)Limits.DefaultVerticalSpacing;
			this.MaxElementsOnPrimaryAxisInternal = Limits.UnlimitedItems;
			this.MaxElementsOnSecondaryAxisInternal = Limits.UnlimitedItems;
			this.SizeLimitsExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.HorizontalSpacingExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.VerticalSpacingExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.KeepTogetherExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.ElementContainerListExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.MaxElementsOnPrimaryAxisExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.MaxElementsOnSecondaryAxisExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.SpacingExpressionScheduleInternal = ExpressionSchedule.EveryPage;
		}

		/// <summary>
		/// The container's own size limits, read as its SizeLimitsInterpretation says.
		/// </summary>
		public SizeLimits SizeLimits
		{
			get
			{
				return this.SizeLimitsInternal;
			}
			// Stores the given object itself, so later changes made through the caller's reference
			// show up here.
			set
			{
				this.SizeLimitsInternal = value;
			}
		}

		public SizeLimitsExpression SizeLimitsExpression
		{
			get
			{
				return this.SizeLimitsExpressionInternal;
			}
			set
			{
				this.SizeLimitsExpressionInternal = value;
			}
		}

		public ExpressionSchedule SizeLimitsExpressionSchedule
		{
			get
			{
				return this.SizeLimitsExpressionScheduleInternal;
			}
			set
			{
				this.SizeLimitsExpressionScheduleInternal = value;
			}
		}

		public SpacingList HorizontalSpacing
		{
			get
			{
				return this.HorizontalSpacingInternal;
			}
			set
			{
				this.HorizontalSpacingInternal = value;
			}
		}

		public SpacingListExpression HorizontalSpacingExpression
		{
			get
			{
				return this.HorizontalSpacingExpressionInternal;
			}
			set
			{
				this.HorizontalSpacingExpressionInternal = value;
			}
		}

		public ExpressionSchedule HorizontalSpacingExpressionSchedule
		{
			get
			{
				return this.HorizontalSpacingExpressionScheduleInternal;
			}
			set
			{
				this.HorizontalSpacingExpressionScheduleInternal = value;
			}
		}

		public SpacingList VerticalSpacing
		{
			get
			{
				return this.VerticalSpacingInternal;
			}
			set
			{
				this.VerticalSpacingInternal = value;
			}
		}

		public SpacingListExpression VerticalSpacingExpression
		{
			get
			{
				return this.VerticalSpacingExpressionInternal;
			}
			set
			{
				this.VerticalSpacingExpressionInternal = value;
			}
		}

		public ExpressionSchedule VerticalSpacingExpressionSchedule
		{
			get
			{
				return this.VerticalSpacingExpressionScheduleInternal;
			}
			set
			{
				this.VerticalSpacingExpressionScheduleInternal = value;
			}
		}

		/// <summary>
		/// The container moves on to the next page whole rather than being split.
		/// </summary>
		public bool KeepTogether
		{
			get
			{
				return this.KeepTogetherInternal;
			}
			set
			{
				this.KeepTogetherInternal = value;
			}
		}

		public BooleanExpression KeepTogetherExpression
		{
			get
			{
				return this.KeepTogetherExpressionInternal;
			}
			set
			{
				this.KeepTogetherExpressionInternal = value;
			}
		}

		public ExpressionSchedule KeepTogetherExpressionSchedule
		{
			get
			{
				return this.KeepTogetherExpressionScheduleInternal;
			}
			set
			{
				this.KeepTogetherExpressionScheduleInternal = value;
			}
		}

		/// <summary>
		/// Containers whose settings style the intermediate groups (rows or columns) a layouter makes.
		/// </summary>
		public ElementContainerList ElementContainerList
		{
			get
			{
				return this.ElementContainerListInternal;
			}
			set
			{
				this.ElementContainerListInternal = value;
			}
		}

		public ElementContainerListExpression ElementContainerListExpression
		{
			get
			{
				return this.ElementContainerListExpressionInternal;
			}
			set
			{
				this.ElementContainerListExpressionInternal = value;
			}
		}

		public ExpressionSchedule ElementContainerListExpressionSchedule
		{
			get
			{
				return this.ElementContainerListExpressionScheduleInternal;
			}
			set
			{
				this.ElementContainerListExpressionScheduleInternal = value;
			}
		}

		public int MaxElementsOnPrimaryAxis
		{
			get
			{
				return this.MaxElementsOnPrimaryAxisInternal;
			}
			set
			{
				this.MaxElementsOnPrimaryAxisInternal = value;
			}
		}

		public Int32Expression MaxElementsOnPrimaryAxisExpression
		{
			get
			{
				return this.MaxElementsOnPrimaryAxisExpressionInternal;
			}
			set
			{
				this.MaxElementsOnPrimaryAxisExpressionInternal = value;
			}
		}

		public ExpressionSchedule MaxElementsOnPrimaryAxisExpressionSchedule
		{
			get
			{
				return this.MaxElementsOnPrimaryAxisExpressionScheduleInternal;
			}
			set
			{
				this.MaxElementsOnPrimaryAxisExpressionScheduleInternal = value;
			}
		}

		public int MaxElementsOnSecondaryAxis
		{
			get
			{
				return this.MaxElementsOnSecondaryAxisInternal;
			}
			set
			{
				this.MaxElementsOnSecondaryAxisInternal = value;
			}
		}

		public Int32Expression MaxElementsOnSecondaryAxisExpression
		{
			get
			{
				return this.MaxElementsOnSecondaryAxisExpressionInternal;
			}
			set
			{
				this.MaxElementsOnSecondaryAxisExpressionInternal = value;
			}
		}

		public ExpressionSchedule MaxElementsOnSecondaryAxisExpressionSchedule
		{
			get
			{
				return this.MaxElementsOnSecondaryAxisExpressionScheduleInternal;
			}
			set
			{
				this.MaxElementsOnSecondaryAxisExpressionScheduleInternal = value;
			}
		}

		/// <summary>
		/// Sets the same spacing on both axes.
		/// </summary>
		public SpacingList Spacing
		{
			// Write-only: both axis fields get the same value, and reading goes through
			// HorizontalSpacing or VerticalSpacing. Setting one axis afterwards replaces only that
			// field.
			set
			{
				this.HorizontalSpacingInternal = value;
				this.VerticalSpacingInternal = value;
			}
		}

		public SpacingListExpression SpacingExpression
		{
			get
			{
				return this.SpacingExpressionInternal;
			}
			set
			{
				this.SpacingExpressionInternal = value;
			}
		}

		public ExpressionSchedule SpacingExpressionSchedule
		{
			get
			{
				return this.SpacingExpressionScheduleInternal;
			}
			set
			{
				this.SpacingExpressionScheduleInternal = value;
			}
		}

		/// <summary>
		/// How SizeLimits combine with the children's size limits on each axis.
		/// </summary>
		public SizeLimitsInterpretation HorizontalSizeLimitsInterpretation
		{
			// In AreaLayouter.Combine a group area's own length is added to its children's under
			// Content, bounds them under Constraints (own minimum 30 against the children's 50
			// gives 50, own maximum 30 against 50 gives 30, the default is kept) and replaces them
			// under Box; with a children's default width of 100 and an own width of 20, Content
			// gives 120 and Box gives 20.
			get
			{
				return this.HorizontalSizeLimitsInterpretationInternal;
			}
			set
			{
				this.HorizontalSizeLimitsInterpretationInternal = value;
			}
		}

		public SizeLimitsInterpretation VerticalSizeLimitsInterpretation
		{
			// Applied the same way to heights; AreaLayouter.GetChildrenConstraints also narrows
			// the children's maximum height to the group's override maximum when this is not
			// Content.
			get
			{
				return this.VerticalSizeLimitsInterpretationInternal;
			}
			set
			{
				this.VerticalSizeLimitsInterpretationInternal = value;
			}
		}

		/// <summary>
		/// SizeLimits is the container's box on both axes (or only while it is empty, for ZeroMinMaxIsBox).
		/// </summary>
		public bool MinMaxIsBox
		{
			// Example: with MinMaxIsBox, an own default width of 200 and a children's width of 350
			// give 200 on that axis whatever the interpretations say;
			// AreaLayouter.GetChildrenConstraints then also caps the children's maximum width and
			// height at the group's override maximums where those are set.
			get
			{
				return this.MinMaxIsBoxInternal;
			}
			set
			{
				this.MinMaxIsBoxInternal = value;
			}
		}

		public bool ZeroMinMaxIsBox
		{
			// Matters only when MinMaxIsBox is false: a group whose children give empty minimum
			// and default sizes then takes its own size limits as they are.
			get
			{
				return this.ZeroMinMaxIsBoxInternal;
			}
			set
			{
				this.ZeroMinMaxIsBoxInternal = value;
			}
		}

		/// <summary>
		/// Children are placed from the right or bottom edge.
		/// </summary>
		public bool RightToLeft
		{
			get
			{
				return this.RightToLeftInternal;
			}
			set
			{
				this.RightToLeftInternal = value;
			}
		}

		public bool BottomToTop
		{
			get
			{
				return this.BottomToTopInternal;
			}
			set
			{
				this.BottomToTopInternal = value;
			}
		}

		/// <summary>
		/// A child moved out of a split container still counts across the layout axis.
		/// </summary>
		public bool UseRemovedChildrenSizeLimits
		{
			get
			{
				return this.UseRemovedChildrenSizeLimitsInternal;
			}
			set
			{
				this.UseRemovedChildrenSizeLimitsInternal = value;
			}
		}

		/// <summary>
		/// The container is rendered even when it has no element to render.
		/// </summary>
		public bool RenderEvenWhenEmpty
		{
			get
			{
				return this.RenderEvenWhenEmptyInternal;
			}
			set
			{
				this.RenderEvenWhenEmptyInternal = value;
			}
		}
	}
}
