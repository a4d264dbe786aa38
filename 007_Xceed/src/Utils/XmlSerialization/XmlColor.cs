using System;
using System.Drawing;
using System.Globalization;
using System.Xml.Serialization;

namespace Xceed.Utils.XmlSerialization
{
	/// <summary>
	/// A colour as XML writes it: the name of a known colour, else #AARRGGBB; empty for no colour.
	/// </summary>
	public class XmlColor
	{
		private Color m_color;

		public XmlColor()
		{
			m_color = Color.Empty;
		}

		public XmlColor( Color color )
		{
			m_color = color;
		}

		public Color ToColor()
		{
			return m_color;
		}

		[XmlText]
		public string Value
		{
			get
			{
				if( m_color.IsEmpty )
					return string.Empty;

				if( m_color.IsNamedColor )
					return m_color.Name;

				return "#" + m_color.ToArgb().ToString( "X8", CultureInfo.InvariantCulture );
			}
			set
			{
				if( value == null || value.Length == 0 )
					m_color = Color.Empty;
				else if( value[ 0 ] == '#' )
					m_color = Color.FromArgb( int.Parse( value.Substring( 1 ), NumberStyles.HexNumber, CultureInfo.InvariantCulture ) );
				else
					m_color = Color.FromName( value );
			}
		}
	}
}
