/*
 * Shows a robot's services in a read-only grid and lets the user start, stop or restart the
 * selected one through the ProXiConnector. StartCollecting covers the grid with a loading panel on
 * first use and starts a background thread; CollectData polls GetRobotServices in a loop and hands
 * each result to UpdateGridContents, which moves onto the UI thread and rebuilds the rows.
 * StopCollecting ends the loop by bumping a shared generation counter. Button clicks act on the
 * selected row's service name and do not refresh the grid themselves, so a change appears on the
 * next poll.
 */
#region Using Statements

using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Editors;
using Xceed.SmartUI;
using System.Resources;
using MeldeTo.ProX.ProXiViewer.Threading;
using MeldeTo.ProX.Common.Db;

#endregion
namespace MeldeTo.ProX.ProXiViewer.Tools
{
	public class ServiceControlManager : System.Windows.Forms.UserControl, ICollector
	{
		#region Class Members

		/// <summary>
		/// Read-only, single-selection grid whose cells are bound by name to ServiceName, Status
		/// and StartupType, and which is sorted ascending by ServiceName.
		/// </summary>
		private Xceed.Grid.GridControl servicesGridControl;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.Column column5;
		private Xceed.Grid.Column column10;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column5;
		private Xceed.Grid.DataCell celldataRowTemplate1column10;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column10;
		private System.Windows.Forms.Button restartServiceButton;
		private System.Windows.Forms.Button stopServiceButton;
		private System.Windows.Forms.Button startServiceButton;
		private System.Windows.Forms.Panel panelBottom;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Panel panel1;
		private System.ComponentModel.IContainer components=null;
		/// <summary>
		/// False until the first grid update finishes; StartCollecting uses it to decide whether to
		/// show the loading panel, and StopCollecting clears it so the panel appears again on the
		/// next start.
		/// </summary>
		private bool initialized = false;
		private LoadingPanel loadingPanel = new LoadingPanel();
		/// <summary>
		/// Volatile so the polling thread sees the UI thread's increment; each CollectData loop
		/// keeps running only while this still equals the value it captured at start.
		/// </summary>
		private volatile int generation = 0;
		private ProXiConnector _pc = null;
		/// <summary>
		/// Robot id and credentials passed on every connector call; set by the constructor and
		/// replaceable through the public properties.
		/// </summary>
		private string robotId = null;
		private string username = null;
		private string password = null;
		#endregion

        #region Dispose & Component Designer generated code

