/*
 * Handles the main form's menu and toolbar actions and builds its logical hierarchy view of
 * monitored devices. Menu handlers open child forms with the shared _pc object, collect client IDs
 * from selected grid rows, and add or remove custom groupings or raise the user's admin rights. A
 * row of combo boxes kept in _treeHierarchy sets the grouping levels, and RefreshGraphicalView
 * reads them in order through GetLogicalCategories. It then pulls grid data from _pc and counts
 * devices and alarms per level, passing the counts to BuildHierarchyDiagram for the tree and a
 * nested customer, farm and silo table to _deviceGraph. With no level selected, the tree is left
 * empty.
 */
using System;
using System.Collections;
using System.Data.Common;
using System.Data.SqlClient;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;

using MeldeTo.ProX.ProXiViewer.Reports;
using MeldeTo.ProX.ProXiViewer.Tools;
using MeldeTo.ProX.ProXiViewer.Widgets;

using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;

using System.Web.Services.Protocols;

using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.TreeView;
using Xceed.Editors;
using Xceed.UI;
using Xceed.Chart;

namespace MeldeTo.ProX.ProXiViewer
{
	public partial class MainUIForm :  System.Windows.Forms.Form, IAlarmConsumer
	{
        protected void ShowIssuesAnalysis()
        {
            SelectedRowList selectedRows = gridControl1.SelectedRows;
            ArrayList clientIDList = new ArrayList();

            // Only CellRow entries give an ID; other selected row kinds are skipped, so the list
            // can be shorter than the selection or empty.
            foreach (Row row in gridControl1.SelectedRows)
            {
                if (row is CellRow)
                {
                    CellRow dataRow = (CellRow)row;
                    // The client ID column is looked up again for every row by field name, so the
                    // column can be moved in the grid and this still reads the right cell.
                    Cell idCell = dataRow.Cells[GetClientIDColumnIndex(gridControl1)];
                    clientIDList.Add(idCell.Value);
                }
            }           
            try
            {
                // The form gets every selected client ID plus the time window _viewMinutesBack,
                // which limits how far back it looks.
                IssuesForm aForm = new IssuesForm(_pc, clientIDList, _viewMinutesBack);
                aForm.Show();
            }
            catch (Exception ex)
            {
                ProXiUtil.ErrorDialog(this, "Error in Show Issues Form", ex);
            }
        }

        /// <summary>
        /// Scans the grid's columns for the one bound to DbConnector.ClientIdColumn and returns
        /// that column's Index. If no column matches, it falls back to 0, so callers then read
        /// whatever column sits first.
        /// </summary>
        protected int GetClientIDColumnIndex(GridControl grid)
        {
            int index = 0;
            foreach (Column column in grid.Columns)
            {
                if (column.FieldName.Equals(DbConnector.ClientIdColumn))
                {
                    index = column.Index;
                    break;
                }
            }
            return index;
        }

        protected void ShowIssues()
		{
			SelectedRowList selectedRows = gridControl1.SelectedRows;
			ArrayList clientIDList = new ArrayList();        

            // Same collection as in ShowIssuesAnalysis: each selected CellRow gives one client ID,
            // and any other row kind is ignored.
            foreach (Row row in gridControl1.SelectedRows)
            {
                if (row is CellRow)
				{
                    CellRow dataRow = (CellRow) row;
                    Cell idCell = dataRow.Cells[GetClientIDColumnIndex(gridControl1)];
                    clientIDList.Add(idCell.Value);
				}
			}
            
			try
			{
                AlarmsForm aForm = new AlarmsForm(_pc, clientIDList, _viewMinutesBack);
				aForm.Show();
			}
			catch (Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Alarm History Form", ex);
			}
		}

        private void groupClientsMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            GroupClientsFromSystemGrid();
        }

        private void newGroupButton_Click(object sender, System.EventArgs e)
        {
            // The grouping name the user types is used both as the display name and, after
            // ToDBColumnName, as the database column for the new custom column.
            InputDialog iDialog = new InputDialog("New Grouping...", "Grouping: ", "");
            DialogResult status = iDialog.ShowDialog(this);

            if (status == DialogResult.OK)
            {
                ProXiUtil.Print("Grouping: " + iDialog.GetResult());
                String groupName = iDialog.GetResult();
                String dbColumn = ProXiUtil.ToDBColumnName(groupName);
                MetadataMapping mmapping = new MetadataMapping(dbColumn, groupName, true);
                // The new mapping is registered with _pc, and refreshAll then reloads the views so
                // the new grouping shows up.
                _pc.AddCustomColumn(mmapping);
                refreshAll();
            }
        }

