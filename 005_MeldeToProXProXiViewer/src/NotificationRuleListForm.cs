/*
 * Shows the notification schedules held by a ProXiConnector in a read-only grid and lets the user
 * add, edit or remove them. The constructor decides whether the user is limited to one customer.
 * It then calls BuildForm, which wires a context menu and per-cell double-click handlers and then
 * calls LoadSchedules. LoadSchedules refills _schedules and adds one grid row per entry in the
 * same order, so a row's position in DataRows is its index into _schedules for editing and
 * removal. Removal asks for confirmation, calls RemoveSchedule and reloads.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using Xceed.Grid;
using Xceed.Grid.Collections;
using MeldeTo.ProX.ProXiViewer.Widgets;
using MeldeTo.ProX.Common.Data;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.MenuBar;


namespace MeldeTo.ProX.ProXiViewer
{
	public class NotificationRuleListForm : System.Windows.Forms.Form
	{
		private Xceed.Grid.GridControl scheduleGridControl;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.Column column2;
		private Xceed.Grid.Column column3;
		private Xceed.Grid.Column column4;
		private Xceed.Grid.Column column5;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column2;
		private Xceed.Grid.DataCell celldataRowTemplate1column3;
		private Xceed.Grid.DataCell celldataRowTemplate1column4;
		private Xceed.Grid.DataCell celldataRowTemplate1column5;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
		
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar1;
		private Xceed.SmartUI.Controls.ToolBar.MenuTool menuTool1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem addTaskMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem removeTaskMenuItem;
		private Xceed.Grid.Column column6;
		private Xceed.Grid.DataCell celldataRowTemplate1column6;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column6;
		private Xceed.Grid.Column column7;
		private Xceed.Grid.Column column8;
		private Xceed.Grid.DataCell celldataRowTemplate1column7;
		private Xceed.Grid.DataCell celldataRowTemplate1column8;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column7;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column8;
		private Xceed.Grid.Column column9;
		private Xceed.Grid.DataCell celldataRowTemplate1column9;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column9;
		private Xceed.Grid.Column column10;
		private Xceed.Grid.DataCell celldataRowTemplate1column10;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column10;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;
		/// <summary>
		/// Parallel to the grid's DataRows: row i shows _schedules[i]. Edit and remove depend on
		/// rows staying in load order.
		/// </summary>
		private ScheduleData[] _schedules;
		private Hashtable _cronLU;
		/// <summary>
		/// True only for users who are not department managers; together with _customerID it
		/// narrows what LoadSchedules fetches.
		/// </summary>
		private bool _isCustomer = false;
		private string _customerID = "";

		public NotificationRuleListForm(ProXiConnector pc)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			_pc = pc;
			// Non-managers take the CustomerId of the connector's user, which can still be null or
			// empty; LoadSchedules then falls back to all schedules.
			if (!UserManager.IsDepartmentManager())
			{
				_isCustomer = true;
				_customerID = _pc.GetUser().CustomerId;
			}
			_cronLU = ProXiUtil.GetCRONtoCommonNameLookup();
			// Must run after InitializeComponent, since it uses the grid and its DataRowTemplate.
			BuildForm();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotificationRuleListForm));
			this.scheduleGridControl = new Xceed.Grid.GridControl();
			this.column1 = new Xceed.Grid.Column();
			this.column2 = new Xceed.Grid.Column();
			this.column3 = new Xceed.Grid.Column();
			this.column4 = new Xceed.Grid.Column();
			this.column5 = new Xceed.Grid.Column();
			this.column6 = new Xceed.Grid.Column();
			this.column7 = new Xceed.Grid.Column();
			this.column8 = new Xceed.Grid.Column();
			this.column9 = new Xceed.Grid.Column();
			this.column10 = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column6 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column7 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column8 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column9 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column10 = new Xceed.Grid.DataCell();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column6 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column7 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column8 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column9 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column10 = new Xceed.Grid.ColumnManagerCell();
			this.smartToolBar1 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.menuTool1 = new Xceed.SmartUI.Controls.ToolBar.MenuTool("Rules");
			this.addTaskMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Add Rule...");
			this.removeTaskMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Remove Rule");
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			((System.ComponentModel.ISupportInitialize)(this.scheduleGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// scheduleGridControl
			// 
			this.scheduleGridControl.Columns.Add(this.column1);
			this.scheduleGridControl.Columns.Add(this.column2);
			this.scheduleGridControl.Columns.Add(this.column3);
			this.scheduleGridControl.Columns.Add(this.column4);
			this.scheduleGridControl.Columns.Add(this.column5);
			this.scheduleGridControl.Columns.Add(this.column6);
			this.scheduleGridControl.Columns.Add(this.column7);
			this.scheduleGridControl.Columns.Add(this.column8);
			this.scheduleGridControl.Columns.Add(this.column9);
			this.scheduleGridControl.Columns.Add(this.column10);
			this.scheduleGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.scheduleGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scheduleGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.scheduleGridControl.Location = new System.Drawing.Point(0, 23);
			this.scheduleGridControl.Name = "scheduleGridControl";
			this.scheduleGridControl.ReadOnly = true;
			this.scheduleGridControl.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.scheduleGridControl.Size = new System.Drawing.Size(991, 306);
			this.scheduleGridControl.TabIndex = 3;
			// 
			// column1
			// 
			this.column1.VisibleIndex = 0;
			this.column1.Width = 43;
			this.column1.Initialize("ID", typeof(string));
			// 
			// column2
			// 
			this.column2.VisibleIndex = 3;
			this.column2.Width = 111;
			this.column2.Initialize("To", typeof(string));
			// 
			// column3
			// 
			this.column3.VisibleIndex = 4;
			this.column3.Width = 123;
			this.column3.Initialize("Subject", typeof(string));
			// 
			// column4
			// 
			this.column4.VisibleIndex = 5;
			this.column4.Width = 84;
			this.column4.Initialize("Type", typeof(string));
			// 
			// column5
			// 
			this.column5.VisibleIndex = 2;
			this.column5.Width = 121;
			this.column5.Initialize("From", typeof(string));
			// 
			// column6
			// 
			this.column6.VisibleIndex = 6;
			this.column6.Initialize("Filter By", typeof(string));
			// 
			// column7
			// 
			this.column7.VisibleIndex = 7;
			this.column7.Initialize("Filter", typeof(string));
			// 
			// column8
			// 
			this.column8.VisibleIndex = 8;
			this.column8.Width = 79;
			this.column8.Initialize("Frequency", typeof(string));
			// 
			// column9
			// 
			this.column9.VisibleIndex = 9;
			this.column9.Initialize("Alarm Types", typeof(string));
			// 
			// column10
			// 
			this.column10.VisibleIndex = 1;
			this.column10.Width = 88;
			this.column10.Initialize("Customer", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column6);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column7);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column8);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column9);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column10);
			// 
			// celldataRowTemplate1column1
			// 
			this.celldataRowTemplate1column1.Initialize("ID");
			// 
			// celldataRowTemplate1column2
			// 
			this.celldataRowTemplate1column2.Initialize("To");
			// 
			// celldataRowTemplate1column3
			// 
			this.celldataRowTemplate1column3.Initialize("Subject");
			// 
			// celldataRowTemplate1column4
			// 
			this.celldataRowTemplate1column4.Initialize("Type");
			// 
			// celldataRowTemplate1column5
			// 
			this.celldataRowTemplate1column5.Initialize("From");
			// 
			// celldataRowTemplate1column6
			// 
			this.celldataRowTemplate1column6.Initialize("Filter By");
			// 
			// celldataRowTemplate1column7
			// 
			this.celldataRowTemplate1column7.Initialize("Filter");
			// 
			// celldataRowTemplate1column8
			// 
			this.celldataRowTemplate1column8.Initialize("Frequency");
			// 
			// celldataRowTemplate1column9
			// 
			this.celldataRowTemplate1column9.Initialize("Alarm Types");
			// 
			// celldataRowTemplate1column10
			// 
			this.celldataRowTemplate1column10.Initialize("Customer");
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column6);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column7);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column8);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column9);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column10);
			// 
			// cellcolumnManagerRow1column1
			// 
			this.cellcolumnManagerRow1column1.Initialize("ID");
			// 
			// cellcolumnManagerRow1column2
			// 
			this.cellcolumnManagerRow1column2.Initialize("To");
			// 
			// cellcolumnManagerRow1column3
			// 
			this.cellcolumnManagerRow1column3.Initialize("Subject");
			// 
			// cellcolumnManagerRow1column4
			// 
			this.cellcolumnManagerRow1column4.Initialize("Type");
			// 
			// cellcolumnManagerRow1column5
			// 
			this.cellcolumnManagerRow1column5.Initialize("From");
			// 
			// cellcolumnManagerRow1column6
			// 
			this.cellcolumnManagerRow1column6.Initialize("Filter By");
			// 
			// cellcolumnManagerRow1column7
			// 
			this.cellcolumnManagerRow1column7.Initialize("Filter");
			// 
			// cellcolumnManagerRow1column8
			// 
			this.cellcolumnManagerRow1column8.Initialize("Frequency");
			// 
			// cellcolumnManagerRow1column9
			// 
			this.cellcolumnManagerRow1column9.Initialize("Alarm Types");
			// 
			// cellcolumnManagerRow1column10
			// 
			this.cellcolumnManagerRow1column10.Initialize("Customer");
			// 
			// smartToolBar1
			// 
			this.smartToolBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																				this.menuTool1});
			this.smartToolBar1.Location = new System.Drawing.Point(0, 0);
			this.smartToolBar1.Name = "smartToolBar1";
			this.smartToolBar1.Size = new System.Drawing.Size(991, 23);
			this.smartToolBar1.TabIndex = 2;
			this.smartToolBar1.Text = "smartToolBar1";
			this.smartToolBar1.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2000;
			// 
			// menuTool1
			// 
			this.menuTool1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																			this.addTaskMenuItem,
																			this.removeTaskMenuItem});
			this.menuTool1.Text = "Rules";
			// 
			// addTaskMenuItem
			// 
			this.addTaskMenuItem.Text = "Add Rule...";
			this.addTaskMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.addTaskMenuItem_Click);
			// 
			// removeTaskMenuItem
			// 
			this.removeTaskMenuItem.Text = "Remove Rule";
			this.removeTaskMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.removeTaskMenuItem_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(933, 6);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 38;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// NotificationRuleListForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(991, 329);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.scheduleGridControl);
			this.Controls.Add(this.smartToolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "NotificationRuleListForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Notification Rules...";
			((System.ComponentModel.ISupportInitialize)(this.scheduleGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		protected void BuildForm()
		{
			ContextMenu cm = new ContextMenu();

			// Both items share popupGrid, which tells them apart by caption, so a caption changed
			// here must also be changed there.
			cm.MenuItems.Add( "Add...", new System.EventHandler(popupGrid) );
			cm.MenuItems.Add( "Remove", new System.EventHandler(popupGrid) );
			scheduleGridControl.ContextMenu = cm;
			InitGrid();
			LoadSchedules();
		}


		public void InitGrid()
		{
			scheduleGridControl.BeginInit();
			// Handlers go on the template's cells so that cells of rows later built from the
			// template respond to a double-click.
			foreach(DataCell c in scheduleGridControl.DataRowTemplate.Cells)
			{
				c.DoubleClick += new System.EventHandler(this.scheduleGridControl_DoubleClick);
			}
			scheduleGridControl.EndInit();
		}

		private void scheduleGridControl_DoubleClick(object sender, System.EventArgs e)
		{
			SelectedRowList srl = scheduleGridControl.SelectedRows;
			// Does nothing unless exactly one row is selected. The index stays -1 when the
			// selection is not a DataRow, and the editor opens only for a non-negative index.
			if(srl.Count != 1)
				return;
			int index=-1;
			if(srl[0] is DataRow)
			{
				index = scheduleGridControl.DataRows.IndexOf(((DataRow)srl[0]));
			}
			if(index>=0)
			{
				// Hands the editor the schedule at the same position as the clicked row, plus this
				// form.
				NotifyRuleAddForm nraf = new NotifyRuleAddForm(_pc, _schedules[index], this);
				nraf.ShowDialog(this);
			}
		}

		private void popupGrid(Object sender, System.EventArgs e)
		{
			System.Windows.Forms.MenuItem mi = (System.Windows.Forms.MenuItem)sender;
			string msg = mi.Text;
			// Exact, case-sensitive match on the menu caption; any other caption is ignored.
			if(msg == "Add...")
			{
				AddTask();
			}
			else if(msg == "Remove")
			{
				RemoveTask();
			}
		}

		protected void AddTask()
		{
			// Passes no schedule, unlike the double-click path, which passes the selected one.
			NotifyRuleAddForm nraf = new NotifyRuleAddForm(_pc, null, this);
			nraf.ShowDialog(this);
		}

		protected void RemoveTask()
		{
			SelectedRowList srl = scheduleGridControl.SelectedRows;
			// Same single-selection guard and row-to-index lookup as the double-click handler.
			if(srl.Count != 1)
				return;
			int index=-1;
			if(srl[0] is DataRow)
			{
				index = scheduleGridControl.DataRows.IndexOf(((DataRow)srl[0]));
			}
			ScheduleData sd = _schedules[index];
			string taskid = sd.TaskId;
			// With OKCancel, Button2 is Cancel, so pressing Enter keeps the rule.
			DialogResult dr = MessageBox.Show(this, "Remove the notification rule '" + taskid + "'. This action cannot be undone?",
				"Remove Notification Rule", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
			if(dr.Equals(DialogResult.OK))
			{
				_pc.RemoveSchedule(sd);
				// Reloading keeps the grid and _schedules in step after the removal.
				LoadSchedules();
			}
		}

		#region menu items
		private void addTaskMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			AddTask();
		}

		private void removeTaskMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			RemoveTask();
		}
		#endregion

		public void LoadSchedules()
		{

			// Filters by customer only for a customer user with a non-null, non-empty ID; everyone
			// else gets every schedule.
			if (_isCustomer && _customerID != null && !_customerID.Equals(String.Empty))
				_schedules = _pc.GetNotificationSchedulesForCustomer(_customerID);
			else
				_schedules = _pc.GetNotificationSchedules();

			// Rows are cleared before refilling so a reload does not duplicate entries; this
			// happens outside the try, so a failed fetch leaves the old rows.
			this.scheduleGridControl.DataRows.Clear();


			try
			{
				scheduleGridControl.BeginInit();

			foreach (ScheduleData sd in _schedules)
			{
				DataRow drow = scheduleGridControl.DataRows.AddNew();
				drow.Cells["ID"].Value = "" + sd.ScheduleId;

				// Missing parameter keys give null cells, except Customer and Alarm Types, which
				// default to an empty string.
				Hashtable ht = sd.Parameters;
				string from = (string)ht["From"];
				string to = (string)ht["To"];
				string subj = (string)ht["Subj"];
				string maxAlarmCount = (string)ht["MaxAlarmCount"];
				string newOnly = (string)ht["NewAlarmsOnly"];
				string filterBy = (string)ht["FilterBy"];
				string filterValue = (string)ht["FilterValue"];
				string customerId = (string)ht[ScheduleData.OwnerCustomerParameter];
				if (customerId == null)
					customerId = "";

				string sched = sd.Schedule;

				string alarmTypes = "";
				if (ht.ContainsKey("AlarmTypes"))
				{
					alarmTypes = (string) ht["AlarmTypes"];
				}

				drow.Cells["Alarm Types"].Value = alarmTypes;

					string type = "All Alarms And Events Since Last Notification";
					// For example, NewAlarmsOnly "false" or "TRUE" gives "Currently Active Alarms
					// Only", while "True", "true" or a missing key keeps the default text.
					if(newOnly != null && !newOnly.Equals("True") && !newOnly.Equals("true"))
					{
						type = "Currently Active Alarms Only";
					}

				drow.Cells["Customer"].Value = customerId;

				drow.Cells["From"].Value = from;
				drow.Cells["To"].Value = to;
				drow.Cells["Subject"].Value = subj;
				drow.Cells["Type"].Value = type;
				drow.Cells["Filter By"].Value = filterBy;
				drow.Cells["Filter"].Value = filterValue;
				drow.Cells["Frequency"].Value = sched;

				// Commits the new row's cell values.
				drow.EndEdit();
			}
			}
			catch(Exception ex)
			{
				// Rows added before the failure stay in the grid; the exception text is shown in
				// full.
				ProXiUtil.ErrorDialog(this, "Error Loading Scheduled Tasks", "An error was encounter while loading scheduled tasks: " + ex);
			}
			finally
			{
				// In finally so the grid always leaves init mode, even after a failure.
				scheduleGridControl.EndInit();				
			}
		}

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reuses the shared help window from GetInstance and opens this form's page in it.
            HelpForm helpForm = HelpForm.GetInstance();
            helpForm.ShowHelp(this, "http://help.example/olhelp/Configuration/nrules1.html");
        }
	}
}
