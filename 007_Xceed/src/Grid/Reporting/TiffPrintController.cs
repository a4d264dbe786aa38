/*
 * A PrintController that writes each printed page as a frame of a multi-page TIFF file.
 * OnStartPrint resets the encoder state and disposes anything left over. OnStartPage gives the
 * print system a Graphics that records into a new EMF+ metafile sized to the page. OnEndPage draws
 * that metafile into a bitmap scaled by the resolution factor. The first page creates the file
 * with a MultiFrame save, and each later page is appended with SaveAdd. OnEndPrint flushes and
 * closes the file, so the calls must come in print order.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using Xceed.Grid.Reporting;

namespace Xceed.Grid.Reporting
{
  // Creates a TIFF file for the printed pages of a document.
  internal class TiffPrintController : PrintController
  {
    // Returns the TIFF image encoder.
    public static ImageCodecInfo TiffCodec
    {
      get
      {
        // The lookup runs once and the result is cached in a static field, but if no installed
        // encoder reports the image/tiff MIME type the property returns null and the search
        // repeats on the next access.
        if( s_tiffCodec == null )
        {
          foreach( ImageCodecInfo encoder in ImageCodecInfo.GetImageEncoders() )
          {
            if( encoder.MimeType == "image/tiff" )
            {
              s_tiffCodec = encoder;
              break;
            }
          }
        }

        return s_tiffCodec;
      }
    }

    // Initializes the TiffPrintController's file name and resolution.
    public TiffPrintController( string fileName, int resolution )
    {
      if( fileName == null )
        throw new ArgumentNullException( "fileName" );

      if( fileName.Length == 0 )
        throw new ArgumentException( "The file name cannot be empty.", "fileName" );

      // The resolution is compared with the ImageExportResolution values, giving a range of 1 to
      // 3. OnEndPage uses it to multiply both the pixel size and the DPI of each page image.
      if( ( resolution < (int)ImageExportResolution.Standard ) || ( resolution > (int)ImageExportResolution.SuperFine ) )
        throw new ArgumentException( "The resolution must be between 1 and 3.", "resolution" );

      m_fileName = fileName;
      m_resolution = resolution;
    }

    // Creates the PrintControllerGraphics to which the imaging system should draw.
    public override Graphics OnStartPage( PrintDocument document, PrintPageEventArgs e )
    {
      // Create a Metafile object.
      using( var sampleBitmap = new Bitmap( 1, 1 ) )
      {
        using( var sampleGraphics = Graphics.FromImage( sampleBitmap ) )
        {
          // The sample bitmap's device context only serves as the reference device for the
          // metafile. The finally block releases it, because the Graphics cannot be used while its
          // HDC is held.
          IntPtr hdc = sampleGraphics.GetHdc();

          try
          {
            m_currentMetafile = new Metafile( hdc, e.PageBounds, MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly );
            m_currentGraphics = Graphics.FromImage( m_currentMetafile );
            // The page starts filled with white so that areas the document never paints come out
            // white in the raster rather than transparent.
            m_currentGraphics.FillRectangle( Brushes.White, e.PageBounds );
          }
          finally
          {
            sampleGraphics.ReleaseHdc( hdc );
          }
        }
      }//end using sameBitmap

      return m_currentGraphics;
    }

    // Closes the Metafile and adds it to the TIFF file's image chain.
    public override void OnEndPage( PrintDocument document, PrintPageEventArgs e )
    {
      // The recording Graphics must be disposed before the metafile is drawn, because the
      // metafile's content is only complete once its Graphics is closed.
      if( m_currentGraphics != null )
      {
        m_currentGraphics.Dispose();
        m_currentGraphics = null;
      }

      if( m_currentMetafile != null )
      {
        // For example, page bounds of 850 x 1100 with resolution 2 give a 1700 x 2200 bitmap at
        // 200 DPI. The pixel count and the DPI grow by the same factor, so the physical page size
        // stays the same.
        var TIFFImage = new Bitmap( e.PageBounds.Width * m_resolution, e.PageBounds.Height * m_resolution );
        TIFFImage.SetResolution( 100 * m_resolution, 100 * m_resolution );

        using( var graphics = Graphics.FromImage( TIFFImage ) )
        {
          graphics.DrawImage( m_currentMetafile, new Rectangle( Point.Empty, TIFFImage.Size ) );
        }

        m_currentMetafile.Dispose();
        m_currentMetafile = null;

        // The first page's bitmap becomes the master and is saved with MultiFrame to create the
        // file. It is kept rather than disposed, because every later frame and the final flush
        // must go through it.
        if( m_masterBitmap == null )
        {
          m_masterBitmap = TIFFImage;
          m_encoderParams.Param[ 0 ] = new EncoderParameter( m_encoder, (long)EncoderValue.MultiFrame );
          m_masterBitmap.Save( m_fileName, TiffCodec, m_encoderParams );
        }
        else
        {
          // Later pages are appended as new frames through the master, and their own bitmap is
          // disposed once the encoder has written it.
          m_encoderParams.Param[ 0 ] = new EncoderParameter( m_encoder, (long)EncoderValue.FrameDimensionPage );
          m_masterBitmap.SaveAdd( TIFFImage, m_encoderParams );
          TIFFImage.Dispose();
        }
      }

      base.OnEndPage( document, e );
    }

    // Closes the TIFF file and saves it to disk.
    public override void OnEndPrint( PrintDocument document, PrintEventArgs e )
    {
      if( m_masterBitmap != null )
      {
        // The Flush save closes the multi-frame file. If no page was ever printed, the master is
        // null and no file is written.
        m_encoderParams.Param[ 0 ] = new EncoderParameter( m_encoder, (long)EncoderValue.Flush );
        m_masterBitmap.SaveAdd( m_encoderParams );
        m_masterBitmap.Dispose();
        m_masterBitmap = null;
      }

      base.OnEndPrint( document, e );
    }

    // Initializes the PrintController class
    public override void OnStartPrint( PrintDocument document, PrintEventArgs e )
    {
      // The default EncoderParameters holds one slot, Param[0], and each later save overwrites it
      // with the SaveFlag value that save needs.
      m_encoder = Encoder.SaveFlag;
      m_encoderParams = new EncoderParameters();

      // Leftovers from an earlier or interrupted run are disposed, so a controller that is reused
      // for another print starts with no open page and no open file.
      if( m_currentGraphics != null )
      {
        m_currentGraphics.Dispose();
        m_currentGraphics = null;
      }

      if( m_currentMetafile != null )
      {
        m_currentMetafile.Dispose();
        m_currentMetafile = null;
      }

      if( m_masterBitmap != null )
      {
        m_masterBitmap.Dispose();
        m_masterBitmap = null;
      }

      base.OnStartPrint( document, e );
    }

    /// <summary>
    /// The codec cache is static, so every instance shares the result of a single encoder lookup.
    /// </summary>
    private static ImageCodecInfo s_tiffCodec;

    private Encoder m_encoder;
    private EncoderParameters m_encoderParams;
    /// <summary>
    /// The master bitmap exists from the first OnEndPage until OnEndPrint and owns the open TIFF
    /// file.
    /// </summary>
    private Bitmap m_masterBitmap;
    /// <summary>
    /// The metafile and the Graphics below are per page: OnStartPage creates them and OnEndPage
    /// clears them.
    /// </summary>
    private Image m_currentMetafile;
    private Graphics m_currentGraphics;
    private string m_fileName;
    /// <summary>
    /// The resolution multiplier is kept between 1 and 3 by the constructor.
    /// </summary>
    private int m_resolution;
  } // TiffPrintController
}
