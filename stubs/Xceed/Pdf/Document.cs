// Stand-in for Xceed.Pdf (component library; no registry serves it), written from its callers in
// 007 (PdfExporter, PdfExportPrintDocument): a document of pages that Generate writes as a real
// PDF 1.4 file, with its information dictionary, optional Flate compression of the page content
// and optional RC4 (40-bit, standard security handler) encryption with a user password.
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Text;

namespace Xceed.Pdf
{
	[Flags]
	public enum DocumentOption
	{
		None = 0,
		Compress = 1,
		Encrypt = 2
	}

	[Flags]
	public enum DocumentPermission
	{
		None = 0,
		Print = 4,
		Copy = 16
	}

	public class DocumentInfo
	{
		public string Title;
		public string Producer;
		public string Author;
		public string Subject;
		public string Keywords;
	}

	public class DocumentEncryption
	{
		public string User = string.Empty;
		public DocumentPermission Permissions;
	}

	public class PageCollection
	{
		private Document _document;
		private ArrayList _pages = new ArrayList();

		internal PageCollection( Document document )
		{
			_document = document;
		}

		/// <summary>Adds a page of the given size in points.</summary>
		public Page AddPage( float width, float height )
		{
			Page page = new Page( _document, width, height );
			_pages.Add( page );
			return page;
		}

		public int Count
		{
			get { return _pages.Count; }
		}

		public Page this[ int index ]
		{
			get { return ( Page )_pages[ index ]; }
		}
	}

	public class Document
	{
		private static readonly byte[] PasswordPadding = new byte[] {
			0x28, 0xBF, 0x4E, 0x5E, 0x4E, 0x75, 0x8A, 0x41, 0x64, 0x00, 0x4E, 0x56, 0xFF, 0xFA, 0x01, 0x08,
			0x2E, 0x2E, 0x00, 0xB6, 0xD0, 0x68, 0x3E, 0x80, 0x2F, 0x0C, 0xA9, 0xFE, 0x64, 0x53, 0x69, 0x7A };

		private DocumentInfo _info = new DocumentInfo();
		private DocumentEncryption _encrypt = new DocumentEncryption();
		private PageCollection _pages;
		private DocumentOption _options;
		// Fonts and images the pages use, shared by all pages.
		private ArrayList _fonts = new ArrayList();
		private ArrayList _images = new ArrayList();

		private byte[] _key;
		private ArrayList _offsets;
		private Stream _output;

		public Document()
		{
			_pages = new PageCollection( this );
		}

		public DocumentInfo Info
		{
			get { return _info; }
		}

		public DocumentEncryption Encrypt
		{
			get { return _encrypt; }
		}

		public DocumentOption Options
		{
			get { return _options; }
			set { _options = value; }
		}

		public PageCollection Pages
		{
			get { return _pages; }
		}

		internal PdfFont GetFont( System.Drawing.Font font )
		{
			foreach( PdfFont pdfFont in _fonts )
			{
				if( pdfFont.Matches( font ) )
					return pdfFont;
			}

			PdfFont added = new PdfFont( font, "F" + ( _fonts.Count + 1 ) );
			_fonts.Add( added );
			return added;
		}

		internal PdfImage GetImage( System.Drawing.Image image )
		{
			foreach( PdfImage pdfImage in _images )
			{
				if( pdfImage.Source == image )
					return pdfImage;
			}

			PdfImage added = new PdfImage( image, "Im" + ( _images.Count + 1 ) );
			_images.Add( added );
			return added;
		}

		/// <summary>Writes the document to a PDF file.</summary>
		public void Generate( string fileName )
		{
			using( FileStream stream = new FileStream( fileName, FileMode.Create, FileAccess.Write ) )
			{
				this.Generate( stream );
			}
		}

