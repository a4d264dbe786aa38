/*
 * Lists the update record of each computer for the component picked in the combo box, lists the
 * stored patches for it, and writes a new update time to the selected rows. Each update row
 * carries its UpdateData in Tag; SaveSelected edits that object and passes it to
 * SaveComponentUpdate. After each save LoadForm refills both grids from the connector.
 */
using System;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Patch;
using MeldeTo.Util;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Updates of the 1.6 components (agents, gateways and their updaters): shows each computer's
	/// version against the stored patches and schedules or cancels its update.
	/// </summary>
	public class UpdateForm16 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Indexed by the combo box's SelectedIndex, so the order must match its items: Agent,
		/// Agent Updater, Gateway, Gateway Updater.
		/// </summary>
		private static readonly string[] COMPONENTS = { AddPatch.AgentComponentId, AddPatch.AgentUpdaterComponentId, AddPatch.GatewayComponentId, AddPatch.GatewayUpdaterComponentId };

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox componentComboBox;
		private System.Windows.Forms.DataGridView updatesDataGridView;
		private System.Windows.Forms.DataGridView patchesDataGridView;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.DateTimePicker updateTimePicker;
		private System.Windows.Forms.Button scheduleButton;
		private System.Windows.Forms.Button cancelUpdateButton;
		private System.Windows.Forms.Button closeButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;

		public UpdateForm16(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			ProXiUtil.ModifyFormTitle(this, pc);
			// Setting the index raises SelectedIndexChanged, which runs the first LoadForm. It
			// must come after _pc is assigned, or LoadForm would call through a null connector.
			componentComboBox.SelectedIndex = 0;
		}

		private void LoadForm()
		{
			string componentId = COMPONENTS[componentComboBox.SelectedIndex];
			updatesDataGridView.Rows.Clear();
			foreach (UpdateData u in _pc.GetComponentUpdates(componentId))
			{
				// Rows.Add returns the new row's index, used for the Tag below. The stored update
				// time is shown in local time, and is blank when no update is scheduled.
				int row = updatesDataGridView.Rows.Add(_pc.GetClientName(u.ClientId), u.CustomerId, u.ComponentOs, u.ComponentType, u.Version,
					u.UpdateAvailable ? "Yes" : "No", u.UpdateScheduled ? _pc.ServerToLocalTime(u.UpdateTime).ToString() : "");
				updatesDataGridView.Rows[row].Tag = u;
			}
			patchesDataGridView.Rows.Clear();
			foreach (PatchData p in _pc.GetComponentPatches(componentId))
			{
				patchesDataGridView.Rows.Add(p.FileId, p.ComponentOs, p.ComponentType, p.Notes);
			}
		}

		/// <summary>
		/// Stores the given update time (NOT_SET cancels) for every selected computer.
		/// </summary>
		private void SaveSelected(DateTime updateTime)
		{
			// The loop stops at the first failed save. Rows before it keep the new time and the
			// rest are left unchanged. The reload below still runs and shows that state.
			foreach (DataGridViewRow row in updatesDataGridView.SelectedRows)
			{
				UpdateData u = (UpdateData)row.Tag;
				u.UpdateTime = updateTime;
				if (!_pc.SaveComponentUpdate(u))
					break;
			}
			LoadForm();
		}

		private void componentComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadForm();
		}

		private void scheduleButton_Click(object sender, EventArgs e)
		{
			// The picker holds local time, so it is converted to server time for storage; LoadForm
			// converts it back for display.
			SaveSelected(_pc.LocalToServerTime(updateTimePicker.Value));
		}

		private void cancelUpdateButton_Click(object sender, EventArgs e)
		{
			SaveSelected(DbUtil.NOT_SET);
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.componentComboBox = new System.Windows.Forms.ComboBox();
			this.updatesDataGridView = new System.Windows.Forms.DataGridView();
			this.patchesDataGridView = new System.Windows.Forms.DataGridView();
			this.label2 = new System.Windows.Forms.Label();
			this.updateTimePicker = new System.Windows.Forms.DateTimePicker();
			this.scheduleButton = new System.Windows.Forms.Button();
			this.cancelUpdateButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.updatesDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.patchesDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 20);
			this.label1.Text = "Component:";
			// 
			// componentComboBox
			// 
			this.componentComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.componentComboBox.Items.AddRange(new object[] { "Agent", "Agent Updater", "Gateway", "Gateway Updater" });
			this.componentComboBox.Location = new System.Drawing.Point(80, 8);
			this.componentComboBox.Name = "componentComboBox";
			this.componentComboBox.Size = new System.Drawing.Size(160, 21);
			this.componentComboBox.SelectedIndexChanged += new System.EventHandler(this.componentComboBox_SelectedIndexChanged);
			// 
			// updatesDataGridView
			// 
			this.updatesDataGridView.AllowUserToAddRows = false;
			this.updatesDataGridView.AllowUserToDeleteRows = false;
			this.updatesDataGridView.ColumnCount = 7;
			this.updatesDataGridView.Columns[0].HeaderText = "Computer";
			this.updatesDataGridView.Columns[1].HeaderText = "Customer";
			this.updatesDataGridView.Columns[2].HeaderText = "OS";
			this.updatesDataGridView.Columns[3].HeaderText = "Type";
			this.updatesDataGridView.Columns[4].HeaderText = "Version";
			this.updatesDataGridView.Columns[5].HeaderText = "Update Available";
			this.updatesDataGridView.Columns[6].HeaderText = "Update Scheduled";
			this.updatesDataGridView.Location = new System.Drawing.Point(8, 36);
			this.updatesDataGridView.Name = "updatesDataGridView";
			this.updatesDataGridView.ReadOnly = true;
			this.updatesDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.updatesDataGridView.Size = new System.Drawing.Size(660, 250);
			// 
			// patchesDataGridView
			// 
			this.patchesDataGridView.AllowUserToAddRows = false;
			this.patchesDataGridView.AllowUserToDeleteRows = false;
			this.patchesDataGridView.ColumnCount = 4;
			this.patchesDataGridView.Columns[0].HeaderText = "Patch";
			this.patchesDataGridView.Columns[1].HeaderText = "OS";
			this.patchesDataGridView.Columns[2].HeaderText = "Type";
			this.patchesDataGridView.Columns[3].HeaderText = "Notes";
			this.patchesDataGridView.Columns[3].Width = 350;
			this.patchesDataGridView.Location = new System.Drawing.Point(8, 292);
			this.patchesDataGridView.Name = "patchesDataGridView";
			this.patchesDataGridView.ReadOnly = true;
			this.patchesDataGridView.Size = new System.Drawing.Size(660, 110);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 413);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(70, 20);
			this.label2.Text = "Update at:";
			// 
			// updateTimePicker
			// 
			this.updateTimePicker.CustomFormat = "yyyy-MM-dd HH:mm";
			this.updateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.updateTimePicker.Location = new System.Drawing.Point(80, 410);
			this.updateTimePicker.Name = "updateTimePicker";
			this.updateTimePicker.Size = new System.Drawing.Size(130, 20);
			// 
			// scheduleButton
			// 
			this.scheduleButton.Location = new System.Drawing.Point(220, 409);
			this.scheduleButton.Name = "scheduleButton";
			this.scheduleButton.Size = new System.Drawing.Size(110, 23);
			this.scheduleButton.Text = "&Schedule Update";
			this.scheduleButton.Click += new System.EventHandler(this.scheduleButton_Click);
			// 
			// cancelUpdateButton
			// 
			this.cancelUpdateButton.Location = new System.Drawing.Point(336, 409);
			this.cancelUpdateButton.Name = "cancelUpdateButton";
			this.cancelUpdateButton.Size = new System.Drawing.Size(110, 23);
			this.cancelUpdateButton.Text = "C&ancel Update";
			this.cancelUpdateButton.Click += new System.EventHandler(this.cancelUpdateButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(593, 409);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// UpdateForm16
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(676, 440);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.componentComboBox);
			this.Controls.Add(this.updatesDataGridView);
			this.Controls.Add(this.patchesDataGridView);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.updateTimePicker);
			this.Controls.Add(this.scheduleButton);
			this.Controls.Add(this.cancelUpdateButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateForm16";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Manage Updates";
			((System.ComponentModel.ISupportInitialize)(this.updatesDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.patchesDataGridView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
