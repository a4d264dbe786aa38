/*
 * Stores integer values in repeating sequences built on RepeatedList. Values always go into the
 * current sequence, and a newly added sequence becomes current. Reading by index or by enumeration
 * walks the sequences in order and repeats each one. For example, list = 5; list = list * 2;
 * list++; list += 10 yields 5, 5, 10, 10, 10 and so on.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// An object defining a list of fixed values for the maximum items drawn
	/// at the different 'levels' (pages).
	/// </summary>
	internal class MaxItemsList : RepeatedList, ICloneable
	{
		//******************
		#region Constructors
		public MaxItemsList() : base()
		{
		}

		public MaxItemsList( bool createDefaultEmptySequence ) : base( createDefaultEmptySequence )
		{
		}


		/// <summary>
		/// The base constructor has already created an empty sequence that repeats without end, so
		/// the single value given here repeats forever.
		/// </summary>
		public MaxItemsList( int value )
		{
			this.AddToSequence( value );
		}


		public MaxItemsList( params int[] values )
		{
			foreach( int val in values )
				this.AddToSequence( val );
		}


		/// <summary>
		/// Each copied sequence gets its own ArrayList and repetition count, so later changes to
		/// either list leave the other alone. Since Add makes each copy current, the last copy
		/// stays current when the source has no current sequence. ArrayList.IndexOf uses the
		/// content-based Equals of RepeatedSequence, so among identical sequences the first one is
		/// chosen.
		/// </summary>
		public MaxItemsList( MaxItemsList maxItemsList ) : base( false )
		{
			RepeatedSequence newSequence;

			foreach( RepeatedSequence sequence in maxItemsList.Sequences )
			{
				newSequence = new RepeatedSequence( new System.Collections.ArrayList( sequence.List ), sequence.NumRepetitions );
				this.Add( newSequence );
			}

			int currentSequenceIndex = maxItemsList.Sequences.IndexOf( maxItemsList.CurrentSequenceInternal );
			if( currentSequenceIndex >= 0 )
				this.CurrentSequenceInternal = (RepeatedSequence)this.Sequences[ currentSequenceIndex ];
		}
		#endregion
		//******************


		//******************

		public int Add( int value )
		{
			return this.AddToSequence( value );
		}


		public void AddRange( params int[] values )
		{
			foreach( int val in values )
				this.AddToSequence( val );
		}


		public void Insert( int index, int value )
		{
			this.InsertToSequence( index, value );
		}


		public void ClearCurrentSequence()
		{
			RepeatedSequence sequence = this.ObtainCurrentSequence();
			sequence.List.Clear ();
		}


		public void RemoveAt( int index )
		{
			if( index >= 0 )
			{
				RepeatedSequence sequence = this.ObtainCurrentSequence();
				sequence.List.RemoveAt( index );
			}
		}

		public int this[ int index ]
		{
			get
			{
				return (int)((IList)this)[ index ];
			}
		}
		//****************

		public void AddNewSequence( int numRepetitions, params int[] values )
		{
			base.AddNewSequence( numRepetitions );

			this.AddRange( values );
		}


		public static implicit operator MaxItemsList ( int value )
		{
			return new MaxItemsList( value );
		}


		/// <summary>
		/// Mutates and returns the same instance; no copy is made.
		/// </summary>
		public static MaxItemsList operator +( MaxItemsList maxItemsList, int value )
		{
			maxItemsList.Add( value );
			return maxItemsList;
		}


		/// <summary>
		/// Sets the repetition count of the current sequence only.
		/// </summary>
		public static MaxItemsList operator *( MaxItemsList maxItemsList, int value )
		{
			maxItemsList.NumRepetitions = value;
			return maxItemsList;
		}


		public static MaxItemsList operator ++( MaxItemsList maxItemsList )
		{
			maxItemsList.AddNewSequence();
			return maxItemsList;
		}
		//****************

		protected override RepeatedSequence CreateSequence()
		{
			return new RepeatedSequence( new ArrayList() );
		}


		protected override int AddToSequence( object value, RepeatedSequence sequence )
		{
			// Unboxing throws InvalidCastException for anything but a boxed int.
			int val = (int)value;
			return sequence.List.Add( val );
		}


		protected override void InsertToSequence( int index, object value, RepeatedSequence sequence )
		{
			int val = (int)value;
			sequence.List.Insert( index, val );
		}
		//*****************

		#region ICloneable Members

		public object Clone()
		{
			return new MaxItemsList( this );
		}

		#endregion
	}
}
