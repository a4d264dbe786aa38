/*
 * Fills the control with one centred bold label that reads "Loading...." at first. SetLabelText
 * checks InvokeRequired and, when called off the UI thread, queues itself with BeginInvoke and
 * returns at once, so the new text appears later, once the UI thread runs the queued call.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Tools
{
	/// <summary>
	/// Covers a robot tool while its first data is on the way, with a line of text saying so.
	/// SetLabelText may be called from the collecting thread.
	/// </summary>
	public class LoadingPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label messageLabel;
		private System.ComponentModel.IContainer components = null;

		private delegate void SetLabelTextCallback(string text);

		public LoadingPanel()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.messageLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// messageLabel
			// 
			this.messageLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.messageLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.messageLabel.Location = new System.Drawing.Point(0, 0);
			this.messageLabel.Name = "messageLabel";
			this.messageLabel.Size = new System.Drawing.Size(300, 200);
			this.messageLabel.TabIndex = 0;
			this.messageLabel.Text = "Loading....";
			this.messageLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// LoadingPanel
			// 
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.messageLabel);
			this.Name = "LoadingPanel";
			this.Size = new System.Drawing.Size(300, 200);
			this.ResumeLayout(false);
		}
		#endregion

		public void SetLabelText(string text)
		{
			if (InvokeRequired)
			{
				BeginInvoke(new SetLabelTextCallback(SetLabelText), new object[] { text });
				return;
			}
			messageLabel.Text = text;
		}
	}
}