        private void delGroupWinButton_Click(object sender, System.EventArgs e)
        {
            // The combo text carries a leading "By " in front of the grouping name, which is
            // stripped below before removal.
            String filterBy = filterComboBoxTool.SelectedItem.Text;


            DialogResult dr = MessageBox.Show(this, "Remove Grouping \"" + filterBy + "\"?", "Confirm",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (dr.Equals(DialogResult.OK))
            {
                // The two built-in entries are blocked here before anything is sent to _pc.
                if (filterBy.Equals("By Monitoring Group") || filterBy.Equals("None"))
                {
                    ProXiUtil.ErrorDialog(this, "Cannot Remove Grouping", "The selected grouping \"By " + filterBy + "\" is a system grouping and cannot be removed.");
                }
                else
                {
                    try
                    {
                        // Removes the three-character "By " prefix, so "By Region" becomes
                        // "Region", the name the custom column is known by. A text shorter than
                        // three characters throws here and ends up in the catch below.
                        filterBy = filterBy.Substring(3);
                        _pc.RemoveCustomColumn(filterBy);
                        refreshAll();
                    }
                    catch (Exception ex)
                    {
                        ProXiUtil.Print("Unable to remove grouping: " + filterBy + " Exception: " + ex);
                        ProXiUtil.ErrorDialog(this, "Unable to Remove Grouping", "An error has prevent the selected grouping \"By " + filterBy + "\" was not successfully removed.");
                    }
                }
            }
        }

        private void MainUIForm_Resize(object sender, System.EventArgs e)
        {
            // Keeps the active alarm panel at half the tab control's height. For example, a
            // 600-pixel tab control gives a 300-pixel panel.
            activeAlarmPanel.Height = this.tabControl1.Height / 2;
        }
        private void schedulerMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            try
            {
                ScheduledTaskForm schedulForm = new ScheduledTaskForm(_pc);
                schedulForm.Show();
            }
            catch (Exception ex)
            {
                ProXiUtil.ErrorDialog(this, "Error in Scheduler Form", ex);
            }
        }

