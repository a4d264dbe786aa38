/*
 * Border on the top edge of an element, tagged as vertical through IVerticalBorder. Its
 * constructors forward to Border and supply 4f as the spacing whenever the caller gives none; the
 * flag overloads pass keepTogether and spanWithMainElement ahead of spacing in the base call.
 */
namespace Xceed.Reporting.Paper
{
  internal class TopBorder : Border, IVerticalBorder
  {
    public TopBorder()
      : base( 4f )
    {
    }

    public TopBorder( TopBorder border)
      : base( border)
    {
    }

    public TopBorder( Element element, bool keepTogether)
      : base( element, keepTogether, 4f)
    {
    }

    public TopBorder( Element element, bool keepTogether, bool spanWithMainElement )
      : base( element, keepTogether, spanWithMainElement, 4f )
    {
    }

    public TopBorder( Element element, float spacing )
      : base( element, spacing )
    {
    }

    public TopBorder( Element element, float spacing, bool keepTogether )
      : base( element, keepTogether, spacing )
    {
    }

    public TopBorder( Element element, float spacing, bool keepTogether, bool spanWithMainElement )
      : base( element, keepTogether, spanWithMainElement, spacing )
    {
    }

    public TopBorder( Element element )
      : base( element, 4f )
    {
    }
  }

}
