/*
 * Holds shadow settings on top of ShadowBase and links them to an owning parent and an optional
 * history stub. The Type, Offset and Color setters record the field name with the stub before
 * assigning. InitFromShadow wraps its bulk copy in the stub's state record and its before/after
 * notifications. InitHistoryStub creates the holder, and until it runs nothing is recorded.
 * UpdateBackpointers sets the parent and recreates any existing stub against it.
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
	[ClassInterface(ClassInterfaceType.AutoDual)]
	[Serializable]
	[Editor(typeof(Xceed.Chart.Utilities.ObjectEditor),typeof(UITypeEditor))]    
	public class Shadow : ShadowBase, IRebindable 
	{
		#region Public Methods and Properties
		public Shadow()
		{
			m_Parent = null;
			m_HistoryStubHolder = null;
		}

		[EditorBrowsable(EditorBrowsableState.Never)] 
		virtual public void UpdateBackpointers(IRebindableParent parent)
		{
			m_Parent = parent;
			// The stub is rebuilt from the new parent whenever a holder exists; with no holder
			// only the parent changes.
			if(m_HistoryStubHolder!=null)
			{
				m_HistoryStubHolder.RecreateStub(m_Parent);
			}
		}
		[EditorBrowsable(EditorBrowsableState.Never)] 
		virtual public void ClearBackpointers()
		{
			m_Parent = null;
		}
		[EditorBrowsable(EditorBrowsableState.Never)] 
		virtual public void CreateNonSerializedObjects()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Never)] 
		virtual public IRebindableParent GetParent()
		{
			return m_Parent; 
		}
		[EditorBrowsable(EditorBrowsableState.Never)] 
		virtual public void SetParent(IRebindableParent parent)
		{
			m_Parent = parent;
		}
		
		/// <summary>
		/// Controls the type of the shadow
		/// </summary>
		/// 
		[Category("General")]
		[Description("Controls the type of the shadow")]
		public ShadowType Type
		{
			get
			{
				return m_nType;
			}
			set
			{
				// Recording happens only while a holder exists and its stub is valid; otherwise
				// the value is assigned with no record.
				if ((this.m_HistoryStubHolder != null) && this.m_HistoryStubHolder.IsStubValid)
				{
					this.m_HistoryStubHolder.m_Stub.RecordField("m_nType" );
				}
				m_nType = value;
			}
		}
		/// <summary>
		/// Controls the shadow offset
		/// </summary>
		/// 
		[Category("General")]
		[Description("Controls the shadow offset")]
		[Editor(typeof(Xceed.Chart.GraphicsCore.PointEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public PointF Offset
		{
			get
			{
				return m_Offset;
			}
			set
			{
				if ((this.m_HistoryStubHolder != null) && this.m_HistoryStubHolder.IsStubValid)
				{
					this.m_HistoryStubHolder.m_Stub.RecordField("m_Offset" );
				}
				m_Offset = value;
			}
		}
		/// <summary>
		/// Specifies the color of the shadow
		/// </summary>
		/// 
		[Category("General")]
		[Description("Specifies the color of the shadow")]
		public Color Color
		{
			get
			{
				return m_Color;
			}
			set
			{
				if ((this.m_HistoryStubHolder != null) && this.m_HistoryStubHolder.IsStubValid)
				{
					this.m_HistoryStubHolder.m_Stub.RecordField("m_Color" );
				}
				m_Color = value;
			}
		}
		/// <summary>
		/// Controls the size of the fading area
		/// </summary>
		/// 
		[Category("General")]
		[Description("Controls the size of the fading area")]
		public float FadeArea
		{
			get
			{
				// Read-only here; the value is the width of the stored shadow area, not a separate
				// field.
				return m_ShadowArea.Width;
			}
		}
		public void InitFromShadow(Shadow shadow)
		{
			// A null source leaves this shadow unchanged. The copy of all five fields is bracketed
			// by RecordState and NotifyTargetBeforeChange before, and NotifyTargetAfterChange
			// after. Each of these is sent only when a valid stub exists.
			if(shadow == null)
				return;
			if ((this.m_HistoryStubHolder != null) && this.m_HistoryStubHolder.IsStubValid)
			{
				this.m_HistoryStubHolder.m_Stub.RecordState();
				this.m_HistoryStubHolder.m_Stub.NotifyTargetBeforeChange();
			}
			m_nType = shadow.m_nType;
			m_Color = shadow.m_Color;
			m_Offset = shadow.m_Offset;
			m_Scale = shadow.m_Scale;
			m_ShadowArea = shadow.m_ShadowArea;
			if ((this.m_HistoryStubHolder != null) && this.m_HistoryStubHolder.IsStubValid)
			{
				this.m_HistoryStubHolder.m_Stub.NotifyTargetAfterChange();
			}
		}

		public bool ShowEditor()
		{
			return ShowEditor(FormStartPosition.WindowsDefaultLocation,new Point(0,0));
		}

		public bool ShowEditor(FormStartPosition startPosition, Point location)
		{
			// The form is given this instance itself. Only an OK result copies the form's output
			// back through InitFromShadow. That output must be a Shadow or the cast throws.
			ObjectForm objectForm = new ObjectForm(true);

			objectForm.m_ObjectIn = this;
			objectForm.StartPosition = startPosition;
			objectForm.Location = location;
			objectForm.Text = "Shadow Editor";

			if(objectForm.ShowDialog() == DialogResult.OK)
			{
				InitFromShadow((Shadow) objectForm.m_ObjectOut);
				return true;
			}
			return false;
		}
		#endregion



        /// <summary>
        /// Initializes the history stub of the nested object holder from the provided path.
        /// </summary>
        /// <param name="pathFromHistoryTarget">The path to the nested object, from the history target</param>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void InitHistoryStub( String[] pathFromHistoryTarget )
        {
            this.m_HistoryStubHolder = new NestedObjectHistoryStubHolder();
            // The path array is cloned, so later changes to the caller's array do not alter the
            // stored path; a null path throws here.
            this.m_HistoryStubHolder.m_NestedObjectPath = (string[])pathFromHistoryTarget.Clone();
        }


		#region Public Members variables
		[EditorBrowsable( EditorBrowsableState.Never )]
		public NestedObjectHistoryStubHolder m_HistoryStubHolder = null;

		#endregion

		#region Private Members variables
		/// <summary>
		/// Excluded from serialization, so a deserialized shadow has no parent until
		/// UpdateBackpointers or SetParent runs.
		/// </summary>
		[NonSerialized]
		protected IRebindableParent m_Parent = null;
	
		#endregion



	}
}
