/*
 * Lets the user set one status on many patch records at once. The constructor maps the command to
 * a StatusType, fills the customer list and loads one grid row per record, with hidden ClientID
 * and GUID cells, all selected. Choosing a customer narrows the selection to that customer's rows.
 * Ok sends the status for each selected row to the server.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Applies Approve, Decline or Ignore to the chosen patches: one row per computer and patch,
	/// all selected at first; picking a customer selects that customer's rows. Ok sets the
	/// status of each selected row on the server and closes with DialogResult.OK.
	/// </summary>
	public class PatchSelectionForm : System.Windows.Forms.Form
	{
		private ProXiConnector _pc;
		private ArrayList _patches;
		private StatusType _status;
		private System.Windows.Forms.Label promptLabel;
		private System.Windows.Forms.Label customerLabel;
		private System.Windows.Forms.ComboBox customerComboBox;
		private Xceed.Grid.GridControl patchGridControl;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.Column computerColumn;
		private Xceed.Grid.Column customerColumn;
		private Xceed.Grid.Column titleColumn;
		private Xceed.Grid.Column statusColumn;
		private Xceed.Grid.Column clientIdColumn;
		private Xceed.Grid.Column guidColumn;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// patches holds WindowsUpdatePatchData; command is "Approve", "Decline" or "Ignore".
		/// </summary>
		public PatchSelectionForm(ProXiConnector pc, ArrayList patches, string command, ArrayList customers)
		{
			InitializeComponent();
			_pc = pc;
			_patches = patches;
			// Any other command, including a differently cased "approve", becomes Ignored.
			if (command == "Approve") _status = StatusType.Approved;
			else if (command == "Decline") _status = StatusType.Declined;
			else _status = StatusType.Ignored;
			this.Text = command + " Patches";
			promptLabel.Text = "Select the computers on which to " + command.ToLower() + " the patches:";
			foreach (object customer in customers)
				customerComboBox.Items.Add(customer);
			// Runs after InitializeComponent because rows are filled by the column names set up
			// there.
			LoadPatches();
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
			this.promptLabel = new System.Windows.Forms.Label();
			this.customerLabel = new System.Windows.Forms.Label();
			this.customerComboBox = new System.Windows.Forms.ComboBox();
			this.patchGridControl = new Xceed.Grid.GridControl();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.computerColumn = new Xceed.Grid.Column();
			this.customerColumn = new Xceed.Grid.Column();
			this.titleColumn = new Xceed.Grid.Column();
			this.statusColumn = new Xceed.Grid.Column();
			this.clientIdColumn = new Xceed.Grid.Column();
			this.guidColumn = new Xceed.Grid.Column();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.patchGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			this.SuspendLayout();
			// 
			// promptLabel
			// 
			this.promptLabel.Location = new System.Drawing.Point(12, 9);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new System.Drawing.Size(400, 16);
			this.promptLabel.TabIndex = 0;
			// 
			// customerLabel
			// 
			this.customerLabel.AutoSize = true;
			this.customerLabel.Location = new System.Drawing.Point(12, 35);
			this.customerLabel.Name = "customerLabel";
			this.customerLabel.Size = new System.Drawing.Size(54, 13);
			this.customerLabel.TabIndex = 1;
			this.customerLabel.Text = "Customer:";
			// 
			// customerComboBox
			// 
			this.customerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.customerComboBox.Location = new System.Drawing.Point(80, 32);
			this.customerComboBox.Name = "customerComboBox";
			this.customerComboBox.Size = new System.Drawing.Size(220, 21);
			this.customerComboBox.TabIndex = 2;
			this.customerComboBox.SelectedIndexChanged += new System.EventHandler(this.customerComboBox_SelectedIndexChanged);
			// 
			// patchGridControl
			// 
			this.patchGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.patchGridControl.Columns.Add(this.computerColumn);
			this.patchGridControl.Columns.Add(this.customerColumn);
			this.patchGridControl.Columns.Add(this.titleColumn);
			this.patchGridControl.Columns.Add(this.statusColumn);
			this.patchGridControl.Columns.Add(this.clientIdColumn);
			this.patchGridControl.Columns.Add(this.guidColumn);
			this.patchGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.patchGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.patchGridControl.Location = new System.Drawing.Point(12, 60);
			this.patchGridControl.Name = "patchGridControl";
			this.patchGridControl.ReadOnly = true;
			this.patchGridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.patchGridControl.Size = new System.Drawing.Size(660, 300);
			this.patchGridControl.TabIndex = 3;
			// 
			// computerColumn
			// 
			this.computerColumn.VisibleIndex = 0;
			this.computerColumn.Width = 140;
			this.computerColumn.Initialize("Computer", typeof(string));
			// 
			// customerColumn
			// 
			this.customerColumn.VisibleIndex = 1;
			this.customerColumn.Width = 110;
			this.customerColumn.Initialize("Customer", typeof(string));
			// 
			// titleColumn
			// 
			this.titleColumn.VisibleIndex = 2;
			this.titleColumn.Width = 300;
			this.titleColumn.Initialize("Patch", typeof(string));
			// 
			// statusColumn
			// 
			this.statusColumn.VisibleIndex = 3;
			this.statusColumn.Width = 90;
			this.statusColumn.Initialize("Status", typeof(string));
			// 
			// clientIdColumn
			// 
			this.clientIdColumn.Visible = false;
			this.clientIdColumn.VisibleIndex = 4;
			this.clientIdColumn.Initialize("ClientID", typeof(string));
			// 
			// guidColumn
			// 
			this.guidColumn.Visible = false;
			this.guidColumn.VisibleIndex = 5;
			this.guidColumn.Initialize("GUID", typeof(string));
			// 
			// okButton
			// 
			this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.okButton.Location = new System.Drawing.Point(516, 370);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "&Ok";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(597, 370);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "&Cancel";
			// 
			// PatchSelectionForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(684, 405);
			this.Controls.Add(this.promptLabel);
			this.Controls.Add(this.customerLabel);
			this.Controls.Add(this.customerComboBox);
			this.Controls.Add(this.patchGridControl);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.MinimizeBox = false;
			this.Name = "PatchSelectionForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.patchGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private void LoadPatches()
		{
			Hashtable names = _pc.GetClientIdtoClientNameLookup();
			// The finally block makes EndInit run even if filling a row throws.
			patchGridControl.BeginInit();
			try
			{
				foreach (WindowsUpdatePatchData patch in _patches)
				{
					DataRow row = patchGridControl.DataRows.AddNew();
					// A client id missing from the lookup gives null, so the raw id is shown
					// instead.
					string name = (string)names[patch.ClientId];
					row.Cells["Computer"].Value = (name == null) ? patch.ClientId : name;
					row.Cells["Customer"].Value = patch.Customer;
					row.Cells["Patch"].Value = patch.Title;
					row.Cells["Status"].Value = ProXiUtil.GetPatchStatusString(patch.Status);
					// The hidden ClientID and GUID cells carry the keys okButton_Click sends back,
					// since Computer may hold only a display name.
					row.Cells["ClientID"].Value = patch.ClientId;
					row.Cells["GUID"].Value = patch.Guid;
					row.EndEdit();
				}
			}
			finally
			{
				patchGridControl.EndInit();
			}
			// The empty customer selects every row.
			SelectCustomer("");
		}

		/// <summary>
		/// Selects the rows of that customer; an empty customer selects every row.
		/// </summary>
		private void SelectCustomer(string customer)
		{
			patchGridControl.SelectedRows.Clear();
			foreach (DataRow row in patchGridControl.DataRows)
			{
				// Equals compares exactly and with case, so "Acme" does not select rows of "acme".
				if (customer.Length == 0 || customer.Equals(row.Cells["Customer"].Value))
					patchGridControl.SelectedRows.Add(row);
			}
		}

		private void customerComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Trimming means a name of only spaces becomes empty and selects every row again.
			SelectCustomer(customerComboBox.Text.Trim());
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			foreach (Row row in patchGridControl.SelectedRows)
			{
				// Only CellRows have cells to read, so any other selected row is skipped.
				if (!(row is CellRow)) continue;
				CellRow cellRow = (CellRow)row;
				// Each selected row makes its own server call. An exception ends the loop with
				// earlier rows already updated and the form still open.
				_pc.UpdateWindowsUpdatePatchStatus(_pc.DepartmentId, (string)cellRow.Cells["Customer"].Value,
					(string)cellRow.Cells["ClientID"].Value, (string)cellRow.Cells["GUID"].Value, _status);
			}
			// Returns OK to the caller of ShowDialog.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
