/*
 * Renders report elements as absolutely positioned HTML div elements written to an in-memory UTF-8
 * body, and collects the CSS rules they reference in keyed style dictionaries. Each Export call
 * builds an int key from the element's style properties and adds the CSS rule under that key if it
 * is not yet present. It then writes markup whose class name is that key in hex, so elements with
 * equal styles share one rule. Images are copied or saved as files into BaseDirectory and
 * referenced by file name only. A caller reads Body and the style dictionaries afterwards to
 * assemble the page.
 */
namespace Xceed.Reporting.Paper.Render {
	internal class HTML4Exporter : Exporter {
		public HTML4Exporter( string baseDirectory, string baseFilename ) {
			this.Initialize( baseDirectory, baseFilename );
		}
		/// <summary>
		/// Creates the empty style dictionaries, the memory body and its writer, and the checksum
		/// stream used to name images; UTF8Encoding(false) means no byte-order mark is written at
		/// the start of the body.
		/// </summary>
		private void Initialize( string baseDirectory, string baseFilename ) {
			this.CSSCommonStylesInternal = new StyleDictionary();
			this.CSSFontStylesInternal = new StyleDictionary();
			this.CSSLineStylesInternal = new StyleDictionary();
			this.CSSImageStylesInternal = new StyleDictionary();
			this.CSSFillStylesInternal = new StyleDictionary();

			this.BodyInternal = new System.IO.MemoryStream();
			this.BodyWriter = new System.IO.StreamWriter( this.BodyInternal, new System.Text.UTF8Encoding( false ) );

			this.ChecksumStream = new Xceed.Utils.Streams.ChecksumStream( new Xceed.Utils.Streams.Adler32ChecksumAlgorithm() );

			this.BaseDirectory = baseDirectory;
			this.BaseFilename = baseFilename;
		}

		/// <summary>
		/// Closing BodyWriter also closes the BodyInternal memory stream it wraps.
		/// </summary>
		protected override void Dispose( bool disposeManagedResources ) {
			if ( disposeManagedResources ) {
				this.BodyWriter.Close();
				this.ChecksumStream.Close();

				this.BodyWriter = null;
				this.ChecksumStream = null;
			}

			base.Dispose( disposeManagedResources );
		}

