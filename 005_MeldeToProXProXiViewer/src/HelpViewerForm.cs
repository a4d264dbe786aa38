using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// The one local help window: ShowHelp shows a help file of the program's folder (paths such
	/// as "help\x.txt"; .rtf files as rich text, others as plain text) and brings it to the front.
	/// A missing file is reported. Closing it disposes it; the next GetInstance makes a new one.
	/// </summary>
	public class HelpViewerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RichTextBox helpRichTextBox;
		private System.ComponentModel.IContainer components = null;

		private static HelpViewerForm _instance = null;

		private HelpViewerForm()
		{
			InitializeComponent();
		}

		public static HelpViewerForm GetInstance()
		{
			if (_instance == null || _instance.IsDisposed)
				_instance = new HelpViewerForm();
			return _instance;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.helpRichTextBox = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// helpRichTextBox
			// 
			this.helpRichTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.helpRichTextBox.Location = new System.Drawing.Point(0, 0);
			this.helpRichTextBox.Name = "helpRichTextBox";
			this.helpRichTextBox.ReadOnly = true;
			this.helpRichTextBox.Size = new System.Drawing.Size(560, 480);
			this.helpRichTextBox.TabIndex = 0;
			// 
			// HelpViewerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(560, 480);
			this.Controls.Add(this.helpRichTextBox);
			this.Name = "HelpViewerForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Help";
			this.ResumeLayout(false);
		}
		#endregion

		public void ShowHelp(string path)
		{
			ShowHelp(null, path);
		}

		public void ShowHelp(Form owner, string path)
		{
			string file = Path.Combine(Application.StartupPath, path.Replace('\\', Path.DirectorySeparatorChar));
			if (!File.Exists(file))
			{
				ProXiUtil.ErrorDialog(owner, "Help Not Found", "The help file " + path + " is not installed.");
				return;
			}
			helpRichTextBox.LoadFile(file, file.ToLower().EndsWith(".rtf") ? RichTextBoxStreamType.RichText : RichTextBoxStreamType.PlainText);
			this.Text = "Help - " + Path.GetFileNameWithoutExtension(file);
			if (!Visible)
				Show(owner);
			Activate();
		}
	}
}
