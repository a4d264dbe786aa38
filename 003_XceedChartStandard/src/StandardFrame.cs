/*
 * Describes a bevelled frame: outer and inner bevel styles and colors, bevel width and spacing,
 * the gap color, and a border line. Properties store values as given. SetPredefinedFrameStyle
 * overwrites a group of them at once for named looks. Clone and ShowEditor both copy values
 * through InitFromFrameProperties. GetUserControl supplies the control used to edit the frame.
 */
using System;

using System.Drawing;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Standard
{
	[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[Serializable]
	[Editor(typeof(Xceed.Chart.Utilities.ObjectEditor),typeof(UITypeEditor))]
	public class StandardFrame : StandardFrameBase , IUserControlSupport
	{
		#region Public Members

		#region Constructor(s)
		public StandardFrame()
		{
			// The border must exist before SetPredefinedFrameStyle runs, since that method writes
			// its width and color directly.
			m_Border = new LineProperties();
        }
		#endregion

		[EditorBrowsable(EditorBrowsableState.Never)] 
		public UserControlBase GetUserControl()
		{
			// Each call builds a new control instance; the frame keeps no reference to it.
			return new ImageAndStandardFramePropertiesUC();
		}

		#region General Category
		[Category("Appearance")]
		[Description("Controls the outer style of the frame.")]
		[DefaultValue(FrameBevelStyle.None)]
		public FrameBevelStyle OuterStyle
		{
			get{ return m_nOuterStyle; }
			set{
				m_nOuterStyle = value;
			}
		}
		
		[Category("Appearance")]
		[Description("Controls the inner style of the frame.")]
		[DefaultValue(FrameBevelStyle.None)]
		public FrameBevelStyle InnerStyle
		{
			get{ return m_nInnerStyle; }
			set{
				m_nInnerStyle = value;
			}
		}

		[Category("Size")]
		[Description("Controls the width of the inner and the outer bevels.")]
		[DefaultValue(1)]
		public int BevelWidth
		{
			get{ return m_nBevelWidth; }
			set{
				m_nBevelWidth = value;
			}
		}

		[Category("Size")]
		[Description("Controls the distance between the inner and the outer bevel.")]
		[DefaultValue(0)]
		public int BevelDistance
		{
			get{ return m_nBevelDistance ; }
			set{
				m_nBevelDistance = value;
			}
		}

		[Category("Appearance")]
		[Description("The color of the light inner bevel side.")]
		[DefaultValue(typeof(Color), "Control")]
		public Color InnerLight
		{
			get{ return m_InnerLight; }
			set{
				m_InnerLight = value;
			}
		}
		
		[Category("Appearance")]
		[Description("The color of the dark inner bevel side.")]
		[DefaultValue(typeof(Color), "ControlDarkDark")]
		public Color InnerDark
		{
			get{ return m_InnerDark; }
			set{
				m_InnerDark = value;
			}
		}

		[Category("Appearance")]
		[Description("The color of the light outer bevel side.")]
		[DefaultValue(typeof(Color), "ControlLightLight")]
		public Color OuterLight
		{
			get{ return m_OuterLight; }
			set{
				m_OuterLight = value;
			}
		}

		[Category("Appearance")]
		[Description("The color of the dark outer bevel side.")]
		[DefaultValue(typeof(Color), "ControlDark")]
		public Color OuterDark
		{
			get{ return m_OuterDark; }
			set{
				m_OuterDark = value;
			}
		}

		[Category("Appearance")]
		[Description("The color used to fill the gap between the inner and the outer bevel.")]
		[DefaultValue(typeof(Color), "ControlDark")]
		public Color BevelDistanceColor
		{
			get{ return m_BevelDistanceColor; }
			set{
				m_BevelDistanceColor = value;
			}
		}

		[Category("Appearance")]
		[Description("Controls the line properties applied on the border of the frame.")]
		public LineProperties Border
		{
			get{ return (LineProperties)m_Border; }
			set{
				m_Border = value;
			}
		}

		#endregion
		#endregion

		public override Object Clone()
		{
			// The new frame starts with its own border from the constructor and then takes its
			// values from this one through InitFromFrameProperties.
			StandardFrame frame = new StandardFrame();
			frame.InitFromFrameProperties(this);
			return frame;
		}

		public void SetPredefinedFrameStyle(PredefinedStandardFrame style)
		{
			// None and SingleFixed change only the styles and the border, keeping the current
			// bevel width and distance. Every preset but SingleFixed sets the border width to 0,
			// and SingleFixed uses a 1-pixel black line. The bevel presets use width 1 for
			// matching styles and 2 for mixed Sunken/Raised pairs, always with no gap. A value
			// outside these six cases leaves the frame unchanged.
			switch(style)
			{
				case PredefinedStandardFrame.None:
					m_nOuterStyle = FrameBevelStyle.None;
					m_nInnerStyle = FrameBevelStyle.None;
					m_Border.m_nWidth = 0;
					break;
				case PredefinedStandardFrame.SingleFixed:
					m_nOuterStyle = FrameBevelStyle.None;
					m_nInnerStyle = FrameBevelStyle.None;
					m_Border.m_nWidth = 1;
					m_Border.m_Color = Color.Black;
					break;
				case PredefinedStandardFrame.Sunken:
					m_nOuterStyle = FrameBevelStyle.Sunken;
					m_nInnerStyle = FrameBevelStyle.Sunken;
					m_Border.m_nWidth = 0;
					m_nBevelWidth = 1;
					m_nBevelDistance = 0;
					break;
				case PredefinedStandardFrame.Raised:
					m_nOuterStyle =  FrameBevelStyle.Raised;
					m_nInnerStyle = FrameBevelStyle.Raised;
					m_Border.m_nWidth = 0;
					m_nBevelWidth = 1;
					m_nBevelDistance = 0;
					break;
				case PredefinedStandardFrame.SunkenRaised:
					m_nOuterStyle = FrameBevelStyle.Sunken;
					m_nInnerStyle = FrameBevelStyle.Raised;
					m_Border.m_nWidth = 0;
					m_nBevelWidth = 2;
					m_nBevelDistance = 0;
					break;
				case PredefinedStandardFrame.RaisedSunken:
					m_nOuterStyle = FrameBevelStyle.Raised;
					m_nInnerStyle = FrameBevelStyle.Sunken;
					m_Border.m_nWidth = 0;
					m_nBevelWidth = 2;
					m_nBevelDistance = 0;
					break;
			}
		}

		public bool ShowEditor()
		{
			return ShowEditor(FormStartPosition.WindowsDefaultLocation,new Point(0,0));
		}

		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			ObjectForm objectForm = new ObjectForm(true);

			// The form edits a memberwise copy rather than this frame. The copy is shallow, so it
			// still shares reference-type fields such as the border object with this frame.
			objectForm.m_ObjectIn = MemberwiseClone();
			objectForm.StartPosition = startPosition;
			objectForm.Location = location;

			// Only Cancel rejects the edit. Any other dialog result copies the form's output back,
			// and that output must be a StandardFrame.
			if(objectForm.ShowDialog() == DialogResult.Cancel)
				return false;

			InitFromFrameProperties((StandardFrame)objectForm.m_ObjectOut);
			return true;			
		}
	}
}