		/// <summary>
		/// Writes one text block as a div with a per-style font class, then wraps the text in b, i
		/// and span elements for bold, italic and underline or strikeout; the Text property itself
		/// is replaced by its escaped form.
		/// </summary>
		public override void ExportText( bool multiline ) {
			/* get the font stuff */
			string fontFragment;
            // A non-solid brush has no single color, so the shared Exporter.SolidBrush is used
            // instead, with its Color set to this.Color.
            System.Drawing.SolidBrush brush = this.Brush as System.Drawing.SolidBrush;
            if ( brush == null ) {
                brush = Exporter.SolidBrush;
                brush.Color = this.Color;
			}
			/* check to see if multi-line is allowed */
			if ( !this.WordWrap )
				multiline = false;
			/* check the css dictionary for the required style */
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// The key is the hash of font name, size, alignment, wrap flag and color joined into
			// one string, so equal combinations reuse one .f class; a key of 0x2a, for example,
			// gives the class name f2a.
			sb.Append( this.Font.Name );
			sb.Append( this.Font.Size );
			sb.Append( this.HorizontalAlignment );
			sb.Append( multiline );
			sb.Append( brush.Color );
			int key = sb.ToString().GetHashCode();
			// A null lookup means this rule has not been emitted yet, so it is built and stored
			// once.
			if ( ( fontFragment = this.CSSFontStylesInternal[ key ] ) == null ) {
                System.Drawing.Color textColor = brush.Color;
				string fontFamilyStyle = this.MakeGenericFontFamilyStyleString( this.Font );
				string alignStyle = this.MakeTextAlignStyleString( this.HorizontalAlignment );
				// The CSS size uses SizeInPoints while the key uses Size; white-space pre keeps
				// single-line text on one line with its spaces intact, normal lets it wrap.
				fontFragment = string.Format( System.Globalization.CultureInfo.InvariantCulture, ".f{0:x} {{ position: absolute; overflow: hidden; font-family: \"{1}\", {5}; font-size: {2}pt; text-align: {6}; white-space: {4}; color: {3} }}", key, this.Font.Name, this.Font.SizeInPoints, this.MakeColorStyleString( textColor ), multiline ? "normal" : "pre", fontFamilyStyle, alignStyle );
				this.CSSFontStylesInternal[ key ] = fontFragment;
			}
			/* prefix the text with formatting codes for the various text styles required, and write out the result */
			this.BodyWriter.Write( string.Format( System.Globalization.CultureInfo.InvariantCulture, "<div style=\"{0}\" class=\"f{1:x}\">", this.MakeAbsolutePositionStyleString( this.Bounds ), key ) );
			// Opening tags are appended and closing tags inserted at the front, so bold plus
			// italic opens b then i and closes i then b, keeping the nesting correct.
			System.Text.StringBuilder openCodes = new System.Text.StringBuilder();
			System.Text.StringBuilder closeCodes = new System.Text.StringBuilder();
            System.Drawing.FontStyle fStyle = this.Font.Style;
            if ( ( fStyle & System.Drawing.FontStyle.Bold ) != 0 ) {
				openCodes.Append( "<b>" );
				closeCodes.Insert( 0, "</b>" );
			}
            if ( ( fStyle & System.Drawing.FontStyle.Italic ) != 0 ) {
				openCodes.Append( "<i>" );
				closeCodes.Insert( 0, "</i>" );
			}
            if ( ( fStyle & ( System.Drawing.FontStyle.Underline | System.Drawing.FontStyle.Strikeout ) ) != 0 ) {
				// Strikeout is checked before underline, so a font with both decorations gets one
				// span with the class list "s u".
				System.Text.StringBuilder cStyles = new System.Text.StringBuilder( 3 );

				string cssInlineStyleFragment;

				if ( ( fStyle & System.Drawing.FontStyle.Strikeout ) != 0 ) {
					// The shared .s and .u rules live in CSSCommonStylesInternal under fixed keys
					// and are added only on first use.
					key = StrikeoutStringHashCode;
					if ( ( cssInlineStyleFragment = this.CSSCommonStylesInternal[ key ] ) == null ) {
						cssInlineStyleFragment = ".s { text-decoration: line-through }";
						this.CSSCommonStylesInternal[ key ] = cssInlineStyleFragment;
					}
					if ( cStyles.Length <= 0 )
						cStyles.Append( 's' );
					else
						cStyles.Append( " s" );
				}
				if ( ( fStyle & System.Drawing.FontStyle.Underline ) != 0 ) {
					key = UnderlineStringHashCode;
					if ( ( cssInlineStyleFragment = this.CSSCommonStylesInternal[ key ] ) == null ) {
						cssInlineStyleFragment = ".u { text-decoration: underline }";
						this.CSSCommonStylesInternal[ key ] = cssInlineStyleFragment;
					}
					if ( cStyles.Length <= 0 )
						cStyles.Append( 'u' );
					else
						cStyles.Append( " u" );
				}

				openCodes.AppendFormat( System.Globalization.CultureInfo.InvariantCulture, "<span class=\"{0}\">", cStyles.ToString() );
				closeCodes.Insert( 0, "</span>" );
			}
			/* write out the supplied text */
			/* Convert string into a valid HTML String before writing it in the HTML document.
			 * This is needed because if any of theses characters present in the unconverted text (the text property here),
			 * the HTML is not properly parsed. Eg. the '<' char will be interpreted as the start of a new Tag and will,
			 * in most cases, put the viewer in a bad state. */
			this.Text = this.Text.Replace( "&", "&amp;" );
			// Ampersands are replaced first, so the ampersands in the entities added after that
			// are not escaped a second time.
			this.Text = this.Text.Replace( "<", "&lt;" );
			this.Text = this.Text.Replace( ">", "&gt;" );
			this.Text = this.Text.Replace( "\"", "&quot;" );

			this.BodyWriter.Write( openCodes.ToString() );
			this.BodyWriter.Write( this.Text );
			this.BodyWriter.Write( closeCodes.ToString() );
			/* close the div tag */
			this.BodyWriter.WriteLine( "</div>" );
		}

