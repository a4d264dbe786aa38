/*
 * Keeps a picture as PNG bytes, encoded once when built from an Image, and exposes them to XML
 * serialization as base 64 text; ToImage decodes the bytes back into an Image.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Xml.Serialization;

namespace Xceed.Utils.XmlSerialization
{
	/// <summary>
	/// A picture as XML writes it: its PNG data in base 64.
	/// </summary>
	public class XmlImage
	{
		private byte[] m_data;

		public XmlImage()
		{
		}

		public XmlImage( Image image )
		{
			MemoryStream stream = new MemoryStream();
			image.Save( stream, ImageFormat.Png );
			m_data = stream.ToArray();
		}

		public Image ToImage()
		{
			// An instance built with no data, or set from empty text (which decodes to zero
			// bytes), gives null instead of an image.
			if( m_data == null || m_data.Length == 0 )
				return null;

			return Image.FromStream( new MemoryStream( m_data ) );
		}

		[XmlText]
		public string Data
		{
			get
			{
				return ( m_data != null ) ? Convert.ToBase64String( m_data ) : string.Empty;
			}
			set
			{
				m_data = ( value != null ) ? Convert.FromBase64String( value ) : null;
			}
		}
	}
}
