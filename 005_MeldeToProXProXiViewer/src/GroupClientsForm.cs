/*
 * The constructor builds the column list from the connector's custom column labels, drops the
 * customer column, adds the configuration group column and sorts the list. Choosing a column loads
 * the values it already holds into the value box. OK then sends the selected ids, the column and
 * the typed value to SetCustomClientData in one call and closes the form.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Fills one cell (a custom column or the monitoring group) with the same value for every
	/// selected device. The customer column is not offered, since it cannot be set in bulk.
	/// </summary>
	public class GroupClientsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label devicesLabel;
		private System.Windows.Forms.Label columnLabel;
		private System.Windows.Forms.ComboBox columnComboBox;
		private System.Windows.Forms.Label valueLabel;
		private System.Windows.Forms.ComboBox valueComboBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;
		private ArrayList _clientIds;

		public GroupClientsForm(ProXiConnector pc, ArrayList clientIds)
		{
			InitializeComponent();
			_pc = pc;
			_clientIds = clientIds;
			devicesLabel.Text = "Selected devices: " + clientIds.Count;
			ArrayList columns = new ArrayList(_pc.GetCustomColumnLabels());
			// ArrayList.Remove does nothing if the connector lists no customer column.
			columns.Remove(DbConnector.CustomerColumn);
			columns.Add(DbConnector.ConfigurationGroupColumn);
			// Sorted after the group column is added, so that column takes its alphabetical place
			// instead of sitting last.
			columns.Sort();
			columnComboBox.Items.AddRange(columns.ToArray());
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
			this.devicesLabel = new System.Windows.Forms.Label();
			this.columnLabel = new System.Windows.Forms.Label();
			this.columnComboBox = new System.Windows.Forms.ComboBox();
			this.valueLabel = new System.Windows.Forms.Label();
			this.valueComboBox = new System.Windows.Forms.ComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// devicesLabel
			// 
			this.devicesLabel.Location = new System.Drawing.Point(12, 9);
			this.devicesLabel.Name = "devicesLabel";
			this.devicesLabel.Size = new System.Drawing.Size(276, 20);
			this.devicesLabel.TabIndex = 0;
			// 
			// columnLabel
			// 
			this.columnLabel.Location = new System.Drawing.Point(12, 39);
			this.columnLabel.Name = "columnLabel";
			this.columnLabel.Size = new System.Drawing.Size(60, 20);
			this.columnLabel.TabIndex = 1;
			this.columnLabel.Text = "Column:";
			// 
			// columnComboBox
			// 
			this.columnComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.columnComboBox.Location = new System.Drawing.Point(78, 36);
			this.columnComboBox.Name = "columnComboBox";
			this.columnComboBox.Size = new System.Drawing.Size(210, 21);
			this.columnComboBox.TabIndex = 2;
			this.columnComboBox.SelectedIndexChanged += new System.EventHandler(this.columnComboBox_SelectedIndexChanged);
			// 
			// valueLabel
			// 
			this.valueLabel.Location = new System.Drawing.Point(12, 69);
			this.valueLabel.Name = "valueLabel";
			this.valueLabel.Size = new System.Drawing.Size(60, 20);
			this.valueLabel.TabIndex = 3;
			this.valueLabel.Text = "Value:";
			// 
			// valueComboBox
			// 
			this.valueComboBox.Location = new System.Drawing.Point(78, 66);
			this.valueComboBox.Name = "valueComboBox";
			this.valueComboBox.Size = new System.Drawing.Size(210, 21);
			this.valueComboBox.TabIndex = 4;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(132, 100);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "&OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(213, 100);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "&Cancel";
			// 
			// GroupClientsForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(300, 135);
			this.Controls.Add(this.devicesLabel);
			this.Controls.Add(this.columnLabel);
			this.Controls.Add(this.columnComboBox);
			this.Controls.Add(this.valueLabel);
			this.Controls.Add(this.valueComboBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GroupClientsForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Fill Cells";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Offers the values the column already holds; another value can still be typed.
		/// </summary>
		private void columnComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			valueComboBox.Items.Clear();
			// A null result leaves the list empty. The box keeps the default editable drop-down
			// style, so any value can still be typed.
			string[] values = _pc.GetGroupSubItems((string)columnComboBox.SelectedItem);
			if (values != null)
				valueComboBox.Items.AddRange(values);
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Only the column is checked. An empty value box fills every selected cell with an
			// empty string.
			if (columnComboBox.SelectedItem == null)
			{
				ProXiUtil.ErrorDialog(this, "Fill Cells", "Please select the column to fill.");
				return;
			}
			_pc.SetCustomClientData(_clientIds, (string)columnComboBox.SelectedItem, valueComboBox.Text);
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
