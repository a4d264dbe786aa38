// Stand-in for Xceed.Pdf (component library), written from its callers in 007: the fonts and images a
// document refers to. Text is written in the standard PDF fonts (Helvetica, Times, Courier) chosen
// by family, with the advance widths of the System.Drawing font, so that lines laid out here keep
// their width in the viewer.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;

namespace Xceed.Pdf
{
	internal class PdfFont
	{
		private const int FirstChar = 32;
		private const int LastChar = 255;
		private static readonly Encoding WinAnsi = Encoding.GetEncoding( 1252, new EncoderReplacementFallback( "?" ), new DecoderReplacementFallback( "?" ) );

		public string Name;
		private string _family;
		private FontStyle _style;
		private string _baseFont;
		// Advance widths in thousandths of the font size, by character code.
		private float[] _widths = new float[ LastChar + 1 ];
		private float _ascent;
		private float _descent;
		private float _lineSpacing;

		public PdfFont( Font font, string name )
		{
			this.Name = name;
			_family = font.FontFamily.Name;
			_style = font.Style & ( FontStyle.Bold | FontStyle.Italic );
			_baseFont = PdfFont.StandardName( _family, _style );

			FontFamily family = font.FontFamily;
			FontStyle style = family.IsStyleAvailable( _style ) ? _style : FontStyle.Regular;
			float em = family.GetEmHeight( style );
			_ascent = family.GetCellAscent( style ) / em;
			_descent = family.GetCellDescent( style ) / em;
			_lineSpacing = family.GetLineSpacing( style ) / em;

			using( Font measureFont = new Font( family, 1000f, style, GraphicsUnit.Point ) )
			using( Bitmap bitmap = new Bitmap( 1, 1 ) )
			using( Graphics graphics = System.Drawing.Graphics.FromImage( bitmap ) )
			using( StringFormat format = ( StringFormat )StringFormat.GenericTypographic.Clone() )
			{
				graphics.PageUnit = GraphicsUnit.Point;
				format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;

				for( int code = FirstChar; code <= LastChar; code++ )
				{
					string character = WinAnsi.GetString( new byte[] { ( byte )code } );
					_widths[ code ] = graphics.MeasureString( character, measureFont, PointF.Empty, format ).Width;
				}
			}
		}

		public bool Matches( Font font )
		{
			return font.FontFamily.Name == _family && ( font.Style & ( FontStyle.Bold | FontStyle.Italic ) ) == _style;
		}

		/// <summary>Ascent, descent and line spacing, as fractions of the font size.</summary>
		public float Ascent
		{
			get { return _ascent; }
		}

		public float Descent
		{
			get { return _descent; }
		}

		public float LineSpacing
		{
			get { return _lineSpacing; }
		}

		public float MeasureWidth( string text, float size )
		{
			float width = 0;
			foreach( byte code in PdfFont.Encode( text ) )
				width += ( code >= FirstChar ) ? _widths[ code ] : 0;
			return width * size / 1000f;
		}

		public string GetDictionary()
		{
			StringBuilder widths = new StringBuilder();
			for( int code = FirstChar; code <= LastChar; code++ )
				widths.Append( Document.Number( _widths[ code ] ) + " " );

			return "<< /Type /Font /Subtype /Type1 /BaseFont /" + _baseFont + " /Encoding /WinAnsiEncoding /FirstChar " + FirstChar
				+ " /LastChar " + LastChar + " /Widths [ " + widths + "] >>";
		}

		public static byte[] Encode( string text )
		{
			return WinAnsi.GetBytes( text );
		}

		private static string StandardName( string family, FontStyle style )
		{
			string lower = family.ToLowerInvariant();
			bool bold = ( style & FontStyle.Bold ) != 0;
			bool italic = ( style & FontStyle.Italic ) != 0;

			if( lower.IndexOf( "courier" ) >= 0 || lower.IndexOf( "mono" ) >= 0 || lower.IndexOf( "consol" ) >= 0 )
				return "Courier" + PdfFont.Suffix( bold, italic, "Oblique" );

			if( lower.IndexOf( "times" ) >= 0 || lower.IndexOf( "georgia" ) >= 0 || lower.IndexOf( "garamond" ) >= 0
				|| ( lower.IndexOf( "serif" ) >= 0 && lower.IndexOf( "sans" ) < 0 ) )
				return ( bold || italic ) ? "Times" + PdfFont.Suffix( bold, italic, "Italic" ) : "Times-Roman";

			return "Helvetica" + PdfFont.Suffix( bold, italic, "Oblique" );
		}

		private static string Suffix( bool bold, bool italic, string slant )
		{
			if( bold && italic )
				return "-Bold" + slant;
			if( bold )
				return "-Bold";
			if( italic )
				return "-" + slant;
			return string.Empty;
		}
	}

	/// <summary>A picture, kept as JPEG data on a white background.</summary>
	internal class PdfImage
	{
		public System.Drawing.Image Source;
		public string Name;
		public int Width;
		public int Height;
		public byte[] Data;

		public PdfImage( System.Drawing.Image image, string name )
		{
			this.Source = image;
			this.Name = name;
			this.Width = image.Width;
			this.Height = image.Height;

			using( Bitmap bitmap = new Bitmap( this.Width, this.Height, PixelFormat.Format24bppRgb ) )
			{
				using( Graphics graphics = Graphics.FromImage( bitmap ) )
				{
					graphics.Clear( Color.White );
					graphics.DrawImage( image, new Rectangle( 0, 0, this.Width, this.Height ) );
				}

				MemoryStream stream = new MemoryStream();
				bitmap.Save( stream, ImageFormat.Jpeg );
				this.Data = stream.ToArray();
			}
		}
	}
}
