namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Places a group's children side by side from left to right (see LinearLayouter).
	/// </summary>
	internal class HorizontalLayouter : LinearLayouter
	{
		public HorizontalLayouter()
		{
		}

		public override Axis ToAxis()
		{
			return Axis.Horizontal;
		}
	}
}
