/*
 * Collects login details, prefilling host, port, user and department from the connection section
 * of the viewer configuration but never the password. Connect checks the port, then hands the
 * trimmed fields and the untrimmed password to the connector. If the connector throws, the
 * exception's message is shown and the dialog stays open; on success the password is cleared and
 * the dialog closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// The login dialog: server host and port, user, department and password. Connect logs in
	/// through the connector and closes the dialog with OK; a failed login shows why and leaves
	/// the dialog open. Cancel closes it unconnected.
	/// </summary>
	public class ConnectForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label hostLabel;
		private System.Windows.Forms.TextBox hostTextBox;
		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.TextBox portTextBox;
		private System.Windows.Forms.Label userLabel;
		private System.Windows.Forms.TextBox userTextBox;
		private System.Windows.Forms.Label departmentLabel;
		private System.Windows.Forms.TextBox departmentTextBox;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Button connectButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;

		/// <summary>
		/// The fields start with the server, user and department of the last good login.
		/// </summary>
		public ConnectForm(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			ProXiViewerConfiguration config = _pc.Configuration;
			hostTextBox.Text = config.GetValue(ProXiViewerConfiguration.ConnectionSection, "Host", "");
			portTextBox.Text = config.GetValue(ProXiViewerConfiguration.ConnectionSection, "Port", "");
			userTextBox.Text = config.GetValue(ProXiViewerConfiguration.ConnectionSection, "User", "");
			departmentTextBox.Text = config.GetValue(ProXiViewerConfiguration.ConnectionSection, "Department", "");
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
			this.hostLabel = new System.Windows.Forms.Label();
			this.hostTextBox = new System.Windows.Forms.TextBox();
			this.portLabel = new System.Windows.Forms.Label();
			this.portTextBox = new System.Windows.Forms.TextBox();
			this.userLabel = new System.Windows.Forms.Label();
			this.userTextBox = new System.Windows.Forms.TextBox();
			this.departmentLabel = new System.Windows.Forms.Label();
			this.departmentTextBox = new System.Windows.Forms.TextBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.connectButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// hostLabel
			// 
			this.hostLabel.Location = new System.Drawing.Point(12, 15);
			this.hostLabel.Name = "hostLabel";
			this.hostLabel.Size = new System.Drawing.Size(80, 20);
			this.hostLabel.TabIndex = 0;
			this.hostLabel.Text = "Server:";
			// 
			// hostTextBox
			// 
			this.hostTextBox.Location = new System.Drawing.Point(98, 12);
			this.hostTextBox.Name = "hostTextBox";
			this.hostTextBox.Size = new System.Drawing.Size(150, 20);
			this.hostTextBox.TabIndex = 1;
			// 
			// portLabel
			// 
			this.portLabel.Location = new System.Drawing.Point(254, 15);
			this.portLabel.Name = "portLabel";
			this.portLabel.Size = new System.Drawing.Size(32, 20);
			this.portLabel.TabIndex = 2;
			this.portLabel.Text = "Port:";
			// 
			// portTextBox
			// 
			this.portTextBox.Location = new System.Drawing.Point(290, 12);
			this.portTextBox.Name = "portTextBox";
			this.portTextBox.Size = new System.Drawing.Size(60, 20);
			this.portTextBox.TabIndex = 3;
			// 
			// userLabel
			// 
			this.userLabel.Location = new System.Drawing.Point(12, 45);
			this.userLabel.Name = "userLabel";
			this.userLabel.Size = new System.Drawing.Size(80, 20);
			this.userLabel.TabIndex = 4;
			this.userLabel.Text = "User:";
			// 
			// userTextBox
			// 
			this.userTextBox.Location = new System.Drawing.Point(98, 42);
			this.userTextBox.Name = "userTextBox";
			this.userTextBox.Size = new System.Drawing.Size(252, 20);
			this.userTextBox.TabIndex = 5;
			// 
			// departmentLabel
			// 
			this.departmentLabel.Location = new System.Drawing.Point(12, 75);
			this.departmentLabel.Name = "departmentLabel";
			this.departmentLabel.Size = new System.Drawing.Size(80, 20);
			this.departmentLabel.TabIndex = 6;
			this.departmentLabel.Text = "Department:";
			// 
			// departmentTextBox
			// 
			this.departmentTextBox.Location = new System.Drawing.Point(98, 72);
			this.departmentTextBox.Name = "departmentTextBox";
			this.departmentTextBox.Size = new System.Drawing.Size(252, 20);
			this.departmentTextBox.TabIndex = 7;
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(12, 105);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(80, 20);
			this.passwordLabel.TabIndex = 8;
			this.passwordLabel.Text = "Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(98, 102);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(252, 20);
			this.passwordTextBox.TabIndex = 9;
			// 
			// connectButton
			// 
			this.connectButton.Location = new System.Drawing.Point(194, 138);
			this.connectButton.Name = "connectButton";
			this.connectButton.Size = new System.Drawing.Size(75, 23);
			this.connectButton.TabIndex = 10;
			this.connectButton.Text = "Connect";
			this.connectButton.Click += new System.EventHandler(this.connectButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(275, 138);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 11;
			this.cancelButton.Text = "Cancel";
			// 
			// ConnectForm
			// 
			this.AcceptButton = this.connectButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(362, 173);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.connectButton);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.departmentTextBox);
			this.Controls.Add(this.departmentLabel);
			this.Controls.Add(this.userTextBox);
			this.Controls.Add(this.userLabel);
			this.Controls.Add(this.portTextBox);
			this.Controls.Add(this.portLabel);
			this.Controls.Add(this.hostTextBox);
			this.Controls.Add(this.hostLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ConnectForm";
			this.ShowInTaskbar = true;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Connect...";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void connectButton_Click(object sender, System.EventArgs e)
		{
			int port;
			// Blank, non-numeric or out-of-range text such as "0" or "70000" stops here, before
			// any connection attempt.
			if (!int.TryParse(portTextBox.Text.Trim(), out port) || port <= 0 || port > 65535)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Port", "The port must be a number from 1 to 65535.");
				return;
			}
			// The finally block restores the cursor on both the failure return and the success
			// path.
			this.Cursor = Cursors.WaitCursor;
			try
			{
				_pc.Connect(hostTextBox.Text.Trim(), port, userTextBox.Text.Trim(), departmentTextBox.Text.Trim(), passwordTextBox.Text);
			}
			catch (Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Login Failed", "Unable to log in to " + hostTextBox.Text.Trim() + ":" + port + ".\n\n" + ex.Message);
				return;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
			// Cleared so the password does not remain in the control after a good login.
			passwordTextBox.Text = "";
			// The caller of ShowDialog sees OK; Cancel needs no handler because its button already
			// carries DialogResult.Cancel.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
