/*
 * Holds a font's family name, size, style and unit as plain properties that XML serialization
 * writes as attributes, and rebuilds a Font from those four values with ToFont.
 */
using System.Drawing;
using System.Xml.Serialization;

namespace Xceed.Utils.XmlSerialization
{
	/// <summary>
	/// A font as XML writes it: family, size, style and unit.
	/// </summary>
	public class XmlFont
	{
		private string m_fontFamily;
		private float m_size;
		private FontStyle m_style;
		private GraphicsUnit m_unit;

		public XmlFont()
		{
			// Deserialization starts from this constructor, so an element that omits Unit still
			// yields a point-sized font.
			m_unit = GraphicsUnit.Point;
		}

		public XmlFont( Font font )
		{
			m_fontFamily = font.FontFamily.Name;
			m_size = font.Size;
			m_style = font.Style;
			m_unit = font.Unit;
		}

		public Font ToFont()
		{
			// The stored values are passed on as they are, with no checking here.
			return new Font( m_fontFamily, m_size, m_style, m_unit );
		}

		[XmlAttribute]
		public string FontFamily
		{
			get
			{
				return m_fontFamily;
			}
			set
			{
				m_fontFamily = value;
			}
		}

		[XmlAttribute]
		public float Size
		{
			get
			{
				return m_size;
			}
			set
			{
				m_size = value;
			}
		}

		[XmlAttribute]
		public FontStyle Style
		{
			get
			{
				return m_style;
			}
			set
			{
				m_style = value;
			}
		}

		[XmlAttribute]
		public GraphicsUnit Unit
		{
			get
			{
				return m_unit;
			}
			set
			{
				m_unit = value;
			}
		}
	}
}
