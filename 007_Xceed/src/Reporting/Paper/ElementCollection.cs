/*
 * Holds the elements of a group as a typed list over CollectionBase: Add appends and returns the
 * new index, Remove drops the first match, the indexer casts back to Element, and IsEmpty reports
 * no elements.
 */
using System.Collections;

namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// The elements of a group, in layout order.
	/// </summary>
	internal class ElementCollection : CollectionBase
	{
		public ElementCollection()
		{
		}

		public ElementCollection( params Element[] elements )
		{
			if( elements != null )
			{
				foreach( Element element in elements )
					this.Add( element );
			}
		}

		public bool IsEmpty
		{
			get
			{
				return this.Count <= 0;
			}
		}

		public int Add( Element element )
		{
			return this.List.Add( element );
		}

		public void Remove( Element element )
		{
			this.List.Remove( element );
		}

		public Element this[ int index ]
		{
			get
			{
				return (Element)this.List[ index ];
			}
		}
	}
}
