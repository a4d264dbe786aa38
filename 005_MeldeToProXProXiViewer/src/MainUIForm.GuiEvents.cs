/*
 * Paints the main monitoring grid's cells from per-client values, and handles the form's toolbar,
 * menu, find and save events. SetProXiGridDataCell turns one value into a cell's text, colors and
 * tag. It remembers red alarm states per client and column in _prevState, so a later green can be
 * shown as red-green. The view and filter combo boxes set _viewMinutesBack and the filter texts
 * that RefreshGrid and the exports use, and they only refresh once _selectedColumns has been
 * loaded. Find works from lastFoundRow, which grid clicks also set, and Save reuses the file name
 * and type stored by a successful Save As.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Web;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Media;

using Xceed.SmartUI;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.StatusBar;

using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.Util;
using MeldeTo.Util.SyslogClient;

using Xceed.Chart.Utilities;

namespace MeldeTo.ProX.ProXiViewer
{
    public partial class MainUIForm : System.Windows.Forms.Form, IAlarmConsumer
    {
        #region Column State Part		    	
        /// <summary>
        /// Fills one grid cell for a client and column. Indicator columns become solid blocks of
        /// color chosen by the alarm value. Other columns show the value; 14-digit " Time" values
        /// are converted to department time, and the text is grayed when the data is stale. A null
        /// clientid or a null cell leaves the cell untouched.
        /// </summary>
        protected void SetProXiGridDataCell(String clientid, Xceed.Grid.Cell cell, 
            String colname, String v, 
            String connType,
            String updateTime, String lastAlarmTime, bool usesLMI,
            String siloColumn, String agentType)
        {   if (clientid == null)
                return;

            // The hot-tracking handlers are built once and kept in fields, so the same delegates
            // are removed and re-added on each repaint, leaving one enter and one leave
            // subscription per cell.
            if (ENABLE_HOTTRACKING)
            {   if (_HotTrackingEnter == null)
                    _HotTrackingEnter = new EventHandler(cell_MouseEnter);
                if (_HotTrackingLeave == null)
                    _HotTrackingLeave = new EventHandler(cell_MouseLeave);

                if (cell != null)
                {   cell.MouseEnter -= _HotTrackingEnter;
                    cell.MouseLeave -= _HotTrackingLeave;
                    cell.MouseEnter += _HotTrackingEnter;
                    cell.MouseLeave += _HotTrackingLeave;
                }
            }

            if (cell == null)
                return;

            // An empty remote control value is replaced by "." for clients that have remote
            // control; the substitute then goes through the branches below like any other value.
            if (colname.Equals(DbConnector.RemoteControlColumn))
            {   if (String.IsNullOrEmpty(v))
                    if (HasRemoteControl(clientid))
                        v = ".";
            }
			
			
			// The active alarm indicator shows "!" only for a red value and is blank for every
			// other value; no colors are set for it here.
			if (colname.Equals(DbConnector.ActiveAlarmIndicatorColumn))
            {   if(v.Equals(DbConnector.AlarmRed))                          
                    cell.Value = "!";
                else    
                    cell.Value = "";   				
            }
		  
			
			else if (DbConnector.IsAlarmIndicatorColumn(colname))
            {	String prevVal = null;
                // Previous values are kept in _prevState as one Hashtable per client, keyed by
                // column name.
                Hashtable thishash = null;
				
                if (clientid != null)
                {   thishash = (Hashtable)_prevState[clientid];
                    if (thishash != null)
                    {   prevVal = (String)thishash[colname];
                    }
                }
	
                // For transient connections the "!iNet" and "!iPing" columns are painted cornsilk
                // with "@", and the method returns at once, skipping the font, the stored state
                // and the alarm-age tag.
                if (connType.Equals("transient"))
                {   if (colname.Equals("!iNet") || colname.Equals("!iPing"))
                    {   cell.ForeColor = Color.Cornsilk;
                        cell.BackColor = Color.Cornsilk;
                        cell.Value = "@";
                        return;
                    }
                }
                   
                cell.Font = _cellFont;
           
                // Fore and back colors are set alike, so the text is hidden and the cell shows as
                // a block of color, while the value stays in the cell for any code that reads it.
                if (v.Equals(DbConnector.AlarmRed))
                {   cell.ForeColor = Color.Red;
                    cell.BackColor = Color.Red;
                    cell.Value = DbConnector.AlarmRed;

                    // Only the red case writes to _prevState, so once a column is stored as red, a
                    // later green for it keeps showing as red-green here for as long as the stored
                    // value stays red.
                    if (thishash == null)
                        thishash = new Hashtable();
                    thishash[colname] = v;
                    _prevState[clientid] = thishash;
                    // Removing before adding keeps one subscription per cell, however often a red
                    // or red-green cell is repainted.
                    cell.MouseEnter -= gridControl1Cell_MouseEnter;
                    cell.MouseLeave -= gridControl1Cell_MouseExit;
                    cell.MouseEnter += gridControl1Cell_MouseEnter;
                    cell.MouseLeave += gridControl1Cell_MouseExit;
                }
                else if (v.Equals(DbConnector.AlarmRedGreen))
                {   cell.ForeColor = Color.LightGreen;
                    cell.BackColor = Color.LightGreen;
                    cell.Value = DbConnector.AlarmRedGreen;
                    cell.MouseEnter -= gridControl1Cell_MouseEnter;
                    cell.MouseLeave -= gridControl1Cell_MouseExit;
                    cell.MouseEnter += gridControl1Cell_MouseEnter;
                    cell.MouseLeave += gridControl1Cell_MouseExit;
                }
                else if (v.Equals(DbConnector.AlarmBlue))
                {   cell.ForeColor = Color.DarkGray;
                    cell.BackColor = Color.DarkGray;
                    cell.Value = DbConnector.AlarmBlue;
                }
                else if (v.Equals(DbConnector.AlarmGreen))
                {   cell.ForeColor = Color.LightGreen;
                    cell.BackColor = Color.LightGreen;

                    // Example: a column stored as red that now reports green shows the red-green
                    // value on a green background, while a column not stored as red shows plain
                    // green.
                    if (prevVal != null && prevVal.Equals(DbConnector.AlarmRed))
                    {   cell.Value = DbConnector.AlarmRedGreen;
                    }
                    else
                        cell.Value = DbConnector.AlarmGreen;
                }
                else
                {   cell.ForeColor = Color.LightGray;
                    cell.BackColor = Color.LightGray;
                    cell.Value = "@";
                }

                // Tags the cell by the age of the last alarm, in local time: 90 minutes ago gives
                // "2", 45 minutes gives "1", and 10 minutes leaves Tag as it was. An alarm time
                // that is not 14 characters long, or that fails to parse, changes nothing.
                try
                {   if (lastAlarmTime.Length == 14)
                    {   DateTime t0;
                        t0 = DbUtil.ParseDate(lastAlarmTime);
                        t0 = _pc.ServerToLocalTime(t0);
                        DateTime t1 = DateTime.Now;
                        TimeSpan ts = t1.Subtract(t0);

                        if (ts.TotalMinutes > 60)
                            cell.Tag = "2";
                        else if (ts.TotalMinutes > 30)
                            cell.Tag = "1";
                    }
                }
                catch (Exception ex)
                {
                }
			}
            else 
            {   cell.Value = v;
                
                // The raw value is shown first. It is replaced only when it is 14 characters, all
                // digits, and in a column whose name ends with " Time"; then its department-time
                // form, written with DateTime.ToString, is shown. A 14-character value with any
                // non-digit stays as received.
                try
                {   if (v.Length == 14 && colname != null && colname.EndsWith(" Time"))
                    {   Boolean isnum = true;

                        for (int i = 0; i < 14; ++i)
                        {   if (v[i] < '0' || v[i] > '9')
                            {   isnum = false;
                                break;
                            }
                        }

                        if (isnum)
                        {   DateTime t0;
                            t0 = DbUtil.ParseDate(v);
                            DateTime t1 = _pc.ServerToDepartmentTime(t0);
                            cell.Value = t1.ToString();
                        }
                    }
                }
                catch (Exception ex)
                {
                }

                // Staleness is measured from whichever is more recent, the update time or the last
                // alarm time. For example, an update 5 hours ago with an alarm 1 hour ago gives 1
                // hour. An alarm time that is not a 14-character stamp is ignored.
                try
                {   if (updateTime.Length == 14)
                    {   DateTime t0;
                        t0 = DbUtil.ParseDate(updateTime);
                        t0 = _pc.ServerToLocalTime(t0);
                        DateTime t1 = DateTime.Now;
                        TimeSpan ts = t1.Subtract(t0);

                        // see if the silo reported last alarm is more recent than updatetime.
                        if (lastAlarmTime != null && lastAlarmTime.Length == 14)
                        {   DateTime t2 = DbUtil.ParseDate(lastAlarmTime);
                            t2 = _pc.ServerToLocalTime(t2);
                            TimeSpan ts2 = t1.Subtract(t2);
                            if (ts2.Ticks < ts.Ticks)
                                ts = ts2;
                        }
                        
                        // Data older than UPDATETIMETOLERANCE hours gets gray text and newer data
                        // black text; without a 14-character update time the fore color is left
                        // unchanged.
                        if (ts.TotalHours > UPDATETIMETOLERANCE)
                        {   cell.ForeColor = Color.DarkGray;
                        }
                        else
                        {	cell.ForeColor = Color.Black;
                        }
                    }

                    // A silo value of "maint" darkens the whole row, not just this cell. It is
                    // checked inside the same try, so an exception while parsing the times skips
                    // it.
                    if (!String.IsNullOrEmpty(siloColumn) && siloColumn.Equals("maint"))
                    {   cell.ParentRow.BackColor = Color.DarkGray;
                    }
                }
                catch (Exception ex)
                {
                }
			}  
		}    
        #endregion          


        #region Gui events

		/// <summary>
		/// Fetches the columns for _selectedView, then calls RefreshGrid(true); the dashboard is
		/// rebuilt only once it has been initialized. If the fetch throws, _selectedColumns stays
		/// null, and the view and filter-limit handlers then skip their refreshes.
		/// </summary>
		public void LoadSelectedColumns()
		{   try
			{   _selectedColumns = null;
                _selectedColumns = _pc.GetSelectedColumns(_selectedView);
                RefreshGrid(true);
                if (_dashboardInitialized)
                    BuildDashboard();
			}
			catch (Exception ex)
			{   ProXiUtil.Error("Error loading selected column list", ex);
			}
		}

		/// <summary>
		/// Leaves _availableColumns null when the lookup fails, after reporting the error.
		/// </summary>
		public void LoadAvailableColumns()
		{   _availableColumns = null;
			 
			try
			{   _availableColumns = _pc.GetAvailableColumnLabels();
			}
			catch (Exception ex)
			{   ProXiUtil.Error("Error loading available column list", ex);
			}
		}


        /// <summary>
        /// Ignored until the selected columns are loaded. Otherwise it resets
        /// _lastOneShotSnapShotTaken to DateTime.MinValue, stores the minutes for the new view and
        /// calls RefreshGrid(false).
        /// </summary>
        private void viewComboBoxTool_SelectedItemChanged(object sender, System.EventArgs e)
		{   if (_selectedColumns != null)
			{   _lastOneShotSnapShotTaken = DateTime.MinValue;
                _viewMinutesBack = ConvertToMinutesBack(viewComboBoxTool.SelectedItem.Text);
                RefreshGrid(false);
			}
		}

        /// <summary>
        /// Maps a view label to a time window in minutes by exact, case-sensitive match; for
        /// example "Last 6 hours" gives 360. "Only Active Alarms" and any label not listed, such as
        /// "All Devices", give -1.
        /// </summary>
        private int ConvertToMinutesBack(string viewString)
        {
            if (viewString.Equals("Only Active Alarms")) return -1;
            else if (viewString.Equals("Last 15 minutes")) return 15;
            else if (viewString.Equals("Last 30 minutes")) return 30;
            else if (viewString.Equals("Last hour")) return 60;
            else if (viewString.Equals("Last 6 hours")) return 360;
            else if (viewString.Equals("Last 12 hours")) return 720;
            else if (viewString.Equals("Last 24 hours")) return 1440;
            else return -1;
        }

        /// <summary>
        /// Fills the limit combo box with the values of the chosen metadata column, limited to the
        /// systems the user is allowed to see. A label of the form "By X" is looked up as "X". With
        /// no values the box gets one empty item, which is selected; when there are values, none is
        /// selected here.
        /// </summary>
        private void filterComboBoxTool_SelectedItemChanged(object sender, System.EventArgs e)
		{   try
			{   if (filterComboBoxTool.SelectedItem == null)
					return;

				String s =filterComboBoxTool.SelectedItem.Text;
				if (s != null && s.StartsWith("By "))
					s = s.Substring(3);
				String[] lim = _pc.GetMetadataColumnValues(s, UserManager.GetAllowedSystemsList());
                SyslogClient.LocalSyslog.Log(filterComboBoxTool.SelectedItem.Text);
                // The old limit values are cleared before the new ones are added, so values from
                // the previous filter do not remain.
                filterLimitComboBoxTool.Items.Clear();
				if (lim != null && lim.Length > 0)
				{   filterLimitComboBoxTool.Items.AddRange(lim);
				}
				else
				{   filterLimitComboBoxTool.Items.Add(String.Empty);
                    filterLimitComboBoxTool.SelectedItem = filterLimitComboBoxTool.Items[0];
				}
			}
			catch (Exception ex)
			{   ProXiUtil.Error("Error loading filters", ex);
			}
		}


		private void filterLimitComboBoxTool_SelectedItemChanged(object sender, System.EventArgs e)
		{   if (_selectedColumns != null)
			{   RefreshGrid(false);
			}
		}
        
        /// <summary>
        /// The dialog's text is read before Dispose, and the search runs only when the dialog
        /// closes with OK.
        /// </summary>
        private void findButton_Click(object sender, SmartItemClickEventArgs e)
		{   try
			{   FindDialog frm = new FindDialog();
				DialogResult dr = frm.ShowDialog(this);
				String txt = frm.GetText();
				frm.Dispose();

				if (dr.Equals(DialogResult.OK))
				{   FindInGrid(txt); 
				}
			}
			catch (Exception ex)
			{   ProXiUtil.ErrorDialog(this, "Error in Find Form Form", ex);
			}
		}

        public bool FindInGrid(String findString)
        {   return FindInGrid(findString, true);
        }

		/// <summary>
		/// Searches cell texts for a case-sensitive substring, starting after lastFoundRow and
		/// wrapping to the top. Example with 10 rows and lastFoundRow 3: rows 4 to 9 are searched,
		/// then rows 0 to 3. A match becomes the only selected row and is stored in lastFoundRow,
		/// so calling again with the same text moves on to the next matching row. Returns false
		/// when there are no rows or no match.
		/// </summary>
		public bool FindInGrid(String findString, Boolean jumpToLine)
		{	String findStr = findString;
			int n = gridControl1.DataRows.Count;
            
			if (n == 0)
				return false;

			// The first pass starts just after the last match; the second pass below runs from row
			// 0 through lastFoundRow itself, and also stops at the row count.
			for (int i = lastFoundRow+1; i < n; ++i)
			{	Xceed.Grid.DataRow curRow = gridControl1.DataRows[i];

				// Each cell is cast to DataCell, and cells with a null value are skipped.
				foreach (Object k in curRow.Cells)
				{	Xceed.Grid.DataCell dc = (Xceed.Grid.DataCell)k;

					if (dc == null || dc.Value == null)
						continue;

					String val = dc.Value.ToString();

					if (val != null && findStr != null && val.IndexOf(findStr) >= 0)
					{   SyslogClient.LocalSyslog.Log("FOUND at ROW: " + i);
						lastFoundRow = i;
						gridControl1.SelectedRows.Clear();
						gridControl1.SelectedRows.Add(curRow);
                        // With jumpToLine false the row is selected, but the grid is not scrolled
                        // to it.
                        if (jumpToLine)
						    gridControl1.FirstVisibleRow = curRow;
						return true;
					}
				}
			}

			// didn't find it, try from the top.
			for (int i = 0; i <= lastFoundRow && i < gridControl1.DataRows.Count; ++i)
			{	Xceed.Grid.DataRow curRow = gridControl1.DataRows[i];

				foreach (Object k in curRow.Cells)
				{	Xceed.Grid.DataCell dc = (Xceed.Grid.DataCell)k;

					if (dc == null || dc.Value == null)
						continue;

					String val = dc.Value.ToString();

					if (val != null && findStr != null && val.IndexOf(findStr) >= 0)
					{   SyslogClient.LocalSyslog.Log("FOUND at ROW: " + i);
						lastFoundRow = i;
						gridControl1.SelectedRows.Clear();
						gridControl1.SelectedRows.Add(curRow);
                        if (jumpToLine)
    						gridControl1.FirstVisibleRow = curRow;
						return true;
					}
				}
			}

			return false;
		}


		private void gridControl1_SizeChanged(object sender, System.EventArgs e)
		{  // stretch the SPACER column over the grid width left by the other columns
		   try
		   {	int cumwidth = 0;
				int cnt = gridControl1.Columns.Count;
			
				if (cnt == 0)
				return;

				for (int i = 0; i < cnt; ++i)
				{	cumwidth += gridControl1.Columns[i].Width;
				}

				// Example: a grid 800 wide whose column widths sum to 900, 150 of them the
				// spacer's, leaves 750 for the other columns, so the spacer becomes 50. Had the
				// others summed to more than 800, the spacer would become 0.
				cumwidth -= gridControl1.Columns["SPACER"].Width;

				int driftl = gridControl1.Width - cumwidth;
				if (driftl < 0)
					driftl = 0;

				gridControl1.Columns["SPACER"].Width = driftl;
			}
			catch
			{
			}
		}
	  
	  
		/// <summary>
		/// Clicking a data row sets lastFoundRow to its index, so the next find starts after it.
		/// Selecting more than one row checks the pause tool; a single row unchecks it unless the
		/// user paused by hand.
		/// </summary>
		private void gridControl1_Click(object sender, System.EventArgs e)
		{	Xceed.Grid.Collections.SelectedRowList srl = gridControl1.SelectedRows;

			SyslogClient.LocalSyslog.Log("Click: ...." + srl.Count);

			if (srl.Count == 0)
				return;

			if (srl[0] is Xceed.Grid.DataRow)
			{	SyslogClient.LocalSyslog.Log("    is data row..");
				
                Xceed.Grid.DataRow dr = (Xceed.Grid.DataRow)srl[0];
				lastFoundRow = gridControl1.DataRows.IndexOf(dr);
				SyslogClient.LocalSyslog.Log("    last found row = " + lastFoundRow);
                
                if (srl.Count > 1)
                    pauseCheckTool.Checked = true;
                else
                {   if(!_manuallyPaused)
                        pauseCheckTool.Checked = false;
                }
			}
		}


        /// <summary>
        /// Selects the view item whose text matches exactly; an unknown text leaves the selection
        /// as it is. The two helpers below do the same for the filter and limit boxes.
        /// </summary>
        private void SelectView(String view)
        {   int idx = -1;
            for (int i = 0; i < viewComboBoxTool.Items.Count; ++i)
            {   if (viewComboBoxTool.Items[i].Text.Equals(view))
                {   idx = i;
                    break;
                }
            }
            
            if (idx >= 0)
                viewComboBoxTool.SelectedItem = viewComboBoxTool.Items[idx];
        }


        private void SelectFilter(String filter)
        {   int idx = -1;
            for (int i = 0; i < filterComboBoxTool.Items.Count; ++i)
            {   if (filterComboBoxTool.Items[i].Text.Equals(filter))
                {   idx = i;
                    break;
                }
            }
            
            if (idx >= 0)
                filterComboBoxTool.SelectedItem = filterComboBoxTool.Items[idx];
        }


        private void SelectSubFilter(String filter)
        {   int idx = -1;
            for (int i = 0; i < filterLimitComboBoxTool.Items.Count; ++i)
            {   if (filterLimitComboBoxTool.Items[i].Text.Equals(filter))
                {   idx = i;
                    break;
                }
            }
            
            if (idx >= 0)
                filterLimitComboBoxTool.SelectedItem = filterLimitComboBoxTool.Items[idx];
        }
        
        
        /// <summary>
        /// Each of these menu items selects a view by its label, which must match a combo box item
        /// exactly or nothing changes.
        /// </summary>
        private void allDevicesMenuItem_Click(object sender, SmartItemClickEventArgs e)
        {   SelectView("All Devices");
        }

        private void menuItem2_Click(object sender, SmartItemClickEventArgs e)
        {   SelectView("Only Active Alarms");
        }

        private void menuItem3_Click(object sender, SmartItemClickEventArgs e)
        {   SelectView("Last 15 minutes");
        }

        private void menuItem4_Click(object sender, SmartItemClickEventArgs e)
        {   SelectView("Last 30 minutes");
        }

        private void menuItem5_Click(object sender, SmartItemClickEventArgs e)
        {   SelectView("Last hour");
        }
        
        private void menuItem7_Click(object sender, SmartItemClickEventArgs e)
        {   SelectView("Last 6 hours");
        }
                
        private void menuItem8_Click(object sender, SmartItemClickEventArgs e)
        {   SelectView("Last 12 hours");
        }

        private void menuItem9_Click(object sender, SmartItemClickEventArgs e)
        {   SelectView("Last 24 hours");
        }
        
        /// <summary>
        /// Hooks the filter text box's changes, starts with the connection-dependent menus
        /// disabled, and runs the timer handler once at once, with null event args, instead of
        /// waiting for the first tick.
        /// </summary>
        private void MainUIForm_Load(object sender, System.EventArgs e)
        {
            filterMainGridTextBoxTool.VirtualTextBox.TextChanged += new EventHandler(filterMainGridTextBoxTool_TextChanged);
            this.EnableDisableMenus(false, false);
            timer1_Elapsed(sender, null);
        }

        /// <summary>
        /// Sets menu items from the connection state and the user's role. Import, export and
        /// publish need both flags to be true, and Save also needs a file name from an earlier Save
        /// As.
        /// </summary>
        public void EnableDisableMenus(bool connected, bool onServer)
        {   importMenuItem.Enabled = connected && onServer;
            exportMenuItem.Enabled = connected && onServer;
            publishMenuItem.Enabled = connected && onServer;

            regExtMenuItem.Visible = UserManager.IsSuperUser() && ProXiVersion.INCL_APPMON;
            unregExtMenuItem.Visible = UserManager.IsSuperUser() && ProXiVersion.INCL_APPMON;
            
            insertMenuItem.Enabled = connected;
            deleteMenuItem.Enabled = connected;
            showMenuItem1.Enabled = connected;
            propertiesMenuItem.Enabled = connected;
            viewMainMenuItem.Enabled = connected;
            editMainMenuItem.Enabled = connected;
            reportMainMenuItem.Enabled = connected;
            saveMenuItem.Enabled = connected && _saveFileName != null;
            saveAsMenuItem.Enabled = connected;
            refreshMenuItem.Enabled = connected;
            settingsMainMenuItem.Enabled = connected;
            toolsMainMenuItem.Enabled = connected;
            enableDeptAdminMenuItem.Enabled = !UserManager.IsSuperUser();
            manageExtMenuItem.Enabled = (UserManager.IsDepartmentManager() || UserManager.IsSuperUser());
            
            schedulerMenuItem.Enabled = UserManager.IsSuperUser();
            schedulerMenuItem.Visible = UserManager.IsSuperUser();
            
            accountsMenuItem.Enabled = UserManager.IsMaster();
            
            notificationRulesMenuItem.Enabled = (UserManager.IsDepartmentManager() || UserManager.IsSuperUser());
            
            manageUpdatesMenuItem.Enabled = !UserManager.IsCustomer();
            
            schedRepMenuItem.Enabled = !UserManager.IsCustomer();
            managedScheduledReportMenuItem.Visible = (!UserManager.IsCustomer() && (UserManager.IsDepartmentManager() || UserManager.IsSuperUser()));

            // deleteMenuItem was set from the connection state above and is set again here from
            // the customer check, and this later value is the one that stays.
            deleteMenuItem.Enabled = !UserManager.IsCustomer();
            groupClientsMenuItem.Enabled = !UserManager.IsCustomer();
            menuItem25.Enabled = !UserManager.IsCustomer();
            editMonTemplMenuItem.Enabled = !UserManager.IsCustomer();
            monTemplPopupMenuItem.Enabled = !UserManager.IsCustomer();
            _fillCellsPopupMenuItem.Enabled = !UserManager.IsCustomer();

            _setGoldenServerPopupMenuItem.Enabled = !UserManager.IsCustomer();
            _createGoldenServerPopupMenuItem.Enabled = !UserManager.IsCustomer();
        }        
		
		private void showMenuItem_Click(object sender, SmartItemClickEventArgs e)
		{	ShowAlarms();
		}
	
	
		public void BeginDataTransfer()
		{
		}
		
		public void EndDataTransfer()
		{
		}    
		
	
		/// <summary>
		/// Draws a one-pixel dark gray line across the top edge of the toolbar.
		/// </summary>
		private void smartToolBar1_Paint(object sender, PaintEventArgs e)
		{   Graphics g = e.Graphics;
            g.DrawLine(Pens.DarkGray, 0, 0, smartToolBar1.ClientRectangle.Width, 0);
            
			g = null;
		}
		
		/// <summary>
		/// Exports the grid to the chosen file. The 1-based FilterIndex is cast straight to
		/// ExportFileType, so the filter order must match that enum's values. The export passes -1
		/// for the minutes back whatever the current view, along with the filter and limit texts,
		/// which are empty when nothing is selected.
		/// </summary>
		private void saveAsMenuItem_Click(object sender, SmartItemClickEventArgs e)
		{   saveFileDialog1.Title = "Save As...";
            saveFileDialog1.Filter = "Tab Delimited File (*.txt)|*.txt|Comma Separated File (*.csv)|*.csv|Quote and Comma Delimited (*.csv)|*.csv";

            DialogResult dr = saveFileDialog1.ShowDialog();

            if (dr == DialogResult.OK)
            {   String fname = saveFileDialog1.FileName;
                int ftype = saveFileDialog1.FilterIndex;
                bool saved = true;
				
				String viewStr = "";
				if (viewComboBoxTool.SelectedItem != null &&
					viewComboBoxTool.SelectedItem.Text != null)
					viewStr = viewComboBoxTool.SelectedItem.Text;
				
				String filterStr = "";
				if (filterComboBoxTool.SelectedItem != null &&
					filterComboBoxTool.SelectedItem.Text != null)
					filterStr = filterComboBoxTool.SelectedItem.Text;
				
				String limitStr = "";
				if (filterLimitComboBoxTool.SelectedItem != null &&
					filterLimitComboBoxTool.SelectedItem.Text != null)
					limitStr = filterLimitComboBoxTool.SelectedItem.Text;
					
                try
                {   saved = _pc.ExportGridData(fname, 
						(ExportFileType)ftype, _selectedColumns, -1,
						filterStr, limitStr);
                }
                catch (Exception ex)
                {   ProXiUtil.Error("Error while saving", ex);
                    saved = false;
				}
				
                // Only a successful export stores the name and type that Save reuses, and enables
                // Save.
                if (saved)
                {   _saveFileName = fname;
					_saveFileType = ftype;
                    saveMenuItem.Enabled = true;
                }
                else
                {   ProXiUtil.ErrorDialog(this, "Error Saving", "The Grid was not successfully saved.");
                }
            }
		}

		/// <summary>
		/// Rewrites the last Save As target with the same file type, using the current view's
		/// minutes back and the current filter and limit texts.
		/// </summary>
		private void saveMenuItem_Click(object sender, SmartItemClickEventArgs e)
		{	
			String viewStr = "";
			if (viewComboBoxTool.SelectedItem != null &&
				viewComboBoxTool.SelectedItem.Text != null)
				viewStr = viewComboBoxTool.SelectedItem.Text;
			
			String filterStr = "";
			if (filterComboBoxTool.SelectedItem != null &&
				filterComboBoxTool.SelectedItem.Text != null)
				filterStr = filterComboBoxTool.SelectedItem.Text;
			
			String limitStr = "";
			if (filterLimitComboBoxTool.SelectedItem != null &&
				filterLimitComboBoxTool.SelectedItem.Text != null)
				limitStr = filterLimitComboBoxTool.SelectedItem.Text;
				
			bool saved = _pc.ExportGridData(_saveFileName, 
							(ExportFileType)_saveFileType, _selectedColumns, _viewMinutesBack, 
							filterStr, limitStr);

			if (!saved)
			{  ProXiUtil.ErrorDialog(this, "Unable to Save", "Unable to save to file: " + _saveFileName);
			}
		}
        
        
        /// <summary>
        /// Only raises refreshGridNow; the refresh itself happens wherever that flag is read.
        /// </summary>
        private void refreshMenuItem_Click(object sender, SmartItemClickEventArgs e)
		{   refreshGridNow = true;
		}
        
        /// <summary>
        /// Drops the allowed-systems and connector caches first, so the reloaded filters and grid
        /// read fresh data. The filter and limit texts are remembered, empty if nothing was
        /// selected, and are reselected by exact text after LoadFilters. Then permissions are reset
        /// and the grid is rebuilt with RefreshGrid(true).
        /// </summary>
        public void refreshAll()
        {   try
            {   this.Cursor = Cursors.WaitCursor;
                
                UserManager.ClearAllowedSystemsCache();
                _pc.FlushCaches();

                String oldFilter="";
                try
                {   oldFilter = filterComboBoxTool.SelectedItem.Text;
                }
                catch (Exception ex)
                {
                }

                String oldFilterLimit="";
                try
                {   oldFilterLimit = filterLimitComboBoxTool.SelectedItem.Text;
                }
                catch (Exception ex)
                {
                }

                LoadFilters();
                foreach (SmartItem si in filterComboBoxTool.Items)
                {   if (si.Text.Equals(oldFilter))
                    {   filterComboBoxTool.SelectedItem = si;
                        break;
                    }
                }
                
                // The limit values may differ after the reload, so the old limit is reselected
                // only if an item with the same text still exists.
                foreach (SmartItem si in filterLimitComboBoxTool.Items)
                {   if (si.Text.Equals(oldFilterLimit))
                    {   filterLimitComboBoxTool.SelectedItem = si;
                        break;
                    }
                }
                
                ResetPermissions();

                RefreshGrid(true);
            }
            catch (Exception ex)
            {   ProXiUtil.Error("Error Refreshing All", ex);
            }
            
            // The cursor is restored after the catch, so an error that the catch handles still
            // leaves the default cursor.
            this.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Plays an alarm sound for a client at most once every 30 seconds (0.5 minutes). The time
        /// is stored before the lookup, so a failed lookup or a client with no sound also starts
        /// the 30-second wait. The client's wav path comes from its metadata: an existing file is
        /// played and a missing one gives the system asterisk. A blank path, or a result that is
        /// not exactly one value, gives no sound.
        /// </summary>
        private void Beep(string clientID)
        {
            DateTime myTime = DateTime.Now;
            if (myTime.Subtract(lastBeepTime).TotalMinutes > 0.5)
            {
                lastBeepTime = myTime;
                try
                {
                    ArrayList clientList = new ArrayList();
                    clientList.Add(clientID);
                    String[] result = _pc.GetMetadataColumnValues(DbConnector.AlarmWavPathColumn, clientList);
                    if (result.Length == 1)
                    {
                        if (!String.IsNullOrEmpty(result[0].Trim()))
                        {
                            if (File.Exists(result[0]))
                            {
                                myPlayer.SoundLocation = result[0];
                                myPlayer.Play();
                            }
                            else
                            {
                                SystemSounds.Asterisk.Play();
                            }
                            ProXiUtil.Print("BEEP!!!!!!!!!!! " + myTime);
                        }
                    }
                }
                catch (Exception ex)
                {
                }
            }
        }


        #endregion		
    }   
}
