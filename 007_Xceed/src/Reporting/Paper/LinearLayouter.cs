using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// Places a group's children one after the other along its axis (ToAxis), with the group's
	/// spacing between them, each across the whole group on the other axis. The free length (or
	/// the missing one) is shared by weight, within each child's minimum and maximum.
	/// When the children run out of room along the vertical axis (a page end), the ones that are
	/// left are cut off from the group and told so; a group kept together moves on whole instead.
	/// Room missing along the horizontal axis does not come back on another page, so a child
	/// lacking only width is forced into the room it has.
	/// </summary>
	internal abstract class LinearLayouter : AreaLayouter
	{
		protected LinearLayouter()
		{
		}

		protected override bool AskMinMax( object context, ILayoutable layoutable, SizeLimits areaSizeLimits, SizeLimits constraints, LayoutableCollection parentList, out SizeD neededSpace )
		{
			GroupArea groupArea = layoutable.Area as GroupArea;
			GroupAreaResults groupAreaResults = layoutable.Results as GroupAreaResults;

			// A layoutable with no children is placed as by AreaLayouter.
			if( groupArea == null || groupAreaResults == null || groupArea.Layoutables == null )
				return base.AskMinMax( context, layoutable, areaSizeLimits, constraints, parentList, out neededSpace );

			groupAreaResults.Constraints = new MinMax( constraints );
			groupAreaResults.KeepTogether = groupArea.KeepTogether;

			// A growing list makes its children while they are measured; measured again at a size
			// already decided, the group keeps to the children it has.
			IEnumerable layoutables = groupArea.Layoutables;
			IDynamicList dynamicList = layoutables as IDynamicList;
			if( dynamicList != null && !constraints.IsFixed() )
				layoutables = dynamicList.GetEnumerable();

			MaxItemsList maxItemsList = groupArea.MaxPrimaryAxisItemsList;
			IPositionedEnumerator maxItemsEnumerator = ( maxItemsList != null ) ? maxItemsList.GetEnumerator( groupArea.MaxPrimaryAxisItemsPosition ) : null;

			SizeLimits content = new SizeLimits();
			Axis aspectAxis = groupArea.AspectAxis;
			int count;
			SizeD spaceNeeded;

			parentList.Insert( 0, layoutable );
			ILayoutable cutOffPoint = this.AskChildrenSizeLimits( context, layoutable, groupArea, layoutables, groupAreaResults, content, AreaLayouter.GetChildrenConstraints( groupArea, constraints ), maxItemsEnumerator, parentList, ref aspectAxis, out count, out spaceNeeded );
			parentList.RemoveAt( 0 );

			groupAreaResults.AspectAxis = aspectAxis;

			if( maxItemsEnumerator != null )
				groupAreaResults.MaxPrimaryAxisItemsPosition = maxItemsEnumerator.GetCurrentPosition();

			if( cutOffPoint == null )
				groupAreaResults.ResetKeepTogetherFailureCount();
			else if( count == 0 )
				groupAreaResults.TriggerAllChildrenCutOff( new LayoutEventArgs( layoutable, LayoutPhase.AskSizeLimits, parentList, context ) );

			return this.CompleteSizeLimits( context, layoutable, areaSizeLimits, content, constraints, parentList, out neededSpace );
		}

		/// <summary>
		/// Measures the children in turn against the room left and sums them into
		/// childrenSizeLimits. Returns the first child that was not placed (cut off, or making the
		/// whole group fail, in which case its size limits are summed too), or null when all were;
		/// count receives the number of children placed and spaceNeeded the room the first failing
		/// child lacked.
		/// </summary>
		protected virtual ILayoutable AskChildrenSizeLimits( object context, ILayoutable groupLayoutable, GroupArea groupArea, IEnumerable layoutables, GroupAreaResults groupAreaResults, SizeLimits childrenSizeLimits, SizeLimits constraints, IPositionedEnumerator maxItemsEnumerator, LayoutableCollection parentList, ref Axis aspectAxis, out int count, out SizeD spaceNeeded )
		{
			Axis primary = this.ToAxis();
			Axis secondary = Layouter.InvertAxis( primary );
			IEnumerator spacing = this.GetSpacing( groupArea );

			int maxItems = groupArea.MaxPrimaryAxisItems;
			if( maxItemsEnumerator != null && maxItemsEnumerator.MoveNext() )
			{
				int pageMaxItems = (int)maxItemsEnumerator.Current;
				if( pageMaxItems >= 0 && ( maxItems < 0 || pageMaxItems < maxItems ) )
					maxItems = pageMaxItems;
			}

			double room = AreaLayouter.Get( constraints.MaxSize, primary );
			if( Limits.IsSizeInvalid( room ) )
				room = double.PositiveInfinity;

			// Along the axis the children add up; across it they overlap.
			childrenSizeLimits.CopyFrom( new SizeLimits( 0, 0 ) );

			double used = 0;
			int cutFrom = -1;
			bool notify = true;
			ILayoutable cutOffPoint = null;

			count = 0;
			spaceNeeded = SizeD.Empty;

			IEnumerator enumerator = layoutables.GetEnumerator();

			while( true )
			{
				// The children beyond the page's item limit wait for the next page.
				if( maxItems >= 0 && count >= maxItems )
				{
					cutFrom = count;
					break;
				}

				if( !enumerator.MoveNext() )
					break;

				ILayoutable child = (ILayoutable)enumerator.Current;
				double gap = ( count > 0 ) ? LinearLayouter.NextSpacing( spacing ) : 0;

				SizeLimits childConstraints = new SizeLimits( constraints );
				AreaLayouter.Set( ref childConstraints.MinSize, primary, double.NaN );
				AreaLayouter.Set( ref childConstraints.DefaultSize, primary, double.NaN );
				AreaLayouter.Set( ref childConstraints.MaxSize, primary, Math.Max( 0, room - used - gap ) );

				SizeD childNeeded;
				bool fit = AreaLayouter.AskChild( context, child, childConstraints, parentList, out childNeeded, false );

				if( !fit )
				{
					bool primaryNeed = AreaLayouter.Get( childNeeded, primary ) > 0;
					bool secondaryNeed = AreaLayouter.Get( childNeeded, secondary ) > 0;

					if( cutOffPoint == null )
					{
						cutOffPoint = child;
						spaceNeeded = childNeeded;
					}

					// A child lacking height across a row cannot go to another row.
					if( primaryNeed && !( secondaryNeed && secondary == Axis.Vertical ) && count > 0 && !this.KeepsTogether( context, groupLayoutable, groupArea, groupAreaResults, parentList ) )
					{
						// The children from this one on go to another row (when the owner clears
						// the space needed) or, at a page end, are cut off.
						ChildrenSizeLimitsPostedEventArgs eventArgs = new ChildrenSizeLimitsPostedEventArgs( groupLayoutable, child, childNeeded, LayoutPhase.AskSizeLimits, parentList, context );
						groupAreaResults.TriggerPartialChildrenSizeLimitsPosted( eventArgs );

						bool moveOn = eventArgs.NeededSpace.Width > 0 || eventArgs.NeededSpace.Height > 0;

						if( !moveOn || primary == Axis.Vertical )
						{
							if( groupArea.UseRemovedChildrenSizeLimits )
								LinearLayouter.AddAcross( childrenSizeLimits, child.Results.MinMax, secondary );

							notify = moveOn;
							cutFrom = count;
							break;
						}
					}

					if( !( childNeeded.Height > 0 ) )
					{
						AreaLayouter.ForceFit( child, childConstraints, ref childNeeded );
						if( cutOffPoint == child )
							cutOffPoint = null;
					}
					else if( primaryNeed )
					{
						// Nothing more fits after it: the group fails with it, the rest moving on.
						LinearLayouter.AddAlong( childrenSizeLimits, child.Results.MinMax, primary, gap );
						LinearLayouter.AddAcross( childrenSizeLimits, child.Results.MinMax, secondary );
						cutFrom = count + 1;
						break;
					}
				}

				MinMax childLimits = child.Results.MinMax;
				LinearLayouter.AddAlong( childrenSizeLimits, childLimits, primary, gap );
				LinearLayouter.AddAcross( childrenSizeLimits, childLimits, secondary );
				used += gap + AreaLayouter.Get( childLimits.MinSize, primary );
				aspectAxis |= child.Results.AspectAxis;
				count++;
			}

			if( cutFrom >= 0 )
				LinearLayouter.CutOff( groupArea.Layoutables, cutFrom, notify, parentList, context );

			groupAreaResults.Layoutables = groupArea.Layoutables;

			return cutOffPoint;
		}

		/// <summary>
		/// Whether a group kept together that cannot place all its children moves on whole. It
		/// stops being kept together on its second failure in a row (it did not fit on a page of
		/// its own either), or when the owner clears KeepTogether.
		/// </summary>
		private bool KeepsTogether( object context, ILayoutable groupLayoutable, GroupArea groupArea, GroupAreaResults groupAreaResults, LayoutableCollection parentList )
		{
			if( !groupArea.KeepTogether )
				return false;

			bool keepTogether = ( groupAreaResults.IncrementKeepTogetherFailureCount() <= 1 );
			KeepTogetherEventArgs eventArgs = new KeepTogetherEventArgs( groupLayoutable, keepTogether, LayoutPhase.AskSizeLimits, parentList, context );
			groupAreaResults.TriggerKeepTogetherFailed( eventArgs );

			return eventArgs.KeepTogether;
		}

		/// <summary>
		/// Removes the children from index on; when notify is set, each is told it was cut off.
		/// </summary>
		private static void CutOff( IList list, int index, bool notify, LayoutableCollection parentList, object context )
		{
			ArrayList removed = new ArrayList();

			for( int i = list.Count - 1; i >= index; i-- )
			{
				removed.Insert( 0, list[ i ] );
				list.RemoveAt( i );
			}

			if( notify )
			{
				foreach( ILayoutable child in removed )
					child.Results.TriggerCutOff( child, LayoutPhase.AskSizeLimits, parentList, context );
			}
		}

		private static void AddAlong( MinMax content, MinMax child, Axis axis, double gap )
		{
			AreaLayouter.Set( ref content.MinSize, axis, AreaLayouter.Get( content.MinSize, axis ) + gap + AreaLayouter.Get( child.MinSize, axis ) );
			AreaLayouter.Set( ref content.DefaultSize, axis, AreaLayouter.Get( content.DefaultSize, axis ) + gap + AreaLayouter.Get( child.DefaultSize, axis ) );
			AreaLayouter.Set( ref content.MaxSize, axis, AreaLayouter.Get( content.MaxSize, axis ) + gap + AreaLayouter.Get( child.MaxSize, axis ) );
		}

		private static void AddAcross( MinMax content, MinMax child, Axis axis )
		{
			AreaLayouter.Overlap( content, child, axis, 0 );
		}

		/// <summary>
		/// Shares the group's length along the axis among the children (see the class summary),
		/// then lays each out in its slot, from the far edge on when the group runs right to left
		/// or bottom to top.
		/// </summary>
		protected override void LayoutChildren( object context, ILayoutable layoutable, IList children, RectangleD bounds, LayoutableCollection parentList )
		{
			GroupArea groupArea = (GroupArea)layoutable.Area;
			Axis primary = this.ToAxis();
			IEnumerator spacing = this.GetSpacing( groupArea );

			int count = children.Count;
			double[] gaps = new double[ count ];
			double[] lengths = new double[ count ];
			double free = AreaLayouter.Get( bounds.Size, primary );

			for( int i = 0; i < count; i++ )
			{
				gaps[ i ] = ( i > 0 ) ? LinearLayouter.NextSpacing( spacing ) : 0;
				lengths[ i ] = AreaLayouter.Get( ( (ILayoutable)children[ i ] ).Results.MinMax.DefaultSize, primary );
				free -= gaps[ i ] + lengths[ i ];
			}

			this.Distribute( children, lengths, free );

			bool reverse = ( primary == Axis.Horizontal ) ? groupArea.RightToLeft : groupArea.BottomToTop;
			double position = reverse ? AreaLayouter.Get( bounds.Size, primary ) : 0;

			for( int i = 0; i < count; i++ )
			{
				double start = reverse ? position - gaps[ i ] - lengths[ i ] : position + gaps[ i ];
				position = reverse ? start : start + lengths[ i ];

				RectangleD slot = bounds;
				if( primary == Axis.Horizontal )
				{
					slot.X += start;
					slot.Width = lengths[ i ];
				}
				else
				{
					slot.Y += start;
					slot.Height = lengths[ i ];
				}

				AreaLayouter.LayoutChild( context, (ILayoutable)children[ i ], slot, parentList );
			}
		}

		/// <summary>
		/// Grows the lengths toward their maximum (free &gt; 0) or shrinks them toward their minimum
		/// (free &lt; 0) in proportion to the children's weights; a weight of 0 or UseDefault on the
		/// axis keeps the default. Length still missing then is taken from the last children, which
		/// end at the group's edge.
		/// </summary>
		private void Distribute( IList children, double[] lengths, double free )
		{
			Axis primary = this.ToAxis();
			int count = lengths.Length;

			for( int pass = 0; pass < count && Math.Abs( free ) > 1e-9; pass++ )
			{
				double totalWeight = 0;
				double[] weights = new double[ count ];

				for( int i = 0; i < count; i++ )
				{
					ILayoutable child = (ILayoutable)children[ i ];
					Area area = child.Area;
					MinMax limits = child.Results.MinMax;
					bool useDefault = ( primary == Axis.Horizontal ) ? area.UseDefaultWidth : area.UseDefaultHeight;
					double limit = AreaLayouter.Get( ( free > 0 ) ? limits.MaxSize : limits.MinSize, primary );

					if( !useDefault && ( ( free > 0 ) ? lengths[ i ] < limit : lengths[ i ] > limit ) )
						weights[ i ] = ( primary == Axis.Horizontal ) ? area.HorizontalWeight : area.VerticalWeight;

					if( weights[ i ] > 0 )
						totalWeight += weights[ i ];
					else
						weights[ i ] = 0;
				}

				if( totalWeight <= 0 )
					break;

				double shared = free;
				for( int i = 0; i < count; i++ )
				{
					if( weights[ i ] <= 0 )
						continue;

					MinMax limits = ( (ILayoutable)children[ i ] ).Results.MinMax;
					double length = lengths[ i ] + shared * weights[ i ] / totalWeight;
					length = Math.Max( AreaLayouter.Get( limits.MinSize, primary ), Math.Min( AreaLayouter.Get( limits.MaxSize, primary ), length ) );

					free -= length - lengths[ i ];
					lengths[ i ] = length;
				}
			}

			for( int i = count - 1; i >= 0 && free < 0; i-- )
			{
				double cut = Math.Min( lengths[ i ], -free );
				lengths[ i ] -= cut;
				free += cut;
			}
		}

		private IEnumerator GetSpacing( GroupArea groupArea )
		{
			SpacingList spacing = ( this.ToAxis() == Axis.Horizontal ) ? groupArea.HorizontalSpacing : groupArea.VerticalSpacing;

			return ( spacing != null ) ? spacing.GetEnumerator() : null;
		}

		private static double NextSpacing( IEnumerator spacing )
		{
			if( spacing != null && spacing.MoveNext() )
				return (float)spacing.Current;

			return 0;
		}
	}
}
