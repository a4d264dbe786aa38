/*
 * A user control that hosts the editor belonging to an app flow. The constructor shows the flow's
 * image and name. LoadForm then takes the editor from the flow, initializes it with the connector,
 * gives it the configuration and docks it as the only child of the editor panel. The public
 * getters forward to that editor, so they only work after the constructor has run LoadForm.
 * ConfigureAppFlow passes the editor's own current configuration back to its Configure method.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
namespace MeldeTo.ProX.ProXiViewer.AppFlow.Wizard
{
	public class EditAppFlow1 : System.Windows.Forms.UserControl
	{
		#region Controls
		private System.Windows.Forms.Label appFlowNameLabel;
		private System.Windows.Forms.PictureBox appFlowDiagramPictureBox;
		private System.Windows.Forms.Panel editorPanel;
		#endregion
		private AppFlow _appFlow;
		private IAppFlowEditor _editor;
		private Hashtable _cfg;
		private ProXiConnector _pc;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public EditAppFlow1( ProXiConnector pc, AppFlow appFlow, Hashtable cfg )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_appFlow = appFlow;
			_pc = pc;
			// A null configuration is replaced by an empty Hashtable, so the editor always
			// receives a table to read from.
			if( cfg == null )
			{
				cfg = new Hashtable();
			}
			_cfg = cfg;
			Image img = appFlow.ListBoxImage;
            // Without an image, the picture box keeps the designer's setting, which here is no
            // image at all.
            if (img != null) appFlowDiagramPictureBox.Image = img;
			appFlowNameLabel.Text = appFlow.Name;
			LoadForm();
		}

		private void LoadForm()
		{
			_editor = _appFlow.Editor;
			_editor.InitializeForm( _pc );
			
			_editor.SetConfig( _cfg );
			// The cast through object lets the interface reference be treated as a Control; it
			// throws InvalidCastException if the editor is not a Control.
			Control editorControl = (Control)(object)_editor;
			editorControl.Dock = DockStyle.Fill;
			// Clearing first keeps the panel holding a single editor if LoadForm runs again.
			editorPanel.Controls.Clear();
			editorPanel.Controls.Add( editorControl );
		}

		public AppFlow GetAppFlow()
		{
			return _appFlow;
		}

		public bool ConfigureAppFlow()
		{
            // The result is the editor's verdict on the configuration it currently holds.
            return _editor.Configure( _editor.GetConfig() );
		}

		public string GetStartPoint()
		{
			return _editor.GetStartPoint();
		}

		public string GetEndPoint()
		{
			return _editor.GetEndPoint();
		}

		public Hashtable GetConfig()
		{
			return _editor.GetConfig();
		}

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.appFlowNameLabel = new System.Windows.Forms.Label();
			this.appFlowDiagramPictureBox = new System.Windows.Forms.PictureBox();
			this.editorPanel = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.appFlowDiagramPictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// appFlowNameLabel
			// 
			this.appFlowNameLabel.AutoSize = true;
			this.appFlowNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.appFlowNameLabel.Location = new System.Drawing.Point(4, 10);
			this.appFlowNameLabel.Name = "appFlowNameLabel";
			this.appFlowNameLabel.Size = new System.Drawing.Size(110, 13);
			this.appFlowNameLabel.TabIndex = 0;
			this.appFlowNameLabel.Text = "Citrix Web Access";
			// 
			// appFlowDiagramPictureBox
			// 
			this.appFlowDiagramPictureBox.BackColor = System.Drawing.Color.White;
			this.appFlowDiagramPictureBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.appFlowDiagramPictureBox.Location = new System.Drawing.Point(7, 26);
			this.appFlowDiagramPictureBox.Name = "appFlowDiagramPictureBox";
			this.appFlowDiagramPictureBox.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
			this.appFlowDiagramPictureBox.Size = new System.Drawing.Size(440, 45);
			this.appFlowDiagramPictureBox.TabIndex = 1;
			this.appFlowDiagramPictureBox.TabStop = false;
			// 
			// editorPanel
			// 
			this.editorPanel.Location = new System.Drawing.Point(0, 72);
			this.editorPanel.Name = "editorPanel";
			this.editorPanel.Size = new System.Drawing.Size(450, 275);
			this.editorPanel.TabIndex = 2;
			// 
			// EditAppFlow1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.editorPanel);
			this.Controls.Add(this.appFlowDiagramPictureBox);
			this.Controls.Add(this.appFlowNameLabel);
			this.Name = "EditAppFlow1";
			this.Size = new System.Drawing.Size(450, 350);
			((System.ComponentModel.ISupportInitialize)(this.appFlowDiagramPictureBox)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		#endregion
	}
}
