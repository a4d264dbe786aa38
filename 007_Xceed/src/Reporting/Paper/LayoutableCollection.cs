/*
 * Typed ILayoutable collection built on CollectionBase. Add, Remove and both Insert overloads
 * ignore a null item, while the ICollection constructor, AddRange and the Sort methods work on
 * InnerList directly.
 */
using System.Collections;

namespace Xceed.Reporting.Paper
{
	internal class LayoutableCollection : CollectionBase
	{
		public LayoutableCollection()
		{
		}

		public LayoutableCollection( ILayoutable item )
		{
			this.Add( item );
		}

		public LayoutableCollection( ICollection items )
		{
			base.InnerList.AddRange( items );
		}

		public bool IsEmpty
		{
			get
			{
				return base.Count <= 0;
			}
		}

		/// <summary>
		/// Returns the new index, or -1 when item is null.
		/// </summary>
		public int Add( ILayoutable item )
		{
			if( item != null )
			{
				return base.List.Add( item );
			}
			else
			{
				return -1;
			}
		}

		public void AddRange( ICollection items )
		{
			base.InnerList.AddRange( items );
		}

		public void Remove( ILayoutable item )
		{
			if( item != null )
			{
				base.List.Remove( item );
			}
		}

		public void Insert( int index, ILayoutable item )
		{
			if( item != null )
			{
				base.List.Insert( index, item );
			}
		}

		/// <summary>
		/// Scans back from the end past items the comparer ranks after the new one, so it lands
		/// after any equal items. Example: inserting 4 into 1,3,5 stops at 3 and inserts at index
		/// 2. A null item returns Count - 1 and inserts nothing.
		/// </summary>
		public int Insert( ILayoutable item, IComparer comparer )
		{
			int index = ( (ICollection)base.List ).Count - 1;

			if( item != null )
			{
				for( ; index >= 0 && comparer.Compare( item, base.List[ index ] ) < 0; index-- ) ;

				index++;

				base.List.Insert( index, item );
			}

			return index;
		}

		public virtual void Sort( IComparer comparer )
		{
			base.InnerList.Sort( comparer );
		}

		public virtual void Sort( int index, int count, IComparer comparer )
		{
			base.InnerList.Sort( index, count, comparer );
		}

		public ILayoutable this[ int index ]
		{
			get
			{
				return (ILayoutable)base.List[ index ];
			}
			set
			{
				base.List[ index ] = value;
			}
		}

		public int IndexOf( ILayoutable item )
		{
			return base.List.IndexOf( item );
		}

		public bool Contains( ILayoutable value )
		{
			return base.List.Contains( value );
		}
	}
}
