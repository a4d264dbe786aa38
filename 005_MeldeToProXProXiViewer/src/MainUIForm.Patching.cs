/*
 * Handles the main form's menu and toolbar commands and, above all, its patch-management tab.
 * Patch summaries for the chosen customer are fetched from _pc, cached in _patchHash keyed by
 * GUID, and then filtered into patchingGridControl by title text and by status, required, KB and
 * severity checkboxes; the same fetched list feeds a bar chart of status totals. Filter and
 * checkbox changes rebuild the grid from the cache and refetch only while _patchingCustomerChanged
 * is set. Approve, Decline and Ignore requests gather the selected GUIDs, fetch per-computer patch
 * data, and reload grid and chart once the selection dialog returns OK. Other handlers open report
 * and management forms, filter the main grid by client name and drive reconnects.
 */
using System;
using System.Drawing;
using System.Timers;
using System.Security;
using System.Resources;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Collections.Generic;

using Xceed.Chart.Core;
using Xceed.Chart.Standard;

using Xceed.Grid;
using Xceed.Grid.Collections;

using Xceed.Editors;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.StatusBar;

using System.Web;
using System.Drawing.Drawing2D;
using System.Security.Cryptography;
using System.Web.Services.Protocols;

using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Reports;
using MeldeTo.ProX.ProXiViewer.Reports.FailedPatchesByComputer;
using MeldeTo.ProX.ProXiViewer.Reports.CriticalPatchesByComputer;

namespace MeldeTo.ProX.ProXiViewer
{
    public partial class MainUIForm : System.Windows.Forms.Form,
        IAlarmConsumer
    {
        /// <summary>
        /// Static, so one list is shared by every MainUIForm instance; it starts as null.
        /// </summary>
        public static System.Windows.Forms.ImageList GLOBAL_IMAGELIST_16 = null;

        private static int UPDATETIMETOLERANCE = 12;

        public delegate void ShowError(string title, Exception ex);

        public delegate void SetDefaultCursor(System.Windows.Forms.Cursor cursor);

        private void manageExtMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // Shown modally with this form as owner, so the handler does not return until the
            // dialog closes.
            ManageExtForm form = new ManageExtForm(_pc);
            form.ShowDialog(this);
        }

