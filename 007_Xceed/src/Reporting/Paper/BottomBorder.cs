/*
 * Border on the bottom edge of an element, tagged as vertical through IVerticalBorder. Its
 * constructors forward to Border and supply 4f as the spacing whenever the caller gives none; the
 * flag overloads pass keepTogether and spanWithMainElement ahead of spacing in the base call.
 */
namespace Xceed.Reporting.Paper
{
  internal class BottomBorder : Border, IVerticalBorder
  {
    public BottomBorder()
      : base( 4f )
    {
    }

    public BottomBorder( BottomBorder border)
      : base( border)
    {
    }

    public BottomBorder( Element element, bool keepTogether )
      : base( element, keepTogether, 4f )
    {
    }

    public BottomBorder( Element element, bool keepTogether, bool spanWithMainElement )
      : base( element, keepTogether, spanWithMainElement, 4f )
    {
    }

    public BottomBorder( Element element, float spacing )
      : base( element, spacing )
    {
    }

    public BottomBorder( Element element, float spacing, bool keepTogether )
      : base( element, keepTogether, spacing )
    {
    }

    public BottomBorder( Element element, float spacing, bool keepTogether, bool spanWithMainElement )
      : base( element, keepTogether, spanWithMainElement, spacing )
    {
    }

    public BottomBorder( Element element )
      : base( element, 4f )
    {
    }
  }

}
