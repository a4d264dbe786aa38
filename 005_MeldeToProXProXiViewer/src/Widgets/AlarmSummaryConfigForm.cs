/*
 * Shows a read-only list of computer names with their IDs and two numeric threshold boxes; the
 * caller builds it with the current values, shows it, and on OK reads the edited thresholds back
 * through the two getters. OK and Cancel close the form only through their DialogResult settings,
 * with no handlers of their own.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Widgets
{
	/// <summary>
	/// The detail of a dashboard tile: the computers alarming in its column, and the thresholds
	/// (number of alarming computers) at which the tile turns red and yellow. OK keeps the
	/// thresholds shown, read back through getRedThresh and getYellowThresh.
	/// </summary>
	public class AlarmSummaryConfigForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView computersListView;
		private System.Windows.Forms.ColumnHeader computerColumnHeader;
		private System.Windows.Forms.ColumnHeader idColumnHeader;
		private System.Windows.Forms.Label redLabel;
		private System.Windows.Forms.NumericUpDown redNumericUpDown;
		private System.Windows.Forms.Label yellowLabel;
		private System.Windows.Forms.NumericUpDown yellowNumericUpDown;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		/// <param name="ids">Client IDs of the alarming computers.</param>
		/// <param name="computerNames">Their names, in the same order.</param>
		/// <param name="icon">The window's icon; null keeps the default.</param>
		public AlarmSummaryConfigForm(ProXiConnector pc, string title, ArrayList ids, ArrayList computerNames, int red, int yellow, Icon icon)
		{
			InitializeComponent();
			this.Text = title;
			ProXiUtil.ModifyFormTitle(this, pc);
			if (icon != null)
				this.Icon = icon;
			// The loop runs on ids.Count, so computerNames must hold at least as many entries; the
			// "" + prefix turns a null entry into an empty cell instead of throwing.
			for (int i = 0; i < ids.Count; i++)
				computersListView.Items.Add(new ListViewItem(new string[] { "" + computerNames[i], "" + ids[i] }));
			// Negative thresholds are raised to 0, the boxes' minimum; a value above 100000, their
			// Maximum, would make the Value setter throw.
			redNumericUpDown.Value = Math.Max(red, 0);
			yellowNumericUpDown.Value = Math.Max(yellow, 0);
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
			this.computersListView = new System.Windows.Forms.ListView();
			this.computerColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.idColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.redLabel = new System.Windows.Forms.Label();
			this.redNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.yellowLabel = new System.Windows.Forms.Label();
			this.yellowNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.redNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.yellowNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// computersListView
			// 
			this.computersListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.computerColumnHeader,
			this.idColumnHeader});
			this.computersListView.FullRowSelect = true;
			this.computersListView.Location = new System.Drawing.Point(12, 12);
			this.computersListView.Name = "computersListView";
			this.computersListView.Size = new System.Drawing.Size(360, 200);
			this.computersListView.TabIndex = 0;
			this.computersListView.View = System.Windows.Forms.View.Details;
			// 
			// computerColumnHeader
			// 
			this.computerColumnHeader.Text = "Computer";
			this.computerColumnHeader.Width = 200;
			// 
			// idColumnHeader
			// 
			this.idColumnHeader.Text = "ID";
			this.idColumnHeader.Width = 150;
			// 
			// redLabel
			// 
			this.redLabel.Location = new System.Drawing.Point(12, 226);
			this.redLabel.Name = "redLabel";
			this.redLabel.Size = new System.Drawing.Size(250, 20);
			this.redLabel.TabIndex = 1;
			this.redLabel.Text = "Red when this many computers alarm:";
			// 
			// redNumericUpDown
			// 
			this.redNumericUpDown.Location = new System.Drawing.Point(292, 224);
			this.redNumericUpDown.Maximum = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.redNumericUpDown.Name = "redNumericUpDown";
			this.redNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.redNumericUpDown.TabIndex = 2;
			// 
			// yellowLabel
			// 
			this.yellowLabel.Location = new System.Drawing.Point(12, 254);
			this.yellowLabel.Name = "yellowLabel";
			this.yellowLabel.Size = new System.Drawing.Size(250, 20);
			this.yellowLabel.TabIndex = 3;
			this.yellowLabel.Text = "Yellow when this many computers alarm:";
			// 
			// yellowNumericUpDown
			// 
			this.yellowNumericUpDown.Location = new System.Drawing.Point(292, 252);
			this.yellowNumericUpDown.Maximum = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.yellowNumericUpDown.Name = "yellowNumericUpDown";
			this.yellowNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.yellowNumericUpDown.TabIndex = 4;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(216, 288);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 5;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(297, 288);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 6;
			this.cancelButton.Text = "Cancel";
			// 
			// AlarmSummaryConfigForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(384, 323);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.yellowNumericUpDown);
			this.Controls.Add(this.yellowLabel);
			this.Controls.Add(this.redNumericUpDown);
			this.Controls.Add(this.redLabel);
			this.Controls.Add(this.computersListView);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AlarmSummaryConfigForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			((System.ComponentModel.ISupportInitialize)(this.redNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.yellowNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public int getRedThresh()
		{
			// Reads whatever the box holds when called, so check for OK after ShowDialog returns;
			// after Cancel it still gives the edited value.
			return (int)redNumericUpDown.Value;
		}

		public int getYellowThresh()
		{
			return (int)yellowNumericUpDown.Value;
		}
	}
}
