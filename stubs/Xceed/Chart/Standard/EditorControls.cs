// Stand-in for the Xceed.Chart.Standard editor pages (component library not served by any
// registry): the pages a frame and a view return from GetUserControl; editing itself is done by the
// property grid of Xceed.Chart.Utilities.ObjectForm.
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Standard
{
	public class ImageAndStandardFramePropertiesUC : UserControlBase
	{
	}

	/// <summary>Keeps the device that the chart's preview of the edited view is drawn on.</summary>
	public class ViewEditorUC : UserControlBase
	{
		private GraphicsDeviceBase m_PreviewDevice;

		public ViewEditorUC(GraphicsDeviceBase previewDevice)
		{
			m_PreviewDevice = previewDevice;
		}
	}
}
