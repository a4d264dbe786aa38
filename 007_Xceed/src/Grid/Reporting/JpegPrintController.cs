/*
 * Print controller that saves each printed page as a separate JPEG file instead of sending it to a
 * printer. OnStartPage hands PrintDocument a Graphics that records into an EMF+ metafile the size
 * of the page. OnEndPage closes that recording, rasterizes the metafile into a bitmap scaled by
 * the resolution factor, and saves it with a three-digit page suffix. The metafile and its
 * Graphics live in fields between those two calls, and OnStartPrint disposes any left from an
 * earlier run.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;

namespace Xceed.Grid.Reporting
{
	internal class JpegPrintController : PrintController
	{
		private Image m_currentMetafile;

		private Graphics m_currentGraphics;

		private string m_fileNameWithoutExtension;

		private string m_fileExtension;

		private int m_resolution;

		/// <summary>
		/// Count of pages saved by this instance. It is incremented before use, so the first file
		/// gets 001, and OnStartPrint does not reset it.
		/// </summary>
		private int m_currentPage;

		public JpegPrintController(string fileName, int resolution)
		{
			if (fileName == null)
			{
				throw new ArgumentNullException("fileName");
			}
			if (fileName.Length == 0)
			{
				throw new ArgumentException("The file name cannot be empty.", "fileName");
			}
			// Resolution is a pixel multiplier: 1 gives 100 dpi output, 3 gives 300 dpi.
			if (resolution < 1 || resolution > 3)
			{
				throw new ArgumentException("The resolution must be between 1 and 3.", "resolution");
			}
			// Splitting the name lets OnEndPage insert the page number before the extension; for
			// example, C:\out\report.jpg gives C:\out\report_001.jpg, C:\out\report_002.jpg and so
			// on.
			this.m_fileNameWithoutExtension = Path.Combine(Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));
			this.m_fileExtension = Path.GetExtension(fileName);
			if (this.m_fileExtension.Length > 0 && !this.m_fileExtension.StartsWith("."))
			{
				this.m_fileExtension = "." + this.m_fileExtension;
			}
			this.m_resolution = resolution;
		}

		public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
		{
			// The recording Graphics must be disposed before the metafile is drawn, because GDI+
			// finishes the recording only then.
			if (this.m_currentGraphics != null)
			{
				this.m_currentGraphics.Dispose();
				this.m_currentGraphics = null;
			}
			if (this.m_currentMetafile != null)
			{
				// PageBounds are in hundredths of an inch, so with resolution 2 an 850 x 1100 page
				// becomes a 1700 x 2200 bitmap tagged 200 dpi, which keeps the printed size.
				Bitmap bitmap = new Bitmap(e.PageBounds.Width * this.m_resolution, e.PageBounds.Height * this.m_resolution);
				bitmap.SetResolution(100f * (float)this.m_resolution, 100f * (float)this.m_resolution);
				Graphics graphics = Graphics.FromImage(bitmap);
				try
				{
					graphics.DrawImage(this.m_currentMetafile, new Rectangle(Point.Empty, bitmap.Size));
				}
				finally
				{
					if (graphics != null)
					{
						graphics.Dispose();
					}
				}
				this.m_currentMetafile.Dispose();
				this.m_currentMetafile = null;
				string filename = string.Format("{0}_{1:000}{2}", this.m_fileNameWithoutExtension, ++this.m_currentPage, this.m_fileExtension);
				bitmap.Save(filename, ImageFormat.Jpeg);
				bitmap.Dispose();
			}
			base.OnEndPage(document, e);
		}

		public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
		{
			// The 1 x 1 bitmap only supplies a reference device context for the Metafile
			// constructor; it and its Graphics are released before returning, while the metafile
			// lives on.
			Bitmap bitmap = new Bitmap(1, 1);
			try
			{
				Graphics graphics = Graphics.FromImage(bitmap);
				try
				{
					IntPtr hdc = graphics.GetHdc();
					try
					{
						this.m_currentMetafile = new Metafile(hdc, e.PageBounds, MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
						this.m_currentGraphics = Graphics.FromImage(this.m_currentMetafile);
						// The white fill gives the JPEG an opaque page background, since JPEG has
						// no transparency.
						this.m_currentGraphics.FillRectangle(Brushes.White, e.PageBounds);
					}
					finally
					{
						graphics.ReleaseHdc(hdc);
					}
				}
				finally
				{
					graphics.Dispose();
				}
			}
			finally
			{
				bitmap.Dispose();
			}
			return this.m_currentGraphics;
		}

		public override void OnStartPrint(PrintDocument document, PrintEventArgs e)
		{
			if (this.m_currentGraphics != null)
			{
				this.m_currentGraphics.Dispose();
				this.m_currentGraphics = null;
			}
			if (this.m_currentMetafile != null)
			{
				this.m_currentMetafile.Dispose();
				this.m_currentMetafile = null;
			}
			base.OnStartPrint(document, e);
		}
	}
}
