/*
 * Hosts an ImageSelector inside a panel and zooms it by resizing its cells in 20-pixel steps.
 * Assigning ImageSelector moves the LayoutChanged subscription to the new child. It also places
 * the child at the origin, 20 pixels narrower than the panel. Each layout change then sets the
 * child's height to the size it reports.
 */
#define LIBPROJECT
using System;

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Xceed.Chart.Standard
{
	internal class ScollableImageSelector : Panel
	{
		public ScollableImageSelector()
		{
			
		}

		#region Public Members

		public ImageSelector ImageSelector
		{
			set
			{
				if(m_ImageSelector != null)
					m_ImageSelector.LayoutChanged -= new EventHandler(OnLaoyoutChanged);

				m_ImageSelector = value;

				if(m_ImageSelector != null)
				{
					m_ImageSelector.LayoutChanged += new EventHandler(OnLaoyoutChanged);

					m_ImageSelector.Parent = this;
					m_ImageSelector.Location = new Point(0,0);
					m_ImageSelector.Width = Width - 20;
					m_ImageSelector.Height = Height ;
					m_ImageSelector.Invalidate();
				}
			}
			get
			{
				return m_ImageSelector;
			}
		}

		public bool CanZoomIn()
		{

			// The zoom methods require ImageSelector to be set. Growth stops once a cell is no
			// narrower than the client width less 20. Shrinking stops at 40, so a 45-wide cell
			// ends at 25.
			return (m_ImageSelector.PanelSize.Width < ClientRectangle.Width - 20);
		}

		public bool CanZoomOut()
		{

			return (m_ImageSelector.PanelSize.Width > 40);
		}

		public void ZoomOut()
		{
			Size sz = m_ImageSelector.PanelSize;
			if(CanZoomOut())
			{
				m_ImageSelector.PanelSize = new Size(sz.Width - 20,sz.Height - 20);
				m_ImageSelector.RearrangePanels();
				m_ImageSelector.Invalidate();
			}
		}

		public void ZoomIn()
		{
			Size sz = m_ImageSelector.PanelSize;
			if(CanZoomIn())
			{
				m_ImageSelector.PanelSize = new Size(sz.Width + 20,sz.Height + 20);
				m_ImageSelector.RearrangePanels();
				m_ImageSelector.Invalidate();
			}
		}
		#endregion

		#region private members

		private void OnLaoyoutChanged(object sender, EventArgs e)
		{
			m_ImageSelector.Height = m_ImageSelector.GetSize().Height;
		}

		#endregion

		#region Protected Members Variables

		protected ImageSelector m_ImageSelector;

		#endregion
	}
}
