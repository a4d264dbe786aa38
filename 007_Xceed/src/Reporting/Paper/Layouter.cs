using System;
using System.Drawing;

using Xceed.Pdf;

namespace Xceed.Reporting.Paper
{
	#region Layouter abstract class

	/// <summary>
	/// A Layouter determines the size of an object according to its container's size.
	/// </summary>
	internal abstract class Layouter : IComparable
	{
		#region Static methods
		/// <summary>
		/// Sizes the root at its default size: after the min/max pass, the layout uses
		/// MinMax.DefaultSize placed at the given location.
		/// </summary>
		public static bool AutoLayout( object context, ILayoutable root )
		{
			return Layouter.AutoLayout( context, root, PointD.Empty );
		}


		public static bool AutoLayout( object context, ILayoutable root, PointD location )
		{
			bool success;

			Layouter layouter = root.Area.Layouter;

			// AskMinMax must run first, since Layout reads the Results it fills in.
			success = layouter.AskMinMax( context, root );
			if( success )
			{
				SizeD modelSize = root.Results.MinMax.DefaultSize;
				RectangleD modelBound = new RectangleD( location, modelSize );
				success = layouter.Layout( context, root, modelBound );
			}

			return success;
		}


		public static bool AutoLayout( object context, ILayoutable root, float physicalWidth, float physicalHeight )
		{
			PointD location = new PointD( 0, 0 );
			SizeD size = new SizeD( physicalWidth, physicalHeight );
			RectangleD physicalBounds = new RectangleD( location, size ) ;

			return Layouter.AutoLayout( context, root, physicalBounds );
		}


		/// <summary>
		/// Performs the layout of the root object within the specified size, located at the origin.
		/// </summary>
		/// <param name="physicalSize">
		/// The size available to paint in. Usually this value is the same as the page width and height.
		/// </param>
		/// <returns>
		/// The layout was a success.
		/// </returns>
		public static bool AutoLayout( object context, ILayoutable root, SizeD physicalSize )
		{
			RectangleD physicalBounds = new RectangleD( PointD.Empty, physicalSize );

			return Layouter.AutoLayout( context, root, physicalBounds );
		}


		public static bool AutoLayout( object context, ILayoutable root, RectangleD physicalBounds )
		{
			bool success;

			Layouter layouter = root.Area.Layouter;

			// Here the bounds' size limits the min/max pass, so the root can be fitted to the page
			// instead of its default size.
			success = layouter.AskMinMax( context, root, physicalBounds.Size );
			if( success )
				success = layouter.Layout( context, root, physicalBounds );

			return success;
		}
		#endregion


		public bool AskMinMax( object context, ILayoutable layoutable )
		{
			SizeD neededSpace;
			LayoutableCollection parentList = new LayoutableCollection();
			// An invalid MinMax here means there are no constraints from outside.
			return this.AskMinMax( context, layoutable, (SizeLimits)Limits.InvalidMinMax, parentList, out neededSpace );
		}


		public bool AskMinMax( object context, ILayoutable layoutable, SizeLimits constraints )
		{
			SizeD neededSpace;
			LayoutableCollection parentList = new LayoutableCollection();
			return this.AskMinMax( context, layoutable, constraints, parentList, out neededSpace );
		}


		public bool AskMinMax( ILayoutable layoutable )
		{
			SizeD neededSpace;
			LayoutableCollection parentList = new LayoutableCollection();
			return this.AskMinMax( null, layoutable, (SizeLimits)Limits.NoConstraints, parentList, out neededSpace );
		}


		public bool AskMinMax( ILayoutable layoutable, SizeLimits constraints )
		{
			SizeD neededSpace;
			LayoutableCollection parentList = new LayoutableCollection();
			return this.AskMinMax( null, layoutable, constraints, parentList, out neededSpace );
		}


		public bool AskMinMax( object context, ILayoutable layoutable, SizeLimits constraints, out SizeD neededSpace )
		{
			LayoutableCollection collection = new LayoutableCollection();
			return this.AskMinMax( context, layoutable, constraints, collection, out neededSpace );
		}


		public bool AskMinMax( object context, ILayoutable layoutable, SizeD maxSizeConstraint )
		{
			SizeD neededSpace;
			// Only the maximum is constrained; NaN marks the minimum and default as unset.
			SizeLimits constraints = new SizeLimits( Limits.InvalidSize, maxSizeConstraint, Limits.InvalidSize );
			LayoutableCollection collection = new LayoutableCollection();
			return this.AskMinMax( context, layoutable, constraints, collection, out neededSpace );
		}


		public bool AskMinMax( object context, ILayoutable layoutable, SizeD maxSizeConstraint, out SizeD neededSpace )
		{
			SizeLimits constraints = new SizeLimits( Limits.InvalidSize, maxSizeConstraint, Limits.InvalidSize );
			LayoutableCollection collection = new LayoutableCollection();
			return this.AskMinMax( context, layoutable, constraints, collection, out neededSpace );
		}


