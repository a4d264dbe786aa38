using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Data for an intermediate group (a row or a column) a layouter made inside a group. A handler
	/// may set IntermediateLayoutable to the layoutable to use in its place, such as a renderer
	/// wrapping the group.
	/// </summary>
	internal class IntermediateLayoutableEventArgs : LayoutEventArgs
	{
		public IntermediateLayoutableEventArgs( ILayoutable layoutable, GenericGroupLayoutable intermediateGroupLayoutable, IList containingList, LayoutPhase layoutPhase, LayoutableCollection parentList, object context )
			: base( layoutable, layoutPhase, parentList, context )
		{
			this.IntermediateGroupLayoutable = intermediateGroupLayoutable;
			this.IntermediateLayoutable = intermediateGroupLayoutable;
			this.ContainingList = containingList;
		}

		public GenericGroupLayoutable IntermediateGroupLayoutable;
		public ILayoutable IntermediateLayoutable;
		/// <summary>
		/// The list of intermediate groups the new one joins.
		/// </summary>
		public IList ContainingList;
	}
}
