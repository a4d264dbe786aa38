/*
 * Holds camera settings for a chart view: elevation, rotation, zoom, projection, perspective
 * angle, viewer tilt and orthogonal X/Y depth offsets. Zoom and PerspectiveAngle clamp their
 * input, while the other setters store values as given. ShowEditor hands this view to a modal form
 * and copies the result back with InitFromView. GetUserControl builds the editor control, with a
 * preview device obtained through the parent when the parent converts to IBaseControl.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Xceed.Chart.Utilities;
using Xceed.Chart.GraphicsCore;

namespace Xceed.Chart.Standard
{
	[ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	[Serializable]
	[Editor(typeof(Xceed.Chart.Utilities.ObjectEditor),typeof(UITypeEditor))]
	public class View : ViewBase, IUserControlSupport
	{
		#region Public Methods and Properties

		#region Constructor(s)
		public View()
		{
            // These match the DefaultValue attributes of PerspectiveAngle, XDepth and YDepth. They
            // are written to the fields directly, skipping the setter clamps.
            m_fPerspectiveAngle = 60;
            m_fXDepth = 0.25f;
            m_fYDepth = 0.25f;
        }

        #endregion

		[EditorBrowsable(EditorBrowsableState.Never)] 
		public UserControlBase GetUserControl()
		{
            IBaseControl baseControl = null;
            GraphicsDeviceBase previewDevice = null;

            // With no parent, or a parent that does not convert to IBaseControl, the editor
            // control receives a null preview device.
            if(m_Parent != null)
            {
                baseControl = m_Parent.ConvertTo(typeof(IBaseControl)) as IBaseControl;

                if(baseControl != null)
                {
                    previewDevice = baseControl.CreatePreviewDevice();
                }
            }
			return new ViewEditorUC(previewDevice);
		}
		[EditorBrowsable(EditorBrowsableState.Never)] 
		override public void UpdateBackpointers(IRebindableParent parent)
		{
			// These overrides keep the parent in this class's own field, which is not serialized.
			// A deserialized view therefore has no parent until UpdateBackpointers or SetParent
			// runs.
			m_Parent = parent;
		}
		[EditorBrowsable(EditorBrowsableState.Never)] 
		override public void ClearBackpointers()
		{
			m_Parent = null;
		}
		[EditorBrowsable(EditorBrowsableState.Never)] 
		override public IRebindableParent GetParent()
		{
			return m_Parent;
		}
		[EditorBrowsable(EditorBrowsableState.Never)] 
		override public void SetParent(IRebindableParent parent)
		{
			m_Parent = parent;
		}

		#region General Category

		[Category("General")]
		[Description("The elevation of the viewpoint in degrees. ")]
		[DefaultValue(0f)]
		public float Elevation
		{
			set
			{
				m_fElevation = value;
			}
			get
			{
				return m_fElevation;
			}
		}

		[Category("General")]
		[Description("The rotation of the viewpoint in degrees.")]
		[DefaultValue(0f)]
		public float Rotation
		{
			set
			{
				m_fRotation = value;
			}
			get
			{
				return m_fRotation;
			}
		}

		[Category("General")]
		[Description("The zooming factor applied to the chart camera in percents.")]
		[DefaultValue(100f)]
		public float Zoom
		{
			set
			{
				// A negative zoom is stored as 0, so -5 becomes 0; there is no upper bound.
				if(value < 0 )
					m_fZoom = 0;
				else
					m_fZoom = value;
			}
			get
			{
				return m_fZoom;
			}
		}

		[Category("General")]
		[Description("Controls the projection type of the camera. Can be ProjectionType.Orthogonal or ProjectionType.Perspective.")]
		[DefaultValue(ProjectionType.Orthogonal)]
		public ProjectionType Projection
		{
			get{ return m_nProjection; }
			set
			{ 
				m_nProjection = value;
			}
		}

		
		[Category("General")]
		[Description("The field of view angle, in degrees when the Projection property is set to ProjectionType.Perspective")]
		[DefaultValue(60f)]
		public float PerspectiveAngle
		{
			set
			{
				// The angle is kept within 0.01..179.99 degrees: 0 becomes 0.01 and 200 becomes
				// 179.99.
				if(value < 0.01)
					m_fPerspectiveAngle = 0.01f;
				else if(value > 179.99)
					m_fPerspectiveAngle = 179.99f;
				else
					m_fPerspectiveAngle = value;
			}
			get
			{
				return m_fPerspectiveAngle;
			}
		}

		[Category("General")]
		[Description("The rotation (or tilting) of the camera.")]
		[DefaultValue(0f)]
		public  float ViewerRotation
		{
			set{ m_fViewerRotation = value; }
			get{ return m_fViewerRotation;}
		}

		[Category("General")]
		[Description("The offset of the 3D objects along the X axis depending on their Z depth when the projection is ProjectionType.Orthogonal")]
		[DefaultValue(0.25f)]
		public float XDepth
		{
			set{ m_fXDepth = value; }
			get{	return m_fXDepth; }
		}

		[Category("General")]
		[Description("The offset of the 3D objects along the Y axis depending on their Z depth when the projection is ProjectionType.Orthogonal.")]
		[DefaultValue(0.25f)]
		public float YDepth
		{
			set{ m_fYDepth = value; }
			get{	return m_fYDepth; }
		}

		#endregion
		#endregion

		public bool ShowEditor()
		{
			return ShowEditor(FormStartPosition.WindowsDefaultLocation,new Point(0, 0));
		}


		/// <summary>
		/// Shows the Editor.
		/// </summary>
		/// <param name="startPosition">The position where the editor form is shown.</param>
		/// <returns>True if the changes made in the editor are accepted (i.e. the OK button was hit)</returns>
		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			ObjectForm objectForm = new ObjectForm(true);

			// The form receives this view itself, not a copy. Only Cancel returns false. Any other
			// result copies the form's output back, and that output must be a View.
			objectForm.m_ObjectIn = this;
			objectForm.StartPosition = startPosition;
			objectForm.Location = location;

			if(objectForm.ShowDialog() == DialogResult.Cancel)
				return false;

			InitFromView((View)objectForm.m_ObjectOut);

			return true;
		}

		public void InitFromView(View view)
		{
			// Copies all eight camera fields directly, bypassing the setter clamps; a null view
			// throws.
			m_fElevation = view.m_fElevation;
			m_fRotation = view.m_fRotation;
			m_fZoom = view.m_fZoom;
            m_fViewerRotation = view.m_fViewerRotation;
            m_fPerspectiveAngle = view.m_fPerspectiveAngle;
            m_fXDepth = view.m_fXDepth;
            m_fYDepth = view.m_fYDepth;
            m_nProjection = view.m_nProjection;
        }

        #region Private Members variables
        [NonSerialized]
        internal IRebindableParent m_Parent = null;
        #endregion
    }
}
