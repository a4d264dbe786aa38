// Stand-in for Xceed.Chart.Standard.FillEffect (component library not served by any registry):
// a solid colour with a transparency, painted flat or as a light-to-full gradient.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Xceed.Chart.Standard
{
	[Serializable]
	public class FillEffect
	{
		private Color m_Color;
		private float m_fTransparency;

		public FillEffect() : this(Color.White)
		{
		}

		public FillEffect(Color color)
		{
			m_Color = color;
		}

		public void SetSolidColor(Color color)
		{
			m_Color = color;
		}

		/// <summary>0 is opaque, 100 invisible.</summary>
		public void SetTransparencyPercent(float percent)
		{
			m_fTransparency = Math.Max(0f, Math.Min(100f, percent));
		}

		internal Color Color
		{
			get { return Color.FromArgb((int)(m_Color.A * (100f - m_fTransparency) / 100f), m_Color); }
		}

		internal Brush CreateBrush(RectangleF bounds, bool gradient)
		{
			if(!gradient || bounds.Width < 1 || bounds.Height < 1)
				return new SolidBrush(Color);
			Color color = Color;
			return new LinearGradientBrush(bounds, Color.FromArgb(color.A, System.Windows.Forms.ControlPaint.Light(color)), color, LinearGradientMode.Vertical);
		}
	}
}
