namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Layout input of one layoutable: the layouter that places it and the constraints it sets on
	/// its own size and position. The renderers copy these from their element.
	/// </summary>
	internal class Area
	{
		public Layouter Layouter = Layouters.AreaLayouter;
		/// <summary>
		/// Shares of the free (or missing) length a linear layouter hands out along its axis. A
		/// weight of 0 keeps the layoutable at its default length.
		/// </summary>
		public double HorizontalWeight = Limits.DefaultWeight;
		public double VerticalWeight = Limits.DefaultWeight;
		/// <summary>
		/// Position and size within the space the parent offers, for the components that are set
		/// (not NaN). A component whose RelativeBounds flag is set is a fraction of that space.
		/// </summary>
		public RectangleD FixedBounds = Limits.InvalidBounds;
		public RectangleFlags RelativeBounds = RectangleFlags.None;
		/// <summary>
		/// The set components replace the measured size limits.
		/// </summary>
		public SizeLimits SizeLimitOverrides = Limits.InvalidMinMax;
		/// <summary>
		/// Take the default size on that axis instead of the room offered.
		/// </summary>
		public bool UseDefaultWidth;
		public bool UseDefaultHeight;
		/// <summary>
		/// Take all the room offered on that axis, even beyond the maximum.
		/// </summary>
		public bool FavorPhysicalWidth;
		public bool FavorPhysicalHeight;
		/// <summary>
		/// Allowed lengths: a width or height given to the layoutable is lowered to a rule's end.
		/// </summary>
		public StepRuleCollection HorizontalStepRules = new StepRuleCollection();
		public StepRuleCollection VerticalStepRules = new StepRuleCollection();
		/// <summary>
		/// The axis whose length decides the other one (a picture keeping its proportions); the
		/// layouter measures such a layoutable again once that length is known.
		/// </summary>
		public Axis AspectAxis = Axis.None;

		public double Weight
		{
			set
			{
				this.HorizontalWeight = value;
				this.VerticalWeight = value;
			}
		}
	}
}