		/// <summary>
		/// Puts one image file into BaseDirectory and writes markup for it: Clamp produces an img
		/// element, and any other wrap mode produces a div whose CSS background repeats the file.
		/// </summary>
		public override void ExportImage( string filename, System.Drawing.Image image, System.Drawing.Imaging.ImageAttributes attributes, System.Drawing.Drawing2D.WrapMode wrapMode, RectangleD targetBounds, RectangleD portionBounds ) {
			/* check the image to see if it is writable in its original format */
            System.Drawing.Imaging.ImageFormat format = image.RawFormat;
			string filenameOnly;
			string imageFilename;
            // GIF, JPEG, PNG and BMP keep their format; a given source file is copied under its
            // own name, otherwise the image is encoded under a checksum-based name. Any other
            // format is re-encoded as GIF.
            if ( format.Equals( System.Drawing.Imaging.ImageFormat.Gif ) ||
                format.Equals( System.Drawing.Imaging.ImageFormat.Jpeg ) ||
                format.Equals( System.Drawing.Imaging.ImageFormat.Png ) ||
                format.Equals( System.Drawing.Imaging.ImageFormat.Bmp ) ) {
				/* try to save the image */
				if (( filename != null ) && 
					( filename.Length > 0 )) {
					filenameOnly = System.IO.Path.GetFileName( filename ) ;

					imageFilename = System.IO.Path.Combine( this.BaseDirectory, filenameOnly ) ;
					// The copy overwrites any file of the same name already in BaseDirectory.
					System.IO.File.Copy( filename, imageFilename, true );
				}
				else {
					filenameOnly = this.MakeImageFilename( this.BaseFilename, image, format );

					imageFilename = System.IO.Path.Combine( this.BaseDirectory, filenameOnly );
					image.Save( imageFilename );
				}
			}
			else {
				/* otherwise, save the image as a GIF */
                format = System.Drawing.Imaging.ImageFormat.Gif;
				filenameOnly = this.MakeImageFilename( this.BaseFilename, image, format );

				imageFilename = System.IO.Path.Combine( this.BaseDirectory, filenameOnly );
				image.Save( imageFilename, format );
			}

			/* get the required css fragment */
			/* check the css dictionary for the required image style */
			string imageFragment;
			string repeatStyle;
			// TileFlipX and TileFlipY map to repeat-x and repeat-y, while TileFlipXY and any other
			// value fall to plain repeat.
			switch ( wrapMode ) {
				case System.Drawing.Drawing2D.WrapMode.Clamp :
					repeatStyle = "no-repeat";
					break;
				case System.Drawing.Drawing2D.WrapMode.Tile :
					repeatStyle = "repeat";
					break;
				case System.Drawing.Drawing2D.WrapMode.TileFlipX :
					repeatStyle = "repeat-x";
					break;
				case System.Drawing.Drawing2D.WrapMode.TileFlipY :
					repeatStyle = "repeat-y";
					break;
				default :
					repeatStyle = "repeat";
					break;
			}	/* check the css dictionary for the required style */
			int key;
			// The imgbox and img base rules are shared by all images and are added to
			// CSSCommonStylesInternal only once.
			key = ImageBoxStringHashCode;
			if ( ( imageFragment = this.CSSCommonStylesInternal[ key ] ) == null ) {
				imageFragment = ".imgbox { position: absolute; overflow: hidden }";
				this.CSSCommonStylesInternal[ key ] = imageFragment;
			}
			key = ImageStringHashCode;
			if ( ( imageFragment = this.CSSCommonStylesInternal[ key ] ) == null ) {
				imageFragment = ".img { position: relative }";
				this.CSSCommonStylesInternal[ key ] = imageFragment;
			}
			// Only tiled images get their own .i class, keyed by file name plus wrap mode; the
			// Clamp branch does not use key after this.
			if ( wrapMode != System.Drawing.Drawing2D.WrapMode.Clamp ) {
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				sb.Append( filenameOnly );
				sb.Append( wrapMode );
				key = sb.ToString().GetHashCode();
				if ( ( imageFragment = this.CSSImageStylesInternal[ key ] ) == null ) {
                    imageFragment = string.Format( System.Globalization.CultureInfo.InvariantCulture, ".i{0:x} {{ background: transparent; background: url('{1}'); background-repeat: {2} }}", key, filenameOnly, repeatStyle );
					this.CSSImageStylesInternal[ key ] = imageFragment;
				}
			}
			/* write out the box and image */
			targetBounds.X = targetBounds.X - this.Bounds.X;
			targetBounds.Y = targetBounds.Y - this.Bounds.Y;
			// Tiled output references the .i class through key; the Clamp branch instead gives the
			// img explicit width and height attributes and an HTML-encoded alt text.
			if ( wrapMode != System.Drawing.Drawing2D.WrapMode.Clamp )
				this.BodyWriter.WriteLine( string.Format( System.Globalization.CultureInfo.InvariantCulture, "<div style=\"{0}\" class=\"imgbox\"><div style=\"{1}\" class=\"img i{2:x}\"></div></div>", this.MakeAbsolutePositionStyleString( this.Bounds ), this.MakeAbsolutePositionStyleString( targetBounds ), key ) );
			else
				this.BodyWriter.WriteLine( string.Format( System.Globalization.CultureInfo.InvariantCulture, "<div style=\"{0}\" class=\"imgbox\"><img src=\"{1}\" alt=\"{2}\" {4} style=\"{3}\" class=\"img\"></div>", this.MakeAbsolutePositionStyleString( this.Bounds ), filenameOnly, System.Net.WebUtility.HtmlEncode( this.Text ), this.MakeAbsolutePositionStyleString( targetBounds.Location ), this.MakeSizeHtmlString( targetBounds.Size ) ) );
		}

