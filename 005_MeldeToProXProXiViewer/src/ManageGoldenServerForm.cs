/*
 * Fetches snapshots through the connector for the user's customer id and lists them in the upper
 * grid, each row keeping its `GoldenServerData` in `Tag`. Selecting exactly one row lists its
 * subsystems' fields, sorted by key, in the lower grid. Remove deletes the selected snapshots one
 * at a time, stops at the first failure and then reloads the whole list.
 */
using System;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Profile snapshots of the department (of the user's customer when restricted): lists them,
	/// shows the selected one's profile and removes snapshots.
	/// </summary>
	public class ManageGoldenServerForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.DataGridView snapshotsDataGridView;
		private System.Windows.Forms.DataGridView profileDataGridView;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button closeButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;

		public ManageGoldenServerForm(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			ProXiUtil.ModifyFormTitle(this, pc);
			LoadForm();
		}

		private void LoadForm()
		{
			snapshotsDataGridView.Rows.Clear();
			foreach (GoldenServerData gs in _pc.GetGoldenServers(UserManager.GetCustomerID()))
			{
				// When no client name is found, the raw `CreatedFrom` value is shown instead.
				string from = _pc.GetClientName(gs.CreatedFrom);
				int row = snapshotsDataGridView.Rows.Add(gs.GoldenServerId, from == null ? gs.CreatedFrom : from, _pc.ServerToLocalTime(gs.UpdateTime).ToString());
				snapshotsDataGridView.Rows[row].Tag = gs;
			}
			// No row is preselected after a reload, and the profile grid starts empty until the
			// user picks one.
			snapshotsDataGridView.ClearSelection();
			profileDataGridView.Rows.Clear();
		}

		private void snapshotsDataGridView_SelectionChanged(object sender, EventArgs e)
		{
			profileDataGridView.Rows.Clear();
			// With several rows or none selected, the profile grid stays empty, since only one
			// profile is shown at a time.
			if (snapshotsDataGridView.SelectedRows.Count != 1 || snapshotsDataGridView.SelectedRows[0].Tag == null)
				return;
			foreach (SubsystemData sub in ((GoldenServerData)snapshotsDataGridView.SelectedRows[0].Tag).SubsystemData)
			{
				foreach (string field in ProXiUtil.SortKeys(sub.Fields.Keys))
				{
					profileDataGridView.Rows.Add(sub.Type.ToString(), sub.Name, field, sub[field]);
				}
			}
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			if (snapshotsDataGridView.SelectedRows.Count == 0)
			{
				ProXiUtil.ErrorDialog(this, "No Profile Snapshot Selected", "Please select the profile snapshots to remove.");
				return;
			}
			if (MessageBox.Show(this, "Remove the selected profile snapshots?", "Confirm", MessageBoxButtons.OKCancel) != DialogResult.OK)
				return;
			foreach (DataGridViewRow row in snapshotsDataGridView.SelectedRows)
			{
				// Rows after a failed removal are not attempted; the reload then shows whatever
				// snapshots remain.
				if (!_pc.RemoveGoldenServerData(((GoldenServerData)row.Tag).GoldenServerId))
					break;
			}
			LoadForm();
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
			this.snapshotsDataGridView = new System.Windows.Forms.DataGridView();
			this.profileDataGridView = new System.Windows.Forms.DataGridView();
			this.removeButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.snapshotsDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.profileDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// snapshotsDataGridView
			// 
			this.snapshotsDataGridView.AllowUserToAddRows = false;
			this.snapshotsDataGridView.AllowUserToDeleteRows = false;
			this.snapshotsDataGridView.ColumnCount = 3;
			this.snapshotsDataGridView.Columns[0].HeaderText = "Profile Snapshot";
			this.snapshotsDataGridView.Columns[0].Width = 180;
			this.snapshotsDataGridView.Columns[1].HeaderText = "Created From";
			this.snapshotsDataGridView.Columns[1].Width = 160;
			this.snapshotsDataGridView.Columns[2].HeaderText = "Updated";
			this.snapshotsDataGridView.Columns[2].Width = 140;
			this.snapshotsDataGridView.Location = new System.Drawing.Point(8, 8);
			this.snapshotsDataGridView.Name = "snapshotsDataGridView";
			this.snapshotsDataGridView.ReadOnly = true;
			this.snapshotsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.snapshotsDataGridView.Size = new System.Drawing.Size(560, 160);
			this.snapshotsDataGridView.SelectionChanged += new System.EventHandler(this.snapshotsDataGridView_SelectionChanged);
			// 
			// profileDataGridView
			// 
			this.profileDataGridView.AllowUserToAddRows = false;
			this.profileDataGridView.AllowUserToDeleteRows = false;
			this.profileDataGridView.ColumnCount = 4;
			this.profileDataGridView.Columns[0].HeaderText = "Subsystem";
			this.profileDataGridView.Columns[1].HeaderText = "Name";
			this.profileDataGridView.Columns[1].Width = 160;
			this.profileDataGridView.Columns[2].HeaderText = "Field";
			this.profileDataGridView.Columns[3].HeaderText = "Value";
			this.profileDataGridView.Columns[3].Width = 160;
			this.profileDataGridView.Location = new System.Drawing.Point(8, 174);
			this.profileDataGridView.Name = "profileDataGridView";
			this.profileDataGridView.ReadOnly = true;
			this.profileDataGridView.Size = new System.Drawing.Size(560, 220);
			// 
			// removeButton
			// 
			this.removeButton.Location = new System.Drawing.Point(8, 402);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(75, 23);
			this.removeButton.Text = "&Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(493, 402);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// ManageGoldenServerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(576, 433);
			this.Controls.Add(this.snapshotsDataGridView);
			this.Controls.Add(this.profileDataGridView);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageGoldenServerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Manage Profile Snapshots";
			((System.ComponentModel.ISupportInitialize)(this.snapshotsDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.profileDataGridView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