		public bool AskMinMax( object context, ILayoutable layoutable, SizeLimits constraints, LayoutableCollection parentList, out SizeD neededSpace )
		{
			SizeLimits sizeLimits = layoutable.Results.SizeLimits;
			return this.AskMinMax( context, layoutable, sizeLimits, constraints, parentList, out neededSpace );
		}


		public bool AskAspectSizeLimits( object context, ILayoutable layoutable, SizeD physicalSize, out SizeD neededSpace )
		{
			LayoutableCollection collection = new LayoutableCollection();
			SizeLimits constraints;
			SizeLimits result;

			// The given size is passed for all three of minimum, maximum and default.
			constraints = new SizeLimits( physicalSize );

			result = layoutable.Results.SizeLimits;

			return this.AskMinMax( context, layoutable, result, constraints, collection, out neededSpace );
		}


		public bool Layout( object context, ILayoutable layoutable, SizeD physicalSize )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			RectangleD physicalBounds = new RectangleD( PointD.Empty, physicalSize );
			return this.Layout( context, layoutable, parentList, physicalBounds );
		}


		public bool Layout( object context, ILayoutable layoutable, RectangleD physicalBounds )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			return this.Layout( context, layoutable, parentList, physicalBounds );
		}


		public bool Layout( object context, ILayoutable layoutable )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			// An unbounded rectangle at the origin lets the layoutable take whatever size it
			// needs.
			RectangleD physicalBounds = Limits.MaxBounds;
			return this.Layout( context, layoutable, parentList, physicalBounds );
		}


		public bool Layout( object context, ILayoutable layoutable, PointD location )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			RectangleD physicalBounds = Limits.MaxBounds;
			// Moves the unbounded rectangle to the location; its size stays infinite.
			physicalBounds.Offset( location );
			return this.Layout( context, layoutable, parentList, physicalBounds );
		}


		public bool Layout( ILayoutable layoutable, RectangleD physicalBounds )
		{
			LayoutableCollection parentList = new LayoutableCollection();
			return this.Layout( null, layoutable, parentList, physicalBounds );
		}


		public bool Layout( object context, ILayoutable layoutable, LayoutableCollection parentList, RectangleD physicalBounds )
		{
			Area area = layoutable.Area;
			MinMax minMax = layoutable.Results.MinMax;
			RectangleD bounds;
			return this.Layout( context, layoutable, area, minMax, parentList, physicalBounds, out bounds );
		}


		//*********************


		/// <summary>
		/// Called before the layout process, estimates the minimum and maximum sizes required
		/// for the layoutable object to be painted properly. The minimum can be considered as
		/// the limit for a reduction and the maximum as its enlargement limit.
		/// </summary>
		/// <returns>True upon success.</returns>
		protected abstract bool AskMinMax( object context, ILayoutable layoutable, SizeLimits areaSizeLimits, SizeLimits constraints, LayoutableCollection parentList, out SizeD neededSpace );


		/// <summary>
		/// After a call to AskMinMax(), this method is used to serve the layoutable object
		/// with its location and size within the specified bounds.
		/// </summary>
		/// <returns>True upon success.</returns>
		public abstract bool Layout( object context, ILayoutable layoutable, Area area, MinMax minmax, LayoutableCollection parentList, RectangleD physicalBounds, out RectangleD bounds );


		public abstract Axis ToAxis();


		#region Helpers
		/// <summary>
		/// Swaps Horizontal and Vertical; other values such as Both or None are returned unchanged.
		/// </summary>
		public static Axis InvertAxis( Axis axis )
		{
			if( axis == Axis.Horizontal )
				axis = Axis.Vertical;
			else if( axis == Axis.Vertical )
				axis = Axis.Horizontal;

			return axis;
		}
		#endregion


		#region IComparable Implementation
		/// <summary>
		/// Compares this Layouter with the specified other Layouter. Layouter objects
		/// are considered to be equal ( 0 ) if they are equal according to <see cref="Object.Equals(object)"/>.
		/// </summary>
		/// <param name="layouter">
		/// The Layouter object to compare with this Layouter object.
		/// </param>
		/// <returns>
		/// <list type="bullet">
		///		<item><c>0</c> to indicate that the Layouter objects occupy the same position in the
		///		sort order.</item>
		///		<item><c>-1</c> otherwise.</item>
		/// </list>
		/// </returns>
		public virtual int CompareTo( Layouter layouter )
		{
			// This is not a true ordering: unequal layouters always compare as -1 both ways, so it
			// only tells equality.
			if( this.Equals( layouter ) )
				return 0;

			return -1;
		}


		int IComparable.CompareTo( object obj )
		{
			// A non-Layouter argument throws InvalidCastException.
			return CompareTo( (Layouter)obj );
		}
		#endregion
	}
	#endregion


}
