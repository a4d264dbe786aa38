/*
 * Holds the Border objects attached to an element as a plain ordered list on top of
 * CollectionBase, in the order they are added. The single-item Add is the path every helper takes:
 * each AddTop/Bottom/Left/RightBorder or AddLayer overload builds the matching Border subtype
 * around the given Element and returns Add's index. The header and footer helpers also set
 * BehaveAsHeader before adding. Unlike PageBorderCollection, no zones are kept, so a
 * header-flagged border sits wherever it is appended, and Insert or the indexer setter can place
 * any border anywhere.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper
{
  internal class BorderCollection : CollectionBase
  {
    public BorderCollection()
    {
    }

    /// <summary>
    /// Hands the array to the params AddRange, so a null array gives an empty collection.
    /// </summary>
    public BorderCollection( Border[] items )
    {
      this.AddRange( items );
    }

    /// <summary>
    /// Returns the position the item was appended at, or -1 when item is null and nothing is added;
    /// every helper below returns this value to its caller.
    /// </summary>
    public int Add( Border item )
    {
      int index = -1;

      if( item != null )
      {
        index = this.List.Add( item );
      }

      return index;
    }
    /// <summary>
    /// Appends the items in array order and returns nothing; a null array is ignored.
    /// </summary>
    public void Add( params Border[] items )
    {
      if( items != null )
      {
        IList list = List;

        foreach( Border docElement in items )
        {
          list.Add( docElement );
        }
      }
    }

    /// <summary>
    /// Works the same way as the params Add overload: items are appended in array order and a null
    /// array is ignored.
    /// </summary>
    public void AddRange( params Border[] items )
    {
      if( items != null )
      {
        IList list = List;

        foreach( Border docElement in items )
        {
          list.Add( docElement );
        }
      }
    }

		/// <summary>
		/// Each element is cast to Border by the foreach, so an element of another type throws
		/// InvalidCastException after the earlier elements have already been added.
		/// </summary>
		public void AddRange(ICollection items)
		{
			if(items != null)
			{
				IList list = List;

				foreach(Border docElement in items)
				{
					list.Add( docElement );
				}
			}
		}

    /// <summary>
    /// A null item is ignored rather than passed to the list.
    /// </summary>
    public void Remove(Border item)
    {
      if( item != null )
      {
        this.List.Remove( item );
      }
    }

    /// <summary>
    /// A null item is ignored; index must lie between 0 and Count, as IList.Insert requires.
    /// </summary>
    public void Insert( int index, Border item )
    {
      if( item != null )
      {
        this.List.Insert( index, item );
      }
    }

    /// <summary>
    /// The getter casts the stored object back to Border; the setter replaces the entry in place
    /// without going through Add, so Add's null filter does not apply there.
    /// </summary>
    public Border this[int index]
    {
      get
      {
        return (Border) this.List[index];
      }

      set
      {
        this.List[index] = value;
      }
    }

    /// <summary>
    /// Returns -1 when the item is not in the list.
    /// </summary>
    public int IndexOf( Border item )
    {
      return List.IndexOf( item );
    }

    /// <summary>
    /// True when no borders are held; Count comes from CollectionBase.
    /// </summary>
    public bool IsEmpty
    {
      get
      {
        return Count <= 0;
      }
    }

    /// <summary>
    /// Wraps the element in a TopBorder, which uses 4f spacing when none is given, and appends it;
    /// the overloads below forward spacing, keepTogether and spanWithTreeBranch to the matching
    /// TopBorder constructor.
    /// </summary>
    public int AddTopBorder( Element element )
    {
      return Add( new TopBorder( element ) );
    }
    public int AddTopBorder( Element element, float spacing )
    {
      return Add( new TopBorder( element, spacing ) );
    }
    public int AddTopBorder( Element element, bool keepTogether )
    {
      return Add( new TopBorder( element, keepTogether ) );
    }
    public int AddTopBorder( Element element, bool keepTogether, bool spanWithTreeBranch )
    {
      return Add( new TopBorder( element, keepTogether, spanWithTreeBranch ) );
    }
    public int AddTopBorder( Element element, float spacing, bool keepTogether )
    {
      return Add( new TopBorder( element, spacing, keepTogether ) );
    }
    public int AddTopBorder( Element element, float spacing, bool keepTogether, bool spanWithTreeBranch )
    {
      return Add( new TopBorder( element, spacing, keepTogether, spanWithTreeBranch ) );
    }

    /// <summary>
    /// Bottom counterpart of the AddTopBorder overloads, using BottomBorder and its 4f default
    /// spacing.
    /// </summary>
    public int AddBottomBorder( Element element )
    {
      return Add( new BottomBorder( element ) );
    }
    public int AddBottomBorder( Element element, float spacing )
    {
      return Add( new BottomBorder( element, spacing ) );
    }
    public int AddBottomBorder( Element element, bool keepTogether )
    {
      return Add( new BottomBorder( element, keepTogether ) );
    }
    public int AddBottomBorder( Element element, bool keepTogether, bool spanWithTreeBranch )
    {
      return Add( new BottomBorder( element, keepTogether, spanWithTreeBranch ) );
    }
    public int AddBottomBorder( Element element, float spacing, bool keepTogether )
    {
      return Add( new BottomBorder( element, spacing, keepTogether ) );
    }
    public int AddBottomBorder( Element element, float spacing, bool keepTogether, bool spanWithTreeBranch )
    {
      return Add( new BottomBorder( element, spacing, keepTogether, spanWithTreeBranch ) );
    }

    /// <summary>
    /// Left borders default to 8f spacing; no overload here takes spanWithTreeBranch.
    /// </summary>
    public int AddLeftBorder( Element element )
    {
      return Add( new LeftBorder( element ) );
    }
    public int AddLeftBorder( Element element, float spacing )
    {
      return Add( new LeftBorder( element, spacing ) );
    }
    public int AddLeftBorder( Element element, bool keepTogether )
    {
      return Add( new LeftBorder( element, keepTogether ) );
    }
    public int AddLeftBorder( Element element, float spacing, bool keepTogether )
    {
      return Add( new LeftBorder( element, spacing, keepTogether ) );
    }

    /// <summary>
    /// Right borders default to 8f spacing; keepTogether can only be passed together with an
    /// explicit spacing.
    /// </summary>
    public int AddRightBorder( Element element )
    {
      return Add( new RightBorder( element ) );
    }
    public int AddRightBorder( Element element, float spacing )
    {
      return Add( new RightBorder( element, spacing ) );
    }
    public int AddRightBorder( Element element, float spacing, bool keepTogether )
    {
      return Add( new RightBorder( element, spacing, keepTogether ) );
    }

    /// <summary>
    /// Layers take no spacing; with favorPhysicalSize the Layer constructor applies the one flag to
    /// both width and height.
    /// </summary>
    public int AddLayer( Element element )
    {
      return Add( new Layer( element ) );
    }
    public int AddLayer( Element element, bool keepTogether )
    {
      return Add( new Layer( element, keepTogether ) );
    }
    public int AddLayer( Element element, bool keepTogether, bool favorPhysicalSize )
    {
      return Add( new Layer( element, keepTogether, favorPhysicalSize ) );
    }

    /// <summary>
    /// A horizontal header is a LeftBorder whose BehaveAsHeader flag is set before Add, so the
    /// stored border already carries it.
    /// </summary>
    public int AddHorizontalHeader( Element element )
    {
      Border border = new LeftBorder( element );
      border.BehaveAsHeader = true;
      return Add( border );
    }
    public int AddHorizontalHeader( Element element, float spacing )
    {
      Border border = new LeftBorder( element, spacing );
      border.BehaveAsHeader = true;
      return Add( border );
    }
    public int AddHorizontalHeader( Element element, float spacing, bool keepTogether )
    {
      Border border = new LeftBorder( element, spacing, keepTogether );
      border.BehaveAsHeader = true;
      return Add( border );
    }

    /// <summary>
    /// The footer side uses a RightBorder but sets the same BehaveAsHeader flag as a header,
    /// because no separate footer flag is used here.
    /// </summary>
    public int AddHorizontalFooter( Element element )
    {
      Border border = new RightBorder( element );
      border.BehaveAsHeader = true;
      return Add( border );
    }
    public int AddHorizontalFooter( Element element, float spacing )
    {
      Border border = new RightBorder( element, spacing );
      border.BehaveAsHeader = true;
      return Add( border );
    }
    public int AddHorizontalFooter( Element element, float spacing, bool keepTogether )
    {
      Border border = new RightBorder( element, spacing, keepTogether );
      border.BehaveAsHeader = true;
      return Add( border );
    }


    /// <summary>
    /// Vertical header: a TopBorder flagged with BehaveAsHeader.
    /// </summary>
    public int AddVerticalHeader( Element element )
    {
      Border border = new TopBorder( element );
      border.BehaveAsHeader = true;
      return Add( border );
    }
    public int AddVerticalHeader( Element element, float spacing )
    {
      Border border = new TopBorder( element, spacing );
      border.BehaveAsHeader = true;
      return Add( border );
    }
    public int AddVerticalHeader( Element element, float spacing, bool keepTogether )
    {
      Border border = new TopBorder( element, spacing, keepTogether );
      border.BehaveAsHeader = true;
      return Add( border );
    }

    /// <summary>
    /// Vertical footer: a BottomBorder, also flagged with BehaveAsHeader.
    /// </summary>
    public int AddVerticalFooter( Element element )
    {
      Border border = new BottomBorder( element );
      border.BehaveAsHeader = true;
      return Add( border );
    }
    public int AddVerticalFooter( Element element, float spacing )
    {
      Border border = new BottomBorder( element, spacing );
      border.BehaveAsHeader = true;
      return Add( border );
    }
    public int AddVerticalFooter( Element element, float spacing, bool keepTogether )
    {
      Border border = new BottomBorder( element, spacing, keepTogether );
      border.BehaveAsHeader = true;
      return Add( border );
    }

    /// <summary>
    /// Layered header: a Layer flagged with BehaveAsHeader, which keeps the flags the Layer
    /// constructor turns on.
    /// </summary>
    public int AddLayeredHeader( Element element )
    {
      Border border = new Layer( element );
      border.BehaveAsHeader = true;
      return Add( border );
    }
    public int AddLayeredHeader( Element element, bool keepTogether )
    {
      Border border = new Layer( element, keepTogether );
      border.BehaveAsHeader = true;
      return Add( border );
    }

    /// <summary>
    /// Adds a left and a right border with zero spacing and keepTogether true; both borders
    /// reference the same empty Spacer instance.
    /// </summary>
    public void AddHorizontalCenteringBorders()
    {
      Spacer spacer = new Spacer();
      AddLeftBorder( spacer, 0, true );
      AddRightBorder( spacer, 0, true );
    }
    /// <summary>
    /// Vertical counterpart: a top and a bottom border sharing one Spacer, with zero spacing and
    /// keepTogether true.
    /// </summary>
    public void AddVerticalCenteringBorders()
    {
      Spacer spacer = new Spacer();
      AddTopBorder( spacer, 0, true );
      AddBottomBorder( spacer, 0, true );
    }

    /// <summary>
    /// Builds four zero-spacing borders in the order top, right, bottom, left; top and bottom share
    /// horizontalElement, right and left share verticalElement, and the params Add appends them in
    /// that order.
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
  }

}
