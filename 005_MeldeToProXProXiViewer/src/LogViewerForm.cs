/*
 * The constructor adds five grid columns and selects the first timeframe, and that change handler
 * runs LoadLog for the first time. Refresh and later timeframe changes run it again. LoadLog asks
 * the connector for the device's reports between now and the chosen number of days back,
 * converting both ends from local to server time. It sorts the reports by time and fills the
 * read-only grid from the newest report down, with one row per entry of each log in each report.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Lists the event log entries one device reported over the chosen number of days, newest
	/// report first.
	/// </summary>
	public class LogViewerForm : System.Windows.Forms.Form
	{
		private GridControl gridControl1;
		private ColumnManagerRow columnManagerRow1;
		private DataRow dataRowTemplate1;
		private System.Windows.Forms.Panel topPanel;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox timeframeComboBox;
		private System.Windows.Forms.Button refreshButton;
		private System.ComponentModel.Container components = null;

		private ProXiConnector _pc;
		private string _device;

		// Days back for each timeframe entry, in list order.
		private static int[] TIMEFRAME_DAYS = { 1, 3, 7 };

		public LogViewerForm(ProXiConnector pc, string device)
		{
			InitializeComponent();

			_pc = pc;
			_device = device;
			Text = "Event Log Viewer: " + _pc.GetClientName(device);

			// The columns must exist before the timeframe is selected below, because that
			// selection loads rows that write to cells by these names.
			gridControl1.Columns.Add(new Column("Reported"));
			gridControl1.Columns.Add(new Column("Log"));
			gridControl1.Columns.Add(new Column("Source"));
			gridControl1.Columns.Add(new Column("Count"));
			gridControl1.Columns.Add(new Column("Message"));
			gridControl1.Columns["Reported"].Width = 130;
			gridControl1.Columns["Message"].Width = 420;

			// Selecting the first entry loads the log.
			timeframeComboBox.SelectedIndex = 0;

			ProXiUtil.ModifyFormTitle(this, pc);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected void LoadLog()
		{
			DateTime to = DateTime.Now;
			// The second entry gives index 1 and so 3 days: a call at noon on a Friday fetches
			// from noon on the Tuesday.
			DateTime from = to.AddDays(-TIMEFRAME_DAYS[timeframeComboBox.SelectedIndex]);
			LogData[] logs = _pc.GetLogData(_device, null, _pc.LocalToServerTime(from), _pc.LocalToServerTime(to));

			DateTime[] times = new DateTime[logs.Length];
			for (int i = 0; i < logs.Length; i++)
				times[i] = logs[i].UpdateTime;
			// Array.Sort reorders logs along with their times, oldest first, so the loop below
			// walks backwards to put the newest report at the top.
			Array.Sort(times, logs);

			// Cleared so that a refresh replaces the rows instead of appending to them.
			gridControl1.DataRows.Clear();
			for (int i = logs.Length - 1; i >= 0; i--)
			{
				// Computed once per report, because every entry of the report shows the same time,
				// converted from server to department time.
				string reported = _pc.ServerToDepartmentTime(logs[i].UpdateTime).ToString();
				foreach (string logName in logs[i].GetLogs())
				{
					foreach (LogEntry entry in logs[i].GetLogEntries(logName))
					{
						DataRow row = gridControl1.DataRows.AddNew();
						row.Cells["Reported"].Value = reported;
						row.Cells["Log"].Value = logName;
						row.Cells["Source"].Value = entry.Source;
						row.Cells["Count"].Value = entry.Count.ToString();
						row.Cells["Message"].Value = entry.ToString();
						// Commits the row that AddNew started, so it appears in the grid.
						row.EndEdit();
					}
				}
			}
		}

		private void timeframeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			LoadLog();
		}

		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			LoadLog();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.gridControl1 = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.topPanel = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.timeframeComboBox = new System.Windows.Forms.ComboBox();
			this.refreshButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.topPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridControl1
			// 
			this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
			this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
			this.gridControl1.Location = new System.Drawing.Point(0, 37);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.ReadOnly = true;
			this.gridControl1.Size = new System.Drawing.Size(800, 463);
			this.gridControl1.TabIndex = 1;
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.refreshButton);
			this.topPanel.Controls.Add(this.timeframeComboBox);
			this.topPanel.Controls.Add(this.label1);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 0);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(800, 37);
			this.topPanel.TabIndex = 0;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(60, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Timeframe:";
			// 
			// timeframeComboBox
			// 
			this.timeframeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.timeframeComboBox.Items.AddRange(new object[] {
            "Last 24 hours",
            "Last 3 days",
            "Last 7 days"});
			this.timeframeComboBox.Location = new System.Drawing.Point(78, 8);
			this.timeframeComboBox.Name = "timeframeComboBox";
			this.timeframeComboBox.Size = new System.Drawing.Size(121, 21);
			this.timeframeComboBox.TabIndex = 1;
			this.timeframeComboBox.SelectedIndexChanged += new System.EventHandler(this.timeframeComboBox_SelectedIndexChanged);
			// 
			// refreshButton
			// 
			this.refreshButton.Location = new System.Drawing.Point(210, 7);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(75, 23);
			this.refreshButton.TabIndex = 2;
			this.refreshButton.Text = "&Refresh";
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// LogViewerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 500);
			this.Controls.Add(this.gridControl1);
			this.Controls.Add(this.topPanel);
			this.Name = "LogViewerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Event Log Viewer...";
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
