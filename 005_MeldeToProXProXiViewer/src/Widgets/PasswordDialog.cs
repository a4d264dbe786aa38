/*
 * Two masked boxes for a new password; OK has no DialogResult of its own, so its Click handler
 * decides whether the dialog closes, and the caller reads the result through GetPassword.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Widgets
{
	/// <summary>
	/// Asks for a new password twice. OK closes it only when both entries match (and, once
	/// RequireNonEmptyPassword was called, are not empty); otherwise it says why and stays open.
	/// </summary>
	public class PasswordDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Label confirmLabel;
		private System.Windows.Forms.TextBox confirmTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		private bool _requireNonEmpty = false;

		public PasswordDialog()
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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.confirmLabel = new System.Windows.Forms.Label();
			this.confirmTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(12, 15);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(110, 20);
			this.passwordLabel.TabIndex = 0;
			this.passwordLabel.Text = "New Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(128, 12);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(200, 20);
			this.passwordTextBox.TabIndex = 1;
			// 
			// confirmLabel
			// 
			this.confirmLabel.Location = new System.Drawing.Point(12, 45);
			this.confirmLabel.Name = "confirmLabel";
			this.confirmLabel.Size = new System.Drawing.Size(110, 20);
			this.confirmLabel.TabIndex = 2;
			this.confirmLabel.Text = "Confirm Password:";
			// 
			// confirmTextBox
			// 
			this.confirmTextBox.Location = new System.Drawing.Point(128, 42);
			this.confirmTextBox.Name = "confirmTextBox";
			this.confirmTextBox.PasswordChar = '*';
			this.confirmTextBox.Size = new System.Drawing.Size(200, 20);
			this.confirmTextBox.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(172, 76);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(253, 76);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			// 
			// PasswordDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(340, 111);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.confirmTextBox);
			this.Controls.Add(this.confirmLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.passwordLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PasswordDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Change Password...";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Takes effect at the next OK click, since the flag is only read there; without it, two
		/// empty boxes are accepted.
		/// </summary>
		public void RequireNonEmptyPassword()
		{
			_requireNonEmpty = true;
		}

		public string GetPassword()
		{
			return passwordTextBox.Text;
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// The match test runs first, so an empty entry with a different confirmation reports a
			// mismatch, not emptiness.
			if (!passwordTextBox.Text.Equals(confirmTextBox.Text))
			{
				ProXiUtil.ErrorDialog(this, "Invalid Password", "The passwords do not match.");
				return;
			}
			if (_requireNonEmpty && passwordTextBox.Text.Length == 0)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Password", "The password cannot be empty.");
				return;
			}
			// Because AcceptButton is this button, pressing Enter also passes through these checks
			// before the result becomes OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
