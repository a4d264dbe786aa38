/*
 * Keeps page borders in three zones of one list: standard borders first, then background layers,
 * then header and footer borders last. ComputeInsertIndex picks the position and updates the zone
 * counters in the same call, so each add computes the index and then inserts at it. The background
 * zone's size is whatever Count leaves after subtracting both counters. Remove lowers the matching
 * counter, and the indexer has no setter.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
  internal class PageBorderCollection : CollectionBase
  {
    /// <summary>
    /// Running counts used to locate zone boundaries; Remove decrements the count of the zone the
    /// removed item was in.
    /// </summary>
    protected int HeaderFooterBorderCount;
    /// <summary>
    /// Equals the number of leading standard borders, which is also the next standard insert
    /// position.
    /// </summary>
    protected int StandardBorderCount;

    public PageBorderCollection()
    {
      this.Initialize();
    }

    public PageBorderCollection( Border[] items )
    {
      this.Initialize();
      this.AddRange( items );
    }

    private void Initialize()
    {
      this.HeaderFooterBorderCount = 0;
      this.StandardBorderCount     = 0;
    }

    protected int ComputeInsertIndex( Border border )
    {
      return this.ComputeInsertIndex( border, false );
    }
    /// <summary>
    /// Each call can bump a counter, so it must be followed by exactly one insert at the returned
    /// index. Example: with two standard borders, one background and one header (Count 4), a header
    /// goes to 4, a background to 3 and a standard border to 2. The header flag is tested first, so
    /// a header-flagged border still goes to the end when behaveAsBackground is true.
    /// </summary>
    protected int ComputeInsertIndex( Border border, bool behaveAsBackground )
    {
      int index;

      if( border.BehaveAsHeader )
      {
        // Header or Footer, always added at the end
        index = this.List.Count;
        this.HeaderFooterBorderCount++;
      }
      else
      {
        if( behaveAsBackground )
        {
          // Background, added at the end but before the headers and footers
          index = this.List.Count - this.HeaderFooterBorderCount;
        }
        else
        {
          // Normal border, added before the headers and the background adornment, but after the previous normal borders
          index = this.StandardBorderCount++;
        }
      }

      return index;
    }

    /// <summary>
    /// Returns the zone-based index the item was inserted at, or -1 for a null item.
    /// </summary>
    public int Add( Border item )
    {
      int index = -1;

      if( item != null )
      {
        index = this.ComputeInsertIndex( item );
        this.List.Insert( index, item );
      }

      return index;
    }
    public void Add( params Border[] items )
    {
      if( items != null )
      {
        int index;
        IList list = base.List;

        foreach( Border docElement in items )
        {
          index = this.ComputeInsertIndex( docElement );
          list.Insert( index, docElement );
        }
      }
    }
    /// <summary>
    /// The only path that puts a border in the background zone.
    /// </summary>
    protected int Add( Border item, bool behaveAsBackground )
    {
      int index = -1;

      if( item != null )
      {
        index = this.ComputeInsertIndex( item, behaveAsBackground );
        this.List.Insert( index, item );
      }

      return index;
    }

    public void AddRange( params Border[] items )
    {
      if( items != null )
      {
        int index;
        IList list = base.List;

        foreach( Border docElement in items )
        {
          index = this.ComputeInsertIndex( docElement );
          list.Insert( index, docElement );
        }
      }
    }

    /// <summary>
    /// A null or empty collection adds nothing; every element must be a Border for the foreach
    /// cast.
    /// </summary>
    public void AddRange( ICollection items )
    {
      if( items != null && items.Count > 0 )
      {
        int index;
        IList list = base.List;

        foreach( Border docElement in items )
        {
          index = this.ComputeInsertIndex( docElement );
          list.Insert( index, docElement );
        }
      }
    }

    /// <summary>
    /// Removal decrements the counter of the zone the item was in, so later insert indices no
    /// longer count the removed item.
    /// </summary>
    public void Remove(Border item)
    {
      if( item != null )
      {
        int index = this.List.IndexOf( item );
        if( index >= 0 )
        {
          // Background items match neither test, so removing one changes no counter; their zone
          // shrinks through Count alone.
          if( index < this.StandardBorderCount )
            this.StandardBorderCount--;
          else if( index >= this.List.Count - this.HeaderFooterBorderCount )
            this.HeaderFooterBorderCount--;
          this.List.RemoveAt( index );
        }
      }
    }

    public Border this[int index]
    {
      get
      {
        return (Border) this.List[index];
      }
    }

    public int IndexOf( Border item )
    {
      return List.IndexOf( item );
    }

    public bool IsEmpty
    {
      get
      {
        return Count <= 0;
      }
    }

    /// <summary>
    /// Borders from these single-side helpers set RepeatWithMainElement to false and go into the
    /// standard zone.
    /// </summary>
    public void AddTopBorder( Element element )
    {
      Border border = new TopBorder( element );
      border.RepeatWithMainElement = false;
      this.Add( border );
    }

    public void AddBottomBorder( Element element )
    {
      Border border = new BottomBorder( element );
      border.RepeatWithMainElement = false;
      this.Add( border );
    }

    public void AddLeftBorder( Element element )
    {
      Border border = new LeftBorder( element );
      border.RepeatWithMainElement = false;
      this.Add( border );
    }

    public void AddRightBorder( Element element )
    {
      Border border = new RightBorder( element );
      border.RepeatWithMainElement = false;
      this.Add( border );
    }

    /// <summary>
    /// Zero spacing and no RepeatWithMainElement change; the four borders enter the standard zone
    /// in the order top, right, bottom, left.
    /// </summary>
    public void AddRectangularBorder( Element horizontalElement, Element verticalElement )
    {
      Border[] borders = new Border[]
        {
          new TopBorder( horizontalElement, 0 ),
          new RightBorder( verticalElement, 0 ),
          new BottomBorder( horizontalElement, 0 ),
          new LeftBorder( verticalElement, 0 ) };
      this.Add( borders );
    }

    /// <summary>
    /// A Layer added this way is not a background: it joins the standard zone after the earlier
    /// standard borders.
    /// </summary>
    public void AddLayer( Element element )
    {
      this.Add( new Layer( element ) );
    }

    public void AddBackgroundLayer( Element element )
    {
      this.AddBackgroundLayer( new Layer( element ) );
    }

    public void AddBackgroundLayer( Layer layer )
    {
      // Current background zone size; for example Count 5 with 2 standard borders and 1 header
      // gives 2.
      int index = this.List.Count - this.StandardBorderCount - this.HeaderFooterBorderCount;
      // With no background yet, a Spacer layer that demands maximum size is inserted first, so the
      // background zone always starts with it.
      if( index <= 0 )
      {
        // Add an invisible element to break the layer context
        Spacer spacer = new Spacer();
        spacer.DemandMaximumSize = true;

        this.Add( new Layer( spacer ), true );
      }

      // Add the background
      this.Add( layer, true );
    }

    /// <summary>
    /// Header and footer helpers set BehaveAsHeader, which places the border at the end, past any
    /// background layers.
    /// </summary>
    public void AddHorizontalHeader( Element element )
    {
      Border border = new LeftBorder( element );
      border.BehaveAsHeader = true;
      this.Add( border );
    }

    public void AddHorizontalFooter( Element element )
    {
      Border border = new RightBorder( element );
      border.BehaveAsHeader = true;
      this.Add( border );
    }

    public void AddVerticalHeader( Element element )
    {
      Border border = new TopBorder( element );
      border.BehaveAsHeader = true;
      this.Add( border );
    }

    public void AddVerticalFooter( Element element )
    {
      Border border = new BottomBorder( element );
      border.BehaveAsHeader = true;
      this.Add( border );
    }
  }

}
