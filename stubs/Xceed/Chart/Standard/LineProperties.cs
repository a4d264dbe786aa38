// Stand-in for Xceed.Chart.Standard.LineProperties (component library not served by any registry):
// colour, width and dash pattern of a chart line; makes the pen that draws it.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Standard
{
	[Serializable]
	public class LineProperties
	{
		internal Color m_Color;
		internal int m_nWidth;
		internal LinePattern m_nPattern;

		public LineProperties() : this(Color.Black, 1)
		{
		}

		internal LineProperties(Color color, int width)
		{
			m_Color = color;
			m_nWidth = width;
		}

		public Color Color
		{
			get { return m_Color; }
			set { m_Color = value; }
		}

		public int Width
		{
			get { return m_nWidth; }
			set { m_nWidth = value; }
		}

		public LinePattern Pattern
		{
			get { return m_nPattern; }
			set { m_nPattern = value; }
		}

		internal void InitFrom(LineProperties line)
		{
			m_Color = line.m_Color;
			m_nWidth = line.m_nWidth;
			m_nPattern = line.m_nPattern;
		}

		/// <summary>The pen of this line at the given width, or null when it is not drawn.</summary>
		internal Pen CreatePen(int width)
		{
			if(width <= 0)
				return null;
			Pen pen = new Pen(m_Color, width);
			if(m_nPattern == LinePattern.Dot)
				pen.DashStyle = DashStyle.Dot;
			return pen;
		}
	}
}
