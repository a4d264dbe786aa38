// Stand-in for the Xceed.Chart.GraphicsCore bases that Xceed.Chart.Standard derives from
// (component library not served by any registry): their fields, defaults and copying.
using System;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Chart.Standard;

namespace Xceed.Chart.GraphicsCore
{
	public enum FrameBevelStyle { None, Sunken, Raised }
	public enum PredefinedStandardFrame { None, SingleFixed, Sunken, Raised, SunkenRaised, RaisedSunken }
	public enum ProjectionType { Orthogonal, Perspective }
	public enum ShadowType { None, Solid, FadingEdge }
	public enum LinePattern { Solid, Dot }

	public interface IRebindableParent
	{
		/// <summary>The parent seen as the given type (a service it offers), or null.</summary>
		object ConvertTo(Type type);
	}

	public interface IRebindable
	{
		void UpdateBackpointers(IRebindableParent parent);
		void ClearBackpointers();
		void CreateNonSerializedObjects();
		IRebindableParent GetParent();
		void SetParent(IRebindableParent parent);
	}

	public interface IUserControlSupport
	{
		UserControlBase GetUserControl();
	}

	public interface IBaseControl
	{
		GraphicsDeviceBase CreatePreviewDevice();
	}

	/// <summary>A surface that an editor previews on.</summary>
	public abstract class GraphicsDeviceBase
	{
	}

	/// <summary>Base of the property pages that chart objects offer through IUserControlSupport.</summary>
	public class UserControlBase : UserControl
	{
	}

	/// <summary>Bevelled frame: two bevels, the gap between them and an outer border line.</summary>
	[Serializable]
	public abstract class StandardFrameBase : ICloneable
	{
		protected FrameBevelStyle m_nOuterStyle = FrameBevelStyle.None;
		protected FrameBevelStyle m_nInnerStyle = FrameBevelStyle.None;
		protected int m_nBevelWidth = 1;
		protected int m_nBevelDistance = 0;
		protected Color m_InnerLight = SystemColors.Control;
		protected Color m_InnerDark = SystemColors.ControlDarkDark;
		protected Color m_OuterLight = SystemColors.ControlLightLight;
		protected Color m_OuterDark = SystemColors.ControlDark;
		protected Color m_BevelDistanceColor = SystemColors.ControlDark;
		protected LineProperties m_Border;

		public abstract object Clone();

		/// <summary>Copies every frame setting; the border is copied by value.</summary>
		public void InitFromFrameProperties(StandardFrameBase frame)
		{
			m_nOuterStyle = frame.m_nOuterStyle;
			m_nInnerStyle = frame.m_nInnerStyle;
			m_nBevelWidth = frame.m_nBevelWidth;
			m_nBevelDistance = frame.m_nBevelDistance;
			m_InnerLight = frame.m_InnerLight;
			m_InnerDark = frame.m_InnerDark;
			m_OuterLight = frame.m_OuterLight;
			m_OuterDark = frame.m_OuterDark;
			m_BevelDistanceColor = frame.m_BevelDistanceColor;
			if(frame.m_Border == null)
				m_Border = null;
			else
			{
				if(m_Border == null)
					m_Border = new LineProperties();
				m_Border.InitFrom(frame.m_Border);
			}
		}
	}

	/// <summary>Camera of a 3D chart.</summary>
	[Serializable]
	public abstract class ViewBase
	{
		protected float m_fElevation;
		protected float m_fRotation;
		protected float m_fZoom = 100;
		protected float m_fViewerRotation;
		protected float m_fPerspectiveAngle;
		protected float m_fXDepth;
		protected float m_fYDepth;
		protected ProjectionType m_nProjection = ProjectionType.Orthogonal;

		public abstract void UpdateBackpointers(IRebindableParent parent);
		public abstract void ClearBackpointers();
		public abstract IRebindableParent GetParent();
		public abstract void SetParent(IRebindableParent parent);
	}

	/// <summary>Shadow cast by a chart element.</summary>
	[Serializable]
	public abstract class ShadowBase
	{
		protected ShadowType m_nType = ShadowType.None;
		protected Color m_Color = Color.FromArgb(128, Color.Black);
		protected PointF m_Offset = new PointF(2, 2);
		protected float m_Scale = 1;
		protected SizeF m_ShadowArea = new SizeF(2, 2);
	}
}
