// Stand-in for Xceed.SmartUI status bar (component library), written from its callers in 005: the bar
// is a Windows Forms StatusStrip and each panel a ToolStripStatusLabel (a spring label for SpringPanel;
// ProgressPanel draws its bar over the label).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.StatusBar
{
	public class SmartStatusBar : SmartControl
	{
		public SmartStatusBar()
		{
			Dock = DockStyle.Bottom;
			SetView(new StatusStrip(), true);
		}

		public SmartStatusBar(IContainer container) : this()
		{
			container.Add(this);
		}

		internal override SmartItem CreateItem(string text)
		{
			return new Panel(text);
		}
	}

	public class Panel : SmartItem
	{
		private Color _borderColor = Color.Empty;
		private bool _fitHeightToLayout = true;
		private bool _fitWidthToLayout;

		public Panel()
		{
		}

		public Panel(string text) : base(text)
		{
		}

		/// <summary>The border's colour; empty draws the standard sunken border.</summary>
		public Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; Changed(); }
		}

		/// <summary>When false, the image keeps its own size instead of being scaled to the bar.</summary>
		public bool FitHeightToLayout
		{
			get { return _fitHeightToLayout; }
			set { _fitHeightToLayout = value; Changed(); }
		}

		/// <summary>When true, the panel is as wide as its content whatever its Width.</summary>
		public bool FitWidthToLayout
		{
			get { return _fitWidthToLayout; }
			set { _fitWidthToLayout = value; Changed(); }
		}

		internal override ToolStripItem CreateStripItem()
		{
			ToolStripStatusLabel label = new ToolStripStatusLabel();
			label.BorderStyle = Border3DStyle.SunkenOuter;
			label.Paint += new PaintEventHandler(label_Paint);
			return label;
		}

		internal override void Changed()
		{
			base.Changed();
			ToolStripStatusLabel label = _stripItem as ToolStripStatusLabel;
			if (label == null)
				return;
			label.BorderSides = _borderColor.IsEmpty ? ToolStripStatusLabelBorderSides.All : ToolStripStatusLabelBorderSides.None;
			label.ImageScaling = _fitHeightToLayout ? ToolStripItemImageScaling.SizeToFit : ToolStripItemImageScaling.None;
			if (_fitWidthToLayout)
				label.AutoSize = true;
			label.Invalidate();
		}

		internal virtual void label_Paint(object sender, PaintEventArgs e)
		{
			if (_borderColor.IsEmpty)
				return;
			ToolStripItem label = (ToolStripItem)sender;
			using (Pen pen = new Pen(_borderColor))
				e.Graphics.DrawRectangle(pen, 0, 0, label.Width - 1, label.Height - 1);
		}
	}

	/// <summary>A panel filling the width the other panels leave.</summary>
	public class SpringPanel : Panel
	{
		internal override void Changed()
		{
			base.Changed();
			ToolStripStatusLabel label = _stripItem as ToolStripStatusLabel;
			if (label != null)
			{
				label.Spring = true;
				label.TextAlign = ContentAlignment.MiddleLeft;
			}
		}
	}

	/// <summary>A panel showing Value between Minimum and Maximum as a bar behind its text.</summary>
	public class ProgressPanel : Panel
	{
		private int _minimum;
		private int _maximum = 100;
		private int _value;

		public ProgressPanel(string text) : base(text)
		{
			Width = 120;
		}

		public int Minimum
		{
			get { return _minimum; }
			set { _minimum = value; Changed(); }
		}

		public int Maximum
		{
			get { return _maximum; }
			set { _maximum = value; Changed(); }
		}

		public int Value
		{
			get { return _value; }
			set { _value = value; Changed(); }
		}

		internal override void label_Paint(object sender, PaintEventArgs e)
		{
			base.label_Paint(sender, e);
			ToolStripItem label = (ToolStripItem)sender;
			Rectangle bar = new Rectangle(3, 4, label.Width - 7, label.Height - 9);
			if (_maximum > _minimum && bar.Width > 0)
			{
				using (SolidBrush brush = new SolidBrush(Color.FromArgb(110, SystemColors.Highlight)))
					e.Graphics.FillRectangle(brush, bar.X, bar.Y, (int)((long)bar.Width * Math.Max(0, Math.Min(_value, _maximum) - _minimum) / (_maximum - _minimum)), bar.Height);
			}
			e.Graphics.DrawRectangle(SystemPens.ControlDark, bar);
		}
	}
}
