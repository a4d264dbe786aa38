/*
 * The user names a file held on the server and a local path, which can also be picked in a save
 * dialog that suggests the server file's own name. Export fetches the whole file from the
 * ProXiConnector as one byte array and writes it in a single call. Empty fields, a null result and
 * write errors are each reported in a dialog, and the form stays open for another try.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// File ▸ Export: copies a file of the department's file repository on the server to a local
	/// file.
	/// </summary>
	public class ExportForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label serverFileLabel;
		private System.Windows.Forms.TextBox serverFileTextBox;
		private System.Windows.Forms.Label localFileLabel;
		private System.Windows.Forms.TextBox localFileTextBox;
		private System.Windows.Forms.Button browseButton;
		private System.Windows.Forms.Button exportButton;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;

		public ExportForm(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			ProXiUtil.ModifyFormTitle(this, _pc);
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
			this.serverFileLabel = new System.Windows.Forms.Label();
			this.serverFileTextBox = new System.Windows.Forms.TextBox();
			this.localFileLabel = new System.Windows.Forms.Label();
			this.localFileTextBox = new System.Windows.Forms.TextBox();
			this.browseButton = new System.Windows.Forms.Button();
			this.exportButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.SuspendLayout();
			// 
			// serverFileLabel
			// 
			this.serverFileLabel.Location = new System.Drawing.Point(12, 15);
			this.serverFileLabel.Name = "serverFileLabel";
			this.serverFileLabel.Size = new System.Drawing.Size(80, 20);
			this.serverFileLabel.TabIndex = 0;
			this.serverFileLabel.Text = "Server File:";
			// 
			// serverFileTextBox
			// 
			this.serverFileTextBox.Location = new System.Drawing.Point(98, 12);
			this.serverFileTextBox.Name = "serverFileTextBox";
			this.serverFileTextBox.Size = new System.Drawing.Size(300, 20);
			this.serverFileTextBox.TabIndex = 1;
			// 
			// localFileLabel
			// 
			this.localFileLabel.Location = new System.Drawing.Point(12, 45);
			this.localFileLabel.Name = "localFileLabel";
			this.localFileLabel.Size = new System.Drawing.Size(80, 20);
			this.localFileLabel.TabIndex = 2;
			this.localFileLabel.Text = "Save As:";
			// 
			// localFileTextBox
			// 
			this.localFileTextBox.Location = new System.Drawing.Point(98, 42);
			this.localFileTextBox.Name = "localFileTextBox";
			this.localFileTextBox.Size = new System.Drawing.Size(219, 20);
			this.localFileTextBox.TabIndex = 3;
			// 
			// browseButton
			// 
			this.browseButton.Location = new System.Drawing.Point(323, 40);
			this.browseButton.Name = "browseButton";
			this.browseButton.Size = new System.Drawing.Size(75, 23);
			this.browseButton.TabIndex = 4;
			this.browseButton.Text = "Browse...";
			this.browseButton.Click += new System.EventHandler(this.browseButton_Click);
			// 
			// exportButton
			// 
			this.exportButton.Location = new System.Drawing.Point(242, 78);
			this.exportButton.Name = "exportButton";
			this.exportButton.Size = new System.Drawing.Size(75, 23);
			this.exportButton.TabIndex = 5;
			this.exportButton.Text = "Export";
			this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(323, 78);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 6;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// saveFileDialog1
			// 
			this.saveFileDialog1.Title = "Export As...";
			// 
			// ExportForm
			// 
			this.AcceptButton = this.exportButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(410, 113);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.exportButton);
			this.Controls.Add(this.browseButton);
			this.Controls.Add(this.localFileTextBox);
			this.Controls.Add(this.localFileLabel);
			this.Controls.Add(this.serverFileTextBox);
			this.Controls.Add(this.serverFileLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ExportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Export...";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void browseButton_Click(object sender, System.EventArgs e)
		{
			// Only the name part is suggested, so "reports\a.txt" proposes "a.txt".
			saveFileDialog1.FileName = Path.GetFileName(serverFileTextBox.Text.Trim());
			if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
				localFileTextBox.Text = saveFileDialog1.FileName;
		}

		private void exportButton_Click(object sender, System.EventArgs e)
		{
			string serverFile = serverFileTextBox.Text.Trim();
			string localFile = localFileTextBox.Text.Trim();
			if (serverFile.Length == 0 || localFile.Length == 0)
			{
				ProXiUtil.ErrorDialog(this, "Cannot Export", "Name the server file and the file to save it as.");
				return;
			}
			// A null result is taken to mean there is no such file. The whole file is held in
			// memory before it is written.
			byte[] data = _pc.GetFile(serverFile);
			if (data == null)
			{
				ProXiUtil.ErrorDialog(this, "Cannot Export", "The server has no file named '" + serverFile + "'.");
				return;
			}
			try
			{
				// WriteAllBytes replaces an existing local file without asking. A bad path or
				// missing write access lands in the catch below.
				File.WriteAllBytes(localFile, data);
				MessageBox.Show(this, "Exported " + data.Length + " bytes to " + localFile + ".", "Export");
			}
			catch (Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error Exporting File", ex);
			}
		}

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
