/*
 * Right-edge counterpart of LeftBorder, also tagged with IHorizontalBorder. Its constructors
 * forward to Border and use 8f as the spacing whenever none is passed.
 */
namespace Xceed.Reporting.Paper
{
  internal class RightBorder : Border, IHorizontalBorder
  {
    public RightBorder()
      : base( 8f )
    {
    }

    public RightBorder( RightBorder border)
      : base( border)
    {
    }

    public RightBorder( Element element, bool keepTogether )
      : base( element, keepTogether, 8f )
    {
    }

    public RightBorder( Element element, float spacing )
      : base( element, spacing )
    {
    }

    public RightBorder( Element element, float spacing, bool keepTogether )
      : base( element, keepTogether, spacing )
    {
    }

    public RightBorder( Element element )
      : base( element, 8f )
    {
    }
  }

}