        private void optionsMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            try
            {
                OptionsForm oForm = new OptionsForm(_pc);
                oForm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ProXiUtil.ErrorDialog(this, "Error in Options Form", ex);
            }
        }

        

        private void enableDeptAdminMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // System and account admins get the admin menus straight away. Any other role must
            // give the account admin password, and the menus are enabled only if
            // _pc.SwitchUserRole accepts it.
            UserRole userRole = _pc.Role;

            if (userRole == UserRole.SYSTEM_ADMIN)
            {
                EnableAdminMenus();
            }
            else if (userRole == UserRole.ACCOUNT_ADMIN)
            {
                EnableAdminMenus();
            }
            else
            {
                InputDialog iDialog = new InputDialog("Enable Account Admin...", "Password:", "");
                iDialog.EnablePasswordInput();
                DialogResult status = iDialog.ShowDialog(this);

                if (status == DialogResult.OK)
                {
                    String accountAdminPwd = iDialog.GetResult();

                    // Returns false when the password is rejected. In that case the role is left
                    // as it was and the menus stay in their current state.
                    bool result = _pc.SwitchUserRole(UserRole.ACCOUNT_ADMIN, accountAdminPwd);

                    if (!result)
                    {
                        ProXiUtil.ErrorDialog(this, "Denied", "Invalid account admin password.");
                    }
                    else
                    {
                        MessageBox.Show(this, "Account administration enabled.", "Permission Granted");
                        EnableAdminMenus();
                    }
                }
            }
        }

        /// <summary>
        /// Turns on the four admin-only menu items. Nothing in this code turns them off again.
        /// </summary>
        private void EnableAdminMenus()
        {
            this.schedulerMenuItem.Enabled = true;
            this.accountsMenuItem.Enabled = true;
            this.notificationRulesMenuItem.Enabled = true;
            this.manageUpdatesMenuItem1.Enabled = true;
        }

        private void accountsMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            try
            {
                UserAdminForm aForm = new UserAdminForm(_pc);
                aForm.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ProXiUtil.ErrorDialog(this, "Error in Accounts Form", ex);
            }
        }

        

        private void setPwdMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            PasswordDialog pDialog = new PasswordDialog();
            // The dialog is set to reject an empty password, and _pc.ChangePassword runs only when
            // the user confirms with OK.
            pDialog.RequireNonEmptyPassword();
            DialogResult status = pDialog.ShowDialog(this);

            if (status == DialogResult.OK)
            {
                // get the values from the dialog box
                String passwd = pDialog.GetPassword();

                _pc.ChangePassword(passwd);
            }
        }

        private void viewLogMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
                ShowLogAnalyzer();
        }

        private void ShowLogAnalyzer()
        {
            ArrayList deviceIds = GetSelectedDevices();
            // The log viewer works on one device, so both zero and several selected devices are
            // refused with the same message.
            if (deviceIds.Count != 1)
            {
                ProXiUtil.ErrorDialog(this, "Invalid Selection", "You must select only one device to use the event log viewer.");
            }
            else
            {
                try
                {
                    // The single selected ID is cast to String because the log viewer takes a
                    // string device ID.
                    LogViewerForm aForm = new LogViewerForm(_pc, (String)deviceIds[0]);
                    aForm.Show();
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error in Log Viewer Form", ex);
                }
            }
	    }

        /// <summary>
        /// Returns the filter combo's current text, which includes the "By " prefix where one is
        /// present.
        /// </summary>
        public string GetSelectedFilter()
        {
            return filterComboBoxTool.SelectedItem.Text;
        }

        public string GetSelectedFilterBy()
        {
            // Reads the same combo as GetSelectedFilter and returns the same text.
            return filterComboBoxTool.SelectedItem.Text;
        }
        
        private void systemsTabStrip_TabIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void systemsTabStrip_SelectedItemChanged(object sender, System.EventArgs e)
        {
            ProXiUtil.Print("systems sub-tab selected...");
            // Each branch shows exactly one of the five view panels and hides the other four. The
            // graphical tab shows diagramViewPanel, and the hierarchy tab shows
            // graphicalViewPanel.
            if (systemsTabStrip.SelectedItem == graphicalViewTab)
            {
                graphicalViewPanel.Visible = false;
                systemsPanel.Visible = false;
                diagramViewPanel.Visible = true;
                mapViewPanel.Visible = false;
                summaryViewPanel.Visible = false;
            }
            else if (systemsTabStrip.SelectedItem == gridViewTab)
            {
                graphicalViewPanel.Visible = false;
                systemsPanel.Visible = true;
                diagramViewPanel.Visible = false;
                mapViewPanel.Visible = false;
                summaryViewPanel.Visible = false;
            }
            else if (systemsTabStrip.SelectedItem == hierarchyViewTab)
            {
                graphicalViewPanel.Visible = true;
                systemsPanel.Visible = false;
                diagramViewPanel.Visible = false;
                mapViewPanel.Visible = false;
                summaryViewPanel.Visible = false;
                // The wait cursor covers the synchronous tree refresh done by the click handler
                // below.
                this.Cursor = Cursors.WaitCursor;
                // Adding alarmGridControl to this panel's Controls moves it out of its previous
                // WinForms parent, so the alarm grid appears under the hierarchy view.
                logicalViewDetailPanel.Controls.Add(alarmGridControl);
                // Calls the tree's click handler directly, so the detail panel fills in without
                // waiting for the user to click.
                logicialViewSmartTreeView_Click(this, EventArgs.Empty);
                this.Cursor = Cursors.Default;
            }
            else if (systemsTabStrip.SelectedItem == mapViewTab)
            {
                graphicalViewPanel.Visible = false;
                systemsPanel.Visible = false;
                diagramViewPanel.Visible = false;
                mapViewPanel.Visible = true;
                summaryViewPanel.Visible = false;
                // The map and summary views are rebuilt each time their tab is selected, so they
                // show current data.
                RefreshMapView();
            }
            else if (systemsTabStrip.SelectedItem == summaryTab)
            {
                graphicalViewPanel.Visible = false;
                systemsPanel.Visible = false;
                diagramViewPanel.Visible = false;
                mapViewPanel.Visible = false;
                summaryViewPanel.Visible = true;
                RefreshSummaryView();
            }
        }

        private void menuItem20_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            // Each tool form is created once and then kept; later clicks show the same instance
            // again instead of making a new one.
            if (_dashboardTool == null) _dashboardTool = new DashboardForm(_pc);
            _dashboardTool.Show();
            refreshDashboard();
        }

        private void menuItem23_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            if (_groupLatTool == null) _groupLatTool = new GroupLatencyForm(_pc, this);
            // LoadForm runs on every click, so the latency form reloads even when an existing
            // instance is reused.
            _groupLatTool.LoadForm();
            _groupLatTool.Show();
        }

        private void menuItem21_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            if (_issuesTickerTool == null) _issuesTickerTool = new IssueTickerForm();
            _issuesTickerTool.Show();
            refreshDashboard();
        }

        private void menuItem22_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            if (_radarTool == null) _radarTool = new RadarForm();
            _radarTool.Show();
            refreshDashboard();
        }

        private void treeSelExpWinButton_Click(object sender, System.EventArgs e)
        {
            AddHierarchyComboBox();
        }

        private void AddHierarchyComboBox()
        {
            // Each new combo box takes the collapse button's current left position. Both buttons
            // then move right by one combo width plus the spacer, so combos line up left to right
            // and the buttons stay after the last one.
            WinComboBox winComboBox = new Xceed.Editors.WinComboBox();
            winComboBox.Width = _treeSelComboWidth;
            int itemTop = _treeSelComboTop;
            int itemLeft = treeSelCollapseWinButton.Left;
            winComboBox.Top = itemTop;
            winComboBox.Left = itemLeft;

            treeSelPanel.Controls.Add(winComboBox);
            // Example: with the collapse button at 8 and a combo width plus spacer of 110, the new
            // combo sits at 8 and the collapse button moves to 118.
            treeSelCollapseWinButton.Left += _treeSelComboSpacer + _treeSelComboWidth;
            treeSelExpWinButton.Left += _treeSelComboSpacer + _treeSelComboWidth;
            // The order in _treeHierarchy is the order of the grouping levels that
            // GetLogicalCategories returns later.
            _treeHierarchy.Add(winComboBox);
            // Every selector is reloaded, not only the new one, so all of them list the current
            // group types.
            RefreshTreeHierarchySelectors();
            this.treeSelCollapseWinButton.Enabled = true ;
        }

        private void RemoveHierarchyComboBox()
        {
            // Nothing to remove when the hierarchy is empty.
            if (_treeHierarchy.Count <= 0)
            {
                return;
            }

            // Only the last, deepest level is removed, and the two buttons move back by the same
            // amount they moved when it was added.
            WinComboBox winComboBox = (WinComboBox)_treeHierarchy[_treeHierarchy.Count - 1];
            treeSelPanel.Controls.Remove(winComboBox);
            _treeHierarchy.Remove(winComboBox);

            //shift the collaspe button on the dock
            treeSelCollapseWinButton.Left -= _treeSelComboSpacer + _treeSelComboWidth;
            treeSelExpWinButton.Left -= _treeSelComboSpacer + _treeSelComboWidth;

            RefreshTreeHierarchySelectors();
            this.treeSelCollapseWinButton.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the items of every level combo from _pc.GetGroupMetaTypes() and keeps each
        /// combo's current choice when that choice is still available.
        /// </summary>
        private void RefreshTreeHierarchySelectors()
        {
            String[] validGroupTypes = _pc.GetGroupMetaTypes();

            foreach (WinComboBox winComboBox in _treeHierarchy)
            {
                String curSelection = null;
                int curSelectionIndex = winComboBox.SelectedIndex;
                
                // The current choice is saved by text before Clear, because Clear drops both the
                // items and the selected index.
                if (curSelectionIndex >= 0) 
                   curSelection = (String)winComboBox.Items[curSelectionIndex].Values[0];
                
                winComboBox.Items.Clear();

                int newSelectionIndex = -1;
                int curIndex = 0;
                
                foreach (String groupType in validGroupTypes)
                    {
                        // "None" is not offered as a level, and "By " prefixes are removed. For
                        // example, {"None", "By Customer", "Farm"} becomes the items "Customer"
                        // and "Farm".
                        if (groupType.Equals("None")) continue;

                        String groupTypeFixed = groupType;
                        if (groupType.StartsWith("By ")) groupTypeFixed = groupTypeFixed.Substring(3);
                        // The new index of the saved choice is taken from its position among the
                        // added items, so the skipped "None" entry does not shift it.
                        if (groupTypeFixed.Equals(curSelection)) newSelectionIndex = curIndex;

                        winComboBox.Items.Add(groupTypeFixed);
                        curIndex++;
                    }

                // If the saved choice is gone, or nothing was chosen before, the combo is left
                // with no selection.
                if (newSelectionIndex >= 0) winComboBox.SelectedIndex = newSelectionIndex;
            }
        }

        private void winButton1_Click(object sender, System.EventArgs e)
        {
            clearLogicalHierarchy();
        }

        private void clearLogicalHierarchy()
        {

            // Puts the collapse and expand buttons back at their fixed positions for an empty
            // hierarchy before the combos are removed.
            treeSelCollapseWinButton.Left = 8 ;
            treeSelExpWinButton.Left = 24;
                        
            foreach (WinComboBox winComboBox in _treeHierarchy)
            {
                treeSelPanel.Controls.Remove(winComboBox);
            }

            // The list is cleared after the loop, because removing items from _treeHierarchy while
            // iterating over it would break the foreach.
            _treeHierarchy.Clear();
        }
        
        /// <summary>
        /// Returns the chosen group type of each level combo in level order. Combos with no
        /// selection are skipped, so the result can have fewer entries than there are combos, or
        /// none.
        /// </summary>
        private ArrayList GetLogicalCategories()
        {
            ArrayList groupTypes = new ArrayList();

            foreach (WinComboBox winComboBox in _treeHierarchy)
            {
                if (winComboBox == null)
                {
                    continue;
                }

                if (winComboBox.SelectedItem == null)
                {
                    continue;
                }

                String groupType = (String)winComboBox.SelectedItem.Values[0];

                if (groupType != null)
                    groupTypes.Add(groupType);
            }

            return groupTypes;
        }

        private void RefreshGraphicalView()
        {
            // Without a connection no data is fetched, and the tree and diagram keep their
            // previous contents.
            if (!_pc.Connected) return;

            ArrayList groupingTypes = GetLogicalCategories();

            // Column layout of the query: 0 is the client ID, 1 to 3 are the network, WAN and LAN
            // ping indicators, 4 to 14 are the eleven system alarm indicators, 15 is the client
            // name, 16 is PX_Connectivity, and from 17 on come one column per grouping level.
            int firstMetaCol = 17;
            int numMetaCols = 0;
            // At least two grouping columns are always requested, so index 17 and 18 can be read
            // as customer and farm. With no levels "Customer" and "Farm" are filled in; with one
            // level only "Farm" is added.
            if (groupingTypes.Count < 2)
                numMetaCols = 2 - groupingTypes.Count;
            // Example: one grouping level gives 17 + 1 + 1 = 19 columns, with the chosen level at
            // 17 and "Farm" at 18.
            string[] cols = new String[firstMetaCol + groupingTypes.Count + numMetaCols];
            cols[0] = DbConnector.ClientIdColumn;
            cols[1] = DbConnector.NetworkAlarmIndicatorColumn;
            cols[2] = DbConnector.WanAlarmIndicatorColumn;
            cols[3] = DbConnector.LANPingAlarmIndicatorColumn;
            int sysAlarmCol = 4;
            int sysAlarmWithInactive = 14;
            cols[sysAlarmCol + 0] = DbConnector.ApplicationChangeAlarmIndicatorColumn;
            cols[sysAlarmCol + 1] = DbConnector.ProfileChangeAlarmIndicatorColumn;
            cols[sysAlarmCol + 2] = DbConnector.ApplicationCrashAlarmIndicatorColumn;
            cols[sysAlarmCol + 3] = DbConnector.CpuAlarmIndicatorColumn;
            cols[sysAlarmCol + 4] = DbConnector.MemoryAlarmIndicatorColumn;
            cols[sysAlarmCol + 5] = DbConnector.DiskAlarmIndicatorColumn;
            cols[sysAlarmCol + 6] = DbConnector.ServiceAlarmIndicatorColumn;
            cols[sysAlarmCol + 7] = DbConnector.ProcessAlarmIndicatorColumn;
            cols[sysAlarmCol + 8] = DbConnector.LogAlarmIndicatorColumn;
            cols[sysAlarmCol + 9] = DbConnector.RegistryChangeAlarmIndicatorColumn;
            cols[sysAlarmCol + 10] = DbConnector.RebootAlarmIndicatorColumn;

            int clientNameCol = 15;
            cols[clientNameCol] = DbConnector.ClientNameColumn;
            cols[16] = "PX_Connectivity";
            int i = firstMetaCol;
            foreach (string metaAttr in groupingTypes)
            {
                cols[i] = metaAttr;
                i++;
            }
            if (groupingTypes.Count < 1) cols[firstMetaCol + 0] = "Customer";
            if (groupingTypes.Count < 2) cols[firstMetaCol + 1] = "Farm";

            // The name in column 17 labels the "<All ...>" entry of the diagram filter list.
            string lastGroupingType = cols[firstMetaCol];
            
            // Each array holds one Hashtable per level, keyed by the pipe-joined path of grouping
            // values down to that level. sparseTree collects client IDs, and the others count
            // devices and alarmed devices.
            Hashtable[] sparseTree = new Hashtable[groupingTypes.Count];
            Hashtable[] numIds = new Hashtable[groupingTypes.Count];

            Hashtable[] numAlarms = new Hashtable[groupingTypes.Count];
            Hashtable[] sysAlarms = new Hashtable[groupingTypes.Count];
            Hashtable[] netAlarms = new Hashtable[groupingTypes.Count];

            for (i = 0; i < groupingTypes.Count; i++)
            {
                sparseTree[i] = new Hashtable();
                numIds[i] = new Hashtable();
                sysAlarms[i] = new Hashtable();
                netAlarms[i] = new Hashtable();
                numAlarms[i] = new Hashtable();
            }

            String [][] rawTreeData;
            // A limited view passes the user's limit filter values to the query; otherwise both
            // filter arguments are empty strings. The second argument is 0 when the
            // active-alarms-only tool is checked, else -1.
            if (UserManager.ViewIsLimited())
            {
                rawTreeData =
                _pc.GetGridData(cols, this.activeAlarmsOnlyCheckTool.Checked ? 0 : -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), false);
            } else {
                rawTreeData =
                _pc.GetGridData(cols, this.activeAlarmsOnlyCheckTool.Checked ? 0 : -1, "", "", UserManager.GetCustomerID(), false);
            }

            Hashtable deviceState = new Hashtable();
            Hashtable deviceConnectState = new Hashtable();

            for (int x = 0; x < rawTreeData.Length; x++)
            {
                string logicalKey = "";
                for (i = 0; i < groupingTypes.Count; i++)
                {
                    int indexOfMetaCol = firstMetaCol + i;
                    // The key grows by one value per level. For a row with customer C1 and farm
                    // F1, level 0 gets "|C1" and level 1 gets "|C1|F1".
                    logicalKey += "|" + rawTreeData[x][indexOfMetaCol];

                    string customerCol = rawTreeData[x][firstMetaCol];
                    string farmCol = rawTreeData[x][firstMetaCol + 1];
                    // Column 16, PX_Connectivity, is read as the silo value. It also decides below
                    // which network indicators count for this device.
                    string siloCol = rawTreeData[x][firstMetaCol - 1];
                    string hashkey = rawTreeData[x][0];

                    string logPathway = (string)sparseTree[i][logicalKey];
                    if (logPathway == null)
                    {
                        logPathway = "";
                    }
                    // The device's ID is put in front of the IDs already stored under this key,
                    // giving a pipe-delimited ID list per group.
                    logPathway = rawTreeData[x][0] + "|" + logPathway;

                    int currentCount = 0;
                    if (numIds[i].ContainsKey(logicalKey))
                    {
                        currentCount = (int)numIds[i][logicalKey];
                    }
                    currentCount++;
                    numIds[i][logicalKey] = currentCount;
                    bool foundAlarms = false;
                    bool hasSysAlarm = false;
                    bool sysAlarmFound = false;
                    bool hasNetAlarm = false;
                    int indexOfColStart = sysAlarmCol;
                    // A system alarm means any of columns 4 to 14 holds something other than "0".
                    for (int alc = indexOfColStart; alc <= sysAlarmWithInactive; alc++)
                    {
                        if (!rawTreeData[x][alc].Equals("0"))
                        {
                            hasSysAlarm = true;
                            break;
                        }
                    }

                    if (hasSysAlarm)
                    {
                        currentCount = 0;
                        if (sysAlarms[i].ContainsKey(logicalKey))
                        {
                            currentCount = (int)sysAlarms[i][logicalKey];
                        }
                        currentCount++;
                        sysAlarms[i][logicalKey] = currentCount;
                        sysAlarmFound = true;
                        foundAlarms = true;
                    }
                    
                    hasSysAlarm = false;

                    // Devices whose silo value is "direct" count a network alarm from the network
                    // or WAN indicator (columns 1 and 2). Any other device counts one only from
                    // the LAN ping indicator (column 3), and only when it is neither empty nor
                    // "0".
                    if (siloCol.Equals("direct"))
                    {
                        for (int alc = 1; alc <= 2; alc++)
                        {
                            if (!rawTreeData[x][alc].Equals("0"))
                            {
                                hasSysAlarm = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        for (int alc = 3; alc <= 3; alc++)
                        {
                            if ((!rawTreeData[x][alc].Equals(string.Empty)) && (!rawTreeData[x][alc].Equals("0")))
                            {
                                hasSysAlarm = true;
                                break;
                            }
                        }
                    }
                    if (hasSysAlarm)
                    {
                        currentCount = 0;
                        if (netAlarms[i].ContainsKey(logicalKey))
                        {
                            currentCount = (int)netAlarms[i][logicalKey];
                        }
                        currentCount++;
                        netAlarms[i][logicalKey] = currentCount;
                        hasNetAlarm = true;
                        foundAlarms = true;
                    }

                    // numAlarms counts each device at most once per group, even when it has both a
                    // system and a network alarm.
                    if (foundAlarms)
                    {
                        currentCount = 0;
                        if (numAlarms[i].ContainsKey(logicalKey))
                        {
                            currentCount = (int)numAlarms[i][logicalKey];
                        }
                        currentCount++;
                        numAlarms[i][logicalKey] = currentCount;
                    }

                    sparseTree[i][logicalKey] = logPathway;
                    // This runs once per level for the same row, but each pass writes the same
                    // values, so the maps end up the same as after a single pass.
                    deviceState[hashkey] = rawTreeData[x][clientNameCol];

                    // Empty or null customer, farm and silo values are stored under "[default]",
                    // so those devices still get a place in the nested table.
                    if (customerCol == null || customerCol.Equals("")) customerCol = "[default]";
                    if (farmCol == null || farmCol.Equals("")) farmCol = "[default]";
                    if (siloCol == null || siloCol.Equals("")) siloCol = "[default]";

                    // deviceConnectState is nested as customer, then farm, then silo, then device
                    // ID, then flags. The "sys" and "net" flags are set only when the matching
                    // alarm was found.
                    Hashtable customerLevel;
                    if (deviceConnectState.ContainsKey(customerCol))
                        customerLevel = (Hashtable)deviceConnectState[customerCol];
                    else
                        customerLevel = new Hashtable();

                    Hashtable farmLevel;
                    if (customerLevel.ContainsKey(farmCol))
                        farmLevel = (Hashtable)customerLevel[farmCol];
                    else
                        farmLevel = new Hashtable();

                    Hashtable siloLevel;
                    if (farmLevel.ContainsKey(siloCol))
                        siloLevel = (Hashtable)farmLevel[siloCol];
                    else
                        siloLevel = new Hashtable();

                    Hashtable deviceLevel;
                    if (siloLevel.ContainsKey(hashkey))
                        deviceLevel = (Hashtable)siloLevel[hashkey];
                    else
                        deviceLevel = new Hashtable();

                    if (sysAlarmFound) deviceLevel["sys"] = true;
                    if (hasNetAlarm) deviceLevel["net"] = true;

                    // The inner tables are written back level by level so newly created ones get
                    // linked into the parent tables.
                    siloLevel[hashkey] = deviceLevel;
                    farmLevel[siloCol] = siloLevel;
                    customerLevel[farmCol] = farmLevel;
                    deviceConnectState[customerCol] = customerLevel;
                }
            }
            BuildHierarchyDiagram(sparseTree, numIds, sysAlarms, netAlarms, numAlarms);
            
            // The typed filter text is saved before the items are rebuilt, so it can be restored
            // if that customer still exists.
            String prevFilter = diagramFilterWinComboBox.TextBoxArea.Text;
            bool keepFilter = false;

            // The flag is set only while the filter list is rebuilt and the default selection is
            // applied.
            _loadingDiagramFilterList = true;
            ArrayList deviceIdStrings = new ArrayList(deviceConnectState.Keys);
            diagramFilterWinComboBox.Items.Clear();

            // The first item is the "<All ...>" entry. It is followed by one item per customer key
            // found in the data, in hash table order.
            diagramFilterWinComboBox.Items.Add("<All " + lastGroupingType + ">");
            foreach (string deviceIdStr in deviceIdStrings)
            {
                diagramFilterWinComboBox.Items.Add(deviceIdStr);
                if (deviceIdStr.Trim().Equals(prevFilter.Trim())) keepFilter = true;
            }
            if (keepFilter) diagramFilterWinComboBox.TextBoxArea.Text = prevFilter;
            // If nothing matched, the first item, the "<All ...>" entry, is selected.
            if (diagramFilterWinComboBox.SelectedIndex < 0 && diagramFilterWinComboBox.Items.Count > 0)
			{
				diagramFilterWinComboBox.SelectedIndex = 0;
			}

            _loadingDiagramFilterList = false;

            // An "<All " text passes a null filter so the diagram shows every customer; any other
            // text names the customer to show.
            if (diagramFilterWinComboBox.TextBoxArea.Text.StartsWith("<All "))
                _deviceGraph.SetDiagramModel(deviceConnectState, deviceState, null);
            else
                _deviceGraph.SetDiagramModel(deviceConnectState, deviceState, diagramFilterWinComboBox.TextBoxArea.Text);
        }

        private void winButton2_Click(object sender, System.EventArgs e)
        {
            RefreshGraphicalView();
        }

        /// <summary>
        /// Builds the tree depth-first without recursion, using three stacks. rowStack holds group
        /// keys, depthStack holds the level of each key, and nodeStack holds the parent node for
        /// the next key. Every node hangs under a root labelled with the refresh time.
        /// </summary>
        private void BuildHierarchyDiagram(Hashtable[] clients, Hashtable[] numClients, Hashtable[] numSysAlarms, Hashtable[] numNetAlarms, Hashtable[] numTotAlarms)
        {
            this.logicialViewSmartTreeView.Items.Clear();
            int k = clients.Length;

            // With no levels the tree is only cleared; even the timestamp root is not added.
            if (k < 1) return;

            int levelPointer = 0;
            Stack rowStack = new Stack();
            Stack depthStack = new Stack();
            Stack nodeStack = new Stack();
            foreach (object rowKey_ in clients[levelPointer].Keys)
            {
                String rowKey = (String)rowKey_;
                rowStack.Push(rowKey);
                depthStack.Push(levelPointer);
            }
            String return_ts = "Last updated " + DateTime.Now;
            Node lastNode_ = new Node(return_ts);
            nodeStack.Push(lastNode_);
            int levelPointerPrev = -1;
            while (rowStack.Count > 0)
            {
                levelPointerPrev = levelPointer;
                String rowKey = (String)rowStack.Pop();
                levelPointer = (int)depthStack.Pop();
                Node cur_node = (Node)nodeStack.Pop();
                // When the popped key is at a shallower level than the previous one, extra nodes
                // are popped to climb back to its parent. For example, going from level 1 back to
                // level 0 pops one more node, which takes the parent from the level 0 node back to
                // the root.
                if (levelPointer < levelPointerPrev)
                {
                    for (int u = levelPointer; u < levelPointerPrev; u++)
                        cur_node = (Node)nodeStack.Pop();
                }

              if (rowKey == null) continue;

              //it can happen with Dept graphing that the most recent rows retrieved are also most relevant to display
              //ie. we want unalarmed devices to go to the bottom and activate at the top for quick alerting of agent failure.
 
              int cur_deviceCount = 0;              
              // Device and alarm counts come from the tables for this key's level. A missing key
              // counts as zero.
              if (numClients[levelPointer].ContainsKey(rowKey))
                         cur_deviceCount = (int)numClients[levelPointer][rowKey];

              int cur_alarms = 0;

              if (numTotAlarms[levelPointer].ContainsKey(rowKey))
                 cur_alarms += (int)numTotAlarms[levelPointer][rowKey];

              // The label is the text after the last pipe. "|C1|F1" shows "F1", and "|C1|", an
              // empty grouping value, shows "<not specified>".
              int delimiter_index = rowKey.LastIndexOf("|");
              string displayText = rowKey;

                if (delimiter_index+1 < rowKey.Length)
                  displayText = rowKey.Substring(delimiter_index+1);
                else
                 displayText = "<not specified>";

              Node newNode = new Node(displayText);

              bool lastLevel = false;
              if (levelPointer == k - 1)
              {
                 lastLevel = true;
              }

              // Groups with any alarmed device are shown in red and placed first among their
              // siblings; groups without alarms are shown in green and added at the end.
              if ( cur_alarms > 0)
              {
                newNode.ForeColor = Color.Red;
              }
              else
              {
                newNode.ForeColor = Color.Green;
              }

              if (cur_alarms == 0)
              {
                      ((SmartItem)cur_node).Items.Add(newNode);
              }
              else
              {
                  if (((SmartItem)cur_node).Items.Count > 0)
                  {
                      ((SmartItem)cur_node).Items.Insert(0, newNode);
                  }
                  else
                  {
                      ((SmartItem)cur_node).Items.Add(newNode);
                  }
              }
              // The parent goes back on the stack so the next sibling can use it. The new node is
              // pushed on top so that its children, pushed just before it, are placed under it.
              nodeStack.Push(cur_node);
              if (!lastLevel)
              {
                  foreach (string newKey in clients[levelPointer + 1].Keys)
                  {
                      // The trailing pipe in the prefix keeps "|C1" from picking up children of
                      // "|C10".
                      if (newKey.StartsWith(rowKey + "|"))
                      {
                          rowStack.Push(newKey);
                          depthStack.Push(levelPointer + 1);
                      }
                  }
                  nodeStack.Push(newNode);
              }
            }

            ((SmartControl)this.logicialViewSmartTreeView).Items.Add(lastNode_);
        }

        private void diagramPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {

        }

        private void templateButton_Click(object sender, System.EventArgs e)
        {
            // The fixed choices offered as level presets. Each name between arrows becomes one
            // grouping level.
            ArrayList templates = new ArrayList();
            templates.Add("Customer");
            templates.Add("Customer->Farm");
            templates.Add("Customer->Farm->Silo");
            templates.Add("Customer->Location->Computer");

            SelectorDialog iDialog = new SelectorDialog("Select Logical Template...", "Logical Template:", "", templates);


            // show the dialog box
            DialogResult status = iDialog.ShowDialog(this);


            String selValue = null;
            if (status == DialogResult.OK)
            {
                String selected = iDialog.GetResult();
                // Confirming with an empty choice gives an error and loads no template.
                if (selected != string.Empty)
                {
                    selValue = selected;
                }
                else
                {
                    ProXiUtil.ErrorDialog(this, "Invalid Selection", "No logical display template was selected.");
                }
            }

            if (selValue != null) LoadLogicalTemplate(selValue);
        }

        private void LoadLogicalTemplate(string template)
        {

            if (template != null)
            {
                // Splits "Customer->Farm->Silo" into three level names, and drops empty parts so a
                // trailing arrow adds no empty level.
                String[] templates = template.Split(new String[] { "->" }, System.StringSplitOptions.RemoveEmptyEntries);
                // Any existing levels are removed first, and one combo is added per name, so the
                // combo count matches the template.
                clearLogicalHierarchy();

                foreach (String logicVal in templates)
                {
                    AddHierarchyComboBox();
                }
                int lvlcnt = 0;
                foreach (String logicVal in templates)
                {
                    WinComboBox cur = (WinComboBox)_treeHierarchy[lvlcnt];
                    // The name is always written to the combo's text box. An item is also selected
                    // only when the combo lists a group type with exactly that name.
                    cur.TextBoxArea.Text = logicVal;
                    int itemcnt = 0;
                    foreach (ComboBoxItem item in cur.Items)
                    {
                        if (item.Values[0].Equals(logicVal))
                        {
                            cur.SelectedIndex = itemcnt;
                        }
                        itemcnt++;
                    }
                    lvlcnt++;
                }
            }
        }

        private void perfAnalysisMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            showPerformanceAnalysisGraph();
        }
    }
}
