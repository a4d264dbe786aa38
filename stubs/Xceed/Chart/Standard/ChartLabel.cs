// Stand-in for the Xceed.Chart.Standard label, background and watermark types (component library
// not served by any registry). A ChartControl starts with one label (its title); the designer may
// assign these from resources, a null keeps the control's default.
using System;
using System.Collections;

namespace Xceed.Chart.Standard
{
	[Serializable]
	public class ChartLabel
	{
		private string m_Text = "";

		public string Text
		{
			get { return m_Text; }
			set { m_Text = value == null ? "" : value; }
		}
	}

	[Serializable]
	public class ChartLabelCollection : CollectionBase
	{
		internal ChartLabelCollection()
		{
			InnerList.Add(new ChartLabel());
		}

		public ChartLabel this[int index]
		{
			get { return (ChartLabel)InnerList[index]; }
		}
	}

	/// <summary>The control paints its background with its BackColor.</summary>
	[Serializable]
	public class Background
	{
	}

	/// <summary>No watermarks are drawn by default.</summary>
	[Serializable]
	public class WatermarkCollection : CollectionBase
	{
	}
}
