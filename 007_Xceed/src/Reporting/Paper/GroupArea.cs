using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Layout input of a group: its children and how they flow.
	/// </summary>
	internal class GroupArea : Area
	{
		/// <summary>
		/// The children, as ILayoutable. A layouter removes the children it cuts off from the page.
		/// A list that is an IDynamicList is read through its growing enumerable.
		/// </summary>
		public IList Layoutables;
		/// <summary>
		/// The group moves on whole instead of being split when its children do not all fit.
		/// </summary>
		public bool KeepTogether;
		/// <summary>
		/// Spaces between children along the layouter's axis; null means none.
		/// </summary>
		public SpacingList HorizontalSpacing;
		public SpacingList VerticalSpacing;
		/// <summary>
		/// The most children placed along the layouter's axis, and the most rows or columns made;
		/// a negative value means no limit.
		/// </summary>
		public int MaxPrimaryAxisItems = Limits.UnlimitedItems;
		public int MaxSecondaryAxisItems = Limits.UnlimitedItems;
		/// <summary>
		/// Per-page limits to the children placed, read from MaxPrimaryAxisItemsPosition on.
		/// </summary>
		public MaxItemsList MaxPrimaryAxisItemsList;
		public IListPosition MaxPrimaryAxisItemsPosition;
		/// <summary>
		/// How the group's own size limits combine with its children's: added to them (Content),
		/// bounding them (Constraints) or replacing them (Box).
		/// </summary>
		public SizeLimitsInterpretation HorizontalSizeLimitsInterpretation = SizeLimitsInterpretation.Content;
		public SizeLimitsInterpretation VerticalSizeLimitsInterpretation = SizeLimitsInterpretation.Content;
		/// <summary>
		/// The group's own size limits are its box on both axes (MinMaxIsBox), or only while it has
		/// no content (ZeroMinMaxIsBox).
		/// </summary>
		public bool MinMaxIsBox;
		public bool ZeroMinMaxIsBox;
		/// <summary>
		/// Children are placed from the right or bottom edge instead.
		/// </summary>
		public bool RightToLeft;
		public bool BottomToTop;
		/// <summary>
		/// A child moved out of a split group still counts across the layouter's axis, so the group
		/// keeps the height (or width) it needed.
		/// </summary>
		public bool UseRemovedChildrenSizeLimits;

		public GroupArea()
		{
		}

		public SizeLimitsInterpretation SizeLimitsInterpretation
		{
			set
			{
				this.HorizontalSizeLimitsInterpretation = value;
				this.VerticalSizeLimitsInterpretation = value;
			}
		}
	}
}
