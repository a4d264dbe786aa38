/*
 * Builds and wires the main explorer window's interface. InitializeProXiUI creates the connector
 * and applies the version flags to menus and tabs. It then adds the grid header rows, status bar,
 * tray icon, context menus, the view tab strip above the systems grid, the panel layout and the
 * device graph, and finally attaches the grid tooltips. Context-menu clicks go to handlers that
 * pick an action by comparing the clicked item's Text, so the strings in BuildContextMenus and
 * those comparisons must stay identical. Order matters: _pc must exist before BuildViewTabs
 * queries views, and setupGridLookAndFeel must assign _columnManager and _mergedCellRow before
 * BuildToolTips walks their cells.
 */
#define NEWSTATUS
#define NEWVIEWS
#define SMARTUI
#define PWFORMPAINT

using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using Collections = System.Collections;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Security.AccessControl;
using Microsoft.Win32;

using Xceed.Grid;
using Xceed.Chart;
using Xceed.Editors;
using Xceed.PeldaVo;
using Xceed.SmartUI;
using Xceed.Utils.Collections;

using MeldeTo;
using MeldeTo.Util;
using MeldeTo.ProX;
using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer.Widgets;

using MeldeTo.ProX.Common.Util;

using Xceed.Chart.Core;

using System.Security.Cryptography.X509Certificates;

