/*
 * Plays one IList of values a set number of times, or without end when NumRepetitions is negative.
 * The nested enumerator keeps its progress in a Position object that holds the sequence, the value
 * index and the repetitions left. GetCurrentPosition hands out a copy of that object, and the
 * enumerator built from a position copies it as well, so a saved point can be resumed any number
 * of times without being moved.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// An object defining a single item or a sequence of items that can automatically be repeated as many times as needed
	/// e.g.:	1, 2, 3
	/// 	 	2, 3, 4
	/// 		3, 5, 6
	/// 		4, 6, 7
	/// 		etc.
	/// </summary>
	internal class RepeatedSequence : IEnumerable, IPositionedEnumerable
	{
		//***************
		#region Class PositionedEnumerator
		public class PositionedEnumerator : IPositionedEnumerator
		{
			//******************
			#region Class Position

			protected class Position : IListPosition
			{
				public RepeatedSequence	Sequence			= null;
				public int				Index				= 0;
				public int				Repetition			= 0;

				public Position( RepeatedSequence sequence )
				{
					this.Sequence = sequence;
					this.Index = 0;
					this.Repetition = 0;
				}

				public Position( PositionedEnumerator.Position position )
				{
					this.Sequence = position.Sequence;
					this.Index = position.Index;
					this.Repetition = position.Repetition;
				}
			}
			#endregion
			//******************


			protected PositionedEnumerator.Position m_data = null;

			#region Constructors
			public PositionedEnumerator( RepeatedSequence sequence )
			{
				this.m_data = new RepeatedSequence.PositionedEnumerator.Position( sequence );
				this.Reset();
			}

			public PositionedEnumerator( IListPosition position )
			{			
				PositionedEnumerator.Position positionData = position as PositionedEnumerator.Position;
				if( positionData == null )
					throw new InvalidCastException();
				// The given position is copied, so advancing this enumerator does not change
				// that position.
				this.m_data = new PositionedEnumerator.Position( positionData );
			}
			#endregion Constructors

			#region IPositionedEnumerator Members

			public void Reset()
			{
				// Repetition counts down from NumRepetitions, and an Index of -1 makes the first
				// MoveNext land on slot 0.
				this.m_data.Repetition = this.m_data.Sequence.NumRepetitions;
				this.m_data.Index = -1;
			}

			public object Current
			{
				get
				{
					// After MoveNext returns false, Index is left past the last value, so Current
					// gives null.
					int count = this.m_data.Sequence.List.Count;

					if( this.m_data.Index < count )
						return this.m_data.Sequence.List[ this.m_data.Index ];
					else
						return null;
				}
			}

			/// <summary>
			/// Example with [a, b] and NumRepetitions 2: calls give a and b, then Repetition drops
			/// to 1 and the index returns to 0 for a and b again, then it drops to 0 and false
			/// comes back. A negative Repetition is never decremented, so play never ends unless
			/// the list is empty.
			/// </summary>
			public bool MoveNext()
			{
				bool currentValueValid = true;
				int count = this.m_data.Sequence.List.Count;

				if( ++this.m_data.Index >= count )
				{
					if( this.m_data.Repetition >= 0 )
						currentValueValid = ( --this.m_data.Repetition > 0 );

					if( currentValueValid )
					{
						this.m_data.Index = 0;
					
						if( count <= 0 )
							currentValueValid = false;
					}
				}

				return currentValueValid;
			}


			public IListPosition GetCurrentPosition()
			{
				return new PositionedEnumerator.Position( this.m_data );
			}

			#endregion
		}
		#endregion
		//******************


		//******************
		#region Constructors

		public RepeatedSequence( IList list )
		{
			this.List = list;
			// Without a count given, the sequence repeats without end.
			this.InfiniteRepetition = true;
		}


		public RepeatedSequence( IList list, int repetitions )
		{
			this.List = list;
			this.NumRepetitions = repetitions;
		}


		public override bool Equals( object o )
		{
			RepeatedSequence otherSequence = (RepeatedSequence)o;
			// Two sequences match when their repetition counts, their value counts and each value
			// by its Equals agree; the list instances themselves may differ.
			bool identical = ( this.NumRepetitions == otherSequence.NumRepetitions ) && ( this.List.Count == otherSequence.List.Count );

			if( identical == true )
			{
				int valueCounter = 0;
				int valueCount = this.List.Count;

				for( ; valueCounter < valueCount; valueCounter++ )
				{
					if( !this.List[ valueCounter ].Equals( otherSequence.List[ valueCounter ] ) )
					{
						identical = false;
						break;
					}
				}

			}

			return identical;
		}


		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		#endregion Constructors


		#region IEnumerable implementation
		public IEnumerator GetEnumerator()
		{
			return new PositionedEnumerator( this );
		}
		#endregion

		#region IPositionedEnumerable Members

		public IPositionedEnumerator GetEnumerator( IListPosition position )
		{
			if( position == null )
				return new PositionedEnumerator( this );
			else
				return new PositionedEnumerator( position );
		}

		#endregion


		#region Public Properties

		/// <summary>
		/// Total number of values played: 0 for an empty list, int.MaxValue for endless repetition,
		/// otherwise values times repetitions; for example three values played twice gives 6.
		/// </summary>
		public int Count
		{
			get
			{
				int count = this.List.Count;

				if( count > 0 )
				{
					if( this.InfiniteRepetition )
						count = int.MaxValue;
					else
						count *= this.NumRepetitions;
				}

				return count;
			}
		}


		public bool InfiniteRepetition
		{
			get
			{
				// Any negative count means endless repetition.
				return ( this.NumRepetitions < 0 );
			}
			set
			{
				this.NumRepetitions = -1;
			}
		}
		#endregion Public Properties

		//*********************

		public IList	List	= null;
		public int		NumRepetitions = 0;
	}
}
