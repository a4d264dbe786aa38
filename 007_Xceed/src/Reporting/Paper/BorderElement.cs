/*
 * Holds the settings of an element drawn along one edge: a plain flag for the edge and, per
 * orientation, a boolean expression with its schedule. It only stores these values and evaluates
 * nothing itself.
 */
namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Base of the elements drawn along one edge of their bounds (lines): the left edge when
	/// Vertical, else the top one.
	/// </summary>
	internal abstract class BorderElement : Element
	{
		/// <summary>
		/// Set only by the constructor and the Vertical setter; neither expression changes it here.
		/// </summary>
		protected bool               VerticalInternal;
		protected BooleanExpression  HorizontalExpressionInternal;
		protected ExpressionSchedule HorizontalExpressionScheduleInternal;
		protected BooleanExpression  VerticalExpressionInternal;
		protected ExpressionSchedule VerticalExpressionScheduleInternal;

		/// <summary>
		/// Both schedules start at EveryPage, while both expressions stay null until a caller sets
		/// them.
		/// </summary>
		protected BorderElement( bool vertical )
		{
			this.VerticalInternal = vertical;
			this.HorizontalExpressionScheduleInternal = ExpressionSchedule.EveryPage;
			this.VerticalExpressionScheduleInternal = ExpressionSchedule.EveryPage;
		}

		public bool Vertical
		{
			get
			{
				return this.VerticalInternal;
			}
			set
			{
				this.VerticalInternal = value;
			}
		}

		/// <summary>
		/// Its value is the opposite of Vertical's.
		/// </summary>
		public BooleanExpression HorizontalExpression
		{
			get
			{
				return this.HorizontalExpressionInternal;
			}
			set
			{
				this.HorizontalExpressionInternal = value;
			}
		}

		public ExpressionSchedule HorizontalExpressionSchedule
		{
			get
			{
				return this.HorizontalExpressionScheduleInternal;
			}
			set
			{
				this.HorizontalExpressionScheduleInternal = value;
			}
		}

		/// <summary>
		/// Nothing here ties this to HorizontalExpression, so either may be set, or left null, on
		/// its own.
		/// </summary>
		public BooleanExpression VerticalExpression
		{
			get
			{
				return this.VerticalExpressionInternal;
			}
			set
			{
				this.VerticalExpressionInternal = value;
			}
		}

		public ExpressionSchedule VerticalExpressionSchedule
		{
			get
			{
				return this.VerticalExpressionScheduleInternal;
			}
			set
			{
				this.VerticalExpressionScheduleInternal = value;
			}
		}
	}
}
