/*
 * Builds a management window for one computer, whose client ID is the first entry of the device
 * list. A Patching tab is shown only to non-customer users who are department managers, super
 * users or admins. It reads that client's Windows Update patches through the connector into a
 * GUID-keyed table, then fills a filtered, read-only grid and a four-bar status chart from it.
 * Context-menu actions write new statuses back and reload both. When the client has a non-empty
 * robot ID, four more tabs are added, each hosting a control built from the connector and client
 * ID. Choosing a tab starts collection on that page's collector and stops it on the others, and
 * closing the form stops them all.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Data;
using Xceed.Grid;
using Xceed.Chart.Core;
using Xceed.Chart.Standard;
using MeldeTo.ProX.ProXiViewer.Threading;
using MeldeTo.ProX.ProXiViewer.Tools;

namespace MeldeTo.ProX.ProXiViewer {
	/// <summary>
	/// All state below is tied to the single client ID captured in the constructor; a new form is
	/// built for each computer.
	/// </summary>
	public class ManageServerForm : System.Windows.Forms.Form {
		private System.Windows.Forms.Panel panel11;
		private System.Windows.Forms.Panel panelPatchingUpper;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox patchingRequiredNoCheckBox;
        private System.Windows.Forms.CheckBox patchingRequiredYesCheckBox;
        private System.Windows.Forms.Button patchesRefreshButton;
        private System.Windows.Forms.CheckBox patchesIgnoredCheckBox;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox patchesDeclinedCheckBox;
        private System.Windows.Forms.TextBox patchingFilterTextBox;
        private System.Windows.Forms.CheckBox patchesApprovedCheckBox;
        private System.Windows.Forms.CheckBox patchesNotReviewedCheckBox;
        private System.Windows.Forms.Button patchesClearButton;
        private Xceed.Chart.ChartControl patchingDetailChartControl;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelClientID;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label labelComputerName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label patchingStatusLabel;
        private System.Windows.Forms.CheckBox patchingKBArticlesCheckBox;
        private System.Windows.Forms.CheckBox patchingManuallyCheckBox;
		private Xceed.Grid.GridControl patchingGridControl;
		private Xceed.Grid.Column column14;
		private Xceed.Grid.Column column15;
		private Xceed.Grid.Column column16;
		private Xceed.Grid.Column column17;
		private Xceed.Grid.Column column18;
		private Xceed.Grid.Column column19;
		private Xceed.Grid.Column column20;
		private Xceed.Grid.Column column21;
		private Xceed.Grid.Column column22;
		private Xceed.Grid.Column column23;
		private Xceed.Grid.Column column24;
		private Xceed.Grid.DataRow dataRowTemplate3;
		private Xceed.Grid.DataCell celldataRowTemplate3column14;
		private Xceed.Grid.DataCell celldataRowTemplate3column15;
		private Xceed.Grid.DataCell celldataRowTemplate3column16;
		private Xceed.Grid.DataCell celldataRowTemplate3column17;
		private Xceed.Grid.DataCell celldataRowTemplate3column18;
		private Xceed.Grid.DataCell celldataRowTemplate3column19;
		private Xceed.Grid.DataCell celldataRowTemplate3column20;
		private Xceed.Grid.DataCell celldataRowTemplate3column21;
		private Xceed.Grid.DataCell celldataRowTemplate3column22;
		private Xceed.Grid.DataCell celldataRowTemplate3column23;
        private Xceed.Grid.DataCell celldataRowTemplate3column24;
        private Xceed.Grid.GroupByRow groupByRow4;
		private Xceed.Grid.ColumnManagerRow columnManagerRow4;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column14;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column15;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column16;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column17;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column18;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column19;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column20;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column21;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column22;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column23;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column24;
        private System.Windows.Forms.CheckBox patchingCriticalCheckBox;
        private System.Windows.Forms.CheckBox patchingFailedCheckBox;
        private Xceed.Grid.Column column1;
        private Xceed.Grid.DataCell celldataRowTemplate3column1;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow4column1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button buttonCloseForm;
        /// <summary>
        /// Connector used for every read and write; it also supplies the department ID passed to
        /// patch queries and status updates.
        /// </summary>
        private ProXiConnector _pc;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Patches from the last reload, keyed by GUID; a later patch with a GUID already present
        /// replaces the earlier one. Filter changes rebuild the grid from this table without
        /// querying again.
        /// </summary>
        private Hashtable _patchHash = new Hashtable();
        private ArrayList _devices;
        /// <summary>
        /// Passed as the reload argument by the filter handlers and cleared after each use, so a
        /// true value causes exactly one database reload on the next filter change.
        /// </summary>
        private bool _patchingCustomerChanged = false;
        private string _clientID;
        private string[] _customerList;
        /// <summary>
        /// Index of the first tab that may hold a collector: 1 while the Patching tab sits at index
        /// 0, and 0 once that tab is removed. The start and stop loops begin here.
        /// </summary>
        private int _firstFMITTab = 1;
        /// <summary>
        /// Created on the first grid load so that the same delegate instance can be removed before
        /// it is added again to the template cells.
        /// </summary>
        private EventHandler _patchGridCellDoubleClick = null;

		public ManageServerForm(ProXiConnector pc, ArrayList devices) {
			//
			// Required for Windows Form Designer support
			//
            InitializeComponent();
            //
            _pc = pc;
            _devices = devices;
            // Requires a non-empty device list whose first element is a string client ID; further
            // entries are not read here.
            _clientID = (string)_devices[0];
            labelClientID.Text = _clientID;
            labelComputerName.Text = _pc.GetClientName(_clientID);
            _customerList = _pc.GetMetadataColumnValues(DbConnector.CustomerColumn, UserManager.GetAllowedSystemsList());
            // Setup context menus
            SetupContextMenus();
            // Load patching info
            if (!UserManager.IsCustomer() && (UserManager.IsDepartmentManager() || UserManager.IsSuperUser() || UserManager.IsAdmin())) {
                LoadPatchingTab();
            }
            else {
                tabControl1.TabPages.Remove(tabPage1);
                _firstFMITTab = 0;
            }
            //
            string fmitRobotId = _pc.GetGridData(_clientID, DbConnector.FmitRobotIDColumn);
            // Admin tabs are added only when the client has a non-empty robot ID in the grid data.
            if (!String.IsNullOrEmpty(fmitRobotId)) {
                LoadAdminTools();
            }
		}

        /// <summary>
        /// Adds four tabs in order, each filled by a docked control built from the connector and
        /// client ID. The start and stop loops read Controls[0] of every tab from _firstFMITTab on,
        /// so each page added here must keep its control as the first child.
        /// </summary>
        private void LoadAdminTools() {
            TabPage page = new TabPage();
            page.Text = "Performance";
            TaskManagerPerformance p = new TaskManagerPerformance(_pc, _clientID);
            p.Dock = DockStyle.Fill;
            page.Controls.Add(p);
            tabControl1.TabPages.Add(page);
            // Processes
            page = new TabPage();
            page.Text = "Processes";
            TaskManagerProcesses tm = new TaskManagerProcesses(_pc, _clientID);
            tm.Dock = DockStyle.Fill;
            page.Controls.Add(tm);
            tabControl1.TabPages.Add(page);
            // Users
            page = new TabPage();
            page.Text = "Users";
            TaskManagerUsers tu = new TaskManagerUsers(_pc, _clientID);
            tu.Dock = DockStyle.Fill;
            page.Controls.Add(tu);
            tabControl1.TabPages.Add(page);
            // Services
            page = new TabPage();
            page.Text = "Services";
            ServiceControlManager sc = new ServiceControlManager(_pc, _clientID);
            sc.Dock = DockStyle.Fill;
            page.Controls.Add(sc);
            tabControl1.TabPages.Add(page);
        }
        
        /// <summary>
        /// All four actions share one handler, which tells them apart by the item text; changing a
        /// caption here means changing the matching string in popupPatchingGrid. The "-" item is a
        /// separator.
        /// </summary>
        private void SetupContextMenus() {
            ContextMenu cm = new ContextMenu();
            cm.MenuItems.Add("Approve", new EventHandler(popupPatchingGrid));
            cm.MenuItems.Add("Decline", new EventHandler(popupPatchingGrid));
            cm.MenuItems.Add("Ignore", new EventHandler(popupPatchingGrid));
            cm.MenuItems.Add("-");
            cm.MenuItems.Add("Details", new EventHandler(popupPatchingGrid));
            this.patchingGridControl.ContextMenu = cm;
        }

        /// <summary>
        /// Reads the manual-patching flag for this single client, then reloads the grid and chart
        /// from the database.
        /// </summary>
        private void LoadPatchingTab() {
            // Note: patchingManually override applies only to device (not a group)
            ArrayList clientIDs = new ArrayList();
            clientIDs.Add(_clientID);
            string[] patchingManually = _pc.GetMetadataColumnValues(DbConnector.IsManualPatchingColumn, clientIDs);
            patchingManuallyCheckBox.Checked = false;
            // The box is checked only when exactly one value comes back and it equals "true"
            // ignoring case; no value, several values, empty or other text leave it unchecked. The
            // CheckedChanged handler is already wired, so each change of Checked here also runs
            // patchingManuallyCheckBox_CheckedChanged and writes the value back.
            if (patchingManually.Length == 1) {
                String chkVal = patchingManually[0];
                if (!String.IsNullOrEmpty(chkVal) && chkVal.ToLower().Equals("true"))
                    patchingManuallyCheckBox.Checked = true;
            }
            //
            LoadPatchingGrid(true);
        }
        
        /// <summary>
        /// Rebuilds the grid from the cached patches without a database query.
        /// </summary>
        private void LoadPatchingGrid() {
            LoadPatchingGrid(false);
        }

        /// <summary>
        /// With reload true, this re-wires the cell double-click handler, fetches all patches for
        /// the client, rebuilds _patchHash and redraws the chart; with false it only re-filters the
        /// cached table. Either way the grid rows are rebuilt from _patchHash and the status label
        /// shows how many rows were added.
        /// </summary>
        private void LoadPatchingGrid(bool reload) {
            if (_patchGridCellDoubleClick == null)
                _patchGridCellDoubleClick = new EventHandler(this.patchingTableRow_DoubleClick);
            //
            Font boldFont = new Font(patchingGridControl.Font, FontStyle.Bold);
            // Get filter
            string filter = patchingFilterTextBox.Text.Trim();
            // Reset table?
            if (reload) {
                // Add double-click handler for displaying patching details. 
                try {
                    patchingGridControl.BeginInit();

                    // Removing before adding keeps one subscription per template cell across
                    // repeated reloads; removing a handler that is not attached does nothing.
                    foreach (DataCell columnCell in this.patchingGridControl.DataRowTemplate.Cells) {
                        columnCell.DoubleClick -= _patchGridCellDoubleClick;
                        columnCell.DoubleClick += _patchGridCellDoubleClick;
                    }
                }
                finally {
                    patchingGridControl.EndInit();
                }
                // Get details of the patches for this client from the database.
                List<WindowsUpdatePatchData> patches = _pc.GetWindowsUpdatePatches(
                    _pc.DepartmentId,
                    null,
                    _clientID,
                    StatusType.All,
                    false);
                // Cleared before refilling so that patches no longer returned disappear; a null
                // result leaves the table empty and the chart at zero.
                _patchHash.Clear();
                if (patches != null) {
                    foreach (WindowsUpdatePatchData patch in patches) {
                        _patchHash[patch.Guid] = patch;
                    }
                }
                LoadPatchingDetailChart(patches);
            }
            // Load grid
            int numEntries = 0;
            try {
                patchingGridControl.BeginInit();

                // All rows are discarded and rebuilt, so per-row colours and fonts are set fresh
                // on each pass.
                patchingGridControl.DataRows.Clear();

                foreach (Object o in _patchHash.Values) {
                    WindowsUpdatePatchData p = (WindowsUpdatePatchData)o;
                    // The title filter is a case-insensitive substring test, e.g. "security" keeps
                    // "Security Update for X". An empty or all-blank filter keeps every title.
                    if ((!String.IsNullOrEmpty(filter) && !p.Title.ToLower().Contains(filter.ToLower()))) continue;
                    // A patch starts hidden and is shown when its status box is ticked. The
                    // mandatory and optional boxes exclude outright via continue, and KB-only and
                    // critical-only hide it again. A ticked Failed box then shows any patch with
                    // failures. Example: an Ignored, non-critical patch with 2 failures, with
                    // Ignored unticked and Critical Only ticked, is still shown because Failed is
                    // ticked.
                    bool skip = true;
                    if (p.Status == StatusType.NotReviewed && patchesNotReviewedCheckBox.Checked) { skip = false; }
                    if (p.Status == StatusType.Approved && patchesApprovedCheckBox.Checked) { skip = false; }
                    if (p.Status == StatusType.Declined && patchesDeclinedCheckBox.Checked) { skip = false; }
                    if (p.Status == StatusType.Ignored && patchesIgnoredCheckBox.Checked) { skip = false; }
                    if (p.IsRequired && !patchingRequiredYesCheckBox.Checked) continue;                        // skip required?
                    if (!p.IsRequired && !patchingRequiredNoCheckBox.Checked) continue;                         // skip optional?
                    if (!ProXiUtil.IsKBPatch(p.Title) && patchingKBArticlesCheckBox.Checked) skip = true;       // skip KB articles?
                    if (p.Severity != SeverityType.Critical && patchingCriticalCheckBox.Checked) skip = true;   // skip critical?
                    if (p.Failures > 0 && patchingFailedCheckBox.Checked) { skip = false; }            // skip failed?
                    if (skip) continue;
                    DataRow dr = patchingGridControl.DataRows.AddNew();
                    numEntries += 1;
                    dr.Cells["Title"].Value = p.Title;
                    if (p.IsRequired) {
                        dr.Cells["Required"].Value = "YES";
                        dr.Cells["Required"].ForeColor = Color.Red;
                    }
                    else {
                        dr.Cells["Required"].Value = "no";
                    }
                    string rebootStr = "";
                    // Any reboot value outside these three cases leaves the cell empty.
                    switch (p.IsReboot) {
                        case RebootType.Never:
                            rebootStr = "Never restarts";
                            break;
                        case RebootType.RequestOrNot:
                            rebootStr = "Can request restart";
                            break;
                        case RebootType.Always:
                            rebootStr = "Requires restart";
                            break;
                    }
                    dr.Cells["Reboot"].Value = rebootStr;
                    dr.Cells["Exclusive"].Value = p.IsExclusive ? "YES" : "no";
                    dr.Cells["Category"].Value = p.Category;
                    dr.Cells["Severity"].Value = ProXiUtil.GetPatchSeverityString(p.Severity);
                    dr.ReadOnly = true; // allow row selection, but not cell editing
                    // Installations
                    int numReviewed = p.Status == StatusType.NotReviewed ? 1 : 0;
                    int numIgnored = p.Status == StatusType.Ignored ? 1 : 0;
                    int numDeclined = p.Status == StatusType.Declined ? 1 : 0;
                    int numApproved = p.Status == StatusType.Approved ? 1 : 0;
       				int numReceived = numReviewed + numDeclined + numApproved; // total
                    //
                    dr.Cells["NumApproved"].Value = "" + numApproved;
                    dr.Cells["NumIgnored"].Value = "" + numIgnored;
                    dr.Cells["NumDeclined"].Value = "" + numDeclined;
                    // The failure count is shown as reported, and any failure turns the whole row
                    // red.
                    dr.Cells["NumFailed"].Value = "" + p.Failures;
                    if (p.Failures > 0) {
                        dr.ForeColor = Color.Red;
                    }
                    // Set status
                    string status = "";
                    // Not-reviewed patches, and any status other than the three named, get an
                    // empty status text plus bold Status and Title cells.
                    if (p.Status == StatusType.Declined)  status = "Declined";
                    else if (p.Status == StatusType.Approved)  status = "Approved";
                    else if (p.Status == StatusType.Ignored)  status = "Ignored";
                    else {
                        dr.Cells["Status"].Font = boldFont;
                        dr.Cells["Title"].Font = boldFont;
                    }
                    dr.Cells["Status"].Value = status;
                    // Add GUID, which is hidden
                    dr.Cells["GUID"].Value = p.Guid;
                    // Add double-click event for displaying patching details
                    dr.DoubleClick += new EventHandler(this.patchingTableRow_DoubleClick);

                    // Commits the row's cell values to the grid.
                    dr.EndEdit();
                }
            }
            catch (Exception ex) {
                // An exception while building rows is only written to the console; rows added
                // before it stay in the grid and are counted in the label.
                Console.WriteLine(ex);
            }
            finally {
                patchingGridControl.EndInit();
            }
            //
            patchingStatusLabel.Text = "" + numEntries + " " + ((numEntries == 1) ? "entry" : "entries");
        }

    	/// <summary>
    	/// Fetches the client's patches again and redraws the chart; used after status changes.
    	/// </summary>
    	private void LoadPatchingDetailChart() {
    		List<WindowsUpdatePatchData> patches = _pc.GetWindowsUpdatePatches(
    			_pc.DepartmentId,
    			null,
    			_clientID,
    			StatusType.All,
    			false);
    		LoadPatchingDetailChart(patches);
    	}

    	/// <summary>
    	/// Replaces any existing series with one bar series of four bars, each with its own fill
    	/// because the fill mode is per data point. Automatic axis labels are off, so the label
    	/// added after each bar must follow the same order as the bars. Null input draws four zero
    	/// bars.
    	/// </summary>
    	private void LoadPatchingDetailChart(List<WindowsUpdatePatchData> patches) {
			// Reset chart
			Chart chart = patchingDetailChartControl.Charts[0] as Chart;
			chart.Series.Clear();
			BarSeries bar = (BarSeries)chart.Series.Add(SeriesType.Bar);
			chart.Axis(StandardAxis.PrimaryX).DimensionScale.AutoLabels = false;
			bar.DataLabels.Format = "<value>";
			bar.Appearance.FillMode = AppearanceFillMode.DataPoints;
			// Build chart
			int numReviewed = 0;
			int numApproved = 0;
			int numDeclined = 0;
			int numIgnored = 0;
			if (patches != null)
			foreach (WindowsUpdatePatchData p in patches) {
				if (p.Status == StatusType.NotReviewed) numReviewed += 1;
				if (p.Status == StatusType.Approved) numApproved += 1;
				if (p.Status == StatusType.Declined) numDeclined += 1;
				if (p.Status == StatusType.Ignored) numIgnored += 1;
			}
			// Scale parameter appears to add space between bars, so don't use it
			bar.Add((double)numApproved, "Install ", new FillEffect(Color.Green), new LineProperties());
			chart.Axis(StandardAxis.PrimaryX).Labels.Add("Install ");
			bar.Add((double)numReviewed, "Review ", new FillEffect(Color.Blue), new LineProperties());
			chart.Axis(StandardAxis.PrimaryX).Labels.Add("Review ");
			bar.Add((double)numDeclined, "Declined ", new FillEffect(Color.Red), new LineProperties());
			chart.Axis(StandardAxis.PrimaryX).Labels.Add("Declined ");
			bar.Add((double)numIgnored, "Ignored ", new FillEffect(Color.DarkGray), new LineProperties());
			chart.Axis(StandardAxis.PrimaryX).Labels.Add("Ignored ");
    	}

        /// <summary>
        /// Acts only when exactly one row is selected; it reads that row's hidden GUID and title
        /// and opens a modeless details window owned by this form. The Details menu item also calls
        /// it, with a null sender.
        /// </summary>
        private void patchingTableRow_DoubleClick(object sender, System.EventArgs e) {
            if (patchingGridControl.SelectedRows.Count != 1) return;
            // Get GUID for selected row
            DataRow dr = (DataRow)patchingGridControl.SelectedRows[0];
            string guid = (string)dr.Cells["GUID"].Value;
            string title = (string)dr.Cells["Title"].Value;

            PatchDetailForm pd = new PatchDetailForm(_pc, guid, title);
            pd.Show(this);
        }
        
        /// <summary>
        /// Full refresh: re-reads the manual-patching flag and reloads patches and chart from the
        /// database.
        /// </summary>
        private void patchesRefreshButton_Click(object sender, System.EventArgs e) {
            LoadPatchingTab();
        }
       
        /// <summary>
        /// Wired to the filter box's TextChanged, so the grid is re-filtered on every keystroke.
        /// </summary>
        private void patchingFilterButton_Click(object sender, System.EventArgs e) {
            LoadPatchingGrid(_patchingCustomerChanged);
            this._patchingCustomerChanged = false;  // reset to false
        }

        /// <summary>
        /// Clearing the text also raises TextChanged, so the grid is rebuilt there as well as by
        /// the call below.
        /// </summary>
        private void patchesClearButton_Click(object sender, System.EventArgs e) {
            patchingFilterTextBox.Text = "";
            LoadPatchingGrid(_patchingCustomerChanged);
            this._patchingCustomerChanged = false;  // reset to false
        }

        /// <summary>
        /// Handles every context-menu item, choosing the action by the clicked item's caption.
        /// </summary>
        private void popupPatchingGrid(object sender, System.EventArgs e) {
            MenuItem mi = (MenuItem)sender;
            string op = mi.Text;
            // Get all selected rows
            ArrayList guids = new ArrayList();
            // Only cell rows carry a GUID cell; other selected row types are passed over.
            if (patchingGridControl.SelectedRows.Count > 0) { 
                foreach (Row r in patchingGridControl.SelectedRows) {
                    if (r is CellRow) {
                        CellRow cr = (CellRow)r;
                        Cell c = cr.Cells["GUID"];
                        guids.Add((string)c.Value);
                    }
                }
            }
            if (op == "Approve" || op == "Decline" || op == "Ignore") {
                // Get all patch GUIDs across all selected rows
                ArrayList patches = new ArrayList();
                // Each GUID is looked up again and every patch returned for it is updated, so one
                // selected row may update several patch records.
                foreach (Object o in guids) {
                    string guid = (String)o;
                    Console.WriteLine(guid);
                    List<WindowsUpdatePatchData> temp = _pc.GetWindowsUpdatePatchesByGuid(
                        _pc.DepartmentId,
                        null,
                        guid);
                    if (temp != null)
                        patches.AddRange(temp);
                }
                // This is also reached when nothing was selected, since no GUIDs means no patches.
                if (patches.Count == 0) {
                    ProXiUtil.ErrorDialog(this, "Error Retrieving Patch List", "An error was encountered and the patch list was unable " +
                        "\nto be retrieved. Please try again.");
                    return;
                }
                // Starts at All and is replaced by one of the three statuses; op always matches
                // one of them here because of the outer check.
                StatusType newStatus = StatusType.All;
                if (op == "Approve") { newStatus = StatusType.Approved; }
                else if (op == "Decline") { newStatus = StatusType.Declined; }
                else if (op == "Ignore") { newStatus = StatusType.Ignored; }
                // Set status for each
                foreach (WindowsUpdatePatchData patch in patches) {
                    string guid = patch.Guid;
                    // Each update targets this form's client ID.
                    _pc.UpdateWindowsUpdatePatchStatus(_pc.DepartmentId,
                        null,
                        _clientID,
                        guid,
                        newStatus);
                }
                // The count is of selected rows, not of patch records updated. op plus "d" gives
                // "Approved", "Declined" or "Ignored".
                MessageBox.Show(this, "" + guids.Count + " " +
                    (guids.Count == 1 ? "patch" : "patches") + " " + op + "d.",
                    "Patches " + op + "d");
                // Reloads from the database so the grid shows the new statuses.
                LoadPatchingGrid(true);
                LoadPatchingDetailChart();
            }
            else if (op == "Details") {
                // The details handler re-checks the grid selection itself and needs exactly one
                // selected row.
                if (guids.Count == 1) {
                    patchingTableRow_DoubleClick(null, EventArgs.Empty);
                }
                else {
                    ProXiUtil.ErrorDialog(this, "Invalid Selection", "Please select only one patch to display details.");
                }
            }
        }

        /// <summary>
        /// Shared by all filter check boxes; rebuilds rows from the cache unless
        /// _patchingCustomerChanged asks for a reload.
        /// </summary>
        private void patchesCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            LoadPatchingGrid(this._patchingCustomerChanged);
            this._patchingCustomerChanged = false;  // reset to false
        }

        private void patchingManuallyCheckBox_CheckedChanged(object sender, System.EventArgs e) {
            ArrayList clientIDs = new ArrayList();
            clientIDs.Add(_clientID);
            // Unticking stores an empty string rather than "false"; the loader treats anything but
            // "true" as unchecked.
            string val = patchingManuallyCheckBox.Checked ? "true" : "";
            _pc.SetCustomClientData(clientIDs, DbConnector.IsManualPatchingColumn, val);
        }
        
        /// <summary>
        /// Stops every collector before closing; Close then also runs ManageServerForm_FormClosing,
        /// which stops them again.
        /// </summary>
        private void buttonCloseForm_Click(object sender, System.EventArgs e) {
            // Stop collecting data from any FMIT tabs - we're exiting
            for (int i = _firstFMITTab; i < this.tabControl1.TabPages.Count; i++) {
                // Assumes each tab from _firstFMITTab on has at least one control.
                Object o = tabControl1.TabPages[i].Controls[0];
                if (o is ICollector) {
                    ((ICollector)o).StopCollecting();
                }
            }
            Close();
        }

        /// <summary>
        /// Keeps at most one collector running, the one on the selected tab. When the Patching tab
        /// is present it lies below _firstFMITTab and is never checked.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, System.EventArgs e) {
            if (sender == tabControl1) {
                // SelectedIndex is -1 when no tab is selected, and then nothing changes.
                if (tabControl1.SelectedIndex < 0) return;
                for (int i = _firstFMITTab; i < this.tabControl1.TabPages.Count; i++) {
                    Object o = tabControl1.TabPages[i].Controls[0];
                    if (o is ICollector) {
                        if (i == tabControl1.SelectedIndex) {
                            ((ICollector)o).StartCollecting();
                        }
                        else {
                            ((ICollector)o).StopCollecting();
                        }
                    }
                }
            }
        }

        private void ManageServerForm_Load(object sender, System.EventArgs e) {
            // The handler is called directly so the first tab's collector state is set at startup
            // instead of depending on a change event.
            tabControl1.SelectedIndex = 0;
            tabControl1_SelectedIndexChanged(tabControl1, EventArgs.Empty);
        }

        private void ManageServerForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Returns quietly if the tab control was never created.
            if (tabControl1 == null) return;
            // Stop collecting data from any FMIT tabs - we're exiting
            for (int i = _firstFMITTab; i < this.tabControl1.TabPages.Count; i++) {
                Object o = tabControl1.TabPages[i].Controls[0];
                if (o is ICollector) {
                    ((ICollector)o).StopCollecting();
                }
            }
        }
       
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            // Disposes designer-owned components only on an explicit Dispose, not during
            // finalization.
            if( disposing ) {
                if (components != null) {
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
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageServerForm));
			this.panel11 = new System.Windows.Forms.Panel();
			this.patchingGridControl = new Xceed.Grid.GridControl();
			this.column14 = new Xceed.Grid.Column();
			this.column15 = new Xceed.Grid.Column();
			this.column16 = new Xceed.Grid.Column();
			this.column17 = new Xceed.Grid.Column();
			this.column18 = new Xceed.Grid.Column();
			this.column19 = new Xceed.Grid.Column();
			this.column20 = new Xceed.Grid.Column();
			this.column21 = new Xceed.Grid.Column();
			this.column22 = new Xceed.Grid.Column();
			this.column23 = new Xceed.Grid.Column();
			this.column24 = new Xceed.Grid.Column();
			this.column1 = new Xceed.Grid.Column();
			this.dataRowTemplate3 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate3column14 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column15 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column16 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column17 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column18 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column19 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column20 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column21 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column22 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column23 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column24 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate3column1 = new Xceed.Grid.DataCell();
			this.groupByRow4 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow4 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow4column14 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column15 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column16 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column17 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column18 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column19 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column20 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column21 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column22 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column23 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column24 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow4column1 = new Xceed.Grid.ColumnManagerCell();
			this.panelPatchingUpper = new System.Windows.Forms.Panel();
			this.patchingManuallyCheckBox = new System.Windows.Forms.CheckBox();
			this.patchingDetailChartControl = new Xceed.Chart.ChartControl();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.patchingFailedCheckBox = new System.Windows.Forms.CheckBox();
			this.patchingCriticalCheckBox = new System.Windows.Forms.CheckBox();
			this.patchingKBArticlesCheckBox = new System.Windows.Forms.CheckBox();
			this.patchingStatusLabel = new System.Windows.Forms.Label();
			this.patchingRequiredNoCheckBox = new System.Windows.Forms.CheckBox();
			this.patchingRequiredYesCheckBox = new System.Windows.Forms.CheckBox();
			this.patchesRefreshButton = new System.Windows.Forms.Button();
			this.patchesIgnoredCheckBox = new System.Windows.Forms.CheckBox();
			this.label1 = new System.Windows.Forms.Label();
			this.patchesDeclinedCheckBox = new System.Windows.Forms.CheckBox();
			this.patchingFilterTextBox = new System.Windows.Forms.TextBox();
			this.patchesApprovedCheckBox = new System.Windows.Forms.CheckBox();
			this.patchesNotReviewedCheckBox = new System.Windows.Forms.CheckBox();
			this.patchesClearButton = new System.Windows.Forms.Button();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.panel1 = new System.Windows.Forms.Panel();
			this.labelClientID = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.labelComputerName = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.buttonCloseForm = new System.Windows.Forms.Button();
			this.panel11.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.patchingGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow4)).BeginInit();
			this.panelPatchingUpper.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel11
			// 
			this.panel11.BackColor = System.Drawing.SystemColors.Control;
			this.panel11.Controls.Add(this.patchingGridControl);
			this.panel11.Controls.Add(this.panelPatchingUpper);
			this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel11.Location = new System.Drawing.Point(3, 3);
			this.panel11.Name = "panel11";
			this.panel11.Size = new System.Drawing.Size(707, 472);
			this.panel11.TabIndex = 2;
			// 
			// patchingGridControl
			// 
			this.patchingGridControl.BackColor = System.Drawing.Color.FloralWhite;
			this.patchingGridControl.Columns.Add(this.column14);
			this.patchingGridControl.Columns.Add(this.column15);
			this.patchingGridControl.Columns.Add(this.column16);
			this.patchingGridControl.Columns.Add(this.column17);
			this.patchingGridControl.Columns.Add(this.column18);
			this.patchingGridControl.Columns.Add(this.column19);
			this.patchingGridControl.Columns.Add(this.column20);
			this.patchingGridControl.Columns.Add(this.column21);
			this.patchingGridControl.Columns.Add(this.column22);
			this.patchingGridControl.Columns.Add(this.column23);
			this.patchingGridControl.Columns.Add(this.column24);
			this.patchingGridControl.Columns.Add(this.column1);
			this.patchingGridControl.DataRowTemplate = this.dataRowTemplate3;
			this.patchingGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.patchingGridControl.FixedHeaderRows.Add(this.groupByRow4);
			this.patchingGridControl.FixedHeaderRows.Add(this.columnManagerRow4);
			this.patchingGridControl.Location = new System.Drawing.Point(0, 225);
			this.patchingGridControl.Name = "patchingGridControl";
			this.patchingGridControl.Size = new System.Drawing.Size(707, 247);
			this.patchingGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column14});
			this.patchingGridControl.TabIndex = 2;
			// 
			// column14
			// 
			this.column14.SortDirection = Xceed.Grid.SortDirection.Ascending;
			this.column14.VisibleIndex = 0;
			this.column14.Initialize("Status", typeof(string));
			// 
			// column15
			// 
			this.column15.Title = "Title";
			this.column15.VisibleIndex = 1;
			this.column15.Width = 325;
			this.column15.Initialize("Title", typeof(string));
			// 
			// column16
			// 
			this.column16.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
			this.column16.Title = "Mandatory";
			this.column16.VisibleIndex = 4;
			this.column16.Width = 63;
			this.column16.Initialize("Required", typeof(string));
			// 
			// column17
			// 
			this.column17.Title = "Reboot";
			this.column17.VisibleIndex = 5;
			this.column17.Width = 111;
			this.column17.Initialize("Reboot", typeof(string));
			// 
			// column18
			// 
			this.column18.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
			this.column18.Title = "Exclusive";
			this.column18.VisibleIndex = 6;
			this.column18.Width = 64;
			this.column18.Initialize("Exclusive", typeof(string));
			// 
			// column19
			// 
			this.column19.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
			this.column19.Title = "# Approved";
			this.column19.VisibleIndex = 8;
			this.column19.Width = 65;
			this.column19.Initialize("NumApproved", typeof(string));
			// 
			// column20
			// 
			this.column20.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
			this.column20.Title = "# Ignored";
			this.column20.VisibleIndex = 9;
			this.column20.Width = 58;
			this.column20.Initialize("NumIgnored", typeof(string));
			// 
			// column21
			// 
			this.column21.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
			this.column21.Title = "# Declined";
			this.column21.VisibleIndex = 10;
			this.column21.Width = 60;
			this.column21.Initialize("NumDeclined", typeof(string));
			// 
			// column22
			// 
			this.column22.Visible = false;
			this.column22.VisibleIndex = 11;
			this.column22.Initialize("GUID", typeof(string));
			// 
			// column23
			// 
			this.column23.VisibleIndex = 2;
			this.column23.Initialize("Severity", typeof(string));
			// 
			// column24
			// 
			this.column24.VisibleIndex = 3;
			this.column24.Width = 150;
			this.column24.Initialize("Category", typeof(string));
			// 
			// column1
			// 
			this.column1.Title = "# Failed";
			this.column1.VisibleIndex = 7;
			this.column1.Width = 49;
			this.column1.Initialize("NumFailed", typeof(string));
			// 
			// dataRowTemplate3
			// 
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column14);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column15);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column16);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column17);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column18);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column19);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column20);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column21);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column22);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column23);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column24);
			this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column1);
			// 
			// celldataRowTemplate3column14
			// 
			this.celldataRowTemplate3column14.Initialize("Status");
			// 
			// celldataRowTemplate3column15
			// 
			this.celldataRowTemplate3column15.Initialize("Title");
			// 
			// celldataRowTemplate3column16
			// 
			this.celldataRowTemplate3column16.Initialize("Required");
			// 
			// celldataRowTemplate3column17
			// 
			this.celldataRowTemplate3column17.Initialize("Reboot");
			// 
			// celldataRowTemplate3column18
			// 
			this.celldataRowTemplate3column18.Initialize("Exclusive");
			// 
			// celldataRowTemplate3column19
			// 
			this.celldataRowTemplate3column19.Initialize("NumApproved");
			// 
			// celldataRowTemplate3column20
			// 
			this.celldataRowTemplate3column20.Initialize("NumIgnored");
			// 
			// celldataRowTemplate3column21
			// 
			this.celldataRowTemplate3column21.Initialize("NumDeclined");
			// 
			// celldataRowTemplate3column22
			// 
			this.celldataRowTemplate3column22.Initialize("GUID");
			// 
			// celldataRowTemplate3column23
			// 
			this.celldataRowTemplate3column23.Initialize("Severity");
			// 
			// celldataRowTemplate3column24
			// 
			this.celldataRowTemplate3column24.Initialize("Category");
			// 
			// celldataRowTemplate3column1
			// 
			this.celldataRowTemplate3column1.Initialize("NumFailed");
			// 
			// columnManagerRow4
			// 
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column14);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column15);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column16);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column17);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column18);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column19);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column20);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column21);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column22);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column23);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column24);
			this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column1);
			// 
			// cellcolumnManagerRow4column14
			// 
			this.cellcolumnManagerRow4column14.Initialize("Status");
			// 
			// cellcolumnManagerRow4column15
			// 
			this.cellcolumnManagerRow4column15.Initialize("Title");
			// 
			// cellcolumnManagerRow4column16
			// 
			this.cellcolumnManagerRow4column16.Initialize("Required");
			// 
			// cellcolumnManagerRow4column17
			// 
			this.cellcolumnManagerRow4column17.Initialize("Reboot");
			// 
			// cellcolumnManagerRow4column18
			// 
			this.cellcolumnManagerRow4column18.Initialize("Exclusive");
			// 
			// cellcolumnManagerRow4column19
			// 
			this.cellcolumnManagerRow4column19.Initialize("NumApproved");
			// 
			// cellcolumnManagerRow4column20
			// 
			this.cellcolumnManagerRow4column20.Initialize("NumIgnored");
			// 
			// cellcolumnManagerRow4column21
			// 
			this.cellcolumnManagerRow4column21.Initialize("NumDeclined");
			// 
			// cellcolumnManagerRow4column22
			// 
			this.cellcolumnManagerRow4column22.Initialize("GUID");
			// 
			// cellcolumnManagerRow4column23
			// 
			this.cellcolumnManagerRow4column23.Initialize("Severity");
			// 
			// cellcolumnManagerRow4column24
			// 
			this.cellcolumnManagerRow4column24.Initialize("Category");
			// 
			// cellcolumnManagerRow4column1
			// 
			this.cellcolumnManagerRow4column1.Initialize("NumFailed");
			// 
			// panelPatchingUpper
			// 
			this.panelPatchingUpper.Controls.Add(this.patchingManuallyCheckBox);
			this.panelPatchingUpper.Controls.Add(this.patchingDetailChartControl);
			this.panelPatchingUpper.Controls.Add(this.groupBox1);
			this.panelPatchingUpper.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelPatchingUpper.Location = new System.Drawing.Point(0, 0);
			this.panelPatchingUpper.Name = "panelPatchingUpper";
			this.panelPatchingUpper.Size = new System.Drawing.Size(707, 225);
			this.panelPatchingUpper.TabIndex = 0;
			// 
			// patchingManuallyCheckBox
			// 
			this.patchingManuallyCheckBox.AutoSize = true;
			this.patchingManuallyCheckBox.Location = new System.Drawing.Point(13, 13);
			this.patchingManuallyCheckBox.Name = "patchingManuallyCheckBox";
			this.patchingManuallyCheckBox.Size = new System.Drawing.Size(348, 17);
			this.patchingManuallyCheckBox.TabIndex = 15;
			this.patchingManuallyCheckBox.Text = "Patch manually (approved patches will not be installed automatically)";
			this.patchingManuallyCheckBox.UseVisualStyleBackColor = true;
			this.patchingManuallyCheckBox.CheckedChanged += new System.EventHandler(this.patchingManuallyCheckBox_CheckedChanged);
			// 
			// patchingDetailChartControl
			// 
			this.patchingDetailChartControl.BackColor = System.Drawing.SystemColors.Control;
			this.patchingDetailChartControl.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("patchingDetailChartControl.Background")));
			this.patchingDetailChartControl.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("patchingDetailChartControl.Charts")));
			this.patchingDetailChartControl.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("patchingDetailChartControl.InteractivityOperations")));
			this.patchingDetailChartControl.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("patchingDetailChartControl.Labels")));
			this.patchingDetailChartControl.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("patchingDetailChartControl.Legends")));
			this.patchingDetailChartControl.Location = new System.Drawing.Point(414, 55);
			this.patchingDetailChartControl.Name = "patchingDetailChartControl";
			this.patchingDetailChartControl.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("patchingDetailChartControl.Settings")));
			this.patchingDetailChartControl.Size = new System.Drawing.Size(288, 162);
			this.patchingDetailChartControl.TabIndex = 14;
			this.patchingDetailChartControl.Text = "chartControl2";
			this.patchingDetailChartControl.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("patchingDetailChartControl.Watermarks")));
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.patchingFailedCheckBox);
			this.groupBox1.Controls.Add(this.patchingCriticalCheckBox);
			this.groupBox1.Controls.Add(this.patchingKBArticlesCheckBox);
			this.groupBox1.Controls.Add(this.patchingStatusLabel);
			this.groupBox1.Controls.Add(this.patchingRequiredNoCheckBox);
			this.groupBox1.Controls.Add(this.patchingRequiredYesCheckBox);
			this.groupBox1.Controls.Add(this.patchesRefreshButton);
			this.groupBox1.Controls.Add(this.patchesIgnoredCheckBox);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Controls.Add(this.patchesDeclinedCheckBox);
			this.groupBox1.Controls.Add(this.patchingFilterTextBox);
			this.groupBox1.Controls.Add(this.patchesApprovedCheckBox);
			this.groupBox1.Controls.Add(this.patchesNotReviewedCheckBox);
			this.groupBox1.Controls.Add(this.patchesClearButton);
			this.groupBox1.Location = new System.Drawing.Point(5, 46);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(403, 170);
			this.groupBox1.TabIndex = 12;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Filter";
			// 
			// patchingFailedCheckBox
			// 
			this.patchingFailedCheckBox.AutoSize = true;
			this.patchingFailedCheckBox.Checked = true;
			this.patchingFailedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.patchingFailedCheckBox.Location = new System.Drawing.Point(327, 77);
			this.patchingFailedCheckBox.Name = "patchingFailedCheckBox";
			this.patchingFailedCheckBox.Size = new System.Drawing.Size(54, 17);
			this.patchingFailedCheckBox.TabIndex = 21;
			this.patchingFailedCheckBox.Text = "Failed";
			this.patchingFailedCheckBox.UseVisualStyleBackColor = true;
			this.patchingFailedCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
			// 
			// patchingCriticalCheckBox
			// 
			this.patchingCriticalCheckBox.AutoSize = true;
			this.patchingCriticalCheckBox.Checked = true;
			this.patchingCriticalCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.patchingCriticalCheckBox.Location = new System.Drawing.Point(75, 100);
			this.patchingCriticalCheckBox.Name = "patchingCriticalCheckBox";
			this.patchingCriticalCheckBox.Size = new System.Drawing.Size(81, 17);
			this.patchingCriticalCheckBox.TabIndex = 20;
			this.patchingCriticalCheckBox.Text = "Critical Only";
			this.patchingCriticalCheckBox.UseVisualStyleBackColor = true;
			this.patchingCriticalCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
			// 
			// patchingKBArticlesCheckBox
			// 
			this.patchingKBArticlesCheckBox.AutoSize = true;
			this.patchingKBArticlesCheckBox.Location = new System.Drawing.Point(175, 100);
			this.patchingKBArticlesCheckBox.Name = "patchingKBArticlesCheckBox";
			this.patchingKBArticlesCheckBox.Size = new System.Drawing.Size(101, 17);
			this.patchingKBArticlesCheckBox.TabIndex = 17;
			this.patchingKBArticlesCheckBox.Text = "KB Articles Only";
			this.patchingKBArticlesCheckBox.UseVisualStyleBackColor = true;
			this.patchingKBArticlesCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
			// 
			// patchingStatusLabel
			// 
			this.patchingStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.patchingStatusLabel.Location = new System.Drawing.Point(157, 141);
			this.patchingStatusLabel.Name = "patchingStatusLabel";
			this.patchingStatusLabel.Size = new System.Drawing.Size(237, 13);
			this.patchingStatusLabel.TabIndex = 16;
			this.patchingStatusLabel.Text = "                ";
			this.patchingStatusLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// patchingRequiredNoCheckBox
			// 
			this.patchingRequiredNoCheckBox.AutoSize = true;
			this.patchingRequiredNoCheckBox.Checked = true;
			this.patchingRequiredNoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.patchingRequiredNoCheckBox.Location = new System.Drawing.Point(175, 77);
			this.patchingRequiredNoCheckBox.Name = "patchingRequiredNoCheckBox";
			this.patchingRequiredNoCheckBox.Size = new System.Drawing.Size(65, 17);
			this.patchingRequiredNoCheckBox.TabIndex = 14;
			this.patchingRequiredNoCheckBox.Text = "Optional";
			this.patchingRequiredNoCheckBox.UseVisualStyleBackColor = true;
			this.patchingRequiredNoCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
			// 
			// patchingRequiredYesCheckBox
			// 
			this.patchingRequiredYesCheckBox.AutoSize = true;
			this.patchingRequiredYesCheckBox.Checked = true;
			this.patchingRequiredYesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.patchingRequiredYesCheckBox.Location = new System.Drawing.Point(75, 77);
			this.patchingRequiredYesCheckBox.Name = "patchingRequiredYesCheckBox";
			this.patchingRequiredYesCheckBox.Size = new System.Drawing.Size(76, 17);
			this.patchingRequiredYesCheckBox.TabIndex = 13;
			this.patchingRequiredYesCheckBox.Text = "Mandatory";
			this.patchingRequiredYesCheckBox.UseVisualStyleBackColor = true;
			this.patchingRequiredYesCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
			// 
			// patchesRefreshButton
			// 
			this.patchesRefreshButton.Location = new System.Drawing.Point(18, 136);
			this.patchesRefreshButton.Name = "patchesRefreshButton";
			this.patchesRefreshButton.Size = new System.Drawing.Size(80, 23);
			this.patchesRefreshButton.TabIndex = 2;
			this.patchesRefreshButton.Text = "Refresh";
			this.patchesRefreshButton.UseVisualStyleBackColor = true;
			this.patchesRefreshButton.Click += new System.EventHandler(this.patchesRefreshButton_Click);
			// 
			// patchesIgnoredCheckBox
			// 
			this.patchesIgnoredCheckBox.AutoSize = true;
			this.patchesIgnoredCheckBox.Location = new System.Drawing.Point(327, 54);
			this.patchesIgnoredCheckBox.Name = "patchesIgnoredCheckBox";
			this.patchesIgnoredCheckBox.Size = new System.Drawing.Size(62, 17);
			this.patchesIgnoredCheckBox.TabIndex = 10;
			this.patchesIgnoredCheckBox.Text = "Ignored";
			this.patchesIgnoredCheckBox.UseVisualStyleBackColor = true;
			this.patchesIgnoredCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(55, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Title Filter:";
			// 
			// patchesDeclinedCheckBox
			// 
			this.patchesDeclinedCheckBox.AutoSize = true;
			this.patchesDeclinedCheckBox.Location = new System.Drawing.Point(253, 54);
			this.patchesDeclinedCheckBox.Name = "patchesDeclinedCheckBox";
			this.patchesDeclinedCheckBox.Size = new System.Drawing.Size(68, 17);
			this.patchesDeclinedCheckBox.TabIndex = 9;
			this.patchesDeclinedCheckBox.Text = "Declined";
			this.patchesDeclinedCheckBox.UseVisualStyleBackColor = true;
			this.patchesDeclinedCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
			// 
			// patchingFilterTextBox
			// 
			this.patchingFilterTextBox.Location = new System.Drawing.Point(75, 21);
			this.patchingFilterTextBox.Name = "patchingFilterTextBox";
			this.patchingFilterTextBox.Size = new System.Drawing.Size(238, 20);
			this.patchingFilterTextBox.TabIndex = 1;
			this.patchingFilterTextBox.TextChanged += new System.EventHandler(this.patchingFilterButton_Click);
			// 
			// patchesApprovedCheckBox
			// 
			this.patchesApprovedCheckBox.AutoSize = true;
			this.patchesApprovedCheckBox.Checked = true;
			this.patchesApprovedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.patchesApprovedCheckBox.Location = new System.Drawing.Point(175, 54);
			this.patchesApprovedCheckBox.Name = "patchesApprovedCheckBox";
			this.patchesApprovedCheckBox.Size = new System.Drawing.Size(72, 17);
			this.patchesApprovedCheckBox.TabIndex = 8;
			this.patchesApprovedCheckBox.Text = "Approved";
			this.patchesApprovedCheckBox.UseVisualStyleBackColor = true;
			this.patchesApprovedCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
			// 
			// patchesNotReviewedCheckBox
			// 
			this.patchesNotReviewedCheckBox.AutoSize = true;
			this.patchesNotReviewedCheckBox.Checked = true;
			this.patchesNotReviewedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.patchesNotReviewedCheckBox.Location = new System.Drawing.Point(75, 54);
			this.patchesNotReviewedCheckBox.Name = "patchesNotReviewedCheckBox";
			this.patchesNotReviewedCheckBox.Size = new System.Drawing.Size(94, 17);
			this.patchesNotReviewedCheckBox.TabIndex = 7;
			this.patchesNotReviewedCheckBox.Text = "Not Reviewed";
			this.patchesNotReviewedCheckBox.UseVisualStyleBackColor = true;
			this.patchesNotReviewedCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
			// 
			// patchesClearButton
			// 
			this.patchesClearButton.Location = new System.Drawing.Point(319, 18);
			this.patchesClearButton.Name = "patchesClearButton";
			this.patchesClearButton.Size = new System.Drawing.Size(70, 23);
			this.patchesClearButton.TabIndex = 3;
			this.patchesClearButton.Text = "Clear Filter";
			this.patchesClearButton.UseVisualStyleBackColor = true;
			this.patchesClearButton.Click += new System.EventHandler(this.patchesClearButton_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 43);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(721, 504);
			this.tabControl1.TabIndex = 3;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.panel11);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
			this.tabPage1.Size = new System.Drawing.Size(713, 478);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Patching";
			this.tabPage1.UseVisualStyleBackColor = true;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.labelClientID);
			this.panel1.Controls.Add(this.label6);
			this.panel1.Controls.Add(this.labelComputerName);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(721, 43);
			this.panel1.TabIndex = 4;
			// 
			// labelClientID
			// 
			this.labelClientID.AutoSize = true;
			this.labelClientID.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelClientID.Location = new System.Drawing.Point(459, 9);
			this.labelClientID.Name = "labelClientID";
			this.labelClientID.Size = new System.Drawing.Size(35, 13);
			this.labelClientID.TabIndex = 3;
			this.labelClientID.Text = "label5";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(403, 9);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(50, 13);
			this.label6.TabIndex = 2;
			this.label6.Text = "Client ID:";
			// 
			// labelComputerName
			// 
			this.labelComputerName.AutoSize = true;
			this.labelComputerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.labelComputerName.Location = new System.Drawing.Point(66, 9);
			this.labelComputerName.Name = "labelComputerName";
			this.labelComputerName.Size = new System.Drawing.Size(41, 13);
			this.labelComputerName.TabIndex = 1;
			this.labelComputerName.Text = "label5";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(5, 9);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(55, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "Computer:";
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.buttonCloseForm);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel2.Location = new System.Drawing.Point(0, 547);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(721, 41);
			this.panel2.TabIndex = 5;
			// 
			// buttonCloseForm
			// 
			this.buttonCloseForm.Location = new System.Drawing.Point(323, 9);
			this.buttonCloseForm.Name = "buttonCloseForm";
			this.buttonCloseForm.Size = new System.Drawing.Size(75, 23);
			this.buttonCloseForm.TabIndex = 0;
			this.buttonCloseForm.Text = "&Close";
			this.buttonCloseForm.UseVisualStyleBackColor = true;
			this.buttonCloseForm.Click += new System.EventHandler(this.buttonCloseForm_Click);
			// 
			// ManageServerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(721, 588);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel2);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ManageServerForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Manage Computer...";
			this.Load += new System.EventHandler(this.ManageServerForm_Load);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManageServerForm_FormClosing);
			this.panel11.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.patchingGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow4)).EndInit();
			this.panelPatchingUpper.ResumeLayout(false);
			this.panelPatchingUpper.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
