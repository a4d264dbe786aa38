/*
 * Holds the settings of an element attached to the side of a main element: the element itself, its
 * spacing, a render count and six on/off options packed into one int. Every constructor calls
 * Initialize first, which clears the bits and applies the defaults. Only then do the
 * overload-specific setters run, so their values are not overwritten. The boolean properties read
 * and write single bits of Flags through masks derived from FlagBits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
  internal abstract class Border
  {
    /// <summary>
    /// Each mask is 1 shifted by its FlagBits position. For example, BehaveAsHeader is position 3,
    /// so its mask is 8.
    /// </summary>
    [Flags]
    private enum FlagMasks
    {
      KeepTogether              = (1 << (int)FlagBits.KeepTogether),
      RepeatWithMainElement     = (1 << (int)FlagBits.RepeatWithMainElement),
      SpanWithTreeBranch        = (1 << (int)FlagBits.SpanWithTreeBranch),
      BehaveAsHeader            = (1 << (int)FlagBits.BehaveAsHeader),
      FavorPhysicalWidth        = (1 << (int)FlagBits.FavorPhysicalWidth),
      FavorPhysicalHeight       = (1 << (int)FlagBits.FavorPhysicalHeight)
    }

    /// <summary>
    /// Positions are implicit, from 0 to 5, so reordering these members changes every mask.
    /// </summary>
    private enum FlagBits
    {
      KeepTogether,
      RepeatWithMainElement,
      SpanWithTreeBranch,
      BehaveAsHeader,
      FavorPhysicalWidth,
      FavorPhysicalHeight
    }

    public Border()
    {
      this.Initialize( null, false, 0.0f );
    }

    /// <summary>
    /// The element reference is shared with the source border, not cloned.
    /// </summary>
    public Border( Border border )
    {
      this.Initialize( null, false, 0.0f );

      this.Element = border.Element;
      this.Spacing = border.Spacing;
      this.KeepTogether = border.KeepTogether;
      this.RenderCount = border.RenderCount;
      this.RepeatWithMainElement = border.RepeatWithMainElement;
      this.SpanWithTreeBranch = border.SpanWithTreeBranch;
      this.BehaveAsHeader = border.BehaveAsHeader;
      this.FavorPhysicalWidth = border.FavorPhysicalWidth;
      this.FavorPhysicalHeight = border.FavorPhysicalHeight;
    }

    public Border( float spacing )
    {
      this.Initialize( null, false, spacing );
    }

    public Border( Element element, float spacing )
    {
      this.Initialize( element, false, spacing );
    }

    public Border( Element element, bool keepTogether )
    {
      this.Initialize( element, keepTogether, 0.0f );
    }

    public Border( Element element, bool keepTogether, bool spanWithTreeBranch )
    {
      this.Initialize( element, keepTogether, 0.0f );
      this.SpanWithTreeBranch = spanWithTreeBranch;
    }

    public Border( Element element, bool keepTogether, float spacing )
    {
      this.Initialize( element, keepTogether, spacing );
    }

    public Border( Element element, bool keepTogether, bool spanWithTreeBranch,
      float spacing )
    {
      this.Initialize( element, keepTogether, spacing );
      this.SpanWithTreeBranch = spanWithTreeBranch;
    }

    public Border( Element element )
    {
      this.Initialize( element, false, 0.0f );
    }

    public Border( Element element, bool keepTogether, float spacing,
      bool repeatWithMainElement, bool behaveAsHeader )
    {
      this.Initialize( element, keepTogether, spacing );
      this.RepeatWithMainElement = repeatWithMainElement;
      this.BehaveAsHeader = behaveAsHeader;
    }

    /// <summary>
    /// Flags is zeroed before any property setter runs, so each bit starts cleared and only
    /// RepeatWithMainElement ends up set by default.
    /// </summary>
    private void Initialize( Element element, bool keepTogether, float spacing )
    {
      this.Flags = 0;

      this.Element = element;
      this.Spacing = spacing;
      this.KeepTogether = keepTogether;

      // -1 is the RenderCount value that RenderOnlyOnce treats as "not limited to once".
      this.RenderCount = -1;
      this.RepeatWithMainElement = true;
      this.SpanWithTreeBranch = false;
      this.BehaveAsHeader = false;
      this.FavorPhysicalWidth = false;
      this.FavorPhysicalHeight = false;
    }

    [DefaultValue( false )]
    public bool KeepTogether
    {
      get
      {
        return (
          ( this.Flags & ( int )( FlagMasks.KeepTogether ) ) != 0 );
      }

      set
      {
        if( value )
        {
          this.Flags |= ( int )( FlagMasks.KeepTogether );
        }
        else
        {
          this.Flags &= ~( int )( FlagMasks.KeepTogether );
        }
      }
    }

    [DefaultValue( true )]
    public bool RepeatWithMainElement
    {
      get
      {
        return (
          ( this.Flags & ( int )( FlagMasks.RepeatWithMainElement ) ) != 0 );
      }

      set
      {
        if( value )
        {
          this.Flags |= ( int )( FlagMasks.RepeatWithMainElement );
        }
        else
        {
          this.Flags &= ~( int )( FlagMasks.RepeatWithMainElement );
        }
      }
    }

    [DefaultValue( false )]
    public bool SpanWithTreeBranch
    {
      get
      {
        return (
          ( this.Flags & ( int )( FlagMasks.SpanWithTreeBranch ) ) != 0 );
      }

      set
      {
        if( value )
        {
          this.Flags |= ( int )( FlagMasks.SpanWithTreeBranch );
        }
        else
        {
          this.Flags &= ~( int )( FlagMasks.SpanWithTreeBranch );
        }
      }
    }

    [DefaultValue( false )]
    public bool BehaveAsHeader
    {
      get
      {
        return (
          ( this.Flags & ( int )( FlagMasks.BehaveAsHeader ) ) != 0 );
      }

      set
      {
        if( value )
        {
          this.Flags |= ( int )( FlagMasks.BehaveAsHeader );
        }
        else
        {
          this.Flags &= ~( int )( FlagMasks.BehaveAsHeader );
        }
      }
    }

    /// <summary>
    /// True only when RenderCount is exactly 1, so a count of 3 reads as false. Setting false
    /// writes -1 and discards any other count.
    /// </summary>
    public bool RenderOnlyOnce
    {
      get
      {
        return ( this.RenderCount == 1 );
      }
      set
      {
        this.RenderCount = value ? 1 : -1;
      }
    }

    public bool FavorPhysicalWidth
    {
      get
      {
        return (
          ( this.Flags & ( int )( FlagMasks.FavorPhysicalWidth ) ) != 0 );
      }
      set
      {
        if( value )
        {
          this.Flags |= ( int )( FlagMasks.FavorPhysicalWidth );
        }
        else
        {
          this.Flags &= ~( int )( FlagMasks.FavorPhysicalWidth );
        }
      }
    }

    public bool FavorPhysicalHeight
    {
      get
      {
        return (
          ( this.Flags & ( int )( FlagMasks.FavorPhysicalHeight ) ) != 0 );
      }
      set
      {
        if( value )
        {
          this.Flags |= ( int )( FlagMasks.FavorPhysicalHeight );
        }
        else
        {
          this.Flags &= ~( int )( FlagMasks.FavorPhysicalHeight );
        }
      }
    }

    /// <summary>
    /// Write-only shortcut that sets both physical-size bits together.
    /// </summary>
    public bool FavorPhysicalSize
    {
      set
      {
        this.FavorPhysicalWidth = value;
        this.FavorPhysicalHeight = value;
      }
    }

    public Element Element;

    public float Spacing;
    public int RenderCount;

    /// <summary>
    /// Bit field behind the six boolean properties, open to subclasses.
    /// </summary>
    protected int Flags;
  }
}
