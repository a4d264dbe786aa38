namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Stacks a group's children from top to bottom (see LinearLayouter).
	/// </summary>
	internal class VerticalLayouter : LinearLayouter
	{
		public VerticalLayouter()
		{
		}

		public override Axis ToAxis()
		{
			return Axis.Vertical;
		}
	}
}