        protected override void Dispose( bool disposing )
		{
            if ( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.servicesGridControl = new Xceed.Grid.GridControl();
            this.column1 = new Xceed.Grid.Column();
            this.column5 = new Xceed.Grid.Column();
            this.column10 = new Xceed.Grid.Column();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column10 = new Xceed.Grid.DataCell();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column10 = new Xceed.Grid.ColumnManagerCell();
            this.restartServiceButton = new System.Windows.Forms.Button();
            this.stopServiceButton = new System.Windows.Forms.Button();
            this.startServiceButton = new System.Windows.Forms.Button();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.servicesGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // servicesGridControl
            // 
            this.servicesGridControl.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.servicesGridControl.Columns.Add(this.column1);
            this.servicesGridControl.Columns.Add(this.column5);
            this.servicesGridControl.Columns.Add(this.column10);
            this.servicesGridControl.DataRowTemplate = this.dataRowTemplate1;
            this.servicesGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.servicesGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
            this.servicesGridControl.GridLineColor = System.Drawing.Color.Transparent;
            this.servicesGridControl.Location = new System.Drawing.Point(0, 0);
            this.servicesGridControl.Name = "servicesGridControl";
            this.servicesGridControl.ReadOnly = true;
            this.servicesGridControl.SelectionMode = System.Windows.Forms.SelectionMode.One;
            this.servicesGridControl.Size = new System.Drawing.Size(819, 563);
            this.servicesGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column10});
            this.servicesGridControl.TabIndex = 6;
            this.servicesGridControl.SelectedRowsChanged += new System.EventHandler(this.servicesGridControl_SelectedRowsChanged);
            // 
            // column1
            // 
            this.column1.SortDirection = Xceed.Grid.SortDirection.None;
            this.column1.Title = "Startup Type";
            this.column1.VisibleIndex = 2;
            this.column1.Width = 158;
            this.column1.Initialize("StartupType", typeof(string));
            // 
            // column5
            // 
            this.column5.SortDirection = Xceed.Grid.SortDirection.None;
            this.column5.Title = "Status";
            this.column5.VisibleIndex = 1;
            this.column5.Width = 129;
            this.column5.Initialize("Status", typeof(string));
            // 
            // column10
            // 
            this.column10.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.column10.Title = "Service Name";
            this.column10.VisibleIndex = 0;
            this.column10.Width = 289;
            this.column10.Initialize("ServiceName", typeof(string));
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column10);
            // 
            // celldataRowTemplate1column1
            // 
            this.celldataRowTemplate1column1.Initialize("StartupType");
            // 
            // celldataRowTemplate1column5
            // 
            this.celldataRowTemplate1column5.Initialize("Status");
            // 
            // celldataRowTemplate1column10
            // 
            this.celldataRowTemplate1column10.Initialize("ServiceName");
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column10);
            // 
            // cellcolumnManagerRow1column1
            // 
            this.cellcolumnManagerRow1column1.AccessibleName = "ImageName";
            this.cellcolumnManagerRow1column1.Initialize("StartupType");
            // 
            // cellcolumnManagerRow1column5
            // 
            this.cellcolumnManagerRow1column5.AccessibleName = "CPU";
            this.cellcolumnManagerRow1column5.Initialize("Status");
            // 
            // cellcolumnManagerRow1column10
            // 
            this.cellcolumnManagerRow1column10.AccessibleName = "UserName";
            this.cellcolumnManagerRow1column10.Initialize("ServiceName");
            // 
            // restartServiceButton
            // 
            this.restartServiceButton.Location = new System.Drawing.Point(214, 10);
            this.restartServiceButton.Name = "restartServiceButton";
            this.restartServiceButton.Size = new System.Drawing.Size(98, 27);
            this.restartServiceButton.TabIndex = 7;
            this.restartServiceButton.Text = "Restart Service";
            this.restartServiceButton.UseVisualStyleBackColor = true;
            this.restartServiceButton.Click += new System.EventHandler(this.restartServiceButton_Click);
            // 
            // stopServiceButton
            // 
            this.stopServiceButton.Location = new System.Drawing.Point(110, 10);
            this.stopServiceButton.Name = "stopServiceButton";
            this.stopServiceButton.Size = new System.Drawing.Size(98, 27);
            this.stopServiceButton.TabIndex = 8;
            this.stopServiceButton.Text = "Stop Service";
            this.stopServiceButton.UseVisualStyleBackColor = true;
            this.stopServiceButton.Click += new System.EventHandler(this.stopServiceButton_Click);
            // 
            // startServiceButton
            // 
            this.startServiceButton.Location = new System.Drawing.Point(6, 10);
            this.startServiceButton.Name = "startServiceButton";
            this.startServiceButton.Size = new System.Drawing.Size(98, 27);
            this.startServiceButton.TabIndex = 9;
            this.startServiceButton.Text = "Start Service";
            this.startServiceButton.UseVisualStyleBackColor = true;
            this.startServiceButton.Click += new System.EventHandler(this.startServiceButton_Click);
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.panel2);
            this.panelBottom.Controls.Add(this.panel1);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 563);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(819, 46);
            this.panelBottom.TabIndex = 10;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.restartServiceButton);
            this.panel2.Controls.Add(this.startServiceButton);
            this.panel2.Controls.Add(this.stopServiceButton);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(39, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(461, 46);
            this.panel2.TabIndex = 7;
            // 
            // panel1
            // 
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(39, 46);
            this.panel1.TabIndex = 6;
            // 
            // ServiceControlManager
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.servicesGridControl);
            this.Controls.Add(this.panelBottom);
            this.Name = "ServiceControlManager";
            this.Size = new System.Drawing.Size(819, 609);
            ((System.ComponentModel.ISupportInitialize)(this.servicesGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        #region Public Properties

        public string RobotId
        {
            get { return robotId; }
            set { robotId = value; }
        }
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }

        #endregion

        #region ServiceControlManager Constructor

        public ServiceControlManager(ProXiConnector pc, string clientID)
		{
			InitializeComponent();
            _pc = pc;
            // Looks up the robot id for this client and copies the current user's credentials
            // once, so later changes to the connector's user are not picked up.
            robotId = _pc.GetGridData(clientID, DbConnector.FmitRobotIDColumn);
            username = _pc.GetUser().FmitUserId;
            password = _pc.GetUser().FmitPassword;
		}

        #endregion

        #region ICollector Implementation

        public void StartCollecting()
        {
            // The loading panel is only added on a fresh start; a restart after StopCollecting
            // adds it again because initialized was cleared.
            if (!initialized)
            {
                this.servicesGridControl.Visible = false;
                loadingPanel.Dock = DockStyle.Fill;
                loadingPanel.Location = new Point(0, 0);
                loadingPanel.Size = new Size(this.Width, this.Height);
                this.Controls.Add(loadingPanel);
                loadingPanel.BringToFront();
                loadingPanel.Visible = true;
            }
            // Each call starts a new thread, so calling it twice without StopCollecting can leave
            // two threads running.
            ThreadRunner collector = new ThreadRunner(this);
            Thread thread = new Thread(new ThreadStart(collector.Execute));
            thread.Start();
        }

        /// <summary>
        /// Delegate used to re-enter UpdateGridContents on the grid's UI thread.
        /// </summary>
        private delegate void UpdateGridContentsCallback(Hashtable values);
        public void UpdateGridContents(Hashtable values)
        {
            if (this.servicesGridControl.InvokeRequired)
            {
                // Invoke blocks the polling thread until the rebuild finishes on the UI thread, so
                // polls never overlap a rebuild.
                this.servicesGridControl.Invoke(new UpdateGridContentsCallback(this.UpdateGridContents), new object[] { values });
            }
            else
            {
                DataRow selectedDataRow = null;
                try
                {
                    if (this.servicesGridControl == null || this.servicesGridControl.DataRows == null) return;
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    // Remembers the selected service by name, because the rows are cleared and
                    // recreated below; with single selection at most one row matches.
                    String lastSelectedProcess = String.Empty;
                    for (int i = 0; i < this.servicesGridControl.DataRows.Count; i++)
                    {
                        Row candidateRow = this.servicesGridControl.DataRows[i];
                        if (candidateRow.IsSelected)
                        {
                            lastSelectedProcess = (String)((CellRow)(DataRow)candidateRow).Cells["ServiceName"].Value;
                        }
                    }
                    this.servicesGridControl.DataRows.Clear();
                    this.servicesGridControl.BeginInit();
                    // Each key is a service name and each value a Hashtable holding "STATE" and
                    // "STARTUPTYPE" codes; for example SvcA with STATE "4" and STARTUPTYPE "3"
                    // becomes a row showing Running and Automatic.
                    foreach (String serviceName in values.Keys)
                    {
                        Hashtable statusInfo = (Hashtable)values[serviceName];
                        String startupType = (String)statusInfo["STARTUPTYPE"];
                        String status = (String)statusInfo["STATE"];
                        DataRow row = this.servicesGridControl.DataRows.AddNew();
                        row.Cells["ServiceName"].Value = serviceName;
                        row.Cells["Status"].Value = this.GetStatusText(status);
                        row.Cells["StartupType"].Value = this.GetStartupText(startupType);
                        row.CanBeSelected = true;
                        row.CanBeCurrent = true;
                        row.EndEdit();
                        // The new row for the same service name becomes the selection to restore
                        // after EndInit.
                        if (serviceName == lastSelectedProcess)
                        {
                            selectedDataRow = row;
                        }
                    }
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error Loading Processes", "An error was encounter while loading processes: " + ex);
                }
                finally
                {
                    // Runs even after an error, so the grid is always shown and the loading panel
                    // hidden, possibly with a partial list of rows.
                    this.servicesGridControl.EndInit();
                    if (selectedDataRow != null)
                    {
                        // Restoring selection and current row after EndInit keeps the user's
                        // choice across refreshes and scrolls it into view.
                        this.servicesGridControl.SelectedRows.ResetTo(selectedDataRow);
                        this.servicesGridControl.CurrentRow = selectedDataRow;
                        this.servicesGridControl.CurrentRow.BringIntoView();
                    }
                    this.initialized = true;
                    servicesGridControl.Visible = true;
                    loadingPanel.Visible = false;
                }
            }
        }
        public void CollectData()
        {
            int myGeneration = this.generation;
            // Polls every 5000 ms until StopCollecting moves the generation on. The stop takes
            // effect only after the current fetch and sleep finish.
            while (myGeneration == this.generation)
            {
                try
                {
                    // A failed fetch only changes the loading panel's label; the loop then still
                    // sleeps 5000 ms before retrying.
                    Hashtable servicesData = this._pc.GetRobotServices(robotId, username, password);
                    this.UpdateGridContents(servicesData);
                }
                catch (System.Exception)
                {
                    loadingPanel.SetLabelText("Communication Error.  Retrying....");
                }
                System.Threading.Thread.Sleep(5000);
            }
        }

        public void StopCollecting()
        {
            // Moving the generation makes any running CollectData loop exit after its current
            // pass.
            this.generation++;
            this.initialized = false;
        }

        #endregion

        #region Service Control Event Handlers

        private void servicesGridControl_SelectedRowsChanged(object sender, EventArgs e)
        {
            if (sender == this.servicesGridControl && this.servicesGridControl.SelectedRows.Count > 0)
            {
                if (this.servicesGridControl.SelectedRows[0] is CellRow)
                {
                    CellRow row = (CellRow)this.servicesGridControl.SelectedRows[0];
                    // Cells[1] is Status, given the template's cell order StartupType, Status,
                    // ServiceName.
                    string status = (string)row.Cells[1].Value;
                    // Only Running and Stopped change the buttons; any other status leaves them as
                    // they were for the previous selection.
                    if (status == "Running")
                    {
                        this.stopServiceButton.Enabled = true;
                        this.restartServiceButton.Enabled = true;
                        this.startServiceButton.Enabled = false;
                    }
                    else if (status == "Stopped")
                    {
                        this.stopServiceButton.Enabled = false;
                        this.restartServiceButton.Enabled = false;
                        this.startServiceButton.Enabled = true;
                    }
                }
            }
        }
        private void restartServiceButton_Click(object sender, EventArgs e)
        {
            if (this.servicesGridControl.SelectedRows.Count > 0 && this.servicesGridControl.SelectedRows[0] is CellRow)
            {
                CellRow row = (CellRow)this.servicesGridControl.SelectedRows[0];
                // Cells[2] is ServiceName in the template's cell order.
                string serviceName = (string)row.Cells[2].Value;
                // Goes through the public properties, so a value set after construction is used.
                this._pc.RestartRobotService(RobotId, Username, Password, serviceName);
            }
        }
        private void stopServiceButton_Click(object sender, EventArgs e)
        {
            if (this.servicesGridControl.SelectedRows.Count > 0 && this.servicesGridControl.SelectedRows[0] is CellRow)
            {
                CellRow row = (CellRow)this.servicesGridControl.SelectedRows[0];
                string serviceName = (string)row.Cells[2].Value;
                this._pc.StopRobotService(RobotId, Username, Password, serviceName);
            }
        }
        private void startServiceButton_Click(object sender, EventArgs e)
        {
            if (this.servicesGridControl.SelectedRows.Count > 0 && this.servicesGridControl.SelectedRows[0] is CellRow)
            {
                CellRow row = (CellRow)this.servicesGridControl.SelectedRows[0];
                string serviceName = (string)row.Cells[2].Value;
                this._pc.StartRobotService(RobotId, Username, Password, serviceName);
            }
        }

        #endregion

        #region Service Data Methods

        /// <summary>
        /// Maps the state code string to display text: "1" Stopped, "4" Running, and any unlisted
        /// code or null gives Unknown.
        /// </summary>
        private string GetStatusText(string status)
        {
            String temp = "";
            if (status == "1") temp = "Stopped";
            else if (status == "2") temp = "Start Pending";
            else if (status == "3") temp = "Stop Pending";
            else if (status == "4") temp = "Running";
            else if (status == "5") temp = "Pending";
            else if (status == "6") temp = "Pause Pending";
            else if (status == "7") temp = "Paused";
            else temp = "Unknown";
            return temp;
        }
        /// <summary>
        /// Maps the startup code string to display text: "1" Disabled, "2" Manual, "3" Automatic,
        /// anything else Unknown.
        /// </summary>
        private string GetStartupText(string startupType)
        {
            String temp = "";
            if (startupType == "1") temp = "Disabled";
            else if (startupType == "2") temp = "Manual";
            else if (startupType == "3") temp = "Automatic";
            else temp = "Unknown";
            return temp;
        }
        #endregion
    }
}
