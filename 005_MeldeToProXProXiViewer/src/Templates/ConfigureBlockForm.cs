using System;
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Base of the configure dialogs that edit one block of a template's configuration. It holds the
	/// configuration and the Ok / Cancel / Help row: Ok writes the dialog into the configuration
	/// through BuildConfig and closes with OK, Cancel leaves the configuration untouched.
	/// </summary>
	public class ConfigureBlockForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.LinkLabel linkLabel1;

		protected ClientConfiguration _cfg;
		private string _helpPage;

		public ConfigureBlockForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// helpPage is the page under the Configuration help that the Help link opens.
		/// </summary>
		protected ConfigureBlockForm( ClientConfiguration cfg, string helpPage ) : this()
		{
			_cfg = cfg;
			_helpPage = helpPage;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			this.buttonPanel.Controls.Add(this.okButton);
			this.buttonPanel.Controls.Add(this.cancelButton);
			this.buttonPanel.Controls.Add(this.linkLabel1);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 210);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(432, 36);
			this.buttonPanel.TabIndex = 90;
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.okButton.Location = new System.Drawing.Point(138, 6);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 91;
			this.okButton.Text = "Ok";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(219, 6);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 92;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.linkLabel1.Anchor = System.Windows.Forms.AnchorStyles.Right;
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(391, 11);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 93;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(432, 246);
			this.Controls.Add(this.buttonPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConfigureBlockForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.buttonPanel.ResumeLayout(false);
			this.buttonPanel.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion

		public ClientConfiguration ClientConfig
		{
			get { return _cfg; }
			set { _cfg = value; }
		}

		/// <summary>
		/// Writes the controls into _cfg. Returning false keeps the dialog open; the dialog has then
		/// told the user why.
		/// </summary>
		protected virtual bool BuildConfig()
		{
			return true;
		}

		/// <summary>
		/// Keeps a loaded value inside the box's range, which NumericUpDown.Value would refuse.
		/// </summary>
		public static decimal Clip( NumericUpDown box, int value )
		{
			return Math.Max( box.Minimum, Math.Min( box.Maximum, value ) );
		}

		private void okButton_Click( object sender, EventArgs e )
		{
			if( !BuildConfig() ) return;

			DialogResult = DialogResult.OK;
			Close();
		}

		private void linkLabel1_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			HelpForm.GetInstance().ShowHelp( this, "http://www.help-site.example/olhelp/Configuration/" + _helpPage );
		}
	}
}