		/// <summary>
		/// A solid brush fills with its color and a hatch brush with its foreground color only; any
		/// other brush writes nothing.
		/// </summary>
		public override void ExportFill() {
			System.Drawing.Color color;
            System.Drawing.SolidBrush solidBrush = this.Brush as System.Drawing.SolidBrush;
            System.Drawing.Drawing2D.HatchBrush hatchBrush = this.Brush as System.Drawing.Drawing2D.HatchBrush;

            bool fillHandled = false;

            if( solidBrush != null )
            {
                color = solidBrush.Color;
                fillHandled = true;
            }
            else if( hatchBrush != null )
            {
                color = hatchBrush.ForegroundColor;
                fillHandled = true;
            }
            else
            {
                color = System.Drawing.Color.Transparent;
                fillHandled = false;
            }

			if( fillHandled )
			{   
				string rectangleFillInlineStyleFragment;
				int key;
				key = FillStringHashCode;
				// The shared .fill rule is added once; the color goes inline in the style
				// attribute, so fills need no per-color class.
				if ( ( rectangleFillInlineStyleFragment = this.CSSCommonStylesInternal[ key ] ) == null ) {
					rectangleFillInlineStyleFragment = ".fill { position: absolute; overflow: hidden }";
					this.CSSCommonStylesInternal[ key ] = rectangleFillInlineStyleFragment;
				}
				this.BodyWriter.WriteLine( string.Format( System.Globalization.CultureInfo.InvariantCulture, "<div style=\"{0}; background-color: {1}\" class=\"fill\"></div>", this.MakeAbsolutePositionStyleString( this.Bounds ), this.MakeColorStyleString( color ) ) );
			}
		}