		private void Generate( Stream output )
		{
			_output = output;
			_offsets = new ArrayList();

			// Object numbers: 1 catalog, 2 page tree, 3 information, then pages with their content,
			// fonts, images and the encryption dictionary.
			int pageCount = _pages.Count;
			int firstPage = 4;
			int firstFont = firstPage + 2 * pageCount;
			int firstImage = firstFont + _fonts.Count;
			int encryptObject = firstImage + _images.Count;
			bool encrypt = ( _options & DocumentOption.Encrypt ) != 0;
			byte[] fileId = MD5.Create().ComputeHash( Encoding.UTF8.GetBytes( Guid.NewGuid().ToString() ) );
			string ownerEntry = null;
			string userEntry = null;
			int permissions = unchecked( ( int )0xFFFFFFC0 ) | ( int )_encrypt.Permissions;

			if( encrypt )
			{
				// Revision 2: the owner password is the user password, as no other is given.
				byte[] padded = Document.Pad( _encrypt.User );
				byte[] ownerKey = Document.Truncate( MD5.Create().ComputeHash( padded ), 5 );
				byte[] owner = Document.Rc4( ownerKey, padded );

				MemoryStream keyInput = new MemoryStream();
				keyInput.Write( padded, 0, 32 );
				keyInput.Write( owner, 0, 32 );
				keyInput.Write( BitConverter.GetBytes( permissions ), 0, 4 );
				keyInput.Write( fileId, 0, fileId.Length );
				_key = Document.Truncate( MD5.Create().ComputeHash( keyInput.ToArray() ), 5 );

				ownerEntry = Document.Hex( owner );
				userEntry = Document.Hex( Document.Rc4( _key, PasswordPadding ) );
			}
			else
			{
				_key = null;
			}

			this.WriteRaw( "%PDF-1.4\n%\u00E2\u00E3\u00CF\u00D3\n" );

			this.BeginObject( 1 );
			this.WriteRaw( "<< /Type /Catalog /Pages 2 0 R >>" );
			this.EndObject();

			StringBuilder kids = new StringBuilder();
			for( int i = 0; i < pageCount; i++ )
				kids.AppendFormat( "{0} 0 R ", firstPage + 2 * i );

			this.BeginObject( 2 );
			this.WriteRaw( "<< /Type /Pages /Kids [ " + kids + "] /Count " + pageCount + " >>" );
			this.EndObject();

			this.BeginObject( 3 );
			this.WriteRaw( "<< " + this.InfoEntry( "Title", _info.Title, 3 ) + this.InfoEntry( "Author", _info.Author, 3 )
				+ this.InfoEntry( "Subject", _info.Subject, 3 ) + this.InfoEntry( "Keywords", _info.Keywords, 3 )
				+ this.InfoEntry( "Producer", _info.Producer, 3 )
				+ this.InfoEntry( "CreationDate", "D:" + DateTime.Now.ToString( "yyyyMMddHHmmss", CultureInfo.InvariantCulture ), 3 ) + ">>" );
			this.EndObject();

			StringBuilder resources = new StringBuilder( "<< /ProcSet [ /PDF /Text /ImageC ] /Font << " );
			for( int i = 0; i < _fonts.Count; i++ )
				resources.AppendFormat( "/{0} {1} 0 R ", ( ( PdfFont )_fonts[ i ] ).Name, firstFont + i );
			resources.Append( ">> /XObject << " );
			for( int i = 0; i < _images.Count; i++ )
				resources.AppendFormat( "/{0} {1} 0 R ", ( ( PdfImage )_images[ i ] ).Name, firstImage + i );
			resources.Append( ">> >>" );

			for( int i = 0; i < pageCount; i++ )
			{
				Page page = _pages[ i ];
				int pageObject = firstPage + 2 * i;

				this.BeginObject( pageObject );
				this.WriteRaw( "<< /Type /Page /Parent 2 0 R /MediaBox [ 0 0 " + Number( page.Width ) + " " + Number( page.Height )
					+ " ] /Resources " + resources + " /Contents " + ( pageObject + 1 ) + " 0 R >>" );
				this.EndObject();

				byte[] content = page.Graphics.GetContent();
				string filter = string.Empty;
				if( ( _options & DocumentOption.Compress ) != 0 )
				{
					content = Document.Deflate( content );
					filter = " /Filter /FlateDecode";
				}

				this.WriteStream( pageObject + 1, "<<" + filter, content );
			}

			for( int i = 0; i < _fonts.Count; i++ )
			{
				this.BeginObject( firstFont + i );
				this.WriteRaw( ( ( PdfFont )_fonts[ i ] ).GetDictionary() );
				this.EndObject();
			}

			for( int i = 0; i < _images.Count; i++ )
			{
				PdfImage image = ( PdfImage )_images[ i ];
				this.WriteStream( firstImage + i, "<< /Type /XObject /Subtype /Image /Width " + image.Width + " /Height " + image.Height
					+ " /ColorSpace /DeviceRGB /BitsPerComponent 8 /Filter /DCTDecode", image.Data );
			}

			if( encrypt )
			{
				this.BeginObject( encryptObject );
				this.WriteRaw( "<< /Filter /Standard /V 1 /R 2 /O <" + ownerEntry + "> /U <" + userEntry + "> /P " + permissions + " >>" );
				this.EndObject();
			}

			long xref = _output.Position;
			int objectCount = encrypt ? encryptObject + 1 : encryptObject;
			StringBuilder table = new StringBuilder();
			table.Append( "xref\n0 " + objectCount + "\n0000000000 65535 f \n" );
			for( int i = 1; i < objectCount; i++ )
				table.Append( ( ( long )_offsets[ i - 1 ] ).ToString( "0000000000", CultureInfo.InvariantCulture ) + " 00000 n \n" );

			string id = Document.Hex( fileId );
			table.Append( "trailer\n<< /Size " + objectCount + " /Root 1 0 R /Info 3 0 R /ID [ <" + id + "> <" + id + "> ]" );
			if( encrypt )
				table.Append( " /Encrypt " + encryptObject + " 0 R" );
			table.Append( " >>\nstartxref\n" + xref + "\n%%EOF\n" );
			this.WriteRaw( table.ToString() );

			_output = null;
		}

