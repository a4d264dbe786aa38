/*
 * Holds one shared instance of each layouter kind in public static fields and maps an Axis value
 * to one of them, so callers reuse these instances instead of creating their own.
 */
namespace Xceed.Reporting.Paper
{
	#region Layouters class

	/// <summary>
	/// Provides access to the singleton layouter instances.
	/// </summary>
	internal class Layouters
	{

		#region Class variables
		public static AreaLayouter AreaLayouter = new AreaLayouter();
		public static LayeredLayouter LayeredLayouter = new LayeredLayouter();
		public static HorizontalLayouter HorizontalLayouter = new HorizontalLayouter();
		public static VerticalLayouter VerticalLayouter = new VerticalLayouter();
		public static Horizontal2DLayouter Horizontal2DLayouter = new Horizontal2DLayouter();
		#endregion


		//*******************
		private Layouters()
		{
		}


		/// <summary>
		/// An Axis other than the four values tested below leaves the result null.
		/// </summary>
		public static Layouter FromAxis( Axis axis )
		{
			Layouter layouter = null;

			if( axis == Axis.Vertical )
				layouter = VerticalLayouter;
			else if( axis == Axis.Horizontal )
				layouter = HorizontalLayouter;
			else if( axis == Axis.Both )
				layouter = LayeredLayouter;
			else if( axis == Axis.None )
				layouter = AreaLayouter;

			return layouter;
		}
	}	//endof	class Layouters
	#endregion


}
