/*
 * Lists every agent from the connector's update data in a grid, one row per agent with its
 * computer, gateway and status, and lets the user set or clear the update request for the selected
 * rows. Each row keeps the agent's client id in its Tag. SetRequest gathers those ids and sends
 * them with the chosen flag. It reloads the grid only when the connector reports success.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Updates of pre-1.6 agents, which their gateway hands out on request: shows each agent's
	/// state and queues or withdraws the request.
	/// </summary>
	public class UpdateForm2 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Indexed by the numeric value of the status, so its order must follow the status values.
		/// </summary>
		private static readonly string[] STATUS_NAMES = { "Updated", "Update Available", "Update Pending" };

		private System.Windows.Forms.DataGridView agentsDataGridView;
		private System.Windows.Forms.Button requestButton;
		private System.Windows.Forms.Button cancelRequestButton;
		private System.Windows.Forms.Button closeButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;

		public UpdateForm2(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			ProXiUtil.ModifyFormTitle(this, pc);
			LoadForm();
		}

		private void LoadForm()
		{
			agentsDataGridView.Rows.Clear();
			foreach (AgentUpdateData a in _pc.GetAgentUpdateData())
			{
				// An agent with no gateway id gets an empty gateway cell instead of a name lookup.
				int row = agentsDataGridView.Rows.Add(a.ComputerName, a.GatewayId == null ? "" : _pc.GetClientName(a.GatewayId), STATUS_NAMES[(int)a.Status]);
				// The client id rides on the row so that a selection can be turned back into
				// agents for SetRequest.
				agentsDataGridView.Rows[row].Tag = a.ClientId;
			}
		}

		private void SetRequest(bool update)
		{
			ArrayList clients = new ArrayList();
			foreach (DataGridViewRow row in agentsDataGridView.SelectedRows)
			{
				clients.Add(row.Tag);
			}
			if (_pc.SetUpdateAgentRequest(clients, update))
				LoadForm();
		}

		private void requestButton_Click(object sender, EventArgs e)
		{
			SetRequest(true);
		}

		private void cancelRequestButton_Click(object sender, EventArgs e)
		{
			SetRequest(false);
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
			this.agentsDataGridView = new System.Windows.Forms.DataGridView();
			this.requestButton = new System.Windows.Forms.Button();
			this.cancelRequestButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.agentsDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// agentsDataGridView
			// 
			this.agentsDataGridView.AllowUserToAddRows = false;
			this.agentsDataGridView.AllowUserToDeleteRows = false;
			this.agentsDataGridView.ColumnCount = 3;
			this.agentsDataGridView.Columns[0].HeaderText = "Computer";
			this.agentsDataGridView.Columns[0].Width = 160;
			this.agentsDataGridView.Columns[1].HeaderText = "Gateway";
			this.agentsDataGridView.Columns[1].Width = 160;
			this.agentsDataGridView.Columns[2].HeaderText = "Status";
			this.agentsDataGridView.Columns[2].Width = 120;
			this.agentsDataGridView.Location = new System.Drawing.Point(8, 8);
			this.agentsDataGridView.Name = "agentsDataGridView";
			this.agentsDataGridView.ReadOnly = true;
			this.agentsDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.agentsDataGridView.Size = new System.Drawing.Size(500, 300);
			// 
			// requestButton
			// 
			this.requestButton.Location = new System.Drawing.Point(8, 316);
			this.requestButton.Name = "requestButton";
			this.requestButton.Size = new System.Drawing.Size(110, 23);
			this.requestButton.Text = "&Request Update";
			this.requestButton.Click += new System.EventHandler(this.requestButton_Click);
			// 
			// cancelRequestButton
			// 
			this.cancelRequestButton.Location = new System.Drawing.Point(124, 316);
			this.cancelRequestButton.Name = "cancelRequestButton";
			this.cancelRequestButton.Size = new System.Drawing.Size(110, 23);
			this.cancelRequestButton.Text = "C&ancel Request";
			this.cancelRequestButton.Click += new System.EventHandler(this.cancelRequestButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(433, 316);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// UpdateForm2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(516, 347);
			this.Controls.Add(this.agentsDataGridView);
			this.Controls.Add(this.requestButton);
			this.Controls.Add(this.cancelRequestButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateForm2";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Manage Legacy (Pre 1.6) Updates";
			((System.ComponentModel.ISupportInitialize)(this.agentsDataGridView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
