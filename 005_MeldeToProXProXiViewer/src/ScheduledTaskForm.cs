/*
 * Shows the schedules returned by the connector in a read-only, single-selection grid and lets the
 * user add, edit or remove them. LoadSchedules keeps the fetched array in _schedules and adds one
 * grid row per element in the same order, so a row's index in DataRows is also its index into
 * _schedules; the double-click and remove paths both rely on that. Add and remove can be reached
 * from the grid's context menu and from the toolbar's Tasks menu, and both routes end in AddTask
 * or RemoveTask. Adding and editing open SchedTaskForm modally with this form passed along, while
 * removal goes through the connector and then reloads the whole list.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.Utils.Collections;
using Xceed.Grid;
using Xceed.Grid.Collections;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common;
using System.Text;

namespace MeldeTo.ProX.ProXiViewer {

    public class ScheduledTaskForm : System.Windows.Forms.Form {

        private ProXiConnector _pc;
        /// <summary>
        /// Schedules as last fetched by LoadSchedules, in the same order as the grid's data rows;
        /// the array is replaced on every reload.
        /// </summary>
        private ScheduleData[] _schedules;
        private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar1;
        private Xceed.Grid.GridControl scheduleGridControl;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        private Xceed.Grid.DataRow dataRowTemplate1;
        private Xceed.Grid.Column column1;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
        private Xceed.Grid.DataCell celldataRowTemplate1column1;
        private Xceed.Grid.Column column2;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
        private Xceed.Grid.DataCell celldataRowTemplate1column2;
        private Xceed.Grid.Column column3;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
        private Xceed.Grid.DataCell celldataRowTemplate1column3;
        private Xceed.Grid.Column column4;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
        private Xceed.Grid.DataCell celldataRowTemplate1column4;
        private Xceed.SmartUI.Controls.ToolBar.MenuTool menuTool1;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem addTaskMenuItem;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem removeTaskMenuItem;
        private Xceed.Grid.Column column5;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
        private Xceed.Grid.DataCell celldataRowTemplate1column5;
        private System.ComponentModel.IContainer components;

        public ScheduledTaskForm(ProXiConnector pc) {
            InitializeComponent();
            // _pc has to be set before BuildForm runs, because LoadSchedules fetches through it.
            _pc=pc;
            BuildForm();
        }

        protected void BuildForm() {
            System.Windows.Forms.ContextMenu cm=new System.Windows.Forms.ContextMenu();
            // The item texts also serve as the command keys that popupGrid compares against, so
            // renaming one here needs the same change there.
            cm.MenuItems.Add("Add...",new EventHandler(popupGrid));
            cm.MenuItems.Add("Remove",new EventHandler(popupGrid));

            scheduleGridControl.ContextMenu=cm;    
            // InitGrid runs before LoadSchedules so the row template already has its double-click
            // handlers when rows are added from it.
            InitGrid();
            LoadSchedules();

        }

        public void InitGrid() {
            scheduleGridControl.BeginInit();

            // The handler goes on each cell of the data row template rather than on the grid, so a
            // double-click on any cell of a row built from the template opens that row's schedule.
            foreach(DataCell cell in scheduleGridControl.DataRowTemplate.Cells) {
                cell.DoubleClick +=new EventHandler(scheduleGridControl_DoubleClick);
            }

            scheduleGridControl.EndInit();
        }

        private void scheduleGridControl_DoubleClick(object sender, EventArgs e) {
            SelectedRowList sr=scheduleGridControl.SelectedRows;
            // SelectionMode.One normally gives exactly one row; any other count does nothing, and
            // so does a selected row that is not a data row, because selectedRow then stays at -1.
            if(sr.Count!=1) return;
            int selectedRow=-1;
            if(sr[0] is Xceed.Grid.DataRow) {
                // The row's position in DataRows is used directly as the index into _schedules,
                // which holds only because LoadSchedules fills both in the same order.
                selectedRow=scheduleGridControl.DataRows.IndexOf((Xceed.Grid.DataRow)sr[0]);
            }
            if(selectedRow>=0) {
                SchedTaskForm f=new SchedTaskForm(_pc,_schedules[selectedRow],this); 
                f.ShowDialog(this);
            }

        }

        private void popupGrid(object sender, EventArgs e) {
            System.Windows.Forms.MenuItem item=(System.Windows.Forms.MenuItem)sender;
            string name=item.Text;

            // Both context menu items share this handler, so the clicked item is told apart by its
            // text alone.
            if(name=="Add...") {
                AddTask();
            }
            else if(name=="Remove") {
                RemoveTask();
            }

        }

        protected void AddTask() {
            // Passes null where the double-click path passes the selected schedule.
            SchedTaskForm f=new SchedTaskForm(_pc,null,this);
            f.ShowDialog(this);
        }

        protected void RemoveTask() {
            SelectedRowList sr=scheduleGridControl.SelectedRows;
            if(sr.Count!=1) return;
            int selectedRow=-1;
            if(sr[0] is Xceed.Grid.DataRow) {
                selectedRow=scheduleGridControl.DataRows.IndexOf((Xceed.Grid.DataRow)sr[0]);
            }
            ScheduleData d=_schedules[selectedRow];
            string desktopName = d.TaskId;
            // The prompt names the schedule by its TaskId, and Button2 (Cancel) is the default, so
            // pressing Enter closes the dialog without removing anything.
            DialogResult r=MessageBox.Show(this,"Remove the scheduled task '"+desktopName+"'. This action cannot be undone?",
                "Remove Scheduled Task",MessageBoxButtons.OKCancel, MessageBoxIcon.Question,MessageBoxDefaultButton.Button2);
            if(r.Equals(DialogResult.OK)) {
                _pc.RemoveSchedule(d);
                // Reloading rebuilds both _schedules and the grid, so row indices stay aligned
                // after the removal.
                LoadSchedules();
            }
        }


		/// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
				{
					components.Dispose();
				}
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScheduledTaskForm));
			this.smartToolBar1 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.menuTool1 = new Xceed.SmartUI.Controls.ToolBar.MenuTool("Tasks");
			this.addTaskMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Add Task...");
			this.removeTaskMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Remove Task");
			this.scheduleGridControl = new Xceed.Grid.GridControl();
			this.column1 = new Xceed.Grid.Column();
			this.column2 = new Xceed.Grid.Column();
			this.column3 = new Xceed.Grid.Column();
			this.column4 = new Xceed.Grid.Column();
			this.column5 = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.scheduleGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// smartToolBar1
			// 
			this.smartToolBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																				this.menuTool1});
			this.smartToolBar1.Location = new System.Drawing.Point(0, 0);
			this.smartToolBar1.Name = "smartToolBar1";
			this.smartToolBar1.Size = new System.Drawing.Size(736, 23);
			this.smartToolBar1.TabIndex = 0;
			this.smartToolBar1.Text = "smartToolBar1";
			this.smartToolBar1.UIStyle = (Xceed.SmartUI.UIStyle.UIStyle)0;
			// 
			// menuTool1
			// 
			this.menuTool1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
																			this.addTaskMenuItem,
																			this.removeTaskMenuItem});
			this.menuTool1.Text = "Tasks";
			// 
			// addTaskMenuItem
			// 
			this.addTaskMenuItem.Text = "Add Task...";
			this.addTaskMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.addTaskMenuItem_Click);
			// 
			// removeTaskMenuItem
			// 
			this.removeTaskMenuItem.Text = "Remove Task";
			this.removeTaskMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.removeTaskMenuItem_Click);
			// 
			// scheduleGridControl
			// 
			this.scheduleGridControl.Columns.Add(this.column1);
			this.scheduleGridControl.Columns.Add(this.column2);
			this.scheduleGridControl.Columns.Add(this.column3);
			this.scheduleGridControl.Columns.Add(this.column4);
			this.scheduleGridControl.Columns.Add(this.column5);
			this.scheduleGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.scheduleGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.scheduleGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.scheduleGridControl.Location = new System.Drawing.Point(0, 23);
			this.scheduleGridControl.Name = "scheduleGridControl";
			this.scheduleGridControl.ReadOnly = true;
			this.scheduleGridControl.SelectionMode = System.Windows.Forms.SelectionMode.One;
			this.scheduleGridControl.Size = new System.Drawing.Size(736, 414);
			this.scheduleGridControl.TabIndex = 1;
			// 
			// column1
			// 
			this.column1.VisibleIndex = 0;
			this.column1.Width = 43;
			this.column1.Initialize("ID", typeof(string));
			// 
			// column2
			// 
			this.column2.VisibleIndex = 2;
			this.column2.Width = 111;
			this.column2.Initialize("CRON Schedule", typeof(string));
			// 
			// column3
			// 
			this.column3.VisibleIndex = 3;
			this.column3.Width = 185;
			this.column3.Initialize("Description", typeof(string));
			// 
			// column4
			// 
			this.column4.VisibleIndex = 4;
			this.column4.Width = 285;
			this.column4.Initialize("Parameters", typeof(string));
			// 
			// column5
			// 
			this.column5.VisibleIndex = 1;
			this.column5.Width = 135;
			this.column5.Initialize("Task", typeof(string));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
			// 
			// celldataRowTemplate1column1
			// 
			this.celldataRowTemplate1column1.Initialize("ID");
			// 
			// celldataRowTemplate1column2
			// 
			this.celldataRowTemplate1column2.Initialize("CRON Schedule");
			// 
			// celldataRowTemplate1column3
			// 
			this.celldataRowTemplate1column3.Initialize("Description");
			// 
			// celldataRowTemplate1column4
			// 
			this.celldataRowTemplate1column4.Initialize("Parameters");
			// 
			// celldataRowTemplate1column5
			// 
			this.celldataRowTemplate1column5.Initialize("Task");
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
			// 
			// cellcolumnManagerRow1column1
			// 
			this.cellcolumnManagerRow1column1.Initialize("ID");
			// 
			// cellcolumnManagerRow1column2
			// 
			this.cellcolumnManagerRow1column2.Initialize("CRON Schedule");
			// 
			// cellcolumnManagerRow1column3
			// 
			this.cellcolumnManagerRow1column3.Initialize("Description");
			// 
			// cellcolumnManagerRow1column4
			// 
			this.cellcolumnManagerRow1column4.Initialize("Parameters");
			// 
			// cellcolumnManagerRow1column5
			// 
			this.cellcolumnManagerRow1column5.Initialize("Task");
			// 
			// ScheduledTaskForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(736, 437);
			this.Controls.Add(this.scheduleGridControl);
			this.Controls.Add(this.smartToolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ScheduledTaskForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Scheduled Tasks...";
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.scheduleGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);

		}
        #endregion

		/// <summary>
		/// Toolbar route to the same action as the context menu's Add... item; the Remove Task item
		/// below mirrors Remove.
		/// </summary>
		private void addTaskMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			AddTask();
		}

		private void removeTaskMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			RemoveTask();
		}

 

        public void LoadSchedules() {
            // GetSchedules runs outside the try, so an exception from it reaches the caller
            // instead of the error dialog.
            _schedules=_pc.GetSchedules();
            // Clearing first keeps grid rows and _schedules one-to-one by index.
            scheduleGridControl.DataRows.Clear();

            try {

                // BeginInit and EndInit bracket the bulk insert; the finally block ends the init
                // even when a row fails partway through, and the rows added so far stay in the
                // grid.
                scheduleGridControl.BeginInit();
                foreach(ScheduleData d in _schedules) {
                    Xceed.Grid.DataRow nr=scheduleGridControl.DataRows.AddNew();
                    // Cells are looked up by the names given to Initialize in InitializeComponent,
                    // so those strings must match exactly. Each value is turned into text by
                    // concatenating it with an empty string, since every column is typed as
                    // string.
                    nr.Cells["ID"].Value="" +d.ScheduleId;
                    nr.Cells["Task"].Value=""+d.TaskId;
                    nr.Cells["CRON Schedule"].Value=d.Schedule;
                    nr.Cells["Description"].Value=d.Description;
                    ProXiUtil.Print("SCHEDULED TASK: "+d.ScheduleId);
                    StringBuilder sb=new StringBuilder();
                    Hashtable ht=d.Parameters;
                    // Parameters are flattened into key='value' pairs, each followed by ", ". For
                    // example, keys a→1 and b→2 give a='1', b='2', with a trailing separator, in
                    // whatever order the Hashtable enumerates its keys. A value that is not a
                    // string makes the cast throw, which lands in the catch below.
                    foreach(string key in ht.Keys) {
                        sb.Append(key);
                        sb.Append("='");
                        sb.Append((string)ht[key]);
                        sb.Append("', ");
                    }

                    nr.Cells["Parameters"].Value=sb.ToString();
                    nr.EndEdit();
                }
            }
            catch(Exception e) {
                // Any failure shows one error dialog with the exception text and stops the loop.
                ProXiUtil.ErrorDialog(this,"Error Loading Scheduled Tasks","An error was encounter while loading scheduled tasks: "+e);
            }
            finally {
                scheduleGridControl.EndInit();
            }

        }

    }

}
