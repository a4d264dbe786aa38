/*
 * Adds a key/value pair to an array of entries, after rejecting a null key and any key that
 * IndexOf already finds; each call allocates an array one slot larger and copies the old entries
 * over.
 */
using System;
using System.Collections;


namespace Xceed.Utils.Collections
{
	internal partial class LightHashtable
	{
		//----------------------------------------------------------------
		public void Add( object key, object value )
		{
			if ( key == null )
				throw new ArgumentNullException( "key" );

			if ( IndexOf( key ) != -1 )
				throw new ArgumentException( "An entry with the same key already exists.", "key" );

			int entryCount = ( m_entries != null ) ? m_entries.Length : 0;

			// The array grows by one entry, as Remove shrinks it by one.
			DictionaryEntry[] entries = new DictionaryEntry[ entryCount + 1 ];

			if ( entryCount > 0 )
				Array.Copy( m_entries, 0, entries, 0, entryCount );

			// The new pair goes last, so entries keep the order they were added in; m_entries
			// points at the new array only once it is complete.
			entries[ entryCount ] = new DictionaryEntry( key, value );
			m_entries = entries;
		}
	}
}
