// Stand-in for Xceed.Pdf (component library), written from its callers in 007 (PdfExporter): text
// styles and a block of text that breaks into lines within a width, aligns them, and when its height
// is fixed drops the lines that do not fit and trims the last one.
using System.Collections;
using System.Drawing;

namespace Xceed.Pdf.Layout
{
	public enum TextAlignment
	{
		Left,
		Center,
		Right
	}

	public enum VerticalAlignment
	{
		Top,
		Center,
		Bottom
	}

	public class Style
	{
		public Font Font;
		public Brush Brush;
		public Pen Pen;

		public Style( Font font, Brush brush, Pen pen )
		{
			this.Font = font;
			this.Brush = brush;
			this.Pen = pen;
		}
	}
}

namespace Xceed.Pdf.Layout.Text
{
	public class Text
	{
		public float Height;
		public bool HeightIsFixed;
		public TextAlignment Alignment;
		public VerticalAlignment VerticalAlignment;
		public bool MultiLine;
		public StringTrimming Trimming;
		public bool ClipPartialLines;

		private ArrayList _contents = new ArrayList();

		public Text()
		{
		}

		public void AddContent( string text, Style style )
		{
			if( text != null && style != null && style.Font != null )
				_contents.Add( new TextRun( text, style ) );
		}

		internal static float TotalHeight( ArrayList lines )
		{
			float height = 0;
			foreach( TextLine line in lines )
				height += line.Height;
			return height;
		}

		/// <summary>Breaks the content into lines no wider than width (a single line unless MultiLine).</summary>
		internal ArrayList LayOut( Document document, float width )
		{
			ArrayList lines = new ArrayList();
			TextLine line = new TextLine();
			lines.Add( line );

			foreach( TextRun content in _contents )
			{
				PdfFont font = document.GetFont( content.Style.Font );
				float size = content.Style.Font.SizeInPoints;
				string text = content.Text.Replace( "\r\n", "\n" );

				if( !this.MultiLine )
					text = text.Replace( '\n', ' ' );

				string[] paragraphs = text.Split( '\n' );
				for( int p = 0; p < paragraphs.Length; p++ )
				{
					if( p > 0 )
					{
						line = new TextLine();
						lines.Add( line );
					}

					// Words keep the space before them, so a line is broken before a space.
					string paragraph = paragraphs[ p ];
					int start = 0;
					while( start < paragraph.Length )
					{
						int end = paragraph.IndexOf( ' ', start + 1 );
						if( end < 0 )
							end = paragraph.Length;

						string word = paragraph.Substring( start, end - start );
						float wordWidth = font.MeasureWidth( word, size );

						if( this.MultiLine && line.Runs.Count > 0 && line.Width + wordWidth > width )
						{
							line = new TextLine();
							lines.Add( line );
							word = word.TrimStart( ' ' );
							wordWidth = font.MeasureWidth( word, size );
						}

						line.Add( new TextRun( word, content.Style, font, size, wordWidth ) );
						start = end;
					}

					line.Measure( font, size );
				}
			}

			this.Fit( lines, width );
			return lines;
		}

		/// <summary>
		/// With a fixed height, the lines below it (or, when partial lines are clipped, the ones
		/// crossing it) are dropped; a line that was cut short or is too wide is trimmed.
		/// </summary>
		private void Fit( ArrayList lines, float width )
		{
			bool cut = false;

			if( this.HeightIsFixed )
			{
				float top = 0;
				int keep = 0;
				foreach( TextLine line in lines )
				{
					float limit = this.ClipPartialLines ? top + line.Height : top;
					if( keep > 0 && limit > this.Height + 0.01f )
						break;
					top += line.Height;
					keep++;
				}

				cut = keep < lines.Count;
				lines.RemoveRange( keep, lines.Count - keep );

				// A single line higher than the box keeps to it, its baseline where it would fall.
				TextLine first = ( TextLine )lines[ 0 ];
				if( lines.Count == 1 && first.Height > this.Height )
					first.Height = this.Height;
			}

			TextLine last = ( TextLine )lines[ lines.Count - 1 ];
			if( this.Trimming != StringTrimming.None && ( cut || last.Width > width ) )
				last.Trim( width, this.Trimming == StringTrimming.Word || this.Trimming == StringTrimming.EllipsisWord,
					this.Trimming == StringTrimming.EllipsisCharacter || this.Trimming == StringTrimming.EllipsisWord || this.Trimming == StringTrimming.EllipsisPath );
		}
	}

	internal class TextRun
	{
		public string Text;
		public Style Style;
		public PdfFont Font;
		public float Size;
		public float Width;

		public TextRun( string text, Style style )
		{
			this.Text = text;
			this.Style = style;
		}

		public TextRun( string text, Style style, PdfFont font, float size, float width )
		{
			this.Text = text;
			this.Style = style;
			this.Font = font;
			this.Size = size;
			this.Width = width;
		}
	}

	internal class TextLine
	{
		public ArrayList Runs = new ArrayList();
		public float Width;
		public float Height;
		/// <summary>Where the baseline lies in the line, as a fraction of its height.</summary>
		public float BaselineRatio;

		public void Add( TextRun run )
		{
			this.Runs.Add( run );
			this.Width += run.Width;
			this.Measure( run.Font, run.Size );
		}

		/// <summary>An empty line still takes the height of the font it was made with.</summary>
		public void Measure( PdfFont font, float size )
		{
			if( font.LineSpacing * size > this.Height )
			{
				this.Height = font.LineSpacing * size;
				this.BaselineRatio = font.Ascent / ( font.Ascent + font.Descent );
			}
		}

		/// <summary>Shortens the line to the width, at a word or a character, with an ellipsis if asked.</summary>
		public void Trim( float width, bool atWord, bool ellipsis )
		{
			if( this.Runs.Count == 0 )
				return;

			TextRun last = ( TextRun )this.Runs[ this.Runs.Count - 1 ];
			string suffix = ellipsis ? "..." : string.Empty;
			float suffixWidth = last.Font.MeasureWidth( suffix, last.Size );

			while( this.Runs.Count > 0 )
			{
				last = ( TextRun )this.Runs[ this.Runs.Count - 1 ];
				float room = width - ( this.Width - last.Width ) - suffixWidth;
				string text = last.Text;

				while( text.Length > 0 && last.Font.MeasureWidth( text, last.Size ) > room )
				{
					if( atWord )
					{
						int space = text.LastIndexOf( ' ' );
						text = ( space > 0 ) ? text.Substring( 0, space ) : string.Empty;
					}
					else
					{
						text = text.Substring( 0, text.Length - 1 );
					}
				}

				if( text.Length > 0 || this.Runs.Count == 1 )
				{
					this.Width -= last.Width;
					last.Text = text.TrimEnd( ' ' ) + suffix;
					last.Width = last.Font.MeasureWidth( last.Text, last.Size );
					this.Width += last.Width;
					return;
				}

				this.Runs.RemoveAt( this.Runs.Count - 1 );
				this.Width -= last.Width;
			}
		}
	}
}
