/*
 * Keeps an ordered list of RepeatedSequence objects, each a value list with its own repetition
 * count, and presents them as one long list. New values always go into the current sequence, which
 * is the one most recently added, and subclasses decide how sequences are created and how values
 * are stored. Enumeration plays each sequence out in turn and wraps from the last back to the
 * first. The IList indexer maps a linear index onto a sequence and a slot with the same
 * wrap-around.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	#region RepeatedList abstract class
	/// <summary>
	/// An object defining a list of items that can automatically be repeated as many times as needed
	/// e.g.:	1, 2, 3
	/// 	 	2, 3, 4
	/// 		3, 5, 6
	/// 		4, 6, 7
	/// 		etc.
	/// </summary>
	internal abstract class RepeatedList : IList, IPositionedEnumerable
	{
		//***************
		#region Class PositionedEnumerator
		public class PositionedEnumerator : IPositionedEnumerator
		{
			/// <summary>
			/// Snapshot of an enumeration point: the sequence list, the index of the sequence being
			/// played and the position inside that sequence.
			/// </summary>
			protected class Position : IListPosition
			{
				public IList	Sequences				= null;
				public int		SequenceIndex			= 0;
				public IListPosition PositionedSequenceEnumerator = null;

				public Position( IList sequences,
					int sequenceIndex,
					IPositionedEnumerator enumerator )
				{
					this.Sequences = sequences;
					this.SequenceIndex = sequenceIndex;
					// The inner position is captured now; a null enumerator gives a null inner
					// position, meaning no sequence was entered yet.
					this.PositionedSequenceEnumerator = ( enumerator != null ) ? enumerator.GetCurrentPosition() : null;
				}
			}


			//******************
			#region Class Data members

			protected IList			Sequences		= null;
			/// <summary>
			/// -1 means no sequence has been entered yet, and m_enumerator is then null.
			/// </summary>
			protected int			m_sequenceIndex	= 0;
			protected IPositionedEnumerator	m_enumerator	= null;

			#endregion


			//******************
			#region Constructors
			public PositionedEnumerator( IList sequences )
			{
				this.Sequences = sequences;
				this.Reset();
			}

			/// <summary>
			/// Resumes from a snapshot made by GetCurrentPosition. The inner enumerator is rebuilt
			/// from the stored inner position, so one snapshot can be resumed more than once. Any
			/// other IListPosition type throws InvalidCastException.
			/// </summary>
			public PositionedEnumerator( IListPosition position )
			{			
				Position positionData = position as Position;
				if( positionData == null )
					throw new InvalidCastException();
				
				this.Sequences = positionData.Sequences;
				this.m_sequenceIndex = positionData.SequenceIndex;

				if( positionData.PositionedSequenceEnumerator != null )
					m_enumerator = (IPositionedEnumerator)( new RepeatedSequence.PositionedEnumerator( positionData.PositionedSequenceEnumerator ) );
				else
					m_enumerator = null;
			}
			#endregion Constructors

			#region IPositionedEnumerator Members

			public void Reset()
			{
				m_sequenceIndex = -1;
				m_enumerator = null;
			}

			public object Current
			{
				get
				{
					return m_enumerator.Current;
				}
			}

			/// <summary>
			/// Example with sequences [1, 2] played once and [3] played once: successive calls give
			/// 1, 2 and 3, then the index wraps to 0 and a fresh enumerator gives 1 again. False
			/// comes back only when there are no sequences or when every sequence visited in a full
			/// cycle is empty.
			/// </summary>
			public bool MoveNext()
			{
				bool sequenceFound = true;
				IPositionedEnumerable sequence = null;

				int startSequenceIndex = m_sequenceIndex;

				// When the enumeration has not started yet, a full cycle ends on the last sequence.
				if( startSequenceIndex < 0 )
					startSequenceIndex = Sequences.Count - 1;

				// Indicates whether the next sequence must be tried because the current one has no value.
				bool Knockout = false;

				do
				{
					Knockout = false;

					if( m_enumerator != null )
					{
						// When this succeeds, the continue below goes to the while test, where
						// Knockout is false, so the loop ends and true is returned.
						sequenceFound = m_enumerator.MoveNext();

						// The current sequence still has a value.
						if( sequenceFound == true )
							continue;
					}

					// Past the last sequence the index wraps to 0; with no sequences at all there
					// is nothing to enumerate.
					if( ( m_sequenceIndex = m_sequenceIndex + 1 ) >= Sequences.Count )
					{
						m_sequenceIndex = 0;

						if( Sequences.Count <= 0 )
							return (false);
					}

					sequence = ((IPositionedEnumerable)Sequences[m_sequenceIndex]);
					m_enumerator = sequence.GetEnumerator( null );
					m_enumerator.Reset();

					sequenceFound = m_enumerator.MoveNext();

					if( sequenceFound == false )
					{
						// Have we cycled through all the sequences?  No then we still have a chance to find a current value.
						if( m_sequenceIndex != startSequenceIndex )
						{
							// Loop back in order to move to the next 'sequence'.
							Knockout = true;
						}
						// Yes we have cycled through all the possible sequences, no need to loop again.
						else
						{
							Knockout = false;
							sequenceFound = false;
						}
					}
				}
				while( Knockout == true );

				return sequenceFound;
			}

			public IListPosition GetCurrentPosition()
			{
				return new Position( this.Sequences, m_sequenceIndex, m_enumerator );
			}

			#endregion
		}
		#endregion
		//******************

		protected ArrayList				Sequences			= null;
		/// <summary>
		/// The sequence that receives new values. Add sets it to each sequence it adds, and
		/// ClearAll sets it to null.
		/// </summary>
		protected RepeatedSequence		CurrentSequenceInternal	= default( RepeatedSequence );


		//******************
		#region Constructors

		public RepeatedList() : this( true )
		{
		}


		/// <summary>
		/// With createDefaultEmptySequence set, the list starts with one empty sequence that
		/// repeats without end, because AddNewSequence() passes -1.
		/// </summary>
		public RepeatedList( bool createDefaultEmptySequence )
		{
			this.Sequences = new System.Collections.ArrayList( 1 );

			if( createDefaultEmptySequence )
				this.AddNewSequence();
		}


		/// <summary>
		/// CurrentSequenceInternal is cleared too, so no later add goes to a removed sequence;
		/// IList.Clear instead starts a fresh default sequence.
		/// </summary>
		public void ClearAll()
		{
			this.Sequences.Clear();
			this.CurrentSequenceInternal = null;
		}
		#endregion Constructors

		#region Public Properties
		/// <summary>
		/// Reads and writes the current sequence, so one must exist; after ClearAll there is none
		/// until ObtainCurrentSequence or AddNewSequence creates one.
		/// </summary>
		public int NumRepetitions
		{
			get
			{
				return this.CurrentSequenceInternal.NumRepetitions;
			}
			set
			{
				this.CurrentSequenceInternal.NumRepetitions = value;
			}
		}
		#endregion

		#region Public Methods
		public void AddNewSequence()
		{
			this.AddNewSequence( -1 );
		}


		/// <summary>
		/// The new sequence is appended and becomes current, so later adds go to it.
		/// </summary>
		public void AddNewSequence( int numRepetitons )
		{
			RepeatedSequence sequence = this.CreateSequence();
			sequence.NumRepetitions = numRepetitons;
			this.Add( sequence );
		}
		#endregion
		//*********************

		public override bool Equals( object o )
		{
			// Two lists are equal when they hold the same number of sequences and each pair
			// matches by RepeatedSequence.Equals; which sequence is current is ignored.
			RepeatedList repeatedList = (RepeatedList)o;
			bool identical = ( this.Sequences.Count == repeatedList.Sequences.Count );

			if( identical == true )
			{
				int sequenceCounter = 0;
				int sequenceCount = this.Sequences.Count;

				for( ; sequenceCounter < sequenceCount; sequenceCounter++ )
				{
					if( !this.Sequences[ sequenceCounter ].Equals( repeatedList.Sequences[ sequenceCounter ] ) )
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


		//*******************

		#region IList implementation
		bool IList.IsReadOnly
		{
			get
			{
				return true;
			}
		}

		object IList.this[int index]
		{
			get
			{
				RepeatedSequence sequence;

				if( GetIndexInSequence( index, out sequence, out index ) )
					return sequence.List[ index ];

				throw new ArgumentOutOfRangeException();
			}
			set
			{
				RepeatedSequence sequence;

				if( GetIndexInSequence( index, out sequence, out index ) )
					sequence.List[ index ] = value;

				else
					throw new ArgumentOutOfRangeException();
			}
		}


		/// <summary>
		/// Maps a linear index by subtracting each sequence's Count until one can hold the rest,
		/// then taking the remainder modulo its value count. Example with [5, 6] twice (Count 4)
		/// followed by [9] forever: index 3 gives value 6, and index 5 leaves 1 for the second
		/// sequence, giving 9. A pass that finds nothing starts another with the leftover, so [5,
		/// 6] twice alone maps index 9 to 1 and returns 6. A pass that subtracts nothing, as when
		/// all sequences are empty, returns false.
		/// </summary>
		protected bool GetIndexInSequence( int linearIndex, out RepeatedSequence sequence, out int indexInSequence )
		{
			sequence = null;
			indexInSequence = -1;

			int count;
			int currentIndex = linearIndex;

			do
			{
				linearIndex = currentIndex;

				foreach( RepeatedSequence sequenceInList in this.Sequences )
				{
					count = sequenceInList.Count;
					if( currentIndex < count )
					{
						count = sequenceInList.List.Count;
						currentIndex %= count;

						sequence = sequenceInList;
						indexInSequence = currentIndex;
						return true;
					}
					currentIndex -= count;
				}
			}
			while( linearIndex != currentIndex );

			return false;
		}


		void IList.RemoveAt( int index )
		{
		}

		void IList.Insert( int index, object value )
		{
		}

		void IList.Remove( object value )
		{
		}

		bool IList.Contains( object value )
		{
			return false;
		}


		void IList.Clear()
		{
			this.Sequences.Clear();
			this.AddNewSequence();
		}

		int IList.IndexOf( object value )
		{
			return 0;
		}

		/// <summary>
		/// Adds to the current sequence as it stands; unlike AddToSequence(object), this creates no
		/// sequence when the current one is null.
		/// </summary>
		int IList.Add( object value )
		{
			return this.AddToSequence( value, this.CurrentSequenceInternal );
		}


		bool IList.IsFixedSize
		{
			get
			{
				return false;
			}
		}
		#endregion IList implementation

		#region ICollection implementation
		bool ICollection.IsSynchronized
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Sums the Counts of the sequences. A non-empty sequence that repeats without end reports
		/// int.MaxValue, and reaching that value stops the sum there.
		/// </summary>
		int ICollection.Count
		{
			get
			{
				int count = 0;
				int countInSequence;

				foreach( RepeatedSequence sequence in this.Sequences )
				{
					if( ( countInSequence = sequence.Count ) >= int.MaxValue )
					{
						count = countInSequence;
						break;
					}
					count += countInSequence;
				}

				return count;
			}
		}

		void ICollection.CopyTo( System.Array array, int index )
		{
		}

		object ICollection.SyncRoot
		{
			get
			{
				return null;
			}
		}
		#endregion ICollection implementation

		#region IEnumerable implementation
		public IEnumerator GetEnumerator()
		{
			return new PositionedEnumerator( this.Sequences );
		}
		#endregion

		#region IPositionedEnumerable Members

		public IPositionedEnumerator GetEnumerator( IListPosition position )
		{
			if( position == null )
				return new PositionedEnumerator( this.Sequences );
			else
				return new PositionedEnumerator( position );
		}

		#endregion

		//****************

		protected void Add( RepeatedSequence sequence )
		{
			this.Sequences.Add( sequence );
			this.CurrentSequenceInternal = sequence;
		}


		protected int AddToSequence( object value )
		{
			RepeatedSequence sequence = this.ObtainCurrentSequence();

			return this.AddToSequence( value, sequence );
		}
		//*****************


		protected abstract int AddToSequence( object avalue, RepeatedSequence sequence );
		protected abstract void InsertToSequence( int index, object value, RepeatedSequence sequence );
		protected abstract RepeatedSequence CreateSequence();
		//*****************

		protected void InsertToSequence( int index, object value )
		{
			RepeatedSequence sequence = this.ObtainCurrentSequence();

			this.InsertToSequence( index, value, sequence );
		}
		//******************

		#region Some more helper properties
		public RepeatedSequence ActiveSequence
		{
			get
			{
				return this.CurrentSequenceInternal;
			}
		}

		/// <summary>
		/// Creates and installs a default sequence that repeats without end when there is none, so
		/// AddToSequence and InsertToSequence have a target even after ClearAll.
		/// </summary>
		public RepeatedSequence ObtainCurrentSequence()
		{
			if( this.CurrentSequenceInternal == null )
				this.AddNewSequence();

			return this.CurrentSequenceInternal;
		}

		public RepeatedSequence CurrentSequence
		{
			get
			{
				return this.CurrentSequenceInternal;
			}
		}
		#endregion
		//********************
	}
	#endregion
}
