/*
 * Runs the main form's periodic work and the menu and toolbar handlers that act on the client
 * grid. Each timer tick animates the progress bar while data transfers and does nothing more while
 * the connection is locked. On the first tick it hides the form and repeats a modal connect dialog
 * until a login with both department and user ids succeeds. After that, ticks set the tray icon
 * and status panels, rebuild the grid when the cache reports a change, and count down to a
 * reconnect request while offline. OnConnect then applies role permissions via ResetPermissions,
 * loads templates and starts the other timers. The remaining handlers read client ids from the
 * selected grid rows to open forms, delete clients, clear alarms or paint a summary. Flags such as
 * _pause, refreshGridNow and _connecting carry requests from those handlers into the timer.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Timers;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer {
    public partial class MainUIForm {
        /// <summary>
        /// The whole tick runs inside one try block, so any exception logs "Error in Timer" and
        /// skips every step after the one that failed. Order matters: the lock check comes before
        /// startup, so a locked connection also delays the connect dialog.
        /// </summary>
        private void timer1_Elapsed(object sender, ElapsedEventArgs e) {
            bool connected;
            string logMessage;
            Exception error;
            try {
                // connected is read once per tick and changes later only inside the startup loop,
                // so every later step in this tick uses that value.
                connected = _pc.Connected;
                if (!tabControl1.Enabled) {
                    tabControl1.Enabled = true;
                }
                if (_transferingData) {
                    // Cycles the bar from 0 to Maximum-1 and wraps. For example, with Maximum 10 a
                    // value of 9 becomes (9+1)%10 = 0.
                    progressPanel.Value = (progressPanel.Value+1)%progressPanel.Maximum;
                } else {
                    if (progressPanel.Value != 0)
                        progressPanel.Value = 0;
                }
                // While locked, both countdowns still drop by one, so locked ticks count toward
                // the next alarm-list reload and reconnect request. All other work waits for a
                // tick when the lock is free.
                if (_pc.IsLocked()) {
                    _sumReloadCountDown--;
                    _reconnectCountDown--;
                    return;
                }
                // _startup is cleared before the loop, so later ticks never enter this block
                // again.
                if (_startup) {
                    try {
                        logMessage = "timer1 startup.";
                        // WriteAllText replaces the file each time, so startup.txt holds only the
                        // latest step reached. Write errors are swallowed so logging cannot stop
                        // startup.
                        System.IO.File.WriteAllText(@"startup.txt","" + System.DateTime.Now + ": "+logMessage);
                    } catch (Exception) { }
                    Visible = false;
                    try {
                        logMessage = "hiding main form.";
                        System.IO.File.WriteAllText(@"startup.txt", "" + System.DateTime.Now + ": " + logMessage);
                    } catch (Exception) { }
                    _startup = false;
                    // The dialog repeats until a usable login. If it closes while not connected,
                    // the process ends with exit code 0 instead of returning.
                    while (!connected) {
                        // The same ConnectForm instance is reused on each pass, so whatever state
                        // it holds carries over between attempts.
                        if (_connectForm==null)
                            _connectForm = new ConnectForm(_pc);
                        // The timer stays off while the modal dialog is open. OnConnect turns it
                        // back on after a successful login.
                        timer1.Enabled = false;
                        try {
                            logMessage = "Connect dialog displayed.";
                            System.IO.File.WriteAllText(@"startup.txt", "" + System.DateTime.Now + ": " + logMessage);
                        } catch (Exception) { }
                        // _connecting is true only while the dialog is open. Later steps check it
                        // to skip change reloads and status-panel updates.
                        _connecting = true;
                        _connectForm.ShowDialog();
                        _connecting = false;
                        try {
                            logMessage = "Login attempted.";
                            System.IO.File.WriteAllText(@"startup.txt", "" + System.DateTime.Now + ": " + logMessage);
                        } catch (Exception) { }
                        if (_pc.Connected) {
                            // A connection that lacks a department id or user id counts as a
                            // failure. It is dropped and the loop shows the dialog again.
                            if (string.IsNullOrEmpty(_pc.DepartmentId) || string.IsNullOrEmpty(_pc.UserId)) {
                                _pc.Disconnect();
                                connected = false;
                            } else {
                                Visible = true;
                                OnConnect();
                                connected = true;
                                try {
                                    logMessage = "Connected Startup Successful.";
                                    System.IO.File.WriteAllText(@"startup.txt", "" + System.DateTime.Now + ": " + logMessage);
                                } catch (Exception) { }
                            }
                        } else {
                            Environment.Exit(0);
                        }
                    }
                }
                // When the form is not minimized, the tray icon returns to the standard icon. Its
                // text shows the alarming and total counts, with "client" made plural unless the
                // total is 1. For example, _alarming 2 and _total 5 give "Alarm: 2/5 clients".
                if (WindowState!=FormWindowState.Minimized) {
                    try {
                        notifyIcon1.Icon = stdicon;
                        notifyIcon1.Text = "ProactiveWatch - No New Events\nAlarm: "+_alarming+"/"+_total+" client"+(_total==1?"":"s");
                    } catch (Exception ex) {
                        error = ex;
                        ProXiUtil.Print(error);
                    }
                }
                // The countdown drops on every unlocked tick, but it is checked and reset only
                // when a change is detected.
                _sumReloadCountDown--;
                // Change detection is skipped while the connect dialog is open, while paused, or
                // while disconnected. Because && stops at the first false test, IsGridCacheUpdated
                // runs only when all three earlier tests pass.
                if (!_connecting && !_pause && connected && _pc.IsGridCacheUpdated()) {
                    ProXiUtil.Print("---> CHANGE DETECTED RELOADING");
                    notifyIcon1.Icon = neweventicon;
                    notifyIcon1.Text = "ProactiveWatch - Status Change Detected\nAlarm: "+_alarming+"/"+_total+" client"+(_total==1?"":"s");
                    _alarmListDirty = true;
                    // The selected client ids are captured before RefreshGrid runs, so they can be
                    // searched for again if the grid is rebuilt.
                    ArrayList selectedDevices = GetSelectedDevices();
                    bool rebuilt;
                    // With the top-check tool on, the grid is refreshed with RefreshGrid's second
                    // argument set to true. The view then scrolls to the top by clearing
                    // FirstVisibleRow, and the old selection is not restored.
                    if (topCheckTool.Checked) {
                        rebuilt = RefreshGrid(false, true);
                        gridControl1.FirstVisibleRow = null;
                    } else {
                        rebuilt = RefreshGrid(false);
                        if (rebuilt) {
                            if (!topCheckTool.Checked) {
                                // Tries the previously selected ids in order and stops at the
                                // first one FindInGrid reports as found.
                                foreach (Object o in selectedDevices) {
                                    string name = (string)o;
                                    if (FindInGrid(name, false)) {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // This limits alarm-list reloads. After a reset to 3, the next three unlocked
                    // ticks bring the countdown to 0, so a change at least three ticks later
                    // reloads the tab again. The tab reloads only if it is the one showing.
                    if (_sumReloadCountDown<=0) {
                        if (tabControl1.SelectedTab == alarmListTabPage) {
                            loadAlarmListTab();
                        }
                        _sumReloadCountDown = 3;
                    }
                }
                // The status panels are left as they are while the connect dialog is up.
                if (!_connecting) {
                    if (connected) {
                        connectPanel.Text = "Connected";
                        connectPanel.BackColor = Color.LightGreen;
                        // The current time is converted with LocalToDepartmentTime. In the format
                        // string, the escaped M after t prints a literal M after the AM/PM letter,
                        // and "G\\MT" prints a literal GMT before the zzz offset.
                        datePanel.Text = _pc.LocalToDepartmentTime(System.DateTime.Now).ToString("dddd, MMMM d, yyyy h:mm:ss t\\M (G\\MTzzz)");
                    } else {
                        connectPanel.Text = "Disconnected";
                        connectPanel.BackColor = Color.Red;
                        // While offline, the countdown reaches 0 and raises _reconnectNow. It is
                        // then reset to 1, so each later disconnected tick takes it to 0 again and
                        // raises the flag once more.
                        _reconnectCountDown--;
                        if (_reconnectCountDown<=0) {
                            _reconnectNow = true;
                            _reconnectCountDown = 1;
                        }
                    }
                }
                // This one-shot refresh, set for example when pausing ends, does not check _pause.
                // The flag is cleared first so the refresh runs only once per request.
                if (connected && refreshGridNow) {
                    refreshGridNow = false;
                    ArrayList selectedDevices = GetSelectedDevices();
                    bool rebuilt = RefreshGrid(false, false);
                    // The selection is restored only when the grid was rebuilt and the top-check
                    // tool is off. The first saved id that is found ends the search.
                    if (rebuilt) {
                        if (!topCheckTool.Checked) {
                            foreach (Object o in selectedDevices) {
                                string name = (string)o;
                                if (FindInGrid(name, false)) {
                                    break;
                                }
                            }
                        }
                    }
                }
            } catch (Exception ex) {
                // Errors are logged, not rethrown, so the next tick still runs.
                error = ex;
                ProXiUtil.Error("Error in Timer", error);
            }
        } /* timer1_Elapsed */



        /// <summary>
        /// UserManager is set from the connection first, because every role query below depends on
        /// it. The order of the blocks decides the result. The support block disables six menu
        /// items, and the admin/master/super-user block then enables them, so a user with both
        /// kinds of role ends up with them enabled.
        /// </summary>
        private void ResetPermissions() {
            UserManager.SetUser(_pc);
            if (!UserManager.IsSuperUser()) {
                // The publish item is only ever disabled here, never enabled, so it keeps whatever
                // state it had for super users.
                publishMenuItem.Enabled = false;
            }
            // viewLimited holds the negation of ViewIsLimited, so it is true when the view is not
            // limited. The items using it below are enabled only for users whose view is not
            // limited.
            bool viewLimited = !UserManager.ViewIsLimited();
            bool isCustomer = UserManager.IsCustomer();
            editMonTemplMenuItem1.Enabled = !isCustomer;
            monTemplPopupMenuItem.Enabled = !isCustomer;      
            if (UserManager.IsSupport()) {
                menuItemMonTemplates.Enabled = false;
                addNetworkDeviceMenuItem.Enabled = false;
                manageAlarmsMenuItem.Enabled = false;
                menuItem25.Enabled = false;
                menuItem28.Enabled = false;
                menuItem29.Enabled = false;
            }
            if (UserManager.IsAdmin() || UserManager.IsMaster() || UserManager.IsSuperUser()) {
                menuItemMonTemplates.Enabled = true;
                addNetworkDeviceMenuItem.Enabled = true;
                manageAlarmsMenuItem.Enabled = true;
                menuItem25.Enabled = true;
                menuItem28.Enabled = true;
                menuItem29.Enabled = true;
            }
            // This works out to: disabled only for users who are restricted to a customer and are
            // not admins.
            if (!UserManager.RestrictToCustomer() || (UserManager.RestrictToCustomer() && UserManager.IsAdmin())) {
                menuItemManageBreakFix.Enabled = true;
            } else {
                menuItemManageBreakFix.Enabled = false;
            }
            accountsMenuItem.Enabled = UserManager.IsMaster();
            notPolicyMenuItem1.Enabled = viewLimited;
            configurePopupMenuItem.Enabled = viewLimited;
            filterComboBoxTool.Enabled = viewLimited;
            filterLimitComboBoxTool.Enabled = viewLimited;
            // For limited views, both filter combos are set to the indexes given by LimitFilterBy
            // and LimitFilter. An index out of range, or any other error, is ignored and leaves
            // the current selection.
            if (UserManager.ViewIsLimited()) {
                try {
                    filterComboBoxTool.SelectedItem = filterComboBoxTool.Items[UserManager.LimitFilterBy()];
                } catch (Exception) {}
                try {
                    filterLimitComboBoxTool.SelectedItem = filterLimitComboBoxTool.Items[UserManager.LimitFilter()];
                } catch (Exception) {}
            }
        }
        /// <summary>
        /// Returns without doing anything unless both department and user ids are present. It is
        /// called from the startup loop after a valid login.
        /// </summary>
        private void OnConnect() {
            if (string.IsNullOrEmpty(_pc.DepartmentId) || string.IsNullOrEmpty(_pc.UserId))
                return;
            patchingDetailChartControl.Visible = true;
            ResetPermissions();
            // Reset to DateTime.MinValue, which is earlier than any real time.
            _lastOneShotSnapShotTaken = DateTime.MinValue;

            Image im = _pc.GetLogo();
            Image im2;
            if (im != null) {
                // The logo is scaled to 150x20 whatever its aspect ratio. new IntPtr() is zero,
                // which GetThumbnailImage expects with a null callback. A null logo leaves the
                // current image in place.
                im2 = im.GetThumbnailImage(150, 20, null, new System.IntPtr());
                logoTool2.Image = im2;
            }

            // This turns the tick timer back on after the startup loop disabled it.
            timer1.Enabled = true;
            LoadLogicalTemplate(DEFAULT_LOGICAL_TEMPLATE);
            ApplyUserDefaults();
            RefreshGraphicalView();

            if (string.IsNullOrEmpty(_pc.DepartmentId) || string.IsNullOrEmpty(_pc.UserId))
                return;
            // The title is the default title, the department id in brackets, then the user id. For
            // example: "Viewer [D1] - u1".
            Text = _defaultTitle + " [" + _pc.DepartmentId + "] - " + _pc.UserId;
            // The dashboard timer starts only when Common.ProXiVersion.INCL_APPMON is true.
            if (Common.ProXiVersion.INCL_APPMON)
                dashboardTimer.Enabled = true;
            onLoadTimer.Enabled = true;
        } /* OnConnect */



        /// <summary>
        /// The client id is read from the column given by GetClientIDColumnIndex in each selected
        /// row. Rows that are not a CellRow are skipped.
        /// </summary>
        private void ShowProperties() {
            Xceed.Grid.Collections.SelectedRowList srs = gridControl1.SelectedRows;
            ArrayList al = new ArrayList();
            foreach (Xceed.Grid.Row row in gridControl1.SelectedRows) {
                if (row is Xceed.Grid.CellRow) {
                    Xceed.Grid.CellRow cellRow = (Xceed.Grid.CellRow)row;
                    Xceed.Grid.Cell cell = cellRow.Cells[GetClientIDColumnIndex(gridControl1)];
                    al.Add(cell.Value);
                }
            }
            // Exactly one client must be selected. With none or several, only a message is shown.
            // The properties form opens modeless, and errors from its constructor appear in an
            // error dialog.
            if (al.Count == 1) {
                try {
                    EditDeviceForm f = new EditDeviceForm(_pc, (string)al[0]);
                    f.Show();
                } catch (Exception ex) {
                    ProXiUtil.ErrorDialog(this, "Error in Properties Form", ex);
                }
            } else {
                MessageBox.Show(this, "Please select only one client to view properties.", "Edit Properties", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            al = null;
        } /* ShowProperties */

        private void propertiesMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            ShowProperties();
        }

        private void deleteMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            // Nothing happens unless the user confirms with OK. The ids are gathered as in
            // GetSelectedDevices. With no rows selected, an empty array is passed to
            // DeleteClients.
            DialogResult result = MessageBox.Show(this, "Delete selected client entries and all associated data? This action cannot be undone.", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK) {
                Xceed.Grid.Collections.SelectedRowList srs = gridControl1.SelectedRows;
                ArrayList al = new ArrayList();
                foreach (Xceed.Grid.Row row in gridControl1.SelectedRows) {
                    if (row is Xceed.Grid.CellRow) {
                        Xceed.Grid.CellRow cellRow = (Xceed.Grid.CellRow)row;
                        Xceed.Grid.Cell cell = cellRow.Cells[GetClientIDColumnIndex(gridControl1)];
                        al.Add(cell.Value);
                    }
                }
                // ToArray(typeof(string)) needs every cell value to be a string, otherwise it
                // throws.
                _pc.DeleteClients((string[])al.ToArray(typeof(string)));
                al = null;
            }
        }


        private void aboutMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            AboutForm af = new AboutForm();
            af.ShowDialog(this);
        }

        private void helpPITMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            StartTarget(_helpURL);
        }

        /// <summary>
        /// The target is handed straight to Process.Start. Exceptions are not caught here, so they
        /// reach the menu handler that called it.
        /// </summary>
        protected void StartTarget(string target) {
            System.Diagnostics.Process.Start(target);
        }

        private void helpSupportMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            StartTarget(@"https://manage.vendor.example/proxiasp/requestsupport/body.pe");
        }

        private void resetTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            // Clears _prevState before the grid is refreshed, then reselects the first previously
            // selected device that FindInGrid finds, when the grid was rebuilt.
            MeldeTo.Util.SyslogClient.LocalSyslog.Log("RESETTING STATE!!!!! - Reset Button Pressed");
            _prevState.Clear();
            ArrayList selectedDevices = GetSelectedDevices();
            bool rebuilt = RefreshGrid(false);
            if (rebuilt) {
                foreach (string device in selectedDevices) {
                    if (FindInGrid(device)) {
                        break;
                    }
                }
            }
            
        }

        private void resetTool_CheckedChanged(object sender, EventArgs e) {
            // Unchecks the tool as soon as it is checked, so it acts as a push button and never
            // stays pressed.
            resetTool.Checked = false;
        }

        private void fileMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
        }

        private void clearCheckTool_CheckedChanged(object sender, EventArgs e) {
            // Same push-button behaviour as the reset tool: the check state is dropped right away.
            clearCheckTool.Checked = false;
        }

        private void clearCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            ArrayList al = GetSelectedDevices();
            DialogResult result;
            // With nothing selected, confirming clears every active alarm through
            // ClearNonEnvironmentalAlarms. With a selection, only ST_ALARMS alarms for the
            // selected devices are cleared.
            if (al.Count == 0) {
                result = MessageBox.Show(this, "Clear all alarms that are currently active?", "Clear All Alarms", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK) {
                    _pc.ClearNonEnvironmentalAlarms();
                }
            } else {
                result = MessageBox.Show(this, "Clear currently selected alarms?", "Clear Selected Alarms", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                if (result == DialogResult.OK) {
                    _pc.ClearSelectedAlarmsByDevice(al, new Common.Data.SubsystemType[] { Common.Data.SubsystemType.ST_ALARMS });
                }
            } /* if-else */
        } /* clearCheckTool_Click */
 
        /// <summary>
        /// Returns the client id of each selected CellRow, in selection order, and an empty list
        /// when nothing is selected. Callers use Count to require exactly one device or to allow
        /// several.
        /// </summary>
        private ArrayList GetSelectedDevices() {
            Xceed.Grid.Collections.SelectedRowList srs = gridControl1.SelectedRows;
            ArrayList al = new ArrayList();
            foreach (Xceed.Grid.Row row in gridControl1.SelectedRows) {
                if (row is Xceed.Grid.CellRow) {
                    Xceed.Grid.CellRow cellRow = (Xceed.Grid.CellRow)row;
                    Xceed.Grid.Cell cell = cellRow.Cells[GetClientIDColumnIndex(gridControl1)];
                    al.Add(cell.Value);
                }
            }
            return al;
        }
        /// <summary>
        /// Unlike GetSelectedDevices, this walks every data row in the grid, so it lists all
        /// clients shown whether or not they are selected.
        /// </summary>
        public ArrayList GetCurrentClientsList() {
            Xceed.Grid.Collections.DataRowList dataRows = gridControl1.DataRows;
            ArrayList al = new ArrayList();
            foreach (Xceed.Grid.Row row in dataRows) {
                if (row is Xceed.Grid.CellRow) {
                    Xceed.Grid.CellRow cellRow = (Xceed.Grid.CellRow)row;
                    Xceed.Grid.Cell cell = cellRow.Cells[GetClientIDColumnIndex(gridControl1)];
                    al.Add(cell.Value);
                }
            }
            return al;
        }
        /// <summary>
        /// Fetches fresh counts from the connection on each paint and draws five 100x50 boxes whose
        /// tops sit at y = 2. Their left edges come out at x = 10, 130, 250, 350 and 470, so the
        /// Online and Offline boxes touch with no gap.
        /// </summary>
        private void summaryPanel_Paint(object sender, PaintEventArgs e) {
            int tot = _pc.GetTotClients();
            int alarm = _pc.GetNumClientsWithAlarms();
            int disconnected = _pc.GetNumClientsDisconnected();
            // Online is derived from the totals. For example, 12 total with 3 disconnected gives 9
            // online.
            int online = tot-disconnected;
            int rebooted = _pc.GetNumClientsWithRebootAlarms();

            const int BOXWIDTH = 100;
            const int BOXHEIGHT = 50;
            const int XSPACE = 10;
            const int YTOP = 2;

            int xs = XSPACE;
            int y = YTOP;
            string s = "";
            Brush b;
            SizeF sFS;
            SizeF sFC;

            Graphics g = e.Graphics;

            // TOTAL
            xs = XSPACE;
            y = YTOP;
            s = "" + tot;
            g.FillRectangle(Brushes.White, xs, y, BOXWIDTH, BOXHEIGHT);
            g.DrawRectangle((Pens.Black), xs, y, BOXWIDTH, BOXHEIGHT);
            s="Total Clients";
            sFS = g.MeasureString(s, LABELFONT);
            // Each label is centred by subtracting half its measured width from the box centre at
            // xs+50. It is drawn at y = 7, and the value is drawn below it at 10 plus the label
            // height.
            g.DrawString(s, LABELFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFS.Width/2), YTOP+5);
            s="" + tot;
            sFC = g.MeasureString(s, VALUEFONT);
            g.DrawString(s, VALUEFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFC.Width/2), YTOP+8+sFS.Height);

            // ALARM
            xs = XSPACE+XSPACE+BOXWIDTH+XSPACE;
            y = YTOP;
            s = "" + alarm;
            b = Brushes.LightGray;
            // A box is light gray when its count is zero. The issue, offline and rebooted boxes
            // turn red when their count is above zero, and the online box turns light green.
            if (alarm>0)
                b = Brushes.Red;
            g.FillRectangle(b, xs, y, BOXWIDTH, BOXHEIGHT);
            g.DrawRectangle(Pens.Black, xs, y, BOXWIDTH, BOXHEIGHT);
            s="With Issues";
            sFS = g.MeasureString(s, LABELFONT);
            g.DrawString(s, LABELFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFS.Width/2), YTOP+5);
            s="" + alarm;
            sFC = g.MeasureString(s, VALUEFONT);
            g.DrawString(s, VALUEFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFC.Width/2), YTOP+8+sFS.Height);


            // ONLINE
            xs = XSPACE+XSPACE+BOXWIDTH+XSPACE+XSPACE+BOXWIDTH+XSPACE;
            y = YTOP;
            s = "" + online;
            b = Brushes.LightGray;
            if (online>0)
                b = Brushes.LightGreen;
            g.FillRectangle(b, xs, y, BOXWIDTH, BOXHEIGHT);
            g.DrawRectangle(Pens.Black, xs, y, BOXWIDTH, BOXHEIGHT);
            s="Online";
            sFS = g.MeasureString(s, LABELFONT);
            g.DrawString(s, LABELFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFS.Width/2), YTOP+5);
            s="" + online;
            sFC = g.MeasureString(s, VALUEFONT);
            g.DrawString(s, VALUEFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFC.Width/2), YTOP+8+sFS.Height);


            // DISCONNECTED
            xs = XSPACE+XSPACE+BOXWIDTH+XSPACE+XSPACE+BOXWIDTH+XSPACE+BOXWIDTH;
            y = YTOP;
            s = "" + disconnected;
            b = Brushes.LightGray;
            if (disconnected>0)
                b = Brushes.Red;
            g.FillRectangle(b, xs, y, BOXWIDTH, BOXHEIGHT);
            g.DrawRectangle(Pens.Black, xs, y, BOXWIDTH, BOXHEIGHT);
            s="Offline";
            sFS = g.MeasureString(s, LABELFONT);
            g.DrawString(s, LABELFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFS.Width/2), YTOP+5);
            s="" + disconnected;
            sFC = g.MeasureString(s, VALUEFONT);
            g.DrawString(s, VALUEFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFC.Width/2), YTOP+8+sFS.Height);


            // REBOOTED
            xs = XSPACE+XSPACE+BOXWIDTH+XSPACE+XSPACE+BOXWIDTH+XSPACE+BOXWIDTH+XSPACE+XSPACE+BOXWIDTH;
            y = YTOP;
            s = "" + rebooted;
            b = Brushes.LightGray;
            if (rebooted>0)
                b = Brushes.Red;
            g.FillRectangle(b, xs, y, BOXWIDTH, BOXHEIGHT);
            g.DrawRectangle(Pens.Black, xs, y, BOXWIDTH, BOXHEIGHT);
            s="Rebooted";
            sFS = g.MeasureString(s, LABELFONT);
            g.DrawString(s, LABELFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFS.Width/2), YTOP+5);
            s="" + rebooted;
            sFC = g.MeasureString(s, VALUEFONT);
            g.DrawString(s, VALUEFONT, Brushes.Black, xs+BOXWIDTH/2-(int)(sFC.Width/2), YTOP+8+sFS.Height);
            

            b = null;
        }

        private void tabControl1_Resize(object sender, EventArgs e) {

        }

        /// <summary>
        /// The trend graph needs exactly one selected device. Otherwise an information dialog
        /// explains the need, and constructor errors are shown as errors.
        /// </summary>
        private void showBasicTrend() {
            ArrayList al = GetSelectedDevices();
            if (al.Count == 1) {
                try {
                    BasicTrendGraphForm btgf = new BasicTrendGraphForm(_pc, (string) al[0]);
                    btgf.Show();
                } catch (Exception ex) {
                    ProXiUtil.ErrorDialog(this, "Error in Trend Graph Form", ex);
                }
            } else {
                ProXiUtil.ErrorDialog(this, "Information", @"You must select 1 device before viewing the Trend Graph.");
            }
        }

        private void showUserImpactAnalysisGraph() {
            ArrayList al = GetSelectedDevices();
            if (al.Count == 1) {
                try {
                    // The user analysis passes ST_BAR4IMPACTUSER, the axis label "# Users (Active
                    // Sessions)", the code "ACT" and a help page.
                    UserImpactAnalysisForm impactForm = new UserImpactAnalysisForm(_pc, (string)al[0], 
                        "User Impact Analysis: ", 
                        Common.Data.SubsystemType.ST_BAR4IMPACTUSER,
                        "# Users (Active Sessions)", "ACT",
                        @"http://www.vendor.example/olhelp/Analysis%20Tools/multiuserimpact.html");
                    impactForm.Show();
                } catch (Exception ex) {
                    ProXiUtil.ErrorDialog(this, "Error in User Impact Analysis Form", ex);
                }
            } else {
                ProXiUtil.ErrorDialog(this, "Information", @"You must select 1 device before viewing the User Impact Analysis.");
            }
        }
        private void showProcessImpactAnalysisGraph() {
            ArrayList al = GetSelectedDevices();
            if (al.Count == 1) {
                try {
                    // This shares the user-impact form but passes ST_BAR3IMPACTPROC, a
                    // process-count label and an empty code in place of "ACT".
                    UserImpactAnalysisForm impactForm = new UserImpactAnalysisForm(_pc, (string)al[0], 
                        "Process Impact Analysis: ", 
                        Common.Data.SubsystemType.ST_BAR3IMPACTPROC,
                        "# Processes", string.Empty, 
                        @"http://www.vendor.example/olhelp/Analysis%20Tools/processimpact.html");
                    impactForm.Show();
                } catch (Exception ex) {
                    ProXiUtil.ErrorDialog(this, "Error in Process Impact Analysis Form", ex);
                }
            } else {
                ProXiUtil.ErrorDialog(this, "Information", @"You must select 1 device before viewing the Process Impact Analysis.");
            }
        }

        private void showPerformanceAnalysisGraph() {
            ArrayList al = GetSelectedDevices();
            if (al.Count == 1) {
                try {
                    ImpactAnalysisGraphForm impactForm = new ImpactAnalysisGraphForm(_pc, (string) al[0]);
                    impactForm.Show();
                } catch (Exception ex) {
                    ProXiUtil.ErrorDialog(this, "Error in Multi-Metric Analysis Form", ex);
                }
            } else {
                ProXiUtil.ErrorDialog(this, "Information", @"You must select 1 device before viewing the Multi-Metric Analysis Graph.");
            }
        }

        private void viewTrendMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            showBasicTrend();
        }

        private void systemCompare() {
            try {
                ArrayList al = GetSelectedDevices();
                bool allowAdd = true;
                // Any selection goes to the form, including none. Adding devices is allowed only
                // when zero or one device is selected.
                if (al.Count > 1) {
                    allowAdd = false;
                }
                SysCompareForm scf = new SysCompareForm(_pc, al, allowAdd);
                scf.Show();
            } catch (Exception ex) {
                ProXiUtil.ErrorDialog(this, "Error in System Compare Form", ex);
            }
        }

        private void systemCompareMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            systemCompare();
        }

        private void appCompare() {
            try {
                ArrayList al = GetSelectedDevices();
                bool allowAdd = true;
                // This uses the same rule as systemCompare: adding is allowed only when at most
                // one device is selected.
                if (al.Count > 1) {
                    allowAdd = false;
                }
                AppCompareForm acf = new AppCompareForm(_pc, al, allowAdd);
                acf.Show();
            } catch (Exception ex) {
                ProXiUtil.ErrorDialog(this, "Error in Application Compare Form", ex);
            }
        }

        private void appCompareMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            appCompare();
        }

        /// <summary>
        /// Pausing stops change-driven reloads in the timer and shows a paused background image on
        /// the grid. Un-pausing asks for one refresh, since a change may have come meanwhile.
        /// </summary>
        private void pauseCheckTool_CheckedChanged(object sender, EventArgs e) {
            // The timer reads _pause on every tick, so this takes effect at the next change check.
            _pause = pauseCheckTool.Checked;
            if (_pause) {
                gridControl1.BackgroundImage = Resource1.paused2;
            } else {
                gridControl1.BackgroundImage = null;
                refreshGridNow = true;
            }
        }

        private void pauseCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            // Sets _manuallyPaused to the value of _pause when the click is handled, so it shows
            // whether the latest click left the grid paused.
            if (_pause)
                _manuallyPaused = true;
            else
                _manuallyPaused = false;
        }

        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e) {
            // Tab changes made while the GUI is still loading are ignored.
            if (_GUILoading)
                return;

            // The Edit, View and Tools menus are re-enabled on every change, and only the patching
            // tab disables them again.
            editMainMenuItem.Enabled = true;
            viewAppMenuItem.Enabled = true;
            toolsMainMenuItem.Enabled = true;		
            if (tabControl1.SelectedTab == alarmListTabPage) {
                // alarmGridControl is a single control. Adding it to another panel moves it there,
                // because a WinForms control has only one parent. Choosing the alarm tab clears
                // _alarmDeviceLimiter and reloads with true.
                activeAlarmPanel.Controls.Add(alarmGridControl);
                _alarmDeviceLimiter.Clear();
                loadAlarmListTab(true);
            } else if (tabControl1.SelectedTab == sysGridTabPage) {
                // In the hierarchy view, the alarm grid moves into the logical detail panel. A
                // tree click is simulated before the alarm list reloads.
                if (systemsTabStrip.SelectedItem == hierarchyViewTab) {
                    logicalViewDetailPanel.Controls.Add(alarmGridControl);
                    logicialViewSmartTreeView_Click(this, EventArgs.Empty);
                    loadAlarmListTab();
                }
            } else if (tabControl1.SelectedTab == patchingTabPage) {
                editMainMenuItem.Enabled = false;
                viewAppMenuItem.Enabled = false;
                toolsMainMenuItem.Enabled = false;
                LoadPatchingTab();
            }
            // tabChanged then sets the device menu items for whichever tab is now showing.
            tabChanged(tabControl1.SelectedTab);


        }

        private void viewTabs_SelectedIndexChanged(object sender, EventArgs e) {
            if (_GUILoading)
                return;
            this.Cursor = Cursors.WaitCursor;
            TabControl tc = (TabControl)sender;
            // The first tab (index 0) means no named view, so _selectedView becomes null. Any
            // other tab uses its text as the view name. A wait cursor is shown while
            // LoadSelectedColumns runs.
            if (tc.SelectedIndex == 0)
                _selectedView = null;
            else {
                if (tc.SelectedTab != null)
                    _selectedView = tc.SelectedTab.Text;
            }
            
            LoadSelectedColumns();

            this.Cursor = Cursors.Default;
        }
        private void tabChanged(TabPage tab) {
            // A null tab is ignored. The system grid tab enables the seven device-related menu
            // items, and any other tab disables all of them.
            if (tab == null)
                return;
            if (tab == sysGridTabPage) {
                viewTrendMenuItem.Enabled = true;
                systemCompareMenuItem.Enabled = true;
                appCompareMenuItem.Enabled = true;
                selectColumnsMenuItem1.Enabled = true;
                propertiesMenuItem.Enabled = true;
                groupClientsMenuItem.Enabled = true;
                viewLogMenuItem.Enabled = true;
            } else {
                viewTrendMenuItem.Enabled = false;
                systemCompareMenuItem.Enabled = false;
                appCompareMenuItem.Enabled = false;
                selectColumnsMenuItem1.Enabled = false;
                propertiesMenuItem.Enabled = false;
                groupClientsMenuItem.Enabled = false;
                viewLogMenuItem.Enabled = false;
            }
        }
    }
}
