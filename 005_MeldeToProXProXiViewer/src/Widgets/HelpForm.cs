/*
 * Keeps one modeless help window in a static field and reuses it for every page shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Widgets
{
	/// <summary>
	/// The one online help window: ShowHelp opens a help page in it and brings it to the front.
	/// Closing it disposes it; the next GetInstance makes a new one.
	/// </summary>
	public class HelpForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.ComponentModel.IContainer components = null;

		private static HelpForm _instance = null;

		private HelpForm()
		{
			InitializeComponent();
		}

		public static HelpForm GetInstance()
		{
			// A closed modeless form is disposed, so a disposed instance is replaced by a new one
			// instead of being shown again.
			if (_instance == null || _instance.IsDisposed)
				_instance = new HelpForm();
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
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(700, 550);
			this.webBrowser1.TabIndex = 0;
			// 
			// HelpForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(700, 550);
			this.Controls.Add(this.webBrowser1);
			this.Name = "HelpForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Help";
			this.ResumeLayout(false);
		}
		#endregion

		public void ShowHelp(Form owner, string url)
		{
			webBrowser1.Navigate(url);
			// Navigate runs first in both cases; a window already on screen is only brought
			// forward by Activate.
			if (!Visible)
				Show(owner);
			Activate();
		}
	}
}
