/*
 * Sends one robot command through the web service's insertCommandWithCredentials call and shows
 * the reply as text. The constructor records the robot id and decides whether the parameters box
 * is shown. sendButton_Click reads the command from the combo box, which also accepts typed text,
 * and turns each "Name=Value" line into an NV pair. It sends them with the user name and password
 * typed into the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MeldeTo.ProX.Common.melbetoService;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Sends one command to the robot of a computer through the robot web service, with the robot
	/// login typed in, and shows the robot's reply. Opened to configure, it also takes the
	/// command's parameters, one "Name=Value" per line.
	/// </summary>
	public class RemoteCommandForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label robotLabel;
		private System.Windows.Forms.Label userLabel;
		private System.Windows.Forms.TextBox userTextBox;
		private System.Windows.Forms.Label passwordLabel;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Label commandLabel;
		private System.Windows.Forms.ComboBox commandComboBox;
		private System.Windows.Forms.Label parametersLabel;
		private System.Windows.Forms.TextBox parametersTextBox;
		private System.Windows.Forms.Button sendButton;
		private System.Windows.Forms.TextBox resultTextBox;
		private System.Windows.Forms.Button closeButton;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The robot every send goes to; set once in the constructor.
		/// </summary>
		private string _robotId;

		public RemoteCommandForm(string computerName, string robotId) : this(computerName, robotId, false)
		{
		}

		/// <summary>
		/// With configure false the parameters box is hidden but its lines are still read on send;
		/// left untouched it is empty, so no pairs are sent.
		/// </summary>
		public RemoteCommandForm(string computerName, string robotId, bool configure)
		{
			InitializeComponent();
			_robotId = robotId;
			this.Text = (configure ? "Configure Remote Command - " : "Remote Command - ") + computerName;
			robotLabel.Text = "Robot ID: " + robotId;
			parametersLabel.Visible = configure;
			parametersTextBox.Visible = configure;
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
			this.robotLabel = new System.Windows.Forms.Label();
			this.userLabel = new System.Windows.Forms.Label();
			this.userTextBox = new System.Windows.Forms.TextBox();
			this.passwordLabel = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.commandLabel = new System.Windows.Forms.Label();
			this.commandComboBox = new System.Windows.Forms.ComboBox();
			this.parametersLabel = new System.Windows.Forms.Label();
			this.parametersTextBox = new System.Windows.Forms.TextBox();
			this.sendButton = new System.Windows.Forms.Button();
			this.resultTextBox = new System.Windows.Forms.TextBox();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// robotLabel
			// 
			this.robotLabel.Location = new System.Drawing.Point(12, 9);
			this.robotLabel.Name = "robotLabel";
			this.robotLabel.Size = new System.Drawing.Size(440, 20);
			this.robotLabel.TabIndex = 0;
			// 
			// userLabel
			// 
			this.userLabel.Location = new System.Drawing.Point(12, 35);
			this.userLabel.Name = "userLabel";
			this.userLabel.Size = new System.Drawing.Size(80, 20);
			this.userLabel.TabIndex = 1;
			this.userLabel.Text = "User Name:";
			// 
			// userTextBox
			// 
			this.userTextBox.Location = new System.Drawing.Point(98, 32);
			this.userTextBox.Name = "userTextBox";
			this.userTextBox.Size = new System.Drawing.Size(150, 20);
			this.userTextBox.TabIndex = 2;
			// 
			// passwordLabel
			// 
			this.passwordLabel.Location = new System.Drawing.Point(258, 35);
			this.passwordLabel.Name = "passwordLabel";
			this.passwordLabel.Size = new System.Drawing.Size(64, 20);
			this.passwordLabel.TabIndex = 3;
			this.passwordLabel.Text = "Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(328, 32);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.PasswordChar = '*';
			this.passwordTextBox.Size = new System.Drawing.Size(124, 20);
			this.passwordTextBox.TabIndex = 4;
			// 
			// commandLabel
			// 
			this.commandLabel.Location = new System.Drawing.Point(12, 61);
			this.commandLabel.Name = "commandLabel";
			this.commandLabel.Size = new System.Drawing.Size(80, 20);
			this.commandLabel.TabIndex = 5;
			this.commandLabel.Text = "Command:";
			// 
			// commandComboBox
			// 
			this.commandComboBox.Items.AddRange(new object[] {
			"iphone_procs",
			"iphone_services",
			"iphone_users",
			"iphone_task_manager",
			"Process Kill PID",
			"Terminal Server Reset Session",
			"Service Start",
			"Service Stop",
			"Service Restart"});
			this.commandComboBox.Location = new System.Drawing.Point(98, 58);
			this.commandComboBox.Name = "commandComboBox";
			this.commandComboBox.Size = new System.Drawing.Size(268, 21);
			this.commandComboBox.TabIndex = 6;
			// 
			// parametersLabel
			// 
			this.parametersLabel.Location = new System.Drawing.Point(12, 88);
			this.parametersLabel.Name = "parametersLabel";
			this.parametersLabel.Size = new System.Drawing.Size(80, 20);
			this.parametersLabel.TabIndex = 7;
			this.parametersLabel.Text = "Parameters:";
			// 
			// parametersTextBox
			// 
			this.parametersTextBox.Location = new System.Drawing.Point(98, 85);
			this.parametersTextBox.Multiline = true;
			this.parametersTextBox.Name = "parametersTextBox";
			this.parametersTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.parametersTextBox.Size = new System.Drawing.Size(354, 50);
			this.parametersTextBox.TabIndex = 8;
			// 
			// sendButton
			// 
			this.sendButton.Location = new System.Drawing.Point(377, 57);
			this.sendButton.Name = "sendButton";
			this.sendButton.Size = new System.Drawing.Size(75, 23);
			this.sendButton.TabIndex = 9;
			this.sendButton.Text = "&Send";
			this.sendButton.Click += new System.EventHandler(this.sendButton_Click);
			// 
			// resultTextBox
			// 
			this.resultTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.resultTextBox.Font = new System.Drawing.Font("Courier New", 8.25F);
			this.resultTextBox.Location = new System.Drawing.Point(12, 141);
			this.resultTextBox.Multiline = true;
			this.resultTextBox.Name = "resultTextBox";
			this.resultTextBox.ReadOnly = true;
			this.resultTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.resultTextBox.Size = new System.Drawing.Size(440, 250);
			this.resultTextBox.TabIndex = 10;
			this.resultTextBox.WordWrap = false;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(377, 399);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 11;
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// RemoteCommandForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(464, 431);
			this.Controls.Add(this.robotLabel);
			this.Controls.Add(this.userLabel);
			this.Controls.Add(this.userTextBox);
			this.Controls.Add(this.passwordLabel);
			this.Controls.Add(this.passwordTextBox);
			this.Controls.Add(this.commandLabel);
			this.Controls.Add(this.commandComboBox);
			this.Controls.Add(this.parametersLabel);
			this.Controls.Add(this.parametersTextBox);
			this.Controls.Add(this.sendButton);
			this.Controls.Add(this.resultTextBox);
			this.Controls.Add(this.closeButton);
			this.Name = "RemoteCommandForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Remote Command";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Lines without '=' are not sent. The reply (or the service's error) replaces the text
		/// shown; a failed call is reported in a dialog.
		/// </summary>
		private void sendButton_Click(object sender, System.EventArgs e)
		{
			// Whitespace-only input is refused before any call is made; the opcode is sent
			// trimmed.
			if (commandComboBox.Text.Trim().Length == 0)
			{
				ProXiUtil.ErrorDialog(this, "Remote Command", "Please enter the command to send.");
				return;
			}
			Command c = new Command();
			c.Opcode = commandComboBox.Text.Trim();
			ArrayList parameters = new ArrayList();
			foreach (string line in parametersTextBox.Lines)
			{
				int i = line.IndexOf('=');
				// Only the first '=' splits a line, so "path=a=b" gives name "path" and value
				// "a=b". A line starting with '=' is skipped because its name would be empty,
				// while "a=" gives a pair with an empty value.
				if (i <= 0) continue;
				NV nv = new NV();
				nv.N = line.Substring(0, i).Trim();
				nv.V = line.Substring(i + 1).Trim();
				parameters.Add(nv);
			}
			// With no pairs, Parameters is left unset rather than given an empty array.
			if (parameters.Count > 0)
				c.Parameters = (NV[])parameters.ToArray(typeof(NV));
			Cursor = Cursors.WaitCursor;
			try
			{
				Result result = new Service1().insertCommandWithCredentials(_robotId, c, userTextBox.Text, passwordTextBox.Text);
				// A non-empty Error wins over the result, for example Error "denied" shows "Error:
				// denied".
				string text = result.Error != null && result.Error.Length > 0 ? "Error: " + result.Error : result.ResultString;
				// Prefixing "" turns a null reply into empty text. Line ends are first folded to
				// "\n" so "\r\n" is not doubled, then expanded to Environment.NewLine, which the
				// multiline TextBox needs to break lines.
				resultTextBox.Text = ("" + text).Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
			}
			catch (Exception ex)
			{
				// On failure the result box keeps the previous reply.
				ProXiUtil.ErrorDialog(this, "Remote Command Failed", ex);
			}
			finally
			{
				Cursor = Cursors.Default;
			}
		}

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
