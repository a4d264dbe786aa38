namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Lays a group's children on top of one another (a background under its content), each
	/// taking the whole of the group's bounds as far as its maximum allows.
	/// </summary>
	internal class LayeredLayouter : AreaLayouter
	{
		public LayeredLayouter()
		{
		}

		public override Axis ToAxis()
		{
			return Axis.Both;
		}

		protected override RectangleD ChildSlot( ILayoutable child, RectangleD bounds )
		{
			return bounds;
		}
	}
}
