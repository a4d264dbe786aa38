/*
 * Border on the left edge, tagged as horizontal through IHorizontalBorder. Its constructors
 * forward to Border and supply 8f spacing when the caller gives none, twice the 4f used by top and
 * bottom borders.
 */
namespace Xceed.Reporting.Paper
{
  internal class LeftBorder : Border, IHorizontalBorder
  {
    public LeftBorder()
      : base( 8f )
    {
    }
    
    public LeftBorder( LeftBorder border )
      : base( border )
    {
    }

    public LeftBorder( Element element, bool keepTogether )
      : base( element, keepTogether, 8f )
    {
    }

    public LeftBorder( Element element, float spacing )
      : base( element, spacing )
    {
    }

    public LeftBorder( Element element, float spacing, bool keepTogether )
      : base( element, keepTogether, spacing )
    {
    }

    public LeftBorder( Element element )
      : base( element, 8f )
    {
    }
  }

}
