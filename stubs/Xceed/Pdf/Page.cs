// Stand-in for Xceed.Pdf (component library), written from its callers in 007 (PdfExporter): a page
// and the graphics that write its content stream. Callers place things in points from the top-left
// corner; PDF counts from the bottom-left, so y is turned over here.
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using Xceed.Pdf.Layout;

namespace Xceed.Pdf
{
	public class Page
	{
		private float _width;
		private float _height;
		private PageGraphics _graphics;

		internal Page( Document document, float width, float height )
		{
			_width = width;
			_height = height;
			_graphics = new PageGraphics( document, height );
		}

		public float Width
		{
			get { return _width; }
		}

		public float Height
		{
			get { return _height; }
		}

		public PageGraphics Graphics
		{
			get { return _graphics; }
		}
	}

	public class PageGraphics
	{
		private Document _document;
		private float _pageHeight;
		private StringBuilder _pending = new StringBuilder();
		private StringBuilder _content = new StringBuilder();
		private int _clipDepth;

		public Brush Brush;
		public Pen Pen;

		internal PageGraphics( Document document, float pageHeight )
		{
			_document = document;
			_pageHeight = pageHeight;
		}

		/// <summary>Moves what was drawn into the page content; any clip left saved is restored.</summary>
		public void Flush()
		{
			for( ; _clipDepth > 0; _clipDepth-- )
				_pending.Append( "Q\n" );

			_content.Append( _pending.ToString() );
			_pending.Length = 0;
		}

		internal byte[] GetContent()
		{
			this.Flush();
			return Encoding.GetEncoding( 28591 ).GetBytes( _content.ToString() );
		}

		public void FillRectangle( float x, float y, float width, float height )
		{
			_pending.Append( PageGraphics.FillColor( this.Brush ) );
			_pending.Append( this.Rectangle( x, y, width, height ) + " re f\n" );
		}

		public void DrawLine( float x1, float y1, float x2, float y2 )
		{
			Pen pen = this.Pen;
			float width = ( pen != null ) ? pen.Width : 1f;
			Color color = ( pen != null ) ? pen.Color : Color.Black;

			_pending.Append( "q " + PageGraphics.ColorOperands( color ) + " RG " + Document.Number( width ) + " w " );
			if( pen != null && pen.DashStyle != DashStyle.Solid )
				_pending.Append( PageGraphics.DashPattern( pen.DashStyle, width ) + " d " );
			_pending.Append( PageGraphics.Point( x1, _pageHeight - y1 ) + " m " + PageGraphics.Point( x2, _pageHeight - y2 ) + " l S Q\n" );
		}

		public void DrawImage( System.Drawing.Image image, float x, float y, float width, float height )
		{
			PdfImage pdfImage = _document.GetImage( image );

			_pending.Append( "q " + Document.Number( width ) + " 0 0 " + Document.Number( height ) + " "
				+ PageGraphics.Point( x, _pageHeight - y - height ) + " cm /" + pdfImage.Name + " Do Q\n" );
		}

		public void SaveClip( float x, float y, float width, float height )
		{
			_pending.Append( "q " + this.Rectangle( x, y, width, height ) + " re W n\n" );
			_clipDepth++;
		}

		public void RestoreClip()
		{
			if( _clipDepth > 0 )
			{
				_pending.Append( "Q\n" );
				_clipDepth--;
			}
		}

		/// <summary>
		/// Lays the text out in the box that starts at (x, y), is width wide and, when its height is
		/// fixed, text.Height high; the text is clipped to that box.
		/// </summary>
		public void DrawText( float x, float y, float width, Xceed.Pdf.Layout.Text.Text text )
		{
			ArrayList lines = text.LayOut( _document, width );
			float height = text.HeightIsFixed ? text.Height : Xceed.Pdf.Layout.Text.Text.TotalHeight( lines );

			float used = Xceed.Pdf.Layout.Text.Text.TotalHeight( lines );
			float top = y;
			if( text.VerticalAlignment == Layout.VerticalAlignment.Center )
				top += ( height - used ) / 2;
			else if( text.VerticalAlignment == Layout.VerticalAlignment.Bottom )
				top += height - used;

			_pending.Append( "q " + this.Rectangle( x, y, width, height ) + " re W n\n" );

			foreach( Xceed.Pdf.Layout.Text.TextLine line in lines )
			{
				float left = x;
				if( text.Alignment == TextAlignment.Center )
					left += ( width - line.Width ) / 2;
				else if( text.Alignment == TextAlignment.Right )
					left += width - line.Width;

				foreach( Xceed.Pdf.Layout.Text.TextRun run in line.Runs )
				{
					_pending.Append( "BT /" + run.Font.Name + " " + Document.Number( run.Size ) + " Tf "
						+ PageGraphics.FillColor( run.Style.Brush )
						+ "1 0 0 1 " + PageGraphics.Point( left, _pageHeight - top - line.Height * line.BaselineRatio ) + " Tm <"
						+ Document.Hex( PdfFont.Encode( run.Text ) ) + "> Tj ET\n" );
					left += run.Width;
				}

				top += line.Height;
			}

			_pending.Append( "Q\n" );
		}

		private string Rectangle( float x, float y, float width, float height )
		{
			return PageGraphics.Point( x, _pageHeight - y - height ) + " " + Document.Number( width ) + " " + Document.Number( height );
		}

		private static string Point( double x, double y )
		{
			return Document.Number( x ) + " " + Document.Number( y );
		}

		/// <summary>Only solid colours are written; any other brush paints black.</summary>
		private static string FillColor( Brush brush )
		{
			SolidBrush solid = brush as SolidBrush;
			return PageGraphics.ColorOperands( ( solid != null ) ? solid.Color : Color.Black ) + " rg ";
		}

		private static string ColorOperands( Color color )
		{
			return Document.Number( color.R / 255.0 ) + " " + Document.Number( color.G / 255.0 ) + " " + Document.Number( color.B / 255.0 );
		}

		private static string DashPattern( DashStyle style, float width )
		{
			string dash = Document.Number( 3 * width );
			string dot = Document.Number( width );

			switch( style )
			{
				case DashStyle.Dot:
					return "[ " + dot + " " + dot + " ] 0";
				case DashStyle.DashDot:
					return "[ " + dash + " " + dot + " " + dot + " " + dot + " ] 0";
				case DashStyle.DashDotDot:
					return "[ " + dash + " " + dot + " " + dot + " " + dot + " " + dot + " " + dot + " ] 0";
				default:
					return "[ " + dash + " " + dot + " ] 0";
			}
		}
	}
}
