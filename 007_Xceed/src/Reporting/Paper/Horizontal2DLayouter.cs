/*
 * Lays out a group's children as horizontal rows that the base vertical layouter stacks.
 * AskChildrenSizeLimits swaps the group's layoutables for a GroupList of Row layoutables and gives
 * the base method an AskMinMaxEnumerable in place of the children. Its enumerator creates each Row
 * on demand, with a HorizontalLayouter and a SubList that is an index window over a shared
 * MasterList. The MasterList pulls children from the original enumerable only as rows grow, so
 * rows fill in order and each new row starts right after the previous row's EndIndex. After the
 * base pass, children beyond the last row are removed and cut off.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	internal class Horizontal2DLayouter : VerticalLayouter, I2DLayouter
	{
		/// <summary>
		/// Holds the Row layoutables built so far; LastRow is the most recent row, and its SubList
		/// tells a later enumeration where the next row must start.
		/// </summary>
		protected class GroupList : LayoutableCollection
		{
			public MasterList MasterList;
			public Row LastRow;

			public GroupList( MasterList masterList )
			{
				this.MasterList = masterList;
				this.LastRow = null;
			}
		}

		/// <summary>
		/// Flat buffer of children shared by all rows: items are appended lazily from Enumerable
		/// through GrowList, and every SubList indexes into this list.
		/// </summary>
		protected class MasterList : LayoutableCollection
		{
			public MasterList( IList source, IEnumerable enumerable, bool fixedConstraints, ILayoutable layoutable, GroupArea groupArea, GroupAreaResults groupAreaResults, LayoutableCollection parentList, object context )
			{
				this.SourceInternal = source;
				this.Enumerable = enumerable;
				this.FixedConstraints = fixedConstraints;
				this.Layoutable = layoutable;
				this.GroupArea = groupArea;
				this.GroupAreaResults = groupAreaResults;
				this.ParentList = parentList;
				this.Context = context;
			}

			/// <summary>
			/// Creates a fresh enumerator over Enumerable without clearing the items already
			/// buffered; when Enumerable is null, as in the fixed-constraints pass, the enumerator
			/// is null and GrowList can add nothing.
			/// </summary>
			public void Reset()
			{
				if( this.Enumerable != null )
				{
					this.EnumeratorInternal = this.Enumerable.GetEnumerator();
					this.EnumeratorInternal.Reset();
				}
				else
				{
					this.EnumeratorInternal = null;
				}
			}

			/// <summary>
			/// Appends the next enumerated child and returns true, or returns false when there is
			/// no enumerator or the sequence is exhausted.
			/// </summary>
			public bool GrowList()
			{
				bool bCanMove = ( ( this.EnumeratorInternal != null ) && ( this.EnumeratorInternal.MoveNext() == true ) );
				bool retVal = bCanMove;

				if( bCanMove == true )
					base.Add( (ILayoutable)this.EnumeratorInternal.Current );

				return retVal;
			}

			public SubList CreateSubList( int startingIndex )
			{
				SubList retVal = new SubList( this, startingIndex );
				return retVal;
			}

			/// <summary>
			/// Returns true at once for an index already buffered; otherwise it pulls at most one
			/// more child and reports whether that succeeded.
			/// </summary>
			public bool HasMoreElements( int index )
			{
				bool retVal;

				if( index >= base.Count )
				{
					retVal = this.GrowList();
				}
				else
				{
					retVal = true;
				}

				return retVal;
			}

			protected IList SourceInternal;
			protected IEnumerator EnumeratorInternal;
			public IEnumerable Enumerable;
			public bool FixedConstraints;
			public ILayoutable Layoutable;
			public GroupArea GroupArea;
			public GroupAreaResults GroupAreaResults;
			public LayoutableCollection ParentList;
			public object Context;
		}

		/// <summary>
		/// Passed to the base layouter in place of the children; it keeps the last enumerator so
		/// AskChildrenSizeLimits can read the final row's SubList afterwards.
		/// </summary>
		protected class AskMinMaxEnumerable : IEnumerable
		{
			public AskMinMaxEnumerable( GroupList groups, MasterList masterList )
			{
				this.Groups = groups;
				this.MasterList = masterList;
				this.LastEnumeratorCreated = null;
			}

			public IEnumerator GetEnumerator()
			{
				this.LastEnumeratorCreated = new AskMinMaxEnumerator( this.Groups, this.MasterList );
				return this.LastEnumeratorCreated;
			}

			public GroupList Groups;
			public MasterList MasterList;
			public AskMinMaxEnumerator LastEnumeratorCreated;
		}

		/// <summary>
		/// Yields the rows already in Groups first, then creates new rows one at a time until the
		/// row limit is reached or no child is left.
		/// </summary>
		protected class AskMinMaxEnumerator : IEnumerator
		{
			public AskMinMaxEnumerator( GroupList groups, MasterList masterList )
			{
				this.Groups = groups;
				this.MasterList = masterList;
				this.Reset();
			}

			/// <summary>
			/// Resuming after LastRow's SubList makes a repeated enumeration continue past rows
			/// already built instead of starting a new row at master index 0.
			/// </summary>
			public void Reset()
			{
				this.MasterList.Reset();

				if( this.Groups.Count > 0 )
				{
					Row row = this.Groups.LastRow;
					this.LastSubListInternal = (SubList)row.GroupArea.Layoutables;
				}
				else
				{
					this.LastSubListInternal = null;
				}

				this.IndexInternal = -1;
			}

			public object Current
			{
				get
				{
					object retVal = this.Groups[ this.IndexInternal ];
					return retVal;
				}
			}

			public bool MoveNext()
			{
				bool retVal;

				int startingIndex = this.IndexInternal + 1;
				if( startingIndex < this.Groups.Count )
				{
					this.IndexInternal = startingIndex;
					retVal = true;
				}
				else
				{
					// A negative MaxSecondaryAxisItems means no row limit; otherwise no row is
					// added once Groups holds that many entries.
					int maxSecondaryAxisItems = this.MasterList.GroupArea.MaxSecondaryAxisItems;
					if( ( maxSecondaryAxisItems < 0 ) || ( this.Groups.Count < maxSecondaryAxisItems ) )
					{
						if( this.LastSubListInternal != null )
						{
							startingIndex = this.LastSubListInternal.EndIndex;
						}
						else
						{
							startingIndex = -1;
						}
						// Example: if the last row covers master indices 0..3, the new row starts
						// at 4; with no row yet, startingIndex goes from -1 to 0.
						++startingIndex;

						retVal = this.MasterList.HasMoreElements( startingIndex );
						if( retVal == true )
						{
							// The new SubList starts empty (EndIndex is startingIndex - 1) and
							// only grows through the enumerable returned by its GetEnumerable.
							this.LastSubListInternal = this.MasterList.CreateSubList( startingIndex );

							GroupArea groupArea;
							ILayoutable row = new Row( new GroupAreaResultsNonCopying() );

							this.Groups.LastRow = (Row)row;

							groupArea = ( (Row)row ).GroupArea;
							groupArea.Layouter = Layouters.HorizontalLayouter;
							groupArea.KeepTogether = this.MasterList.GroupArea.KeepTogether;
							groupArea.Layoutables = this.LastSubListInternal;

							// Under fixed constraints the row reuses the group's aspect axis.
							if( this.MasterList.FixedConstraints == true )
								row.Results.AspectAxis = this.MasterList.GroupAreaResults.AspectAxis;

							// PostNewIntermediateLayoutable may return a different layoutable than
							// the one passed, and the result is added only if Groups does not
							// already hold it.
							row = this.MasterList.GroupAreaResults.PostNewIntermediateLayoutable( this.MasterList.Layoutable, row, this.Groups, LayoutPhase.AskSizeLimits, this.MasterList.ParentList, this.MasterList.Context );

							if( this.Groups.Contains( row ) == false )
								this.Groups.Add( row );
						}
					}
					else
					{
						retVal = false;
					}

					if( retVal == true )
					{
						// Current now returns the last entry of Groups.
						this.IndexInternal = this.Groups.Count - 1;
					}
				}

				return retVal;
			}

			public SubList LastUsedSubList
			{
				get
				{
					return this.LastSubListInternal;
				}
			}

			protected SubList LastSubListInternal;
			public GroupList Groups;
			public MasterList MasterList;
			protected int IndexInternal;
		}

		/// <summary>
		/// A contiguous window StartIndex..EndIndex over MasterList exposed as an IList; indices
		/// are relative to StartIndex, and Count is zero when EndIndex equals StartIndex - 1.
		/// </summary>
		protected class SubList : IList, IDynamicList
		{
			public SubList( MasterList masterList, int startIndex )
			{
				this.MasterList = masterList;
				this.StartIndexInternal = startIndex;
				this.EndIndexInternal = startIndex - 1;
				this.Enumerable = new DynamicEnumerable( this );
			}

			#region IList Members

			public bool IsReadOnly
			{
				get
				{
					return false;
				}
			}

			public object this[ int index ]
			{
				get
				{
					// Example with StartIndex 4 and EndIndex 7: index 2 reads master index 6,
					// while index 4 maps to 8 and throws IndexOutOfRangeException.
					index = this.ComputeEffectiveIndex( index, true );
					return this.MasterList[ index ];
				}
				set
				{
					index = this.ComputeEffectiveIndex( index, true );
					this.MasterList[ index ] = (ILayoutable)value;
				}
			}

			public void RemoveAt( int index )
			{
				// Removing the first or last item only moves StartIndex or EndIndex; MasterList
				// itself is not modified here.
				index = this.ComputeEffectiveIndex( index, true );

				if( index == this.StartIndexInternal )
				{
					++this.StartIndexInternal;
					return;
				}
				else if( index == this.EndIndexInternal )
				{
					--this.EndIndexInternal;
					return;
				}
			}

			public void Insert( int index, object value )
			{
				// Intentionally left unimplemented.
				throw new NotSupportedException();
			}

			public void Remove( object value )
			{
				// IndexOf returns a position relative to the row, so it is shifted by StartIndex
				// to address the master list.
				int index = this.IndexOf( value );
				if( index >= 0 )
				{
					this.MasterList.RemoveAt( index + this.StartIndexInternal );
				}
			}

			public bool Contains( object value )
			{
				// The item is found in the master list and counts only when its master index lies
				// inside the window.
				int index = this.MasterList.IndexOf( (ILayoutable)value );
				if( index >= 0 )
				{
					bool retVal = ( ( index >= this.StartIndexInternal ) && ( index <= this.EndIndexInternal ) );
					return retVal;
				}

				return false;
			}

			public void Clear()
			{
				// Empties the window only; the items stay in MasterList.
				this.EndIndexInternal = this.StartIndexInternal - 1;
			}

			public int IndexOf( object value )
			{
				// Example with StartIndex 4 and EndIndex 7: an item at master index 6 gives 2, and
				// one at master index 9 gives -1.
				int retVal = this.MasterList.IndexOf( (ILayoutable)value );
				if( retVal >= 0 )
				{
					if( ( retVal < this.StartIndexInternal ) || ( retVal > this.EndIndexInternal ) )
					{
						retVal = -1;
					}
					else
					{
						retVal -= this.StartIndexInternal;
					}
				}

				return retVal;
			}

			public int Add( object value )
			{
				// Intentionally left unimplemented.
				throw new NotSupportedException();
			}

			public bool IsFixedSize
			{
				get
				{
					return false;
				}
			}

			#endregion

			#region ICollection Members

			public bool IsSynchronized
			{
				get
				{
					return false;
				}
			}

			public int Count
			{
				get
				{
					return this.EndIndexInternal - this.StartIndexInternal + 1;
				}
			}

			public void CopyTo( Array array, int index )
			{
				// Intentionally left unimplemented.
				throw new NotSupportedException();
			}

			public object SyncRoot
			{
				get
				{
					return this;
				}
			}

			#endregion

			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				// This enumerator never grows the window; the growing one comes from
				// GetEnumerable.
				return new Enumerator( this, false );
			}

			public IEnumerable GetEnumerable()
			{
				return this.Enumerable;
			}

			#endregion

			/// <summary>
			/// Extends EndIndex by one and pulls a new child into MasterList only when the window
			/// already reaches the end of the buffer; returns false when no child is left.
			/// </summary>
			public bool GrowList()
			{
				bool retVal;

				int nextIndex = this.EndIndexInternal + 1;
				if( nextIndex >= this.MasterList.Count )
				{
					retVal = this.MasterList.GrowList();
				}
				else
				{
					retVal = true;
				}

				if( retVal == true )
				{
					this.EndIndexInternal = nextIndex;
				}

				return retVal;
			}

			/// <summary>
			/// Maps a relative index to a master index, rejecting negatives and anything past
			/// EndIndex by throwing or returning -1.
			/// </summary>
			protected int ComputeEffectiveIndex( int index, bool throwExceptions )
			{
				if( index < 0 )
				{
					if( throwExceptions == true )
						throw new IndexOutOfRangeException();
					else
						return -1;
				}

				index += this.StartIndexInternal;
				if( index > this.EndIndexInternal )
				{
					if( throwExceptions == true )
						throw new IndexOutOfRangeException();
					else
						return -1;
				}

				return index;
			}

			protected class DynamicEnumerable : IEnumerable
			{
				public DynamicEnumerable( SubList subList )
				{
					this.SubList = subList;
				}

				public IEnumerator GetEnumerator()
				{
					return new Enumerator( this.SubList, true );
				}

				public SubList SubList;
			}

			/// <summary>
			/// Walks master indices from StartIndex; with CanGrow it also extends the window
			/// through GrowList when it passes EndIndex.
			/// </summary>
			protected class Enumerator : IEnumerator
			{
				public Enumerator( SubList subList, bool canGrow )
				{
					this.SubList = subList;
					this.CanGrow = canGrow;
					this.Reset();
				}

				public void Reset()
				{
					this.CurrentIndexInternal = this.SubList.StartIndex - 1;
				}

				public object Current
				{
					get
					{
						ILayoutable retVal = this.SubList.MasterList[ this.CurrentIndexInternal ];
						return retVal;
					}
				}

				public bool MoveNext()
				{
					bool retVal;

					int maxPrimaryAxisItems = this.SubList.MasterList.GroupArea.MaxPrimaryAxisItems;
					// For a growing enumerator, a non-negative MaxPrimaryAxisItems caps the row:
					// once Count reaches it, MoveNext returns false.
					if( ( this.CanGrow == false ) || ( maxPrimaryAxisItems < 0 ) || ( this.SubList.Count < maxPrimaryAxisItems ) )
					{
						int nextIndex = this.CurrentIndexInternal + 1;
						if( nextIndex > this.SubList.EndIndex )
						{
							if( this.CanGrow == true )
							{
								retVal = this.SubList.GrowList();
								if( retVal == true )
								{
									this.CurrentIndexInternal = nextIndex;
								}
							}
							else
							{
								retVal = false;
							}
						}
						else
						{
							this.CurrentIndexInternal = nextIndex;
							retVal = true;
						}
					}
					else
					{
						retVal = false;
					}

					return retVal;
				}

				protected int CurrentIndexInternal;
				public SubList SubList;
				public bool CanGrow;
			}

			protected int StartIndexInternal;
			protected int EndIndexInternal;
			public MasterList MasterList;
			protected DynamicEnumerable Enumerable;

			public int StartIndex
			{
				get
				{
					return this.StartIndexInternal;
				}
			}

			public int EndIndex
			{
				get
				{
					return this.EndIndexInternal;
				}
			}
		}

		/// <summary>
		/// One horizontal row in the vertical stack; it is notified when size limits were posted
		/// for only part of its children.
		/// </summary>
		protected class Row : GenericGroupLayoutable, GroupAreaResults.IPartialChildrenSizeLimitsPosted
		{
			public Row()
			{
			}

			public Row( GroupArea groupArea, GroupAreaResults groupAreaResults )
				: base( groupArea, groupAreaResults )
			{
			}

			public Row( GroupAreaResults groupAreaResults )
				: base( groupAreaResults )
			{
			}

			#region IPartialChildrenSizeLimitsPosted Members

			void GroupAreaResults.IPartialChildrenSizeLimitsPosted.OnPartialChildrenSizeLimitsPosted( GroupAreaResults sender, ChildrenSizeLimitsPostedEventArgs eventArgs )
			{
				// Prevent ChildrenSizeLimits from filling up the collection with indefinite number of
				// intermediate layoutables, hence increasing this.SizeLimitsFailureCount.
				// If, after this layoutable is posted, SizeLimits continues to fail, we cut off
				// upon the second failure.
				eventArgs.NeededSpace.Width = 0;
				if( eventArgs.NeededSpace.Height <= 0 )
				{
					ILayoutable cutOffPoint = eventArgs.CutOffPoint;
					AreaResults cutOffResults = cutOffPoint.Results;
					if( cutOffResults.SizeLimitsFailureCount <= 1 )
						cutOffResults.ResetSizeLimitsFailureCount();
				}
			}

			#endregion
		}

		/// <summary>
		/// Runs the vertical layout over rows instead of children, then leaves
		/// groupAreaResults.Layoutables holding the rows and trims unplaced children from the
		/// group. Under fixed constraints it reuses the GroupList from the earlier pass and nulls
		/// MasterList.Enumerable so no new child is pulled; otherwise it builds a fresh MasterList
		/// and GroupList.
		/// </summary>
		protected override ILayoutable AskChildrenSizeLimits( object context, ILayoutable groupLayoutable, GroupArea groupArea, IEnumerable layoutables, GroupAreaResults groupAreaResults, SizeLimits childrenSizeLimits, SizeLimits constraints, IPositionedEnumerator maxItemsEnumerator, LayoutableCollection parentList, ref Axis aspectAxis, out int count, out SizeD spaceNeeded )
		{
			ILayoutable retVal;

			bool fixedConstraints = constraints.IsFixed();

			GroupList groupList;
			MasterList masterList;

			if( fixedConstraints == true )
			{
				// This means we're in AskContents
				groupList = (GroupList)groupAreaResults.Layoutables;
				masterList = groupList.MasterList;
				masterList.Enumerable = null;
				masterList.FixedConstraints = true;
			}
			else
			{
				masterList = new MasterList( groupArea.Layoutables, layoutables, fixedConstraints, groupLayoutable, groupArea, groupAreaResults, parentList, context );
				groupList = new GroupList( masterList );
			}

			// If no cut-off happens, we'll put back the original layoutables, in their entirety, at the end.
			IList sourceList = groupArea.Layoutables;

			// Temporarily replace the layoutables with our row layoutables
			groupArea.Layoutables = groupList;

			// Call VerticalLayouter.AskChildrenSizeLimits with a new enumerable instead of the original one
			AskMinMaxEnumerable enumerableMinMax = new AskMinMaxEnumerable( groupList, masterList );
			retVal = base.AskChildrenSizeLimits( context, groupLayoutable, groupArea, enumerableMinMax, groupAreaResults, childrenSizeLimits, constraints, maxItemsEnumerator, parentList, ref aspectAxis, out count, out spaceNeeded );

			// Restore the original layoutables in groupArea and report their count.
			groupArea.Layoutables = sourceList;
			count = sourceList.Count;

			// Again replace the layoutables with our row layoutables
			groupAreaResults.Layoutables = groupList;

			// If cut-off happened, we remove the leftover layoutables that were not placed in a row
			// and return a list that doesn't contain them.
			if( enumerableMinMax.LastEnumeratorCreated != null )
			{
				// Children past the last row's EndIndex were never placed. They are removed from
				// the end backwards so the lower indices stay valid, and each one is cut off.
				// Example: with 10 children and the last row ending at 5, indices 9 down to 6 are
				// removed; with no row, all are removed.
				SubList lastSubList = enumerableMinMax.LastEnumeratorCreated.LastUsedSubList;
				for( int ii = ( lastSubList != null ) ? lastSubList.EndIndex : -1, newIndex = sourceList.Count - 1; newIndex > ii; --newIndex )
				{
					ILayoutable unusedChild = (ILayoutable)sourceList[ newIndex ];
					sourceList.RemoveAt( newIndex );
					AreaResults unusedChildResults = unusedChild.Results;
					unusedChildResults.TriggerCutOff( unusedChild, LayoutPhase.AskSizeLimits, parentList, context );
				}
			}

			return retVal;
		}
	}
}
