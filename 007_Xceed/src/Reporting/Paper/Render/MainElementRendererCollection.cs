/*
 * Enumerates the element renderers in a list and looks through border groups. Each
 * BorderGroupRenderer is replaced by its MainElementRenderer, repeatedly for nested groups, and an
 * item that is then not an ElementRenderer is skipped. Each GetEnumerator call creates a new
 * enumerator, so every foreach starts at the beginning of List.
 */
using System;
using System.Collections;

namespace Xceed.Reporting.Paper.Render
{
  #region MainElementRendererEnumerable class

  internal class MainElementRendererEnumerable: IEnumerable
  {
    public IList List;
    public bool Deep;

    public MainElementRendererEnumerable( IList list )
    {
      List = list;
      Deep = true;
    }

    public IEnumerator GetEnumerator()
    {
      MainElementRendererEnumerator enumerator = new MainElementRendererEnumerator( List );
      return enumerator;
    }
  }

  #endregion

  #region MainElementRendererEnumerator class

  internal class MainElementRendererEnumerator: IEnumerator
  {
    protected ElementRenderer CurrentInternal;
    protected IList ListInternal;
    protected int Index;
    protected int Count;

    public MainElementRendererEnumerator( IList list )
    {
      SetNewList( list );
    }

    /// <summary>
    /// With a list, Index starts at -1 so the first MoveNext lands on 0; with a null list, Count is
    /// 0, so MoveNext returns false at once.
    /// </summary>
    public void Reset()
    {
      if( ListInternal != null )
      {
        Count = ListInternal.Count;
        Index = -1;
      }
      else
      {
        Count = 0;
        Index = 0;
      }

      CurrentInternal = null;
    }

    public object Current
    {
      get { return CurrentInternal; }
    }

    public ElementRenderer CurrentElementRenderer
    {
      get { return CurrentInternal; }
    }

    /// <summary>
    /// For [group wrapping A, a string, B], the calls yield A, then B, then false. Each skipped
    /// item is handled by a recursive call, so a run of n skipped items nests n calls. After the
    /// end, Current keeps the last element returned.
    /// </summary>
    public bool MoveNext()
    {
      if( Index >= this.Count )
        return false;

      Index++;
      bool Result = Index < this.Count;
      if( Result == true )
      {
        object item = ListInternal[Index];

        BorderGroupRenderer bdr;
        while( ( bdr = item as BorderGroupRenderer ) != null )
        {
          item = bdr.MainElementRenderer;
        }

        ElementRenderer elmR;
        if( ( elmR = item as ElementRenderer ) == null )
        {
          // not a element renderer
          Result = MoveNext();
        }
        else
        {
          // found a element renderer
          CurrentInternal = elmR;
        }
      }

      return Result;
    }

    public bool SetNewList( IList list )
    {
      ListInternal = list;
      Reset();
      // Returns whether the new list is non-null; the position is reset in either case.
      return ( list != null );
    }

    public IList List
    {
      get{ return ListInternal; }
    }
  }

  #endregion
}
