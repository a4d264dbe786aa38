/*
 * A typed list of Page objects on CollectionBase that raises PageAdded or PageRemoved after each
 * change made through Add, AddRange, Insert or Remove. The events carry EventArgs.Empty, so a
 * handler learns only that the collection changed, not which page changed. Add, Insert and Remove
 * skip null pages; the indexer setter writes straight to the list and raises nothing.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace Xceed.Reporting.Paper
{
  internal class PageCollection : CollectionBase
  {
    #region EVENTS INTERNAL FIELDS
    private EventHandler PageAddedInternal;
    private EventHandler PageRemovedInternal;
    #endregion //EVENTS INTERNAL FIELDS

    #region LIFETIME
    public PageCollection()
    {
    }
    
    /// <summary>
    /// The pages are added during construction, before any handler can subscribe, so no PageAdded
    /// event reaches anyone; a null array adds nothing.
    /// </summary>
    public PageCollection( params Page[] items )
    {
      this.AddRange( items );
    }
    #endregion //LIFETIME
        
    #region EVENT SOURCE PageAdded
    
    public event EventHandler PageAdded
    {
      [MethodImplAttribute( MethodImplOptions.Synchronized )]
      add { PageAddedInternal = ( EventHandler ) Delegate.Combine( PageAddedInternal , value ); }
      [MethodImplAttribute( MethodImplOptions.Synchronized )]
      remove { PageAddedInternal = ( EventHandler ) Delegate.Remove( PageAddedInternal , value ); }
    }
    #endregion
    
    #region EVENT SOURCE PageRemoved
    
    public event EventHandler PageRemoved
    {
      [MethodImplAttribute( MethodImplOptions.Synchronized )]
      add { PageRemovedInternal = ( EventHandler ) Delegate.Combine( PageRemovedInternal , value ); }
      [MethodImplAttribute( MethodImplOptions.Synchronized )]
      remove { PageRemovedInternal = ( EventHandler ) Delegate.Remove( PageRemovedInternal , value ); }
    }
    #endregion
   
    public Page Add( Page page )
    {
      if( page != null )
      {
        this.List.Add( page );
        OnPageAdded( EventArgs.Empty );
      }
      return page;
    }

    /// <summary>
    /// Unlike Add, this does not check items for null, and it raises one PageAdded per item rather
    /// than one for the whole range.
    /// </summary>
    public void AddRange( ICollection pages )
    {
      if( pages != null )
      {
        foreach( object page in pages )
        {
          this.List.Add( page );
          OnPageAdded( EventArgs.Empty );
        }
      }
    }

    /// <summary>
    /// The event fires only after List.Remove returns, so when CollectionBase throws for a page
    /// that is not in the list, no PageRemoved is raised.
    /// </summary>
    public void Remove( Page page )
    {
      if( page != null )
      {
        this.List.Remove( page );
        OnPageRemoved( EventArgs.Empty );
      }
    }

    public Page Insert( Int32 index , Page page )
    {
      if( page != null )
      {
        this.List.Insert( index , page );
        OnPageAdded( EventArgs.Empty );
      }
      return page;
    }

    public Page this[Int32 index]
    {
      get
      {
        return ( Page ) List[ index ];
      }
      set
      {
        List[ index ] = value;
      }
    }

    public bool IsEmpty
    {
      get
      {
        return ( this.Count > 0 ? false : true );
      }
    }

    protected virtual void OnPageAdded( EventArgs e )
    {
      if( PageAddedInternal != null )
      {
        PageAddedInternal( this , e );
      }
    }

    protected virtual void OnPageRemoved( EventArgs e )
    {
      if( PageRemovedInternal != null )
      {
        PageRemovedInternal( this , e );
      }
    }
  }
}
