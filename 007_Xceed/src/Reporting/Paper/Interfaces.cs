/*
 * Declares small internal contracts for paper layout: dynamic enumerables, element holders, item
 * groups, layoutable objects that compute minimum and maximum sizes and expose an area and
 * results, and enumerators that start from a list position and report it.
 */
using System.Collections;

namespace Xceed.Reporting.Paper
{
  internal interface IDynamicList
  {
    IEnumerable GetEnumerable();
  }

  internal interface IElementContainer
  {
    object Element
    {
      get;
    }
  }

  internal interface IGroup
  {
    IList Items
    {
      get;
    }
  }

  internal interface ILayoutable
  {
    void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context );

    Area Area
    {
      get;
    }

    AreaResults Results
    {
      get;
    }
  }

  internal interface IPositionedEnumerable
  {
    IPositionedEnumerator GetEnumerator( IListPosition position );
  }

  internal interface IPositionedEnumerator : IEnumerator
  {
    IListPosition GetCurrentPosition();
  }
}
