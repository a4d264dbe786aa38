/*
 * Print controller that gives each page a new 1024 by 768, 24-bit RGB bitmap to draw on and
 * disposes of it when the page ends, so nothing drawn is kept. The start and end print overrides
 * only forward to the base.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;

namespace Xceed.Reporting.Paper.Print
{
  internal class ImagePrintController : PrintController
  {
    protected Bitmap m_bitmap;
    protected Graphics m_graphics;

    /// <summary>
    /// Creates a new instance of <b>ImagePrintController</b>.
    /// </summary>
    public ImagePrintController(): base()
    {
    }

    public override void	OnStartPrint( PrintDocument document, PrintEventArgs e )
    {
      base.OnStartPrint (document, e);
    }

    public override void OnEndPrint( PrintDocument document, PrintEventArgs e )
    {
      base.OnEndPrint (document, e);
    }

    public override Graphics OnStartPage( PrintDocument document, PrintPageEventArgs e )
    {
      base.OnStartPage (document, e);

      m_bitmap = new Bitmap( 1024, 768, PixelFormat.Format24bppRgb );
      m_graphics = Graphics.FromImage( m_bitmap );

      return m_graphics;
    }

    /// <summary>
    /// The Graphics is disposed before the bitmap it draws into, and both fields are null between
    /// pages.
    /// </summary>
    public override void OnEndPage( PrintDocument document, PrintPageEventArgs e )
    {
      m_graphics.Dispose();
      m_graphics = null;

      m_bitmap.Dispose();
      m_bitmap = null;

      base.OnEndPage (document, e);
    }
  }
}
