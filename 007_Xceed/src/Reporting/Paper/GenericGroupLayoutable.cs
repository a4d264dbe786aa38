/*
 * Pairs a group's layout input (GroupArea) with its layout output (GroupAreaResults) so a layouter
 * can handle the group as an ILayoutable; every constructor chains to the two-argument one, making
 * a fresh GroupArea or GroupAreaResults for any part not given.
 */
namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// A plain group: a GroupArea and its results, with no size of its own beyond its children's.
	/// </summary>
	internal class GenericGroupLayoutable : ILayoutable
	{
		protected GroupArea GroupAreaInternal;
		protected GroupAreaResults GroupAreaResultsInternal;

		public GenericGroupLayoutable() : this( new GroupArea(), new GroupAreaResults() )
		{
		}

		public GenericGroupLayoutable( GroupAreaResults groupAreaResults ) : this( new GroupArea(), groupAreaResults )
		{
		}

		public GenericGroupLayoutable( GroupArea groupArea, GroupAreaResults groupAreaResults )
		{
			this.GroupAreaInternal = groupArea;
			this.GroupAreaResultsInternal = groupAreaResults;
		}

		/// <summary>
		/// Empty, so minmax is left as the caller passed it; a subclass overrides this to add a
		/// measure of its own.
		/// </summary>
		public virtual void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
		{
		}

		public Area Area
		{
			get
			{
				return this.GroupAreaInternal;
			}
		}

		public AreaResults Results
		{
			get
			{
				return this.GroupAreaResultsInternal;
			}
		}

		/// <summary>
		/// The same object as Area, typed as GroupArea so callers need no cast.
		/// </summary>
		public GroupArea GroupArea
		{
			get
			{
				return this.GroupAreaInternal;
			}
		}
	}
}
