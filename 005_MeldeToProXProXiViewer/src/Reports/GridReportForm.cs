/*
 * Hosts a report in a read-only Xceed grid whose text columns come from the subclass constructor,
 * with rows grouped by the first column. Loading the form and pressing Refresh both run
 * RefreshReport, which clears the rows and calls the subclass's LoadReport. That override reads
 * the server through _pc, usually with GetPatches and GetName, and adds each row with AddRow.
 * Export asks for a file name and hands the grid to the Xceed Report exporter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Reporting;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Reports
{
	/// <summary>
	/// Window of one report: the rows a report form reads from the server, shown in a read-only
	/// grid grouped by its first column. Refresh reads them again; Export writes the grid as a
	/// PDF or HTML report.
	/// </summary>
	public class GridReportForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Connector the subclasses read from; only the protected constructor sets it.
		/// </summary>
		protected ProXiConnector _pc;
		private Xceed.Grid.GridControl reportGridControl;
		private Xceed.Grid.GroupByRow groupByRow1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private System.Windows.Forms.Panel buttonPanel;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.Button exportButton;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.SaveFileDialog exportFileDialog;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Builds the controls only, with no columns and no connector; a report needs the protected
		/// constructor.
		/// </summary>
		public GridReportForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The columns are all text; rows are grouped by the first one.
		/// </summary>
		protected GridReportForm(ProXiConnector pc, string title, string[] columns) : this()
		{
			_pc = pc;
			this.Text = title;
			reportGridControl.BeginInit();
			foreach (string name in columns)
			{
				Column column = new Column(name);
				column.Width = 160;
				reportGridControl.Columns.Add(column);
			}
			Group group = new Group();
			// The first column name is the grouping key, so columns must hold at least one name.
			group.GroupBy = columns[0];
			group.HeaderRows.Add(new GroupManagerRow());
			reportGridControl.GroupTemplates.Add(group);
			reportGridControl.EndInit();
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
			this.reportGridControl = new Xceed.Grid.GridControl();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.buttonPanel = new System.Windows.Forms.Panel();
			this.statusLabel = new System.Windows.Forms.Label();
			this.refreshButton = new System.Windows.Forms.Button();
			this.exportButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.exportFileDialog = new System.Windows.Forms.SaveFileDialog();
			((System.ComponentModel.ISupportInitialize)(this.reportGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			this.buttonPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// reportGridControl
			// 
			this.reportGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.reportGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.reportGridControl.FixedHeaderRows.Add(this.groupByRow1);
			this.reportGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.reportGridControl.Location = new System.Drawing.Point(0, 0);
			this.reportGridControl.Name = "reportGridControl";
			this.reportGridControl.ReadOnly = true;
			this.reportGridControl.Size = new System.Drawing.Size(784, 421);
			this.reportGridControl.TabIndex = 0;
			// 
			// buttonPanel
			// 
			this.buttonPanel.Controls.Add(this.statusLabel);
			this.buttonPanel.Controls.Add(this.refreshButton);
			this.buttonPanel.Controls.Add(this.exportButton);
			this.buttonPanel.Controls.Add(this.closeButton);
			this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonPanel.Location = new System.Drawing.Point(0, 421);
			this.buttonPanel.Name = "buttonPanel";
			this.buttonPanel.Size = new System.Drawing.Size(784, 40);
			this.buttonPanel.TabIndex = 1;
			// 
			// statusLabel
			// 
			this.statusLabel.Location = new System.Drawing.Point(12, 13);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(400, 16);
			this.statusLabel.TabIndex = 0;
			// 
			// refreshButton
			// 
			this.refreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.refreshButton.Location = new System.Drawing.Point(535, 8);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(75, 23);
			this.refreshButton.TabIndex = 1;
			this.refreshButton.Text = "&Refresh";
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// exportButton
			// 
			this.exportButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.exportButton.Location = new System.Drawing.Point(616, 8);
			this.exportButton.Name = "exportButton";
			this.exportButton.Size = new System.Drawing.Size(75, 23);
			this.exportButton.TabIndex = 2;
			this.exportButton.Text = "&Export...";
			this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(697, 8);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 3;
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// exportFileDialog
			// 
			this.exportFileDialog.Filter = "PDF files (*.pdf)|*.pdf|HTML files (*.html)|*.html";
			this.exportFileDialog.Title = "Export Report";
			// 
			// GridReportForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(784, 461);
			this.Controls.Add(this.reportGridControl);
			this.Controls.Add(this.buttonPanel);
			this.Name = "GridReportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Load += new System.EventHandler(this.GridReportForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.reportGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			this.buttonPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Reads the report's data from the server and adds its rows through AddRow.
		/// </summary>
		protected virtual void LoadReport()
		{
		}

		/// <summary>
		/// One row; the values go to the columns in the order they were given.
		/// </summary>
		protected void AddRow(params string[] values)
		{
			DataRow row = reportGridControl.DataRows.AddNew();
			// Values are placed by position, so each report passes them in the order of its
			// constructor's column names.
			for (int i = 0; i < values.Length; i++)
				row.Cells[i].Value = values[i];
			row.EndEdit();
		}

		/// <summary>
		/// The department's patch rows (one per computer and patch) of the computers this user may
		/// see; only required patches if asked.
		/// </summary>
		protected List<WindowsUpdatePatchData> GetPatches(bool requiredOnly)
		{
			List<WindowsUpdatePatchData> result = new List<WindowsUpdatePatchData>();
			// The server call narrows by department, customer and requiredOnly; the per-computer
			// visibility check is applied below.
			List<WindowsUpdatePatchData> patches = _pc.GetWindowsUpdatePatches(_pc.DepartmentId, UserManager.GetCustomerID(), null, StatusType.NotSpecified, requiredOnly);
			// A null reply becomes an empty list so callers can always loop.
			if (patches == null) return result;
			foreach (WindowsUpdatePatchData patch in patches)
			{
				if (UserManager.CanViewSystem(patch.ClientId)) result.Add(patch);
			}
			return result;
		}

		/// <summary>
		/// The name from a GetClientIdtoClientNameLookup table, or the id for an unknown computer.
		/// </summary>
		protected static string GetName(Hashtable names, string clientId)
		{
			string name = (string)names[clientId];
			// Example: an id "abc" missing from the table is shown as "abc".
			return (name == null) ? clientId : name;
		}

		public void RefreshReport()
		{
			Cursor = Cursors.WaitCursor;
			// Rows are cleared and added inside BeginInit/EndInit; EndInit sits in finally so a
			// failed load does not leave the grid in init state.
			reportGridControl.BeginInit();
			try
			{
				reportGridControl.DataRows.Clear();
				LoadReport();
			}
			catch (Exception ex)
			{
				// Rows added before the failure stay in the grid and are counted below.
				ProXiUtil.ErrorDialog(this, "Error Loading Report", ex);
			}
			finally
			{
				reportGridControl.EndInit();
				Cursor = Cursors.Default;
			}
			int rows = reportGridControl.DataRows.Count;
			// Example: 1 row shows "1 entry", 0 rows show "0 entries".
			statusLabel.Text = "" + rows + " " + ((rows == 1) ? "entry" : "entries");
		}

		private void GridReportForm_Load(object sender, EventArgs e)
		{
			RefreshReport();
		}

		private void refreshButton_Click(object sender, EventArgs e)
		{
			RefreshReport();
		}

		private void exportButton_Click(object sender, EventArgs e)
		{
			// The report title is offered as the file name.
			exportFileDialog.FileName = this.Text;
			if (exportFileDialog.ShowDialog(this) != DialogResult.OK) return;
			ExportReport(exportFileDialog.FileName);
		}

		/// <summary>
		/// A file ending in .htm or .html is written as HTML, anything else as PDF.
		/// </summary>
		public void ExportReport(string fileName)
		{
			string lower = fileName.ToLower();
			// The check is case-insensitive: "Report.HTML" exports as HTML, "Report.txt" as PDF.
			ExportFormat format = (lower.EndsWith(".html") || lower.EndsWith(".htm")) ? ExportFormat.Html : ExportFormat.Pdf;
			try
			{
				new Report(reportGridControl).Export(fileName, format, true, false);
			}
			catch (Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error Exporting Report", ex);
			}
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}
	}
}