		/// <summary>
		/// Draws a line as an empty div whose one border is the line: x1 equal to x2 means
		/// vertical, using the left border, and any other pair of points uses the top border.
		/// </summary>
		public override void ExportLine( double x1, double y1, double x2, double y2 ) {
			bool isVerticalLine = ( x1 == x2 );
			float penWidth;
			// Widths below 1, including 0, are raised to 1 pixel.
			if ( (penWidth = this.Pen.Width) <= 0.999999999f )
				penWidth = 1;

			/* obtain a string representing the HTML line style, and store it in a lookup dictionary for later use */
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			// Orientation, color, width and dash style form the key, so equal lines share one .l
			// class.
			sb.Append( isVerticalLine );
            sb.Append( this.Pen.Color );
			sb.Append( penWidth );
			sb.Append( this.Pen.DashStyle );
			int key = sb.ToString().GetHashCode();

			string borderFragment;
			if ( ( borderFragment = this.CSSLineStylesInternal[ key ] ) == null ) {
				string lineSide;
				string penColor;
				string penStyle;

				lineSide = isVerticalLine ? "left" : "top";
				penColor = this.MakeColorStyleString( this.Pen.Color );
				penStyle = this.MakeBorderStyleStyleString( this.Pen );

				// The empty negative section and the zero section 0 make a zero width print as 0
				// instead of an empty string; nonzero widths get up to three decimals.
				borderFragment = string.Format( System.Globalization.CultureInfo.InvariantCulture, ".l{0:x} {{ position: absolute; border-{4}-width: {1:####################.###;;0}px; border-{4}-color: {2}; border-{4}-style: {3} }}", key, penWidth, penColor, penStyle, lineSide );
				this.CSSLineStylesInternal[ key ] = borderFragment;
			}

			string orientationStyle;
			// The length comes from Bounds rather than from the endpoints: Bounds.Height for a
			// vertical line and Bounds.Width otherwise.
			if ( isVerticalLine )
				orientationStyle = string.Format( System.Globalization.CultureInfo.InvariantCulture, "height: {0:F2}px", this.Bounds.Height );
			else
				orientationStyle = string.Format( System.Globalization.CultureInfo.InvariantCulture, "width: {0:F2}px", this.Bounds.Width );

			// The div's origin is the first endpoint, x1 and y1.
			this.BodyWriter.WriteLine( string.Format( System.Globalization.CultureInfo.InvariantCulture, "<div style=\"left:{0:####################.###;;0}px; top:{1:####################.###;;0}px; {2}\" class=\"l{3:x}\"></div>", x1, y1, orientationStyle, key ) );
		}

		public override void ExportSpace() {
		}

		/// <summary>
		/// Formats bounds as CSS pixel values with up to three decimals and no grouping; the ;;0
		/// section makes zero print as 0, so Left 12.5 and Top 0 give left:12.5px; top:0px.
		/// </summary>
		protected string MakeAbsolutePositionStyleString( RectangleD bounds ) {
            string text = string.Format( System.Globalization.CultureInfo.InvariantCulture, "left:{0:####################.###;;0}px; top:{1:####################.###;;0}px; width:{2:####################.###;;0}px; height:{3:####################.###;;0}px", bounds.Left, bounds.Top, bounds.Width, bounds.Height );
			return text;
		}

		protected string MakeAbsolutePositionStyleString( PointD location ) {
			string text = string.Format( System.Globalization.CultureInfo.InvariantCulture, "left:{0:####################.###;;0}px; top:{1:####################.###;;0}px", location.X, location.Y );
			return text;
		}