        private void networkConsoleMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // When ProXiVersion.INCL_LMI is false the click does nothing at all.
            if (ProXiVersion.INCL_LMI == true)
            {
                ProXiUtil.LaunchLMINetworkConsole(this, "");
            }
        }

        private void manageLegacyUpdatesMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // Any exception from building or showing UpdateForm2 is reported in an error dialog
            // rather than escaping the SmartUI click event.
            try
            {
                MeldeTo.ProX.ProXiViewer.UpdateForm2 form = new MeldeTo.ProX.ProXiViewer.UpdateForm2(_pc);
                form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ProXiUtil.ErrorDialog(this, "Error in Manage Updates Form", ex);
            }
        }

        private void menuItemRemoteCommand_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            ShowRemoteCommand();
        }

        private void menuItemConfigureRemoteCommand_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            ConfigureRemoteCommand();
        }

        private void menuItemManageBreakFix_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // Passes for users not restricted to a customer, and for restricted users only if they
            // are admins; everyone else gets no form and no message.
            if (UserManager.RestrictToCustomer() == false || 
                (UserManager.RestrictToCustomer() && UserManager.IsAdmin()))
            {
                // Shown modeless, so the main form stays usable while it is open.
                ManageBreakFixForm form = new ManageBreakFixForm(_pc);
                form.Show();
            }
        }

        private void toolStripButtonRemoteCommandLogin_Click(object sender, EventArgs e)
        {
            // Loads a fixed login page, with a distributor query parameter, into the embedded
            // webBrowser2 control.
            webBrowser2.Navigate("https://go.melbeto.com/config/LoginPage.aspx?distributor=PW");
        }

        private void expandAllTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // Exceptions are swallowed, so a failure partway leaves some groups expanded and the
            // rest unchanged.
            try
            {
                foreach (Xceed.Grid.Group group in gridControl1.Groups)
                {
                    group.Expand();
                }
            }
            catch (Exception)
            {
            }
        }

        private void collapseAllTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // Same as expand: errors are ignored and may leave a mix of collapsed and expanded
            // groups.
            try
            {
                foreach (Xceed.Grid.Group group in gridControl1.Groups)
                {
                    group.Collapse();
                }
            }
            catch (Exception)
            {
            }
        }

        private void menuItem30_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            this.refreshAll();
        }

        private void menuItem31_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // Opens the installer address held in the resource string with the shell's default
            // handler.
            System.Diagnostics.Process.Start(Resource1.GatewayServerInstallerURL);
        }

        private void menuItem33_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            System.Diagnostics.Process.Start(Resource1.AgentInstallerURL);
        }

        private void menuItem34_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            System.Diagnostics.Process.Start(Resource1.ExplorerInstallerURL);
        }

        private void onLoadTimer_Tick(object sender, EventArgs e)
        {
            // The counter cycles 0, 1, 2; if it starts at 0, the second tick reaches 2 and turns
            // the timer off.
            _onLoadnTimerEntry = (_onLoadnTimerEntry + 1) % 3;
            if (_onLoadnTimerEntry == 2)
            {
                onLoadTimer.Enabled = false;
                try
                {
                }
                catch (Exception)
                {
                }

            }
        }

        /// <summary>
        /// Opens ManageServerForm for the one computer selected in the main grid, identified by its
        /// client ID cell.
        /// </summary>
        private void ManageServer()
        {
            // loop through selected rows.
            SelectedRowList selectedRows = gridControl1.SelectedRows;
            // discard all other rows.
            ArrayList rows = new ArrayList();
            // Only CellRow entries are read, so group headers or other non-cell rows in the
            // selection are not counted.
            foreach (Row row in gridControl1.SelectedRows)
            {
                if (row is CellRow)
                {
                    CellRow cellRow = (CellRow)row;
                    // The client ID column is looked up by index on each row via
                    // GetClientIDColumnIndex.
                    Cell cell = cellRow.Cells[GetClientIDColumnIndex(gridControl1)];
                    rows.Add(cell.Value);
                }
            }
            // No selection and a multiple selection both end here with the same message.
            if (rows.Count != 1)
            {
                MessageBox.Show(this, "Please select only one computer to manage.", "Manage Computer",
                            MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            else
            {
                // The form receives a list holding exactly one client ID value.
                ManageServerForm form = new ManageServerForm(_pc, rows);
                form.Show();
            }
        } // ManageServer()

        #region ExecutePatches Tab Code Starts Here

        /// <summary>
        /// Rebuilds the customer list with a blank first entry, so empty customer text can be
        /// chosen, then does a full reload of the patch grid and chart.
        /// </summary>
        private void LoadPatchingTab()
        {
            patchingCustomerComboBox.Items.Clear();
            patchingCustomerComboBox.Items.Add("");

            // Only customer values of systems in the user's allowed list are offered.
            String[] allUsedCustomerNames = _pc.GetMetadataColumnValues(
                DbConnector.CustomerColumn,
                UserManager.GetAllowedSystemsList());

            foreach (string val in allUsedCustomerNames)
            {
                patchingCustomerComboBox.Items.Add(val);
            }

            LoadPatchingGrid(true);
        }

        /// <summary>
        /// Rebuilds the grid from the cached _patchHash without contacting the server.
        /// </summary>
        private void LoadPatchingGrid()
        {
            LoadPatchingGrid(false);
        }

        /// <summary>
        /// With reload true it reattaches the cell handlers, refetches summaries, refills
        /// _patchHash and redraws the chart; in both modes it then rebuilds the visible rows from
        /// the cache.
        /// </summary>
        private void LoadPatchingGrid(bool reload)
        {
            // Created once and kept in a field so the same handler instance is detached and
            // attached on every reload.
            if (_patchGridCellDoubleClick == null) _patchGridCellDoubleClick = new EventHandler(patchingTableRow_DoubleClick);

            // Used to mark rows whose status could not be classified.
            Font bold = new Font(patchingGridControl.Font, FontStyle.Bold);

            String customer = patchingCustomerComboBox.Text.Trim();
            String filter = patchingFilterTextBox.Text.Trim();

            if (reload)
            {
                try
                {
                    patchingGridControl.BeginInit();

                    // remove double click handlers
                    foreach (DataCell cell in ((CellRow)patchingGridControl.DataRowTemplate).Cells)
                    {
                        // Detaching first keeps the handler from stacking up on the template cells
                        // across repeated reloads; removing a handler that is not attached has no
                        // effect.
                        cell.DoubleClick -= _patchGridCellDoubleClick;
                        cell.DoubleClick += _patchGridCellDoubleClick;
                    }
                }
                finally
                {
                    patchingGridControl.EndInit();
                }

                List<WindowsUpdatePatchSummaryData> patches =
                    _pc.GetWindowsUpdatePatchesSummary(_pc.DepartmentId, customer, null);

                // The cache is cleared before refilling, so patches no longer returned disappear;
                // a null result leaves it empty, the grid shows 0 entries and the chart shows zero
                // bars.
                _patchHash.Clear();

                if (patches != null)
                {
                    // squirrel entries away
                    foreach (WindowsUpdatePatchSummaryData patch in patches)
                    {
                        // Keyed by GUID, so if a GUID appears twice the later summary wins.
                        _patchHash[patch.Guid] = patch;
                    }
                }

                LoadPatchingDetailChart(patches);
            }

            int entriesLoaded = 0;

            try
            {
                patchingGridControl.BeginInit();
                // Rows are rebuilt from scratch each time, so the grid always mirrors the cache
                // plus the current filters.
                patchingGridControl.DataRows.Clear();

                // loop through retrieved entries.
                foreach (object val in _patchHash.Values)
                {
                    WindowsUpdatePatchSummaryData patch = (WindowsUpdatePatchSummaryData)val;

                    // apply a filter if present.
                    if (!String.IsNullOrEmpty(filter) && !patch.Title.ToLower().Contains(filter.ToLower()))
                    {
                        // skip
                        continue;
                    }

                    // A patch starts excluded and is included if any checked status box matches a
                    // nonzero count, or the failed box is checked and it has failures. The
                    // required, KB and critical checks below can then exclude it again. Example: 3
                    // approved, Approved box checked, patch required but Required-Yes unchecked
                    // ends up skipped.
                    bool skip = true;

                    if (patch.StatusCounts[StatusType.NotReviewed] > 0 &&
                        patchesNotReviewedCheckBox.Checked)
                    {
                        skip = false;
                    }

                    if (patch.StatusCounts[StatusType.Approved] > 0 &&
                        patchesApprovedCheckBox.Checked)
                    {
                        skip = false;
                    }

                    if (patch.StatusCounts[StatusType.Declined] > 0 &&
                        patchesDeclinedCheckBox.Checked)
                    {
                        skip = false;
                    }

                    if (patch.StatusCounts[StatusType.Ignored] > 0 &&
                        patchesIgnoredCheckBox.Checked)
                    {
                        skip = false;
                    }

                    if (patch.Failures > 0 && patchingFailedCheckBox.Checked)
                    {
                        skip = false;
                    }

                    // These checks only ever set skip to true, so they override any earlier
                    // inclusion.
                    if (patch.IsRequired && patchingRequiredYesCheckBox.Checked == false) skip = true;
                    if (!patch.IsRequired && patchingRequiredNoCheckBox.Checked == false) skip = true;

                    // When the KB box is checked only titles ProXiUtil.IsKBPatch accepts remain;
                    // when the critical box is checked only Critical severity remains.
                    if (!ProXiUtil.IsKBPatch(patch.Title) && patchingKBArticlesCheckBox.Checked == true) skip = true;
                    if (patch.Severity != SeverityType.Critical && patchingCriticalCheckBox.Checked == true) skip = true;

                    if (skip)
                    {
                        continue;
                    }

                    // AddNew opens the row for editing; the cells are filled and EndEdit commits
                    // it.
                    DataRow row = patchingGridControl.DataRows.AddNew();
                    entriesLoaded++;

                    row.Cells["Title"].Value = patch.Title;
                    if (patch.IsRequired)
                    {
                        row.Cells["Required"].Value = "YES";
                        row.Cells["Required"].ForeColor = Color.Red;
                    }
                    else
                    {
                        row.Cells["Required"].Value = "no";
                    }

                    string Reboot = "";
                    // A RebootType other than these three leaves the Reboot cell empty.
                    switch (patch.IsReboot)
                    {
                        case RebootType.NEVER: Reboot = "Never restarts"; break;
                        case RebootType.CAN_REQUEST: Reboot = "Can request restart"; break;
                        case RebootType.REQUIRE: Reboot = "Requires restart"; break;
                    }

                    row.Cells["Reboot"].Value = Reboot;
                    row.Cells["Exclusive"].Value = patch.IsExclusive ? "YES" : "no";
                    row.Cells["Category"].Value = patch.Category;
                    row.Cells["Severity"].Value = ProXiUtil.GetPatchSeverityString(patch.Severity);

                    row.ReadOnly = true;

                    int notReviewedCount = patch.StatusCounts[StatusType.NotReviewed];
                    int ignoredCount = patch.StatusCounts[StatusType.Ignored];
                    int declinedCount = patch.StatusCounts[StatusType.Declined];
                    int approvedCount = patch.StatusCounts[StatusType.Approved];

                    // Ignored counts are left out of the total, so they do not make an approval
                    // partial. Example: 2 approved, 1 ignored gives total 2 and "Approved"; 2
                    // approved, 1 not reviewed gives total 3 and "Approved (Partial)".
                    int totalCount = notReviewedCount + declinedCount + approvedCount;

                    row.Cells["NumApproved"].Value = "" + approvedCount;
                    row.Cells["NumIgnored"].Value = "" + ignoredCount;
                    row.Cells["NumDeclined"].Value = "" + declinedCount;
                    // This cell shows FailedComputerCount, while the red colouring and the failed
                    // checkbox test Failures.
                    row.Cells["NumFailed"].Value = "" + patch.FailedComputerCount;

                    if (patch.Failures > 0)
                    {
                        row.ForeColor = Color.Red;
                    }

                    String status = "";

                    // Status is worked out from declined and approved counts first; ignored only
                    // wins when every other count is zero.
                    if (declinedCount > 0 && approvedCount == 0)
                    {
                        if (declinedCount == totalCount) status = "Declined";
                        else status = "Declined (Partial)";
                    }
                    else if (declinedCount == 0 && approvedCount > 0)
                    {
                        if (approvedCount == totalCount) status = "Approved";
                        else status = "Approved (Partial)";
                    }
                    else if (declinedCount > 0 && approvedCount > 0)
                    {
                        status = "Mixed Approved/Declined";
                    }
                    else if (ignoredCount > 0 &&
                        declinedCount == 0 && approvedCount == 0 && notReviewedCount == 0)
                    {
                        status = "Ignored";
                    }
                    else
                    {
                        // Reached when there are no approvals or declines and not only ignores,
                        // for example only unreviewed computers or all counts zero; the status
                        // stays empty and title and status are shown bold.
                        row.Cells["Status"].Font = bold;
                        row.Cells["Title"].Font = bold;
                    }

                    row.Cells["Status"].Value = status;
                    // The hidden GUID cell is what the double-click, Details and status-change
                    // paths read to identify the patch.
                    row.Cells["GUID"].Value = patch.Guid;

                    // Each rebuilt row is a new object, so this attaches one handler per row
                    // instance.
                    row.DoubleClick += new EventHandler(patchingTableRow_DoubleClick);
                    row.EndEdit();
                }
            }
            catch (Exception e)
            {
                // An exception stops the loop and is only written to the console; rows added
                // before it stay and are counted in the status label.
                System.Console.WriteLine(e);
            }
            finally
            {
                patchingGridControl.EndInit();
            }

            // Example: 1 gives "1 entry", 0 gives "0 entries".
            patchingStatusLabel.Text = "" + entriesLoaded + " " +
                ((entriesLoaded == 1) ? "entry" : "entries");
        }

        /// <summary>
        /// Ignores the sender and works from the grid selection, so it acts only when exactly one
        /// row is selected; it opens a modeless PatchDetailForm owned by this form.
        /// </summary>
        private void patchingTableRow_DoubleClick(object sender, EventArgs e)
        {
            if (patchingGridControl.SelectedRows.Count != 1) return;

            DataRow row = (DataRow)patchingGridControl.SelectedRows[0];
            String patchGuid = (String)((CellRow)row).Cells["GUID"].Value;
            String patchTitle = (String)((CellRow)row).Cells["Title"].Value;

            PatchDetailForm form = new PatchDetailForm(_pc, patchGuid, patchTitle);
            form.Show(this);
        }

        private void patchesRefreshButton_Click(object sender, EventArgs e)
        {
            LoadPatchingTab();
        }

        /// <summary>
        /// Refetches only if the customer changed since the last rebuild, then clears the flag so
        /// later filter presses use the cache.
        /// </summary>
        private void patchingFilterButton_Click(object sender, EventArgs e)
        {
            LoadPatchingGrid(_patchingCustomerChanged);
            _patchingCustomerChanged = false;
        }

        private void patchesClearButton_Click(object sender, EventArgs e)
        {
            patchingFilterTextBox.Text = "";
            // The flag is not cleared here, so a pending customer change still causes a refetch on
            // the next filter or checkbox change.
            LoadPatchingGrid(_patchingCustomerChanged);
        }

        private void patchingCustomerComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The flag stays true after this reload until the filter button or a checkbox handler
            // clears it.
            _patchingCustomerChanged = true;
            LoadPatchingGrid(_patchingCustomerChanged);
        }

        /// <summary>
        /// Dispatches on the menu item's Text, so renaming a menu entry changes which branch runs.
        /// </summary>
        private void popupPatchingGrid(object sender, EventArgs e)
        {
            System.Windows.Forms.MenuItem item = (System.Windows.Forms.MenuItem)sender;
            string text = item.Text;
            if (text == "Approve" ||
                text == "Decline" ||
                text == "Ignore")
            {
                HandlePatchingStatusChangeRequest(text);
            }
            else if (text == "Details")
            {
                ArrayList guids = new ArrayList();
                foreach (Row row in patchingGridControl.SelectedRows)
                {
                    if (row is CellRow)
                    {
                        CellRow cellRow = (CellRow)row;
                        Cell cell = cellRow.Cells["GUID"];
                        guids.Add((String)cell.Value);
                    }
                }

                // Counts only CellRow selections, so zero or several selected patches both lead to
                // the error dialog.
                if (guids.Count == 1)
                {
                    // A null sender is fine because the double-click handler reads the selection
                    // itself.
                    patchingTableRow_DoubleClick(null, EventArgs.Empty);
                }
                else
                {
                    ProXiUtil.ErrorDialog(this, "Invalid Selection", "Please select only one patch to display details.");
                }
            }
        }

        /// <summary>
        /// The command string ("Approve", "Decline" or "Ignore") is passed unchanged to
        /// PatchSelectionForm.
        /// </summary>
        private void HandlePatchingStatusChangeRequest(String command)
        {
            ArrayList guids = new ArrayList();
            foreach (Row row in patchingGridControl.SelectedRows)
            {
                if (row is CellRow)
                {
                    CellRow cellRow = (CellRow)row;
                    Cell cell = cellRow.Cells["GUID"];
                    guids.Add((String)cell.Value);
                }
            }

            ArrayList patches = new ArrayList();
            // One server query per selected GUID; null results are skipped.
            foreach (String guid in guids)
            {
                Console.WriteLine(guid);
                List<WindowsUpdatePatchData> patchList =
                    _pc.GetWindowsUpdatePatchesByGuid(_pc.DepartmentId, null, guid);

                if (patchList != null) patches.AddRange(patchList);
            }

            // An empty selection ends here too, as do queries that all return null or nothing.
            if (patches.Count == 0)
            {
                ProXiUtil.ErrorDialog(this, "Error Retrieving Patch List",
                    "An error was encountered and the patch list was unable \nto be retrieved. Please try again.");
            }
            else
            {
                // The form gets a copy of the customer combo items, blank first entry included.
                PatchSelectionForm form = new PatchSelectionForm(_pc, patches, command,
                    new ArrayList(patchingCustomerComboBox.Items));

                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // The reload redraws the chart from its own fetch, and the next call fetches
                    // and redraws it once more.
                    LoadPatchingGrid(true);
                    LoadPatchingDetailChart();
                }
            }
        }

        private void LoadPatchingDetailChart()
        {
            String customer = patchingCustomerComboBox.Text.Trim();
            List<WindowsUpdatePatchSummaryData> patches =
                _pc.GetWindowsUpdatePatchesSummary(_pc.DepartmentId, customer, null);
            LoadPatchingDetailChart(patches);
        }

        /// <summary>
        /// Totals are summed over every patch in the list, so the grid's text and checkbox filters
        /// do not affect the chart.
        /// </summary>
        private void LoadPatchingDetailChart(List<WindowsUpdatePatchSummaryData> patches)
        {
            Chart chart = patchingDetailChartControl.Charts[0];
            // The series is cleared and recreated on every call.
            chart.Series.Clear();

            BarSeries series = (BarSeries)chart.Series.Add(SeriesType.Bar);

            ((AxisScale)chart.Axis(StandardAxis.PrimaryX).DimensionScale).AutoLabels = false;

#pragma warning disable 618
            series.DataLabels.Format = "<value>";
            series.Appearance.FillMode = AppearanceFillMode.DataPoints;
#pragma warning restore 618

            int pending = 0;
            int approved = 0;
            int declined = 0;
            int ignored = 0;

            if (patches != null)
            {
                foreach (WindowsUpdatePatchSummaryData patch in patches)
                {
                    pending += patch.StatusCounts[StatusType.NotReviewed];
                    approved += patch.StatusCounts[StatusType.Approved];
                    declined += patch.StatusCounts[StatusType.Declined];
                    ignored += patch.StatusCounts[StatusType.Ignored];
                }
            }

            // Bar order is approved count (labelled Pending Install), not-reviewed (Pending
            // Review), declined, then ignored; each label is added right after its bar so label
            // and bar positions match.
            series.Add((double)approved, "Pending Install ", new FillEffect(Color.Green), new LineProperties());
            chart.Axis(StandardAxis.PrimaryX).Labels.Add("Pending Install ");

            series.Add((double)pending, "Pending Review ", new FillEffect(Color.Blue), new LineProperties());
            chart.Axis(StandardAxis.PrimaryX).Labels.Add("Pending Review ");

            series.Add((double)declined, "Declined ", new FillEffect(Color.Red), new LineProperties());
            chart.Axis(StandardAxis.PrimaryX).Labels.Add("Declined ");

            series.Add((double)ignored, "Ignored ", new FillEffect(Color.DarkGray), new LineProperties());
            chart.Axis(StandardAxis.PrimaryX).Labels.Add("Ignored ");
        }

        #endregion

        private void menuItemPendingRequiredPatchesByComputer_Click(object sender,
            Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            Reports.PendingRequiredPatchByComputerReportForm form =
                new Reports.PendingRequiredPatchByComputerReportForm(_pc);
            form.Show(this);
        }

        private void patchApproveButton_Click(object sender, EventArgs e)
        {
            HandlePatchingStatusChangeRequest("Approve");
        }

        private void patchDeclineButton_Click(object sender, EventArgs e)
        {
            HandlePatchingStatusChangeRequest("Decline");
        }

        private void patchIgnoreButton_Click(object sender, EventArgs e)
        {
            HandlePatchingStatusChangeRequest("Ignore");
        }

        /// <summary>
        /// Same flag rule as the filter button: refetch once if the customer changed, then use the
        /// cache.
        /// </summary>
        private void patchesCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            LoadPatchingGrid(_patchingCustomerChanged);
            _patchingCustomerChanged = false;
        }

        private void menuItem10_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            MeldeTo.ProX.ProXiViewer.Reports.CriticalPatchesByComputer.ReportForm form =
                new MeldeTo.ProX.ProXiViewer.Reports.CriticalPatchesByComputer.ReportForm(_pc);
            form.Show(this);
        }

        private void menuItem11_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            MeldeTo.ProX.ProXiViewer.Reports.FailedPatchesByComputer.ReportForm form =
                new MeldeTo.ProX.ProXiViewer.Reports.FailedPatchesByComputer.ReportForm(_pc);
            form.Show(this);
        }

        #region Main Grid Code

        private void FilterMainGrid()
        {
            // Skips filtering when the client name column has an empty title.
            if (String.IsNullOrEmpty(gridControl1.Columns[DbConnector.ClientNameColumn].Title)) return;
            // Both sides are upper-cased for a case-insensitive match; empty text makes every row
            // visible because every string contains the empty string.
            String filter = filterMainGridTextBoxTool.VirtualTextBox.Text.ToUpper();
            foreach (DataRow row in gridControl1.DataRows)
            {
                try
                {
                    String val = (String)((CellRow)row).Cells[DbConnector.ClientNameColumn].Value;
                    if (val.ToUpper().Contains(filter))
                        row.Visible = true;
                    else
                        row.Visible = false;
                }
                catch (Exception)
                {
                    // A row whose value cannot be read, for example a null name that makes ToUpper
                    // throw, stays visible.
                    row.Visible = true;
                }
            }
        }

        private void filterMainGridTextBoxTool_TextChanged(object sender, EventArgs e)
        {
            FilterMainGrid();
        }

        #endregion

        private void menuItem12_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            MeldeTo.ProX.ProXiViewer.Reports.ComputerInventory.ReportForm form =
                new MeldeTo.ProX.ProXiViewer.Reports.ComputerInventory.ReportForm(_pc);
            form.Show(this);
        }

        private void managedScheduledReportMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // Allowed for administrators, department managers and master accounts.
            if (UserManager.IsAdmin() || UserManager.IsDepartmentManager() || UserManager.IsMaster())
            {
                ManageScheduledReportsForm manageScheduleReportFrom = new ManageScheduledReportsForm(_pc);
                manageScheduleReportFrom.Show(this);
            }
            else
            {
                MessageBox.Show(this, "Only Administrators or Master accounts are allowed to modify delivery options.",
                    "Access Denied");
            }
        }

        /// <summary>
        /// Acts only when _reconnectNow is set, and clears it whether or not AutoReconnect is on,
        /// so each request is handled at most once.
        /// </summary>
        private void reconnectTimer_Tick(object sender, EventArgs e)
        {
            if (_reconnectNow)
            {
                if (_pc.AutoReconnect)
                {
                    _pc.ReConnect();

                    // The panel text is set after ReConnect returns.
                    connectPanel.Text = "Reconnecting...";
                }

                _reconnectNow = false;
            }
        }

        private void menuItemCleanAndRefresh_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // refreshAll runs on the UI thread, so the wait cursor stays up for the whole refresh
            // and is then restored.
            this.Cursor = Cursors.WaitCursor;

            refreshAll();

            this.Cursor = Cursors.Default;
        }

        private void menuItem13_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.vendor-site.example/forum");
            }
            catch (Exception)
            {
                // If the browser cannot be launched, the address is shown so the user can open it
                // by hand.
                ProXiUtil.ErrorDialog(
                    this,
                    "Unable to launch forum",
                    "Please visit the forum at:\nhttp://www.vendor-site.example/forum");
            }
        }

        private void menuItemRemoteControlQuickConnect_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            ShowVNC(true);
        }

    } // MainUIForm()
} // MeldeTo.ProX.ProXiViewer
