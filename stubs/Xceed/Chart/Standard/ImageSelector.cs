// Stand-in for Xceed.Chart.Standard.ImageSelector, ColorPanel and PanelState (component library not
// served by any registry): a panel of same-sized selectable tiles laid out in rows.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Xceed.Chart.Standard
{
	public enum PanelState
	{
		psNormal,
		psTrackSelected,
		psSelected
	}

	/// <summary>
	/// Holds its tiles as child controls, lays them out in rows of PanelSize with a 4 pixel gap
	/// and keeps one of them selected.
	/// </summary>
	public class ImageSelector : Panel
	{
		private const int Gap = 4;
		private Size m_PanelSize = new Size(48, 48);

		public event EventHandler LayoutChanged;

		public Size PanelSize
		{
			get { return m_PanelSize; }
			set { m_PanelSize = value; }
		}

		public void RearrangePanels()
		{
			int perRow = PanelsPerRow();
			int i = 0;
			foreach(Control panel in Controls)
			{
				panel.Bounds = new Rectangle(Gap + (i % perRow) * (m_PanelSize.Width + Gap),
					Gap + (i / perRow) * (m_PanelSize.Height + Gap), m_PanelSize.Width, m_PanelSize.Height);
				i++;
			}
			if(LayoutChanged != null)
				LayoutChanged(this, EventArgs.Empty);
		}

		/// <summary>The size that shows every tile at the current width.</summary>
		public Size GetSize()
		{
			int perRow = PanelsPerRow();
			int rows = (Controls.Count + perRow - 1) / perRow;
			return new Size(Width, Gap + rows * (m_PanelSize.Height + Gap));
		}

		internal void SelectPanel(ColorPanel selected)
		{
			foreach(Control control in Controls)
			{
				ColorPanel panel = control as ColorPanel;
				if(panel != null)
					panel.SetState(panel == selected ? PanelState.psSelected : PanelState.psNormal);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			RearrangePanels();
		}

		private int PanelsPerRow()
		{
			return Math.Max(1, (Width - Gap) / (m_PanelSize.Width + Gap));
		}
	}

	/// <summary>
	/// One tile of an ImageSelector, filled with its colour inside a border of the given distance;
	/// hovering tracks it, a click selects it.
	/// </summary>
	public class ColorPanel : Control
	{
		protected Color m_Color;
		private ImageSelector m_ImageSelector;
		private int m_nDistanceFromBorder;
		private PanelState m_nState = PanelState.psNormal;

		public ColorPanel(ImageSelector imageSelector, Color color, int distanceFromBorder)
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
			m_ImageSelector = imageSelector;
			m_Color = color;
			m_nDistanceFromBorder = distanceFromBorder;
			Size = imageSelector.PanelSize;
			imageSelector.Controls.Add(this);
		}

		public PanelState PanelState
		{
			get { return m_nState; }
		}

		internal void SetState(PanelState state)
		{
			m_nState = state;
			Invalidate();
		}

		public virtual void OnPanelPaintContents(Graphics graphics)
		{
			Rectangle rect = Rectangle.Inflate(ClientRectangle, -m_nDistanceFromBorder, -m_nDistanceFromBorder);
			using(SolidBrush brush = new SolidBrush(m_Color))
				graphics.FillRectangle(brush, rect);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			e.Graphics.Clear(BackColor);
			OnPanelPaintContents(e.Graphics);
			Color frame = m_nState == PanelState.psSelected ? SystemColors.Highlight
				: m_nState == PanelState.psTrackSelected ? SystemColors.HotTrack : SystemColors.ControlDark;
			using(Pen pen = new Pen(frame))
				e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			if(m_nState == PanelState.psNormal)
				SetState(PanelState.psTrackSelected);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			if(m_nState == PanelState.psTrackSelected)
				SetState(PanelState.psNormal);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			m_ImageSelector.SelectPanel(this);
		}
	}
}