		/// <summary>
		/// Produces HTML attribute text rather than CSS, for use inside the img element.
		/// </summary>
		protected string MakeSizeHtmlString( SizeD size ) {
            string text = string.Format( System.Globalization.CultureInfo.InvariantCulture, "width={0:####################.###;;0} height={1:####################.###;;0}", size.Width, size.Height );
			return text;
		}

        /// <summary>
        /// Only a value equal to Color.Transparent maps to transparent; every other color becomes
        /// rgb(r,g,b) and its alpha is not written.
        /// </summary>
        protected string MakeColorStyleString( System.Drawing.Color color ) {
			string text;
            if ( !color.Equals( System.Drawing.Color.Transparent ) )
				text = string.Format( System.Globalization.CultureInfo.InvariantCulture, "rgb({0},{1},{2})", color.R, color.G, color.B );
			else
				text = "transparent";
			return text;
		}
		
		/// <summary>
		/// CSS has fewer border styles than GDI+ has dash styles, so Dash, DashDot and Custom
		/// become dashed, Dot and DashDotDot become dotted, and Solid and any other value become
		/// solid.
		/// </summary>
		protected string MakeBorderStyleStyleString( System.Drawing.Pen pen ) {
			string text;
			switch( pen.DashStyle ) {
				case System.Drawing.Drawing2D.DashStyle.Solid :
					text = "solid";
					break;
				case System.Drawing.Drawing2D.DashStyle.Dash :
					text = "dashed";
					break;
				case System.Drawing.Drawing2D.DashStyle.DashDot :
					text = "dashed";
					break;
				case System.Drawing.Drawing2D.DashStyle.Custom :
					text = "dashed";
					break;
				case System.Drawing.Drawing2D.DashStyle.DashDotDot :
					text = "dotted";
					break;
				case System.Drawing.Drawing2D.DashStyle.Dot :
					text = "dotted";
					break;
				default :
					text = "solid";
					break;
			}
			return text;
		}

		/// <summary>
		/// Names an image by its content: the checksum is reset to 0 and the image is encoded into
		/// ChecksumStream in the target format, and if encoding throws the image's hash code is
		/// used instead. The name is the base name without its extension, then _i, the checksum in
		/// hex and a format extension; report.htm with checksum 0x1a2b as PNG gives
		/// report_i1a2b.png, so identical encodings get the same name.
		/// </summary>
		protected string MakeImageFilename( string filename, System.Drawing.Image image, System.Drawing.Imaging.ImageFormat format ) {
			this.ChecksumStream.Checksum = 0;
			try {
				image.Save( this.ChecksumStream, format );
			}
			catch ( System.Exception ) {
				this.ChecksumStream.Checksum = image.GetHashCode();
			}
			string text;
			int checksum = this.ChecksumStream.Checksum;
			string extension;
            if ( format.Equals( System.Drawing.Imaging.ImageFormat.Bmp ) )
				extension = "bmp";
            else if ( format.Equals( System.Drawing.Imaging.ImageFormat.Emf ) )
				extension = "emf";
            else if ( format.Equals( System.Drawing.Imaging.ImageFormat.Exif ) )
				extension = "exif";
            else if ( format.Equals( System.Drawing.Imaging.ImageFormat.Gif ) )
				extension = "gif";
            else if ( format.Equals( System.Drawing.Imaging.ImageFormat.Icon ) )
				extension = "ico";
            else if ( format.Equals( System.Drawing.Imaging.ImageFormat.Jpeg ) )
				extension = "jpg";
            else if ( format.Equals( System.Drawing.Imaging.ImageFormat.MemoryBmp ) )
				extension = "bmp";
            else if ( format.Equals( System.Drawing.Imaging.ImageFormat.Png ) )
				extension = "png";
            else if ( format.Equals( System.Drawing.Imaging.ImageFormat.Tiff ) )
				extension = "tiff";
            else if ( format.Equals( System.Drawing.Imaging.ImageFormat.Wmf ) )
				extension = "wmf";
			else
				extension = "img";
			text = string.Format( System.Globalization.CultureInfo.InvariantCulture, "{0}_i{2:x}.{3}", System.IO.Path.GetFileNameWithoutExtension( filename ), null, checksum, extension );
			return text;
		}
	
