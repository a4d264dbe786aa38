/*
 * The constructor reads the device through the ProXiConnector and settles into one of three modes:
 * a new device with no id, an existing agentless device, or an existing device with an agent,
 * where the network group is hidden. LoadProperties builds the custom column boxes and records
 * each one in _valueTextBoxes under its label. okButton_Click walks that table to gather the
 * edited values, and then saves them through the connector. Each connector call that returns false
 * ends the save early.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Client;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Shows and edits the properties of one device: the value of each custom column and, for an
	/// agentless device, its monitoring agent and addresses. Opened with no client id it inserts
	/// a new agentless device under the id typed in.
	/// </summary>
	public class EditDeviceForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label clientIdLabel;
		private System.Windows.Forms.TextBox clientIdTextBox;
		private System.Windows.Forms.GroupBox networkGroupBox;
		private System.Windows.Forms.Label masterLabel;
		private System.Windows.Forms.ComboBox masterComboBox;
		private System.Windows.Forms.Label pingIpLabel;
		private System.Windows.Forms.TextBox pingIpTextBox;
		private System.Windows.Forms.Label snmpIpLabel;
		private System.Windows.Forms.TextBox snmpIpTextBox;
		private System.Windows.Forms.Label communityLabel;
		private System.Windows.Forms.TextBox communityTextBox;
		private System.Windows.Forms.Panel propertiesPanel;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;
		private string _clientId;
		/// <summary>
		/// True for a new device or one the connector reports as agentless. It decides both whether
		/// the network fields show and whether OK saves them.
		/// </summary>
		private bool _isVirtual;
		// custom column label -> TextBox holding its value
		private Hashtable _valueTextBoxes = new Hashtable();

		public EditDeviceForm(ProXiConnector pc, string clientId)
		{
			InitializeComponent();
			_pc = pc;
			_clientId = clientId;
			// The || stops before IsVirtualClient when clientId is null, so a new device is never
			// looked up.
			_isVirtual = clientId == null || _pc.IsVirtualClient(clientId);
			if (clientId != null)
			{
				this.Text = "Properties - " + _pc.GetClientName(clientId);
				clientIdTextBox.Text = clientId;
				// OK saves under this box's text, so an existing device's id is locked here.
				clientIdTextBox.ReadOnly = true;
			}
			networkGroupBox.Visible = _isVirtual;
			if (_isVirtual)
			{
				masterComboBox.Items.AddRange(_pc.GetPossibleMasterAgents().ToArray());
				if (clientId != null)
				{
					masterComboBox.Text = _pc.GetMasterId(clientId);
					pingIpTextBox.Text = _pc.GetGridData(clientId, DbConnector.PingIpColumn);
					snmpIpTextBox.Text = _pc.GetGridData(clientId, DbConnector.SnmpIpColumn);
					communityTextBox.Text = _pc.GetGridData(clientId, DbConnector.CommunityStringColumn);
				}
			}
			// Also called with null for a new device. The keys of the returned table decide which
			// value boxes appear.
			LoadProperties(_pc.GetCustomClientData(clientId));
		}

		/// <summary>
		/// One label and text box per custom column, in label order. The customer of an existing
		/// device is shown read-only, because it is not changed here.
		/// </summary>
		private void LoadProperties(Hashtable values)
		{
			ArrayList labels = new ArrayList(values.Keys);
			labels.Sort();
			// Rows start at 4 and are 26 pixels apart, so the third box sits at y = 56 and its
			// label at 59. The panel scrolls once rows pass its height.
			int y = 4;
			foreach (string label in labels)
			{
				Label nameLabel = new Label();
				nameLabel.Location = new Point(4, y + 3);
				nameLabel.Size = new Size(150, 20);
				nameLabel.Text = label + ":";
				TextBox valueTextBox = new TextBox();
				valueTextBox.Location = new Point(160, y);
				valueTextBox.Size = new Size(220, 20);
				valueTextBox.Text = (string)values[label];
				valueTextBox.ReadOnly = _clientId != null && label.Equals(DbConnector.CustomerColumn);
				propertiesPanel.Controls.Add(nameLabel);
				propertiesPanel.Controls.Add(valueTextBox);
				_valueTextBoxes[label] = valueTextBox;
				y += 26;
			}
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
			this.clientIdLabel = new System.Windows.Forms.Label();
			this.clientIdTextBox = new System.Windows.Forms.TextBox();
			this.networkGroupBox = new System.Windows.Forms.GroupBox();
			this.masterLabel = new System.Windows.Forms.Label();
			this.masterComboBox = new System.Windows.Forms.ComboBox();
			this.pingIpLabel = new System.Windows.Forms.Label();
			this.pingIpTextBox = new System.Windows.Forms.TextBox();
			this.snmpIpLabel = new System.Windows.Forms.Label();
			this.snmpIpTextBox = new System.Windows.Forms.TextBox();
			this.communityLabel = new System.Windows.Forms.Label();
			this.communityTextBox = new System.Windows.Forms.TextBox();
			this.propertiesPanel = new System.Windows.Forms.Panel();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.networkGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// clientIdLabel
			// 
			this.clientIdLabel.Location = new System.Drawing.Point(16, 15);
			this.clientIdLabel.Name = "clientIdLabel";
			this.clientIdLabel.Size = new System.Drawing.Size(150, 20);
			this.clientIdLabel.TabIndex = 0;
			this.clientIdLabel.Text = "Client ID:";
			// 
			// clientIdTextBox
			// 
			this.clientIdTextBox.Location = new System.Drawing.Point(172, 12);
			this.clientIdTextBox.Name = "clientIdTextBox";
			this.clientIdTextBox.Size = new System.Drawing.Size(220, 20);
			this.clientIdTextBox.TabIndex = 1;
			// 
			// networkGroupBox
			// 
			this.networkGroupBox.Controls.Add(this.masterLabel);
			this.networkGroupBox.Controls.Add(this.masterComboBox);
			this.networkGroupBox.Controls.Add(this.pingIpLabel);
			this.networkGroupBox.Controls.Add(this.pingIpTextBox);
			this.networkGroupBox.Controls.Add(this.snmpIpLabel);
			this.networkGroupBox.Controls.Add(this.snmpIpTextBox);
			this.networkGroupBox.Controls.Add(this.communityLabel);
			this.networkGroupBox.Controls.Add(this.communityTextBox);
			this.networkGroupBox.Location = new System.Drawing.Point(12, 40);
			this.networkGroupBox.Name = "networkGroupBox";
			this.networkGroupBox.Size = new System.Drawing.Size(392, 126);
			this.networkGroupBox.TabIndex = 2;
			this.networkGroupBox.TabStop = false;
			this.networkGroupBox.Text = "Agentless Device";
			// 
			// masterLabel
			// 
			this.masterLabel.Location = new System.Drawing.Point(4, 23);
			this.masterLabel.Name = "masterLabel";
			this.masterLabel.Size = new System.Drawing.Size(150, 20);
			this.masterLabel.TabIndex = 0;
			this.masterLabel.Text = "Monitoring Agent ID:";
			// 
			// masterComboBox
			// 
			this.masterComboBox.Location = new System.Drawing.Point(160, 20);
			this.masterComboBox.Name = "masterComboBox";
			this.masterComboBox.Size = new System.Drawing.Size(220, 21);
			this.masterComboBox.TabIndex = 1;
			// 
			// pingIpLabel
			// 
			this.pingIpLabel.Location = new System.Drawing.Point(4, 49);
			this.pingIpLabel.Name = "pingIpLabel";
			this.pingIpLabel.Size = new System.Drawing.Size(150, 20);
			this.pingIpLabel.TabIndex = 2;
			this.pingIpLabel.Text = "Pinged Device:";
			// 
			// pingIpTextBox
			// 
			this.pingIpTextBox.Location = new System.Drawing.Point(160, 46);
			this.pingIpTextBox.Name = "pingIpTextBox";
			this.pingIpTextBox.Size = new System.Drawing.Size(220, 20);
			this.pingIpTextBox.TabIndex = 3;
			// 
			// snmpIpLabel
			// 
			this.snmpIpLabel.Location = new System.Drawing.Point(4, 75);
			this.snmpIpLabel.Name = "snmpIpLabel";
			this.snmpIpLabel.Size = new System.Drawing.Size(150, 20);
			this.snmpIpLabel.TabIndex = 4;
			this.snmpIpLabel.Text = "SNMP Monitored Device:";
			// 
			// snmpIpTextBox
			// 
			this.snmpIpTextBox.Location = new System.Drawing.Point(160, 72);
			this.snmpIpTextBox.Name = "snmpIpTextBox";
			this.snmpIpTextBox.Size = new System.Drawing.Size(220, 20);
			this.snmpIpTextBox.TabIndex = 5;
			// 
			// communityLabel
			// 
			this.communityLabel.Location = new System.Drawing.Point(4, 101);
			this.communityLabel.Name = "communityLabel";
			this.communityLabel.Size = new System.Drawing.Size(150, 20);
			this.communityLabel.TabIndex = 6;
			this.communityLabel.Text = "SNMP Community:";
			// 
			// communityTextBox
			// 
			this.communityTextBox.Location = new System.Drawing.Point(160, 98);
			this.communityTextBox.Name = "communityTextBox";
			this.communityTextBox.Size = new System.Drawing.Size(220, 20);
			this.communityTextBox.TabIndex = 7;
			// 
			// propertiesPanel
			// 
			this.propertiesPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			| System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.propertiesPanel.AutoScroll = true;
			this.propertiesPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.propertiesPanel.Location = new System.Drawing.Point(12, 172);
			this.propertiesPanel.Name = "propertiesPanel";
			this.propertiesPanel.Size = new System.Drawing.Size(392, 260);
			this.propertiesPanel.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(248, 442);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.Location = new System.Drawing.Point(329, 442);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// EditDeviceForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(416, 477);
			this.Controls.Add(this.clientIdLabel);
			this.Controls.Add(this.clientIdTextBox);
			this.Controls.Add(this.networkGroupBox);
			this.Controls.Add(this.propertiesPanel);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.Name = "EditDeviceForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Insert Device";
			this.networkGroupBox.ResumeLayout(false);
			this.networkGroupBox.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Inserts or updates the device, then writes the column values. The form stays open when
		/// the connector reports a failure (it has already shown why).
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			Hashtable fields = new Hashtable();
			foreach (string label in _valueTextBoxes.Keys)
			{
				fields[label] = ((TextBox)_valueTextBoxes[label]).Text;
			}
			// Trimmed, so a new id typed as " pc1 " is saved as "pc1".
			string clientId = clientIdTextBox.Text.Trim();
			if (_clientId == null)
			{
				if (clientId.Length == 0)
				{
					ProXiUtil.ErrorDialog(this, "Insert Device", "Please enter the client ID of the new device.");
					return;
				}
				// The new device's customer and name come from the custom column boxes. A column
				// the table lacks gives null from the Hashtable.
				if (!_pc.AddVirtualClient(clientId, PutClient.NetworkDevice, masterComboBox.Text, pingIpTextBox.Text, snmpIpTextBox.Text,
					communityTextBox.Text, (string)fields[DbConnector.CustomerColumn], (string)fields[DbConnector.ClientNameColumn]))
					return;
			}
			else if (_isVirtual)
			{
				// Only the agent, the addresses and the community are passed. The last two
				// arguments are null.
				if (!_pc.UpdateVirtualClient(clientId, masterComboBox.Text, pingIpTextBox.Text, snmpIpTextBox.Text, communityTextBox.Text, null, null))
					return;
			}
			// Reached in all three modes, so for a device with an agent only the column values are
			// saved.
			if (!_pc.SetCustomClientData(clientId, fields))
				return;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
