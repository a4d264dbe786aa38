/*
 * Collects a device id, name, IP address, SNMP community, customer, monitoring agent and group,
 * and passes them to the connector's AddVirtualClient when OK is pressed. The constructor fills
 * the three pick lists from the connector before the form is shown. The click handler checks the
 * entries first and, on any failure, shows an error dialog and leaves the form open with what was
 * typed. The form closes with DialogResult.OK only after the connector accepts the device.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Db.Client;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Adds an agentless network device: a monitoring agent pings it and reads it over SNMP at
	/// the address given.
	/// </summary>
	public class NetworkDeviceAddForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label idLabel;
		private System.Windows.Forms.TextBox idTextBox;
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label ipLabel;
		private System.Windows.Forms.TextBox ipTextBox;
		private System.Windows.Forms.Label communityLabel;
		private System.Windows.Forms.TextBox communityTextBox;
		private System.Windows.Forms.Label customerLabel;
		private System.Windows.Forms.ComboBox customerComboBox;
		private System.Windows.Forms.Label masterLabel;
		private System.Windows.Forms.ComboBox masterComboBox;
		private System.Windows.Forms.Label groupLabel;
		private System.Windows.Forms.ComboBox groupComboBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;

		public NetworkDeviceAddForm(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			customerComboBox.Items.AddRange(ProXiUtil.GetAllowedCustomerList(_pc));
			// A user bound to one customer gets that customer fixed in the box and cannot change
			// it, so every device they add lands under their own customer.
			if (UserManager.RestrictToCustomer())
			{
				customerComboBox.Text = UserManager.GetCustomerID();
				customerComboBox.Enabled = false;
			}
			masterComboBox.Items.AddRange(_pc.GetPossibleMasterAgents().ToArray());
			// The group list is read once, for whatever customer text the box holds at this
			// moment, which is why this call comes after the restriction step; nothing in this
			// form reloads it when the customer changes later.
			groupComboBox.Items.AddRange(_pc.GetConfigurationGroupNames(PutClient.NetworkDevice, customerComboBox.Text, true));
			groupComboBox.Text = PutClient.NetworkDevice;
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
			this.idLabel = new System.Windows.Forms.Label();
			this.idTextBox = new System.Windows.Forms.TextBox();
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.ipLabel = new System.Windows.Forms.Label();
			this.ipTextBox = new System.Windows.Forms.TextBox();
			this.communityLabel = new System.Windows.Forms.Label();
			this.communityTextBox = new System.Windows.Forms.TextBox();
			this.customerLabel = new System.Windows.Forms.Label();
			this.customerComboBox = new System.Windows.Forms.ComboBox();
			this.masterLabel = new System.Windows.Forms.Label();
			this.masterComboBox = new System.Windows.Forms.ComboBox();
			this.groupLabel = new System.Windows.Forms.Label();
			this.groupComboBox = new System.Windows.Forms.ComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// idLabel
			// 
			this.idLabel.Location = new System.Drawing.Point(12, 15);
			this.idLabel.Name = "idLabel";
			this.idLabel.Size = new System.Drawing.Size(120, 20);
			this.idLabel.TabIndex = 0;
			this.idLabel.Text = "Device ID:";
			// 
			// idTextBox
			// 
			this.idTextBox.Location = new System.Drawing.Point(138, 12);
			this.idTextBox.Name = "idTextBox";
			this.idTextBox.Size = new System.Drawing.Size(220, 20);
			this.idTextBox.TabIndex = 1;
			// 
			// nameLabel
			// 
			this.nameLabel.Location = new System.Drawing.Point(12, 41);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(120, 20);
			this.nameLabel.TabIndex = 2;
			this.nameLabel.Text = "Name:";
			// 
			// nameTextBox
			// 
			this.nameTextBox.Location = new System.Drawing.Point(138, 38);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(220, 20);
			this.nameTextBox.TabIndex = 3;
			// 
			// ipLabel
			// 
			this.ipLabel.Location = new System.Drawing.Point(12, 67);
			this.ipLabel.Name = "ipLabel";
			this.ipLabel.Size = new System.Drawing.Size(120, 20);
			this.ipLabel.TabIndex = 4;
			this.ipLabel.Text = "IP Address:";
			// 
			// ipTextBox
			// 
			this.ipTextBox.Location = new System.Drawing.Point(138, 64);
			this.ipTextBox.Name = "ipTextBox";
			this.ipTextBox.Size = new System.Drawing.Size(220, 20);
			this.ipTextBox.TabIndex = 5;
			// 
			// communityLabel
			// 
			this.communityLabel.Location = new System.Drawing.Point(12, 93);
			this.communityLabel.Name = "communityLabel";
			this.communityLabel.Size = new System.Drawing.Size(120, 20);
			this.communityLabel.TabIndex = 6;
			this.communityLabel.Text = "SNMP Community:";
			// 
			// communityTextBox
			// 
			this.communityTextBox.Location = new System.Drawing.Point(138, 90);
			this.communityTextBox.Name = "communityTextBox";
			this.communityTextBox.Size = new System.Drawing.Size(220, 20);
			this.communityTextBox.TabIndex = 7;
			this.communityTextBox.Text = "public";
			// 
			// customerLabel
			// 
			this.customerLabel.Location = new System.Drawing.Point(12, 119);
			this.customerLabel.Name = "customerLabel";
			this.customerLabel.Size = new System.Drawing.Size(120, 20);
			this.customerLabel.TabIndex = 8;
			this.customerLabel.Text = "Customer:";
			// 
			// customerComboBox
			// 
			this.customerComboBox.Location = new System.Drawing.Point(138, 116);
			this.customerComboBox.Name = "customerComboBox";
			this.customerComboBox.Size = new System.Drawing.Size(220, 21);
			this.customerComboBox.TabIndex = 9;
			// 
			// masterLabel
			// 
			this.masterLabel.Location = new System.Drawing.Point(12, 146);
			this.masterLabel.Name = "masterLabel";
			this.masterLabel.Size = new System.Drawing.Size(120, 20);
			this.masterLabel.TabIndex = 10;
			this.masterLabel.Text = "Monitoring Agent ID:";
			// 
			// masterComboBox
			// 
			this.masterComboBox.Location = new System.Drawing.Point(138, 143);
			this.masterComboBox.Name = "masterComboBox";
			this.masterComboBox.Size = new System.Drawing.Size(220, 21);
			this.masterComboBox.TabIndex = 11;
			// 
			// groupLabel
			// 
			this.groupLabel.Location = new System.Drawing.Point(12, 173);
			this.groupLabel.Name = "groupLabel";
			this.groupLabel.Size = new System.Drawing.Size(120, 20);
			this.groupLabel.TabIndex = 12;
			this.groupLabel.Text = "Monitoring Group:";
			// 
			// groupComboBox
			// 
			this.groupComboBox.Location = new System.Drawing.Point(138, 170);
			this.groupComboBox.Name = "groupComboBox";
			this.groupComboBox.Size = new System.Drawing.Size(220, 21);
			this.groupComboBox.TabIndex = 13;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(202, 204);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 14;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(283, 204);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 15;
			this.cancelButton.Text = "&Cancel";
			// 
			// NetworkDeviceAddForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(372, 239);
			this.Controls.Add(this.idLabel);
			this.Controls.Add(this.idTextBox);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.ipLabel);
			this.Controls.Add(this.ipTextBox);
			this.Controls.Add(this.communityLabel);
			this.Controls.Add(this.communityTextBox);
			this.Controls.Add(this.customerLabel);
			this.Controls.Add(this.customerComboBox);
			this.Controls.Add(this.masterLabel);
			this.Controls.Add(this.masterComboBox);
			this.Controls.Add(this.groupLabel);
			this.Controls.Add(this.groupComboBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NetworkDeviceAddForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Network Device";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Id, name and a valid IP address are required. The device is pinged
		/// and read over SNMP at the same address.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			string id = idTextBox.Text.Trim();
			string name = nameTextBox.Text.Trim();
			string ip = ipTextBox.Text.Trim();
			// Id and name are checked after trimming, so input made only of spaces counts as
			// empty.
			if (id.Length == 0 || name.Length == 0)
			{
				ProXiUtil.ErrorDialog(this, "Add Network Device", "Please enter the device ID and name.");
				return;
			}
			if (!ProXiUtil.IsValidIP(ip))
			{
				ProXiUtil.ErrorDialog(this, "Add Network Device", "Please enter a valid IP address.");
				return;
			}
			// The connector shows its own error and returns false when the id is taken.
			if (!_pc.AddVirtualClient(id, groupComboBox.Text, masterComboBox.Text, ip, ip, communityTextBox.Text.Trim(),
				customerComboBox.Text.Trim(), name))
				return;
			// Reached only when the connector returned true; a false result leaves the dialog open
			// for another try.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
