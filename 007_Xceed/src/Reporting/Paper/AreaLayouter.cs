using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Places a layoutable on its own: within the room its parent offers, at its fixed bounds when
	/// it has them, else at the start of that room and as large as its maximum allows. A group's
	/// children are placed the same way within the group's bounds, each at its default size, so
	/// they may overlap; the group is as large as the largest of them. The other layouters share
	/// its measuring and fitting.
	/// </summary>
	internal class AreaLayouter : Layouter
	{
		public AreaLayouter()
		{
		}

		public override Axis ToAxis()
		{
			return Axis.None;
		}

		protected override bool AskMinMax( object context, ILayoutable layoutable, SizeLimits areaSizeLimits, SizeLimits constraints, LayoutableCollection parentList, out SizeD neededSpace )
		{
			AreaResults results = layoutable.Results;
			results.Constraints = new MinMax( constraints );
			results.AspectAxis = layoutable.Area.AspectAxis;

			SizeLimits content = null;
			GroupArea groupArea = layoutable.Area as GroupArea;
			GroupAreaResults groupAreaResults = results as GroupAreaResults;

			if( groupArea != null && groupAreaResults != null && groupArea.Layoutables != null )
			{
				SizeLimits childConstraints = AreaLayouter.GetChildrenConstraints( groupArea, constraints );
				content = new SizeLimits( 0, 0 );
				groupAreaResults.KeepTogether = groupArea.KeepTogether;

				parentList.Insert( 0, layoutable );

				foreach( ILayoutable child in groupArea.Layoutables )
				{
					SizeD childNeeded;
					AreaLayouter.AskChild( context, child, childConstraints, parentList, out childNeeded, true );

					MinMax childLimits = child.Results.MinMax;
					RectangleD fixedBounds = child.Area.FixedBounds;
					bool relative = ( child.Area.RelativeBounds != RectangleFlags.None );

					// A child that does not fit stays in the group, whose size limits then do not fit
					// either.
					AreaLayouter.Overlap( content, childLimits, Axis.Horizontal, ( relative || Limits.IsPositionInvalid( fixedBounds.X ) ) ? 0 : fixedBounds.X );
					AreaLayouter.Overlap( content, childLimits, Axis.Vertical, ( relative || Limits.IsPositionInvalid( fixedBounds.Y ) ) ? 0 : fixedBounds.Y );
					results.AspectAxis |= child.Results.AspectAxis;
				}

				parentList.RemoveAt( 0 );

				groupAreaResults.Layoutables = groupArea.Layoutables;
			}

			return this.CompleteSizeLimits( context, layoutable, areaSizeLimits, content, constraints, parentList, out neededSpace );
		}

		public override bool Layout( object context, ILayoutable layoutable, Area area, MinMax minmax, LayoutableCollection parentList, RectangleD physicalBounds, out RectangleD bounds )
		{
			AreaResults results = layoutable.Results;

			bounds = AreaLayouter.PlaceArea( area, minmax, physicalBounds );
			results.Bounds = bounds;

			GroupArea groupArea = area as GroupArea;
			if( groupArea != null )
			{
				GroupAreaResults groupAreaResults = results as GroupAreaResults;
				IList children = ( groupAreaResults != null && groupAreaResults.Layoutables != null ) ? groupAreaResults.Layoutables : groupArea.Layoutables;

				if( children != null )
				{
					parentList.Insert( 0, layoutable );
					this.LayoutChildren( context, layoutable, children, bounds, parentList );
					parentList.RemoveAt( 0 );
				}
			}

			results.TriggerLayoutCompleted( new LayoutResultsEventArgs( layoutable, LayoutPhase.Layout, parentList, context ) );

			return true;
		}

		/// <summary>
		/// Lays each child out in the room ChildSlot gives it.
		/// </summary>
		protected virtual void LayoutChildren( object context, ILayoutable layoutable, IList children, RectangleD bounds, LayoutableCollection parentList )
		{
			foreach( ILayoutable child in children )
				AreaLayouter.LayoutChild( context, child, this.ChildSlot( child, bounds ), parentList );
		}

		/// <summary>
		/// A child with relative bounds gets the whole group to measure them against; any other gets
		/// its default size at the group's origin, its fixed bounds being taken from there.
		/// </summary>
		protected virtual RectangleD ChildSlot( ILayoutable child, RectangleD bounds )
		{
			if( child.Area.RelativeBounds != RectangleFlags.None )
				return bounds;

			return new RectangleD( bounds.Location, child.Results.MinMax.DefaultSize );
		}

		#region Shared by the layouters

		/// <summary>
		/// Measures a child. One that does not fit although it already failed the time before (so
		/// moving it on does not help), or, when widthAlwaysFits, one that lacks only width (which
		/// no page break gives), is forced into the room it has.
		/// </summary>
		protected static bool AskChild( object context, ILayoutable child, SizeLimits constraints, LayoutableCollection parentList, out SizeD neededSpace, bool widthAlwaysFits )
		{
			AreaResults childResults = child.Results;

			bool fit = child.Area.Layouter.AskMinMax( context, child, constraints, parentList, out neededSpace );

			if( !fit && ( childResults.SizeLimitsFailureCount >= 2 || ( widthAlwaysFits && !( neededSpace.Height > 0 ) ) ) )
			{
				AreaLayouter.ForceFit( child, constraints, ref neededSpace );
				fit = true;
			}

			return fit;
		}

		protected static void ForceFit( ILayoutable child, SizeLimits constraints, ref SizeD neededSpace )
		{
			AreaResults childResults = child.Results;

			childResults.SizeLimits.ForceFit( constraints );
			childResults.SizeLimits.ValidateIntegrity();
			childResults.ResetSizeLimitsFailureCount();
			neededSpace = SizeD.Empty;
		}

		/// <summary>
		/// Lays a child out in its slot, first measuring it again at the slot's size when one of its
		/// lengths depends on the other.
		/// </summary>
		protected static void LayoutChild( object context, ILayoutable child, RectangleD slot, LayoutableCollection parentList )
		{
			Layouter layouter = child.Area.Layouter;

			if( child.Results.AspectAxis != Axis.None )
			{
				SizeD neededSpace;
				layouter.AskAspectSizeLimits( context, child, slot.Size, out neededSpace );
			}

			layouter.Layout( context, child, parentList, slot );
		}

		/// <summary>
		/// Completes the size limits of a layoutable: its own measure (GetMinMax), combined with its
		/// children's (content, null for a leaf) as the group's interpretation says, then the
		/// overrides and fixed size of its area. Posts them when they do not fit the constraints.
		/// </summary>
		protected bool CompleteSizeLimits( object context, ILayoutable layoutable, SizeLimits sizeLimits, SizeLimits content, SizeLimits constraints, LayoutableCollection parentList, out SizeD neededSpace )
		{
			Area area = layoutable.Area;

			MinMax own = new MinMax();
			layoutable.GetMinMax( own, constraints, parentList, context );

			if( content == null )
			{
				sizeLimits.CopyFrom( own );
			}
			else
			{
				GroupArea groupArea = (GroupArea)area;
				bool empty = content.MinSize.IsEmpty() && content.DefaultSize.IsEmpty();
				bool box = groupArea.MinMaxIsBox || ( groupArea.ZeroMinMaxIsBox && empty );
				SizeLimitsInterpretation horizontal = box ? SizeLimitsInterpretation.Box : groupArea.HorizontalSizeLimitsInterpretation;
				SizeLimitsInterpretation vertical = box ? SizeLimitsInterpretation.Box : groupArea.VerticalSizeLimitsInterpretation;

				sizeLimits.MinSize.Width = AreaLayouter.Combine( content.MinSize.Width, own.MinSize.Width, horizontal, -1 );
				sizeLimits.MinSize.Height = AreaLayouter.Combine( content.MinSize.Height, own.MinSize.Height, vertical, -1 );
				sizeLimits.DefaultSize.Width = AreaLayouter.Combine( content.DefaultSize.Width, own.DefaultSize.Width, horizontal, 0 );
				sizeLimits.DefaultSize.Height = AreaLayouter.Combine( content.DefaultSize.Height, own.DefaultSize.Height, vertical, 0 );
				sizeLimits.MaxSize.Width = AreaLayouter.Combine( content.MaxSize.Width, own.MaxSize.Width, horizontal, 1 );
				sizeLimits.MaxSize.Height = AreaLayouter.Combine( content.MaxSize.Height, own.MaxSize.Height, vertical, 1 );
			}

			// Components left unset mean no minimum and no maximum.
			sizeLimits.ReplaceInvalidData( new MinMax( 0, double.PositiveInfinity, 0 ) );

			sizeLimits &= area.SizeLimitOverrides;

			RectangleD fixedBounds = area.FixedBounds;
			if( Limits.IsSizeValid( fixedBounds.Width ) && ( area.RelativeBounds & RectangleFlags.Width ) == 0 )
				sizeLimits.FixedWidth = fixedBounds.Width;

			if( Limits.IsSizeValid( fixedBounds.Height ) && ( area.RelativeBounds & RectangleFlags.Height ) == 0 )
				sizeLimits.FixedHeight = fixedBounds.Height;

			sizeLimits.ValidateIntegrity();

			return AreaLayouter.PostSizeLimits( context, layoutable, sizeLimits, constraints, parentList, out neededSpace );
		}

		/// <summary>
		/// Content adds the group's own length to its children's, Constraints bounds theirs with
		/// it and Box replaces theirs by it; an unset own length leaves the children's. kind is -1
		/// for a minimum, 0 for a default and 1 for a maximum.
		/// </summary>
		private static double Combine( double content, double own, SizeLimitsInterpretation interpretation, int kind )
		{
			if( !Limits.IsSizeValid( own ) )
				return content;

			if( interpretation == SizeLimitsInterpretation.Box )
				return own;

			if( interpretation == SizeLimitsInterpretation.Constraints )
			{
				if( kind < 0 )
					return Math.Max( content, own );
				if( kind > 0 )
					return Math.Min( content, own );

				return content;
			}

			return content + own;
		}

		/// <summary>
		/// Checks the size limits against the constraints. When they do not fit, the failure is
		/// counted and posted to the layoutable, whose handler may change them and set Fit.
		/// </summary>
		protected static bool PostSizeLimits( object context, ILayoutable layoutable, SizeLimits sizeLimits, SizeLimits constraints, LayoutableCollection parentList, out SizeD neededSpace )
		{
			AreaResults results = layoutable.Results;

			bool fit = sizeLimits.DoesFit( constraints, out neededSpace );

			if( !fit )
			{
				results.IncrementSizeLimitsFailureCount();

				Axis axes = Axis.None;
				if( neededSpace.Width > 0 )
					axes |= Axis.Horizontal;
				if( neededSpace.Height > 0 )
					axes |= Axis.Vertical;

				SizeLimitsPostedEventArgs eventArgs = new SizeLimitsPostedEventArgs( layoutable, sizeLimits, axes, LayoutPhase.AskSizeLimits, parentList, context );
				results.TriggerInadequateSizeLimitsPosted( eventArgs );

				if( fit = eventArgs.Fit )
					neededSpace = SizeD.Empty;
			}

			if( fit )
				results.ResetSizeLimitsFailureCount();

			return fit;
		}

		/// <summary>
		/// The constraints the children of a group are measured against: the group's own, narrowed
		/// to the maximum its overrides set on an axis whose size limits bound or replace the
		/// children's.
		/// </summary>
		protected static SizeLimits GetChildrenConstraints( GroupArea groupArea, SizeLimits constraints )
		{
			SizeLimits childrenConstraints = new SizeLimits( constraints );
			MinMax overrides = groupArea.SizeLimitOverrides;

			if( groupArea.MinMaxIsBox || groupArea.HorizontalSizeLimitsInterpretation != SizeLimitsInterpretation.Content )
				childrenConstraints.MaxSize.Width = AreaLayouter.Narrow( childrenConstraints.MaxSize.Width, overrides.MaxSize.Width );

			if( groupArea.MinMaxIsBox || groupArea.VerticalSizeLimitsInterpretation != SizeLimitsInterpretation.Content )
				childrenConstraints.MaxSize.Height = AreaLayouter.Narrow( childrenConstraints.MaxSize.Height, overrides.MaxSize.Height );

			return childrenConstraints;
		}

		private static double Narrow( double max, double limit )
		{
			if( !Limits.IsSizeValid( limit ) )
				return max;

			return Limits.IsSizeValid( max ) ? Math.Min( max, limit ) : limit;
		}

		/// <summary>
		/// Adds a child on top of the others along one axis: the content takes the largest of their
		/// sizes, from the child's offset on. (A layer that must take whatever room there is, as a
		/// background, favors the physical size instead of having an endless maximum.)
		/// </summary>
		protected static void Overlap( MinMax content, MinMax child, Axis axis, double offset )
		{
			AreaLayouter.Set( ref content.MinSize, axis, Math.Max( AreaLayouter.Get( content.MinSize, axis ), offset + AreaLayouter.Get( child.MinSize, axis ) ) );
			AreaLayouter.Set( ref content.DefaultSize, axis, Math.Max( AreaLayouter.Get( content.DefaultSize, axis ), offset + AreaLayouter.Get( child.DefaultSize, axis ) ) );
			AreaLayouter.Set( ref content.MaxSize, axis, Math.Max( AreaLayouter.Get( content.MaxSize, axis ), offset + AreaLayouter.Get( child.MaxSize, axis ) ) );
		}

		/// <summary>
		/// The bounds a layoutable takes in the room offered (slot): its fixed bounds where set,
		/// else the slot's origin and as much of the slot as its maximum allows (all of it when it
		/// favors the physical size, its default size when asked to or when the slot is endless),
		/// lowered to its step rules.
		/// </summary>
		protected static RectangleD PlaceArea( Area area, MinMax minmax, RectangleD slot )
		{
			RectangleD bounds = new RectangleD( slot.Location, new SizeD(
				AreaLayouter.FitLength( slot.Width, minmax.MaxSize.Width, minmax.DefaultSize.Width, area.UseDefaultWidth, area.FavorPhysicalWidth ),
				AreaLayouter.FitLength( slot.Height, minmax.MaxSize.Height, minmax.DefaultSize.Height, area.UseDefaultHeight, area.FavorPhysicalHeight ) ) );

			RectangleD fixedBounds = area.FixedBounds;
			RectangleFlags relative = area.RelativeBounds;

			if( Limits.IsPositionValid( fixedBounds.X ) )
				bounds.X = slot.X + ( ( ( relative & RectangleFlags.X ) != 0 ) ? fixedBounds.X * slot.Width : fixedBounds.X );

			if( Limits.IsPositionValid( fixedBounds.Y ) )
				bounds.Y = slot.Y + ( ( ( relative & RectangleFlags.Y ) != 0 ) ? fixedBounds.Y * slot.Height : fixedBounds.Y );

			if( Limits.IsSizeValid( fixedBounds.Width ) )
				bounds.Width = ( ( relative & RectangleFlags.Width ) != 0 ) ? fixedBounds.Width * slot.Width : fixedBounds.Width;

			if( Limits.IsSizeValid( fixedBounds.Height ) )
				bounds.Height = ( ( relative & RectangleFlags.Height ) != 0 ) ? fixedBounds.Height * slot.Height : fixedBounds.Height;

			bounds.Width = AreaLayouter.Snap( area.HorizontalStepRules, minmax.MinSize.Width, bounds.Width );
			bounds.Height = AreaLayouter.Snap( area.VerticalStepRules, minmax.MinSize.Height, bounds.Height );

			return bounds;
		}

		private static double FitLength( double room, double max, double defaultLength, bool useDefault, bool favorPhysical )
		{
			if( useDefault || Limits.IsInfinite( room ) || Limits.IsSizeInvalid( room ) )
				return defaultLength;

			return favorPhysical ? room : Math.Min( room, max );
		}

		private static double Snap( StepRuleCollection stepRules, double min, double length )
		{
			if( stepRules != null && stepRules.Count > 0 )
			{
				int steps;
				stepRules.Snap( ref length, out steps, Math.Min( min, length ), length );
			}

			return length;
		}

		protected static double Get( SizeD size, Axis axis )
		{
			return ( axis == Axis.Horizontal ) ? size.Width : size.Height;
		}

		protected static void Set( ref SizeD size, Axis axis, double value )
		{
			if( axis == Axis.Horizontal )
				size.Width = value;
			else
				size.Height = value;
		}

		#endregion
	}
}
