/*
 * Implements IDictionary with one DictionaryEntry array whose length always equals the entry
 * count, and null stands for empty. Lookups scan the array linearly and compare keys with ==,
 * which on object means reference identity. Two separately boxed 5s are therefore different keys,
 * and so are two equal strings built at run time. Every removal allocates a shorter array.
 * Enumerators and the Keys and Values snapshots copy the current array, so later changes do not
 * reach them.
 */
using System;
using System.Collections;


namespace Xceed.Utils.Collections
{
	internal partial class LightHashtable : System.Collections.IDictionary, System.ICloneable
	{
		//----------------------------------------------------------------
		public LightHashtable()
		{
			m_entries = null;
		}

		//----------------------------------------------------------------
		public LightHashtable( LightHashtable template )
		{
			// The copy is shallow. The DictionaryEntry structs are copied into a new array, but
			// keys and values are shared with the template.
			if ( template == null )
				throw new ArgumentNullException( "template" );

			DictionaryEntry[] entries = template.m_entries;

			if ( entries == null )
			{
				m_entries = null;
				return;
			}

			int entryCount = entries.Length;

			m_entries = new DictionaryEntry[ entryCount ];
			Array.Copy( entries, 0, m_entries, 0, entryCount );
		}

		//----------------------------------------------------------------
		public IDictionaryEnumerator GetEnumerator()
		{
			// An empty array stands in for null because the enumerator constructor rejects null.
			return new LightHashtableEnumerator( m_entries ?? new DictionaryEntry[ 0 ] );
		}

		//----------------------------------------------------------------
		IEnumerator IEnumerable.GetEnumerator()
		{
			return new LightHashtableEnumerator( m_entries ?? new DictionaryEntry[ 0 ] );
		}

		//----------------------------------------------------------------
		public void Remove( object key )
		{
			if ( key == null )
				throw new ArgumentNullException( "key" );

			// A key that is absent is a no-op.
			int index = IndexOf( key );

			if ( index != -1 )
			{
				int entryCount = m_entries.Length;

				// Setting the array to null here keeps the rule that an empty table holds null,
				// never a zero-length array.
				if ( entryCount == 1 )
				{
					// Cas special - il ne reste qu'un entry.
					m_entries = null;
					return;
				}

				// Example: with five entries, removing index 2 leaves four. Entries 0 to 1 are
				// copied as they are, then two entries from index 3 onward move down to index 2.
				entryCount--;

				DictionaryEntry[] entries = new DictionaryEntry[ entryCount ];

				if ( index == 0 )
				{
					Array.Copy( m_entries, 1, entries, 0, entryCount );
				}
				else if ( index == entryCount )
				{
					Array.Copy( m_entries, 0, entries, 0, entryCount );
				}
				else
				{
					Array.Copy( m_entries, 0, entries, 0, index );
					Array.Copy( m_entries, index + 1, entries, index, entryCount - index );
				}

				m_entries = entries;
			}
		
		}

		//----------------------------------------------------------------
		public void Clear()
		{
			m_entries = null;
		}

		//----------------------------------------------------------------
		public bool Contains( object key )
		{
			if ( key == null )
				throw new ArgumentNullException( "key" );

			if ( m_entries != null )
			{
				for ( int t = 0 ; t != m_entries.Length ; t++ )
				{
					// Reference comparison, the same test IndexOf uses.
					if ( m_entries[ t ].Key == key )
						return true;
				}
			}
		
			return false;
		}

		//----------------------------------------------------------------
		public object this[ object key ]
		{
			get
			{
				if ( key == null )
					throw new ArgumentNullException( "key" );

				int index = IndexOf( key );

				// Null is returned both for an absent key and for a stored null value; Contains
				// tells them apart.
				if ( index != -1 )
					return m_entries[ index ].Value;
				else
					return null;
			}
			
			set
			{
				if ( key == null )
					throw new ArgumentNullException( "key" );

				int index = IndexOf( key );

				if ( index == -1 )
				{
					// Setting a missing key adds it.
					Add( key, value );
					return;
					
				}

				// An array element is a variable, so this updates the stored struct in place
				// instead of a copy.
				m_entries[ index ].Value = value;
			}
		}

		//----------------------------------------------------------------
		public System.Collections.ICollection Values
		{
			get
			{
				// Keys and Values return fresh arrays in the same order, so their positions line
				// up.
				if ( m_entries == null )
					return new object[ 0 ];

				int entryCount = m_entries.Length;
				object[] values = new object[ entryCount ];

				for ( int t = 0 ; t < entryCount ; t++ )
					values[ t ] = m_entries[ t ].Value;

				return values;
			}
		}

		//----------------------------------------------------------------
		public System.Collections.ICollection Keys
		{
			get
			{
				if ( m_entries == null )
					return new object[ 0 ];

				int entryCount = m_entries.Length;
				object[] values = new object[ entryCount ];

				for ( int t = 0 ; t < entryCount ; t++ )
					values[ t ] = m_entries[ t ].Key;

				return values;
			}
		}

		//----------------------------------------------------------------
		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		//----------------------------------------------------------------
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		//----------------------------------------------------------------
		public void CopyTo( Array array, int index )
		{
			// An empty table copies nothing into the target array.
			if ( m_entries != null )
				m_entries.CopyTo( array, index );
		}

		//----------------------------------------------------------------
		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		//----------------------------------------------------------------
		public int Count
		{
			get
			{
				if ( m_entries != null )
					return m_entries.Length;
				else
					return 0;
			}
		}

		//----------------------------------------------------------------
		public object SyncRoot
		{
			get
			{
				// The returned object changes whenever the array is replaced, and it is the table
				// itself while the table is empty.
				if ( m_entries != null )
					return m_entries.SyncRoot;
				else
					return this;
			}
		}

		//----------------------------------------------------------------
		public object Clone()
		{
			// The clone is shallow and is built through the copy constructor.
			return new LightHashtable( this );
		}

		//----------------------------------------------------------------
		internal int IndexOf( object key )
		{
			if ( m_entries != null )
			{
				for ( int t = 0 ; t != m_entries.Length ; t++ )
				{
					if ( m_entries[ t ].Key == key )
						return t;
				}
			}
		
			return -1;
		}

		//----------------------------------------------------------------
		class LightHashtableEnumerator : System.Collections.IDictionaryEnumerator
		{
			public LightHashtableEnumerator( DictionaryEntry[] entries )
			{
				if ( entries == null )
					throw new ArgumentNullException( "entries" );

				// Cloning makes the enumerator a snapshot that later table changes leave alone.
				m_entries = (DictionaryEntry[])entries.Clone();
				m_currentIndex = -1;
			}

			public object Key
			{
				get
				{
					return this.Entry.Key;
				}
			}

			public object Value
			{
				get
				{
					return this.Entry.Value;
				}
			}

			public DictionaryEntry Entry
			{
				get
				{
					// This throws before the first MoveNext and after MoveNext has returned false.
					if ( ( m_currentIndex < 0 ) || ( m_currentIndex >= m_entries.Length ) )
						throw new InvalidOperationException ( "An attempt was made to position the enumerator before the first element of the collection or after the last element." );

					return m_entries[ m_currentIndex ];
				}
			}

			public void Reset()
			{
				m_currentIndex = -1;
			}

			public bool MoveNext()
			{
				return ++m_currentIndex < m_entries.Length;
			}

			public object Current
			{
				get
				{
					return this.Entry;
				}
			}

			DictionaryEntry[]	m_entries;
			int					m_currentIndex;
		}

		//----------------------------------------------------------------
		DictionaryEntry[]	m_entries;	

	}

}
