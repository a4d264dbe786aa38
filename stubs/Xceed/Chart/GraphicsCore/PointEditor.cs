// Stand-in for Xceed.Chart.GraphicsCore.PointEditor (component library not served by any registry):
// edits a PointF property as X and Y in an ObjectForm.
using System;
using System.ComponentModel;
using System.Drawing;
using Xceed.Chart.Utilities;

namespace Xceed.Chart.GraphicsCore
{
	public class PointEditor : ObjectEditor
	{
		[Serializable]
		private class EditedPoint
		{
			private float m_fX;
			private float m_fY;

			public float X { get { return m_fX; } set { m_fX = value; } }
			public float Y { get { return m_fY; } set { m_fY = value; } }
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			EditedPoint point = new EditedPoint();
			point.X = ((PointF)value).X;
			point.Y = ((PointF)value).Y;
			point = (EditedPoint)base.EditValue(context, provider, point);
			return new PointF(point.X, point.Y);
		}
	}
}
