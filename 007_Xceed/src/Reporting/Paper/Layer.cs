/*
 * Border subtype for layered content, marked with ILayeredBorder. Every constructor runs
 * Initialize, which turns on FavorPhysicalWidth, FavorPhysicalHeight and SpanWithTreeBranch, and
 * this happens even after copying from another Layer.
 */
namespace Xceed.Reporting.Paper
{
  internal class Layer : Border, ILayeredBorder
  {
    public Layer()
    {
      this.Initialize();
    }

    public Layer( Layer layer )
      : base ( layer )
    {
      this.Initialize();
    }

    public Layer( Element element )
      : base( element )
    {
      this.Initialize();
    }

    public Layer( Element element, bool keepTogether )
      : base( element, keepTogether )
    {
      this.Initialize();
    }

    public Layer( Element element, bool keepTogether, bool favorPhysicalSize)
      : base( element, keepTogether )
    {
      this.Initialize();

      // These are set after Initialize so the caller's value replaces the defaults instead of
      // being reset to true.
      this.FavorPhysicalWidth  = favorPhysicalSize;
      this.FavorPhysicalHeight = favorPhysicalSize;
    }

    private void Initialize()
    {
      this.FavorPhysicalWidth  = true;
      this.FavorPhysicalHeight = true;
      this.SpanWithTreeBranch  = true;
    }
  }

}