		private string InfoEntry( string name, string value, int objectNumber )
		{
			if( value == null )
				return string.Empty;

			byte[] bytes = PdfFont.Encode( value );
			return "/" + name + " <" + Document.Hex( this.EncryptData( objectNumber, bytes ) ) + "> ";
		}

		private void BeginObject( int number )
		{
			// Objects are written in number order, so the offset list is indexed by number - 1.
			_offsets.Add( _output.Position );
			this.WriteRaw( number + " 0 obj\n" );
		}

		private void EndObject()
		{
			this.WriteRaw( "\nendobj\n" );
		}

		private void WriteStream( int number, string dictionaryStart, byte[] data )
		{
			data = this.EncryptData( number, data );

			this.BeginObject( number );
			this.WriteRaw( dictionaryStart + " /Length " + data.Length + " >>\nstream\n" );
			_output.Write( data, 0, data.Length );
			this.WriteRaw( "\nendstream" );
			this.EndObject();
		}

		private void WriteRaw( string text )
		{
			byte[] bytes = Encoding.GetEncoding( 28591 ).GetBytes( text );
			_output.Write( bytes, 0, bytes.Length );
		}

		/// <summary>Strings and streams are encrypted with a key made for their object.</summary>
		private byte[] EncryptData( int objectNumber, byte[] data )
		{
			if( _key == null )
				return data;

			byte[] objectKey = new byte[ _key.Length + 5 ];
			Array.Copy( _key, objectKey, _key.Length );
			objectKey[ _key.Length ] = ( byte )objectNumber;
			objectKey[ _key.Length + 1 ] = ( byte )( objectNumber >> 8 );
			objectKey[ _key.Length + 2 ] = ( byte )( objectNumber >> 16 );

			byte[] hash = MD5.Create().ComputeHash( objectKey );
			return Document.Rc4( Document.Truncate( hash, Math.Min( _key.Length + 5, 16 ) ), data );
		}

		private static byte[] Pad( string password )
		{
			byte[] bytes = PdfFont.Encode( password );
			byte[] padded = new byte[ 32 ];
			int count = Math.Min( bytes.Length, 32 );
			Array.Copy( bytes, padded, count );
			Array.Copy( PasswordPadding, 0, padded, count, 32 - count );
			return padded;
		}

		private static byte[] Truncate( byte[] data, int length )
		{
			byte[] result = new byte[ length ];
			Array.Copy( data, result, length );
			return result;
		}

		private static byte[] Rc4( byte[] key, byte[] data )
		{
			byte[] s = new byte[ 256 ];
			for( int i = 0; i < 256; i++ )
				s[ i ] = ( byte )i;

			for( int i = 0, j = 0; i < 256; i++ )
			{
				j = ( j + s[ i ] + key[ i % key.Length ] ) & 0xFF;
				byte swap = s[ i ];
				s[ i ] = s[ j ];
				s[ j ] = swap;
			}

			byte[] result = new byte[ data.Length ];
			for( int n = 0, i = 0, j = 0; n < data.Length; n++ )
			{
				i = ( i + 1 ) & 0xFF;
				j = ( j + s[ i ] ) & 0xFF;
				byte swap = s[ i ];
				s[ i ] = s[ j ];
				s[ j ] = swap;
				result[ n ] = ( byte )( data[ n ] ^ s[ ( s[ i ] + s[ j ] ) & 0xFF ] );
			}

			return result;
		}

		/// <summary>FlateDecode wants the zlib format: a header, the deflate data and an Adler-32 sum.</summary>
		private static byte[] Deflate( byte[] data )
		{
			MemoryStream output = new MemoryStream();
			output.WriteByte( 0x78 );
			output.WriteByte( 0x9C );

			using( DeflateStream deflate = new DeflateStream( output, CompressionMode.Compress, true ) )
			{
				deflate.Write( data, 0, data.Length );
			}

			uint a = 1, b = 0;
			foreach( byte value in data )
			{
				a = ( a + value ) % 65521;
				b = ( b + a ) % 65521;
			}

			uint sum = ( b << 16 ) | a;
			output.WriteByte( ( byte )( sum >> 24 ) );
			output.WriteByte( ( byte )( sum >> 16 ) );
			output.WriteByte( ( byte )( sum >> 8 ) );
			output.WriteByte( ( byte )sum );
			return output.ToArray();
		}

		internal static string Hex( byte[] data )
		{
			StringBuilder text = new StringBuilder( data.Length * 2 );
			foreach( byte value in data )
				text.Append( value.ToString( "X2", CultureInfo.InvariantCulture ) );
			return text.ToString();
		}

		internal static string Number( double value )
		{
			return value.ToString( "0.###", CultureInfo.InvariantCulture );
		}
	}
}
