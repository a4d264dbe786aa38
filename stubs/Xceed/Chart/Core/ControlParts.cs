// Stand-in for the Xceed.Chart.Core parts of a ChartControl that the designer assigns (component
// library not served by any registry) and for its image export.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Xceed.Chart.Core
{
	/// <summary>A legend lists the series (or labelled points) of the control's charts.</summary>
	[Serializable]
	public class Legend
	{
	}

	[Serializable]
	public class LegendCollection : CollectionBase
	{
		internal LegendCollection()
		{
			InnerList.Add(new Legend());
		}
	}

	/// <summary>No mouse operations (zoom, drag) are offered by default.</summary>
	[Serializable]
	public class InteractivityOperationsCollection : CollectionBase
	{
	}

	/// <summary>Rendering settings; the stand-in draws with GDI+ anti-aliasing.</summary>
	[Serializable]
	public class Settings
	{
	}

	public class ImageExport
	{
		private ChartControl m_Control;

		internal ImageExport(ChartControl control)
		{
			m_Control = control;
		}

		/// <summary>Draws the charts at the given size into a bitmap and puts it on the clipboard.</summary>
		public void CopyToClipboard(Size size, PixelFormat pixelFormat, bool keepAfterExit)
		{
			Bitmap bitmap = new Bitmap(size.Width, size.Height, pixelFormat);
			using(Graphics g = Graphics.FromImage(bitmap))
				m_Control.Draw(g, new Rectangle(Point.Empty, size));
			Clipboard.SetDataObject(bitmap, keepAfterExit);
		}
	}
}
