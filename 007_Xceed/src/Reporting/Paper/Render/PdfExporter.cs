/*
 * Renders report elements into an Xceed.Pdf document one page at a time, converting coordinates
 * from hundredths of an inch to points. AddPage must run before any Export call, because each one
 * draws on the current page. AddPage and SaveDocument flush the current page's graphics first.
 * Reset starts a new empty document with no current page.
 */
using Xceed.Reporting.Paper;

namespace Xceed.Reporting.Paper.Render {
	internal class PdfExporter : Exporter {
		public PdfExporter() {
			this.Reset();
		}

		public override void Reset() {
			m_pdfDoc = new Xceed.Pdf.Document();
			m_currentPage = null;
			base.Reset ();
		}

		internal Xceed.Pdf.Document PdfDocument {
			get {
				return m_pdfDoc;
			}
		}
		
		public void AddPage( float width, float height ) {
			if ( m_currentPage != null ) {
				m_currentPage.Graphics.Flush();
			}
			m_currentPage = m_pdfDoc.Pages.AddPage( GetPoints( width ), GetPoints( height ) );
		}	
		
		public void SaveDocument( string fileName ) {
			if ( m_currentPage != null ) {
				m_currentPage.Graphics.Flush();
			}
			m_pdfDoc.Generate( fileName );
		}

		/// <summary>
		/// Fixed height keeps the text within Bounds.Height; an alignment other than Near, Center
		/// or Far leaves the Text default unchanged.
		/// </summary>
		public override void ExportText( bool multiline ) {
			Xceed.Pdf.Layout.Text.Text text = new Xceed.Pdf.Layout.Text.Text();
			text.Height = GetPoints( this.Bounds.Height );
			text.HeightIsFixed = true;
			switch ( this.HorizontalAlignment ) {
				case System.Drawing.StringAlignment.Near :
					text.Alignment = Xceed.Pdf.Layout.TextAlignment.Left;
					break;
				case System.Drawing.StringAlignment.Center :
					text.Alignment = Xceed.Pdf.Layout.TextAlignment.Center;
					break;
				case System.Drawing.StringAlignment.Far :
					text.Alignment = Xceed.Pdf.Layout.TextAlignment.Right;
					break;
			}
			switch ( this.VerticalAlignment ) {
				case System.Drawing.StringAlignment.Near :
					text.VerticalAlignment = Xceed.Pdf.Layout.VerticalAlignment.Top;
					break;
				case System.Drawing.StringAlignment.Center :
					text.VerticalAlignment = Xceed.Pdf.Layout.VerticalAlignment.Center;
					break;
				case System.Drawing.StringAlignment.Far :
					text.VerticalAlignment = Xceed.Pdf.Layout.VerticalAlignment.Bottom;
					break;
			}
			text.MultiLine = multiline;
			text.Trimming = this.Trimming;
			text.ClipPartialLines = this.ClipPartialLine;
			text.AddContent( this.Text, new Xceed.Pdf.Layout.Style( this.Font, this.Brush, this.Pen ) );
			this.m_currentPage.Graphics.DrawText( 
				GetPoints( this.Bounds.X ), 
				GetPoints( this.Bounds.Y ), 
				GetPoints( this.Bounds.Width ), 
				text );
		}

		/// <summary>
		/// Clips to Bounds so that tiles or an oversized target are cut at the element's edges; the
		/// finally block restores the clip even if drawing throws.
		/// </summary>
		public override void ExportImage( string filename, System.Drawing.Image image, System.Drawing.Imaging.ImageAttributes attributes,System.Drawing.Drawing2D.WrapMode wrapMode, RectangleD targetBounds, RectangleD portionBounds ) {
			this.m_currentPage.Graphics.SaveClip( 
				GetPoints( this.Bounds.X ), 
				GetPoints( this.Bounds.Y ), 
				GetPoints( this.Bounds.Width ), 
				GetPoints( this.Bounds.Height ) );
			try {
				if ( wrapMode == System.Drawing.Drawing2D.WrapMode.Clamp ) {
					this.m_currentPage.Graphics.DrawImage(
						image,
						GetPoints( targetBounds.X ),
						GetPoints( targetBounds.Y ),
						GetPoints( targetBounds.Width ),
						GetPoints( targetBounds.Height ) );

				} else {
					// the drawing is tiled
					float width = GetPoints( ( image.Width * 100d ) / image.HorizontalResolution );
					float height = GetPoints( ( image.Height * 100d ) / image.VerticalResolution );

					float endX = GetPoints( targetBounds.X );
					float xRight = GetPoints( targetBounds.Right );
					float endY = GetPoints( targetBounds.Y );
					float yBottom = GetPoints( targetBounds.Bottom );

					for ( float y = endY ; y < yBottom ; y += height ) {
						for ( float x = endX ; x < xRight ; x += width ) {
							this.m_currentPage.Graphics.DrawImage(
									image,
									x,
									y,
									width,
									height );
						}
					}
				}
			} finally {				
				this.m_currentPage.Graphics.RestoreClip();
			}
		}

		public override void ExportFill() {
			this.m_currentPage.Graphics.Brush = this.Brush;
			this.m_currentPage.Graphics.FillRectangle(
				GetPoints( this.Bounds.X ), 
				GetPoints( this.Bounds.Y ), 
				GetPoints( this.Bounds.Width ), 
				GetPoints( this.Bounds.Height ) );
		}

		public override void ExportLine( double x1, double y1, double x2, double y2 ) {
			// The pen is set only for this line and cleared afterwards, while ExportFill leaves
			// its brush set.
			this.m_currentPage.Graphics.Pen = this.Pen;
			this.m_currentPage.Graphics.DrawLine( 
				GetPoints( x1 ), 
				GetPoints( y1 ), 
				GetPoints( x2 ), 
				GetPoints( y2 ) );
			this.m_currentPage.Graphics.Pen = null;
		}

		public override void ExportSpace() {
		}

		/// <summary>
		/// At 72 points per inch, 100 hundredths of an inch is 72 points and 250 is 180.
		/// </summary>
		private float GetPoints( double hundredsOfAnInch ) {
			// convert from hundreds of an inch to points
			return (float) ( hundredsOfAnInch * ( 72f / 100f ) );
		}

		// Class Members
		private Xceed.Pdf.Document m_pdfDoc;
		private Xceed.Pdf.Page m_currentPage = null;
	}
}
