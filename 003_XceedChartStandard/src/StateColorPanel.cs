/*
 * Color panel whose fill switches between a checked and an unchecked color according to its
 * selection state.
 */
#define LIBPROJECT

using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Xceed.Chart.Standard
{
	internal class StateColorPanel : ColorPanel
	{
        private Color m_ColorChecked;
        private Color m_ColorUnchecked;

		public StateColorPanel(ImageSelector imageSelector, Color colorChecked, Color colorUnchecked, int nDistanceFromBorder)
			: base(imageSelector, colorChecked, nDistanceFromBorder)
		{
			m_ColorChecked = colorChecked;
			m_ColorUnchecked = colorUnchecked;
		}

		public override void OnPanelPaintContents(Graphics graphics)
		{
			// Selected and track-selected panels paint with the checked color, every other state
			// with the unchecked one. m_Color is set just before the base painting reads it.
			if(PanelState == PanelState.psTrackSelected || PanelState == PanelState.psSelected)
				m_Color = m_ColorChecked;
			else
				m_Color = m_ColorUnchecked;

			base.OnPanelPaintContents(graphics);
		}
	}
}
