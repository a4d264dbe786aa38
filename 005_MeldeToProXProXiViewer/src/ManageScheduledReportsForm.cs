/*
 * Loads the report names from the connector. Selecting a report rebuilds the grid from the
 * department's customer group plus any customer that already has a delivery for that report. Each
 * row's Enabled and Email values are kept as one string in `_loaded`, keyed by customer. Save
 * compares every row with that string, sends only the differing rows through `SetReportDelivery`
 * and then updates `_loaded`, so pressing Save again sends nothing. Adding a report stores the
 * name and reloads the list with that name selected.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Editors;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Delivery options of the reports the server mails out: per report, whether it goes to each
	/// customer of the department and to which address. Save writes the rows changed since the
	/// report was loaded; Add Report... registers a new report name.
	/// </summary>
	public class ManageScheduledReportsForm : System.Windows.Forms.Form
	{
		private ProXiConnector _pc;
		// customer -> enabled and email as loaded, to find the changed rows
		private Hashtable _loaded = new Hashtable();
		private System.Windows.Forms.Label reportLabel;
		private System.Windows.Forms.ComboBox reportComboBox;
		private System.Windows.Forms.Button addReportButton;
		private Xceed.Grid.GridControl deliveryGridControl;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.Column customerColumn;
		private Xceed.Grid.Column enabledColumn;
		private Xceed.Grid.Column emailColumn;
		private Xceed.Grid.Editors.GridComboBox enabledComboBox;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button closeButton;
		private System.ComponentModel.IContainer components = null;

		public ManageScheduledReportsForm(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			LoadReportNames(null);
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
			this.reportLabel = new System.Windows.Forms.Label();
			this.reportComboBox = new System.Windows.Forms.ComboBox();
			this.addReportButton = new System.Windows.Forms.Button();
			this.deliveryGridControl = new Xceed.Grid.GridControl();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.customerColumn = new Xceed.Grid.Column();
			this.enabledColumn = new Xceed.Grid.Column();
			this.emailColumn = new Xceed.Grid.Column();
			this.enabledComboBox = new Xceed.Grid.Editors.GridComboBox();
			this.saveButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.deliveryGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			this.SuspendLayout();
			// 
			// reportLabel
			// 
			this.reportLabel.AutoSize = true;
			this.reportLabel.Location = new System.Drawing.Point(12, 15);
			this.reportLabel.Name = "reportLabel";
			this.reportLabel.Size = new System.Drawing.Size(42, 13);
			this.reportLabel.TabIndex = 0;
			this.reportLabel.Text = "Report:";
			// 
			// reportComboBox
			// 
			this.reportComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.reportComboBox.Location = new System.Drawing.Point(60, 12);
			this.reportComboBox.Name = "reportComboBox";
			this.reportComboBox.Size = new System.Drawing.Size(300, 21);
			this.reportComboBox.TabIndex = 1;
			this.reportComboBox.SelectedIndexChanged += new System.EventHandler(this.reportComboBox_SelectedIndexChanged);
			// 
			// addReportButton
			// 
			this.addReportButton.Location = new System.Drawing.Point(366, 11);
			this.addReportButton.Name = "addReportButton";
			this.addReportButton.Size = new System.Drawing.Size(95, 23);
			this.addReportButton.TabIndex = 2;
			this.addReportButton.Text = "&Add Report...";
			this.addReportButton.Click += new System.EventHandler(this.addReportButton_Click);
			// 
			// deliveryGridControl
			// 
			this.deliveryGridControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
				| System.Windows.Forms.AnchorStyles.Left)
				| System.Windows.Forms.AnchorStyles.Right)));
			this.deliveryGridControl.Columns.Add(this.customerColumn);
			this.deliveryGridControl.Columns.Add(this.enabledColumn);
			this.deliveryGridControl.Columns.Add(this.emailColumn);
			this.deliveryGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.deliveryGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.deliveryGridControl.Location = new System.Drawing.Point(12, 42);
			this.deliveryGridControl.Name = "deliveryGridControl";
			this.deliveryGridControl.Size = new System.Drawing.Size(560, 300);
			this.deliveryGridControl.TabIndex = 3;
			// 
			// customerColumn
			// 
			this.customerColumn.ReadOnly = true;
			this.customerColumn.VisibleIndex = 0;
			this.customerColumn.Width = 180;
			this.customerColumn.Initialize("Customer", typeof(string));
			// 
			// enabledColumn
			// 
			this.enabledColumn.CellEditor = this.enabledComboBox;
			this.enabledColumn.VisibleIndex = 1;
			this.enabledColumn.Width = 70;
			this.enabledColumn.Initialize("Enabled", typeof(string));
			// 
			// emailColumn
			// 
			this.emailColumn.VisibleIndex = 2;
			this.emailColumn.Width = 280;
			this.emailColumn.Initialize("Email", typeof(string));
			// 
			// enabledComboBox
			// 
			this.enabledComboBox.Items.AddRange(new object[] {
			"Yes",
			"No"});
			// 
			// saveButton
			// 
			this.saveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.saveButton.Location = new System.Drawing.Point(416, 352);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.TabIndex = 4;
			this.saveButton.Text = "&Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(497, 352);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 5;
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// ManageScheduledReportsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(584, 387);
			this.Controls.Add(this.reportLabel);
			this.Controls.Add(this.reportComboBox);
			this.Controls.Add(this.addReportButton);
			this.Controls.Add(this.deliveryGridControl);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.closeButton);
			this.Name = "ManageScheduledReportsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Manage Scheduled Reports";
			((System.ComponentModel.ISupportInitialize)(this.deliveryGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Fills the report list and selects the given name, or the first one.
		/// </summary>
		private void LoadReportNames(string select)
		{
			reportComboBox.Items.Clear();
			List<string> names = _pc.GetReportDeliveryNames();
			if (names != null)
			{
				foreach (string name in names)
					reportComboBox.Items.Add(name);
			}
			// A name missing from the list gives -1, which is below `Count` and clears the
			// selection. With a null name and an empty list, 0 is not below 0, so nothing is
			// selected. Setting an index loads that report's deliveries through
			// `reportComboBox_SelectedIndexChanged`.
			int index = (select == null) ? 0 : reportComboBox.Items.IndexOf(select);
			if (index < reportComboBox.Items.Count) reportComboBox.SelectedIndex = index;
		}

		/// <summary>
		/// One row per customer of the department, plus any other customer the report already
		/// goes to.
		/// </summary>
		private void LoadDeliveries()
		{
			string report = reportComboBox.Text;
			Hashtable deliveries = new Hashtable();
			ArrayList customers = new ArrayList();
			// Customer names are the sub-items of the "By Customer" group; a null result just
			// leaves the list to the existing deliveries.
			string[] groupCustomers = _pc.GetGroupSubItems("By Customer");
			if (groupCustomers != null) customers.AddRange(groupCustomers);
			List<ReportDeliveryData> list = _pc.GetReportDelivery(report, _pc.DepartmentId, null);
			if (list != null)
			{
				foreach (ReportDeliveryData delivery in list)
				{
					// Deliveries are keyed by customer id; if a customer appears twice, the later
					// entry wins and the customer is listed once.
					deliveries[delivery.CustomerId] = delivery;
					if (!customers.Contains(delivery.CustomerId)) customers.Add(delivery.CustomerId);
				}
			}
			customers.Sort();

			_loaded.Clear();
			// The try/finally ensures the grid leaves init mode even if filling a row throws.
			deliveryGridControl.BeginInit();
			try
			{
				deliveryGridControl.DataRows.Clear();
				foreach (string customer in customers)
				{
					ReportDeliveryData delivery = (ReportDeliveryData)deliveries[customer];
					DataRow row = deliveryGridControl.DataRows.AddNew();
					row.Cells["Customer"].Value = customer;
					// A customer with no delivery shows "No" and an empty email.
					row.Cells["Enabled"].Value = (delivery != null && delivery.Enabled) ? "Yes" : "No";
					row.Cells["Email"].Value = (delivery == null) ? "" : delivery.Email;
					row.EndEdit();
					// Taken after `EndEdit`, so the stored state matches the values committed to
					// the row.
					_loaded[customer] = RowState(row);
				}
			}
			finally
			{
				deliveryGridControl.EndInit();
			}
		}

		private static string RowState(CellRow row)
		{
			// Joins the two cells with a newline; for example, "Yes" with an empty email gives
			// "Yes\n". A null cell value adds nothing.
			return row.Cells["Enabled"].Value + "\n" + row.Cells["Email"].Value;
		}

		private void reportComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			LoadDeliveries();
		}

		private void addReportButton_Click(object sender, EventArgs e)
		{
			InputDialog dlg = new InputDialog("Add Report", "Report Name:", "");
			if (dlg.ShowDialog(this) != DialogResult.OK) return;
			string name = dlg.GetResult().Trim();
			// An empty or whitespace-only name is ignored.
			if (name.Length == 0) return;
			_pc.SetReportDeliveryName(name);
			LoadReportNames(name);
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			string report = reportComboBox.Text;
			// With no report selected, `Text` is empty and nothing is saved.
			if (report.Length == 0) return;
			foreach (DataRow row in deliveryGridControl.DataRows)
			{
				string customer = (string)row.Cells["Customer"].Value;
				string state = RowState(row);
				// A customer missing from `_loaded` yields null, so `Equals` fails and the row is
				// saved.
				if (state.Equals(_loaded[customer])) continue;
				// Enabled is true only for exactly "Yes". `_loaded` is then updated, so a repeated
				// Save skips this row.
				_pc.SetReportDelivery(report, _pc.DepartmentId, customer, "Yes".Equals(row.Cells["Enabled"].Value), (string)row.Cells["Email"].Value);
				_loaded[customer] = state;
			}
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
