// Stand-in for Xceed.Chart.Utilities.ObjectForm and ObjectEditor (component library not served by
// any registry): a dialog that edits a chart object in a property grid, and the design-time editor
// that opens it.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Xceed.Chart.Utilities
{
	/// <summary>
	/// Shows m_ObjectIn in a property grid with OK and Cancel; the edited object is m_ObjectOut.
	/// When made to edit a copy, the copy is a serialized clone, so Cancel leaves m_ObjectIn as it was.
	/// </summary>
	public class ObjectForm : Form
	{
		internal object m_ObjectIn;
		internal object m_ObjectOut;
		private bool m_bEditCopy;
		private PropertyGrid propertyGrid;
		private Panel buttonPanel;
		private Button okButton;
		private Button cancelButton;

		public ObjectForm(bool bEditCopy)
		{
			m_bEditCopy = bEditCopy;
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			this.propertyGrid = new PropertyGrid();
			this.buttonPanel = new Panel();
			this.okButton = new Button();
			this.cancelButton = new Button();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			this.propertyGrid.Dock = DockStyle.Fill;
			this.propertyGrid.Name = "propertyGrid";
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Dock = DockStyle.Bottom;
			this.buttonPanel.Height = 36;
			this.buttonPanel.Name = "buttonPanel";
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new Point(128, 6);
			this.okButton.Name = "okButton";
			this.okButton.Text = "OK";
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(208, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Text = "Cancel";
			this.AcceptButton = this.okButton;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new Size(292, 360);
			this.Controls.Add(this.propertyGrid);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
			this.Name = "ObjectForm";
			this.ShowInTaskbar = false;
			this.Text = "Object Editor";
			this.Load += new EventHandler(this.ObjectForm_Load);
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		private void ObjectForm_Load(object sender, EventArgs e)
		{
			m_ObjectOut = m_bEditCopy ? Copy(m_ObjectIn) : m_ObjectIn;
			propertyGrid.SelectedObject = m_ObjectOut;
		}

		private static object Copy(object obj)
		{
			if(obj == null)
				return null;
			BinaryFormatter formatter = new BinaryFormatter();
			using(MemoryStream stream = new MemoryStream())
			{
				formatter.Serialize(stream, obj);
				stream.Position = 0;
				return formatter.Deserialize(stream);
			}
		}
	}

	/// <summary>Edits a property's value in an ObjectForm.</summary>
	public class ObjectEditor : UITypeEditor
	{
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			ObjectForm form = new ObjectForm(true);
			form.m_ObjectIn = value;
			IWindowsFormsEditorService service = provider == null ? null
				: (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
			DialogResult result = service != null ? service.ShowDialog(form) : form.ShowDialog();
			return result == DialogResult.OK ? form.m_ObjectOut : value;
		}
	}

	public enum ValueFormat
	{
		NoFormat,
		Custom
	}

	/// <summary>How values become text: as they are, or through a .NET format string.</summary>
	[Serializable]
	public class ValueFormatting
	{
		private ValueFormat m_nFormat = ValueFormat.NoFormat;
		private string m_CustomFormat = "";

		public ValueFormat Format
		{
			get { return m_nFormat; }
			set { m_nFormat = value; }
		}

		public string CustomFormat
		{
			get { return m_CustomFormat; }
			set { m_CustomFormat = value; }
		}

		/// <summary>Date-time values are OLE Automation dates.</summary>
		internal string FormatValue(double value, bool dateTime)
		{
			string format = m_nFormat == ValueFormat.Custom ? m_CustomFormat : (dateTime ? "g" : "G");
			if(dateTime)
				return DateTime.FromOADate(value).ToString(format);
			return value.ToString(format);
		}
	}
}
