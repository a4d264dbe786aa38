/*
 * Keeps ILayoutableRenderer items in a CollectionBase, with typed access plus ordered insertion
 * and sorting. Add, AddUnique, Remove and Insert ignore null items and go through List. The
 * ICollection constructor and AddRange copy straight into InnerList without that check.
 */
using System;
using System.Collections;
using Xceed.Reporting.Paper;

namespace Xceed.Reporting.Paper.Render
{
  // An implementation of an ILayoutableRenderer-typed collection.
  internal class LayoutableRendererCollection : CollectionBase
  {
    public LayoutableRendererCollection()
    {
    }

    public LayoutableRendererCollection( ILayoutableRenderer item )
    {
      this.Add( item );
    }

    public LayoutableRendererCollection( ICollection items )
    {
      base.InnerList.AddRange( items );
    }

    public bool IsEmpty
    {
      get
      {
        return ( base.Count <= 0 );
      }
    }

    public int Add( ILayoutableRenderer item )
    {
      if( item != null )
        return base.List.Add( item );
      else
        return -1;
    }

    /// <summary>
    /// Returns -1 when the item is null or already present, by the list's equality check.
    /// </summary>
    public int AddUnique( ILayoutableRenderer item )
    {
      if( item != null && !base.List.Contains( item ) )
        return base.List.Add( item );
      else
        return -1;
    }

    public void AddRange( ICollection items )
    {
      base.InnerList.AddRange( items );
    }

    public void Remove( ILayoutableRenderer item )
    { 
      if( item != null )
        base.List.Remove( item );
    }

    public void Insert( int index, ILayoutableRenderer item )
    {
      if( item != null )
        base.List.Insert( index, item );
    }

    public int Insert( ILayoutableRenderer item, IComparer comparer )
    {
      // Starts at the last item and walks back past every item that compares greater, then inserts
      // just after the first one that does not, so equal items keep their arrival order. Example:
      // inserting 3 into [1, 3, 5] stops at the existing 3 at index 1 and inserts at index 2.
      int index = ( ( ICollection )base.List ).Count - 1;

      if( item != null )
      {
        while( index >= 0 && comparer.Compare( item, base.List[ index ] ) < 0 )
          --index;

        ++index;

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

    public ILayoutableRenderer this[ int index ]
    {
      get 
      {
        return ( ILayoutableRenderer )base.List[ index ];
      }
      set 
      {
        base.List[ index ] = value;
      }
    }

    public int IndexOf( ILayoutableRenderer item )
    {
      return base.List.IndexOf( item );
    }

    /// <summary>
    /// The overloads taking ILayoutable and IRenderer search the same list with the same equality
    /// check.
    /// </summary>
    public int IndexOf( ILayoutable item )
    {
      return base.List.IndexOf( item );
    }

    public bool Contains( ILayoutableRenderer value )
    {
      return base.List.Contains( value );
    }
    public bool Contains( IRenderer value )
    {
      return base.List.Contains( value );
    }
  }
}
