/*
 * When the form is built, it fetches alarms for the given devices through ProXiConnector and shows
 * one read-only grid row per alarm, with the Date column set to sort descending. The constructor
 * picks the title from minutesBack, installs the date and severity viewers and the double-click
 * handler, and then calls LoadAlarms. LoadAlarms fills _alarms and the grid's rows in the same
 * order. A double-click maps the selected row back to _alarms by its position and opens that alarm
 * in a WorkAlarmForm.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Xceed.Grid;
using Xceed.Grid.Collections;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// The alarm history of a set of devices over a time frame. A double-click on a row opens the
	/// alarm in the work alarm form.
	/// </summary>
	public class AlarmsForm : System.Windows.Forms.Form
	{
		private Xceed.Grid.GridControl alarmGridControl;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.Column column2;
		private Xceed.Grid.Column column3;
		private Xceed.Grid.Column column4;
		private Xceed.Grid.Column column5;
		private Xceed.Grid.Column column6;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column2;
		private Xceed.Grid.DataCell celldataRowTemplate1column3;
		private Xceed.Grid.DataCell celldataRowTemplate1column4;
		private Xceed.Grid.DataCell celldataRowTemplate1column5;
		private Xceed.Grid.DataCell celldataRowTemplate1column6;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column6;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button closeButton;
		private System.ComponentModel.Container components = null;

		private ProXiConnector _pc;
		private ArrayList _devices;
		private int _minutesBack;

		/// <summary>
		/// Row N of the grid's data rows shows _alarms[N].
		/// </summary>
		private AlarmData[] _alarms = new AlarmData[0];
		/// <summary>
		/// The constructor installs these viewers on the Date and Severity columns.
		/// </summary>
		private DateViewer gDateViewer = new DateViewer();
		private SeverityViewer gSeverityViewer = new SeverityViewer();

		/// <summary>
		/// minutesBack: -1 shows the active alarms only, 0 every alarm kept, and N the alarms of the
		/// last N minutes.
		/// </summary>
		public AlarmsForm(ProXiConnector pc, ArrayList devices, int minutesBack)
		{
			InitializeComponent();
			_pc = pc;
			_devices = devices;
			_minutesBack = minutesBack;

			// With minutesBack 0 neither branch runs, and the designer's title "Alarm History"
			// stays.
			if (minutesBack < 0) this.Text = "Alarm History: Active Alarms";
			else if (minutesBack > 0) this.Text = "Alarm History: Last " + minutesBack + " minutes";

			alarmGridControl.Columns["Date"].CellViewer = gDateViewer;
			alarmGridControl.Columns["Severity"].CellViewer = gSeverityViewer;
			// Each cell of the data row template gets the double-click handler before LoadAlarms
			// adds any row.
			foreach (DataCell cell in alarmGridControl.DataRowTemplate.Cells)
			{
				cell.DoubleClick += new EventHandler(alarmGridControl_DoubleClick);
			}
			LoadAlarms();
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.alarmGridControl = new Xceed.Grid.GridControl();
			this.column1 = new Xceed.Grid.Column();
			this.column2 = new Xceed.Grid.Column();
			this.column3 = new Xceed.Grid.Column();
			this.column4 = new Xceed.Grid.Column();
			this.column5 = new Xceed.Grid.Column();
			this.column6 = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column6 = new Xceed.Grid.DataCell();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column6 = new Xceed.Grid.ColumnManagerCell();
			this.panel1 = new System.Windows.Forms.Panel();
			this.closeButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.alarmGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// alarmGridControl
			// 
			this.alarmGridControl.Columns.Add(this.column1);
			this.alarmGridControl.Columns.Add(this.column2);
			this.alarmGridControl.Columns.Add(this.column3);
			this.alarmGridControl.Columns.Add(this.column4);
			this.alarmGridControl.Columns.Add(this.column5);
			this.alarmGridControl.Columns.Add(this.column6);
			this.alarmGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.alarmGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.alarmGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.alarmGridControl.Location = new System.Drawing.Point(0, 0);
			this.alarmGridControl.Name = "alarmGridControl";
			this.alarmGridControl.ReadOnly = true;
			this.alarmGridControl.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.alarmGridControl.Size = new System.Drawing.Size(784, 401);
			this.alarmGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
																						this.column1});
			this.alarmGridControl.TabIndex = 0;
			// 
			// column1
			// 
			this.column1.SortDirection = Xceed.Grid.SortDirection.Descending;
			this.column1.VisibleIndex = 0;
			this.column1.Width = 140;
			this.column1.Initialize("Date", typeof(string));
			// 
			// column2
			// 
			this.column2.VisibleIndex = 1;
			this.column2.Width = 110;
			this.column2.Initialize("Computer", typeof(string));
			// 
			// column3
			// 
			this.column3.VisibleIndex = 2;
			this.column3.Width = 310;
			this.column3.Initialize("Alarm", typeof(string));
			// 
			// column4
			// 
			this.column4.VisibleIndex = 3;
			this.column4.Width = 70;
			this.column4.Initialize("Severity", typeof(string));
			// 
			// column5
			// 
			this.column5.VisibleIndex = 4;
			this.column5.Width = 80;
			this.column5.Initialize("Assigned", typeof(string));
			// 
			// column6
			// 
			this.column6.VisibleIndex = 5;
			this.column6.Width = 60;
			this.column6.Initialize("Status", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column6);
			this.celldataRowTemplate1column1.Initialize("Date");
			this.celldataRowTemplate1column2.Initialize("Computer");
			this.celldataRowTemplate1column3.Initialize("Alarm");
			this.celldataRowTemplate1column4.Initialize("Severity");
			this.celldataRowTemplate1column5.Initialize("Assigned");
			this.celldataRowTemplate1column6.Initialize("Status");
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column6);
			this.cellcolumnManagerRow1column1.Initialize("Date");
			this.cellcolumnManagerRow1column2.Initialize("Computer");
			this.cellcolumnManagerRow1column3.Initialize("Alarm");
			this.cellcolumnManagerRow1column4.Initialize("Severity");
			this.cellcolumnManagerRow1column5.Initialize("Assigned");
			this.cellcolumnManagerRow1column6.Initialize("Status");
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.closeButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 401);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(784, 36);
			this.panel1.TabIndex = 1;
			// 
			// closeButton
			// 
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.Location = new System.Drawing.Point(700, 6);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 0;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// AlarmsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(784, 437);
			this.Controls.Add(this.alarmGridControl);
			this.Controls.Add(this.panel1);
			this.Name = "AlarmsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Alarm History";
			((System.ComponentModel.ISupportInitialize)(this.alarmGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		protected void LoadAlarms()
		{
			// NOT_SET means no lower time bound, and only a positive minutesBack sets one.
			// Example: minutesBack 60 at local 14:30 gives local 13:30, which is then converted to
			// server time.
			DateTime fromTime = DbUtil.NOT_SET;
			if (_minutesBack > 0)
				fromTime = _pc.LocalToServerTime(DateTime.Now.AddMinutes(-_minutesBack));
			// The third argument is true only when minutesBack is below zero, the active-alarms
			// case; the last two bounds stay NOT_SET.
			_alarms = _pc.GetAlarm(_devices, fromTime, _minutesBack < 0, DbUtil.NOT_SET, DbUtil.NOT_SET);

			Hashtable clientLookup = _pc.GetClientIdtoClientNameLookup();
			// Clearing first means a reload replaces the rows instead of adding to them.
			alarmGridControl.DataRows.Clear();
			try
			{
				// The finally ensures EndInit runs even if building a row throws.
				alarmGridControl.BeginInit();
				foreach (AlarmData alarm in _alarms)
				{
					string name = (string)clientLookup[alarm.ClientId];
					// A client missing from the lookup is shown by its raw ClientId.
					if (name == null) name = alarm.ClientId;

					DataRow row = alarmGridControl.DataRows.AddNew();
					// The creation time is converted from server to department time and stored as
					// its FILETIME count in text form, for the Date column's viewer.
					row.Cells["Date"].Value = "" + _pc.ServerToDepartmentTime(alarm.CreationTime).ToFileTimeUtc();
					row.Cells["Computer"].Value = name;
					row.Cells["Alarm"].Value = alarm.AlarmStringBody(name, _pc.DepartmentToServerTimeOffset);
					row.Cells["Severity"].Value = alarm.GetHistoricalSeverityString();
					row.Cells["Assigned"].Value = alarm.AssignedUserId;
					row.Cells["Status"].Value = alarm.IsCleared ? "Cleared" : "Active";
					row.EndEdit();
				}
			}
			finally
			{
				alarmGridControl.EndInit();
			}
		}

		/// <summary>
		/// The handler acts only when exactly one row is selected and it is a data row found in
		/// DataRows; otherwise it does nothing.
		/// </summary>
		private void alarmGridControl_DoubleClick(object sender, EventArgs e)
		{
			SelectedRowList rowList = alarmGridControl.SelectedRows;
			if (rowList.Count != 1 || !(rowList[0] is DataRow)) return;
			int index = alarmGridControl.DataRows.IndexOf((DataRow)rowList[0]);
			if (index < 0) return;
			try
			{
				// The form is shown modeless, so several alarms can be open at once. A failure to
				// build it goes to an error dialog instead of leaving the event.
				WorkAlarmForm form = new WorkAlarmForm(_pc, _alarms[index], null, null);
				form.Show();
			}
			catch (Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Work Alarms Form", ex);
			}
		}

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
