/*
 * Prefills a password box, a remember box and a disconnect box, and lets the caller read back all
 * three after the dialog closes. OK and Cancel close it by their DialogResult alone.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Widgets
{
	/// <summary>
	/// Asks for the remote control password of a computer before a session starts. It opens with
	/// the stored password (already encrypted) in the box; IsPasswordChanged tells whether the
	/// user typed another one, SavePwd whether it is to be kept, and KillConnections whether
	/// other sessions to the computer are to be ended.
	/// </summary>
	public class GetRCPasswordDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.CheckBox savePasswordCheckBox;
		private System.Windows.Forms.CheckBox killConnectionsCheckBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		private string _storedPwd;

		public GetRCPasswordDialog(string storedPwd)
		{
			InitializeComponent();
			// A null stored password is kept as "", so IsPasswordChanged and the Length check
			// below always work on a real string.
			_storedPwd = storedPwd == null ? "" : storedPwd;
			passwordTextBox.Text = _storedPwd;
			// Remember starts checked only when a password was stored; disconnect is left at its
			// default, unchecked.
			savePasswordCheckBox.Checked = _storedPwd.Length > 0;
		}

		public bool IsPasswordChanged()
		{
			// Plain ordinal comparison: with "abc" stored, leaving the box as is gives false, and
			// clearing it gives true.
			return !passwordTextBox.Text.Equals(_storedPwd);
		}

		public string GetPwd()
		{
			return passwordTextBox.Text;
		}

		public bool SavePwd()
		{
			return savePasswordCheckBox.Checked;
		}

		public bool KillConnections()
		{
			return killConnectionsCheckBox.Checked;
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
			this.savePasswordCheckBox = new System.Windows.Forms.CheckBox();
			this.killConnectionsCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(12, 15);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(70, 20);
			this.passwordLabel.TabIndex = 0;
			this.passwordLabel.Text = "Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(88, 12);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(200, 20);
			this.passwordTextBox.TabIndex = 1;
			// 
			// savePasswordCheckBox
			// 
			this.savePasswordCheckBox.Location = new System.Drawing.Point(88, 40);
			this.savePasswordCheckBox.Name = "savePasswordCheckBox";
			this.savePasswordCheckBox.Size = new System.Drawing.Size(200, 20);
			this.savePasswordCheckBox.TabIndex = 2;
			this.savePasswordCheckBox.Text = "Remember password";
			// 
			// killConnectionsCheckBox
			// 
			this.killConnectionsCheckBox.Location = new System.Drawing.Point(88, 64);
			this.killConnectionsCheckBox.Name = "killConnectionsCheckBox";
			this.killConnectionsCheckBox.Size = new System.Drawing.Size(200, 20);
			this.killConnectionsCheckBox.TabIndex = 3;
			this.killConnectionsCheckBox.Text = "Disconnect other sessions";
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(132, 96);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "&OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(213, 96);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "&Cancel";
			// 
			// GetRCPasswordDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(300, 131);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.savePasswordCheckBox);
			this.Controls.Add(this.killConnectionsCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GetRCPasswordDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Remote Control Password";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
