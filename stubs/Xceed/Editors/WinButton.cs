// Stand-in for Xceed.Editors (component library), written from its callers in 005: WinButton is a
// Windows Forms Button that draws the glyph its ButtonType names (arrows, plus/minus, copy, help...).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Xceed.Editors
{
	public class Licenser
	{
		private static string _licenseKey;

		public static string LicenseKey
		{
			get { return _licenseKey; }
			set { _licenseKey = value; }
		}
	}

	/// <summary>Spacing around a part of an editor; the same value as Xceed.UI.Margins.</summary>
	public struct Margins
	{
		internal Xceed.UI.Margins Value;

		public Margins(int left, int right, int top, int bottom)
		{
			Value = new Xceed.UI.Margins(left, right, top, bottom);
		}
	}

	public enum ButtonBackgroundImageType
	{
		Normal,
		NormalImageCentered,
		PressedImageCentered,
		Flat,
		Sunken,
		Rectangle,
		Windows,
		WindowsStyle,
		LooksLikeButtonUp,
		LBStandard,
		RButton,
		Hand,
		SplitterVertical
	}

	public enum ButtonImageType
	{
		None,
		ComboDropDown,
		UpArrow,
		DownArrow,
		MoveLeft,
		MoveRight,
		MoveFields,
		ExpandAll,
		CollapseAll,
		Clear,
		Copy,
		Help
	}

	public class ButtonType
	{
		private ButtonBackgroundImageType _backgroundImageType;
		private ButtonImageType _imageType;

		public ButtonType(ButtonBackgroundImageType backgroundImageType, ButtonImageType imageType)
		{
			_backgroundImageType = backgroundImageType;
			_imageType = imageType;
		}

		internal ButtonImageType ImageType { get { return _imageType; } }

		/// <summary>Draws the glyph of ImageType centred in the square r.</summary>
		internal void DrawGlyph(Graphics g, Rectangle r, Color color)
		{
			int x = r.X, y = r.Y, s = r.Width, h = s / 2;
			using (SolidBrush brush = new SolidBrush(color))
			using (Pen pen = new Pen(color, s >= 10 ? 2 : 1))
			{
				switch (_imageType)
				{
					case ButtonImageType.ComboDropDown:
					case ButtonImageType.DownArrow:
						g.FillPolygon(brush, new Point[] { new Point(x, y + h / 2), new Point(x + s, y + h / 2), new Point(x + h, y + h / 2 + h) });
						break;
					case ButtonImageType.UpArrow:
						g.FillPolygon(brush, new Point[] { new Point(x, y + h / 2 + h), new Point(x + s, y + h / 2 + h), new Point(x + h, y + h / 2) });
						break;
					case ButtonImageType.MoveLeft:
						g.FillPolygon(brush, new Point[] { new Point(x + h / 2 + h, y), new Point(x + h / 2 + h, y + s), new Point(x + h / 2, y + h) });
						break;
					case ButtonImageType.MoveRight:
						g.FillPolygon(brush, new Point[] { new Point(x + h / 2, y), new Point(x + h / 2, y + s), new Point(x + h / 2 + h, y + h) });
						break;
					case ButtonImageType.MoveFields:
						g.FillPolygon(brush, new Point[] { new Point(x, y), new Point(x, y + s), new Point(x + h, y + h) });
						g.FillPolygon(brush, new Point[] { new Point(x + h, y), new Point(x + h, y + s), new Point(x + s, y + h) });
						break;
					case ButtonImageType.ExpandAll:
						g.DrawLine(pen, x + h, y, x + h, y + s);
						g.DrawLine(pen, x, y + h, x + s, y + h);
						break;
					case ButtonImageType.CollapseAll:
						g.DrawLine(pen, x, y + h, x + s, y + h);
						break;
					case ButtonImageType.Clear:
						g.DrawLine(pen, x, y, x + s, y + s);
						g.DrawLine(pen, x, y + s, x + s, y);
						break;
					case ButtonImageType.Copy:
						g.DrawRectangle(Pens.Black, x, y, h + 1, h + 1);
						g.FillRectangle(SystemBrushes.Window, x + h / 2, y + h / 2, h + 1, h + 1);
						g.DrawRectangle(Pens.Black, x + h / 2, y + h / 2, h + 1, h + 1);
						break;
					case ButtonImageType.Help:
						using (Font font = new Font(FontFamily.GenericSansSerif, Math.Max(s, 6), FontStyle.Bold, GraphicsUnit.Pixel))
						{
							StringFormat format = new StringFormat();
							format.Alignment = StringAlignment.Center;
							format.LineAlignment = StringAlignment.Center;
							g.DrawString("?", font, brush, new RectangleF(x - 2, y - 2, s + 4, s + 4), format);
						}
						break;
				}
			}
		}
	}

	public class WinButton : Button
	{
		private ButtonType _buttonType;
		private Margins _margins;
		private ContentAlignment _backgroundImageAlignment = ContentAlignment.MiddleCenter;
		private Xceed.UI.UIStyle _uiStyle = Xceed.UI.UIStyle.WindowsXP;

		public ButtonType ButtonType
		{
			get { return _buttonType; }
			set { _buttonType = value; Invalidate(); }
		}

		public Margins Margins
		{
			get { return _margins; }
			set { _margins = value; Invalidate(); }
		}

		public ContentAlignment BackgroundImageAlignment
		{
			get { return _backgroundImageAlignment; }
			set { _backgroundImageAlignment = value; }
		}

		public Xceed.UI.UIStyle UIStyle
		{
			get { return _uiStyle; }
			set { _uiStyle = value; }
		}

		public new bool CanSelect
		{
			get { return base.CanSelect; }
			set { SetStyle(ControlStyles.Selectable, value); }
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (_buttonType == null || _buttonType.ImageType == ButtonImageType.None)
				return;
			Xceed.UI.Margins m = _margins.Value;
			Rectangle area = new Rectangle(m.Left + 2, m.Top + 2, ClientSize.Width - m.Left - m.Right - 4, ClientSize.Height - m.Top - m.Bottom - 4);
			int size = Math.Min(10, Math.Min(area.Width, area.Height));
			if (size < 3)
				return;
			int x = area.X + (area.Width - size) / 2, y = area.Y + (area.Height - size) / 2;
			if (ImageAlign == ContentAlignment.TopLeft || ImageAlign == ContentAlignment.MiddleLeft || ImageAlign == ContentAlignment.BottomLeft)
				x = area.X;
			else if (ImageAlign == ContentAlignment.TopRight || ImageAlign == ContentAlignment.MiddleRight || ImageAlign == ContentAlignment.BottomRight)
				x = area.Right - size;
			if (ImageAlign == ContentAlignment.TopLeft || ImageAlign == ContentAlignment.TopCenter || ImageAlign == ContentAlignment.TopRight)
				y = area.Y;
			else if (ImageAlign == ContentAlignment.BottomLeft || ImageAlign == ContentAlignment.BottomCenter || ImageAlign == ContentAlignment.BottomRight)
				y = area.Bottom - size;
			e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
			_buttonType.DrawGlyph(e.Graphics, new Rectangle(x, y, size, size), Enabled ? ForeColor : SystemColors.GrayText);
		}
	}
}