		/// <summary>
		/// Managed mirror of the Win32 LOGFONT structure, filled by Font.ToLogFont; sequential
		/// layout keeps the field order, and the face name is marshalled as a fixed 32-character
		/// buffer.
		/// </summary>
		[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, CharSet=System.Runtime.InteropServices.CharSet.Auto)]
		public class LOGFONT {
			public int lfHeight = 0;
			public int lfWidth = 0;
			public int lfEscapement = 0;
			public int lfOrientation = 0;
			public int lfWeight = 0;
			public byte lfItalic = 0;
			public byte lfUnderline = 0;
			public byte lfStrikeOut = 0;
			public byte lfCharSet = 0;
			public byte lfOutPrecision = 0;
			public byte lfClipPrecision = 0;
			public byte lfQuality = 0;
			public byte lfPitchAndFamily = 0;
			[System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValTStr, SizeConst = 32)]
			public string lfFaceName = string.Empty;
		}

		/// <summary>
		/// The family values sit in the high four bits of lfPitchAndFamily, hence the shift by 4.
		/// </summary>
		public enum FontFamilies : byte {
			FF_DONTCARE		= 0,
			FF_ROMAN		= 1 << 4,
			FF_SWISS		= 2 << 4,
			FF_MODERN		= 3 << 4,
			FF_SCRIPT		= 4 << 4,
			FF_DECORATIVE	= 5 << 4
		}

		/// <summary>
		/// Maps a font to the CSS generic family that follows the named font in font-family. The
		/// whole lfPitchAndFamily byte is compared, so a byte that also carries pitch bits matches
		/// no case and goes to the name checks.
		/// </summary>
		protected string MakeGenericFontFamilyStyleString( System.Drawing.Font font ) {
			string text;
			try {
				LOGFONT lf = new LOGFONT();
				font.ToLogFont( (object) lf );
                FontFamilies family = (FontFamilies)lf.lfPitchAndFamily;
				switch( family ) {
					case FontFamilies.FF_ROMAN :
						text = "serif";
						break;
					case FontFamilies.FF_SWISS :
						text = "sans-serif";
						break;
					case FontFamilies.FF_MODERN :
						text = "monospace";
						break;
					case FontFamilies.FF_SCRIPT :
						text = "cursive";
						break;
					case FontFamilies.FF_DECORATIVE :
						text = "fantasy";
						break;
					default :
						// Name checks run in order, so sans is tested before serif and a name
						// containing both gives sans-serif; a name matching nothing defaults to
						// serif.
						string name = font.Name.ToLower();
						if ( name.IndexOf( "sans" ) >= 0 )
							text = "sans-serif";
						else if ( ( name.IndexOf( "roman" ) >= 0 ) || ( name.IndexOf( "serif" ) >= 0 ) )
							text = "serif";
						else if ( ( name.IndexOf( "courier" ) >= 0 ) || ( name.IndexOf( "mono" ) >= 0 ) )
							text = "monospace";
						else if ( ( name.IndexOf( "script" ) >= 0 ) || ( name.IndexOf( "cursive" ) >= 0 ) )
							text = "cursive";
						else if ( ( name.IndexOf( "arial" ) >= 0 ) || ( name.IndexOf( "verdana" ) >= 0 ) || ( name.IndexOf( "tahoma" ) >= 0 ) || ( name.IndexOf( "helvetica" ) >= 0 ) || ( name.IndexOf( "swiss" ) >= 0 ) )
							text = "sans-serif";
						else
							text = "serif";
						break;
				}
			}
			catch(System.Security.SecurityException) {
				text = "serif";
			}
			return text;
		}

        /// <summary>
        /// Near is the start edge and Far the end edge, so right-to-left text mirrors them: Near
        /// gives right, Far gives left and Center stays center.
        /// </summary>
        protected string MakeTextAlignStyleString( System.Drawing.StringAlignment horizontalAlignment ) {
			string text;
            if ( !this.TextDirectionRightToLeft ) {
                switch( horizontalAlignment ) {
                    case System.Drawing.StringAlignment.Center :
						text = "center";
						break;
                    case System.Drawing.StringAlignment.Far :
						text = "right";
						break;
                    default :
						text = "left";
						break;
				}
			}
			else {
                switch( horizontalAlignment ) {
                    case System.Drawing.StringAlignment.Center :
						text = "center";
						break;
                    case System.Drawing.StringAlignment.Far :
						text = "left";
						break;
					default :
						text = "right";
						break;
				}
			}
			return text;
		}
	
		/// <summary>
		/// String map keyed by int over DictionaryBase; the getter returns null for a missing key,
		/// which the Export methods take to mean the rule is not emitted yet.
		/// </summary>
		public class StyleDictionary : System.Collections.DictionaryBase {
			public string this[ int key ] {
                get {
                    return ( string )base.Dictionary[ key ];
				}
				set {
					base.Dictionary[ key ] = value;
				}
			}
		}

		/// <summary>
		/// Fixed keys for the shared rules stored in CSSCommonStylesInternal.
		/// </summary>
		protected static readonly int ImageBoxStringHashCode = "imgbox".GetHashCode();
		protected static readonly int ImageStringHashCode = "img".GetHashCode();
		protected static readonly int FillStringHashCode = "fill".GetHashCode();
		protected static readonly int UnderlineStringHashCode = "u".GetHashCode();
		protected static readonly int StrikeoutStringHashCode = "s".GetHashCode();

		#region Data Members
		/// <summary>
		/// Each dictionary maps an int key to one complete CSS rule string; the key in hex is the
		/// class name suffix written into the body.
		/// </summary>
		protected StyleDictionary CSSCommonStylesInternal;
        protected StyleDictionary CSSFontStylesInternal;
        protected StyleDictionary CSSLineStylesInternal;
        protected StyleDictionary CSSImageStylesInternal;
        protected StyleDictionary CSSFillStylesInternal;
		protected System.IO.StreamWriter BodyWriter;
        protected System.IO.MemoryStream BodyInternal;
		/// <summary>
		/// BaseFilename is the stem for generated image names, and BaseDirectory is where image
		/// files are written or copied.
		/// </summary>
		protected string BaseFilename;
		public string BaseDirectory;
		private Xceed.Utils.Streams.ChecksumStream ChecksumStream;
		#endregion

		#region Data Members properties
		/// <summary>
		/// These return the same dictionary objects as the fields, so a caller sees every rule
		/// collected so far.
		/// </summary>
		public System.Collections.IDictionary CSSCommonStyles
		{
			get
			{
				return CSSCommonStylesInternal;
			}
		}
		public System.Collections.IDictionary CSSFontStyles
		{
			get
			{
				return CSSFontStylesInternal;
			}
		}
		public System.Collections.IDictionary CSSLineStyles
		{
			get
			{
				return CSSLineStylesInternal;
			}
		}
		public System.Collections.IDictionary CSSImageStyles
		{
			get
			{
				return CSSImageStylesInternal;
			}
		}
		public System.Collections.IDictionary CSSFillStyles
		{
			get
			{
				return CSSFillStylesInternal;
			}
		}

		public System.IO.MemoryStream Body {
			get {
				// Flushing first makes all markup written so far present in the returned stream.
				this.BodyWriter.Flush();
				return this.BodyInternal;
			}
		}
		#endregion
	}
}