namespace MeldeTo.ProX.ProXiViewer
{
	public partial class MainUIForm : System.Windows.Forms.Form, IAlarmConsumer
	{
        public void BuildViewTabs()
        {
            // The currently selected view name is saved before the pages are rebuilt so that the
            // same tab can be reselected afterwards.
            string tabname = _selectedView;
            _viewTabs.TabPages.Clear();
            _viewTabs.TabPages.Add("All");
            _viewTabs.TabPages.Add("Computers");
            _viewTabs.TabPages.Add("Network");
            // Selecting clears the grid's group templates before every switch between view tabs.
            _viewTabs.TabIndexChanged += new EventHandler(_viewTabs_TabIndexChanged);
            _viewTabs.Selecting += new TabControlCancelEventHandler(_viewTabs_Selecting);

            try
            {
                // Custom views come from the connector, and any name equal to one of the three
                // built-in tabs is skipped so no duplicate page is added. If GetViews throws, an
                // error dialog is shown and only the three built-in tabs remain.
                string[] tabs = _pc.GetViews();
                foreach (string viewname in tabs)
                {
                    if
                    (
                        !viewname.Equals("All")
                        &&
                        !viewname.Equals("Computers")
                        &&
                        !viewname.Equals("Network")
                    )
                        _viewTabs.TabPages.Add(viewname);
                }
            }
            catch(Exception ex)
            {
                ProXiUtil.ErrorDialog(this, "Error Loading Custom Views", ex);
            }

            // With no saved view, the first tab ("All") is selected. If a saved name matches no
            // page, the loop ends without changing the selection.
            if(tabname == null) 
                _viewTabs.SelectedIndex = 0;
            else
            {
                try
                {
                    foreach (TabPage tab in _viewTabs.TabPages)
                    {
                        if (tab.Text.Equals(tabname))
                        {
                            _viewTabs.SelectedTab = tab;
                            break;
                        }
                    }
                }
                catch(Exception)
                {
                    // Any exception while searching the pages falls back to the first tab.
                    _viewTabs.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Runs before the tab changes. Clearing the group templates between BeginInit and EndInit
        /// lets the grid apply the change in one batch, and the finally block ensures EndInit runs
        /// even if Clear throws.
        /// </summary>
        private void _viewTabs_Selecting(object sender, TabControlCancelEventArgs e)
        {
            try
            {
                gridControl1.BeginInit();
                gridControl1.GroupTemplates.Clear();
            }
            finally
            {
                gridControl1.EndInit();
            }
        }

        private void _viewTabs_TabIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Creates the connector and builds the UI.
        /// </summary>
        protected void InitializeProXiUI()
        {
            // The connector is created first because the view tabs, tooltips and menu handlers
            // built below all call into _pc.
            _pc = new ProXiConnector(this);

            // make AppMon and LMI menu items visible according to the version flags
            defineAppMonMenuItem.Visible = MeldeTo.ProX.Common.ProXiVersion.INCL_APPMON;
            // Each menu item's visibility simply mirrors the flag, so no item is left visible when
            // its feature is excluded from the build.
            defineAppSeparatorMenuItem.Visible = MeldeTo.ProX.Common.ProXiVersion.INCL_APPMON;
            viewAppMenuItem.Visible = MeldeTo.ProX.Common.ProXiVersion.INCL_APPMON;

            // The separator follows the same flag as the item it sets apart, so no orphaned
            // divider remains when the network console is hidden.
            networkConsoleSeparatorMenuItem.Visible = MeldeTo.ProX.Common.ProXiVersion.INCL_LMI ;
            networkConsoleMenuItem.Visible = MeldeTo.ProX.Common.ProXiVersion.INCL_LMI;

            // Without the AppMon flag, the summary tab is also taken out of the strip and both
            // dashboard entries are hidden.
            if ( !MeldeTo.ProX.Common.ProXiVersion.INCL_APPMON )
            {
                systemsTabStrip.Items.Remove(summaryTab);
                dashBoardMenuItem.Visible = false;
                viewDashboardMenuItem.Visible = false;
            }

            // This must run before BuildToolTips at the end, because it creates the header rows
            // whose cells get tooltip handlers.
            BuildManualGUIElements();

            // The status bar, tray icon and context menus are built after the grid header rows.
            // The system grid's context menu is attached to gridControl1 by BuildContextMenus.
            BuildSmartStatusBar();
            BuildSysTrayIcon();
            BuildContextMenus();

            // Set Title
            this._defaultTitle = "ProactiveWatch Explorer - v" + ProXiVersion.MAJOR_VERSION + "." + ProXiVersion.MINOR_VERSION + "." + ProXiVersion.BUILD;
            // The title is built from the major, minor and build numbers joined by dots after a "
            // - v" prefix. _defaultTitle keeps a copy for later use.
            this.Text = _defaultTitle;

			/// VIEWS TAB
			/// SYSTEMS GRID TAB
			gridControl1.Dock = DockStyle.Fill;
			gridControl1.Visible = true;
			// The grid is removed and re-added before the header panel, so the panel ends up later
			// in the control collection. WinForms then docks the 25-pixel Top panel first, and the
			// Fill grid takes the space below it.
			systemsPanel.Controls.Remove(gridControl1);
			Panel panel = new System.Windows.Forms.Panel();
			panel.Height = 25;
			panel.Dock = DockStyle.Top;
            // The tab control is created and filled before SelectedIndexChanged is attached, so
            // the initial selection made inside BuildViewTabs does not call
            // viewTabs_SelectedIndexChanged.
            _viewTabs = new System.Windows.Forms.TabControl();
            _viewTabs.Appearance = TabAppearance.FlatButtons;
			_viewTabs.Dock = DockStyle.Fill;
			BuildViewTabs();
            _viewTabs.SelectedIndexChanged += new EventHandler(viewTabs_SelectedIndexChanged);
			panel.Controls.Add(_viewTabs);
			systemsPanel.Controls.Add(gridControl1);
			systemsPanel.Controls.Add(panel);
			systemsPanel.Dock = DockStyle.Fill;
			// The systems grid panel starts hidden, while the graphical view panel below starts
			// visible.
			systemsPanel.Visible = false;

			/// GRAPHICAL VIEWS TAB
			graphicalViewPanel.Dock = DockStyle.Fill;
			graphicalViewPanel.Visible = true;

			/// DIAGRAM TAB
			diagramViewPanel.Dock = DockStyle.Fill;
			// The diagram, map and summary panels all start hidden and fill their parent once
			// shown.
			diagramViewPanel.Visible = false;

			/// MAP TAB
			mapViewPanel.Dock = DockStyle.Fill;
			mapViewPanel.Visible = false;

            /// SUMMARY TAB
            summaryViewPanel.Dock = DockStyle.Fill;
            summaryViewPanel.Visible = false;

			/// DIAGRAM VIEW
			_deviceGraph = new Widgets.DeviceGraph();
			_deviceGraph.BackColor = System.Drawing.Color.FloralWhite;
			_deviceGraph.Dock = DockStyle.Fill;
			diagramFramePanel.Controls.Add(_deviceGraph);

			// Call a reset of the UI
			tabChanged(tabControl1.SelectedTab);

            // These are toolbar tooltips, separate from toolTip1, which serves the grid cells.
            topCheckTool.ToolTipText = "Locks Grid to Top";
            activeAlarmsOnlyCheckTool.ToolTipText = "Only Show Active Alarms";
            pauseCheckTool.ToolTipText = "Pauses Grid Refreshes";
            defaultViewCheckTool.ToolTipText = "Restore Default View";
            resetTool.ToolTipText = "Resets Grid - Acknowledges Past Alarms";
            viewComboBoxTool.ToolTipText = "Limit View by Alarm Criteria";
            filterComboBoxTool.ToolTipText = "Criteria to Limit By";
            filterLimitComboBoxTool.ToolTipText = "Limit View";

            // BuildToolTips needs _columnManager and _mergedCellRow, which BuildManualGUIElements
            // assigned earlier in this method.
            BuildToolTips();
        }
        
        /// <summary>
        /// Build the grid tooptips.
        /// </summary>
        private void BuildToolTips()
        {
            try
            {
                gridControl1.BeginInit();

                Cell cell;
                // Each handler is removed before it is added again, so every cell holds exactly
                // one subscription of each handler however often this runs. Removing a delegate
                // that was never attached is a no-op in .NET.
                foreach (object obj in _columnManager.Cells)
                {
                    cell = (Cell)obj;
                    cell.MouseEnter -= new EventHandler(ShowGridTip);
                    cell.MouseLeave -= new EventHandler(HideGridTip);
                    cell.MouseEnter += new EventHandler(ShowGridTip);
                    cell.MouseLeave += new EventHandler(HideGridTip); 
                }

                foreach (object obj in _mergedCellRow.Cells)
                {
                    cell = (Cell)obj;
                    cell.MouseEnter -= new EventHandler(ShowGridTip);
                    cell.MouseLeave -= new EventHandler(HideGridTip);
                    cell.MouseEnter += new EventHandler(ShowGridTip);
                    cell.MouseLeave += new EventHandler(HideGridTip);
                }
            }
            finally
            {
                gridControl1.EndInit();
            }

            // The Popup delegate is kept in a field and removed before being added, so toolTip1
            // has at most one Popup subscription even after repeated calls.
            if (_toolTip1Popup == null)
                _toolTip1Popup = new PopupEventHandler(this.toolTip1_Popup);
            toolTip1.Popup -= _toolTip1Popup;
            toolTip1.Popup += _toolTip1Popup;
        }

        /// <summary>
        /// Runs as toolTip1 is about to appear over the grid. If the grid's current tooltip text
        /// starts with the marker "#@#", the rest is taken as a client id. The client's alarms are
        /// fetched and formatted, and the tooltip text is replaced with that list. Any other text
        /// is shown as it stands.
        /// </summary>
        private void toolTip1_Popup(object sender, System.Windows.Forms.PopupEventArgs e)
        {
            try
            {
                string tName = toolTip1.GetToolTip(gridControl1);
                if (tName != null && tName.StartsWith("#@#"))
                {
                    try
                    {
                        // The three-character marker is stripped, so "#@#A17" yields client id
                        // "A17", which is sent to GetAlarm as a one-element list.
                        string clientid = tName.Substring(3);
                        ArrayList ids = new ArrayList();
                        ids.Add(clientid);

                        AlarmData[] array = _pc.GetAlarm(ids, DbUtil.NOT_SET,true, DbUtil.NOT_SET, DbUtil.NOT_SET, false, -1);

                        // _oneshot is read while holding a lock on that array, so code locking the
                        // same object cannot change it during the scan.
                        lock (_oneshot)
                        {
                            if (_oneshot.Length > 0)
                            {
                                // The fetched alarms come first, followed by each one-shot alarm
                                // whose ClientId matches. When _oneshot is empty, the fetched
                                // array is used unchanged.
                                ArrayList rr = new ArrayList();
                                rr.AddRange(array);
                                foreach (AlarmData ad in _oneshot)
                                {
                                    if (ad.ClientId.Equals(clientid))
                                        rr.Add(ad);
                                }
                                array = (AlarmData[])rr.ToArray(typeof(AlarmData));
                            }
                        }

                        StringBuilder c1sb = new StringBuilder();
                        StringBuilder c2sb = new StringBuilder();

                        foreach (AlarmData alarm in array)
                        {
                            // Every alarm is formatted with the department-to-server time offset,
                            // so the times shown match the server's clock.
                            string astring = alarm.AlarmStringBody(alarm.ClientId, _pc.DepartmentToServerTimeOffset);
                            c1sb.Append(astring);
                            c1sb.Append("\n");
                            // The size check comes before the append, so the text may pass
                            // MAX_TOOLTIP_SIZE by at most one alarm line. For example, with a
                            // limit of 100 and 90 characters already present, a 50-character alarm
                            // is still added (141 characters in all), and every later alarm is
                            // dropped.
                            if (c2sb.Length < MAX_TOOLTIP_SIZE)
                            {
                                c2sb.Append(astring);
                                c2sb.Append("\n");
                            }
                        }
                        // Replacing the grid's tooltip text here means the popup displays the
                        // alarm list rather than the raw marker text.
                        toolTip1.SetToolTip(gridControl1, c2sb.ToString());
                    }
                    catch (Exception ex)
                    {
                        // On failure the tooltip text is cleared, so the raw marker string is not
                        // shown to the user.
                        ProXiUtil.Print(ex);
                        toolTip1.SetToolTip(gridControl1, null);
                    }
                }
            }
            catch (Exception ex)
            {
                ProXiUtil.Print("ToolTIP POP ERROR: " + ex);
            }
        }

        /// <summary>
        /// The tooltip belongs to the whole grid rather than to one cell, so each cell entered
        /// replaces the text with that cell's value. Empty cells and senders that are not cells
        /// leave the previous text untouched. A value that starts with the marker is expanded later
        /// in toolTip1_Popup.
        /// </summary>
        private void ShowGridTip(object sender, EventArgs e)
        {
            if (sender == null) return;
            if (!(sender is Cell)) return;
            if (((Cell)sender).Value == null) return;
            toolTip1.SetToolTip(gridControl1, ((Cell)sender).Value.ToString());
        }

        /// <summary>
        /// Clearing and hiding on leave keeps a cell's text from showing while the pointer is over
        /// another part of the grid.
        /// </summary>
        private void HideGridTip(object sender, EventArgs e)
        {
            toolTip1.SetToolTip(gridControl1, null);
            toolTip1.Hide(gridControl1);
        }

        #region GUI initialization methods - BEGIN

		/// <summary>
		/// This builds the UI manually with the Xceed controls.
		/// </summary>
		private void BuildManualGUIElements()
		{
			// The map view tab is always removed from the strip, whatever the version flags say.
			systemsTabStrip.Items.Remove(mapViewTab);

            initGridHandlers();
			setupGridLookAndFeel();
		}

		/// <summary>
		/// This just rearranges the view tabs to group them into two sections - 
		/// Graphical Views and Systems Grid
		/// </summary>
		private void FixGUIElements()
		{
			// Clear the controls and re-add the items in the proper places!
			tabControl1.Controls.Clear();
			// The pages are added in this order, so the systems grid page comes first and the
			// alarm list second.
			tabControl1.Controls.Add( sysGridTabPage );
			tabControl1.Controls.Add( alarmListTabPage );
		}

		private void setupGridLookAndFeel()
		{
			try
			{
                gridControl1.BeginInit();

                // Removing the row at index 1 assumes the grid already has at least two header
                // rows. Otherwise the exception reaches the caller once the finally block has run
                // EndInit.
                gridControl1.FixedHeaderRows.RemoveAt(1);

                // Set up our slanted row
                SlantLabelRow slantRow = new SlantLabelRow();
                // The header row is drawn at a 46-degree slant and is 110 pixels tall, leaving
                // room for long column names.
                slantRow.Angle = 46;
                slantRow.Height = 110; 
                slantRow.Font = FONT_SLANTROW;
                // The three rows are added in order: slanted labels, then merged cells, then the
                // column manager. Their fields are kept because BuildToolTips later attaches
                // handlers to the cells of _mergedCellRow and _columnManager.
                _slantRow = slantRow;

                // Build merge grid header row
                gridControl1.FixedHeaderRows.Add(slantRow);
                MergedCellRow mergedRow = new MergedCellRow();
                gridControl1.FixedHeaderRows.Add(mergedRow);
                _mergedCellRow = mergedRow;

                // add new header to grid
                ColumnManagerRow cmr = new ColumnManagerRow();
                // The column manager row is added last, so it sits just above the data rows, at a
                // height of 15 pixels.
                cmr.Height = 15;
                gridControl1.FixedHeaderRows.Add(cmr);
                _columnManager = cmr;
            }
            finally
            {
                gridControl1.EndInit();
            }
        }

		#endregion - END

        #region ContextMenu Methods - BEGIN

        /// <summary>
        /// Builds the context menus of the systems grid, the alarm grid and the patching grid.
        /// </summary>
        private void BuildContextMenus()
		{
			// Builds the system grid menu. Most items go to popupSystemGrid, which picks the
			// action by the item's Text. Items whose enabled state changes at popup time are kept
			// in fields. A "-" entry becomes a separator.
			ContextMenu cm = new ContextMenu();

            _manageServerPopupMenuItem = new MenuItem("Manage Computer...", new EventHandler(popupSystemGrid));
            cm.MenuItems.Add(_manageServerPopupMenuItem);
			cm.MenuItems.Add("-");
			cm.MenuItems.Add("Alarm History...", new EventHandler(popupSystemGrid));
			cm.MenuItems.Add("Show Issues...", new EventHandler(popupSystemGrid));
			cm.MenuItems.Add("-");
			cm.MenuItems.Add("View Metrics...", new EventHandler(popupSystemGrid));
			cm.MenuItems.Add("Event Log Analyzer...", new EventHandler(popupSystemGrid));

            MenuItem cmpmenu = new MenuItem("Compare");
            cmpmenu.MenuItems.Add("System Compare...", new EventHandler(popupSystemGrid));
            cmpmenu.MenuItems.Add("Application Compare...", new EventHandler(popupSystemGrid));
            cmpmenu.MenuItems.Add("Published Application Compare...", new EventHandler(popupSystemGrid));
            cm.MenuItems.Add(cmpmenu);

            cm.MenuItems.Add("-");

            MenuItem grphmenu = new MenuItem("Graph");
            grphmenu.MenuItems.Add("Trend Graph...", new EventHandler(popupSystemGrid));
            grphmenu.MenuItems.Add("Process Impact Analysis...", new EventHandler(popupSystemGrid));
            grphmenu.MenuItems.Add("Multi-User Impact Analysis...", new EventHandler(popupSystemGrid));
            grphmenu.MenuItems.Add("Multi-Metric Analysis Graph...", new EventHandler(popupSystemGrid));
            cm.MenuItems.Add(grphmenu);
            cm.MenuItems.Add("-");
            _remoteControlQuickConnectMI = new MenuItem("Remote Control (Quick Connect)", new EventHandler(popupSystemGrid));

            // The quick-connect, remote control and remote command items are re-enabled or
            // disabled in popUpMenu_Popup every time the menu opens.
            cm.MenuItems.Add(_remoteControlQuickConnectMI);				  // dynamic

            _remoteControlMI = new MenuItem("Remote Control...", new EventHandler(popupSystemGrid));
            cm.MenuItems.Add(_remoteControlMI);						    // dynamic 

            _remoteCommandMI = new MenuItem("Remote Command...", new EventHandler(popupSystemGrid));
            _remoteCommandMI.Checked = false;
            cm.MenuItems.Add(_remoteCommandMI);
			cm.MenuItems.Add("-");

            MenuItem mmm = new MenuItem("Maintenance Mode");
            // Both maintenance items go to their own handler, which tells them apart by their
            // text.
            mmm.MenuItems.Add("Manually Enable", new EventHandler(popupSystemGrid_MaintenanceMode));
            mmm.MenuItems.Add("Manually Disable", new EventHandler(popupSystemGrid_MaintenanceMode));
            cm.MenuItems.Add(mmm);

			_fillCellsPopupMenuItem = new MenuItem("Fill Cells...", new EventHandler(popupSystemGrid));     
			cm.MenuItems.Add( _fillCellsPopupMenuItem );


			cm.MenuItems.Add("Copy Cell to Clipboard", new EventHandler(popupSystemGrid));
			cm.MenuItems.Add("Copy Selected Rows to Clipboard", new EventHandler(popupSystemGrid));
			cm.MenuItems.Add("-");

			_createGoldenServerPopupMenuItem = new MenuItem("Create Profile Snapshot...", new EventHandler(popupSystemGrid));
			cm.MenuItems.Add( _createGoldenServerPopupMenuItem );

			_setGoldenServerPopupMenuItem = new MenuItem("Set Default Profile Snapshot...", new EventHandler(popupSystemGrid));
			cm.MenuItems.Add( _setGoldenServerPopupMenuItem );
			cm.MenuItems.Add("-");

			cm.MenuItems.Add("Properties...", new EventHandler(popupSystemGrid));

            // The Popup handler recomputes the enabled state of the remote items just before the
            // menu is shown.
            cm.Popup += new EventHandler(this.popUpMenu_Popup);
 
            ((Control)gridControl1).ContextMenu = cm ;

            //////////////////////////////////////////////////////////////////////
            cm = new ContextMenu();
            // Builds the alarm grid menu, whose items all go to popupAlarmGrid.
            _alarmWorkAlarm = new MenuItem("Work Alarm...", new EventHandler(popupAlarmGrid));
            cm.MenuItems.Add( _alarmWorkAlarm );
			cm.MenuItems.Add("-");
			cm.MenuItems.Add("Alarm History...", new EventHandler(popupAlarmGrid));
			cm.MenuItems.Add("Show Issues...", new EventHandler(popupAlarmGrid));
			cm.MenuItems.Add("-");
			cm.MenuItems.Add("Defer Alarms...", new EventHandler(popupAlarmGrid));

            cm.MenuItems.Add("Mark as Normal...", new EventHandler(popupAlarmGrid));

			cm.MenuItems.Add("-");
			cm.MenuItems.Add("Clear Alarms...", new EventHandler(popupAlarmGrid));
			alarmGridControl.ContextMenu = cm;

            //////////////////////////////////////////////////////////////////////
            cm = new ContextMenu();
            // Builds the patching grid menu, whose items all go to popupPatchingGrid.
            cm.MenuItems.Add("Approve", new EventHandler(this.popupPatchingGrid));
            cm.MenuItems.Add("Decline", new EventHandler(this.popupPatchingGrid));
            cm.MenuItems.Add("Ignore", new EventHandler(this.popupPatchingGrid));
            cm.MenuItems.Add("-");
            cm.MenuItems.Add("Details", new EventHandler(this.popupPatchingGrid));
            patchingGridControl.ContextMenu = cm;
        }

        /// <summary>
        /// Quick connect and remote command follow their own checks. Remote control is enabled only
        /// when exactly one device is selected and HasRemoteControl accepts it, so selecting two
        /// devices disables it.
        /// </summary>
        private void popUpMenu_Popup(object sender, EventArgs e)
        {
            _remoteControlQuickConnectMI.Enabled = RemoteControlQuickConnectEnabled();
            ArrayList selectedDevices = GetSelectedDevices();
            if (selectedDevices.Count == 1)
            {
                string device = (string)selectedDevices[0];
                _remoteControlMI.Enabled = HasRemoteControl(device);
            }
            else
            {
                _remoteControlMI.Enabled = false;
            }
            _remoteCommandMI.Enabled = RemoteCommandEnabled();
        }

        /// <summary>
        /// Applies maintenance mode to every selected device and stores "maint" (or an empty
        /// string) as the device's "Silo" custom data. For example, enabling with three devices
        /// selected calls SetMaintMode three times with true and reports "enabled for 3 devices."
        /// An empty selection returns silently.
        /// </summary>
        private void popupSystemGrid_MaintenanceMode(object sender, EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            string itemText = item.Text;

            try
            {
                ArrayList selectedDevices = GetSelectedDevices();
                if (selectedDevices.Count < 1)
                {
                    return;
                }

                // v starts as false, so an item text that matches neither branch acts as Disable.
                bool v = false;
                if (itemText == "Manually Enable")
                {
                    v = true;
                }
                else if (itemText == "Manually Disable")
                {
                    v = false;
                }

                foreach (string device in selectedDevices)
                {
                    ProXiUtil.SetMaintMode(_pc, device, v);
                }
                // refreshGridNow is set only after every device and the custom data have been
                // updated. Any exception skips it and shows an error dialog instead.
                _pc.SetCustomClientData(selectedDevices, "Silo", v ? "maint" : "");
                MessageBox.Show("Maintenace Mode " + (v ? "enabled" : "disabled") + " for " + selectedDevices.Count + " device" + (selectedDevices.Count == 1 ? ".\n" : "s.\n") + (v ? "Alarms will be Marked as Normal and appear blue in the console.\nNotifications are suspended until maintenance mode is disabled." : "Alarm notifications re-enabled."));
                refreshGridNow = true;
            }
            catch (Exception ex)
            {
                ProXiUtil.ErrorDialog(this, "Error setting maintenance mode.", ex);
            }
        }

        /// <summary>
        /// Enables operator to perform functions based on the grid row selected.
        /// </summary>
        private void popupSystemGrid(object sender, EventArgs e)
        {
            // The first chain of branches handles actions that read the selection themselves.
            // Every other text falls into the else branch, where the selection is read once and
            // tested against a series of independent ifs, each matching at most one text.
            MenuItem item = (MenuItem)sender;
            string itemText = item.Text;

            if (itemText == "Remote Control (Quick Connect)")
            {
                ShowVNC(true);
            }
            else if (itemText == "Remote Control...")
            {
                ShowVNC();
            }
            else if (itemText == "Remote Command...")
            {
                ShowRemoteCommand();
            }
            else if (itemText == "Manage Computer...")
            {
                ManageServer();
            }
            else if (itemText == "Copy Cell to Clipboard")
            {
                CopyCellToClipboard();
            }
            else if (itemText == "Copy Selected Rows to Clipboard")
            {
                CopyRowsToClipboard();
            }
			else if( itemText == "Fill Cells..." )
			{
				GroupClientsFromSystemGrid();
			}
            else if (itemText == "Set Default Profile Snapshot...")
            {
                SetGoldenServer();
            }
            else if (itemText == "Create Profile Snapshot...")
            {
                createGoldenServer();
            }
			else
			{
				// Devices are read once here and shared by the alarm history, environment-alarm
				// and issues branches below.
				ArrayList selectedDevices = GetSelectedDevices();
                if (itemText == "Clear Environment Alarms")
                {
                    clearEnviromentAlarms(selectedDevices);
                }
                if (itemText == "View Metrics...")
                {
                    ViewMetrics();
                }
                if (itemText == "System Compare...")
                {
                    systemCompare();
                }
                if (itemText == "Application Compare...")
                {
                    appCompare();
                }
                if (itemText == "Published Application Compare...")
                {
                    pubAppCompare();
                }

                if (itemText == "Event Log Analyzer...")
                {
                    ShowLogAnalyzer();
                }
                if (itemText == "Properties...")
                {
                    ShowProperties();
                }
                if (itemText == "Alarm History...")
                {
                    try
                    {
                        // The history form receives the plain device list, because the ad-hoc
                        // group entry is inserted only further down.
                        AlarmsForm af = new AlarmsForm(_pc, selectedDevices, _viewMinutesBack);
                        af.Show();
                    }
                    catch (Exception ex)
                    {
                        ProXiUtil.ErrorDialog(this, "Error Viewing Alarm History", ex );
                    }
                }
                if (itemText == "Trend Graph...")
                {
                    showBasicTrend();
                }
                if (itemText == "Multi-Metric Analysis Graph...")
                {
                    showPerformanceAnalysisGraph();
                }
                if (itemText == "Multi-User Impact Analysis...")
                {
                    showUserImpactAnalysisGraph();
                }
                if (itemText == "Process Impact Analysis...")
                {
                    showProcessImpactAnalysisGraph();
                }
                
                // With more than one device, "<Ad-Hoc Group>" is inserted at the front before the
                // issues form opens. For example, [a, b] becomes ["<Ad-Hoc Group>", a, b], while a
                // single device is passed unchanged.
                if (selectedDevices.Count>1) selectedDevices.Insert(0, "<Ad-Hoc Group>");
                if (itemText == "Show Issues...")
                {
                    try
                    {
                        IssuesForm issues = new IssuesForm(_pc, selectedDevices, _viewMinutesBack);
                        issues.Show();
                    }
                    catch (Exception ex)
                    {
                        ProXiUtil.ErrorDialog(this, "Error Viewing Issues Form", ex);
                    }
                }
			}			
		}

        /// <summary>
        /// Lets the user pick a monitoring template and applies it to the given devices, skipping
        /// devices whose agent type differs from the template's. An empty device list returns at
        /// once.
        /// </summary>
        protected void setMonitoringTemplate(ArrayList devices)
        { 
            try
			{
                if (devices.Count < 1) return;

				string folder = null;

                ArrayList names = new ArrayList();
                String[] configs = new String[0];
                bool filterByCustomer = false;
                string uCustomer = null;

                // For users who are not department managers, uCustomer is taken from the user. It
                // is reset to null when that value is null, empty or "<All>", and department
                // managers always keep null.
                if (!UserManager.IsDepartmentManager())
                {
                    filterByCustomer = true;
                    uCustomer = _pc.GetUser().CustomerId;
                    if (uCustomer == null || uCustomer.Equals(String.Empty) || uCustomer.Equals("<All>"))
                    {
                        filterByCustomer = false;
                        uCustomer = null;
                    }
                }

                configs = _pc.GetConfigurationGroupNames(null, uCustomer, true);

                names.AddRange(configs);
                SelectorDialog d = new SelectorDialog("Set Monitoring Template...", "Monitoring Template:", "", names);
                DialogResult result = d.ShowDialog(this);
                // Cancelling leaves folder null, and an empty pick shows an error; in both cases
                // nothing is changed.
                if (result == DialogResult.OK)
                {
                    string item = d.GetResult();
                    if (item != string.Empty)
                        folder = item;
                    else
                        ProXiUtil.ErrorDialog(this, "Invalid Selection", "No monitoring template was selected. No changes were made.");
                }

                if (folder != null)
                {
                    // A template with a null AgentType is applied to every device. Otherwise only
                    // devices whose looked-up type matches are changed.
                    ClientConfiguration config = _pc.GetConfigurationGroup(folder);
                    string ctype = config.AgentType;
                    int skipped = 0;

                    Hashtable cctable = _pc.GetClientIdtoClientTypeLookup();
                    foreach (string deviceid in devices)
                    {                        
                        // A device missing from the lookup table yields null, so it is counted as
                        // skipped whenever the template has an agent type.
                        string dctype = (string)cctable[deviceid];

                        if (ctype == null || ctype.Equals(dctype))
                            _pc.SetBaseClientConfiguration(deviceid, folder);
                        else
                            skipped++;
                    }
                    // Skipped devices are reported in one notice after the loop, not one dialog
                    // per device.
                    if (skipped > 0)
                        ProXiUtil.ErrorDialog(this, "Notice", "The monitoring template '" + folder + "' was not applied to " + skipped + " computer(s) since their agent was not of type " + ctype);
                }
            }
            catch (Exception ex)
            {
                ProXiUtil.ErrorDialog(this, "Error Setting Monitoring Templates", ex);
            }
        }

        protected void clearEnviromentAlarms(ArrayList devices)
        {
            // Button2 (Cancel) is the default, so pressing Enter does not clear any alarms.
            DialogResult r = MessageBox.Show(this, "Clear all environmental alarms (including reboots) for the selected devices?",
                            "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (r.Equals(DialogResult.OK))
            {
                try
                {
                    // Clears the alarms of ten subsystem types, from application changes and
                    // reboots to the environment subsystems, for the given devices.
                    _pc.ClearSelectedAlarmsByDevice(devices, new SubsystemType[] {
                        SubsystemType.ApplicationAdded , 
                        SubsystemType.ApplicationRemoved , 
                        SubsystemType.Hardware ,
                        SubsystemType.Reboot , 
                        SubsystemType.Logon , 
                        SubsystemType.Logoff , 
                        SubsystemType.GroupPolicy ,
                        SubsystemType.Patch , 
                        SubsystemType.EnvironmentPositive , 
                        SubsystemType.EnvironmentNegative } ) ; 
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error Clearing Selected Alarms", ex);
                }
                // After confirmation the grid is refreshed even if the clearing failed; cancelling
                // skips both steps.
                RefreshGrid(true, true);
            }
        }

        protected void GroupClientsFromSystemGrid()
        {
            try
            {
                ArrayList selectedDevices = GetSelectedDevices();
                GroupClientsForm gcf = new GroupClientsForm(_pc, selectedDevices);
                // The form is modal, and refreshGridNow is set only when it returns OK.
                DialogResult r = gcf.ShowDialog(this);
                if (r == DialogResult.OK)
                {
                    refreshGridNow = true;
                }
            }
            catch (Exception ex)
            {
                ProXiUtil.ErrorDialog(this, "Error in Fill Cells Form", ex);
            }
        }


        private void popupAlarmGrid(object sender, EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            string itemText = item.Text;
            // Device ids are taken from the ClientId cell of each selected CellRow, and other row
            // types are skipped. A device with several selected alarms appears once per selected
            // row.
            ArrayList selectedDevices = new ArrayList();

            // build selected device array from the alarm grid
            foreach (Row row in alarmGridControl.SelectedRows)
            {
                if (row is CellRow)
                {
                    CellRow cr = (CellRow)row;
                    Cell cell = cr.Cells[DbConnector.ClientIdColumn];
                    selectedDevices.Add(cell.Value);
                }
            }


			if(itemText == "Clear Alarms...")
			{
                // Clear Alarms receives the original sender and event arguments and does its own
                // work.
                ClearAlarms(sender, e);
			}

            if (itemText == "Alarm History...")
            {
                try
                {
                    AlarmsForm af = new AlarmsForm(_pc, selectedDevices, _viewMinutesBack);
                    af.Show();
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error Viewing Alarm History", ex);
                }
            }

            if (itemText == "Show Issues...")
            {
                // As in the system grid, several devices get the "<Ad-Hoc Group>" entry at the
                // front only for the issues form.
                if (selectedDevices.Count > 1) selectedDevices.Insert(0, "<Ad-Hoc Group>");
                try
                {
                    IssuesForm issues = new IssuesForm(_pc, selectedDevices, _viewMinutesBack);
                    issues.Show();
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error Viewing Issues", ex);
                }
            }

            if (itemText == "Work Alarm...")
            {
                // Working an alarm reuses the alarm grid's double-click handler with this menu's
                // sender.
                alarmGridControl_DoubleClick(sender, e);
            }

			if(itemText == "Defer Alarms...")
			{
                try
                {
                    // Defer and Mark as Normal work on the selected alarm records, not on the
                    // device ids collected above.
                    MassDeferForm mdf = new MassDeferForm(this, _pc, GetSelectAlarmsFromAlarmList());
                    mdf.Show();
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error in Mass Defer Form", ex);
                }
		    }

            if (itemText == "Mark as Normal...")
            {
                AlarmData[] ad = GetSelectAlarmsFromAlarmList();
                // Mark as Normal requires exactly one selected alarm, so zero or several selected
                // alarms show an error instead.
                if (ad.Length != 1)
                {
                    ProXiUtil.ErrorDialog(this, "Invalid Selection", "You select one and only one alarm to Mark as Normal at a time.");
                }
                else
                {
                    try
                    {
                        MarkNormalForm mnf = new MarkNormalForm(this, _pc, ad);
                        mnf.Show();
                    }
                    catch (Exception ex)
                    {
                        ProXiUtil.ErrorDialog(this, "Error in Marked as Normal Form", ex);
                    }
                }
            }             
        }        
        #endregion - END

    }
}
