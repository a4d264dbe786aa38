/*
 * Fills the main alarm grid from the data connector and keeps it current between refreshes.
 * RefreshGrid adds the columns it always needs to the user's column list and fetches the rows. It
 * then either updates the existing rows in place or clears and refills the grid, and overlays
 * one-shot and ended alarms onto still-green alarm cells. GetOneShotAlarms throttles an
 * asynchronous alarm read: OnAlarmReceived collects the batches, and OnReadDone publishes them as
 * the _oneshot snapshot and sets refreshGridNow. The snapshot therefore reaches the grid on a
 * later refresh. UpdateStatusBar and HideBlankColumns adjust the status panel and the alarm
 * columns after each refresh.
 */
using System;
using System.Collections;
using System.Drawing;
using Microsoft.Win32;

using Xceed.UI;

using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.SmartUI;
using System.Diagnostics;

using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;
using MeldeTo.Util.SyslogClient;


namespace MeldeTo.ProX.ProXiViewer
{
  public partial class MainUIForm : System.Windows.Forms.Form, IAlarmConsumer
	{
       /// <summary>
       /// Returns true when the grid was cleared and refilled, and false when rows were updated in
       /// place. It also returns false when _selectedColumns is null, which skips FilterMainGrid,
       /// or when an exception reaches the outer catch. rebuild redoes the header, the cell
       /// handlers and the customer lookup. reload is only passed through to GetGridData and blocks
       /// the in-place path.
       /// </summary>
       public bool RefreshGrid(bool rebuild, bool reload)
		{
            // Holds only the rows flashed by this refresh. At the end it is swapped with
            // _prevFlashedRows, so the table cleared here is the one from two refreshes ago.
            _currFlashedRows.Clear();

            // The handlers are created once and kept in fields, so the -= and += on the template
            // cells act on the same delegate every time.
            if (_gridCellDoubleClick == null)
                _gridCellDoubleClick = new EventHandler(this.gridCell_DoubleClick);

            if (_gridCellClick == null)
                _gridCellClick = new EventHandler(this.gridControl1_Click);

			try
			{
				if (_selectedColumns == null) 
                    return false;

				if (rebuild) 
                {
					BuildGridHeader();

                    try
                    {
                        gridControl1.BeginInit();
                        // Removing before adding leaves each template cell with one subscription
                        // per handler, however often rebuild runs, because removing a handler that
                        // is not attached does nothing.
                        foreach (DataCell cell in ((CellRow)gridControl1.DataRowTemplate).Cells)
                        {
                            cell.DoubleClick -= _gridCellDoubleClick;
                            cell.Click -= _gridCellClick;

                            cell.DoubleClick += _gridCellDoubleClick;
                            cell.Click += _gridCellClick;

                        }
                    }
                    finally
                    {
                        gridControl1.EndInit();
                    }

					// The lookup is refreshed on every rebuild; otherwise it is fetched only once,
					// when still null.
					_customerLookup = _pc.GetClientIdtoCustomerLookup();

				} 

				if (_customerLookup == null)
					_customerLookup = _pc.GetClientIdtoCustomerLookup();

				String selectedView = "";

				if (viewComboBoxTool.SelectedItem != null && viewComboBoxTool.SelectedItem.Text != null) 
                {
					selectedView = viewComboBoxTool.SelectedItem.Text;
				}

				// filterBy and filter fall back to empty strings when nothing is selected. They
				// are used only when the user's view is not limited.
				String filterBy = "";
				if (filterComboBoxTool.SelectedItem != null && filterComboBoxTool.SelectedItem.Text != null) 
                {
					filterBy = filterComboBoxTool.SelectedItem.Text;
				}
				String filter = "";
				if (filterLimitComboBoxTool.SelectedItem != null && filterLimitComboBoxTool.SelectedItem.Text != null) 
                {
					filter = filterLimitComboBoxTool.SelectedItem.Text;
				}

				SyslogClient.LocalSyslog.Log("MainForm: filter=" + filter + " filterBy=" + filterBy);

				// Each of these scans finds the position of one required column in the user's
				// list. When the column is absent the index ends equal to the list length and is
				// replaced once the column is appended.
				bool clientId_isSelected = false;
				int clientIdIdx = 0;
				foreach (String col in _selectedColumns) 
                {
					if (col.Equals(DbConnector.ClientIdColumn)) 
                    {
						clientId_isSelected = true;
						break;
					}
					clientIdIdx++;
				}

				// This is a required column so that various fields can be updated regardless what what columns are currently visible
				bool pxConnectivity_isSelected = false;
				int pxConnectivityIdx = 0;
				foreach (String col in _selectedColumns) 
                {
					if (col.Equals("PX_Connectivity")) 
                    {
						pxConnectivity_isSelected = true;
						break;
					}
					pxConnectivityIdx++;
				}

				bool dateTimeUpdated_isSelected = false;
				int dateTimeUpdatedIdx = 0;
				foreach (String col in _selectedColumns) 
                {
					if (col.Equals(DbConnector.UpdateTimeColumn)) 
                    {
						dateTimeUpdated_isSelected = true;
						break;
					}
					dateTimeUpdatedIdx++;
				}

				bool timeLastAlarmReceived_isSelected = false;
				int timeLastAlarmReceivedIdx = 0;
				foreach (String col in _selectedColumns) 
                {
					if (col.Equals(DbConnector.LastAlarmTimeColumn)) 
                    {
						timeLastAlarmReceived_isSelected = true;
						break;
					}
					timeLastAlarmReceivedIdx++;
				}

				bool lmiHostId_isSelected = false;
				int lmiHostIDIdx = 0;
				foreach (String col in _selectedColumns) 
                {
					if (col.Equals(DbConnector.LMIHostIDColumn)) 
                    {
						lmiHostId_isSelected = true;
						break;
					}
					lmiHostIDIdx++;
				}

                bool siloName_isSelected = false;
                int siloNameIdx = 0;
                foreach (String col in _selectedColumns)
                {
                    if (col.Equals(DbConnector.SiloColumn))
                    {
                        siloName_isSelected = true;
                        break;
                    }
                    siloNameIdx++;
                }

                bool clientAgentType_isSelected = false;
                int clientAgentTypeIdx = 0;
                foreach (String col in _selectedColumns)
                {
                    if (col.Equals(DbConnector.ClientAgentTypeColumn))
                    {
                        clientAgentType_isSelected = true;
                        break;
                    }
                    clientAgentTypeIdx++;
                }

				// We need these columns so that when a click is made into the GridView it knows at the minimum PX_ClientId, PX_Connectivity, PX_LastDataTime, and Device_Name
				int total = _selectedColumns.Length;
				String[] selectedColumns;

				if (!clientId_isSelected) 
                {
					// create a new array that is 1 greater in length and
					// load that array with the passed array, and add the
					// obligatory entries for PX_ClientId, PX_Connectivity,
					// PX_LastDataTime, Device_Name and Timelinewindow
					selectedColumns = new String[_selectedColumns.Length + 1];
					// Both branches work on a copy, so appending columns and rewriting "!@" names
					// never changes _selectedColumns, which HideBlankColumns still reads.
					_selectedColumns.CopyTo(selectedColumns, 0);
					selectedColumns[_selectedColumns.Length] = DbConnector.ClientIdColumn;
					clientIdIdx = _selectedColumns.Length;
					total++;
				} 
                else 
                {
					// create a new array of the exact same size and copy
					selectedColumns = new String[_selectedColumns.Length];
					_selectedColumns.CopyTo(selectedColumns, 0);
				}

				if (!pxConnectivity_isSelected) 
                {
					// add the obligatory entries for PX_ClientId, PX_Connectivity,
					// PX_LastDataTime, Device_Name and Timelinewindow
					String[] newSelectedColumns = new String[selectedColumns.Length + 1];
					selectedColumns.CopyTo(newSelectedColumns, 0);
					newSelectedColumns[newSelectedColumns.Length - 1] = "PX_Connectivity";
					total++;
					pxConnectivityIdx = newSelectedColumns.Length - 1;
					selectedColumns = new String[newSelectedColumns.Length];
					newSelectedColumns.CopyTo(selectedColumns, 0);
				}

				if (!dateTimeUpdated_isSelected) 
                {
					String[] newSelectedColumns = new String[selectedColumns.Length + 1];
					selectedColumns.CopyTo(newSelectedColumns, 0);
					newSelectedColumns[newSelectedColumns.Length - 1] = DbConnector.UpdateTimeColumn;
					total++;
					dateTimeUpdatedIdx = newSelectedColumns.Length - 1;
					selectedColumns = new String[newSelectedColumns.Length];
					newSelectedColumns.CopyTo(selectedColumns, 0);
				}

				if (!timeLastAlarmReceived_isSelected) 
                {
					String[] newSelectedColumns = new String[selectedColumns.Length + 1];
					selectedColumns.CopyTo(newSelectedColumns, 0);
					newSelectedColumns[newSelectedColumns.Length - 1] = DbConnector.LastAlarmTimeColumn;
					total++;
					timeLastAlarmReceivedIdx = newSelectedColumns.Length - 1;
					selectedColumns = new String[newSelectedColumns.Length];
					newSelectedColumns.CopyTo(selectedColumns, 0);
				}

				if (!lmiHostId_isSelected) 
                {
					String[] newSelectedColumns = new String[selectedColumns.Length + 1];
					selectedColumns.CopyTo(newSelectedColumns, 0);
					newSelectedColumns[newSelectedColumns.Length - 1] = DbConnector.LMIHostIDColumn;
					total++;
					lmiHostIDIdx = newSelectedColumns.Length - 1;
					selectedColumns = new String[newSelectedColumns.Length];
					newSelectedColumns.CopyTo(selectedColumns, 0);
				}

                if (!siloName_isSelected)
                {
                    String[] newSelectedColumns = new String[selectedColumns.Length + 1];
                    selectedColumns.CopyTo(newSelectedColumns, 0);
                    newSelectedColumns[newSelectedColumns.Length - 1] = DbConnector.SiloColumn;
                    total++;
                    siloNameIdx = newSelectedColumns.Length - 1;
                    selectedColumns = new String[newSelectedColumns.Length];
                    newSelectedColumns.CopyTo(selectedColumns, 0);
                }

                if (!clientAgentType_isSelected)
                {
                    String[] newSelectedColumns = new String[selectedColumns.Length + 1];
                    selectedColumns.CopyTo(newSelectedColumns, 0);
                    newSelectedColumns[newSelectedColumns.Length - 1] = DbConnector.ClientAgentTypeColumn;
                    total++;
                    clientAgentTypeIdx = newSelectedColumns.Length - 1;
                    selectedColumns = new String[newSelectedColumns.Length];
                    newSelectedColumns.CopyTo(selectedColumns, 0);
                }

				// Overwrite any poll auto data column filters because they would confuse the tabular column headers
				for (int i = 0; i < selectedColumns.Length; i++)
				{
					// Only names starting with "!@" are examined, after splitting on '@'. For
					// example "!@x@y@3@z" gives 5 parts and becomes "!ic3". A 3-part name is left
					// unchanged, and any other part count is also left unchanged.
					String origName = selectedColumns[i];
					if (origName.StartsWith("!@"))
					{
						String[] items = origName.Split('@');
						if (items.Length == 3)  // Legacy format: If 3 columns then take the offset because the user selected a simple column name filter
						{
							String offsetStr = items[1];
						} 
                        else if (items.Length == 5) // Legacy format: If 5 columns then Index was filtered on, so we fix it here by replaceing it with !ic<column index number>
						{
							String column = "!ic" + items[3];
							selectedColumns[i] = column;
						} 
					}
				}

				bool isNetworkView=false;
                bool isComputersView = false;

                // The view comes from the _selectedView field, not the combo text read above. The
                // network view passes true, the computers view passes false, and any other view
                // uses the overload without that flag.
                if (this._selectedView != null)
                {
                    if (this._selectedView.Equals(ProXiConnector.DEFAULT_COMPUTERS_VIEW_NAME))
                        isComputersView = true;
                    else if (this._selectedView.Equals(ProXiConnector.DEFAULT_NETWORK_VIEW_NAME))
                        isNetworkView=true;
                }

				String[][] gridData;

				// A limited user gets the filter from UserManager, and the filter combo boxes are
				// ignored. With "active alarms only" checked the second argument is 0, otherwise
				// -1.
				if (UserManager.ViewIsLimited()) 
                {
                    if (isNetworkView)
                        gridData = _pc.GetGridData(selectedColumns, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), true, reload);
                    else if (isComputersView)
                        gridData = _pc.GetGridData(selectedColumns, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), false, reload);
                    else
                        gridData = _pc.GetGridData(selectedColumns, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), reload);
				} 
                else 
                {
                    if (isNetworkView)
                        gridData = _pc.GetGridData(selectedColumns, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, filterBy, filter, UserManager.GetCustomerID(), true, reload);
                    else if (isComputersView)
                        gridData = _pc.GetGridData(selectedColumns, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, filterBy, filter, UserManager.GetCustomerID(), false, reload);
                    else
                        gridData = _pc.GetGridData(selectedColumns, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, filterBy, filter, UserManager.GetCustomerID(), reload);
				}

				// The in-place path is tried only without rebuild or reload, with previous data
				// present and an unchanged row count. For example, 40 rows before and 40 now tries
				// in place, while 41 refills the grid.
				bool clearGrid = true;
                ProXiUtil.Print("RefreshGrid: rebuild=" + (rebuild ? "true" : "false"));
                ProXiUtil.Print("RefreshGrid: reload=" + (reload ? "true" : "false"));
                ProXiUtil.Print("RefreshGrid: prevGridData is null=" + (_prevGridData==null?"true":"false"));

                if(!rebuild && !reload && _prevGridData != null)
                {
                    ProXiUtil.Print("RefreshGrid: gridData.Length = " + gridData.Length);
                    ProXiUtil.Print("RefreshGrid: _prevGridData.Length = " + _prevGridData.Length);

                    if (gridData.Length == _prevGridData.Length)
                        clearGrid = false;
                }
                

                ProXiUtil.Print("RefreshGrid: 1 clearGrid=" + (clearGrid ? "true" : "false"));
				if (!clearGrid) 
                {
					// Keyed by client id; if two rows share an id, the later row wins.
					Hashtable clientRows = new Hashtable(gridData.Length);

					for (int i = 0; i < gridData.Length; i++) 
                    {
						String clientId = gridData[i][clientIdIdx];
						clientRows[clientId] = gridData[i];
					}

					foreach (DataRow r in gridControl1.DataRows) 
                    {
						String clientId = (String) r.Cells[DbConnector.ClientIdColumn].Value;
						// A grid row without a client id, or whose id is no longer in the data,
						// stops the in-place pass. Rows already updated keep their values until
						// the grid is cleared below.
						if (clientId == null || !clientRows.ContainsKey(clientId)) 
                        {
							clearGrid = true;
                            ProXiUtil.Print("RefreshGrid: 2a clearGrid=" + (clearGrid ? "true" : "false"));
							ProXiUtil.Print("Cannot find row. Refreshing Grid Completely");
							break;
						}
						String[] row = (String[]) clientRows[clientId];
						// update just this row only:
						try 
                        {
							// EndEdit is in the finally block, so the row leaves edit mode even if
							// the update throws.
							r.BeginEdit();
							try
							{
								Color orig = r.BackColor;
								r.BackColor = Color.Transparent;

								// Flash last alarm received if under M Minutes (provided it has a value!)
								String lastAlarmReceived = row[timeLastAlarmReceivedIdx];
								// Only a 14-character value is parsed. The server time is
								// converted to local time before comparing, so an alarm received 2
								// minutes ago turns the row yellow whenever FLASH_MINUTES is above
								// 2. An empty value leaves the row transparent.
								if (lastAlarmReceived.Length == 14) 
                                {
									DateTime l = DbUtil.ParseDate(lastAlarmReceived);
									l = _pc.ServerToLocalTime(l);
									DateTime now = DateTime.Now;
									TimeSpan elapsed = now.Subtract(l);
									if (elapsed.TotalMinutes < FLASH_MINUTES) 
                                    {
										r.BackColor = Color.Yellow;
										_currFlashedRows[clientId] = (int)1;
									}
								}
							}
							catch (Exception ex)
							{
								MeldeTo.ProX.ProXiViewer.ProXiUtil.Print(ex);
							}
							int cellCount = 0;
							// Loops over all columns, including the appended ones, and skips those
							// with no cell in the row. Only a cell whose value differs from the
							// new datum is rewritten. Exceptions are counted in cellCount, and the
							// count is printed.
							for (int i = 0; i < total; i++) 
                            {
								String datum = row[i];
								String currStr = null;

								// Update changed fields
								try 
                                {
									String selectedColumn = selectedColumns[i];
									if (r.Cells[selectedColumn] == null) {
										continue;
									}
									Object currObj = r.Cells[selectedColumn].Value;
									// A cell changed by the alarm overlay further down no longer
									// equals its raw datum. It is therefore rewritten from the
									// data here before the overlay runs again.
									if (!datum.Equals(currObj)) 
                                    {
										// Every cell receives the row's required values, so it can
										// be rendered correctly even when those columns are not
										// visible.
										SetProXiGridDataCell(row[clientIdIdx], r.Cells[selectedColumns[i]], selectedColumns[i], datum, row[pxConnectivityIdx], row[dateTimeUpdatedIdx], row[timeLastAlarmReceivedIdx], !String.IsNullOrEmpty(row[lmiHostIDIdx]), row[siloNameIdx], row[clientAgentTypeIdx]);
									}
								} 
                                catch (Exception ex) 
                                {
									cellCount++;
								}
							}
							MeldeTo.ProX.ProXiViewer.ProXiUtil.Print(cellCount);
						} 
                        finally 
                        {
							r.EndEdit();
						}
					}
				}
                ProXiUtil.Print("RefreshGrid: 3 clearGrid=" + (clearGrid ? "true" : "false"));
				// The full path clears all rows and adds one row per data row inside
				// BeginInit/EndInit. A failing cell is logged with its row and column indices and
				// filling continues. Any other exception stops the loop, but EndInit still runs.
				if (clearGrid) 
                {
                    // Begin the update
                    gridControl1.BeginInit();

                    try
                    {
                        if (clearGrid)
                        {
                            ProXiUtil.Print("RefreshGrid: clearGrid");
                            gridControl1.DataRows.Clear();
                        }

                        int numRows = gridData.Length;
                        DateTime start = DateTime.Now;
                        for (int i = 0; i < numRows; i++)
                        {
                            DataRow r = gridControl1.DataRows.AddNew();
                            try
                            {
                                // update just this row only:
                                // Flash last alarm received if under M Minutes (provided it has a value!)
                                r.BackColor = Color.Transparent;
                                // Same flash rule as in the in-place path, applied to each new
                                // row.
                                String lastAlarmReceived = gridData[i][timeLastAlarmReceivedIdx];
                                if (lastAlarmReceived.Length == 14)
                                {
                                    DateTime l = DbUtil.ParseDate(lastAlarmReceived);
                                    l = _pc.ServerToLocalTime(l);
                                    DateTime now = DateTime.Now;
                                    TimeSpan elapsed = now.Subtract(l);
                                    if (elapsed.TotalMinutes < FLASH_MINUTES)
                                    {
                                        r.BackColor = Color.Yellow;
                                        _currFlashedRows[gridData[i][clientIdIdx]] = (int)1;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                MeldeTo.ProX.ProXiViewer.ProXiUtil.Print(ex);
                            }
                            for (int j = 0; j < total; j++)
                            {
                                String data = gridData[i][j];
                                try
                                {
                                    SetProXiGridDataCell(gridData[i][clientIdIdx],
                                        r.Cells[selectedColumns[j]],
                                        selectedColumns[j],
                                        data,
                                        gridData[i][pxConnectivityIdx],
                                        gridData[i][dateTimeUpdatedIdx],
                                        gridData[i][timeLastAlarmReceivedIdx],
                                        !String.IsNullOrEmpty(gridData[i][lmiHostIDIdx]),
                                        gridData[i][siloNameIdx],
                                        gridData[i][clientAgentTypeIdx]);
                                }
                                catch (Exception ex)
                                {
                                    MeldeTo.ProX.ProXiViewer.ProXiUtil.Print("Bad GridData Row: " + i + " Bad Col: " + j);
                                    MeldeTo.ProX.ProXiViewer.ProXiUtil.Print(ex);
                                }
                            }
                            // Closes editing of the row returned by AddNew once all its cells are
                            // set.
                            r.EndEdit();
                        }
                    }
                    catch (Exception e)
                    {
                        MeldeTo.ProX.ProXiViewer.ProXiUtil.Print(e);
                    }
                    finally
                    {
                        gridControl1.EndInit();
                    }
				}
                ProXiUtil.Print("RefreshGrid: 4 clearGrid=" + (clearGrid ? "true" : "false"));
                // Client ids of the fetched rows, in row order, define which clients the one-shot
                // alarm read covers.
                ArrayList clientIDs = new ArrayList();
                for (int i = 0; i < gridData.Length; i++)
                {
                    String clientId = gridData[i][clientIdIdx];
                    clientIDs.Add(clientId);
                }

                DateTime start_time = DateTime.Now;
                start_time = start_time.AddMinutes(-_viewMinutesBack);
                start_time = _pc.LocalToServerTime(start_time);
                AlarmData[] alarms = new AlarmData[] { };

                try
                {
                    // If this throws, alarms keeps whatever was last assigned: the empty array, or
                    // the one-shot alarms alone when the failure came after they were returned.
                    alarms = GetOneShotAlarms(clientIDs);
                    // The alarms that ended within the time frame follow the one-shot alarms.
                    ArrayList frameAlarms = new ArrayList(alarms);
                    frameAlarms.AddRange(_endedAlarms);
                    alarms = (AlarmData[])frameAlarms.ToArray(typeof(AlarmData));
                }
                catch (Exception ex)
                {
                    MeldeTo.ProX.ProXiViewer.ProXiUtil.Print("Exception in GetAlarm: " + ex);
                }

				Hashtable alarmRecords = new Hashtable();
                ProXiUtil.Print("RefreshGrid: 5 clearGrid=" + (clearGrid ? "true" : "false"));

                // The alarms are folded into clientId -> (grid column -> status). Status is 0 when
                // at least one environmental alarm on that subsystem is not blacked out, 2 when an
                // ended one is not, and the first 0 or 2 wins once set. Status is 1 only when every
                // alarm seen for it is blacked out.
                foreach (AlarmData a in alarms)
                {
                    String clientId = a.ClientId;
                    Hashtable subsystemMap;

                    if (alarmRecords.ContainsKey(clientId))
                    {
                        subsystemMap = (Hashtable)alarmRecords[clientId];
                    }
                    else
                    {
                        subsystemMap = new Hashtable();
                    }

                    foreach (AlarmSubsystemData sub in a.SubsystemData)
                    {
                        // Several subsystem types may map to the same grid column, and then they
                        // share one status entry.
                        String subsystem = SubsystemData.GetGridColumnName(sub.Type);
                        int currSubStatus = -1;
                        if (subsystemMap.ContainsKey(subsystem))
                        {
                            currSubStatus = (int)subsystemMap[subsystem];
                        }
                        if (currSubStatus == 0 || currSubStatus == 2)
                        {
                            continue;
                        }

                        // Worked example for one client column: a blacked-out environmental alarm
                        // sets 1, then an ended alarm that is not blacked out sets 2. A later
                        // environmental alarm that is not blacked out is skipped because 2 is
                        // already set.
                        if (sub.IsBlackedOut)
                            subsystemMap[subsystem] = (int)1;
                        else
                            subsystemMap[subsystem] = a.IsEnvironmental ? (int)0 : (int)2;
                    }
                    // Written back every time, which also stores a map that was new.
                    alarmRecords[clientId] = subsystemMap;
                }


                // now that I have alarms for the grid rows I want
                // go through the existing grid and update the
                // rows accordingly

                if (alarmRecords.Keys.Count > 0)
                {
                    // Rows without a client id, without alarm records, or without the named column
                    // are skipped.
                    foreach (DataRow r in gridControl1.DataRows)
                    {
                        String clientId;
                        String columnName;
                        String currStatus;
                        clientId = (String)(r.Cells[DbConnector.ClientIdColumn].Value);

                        if (clientId == null)
                        {
                            continue;
                        }

                        if (!alarmRecords.ContainsKey(clientId))
                        {
                            continue;
                        }

                        Hashtable subsystems = (Hashtable)alarmRecords[clientId];
                        foreach (Object o in subsystems.Keys)
                        {
                            columnName = (String)o;
                            if (r.Cells.IndexOf(columnName) < 0)
                            {
                                continue;
                            }
                            currStatus = (String)(r.Cells[columnName].Value);
                            // Only a cell still showing AlarmGreen is overlaid, so a non-green
                            // status from the grid data is never replaced. Status 1 gives
                            // AlarmBlueYellow, 2 gives AlarmRedGreen and 0 gives AlarmYellow.
                            if (currStatus.Equals(DbConnector.AlarmGreen))
                            {
                                int blackout = (int)(subsystems[columnName]);
                                // an existing yellow with a new bouts gets blue dot
                                if (blackout == 1)
                                {
                                    r.Cells[columnName].Value = DbConnector.AlarmBlueYellow;
                                }
                                // an alarm that ended within the time frame shows as recovered
                                else if (blackout == 2)
                                {
                                    r.Cells[columnName].Value = DbConnector.AlarmRedGreen;
                                }
                                else
                                {
                                    r.Cells[columnName].Value = DbConnector.AlarmYellow;
                                }
                            }
                        }
                    }
                }

                ProXiUtil.Print("RefreshGrid: 6 clearGrid=" + (clearGrid ? "true" : "false"));
                // Kept so the next refresh can compare row counts and decide between in-place
                // update and refill.
                _prevGridData = gridData;

                ProXiUtil.Print("RefreshGrid: AFTER prevGridData=" + (_prevGridData == null ? "true" : "false"));

				UpdateStatusBar();

				// A client beeps only when its row flashes now but did not flash on the previous
				// refresh. A row that stays yellow over several refreshes beeps once.
				if (BEEP_ON_CHANGE) 
                {
					foreach (String clientId in _currFlashedRows.Keys) 
                    {
						if (!_prevFlashedRows.ContainsKey(clientId))   
                        {
							MeldeTo.ProX.ProXiViewer.ProXiUtil.Print("Beep: " + clientId);
							Beep(clientId);
						}
					}
				}

				// now that we're done processing the current
				// notion of flashed rows move the current rows
				// to previous rows by flip-floping and clearing
				// the old previous one.
				Hashtable tmp = _prevFlashedRows;
				_prevFlashedRows = _currFlashedRows;
				_currFlashedRows = tmp;
				if (this.activeAlarmsOnlyCheckTool.Checked)
				{
					// Called only with "active alarms only" checked, so alarm columns without any
					// non-green cell are hidden.
					HideBlankColumns();
				}
                ProXiUtil.Print("RefreshGrid: 7 clearGrid=" + (clearGrid ? "true" : "false"));
                // Runs after a successful refresh and, below, after an exception caught here.
                FilterMainGrid();
				return clearGrid;
			} 
            catch (Exception x) 
            {
				// Any failure is logged and the method falls through to filter the grid and return
				// false.
				MeldeTo.ProX.ProXiViewer.ProXiUtil.ConsolePrint(x);
			}
            FilterMainGrid();
			return false;
		}

        private void DumpSelectedDevices(string msg)
        {
        }

		/// <summary>
		/// Only touches columns from the user's own list that exist in the grid and are alarm
		/// columns. With the box unchecked they are all shown. Otherwise a column is visible only
		/// if some row has a non-green value, so with zero rows every such column is hidden.
		/// </summary>
		private void HideBlankColumns() 
        {
			try 
            {
				gridControl1.BeginInit();

				foreach (String selectedColumn in _selectedColumns) 
                {
					if (gridControl1.Columns[selectedColumn] == null) continue;
					if (!ProXiUtil.IsAlarmColumn(selectedColumn)) continue;

					if (!activeAlarmsOnlyCheckTool.Checked) 
                    {
						gridControl1.Columns[selectedColumn].Visible = true;
						continue;
					}

					// first check if the column contains any alarms
					// if so then hide the column
					bool hasAlarm = false;
					foreach (DataRow r in gridControl1.DataRows) 
                    {
						String status = (String) r.Cells[selectedColumn].Value;
						if (!status.Equals(DbConnector.AlarmGreen)) 
                        {
							hasAlarm = true;
							break;
						}
					}
					try 
                    {
						gridControl1.Columns[selectedColumn].Visible = hasAlarm;
					} 
                    catch (Exception x) 
                    {
						MeldeTo.ProX.ProXiViewer.ProXiUtil.Print(x);
						MeldeTo.ProX.ProXiViewer.ProXiUtil.Print(x.StackTrace);
					}
				}
			} 
            finally 
            {
				gridControl1.EndInit();
			}
		}

        
        /// <summary>
        /// Returns the current _oneshot snapshot, which is the result of the last completed read,
        /// not of a read started here. Within ONESHOT_MINTHRESH seconds of the last start it
        /// returns at once. Otherwise, if no read is running, it clears the collection list, starts
        /// an asynchronous read with this form as consumer, and fetches ended alarms synchronously
        /// into _endedAlarms.
        /// </summary>
        private AlarmData[] GetOneShotAlarms(ArrayList clientIDs)
        {
            // throttle one shot retrieval
            DateTime datetime = DateTime.Now;
            // The start time is recorded only when a read job starts. While a job is still
            // running, each call past the threshold reaches the in-progress message instead.
            if (datetime.AddSeconds(-ONESHOT_MINTHRESH) < _lastOneShotSnapShotTaken)
            {
                lock (_oneshot)
                {
                    return _oneshot;
                }
            }
            DateTime start_time = datetime;
            start_time = start_time.AddMinutes(-_viewMinutesBack);
            start_time = _pc.LocalToServerTime(start_time);
            try
            {
                MeldeTo.ProX.ProXiViewer.ProXiUtil.Print("Taking new ONE SHOT timeline");
				if (_oneshotReadJob == null)
				{

					// Cleared before the job starts, so the callbacks collect only alarms from
					// this read.
					lock (_oneshotAlarmList)
					{
						// make sure any leftovers in the alarm list are cleared
						_oneshotAlarmList.Clear();
					}

					// allow the read job to call back an event
					// causing a grid refresh with the new values
					_oneshotReadJob = _pc.BeginGetAlarm(this, clientIDs, start_time, false, DbUtil.NOT_SET, DbUtil.NOT_SET, true, false, -1);
					_lastOneShotSnapShotTaken = datetime;
					// The alarms that ended within the time frame are read with the same throttle.
					_endedAlarms = _pc.GetResolvedAlarm(null, null, UserManager.GetCustomerID(), start_time, DbUtil.NOT_SET, false);
				} else
				{
					MeldeTo.ProX.ProXiViewer.ProXiUtil.Print("**** OneShot ReadJob already in progress");
				}
            }
            catch (Exception ex)
            {
                MeldeTo.ProX.ProXiViewer.ProXiUtil.Print("Exception in GetAlarm: " + ex);
            }

            lock (_oneshot)
            {
                return _oneshot;
            }
        }

		#region IAlarmConsumer Members

		/// <summary>
		/// May be called several times during one read; batches accumulate in _oneshotAlarmList
		/// under its lock until OnReadDone publishes them.
		/// </summary>
		public void OnAlarmReceived(AlarmData[] alarms, DiagnosticData[] diags)
		{
            MeldeTo.ProX.ProXiViewer.ProXiUtil.Print("MainForm.OnAlarmReceived Called!");
            
            lock (_oneshotAlarmList)
            {
                MeldeTo.ProX.ProXiViewer.ProXiUtil.Print("... alarms received: " + alarms.Length);

				for (int i = 0; i < alarms.Length; i++)
				{
					_oneshotAlarmList.Add(alarms[i]);
				}
            }
		}

		/// <summary>
		/// Stops and clears the job so the next call to GetOneShotAlarms past the throttle can
		/// start a new read. It then turns the collected list into the new snapshot and sets
		/// refreshGridNow so the snapshot can be shown.
		/// </summary>
		public void OnReadDone(Exception error)
		{
            lock (_oneshot)
            {
				lock (_oneshotAlarmList)
				{
					MeldeTo.ProX.ProXiViewer.ProXiUtil.Print("MainForm.OnReadDone (oneshot alarms)");
					_oneshotReadJob.Stop();
					_oneshotReadJob = null;
					_oneshot = null;
					_oneshot = (AlarmData[])_oneshotAlarmList.ToArray(typeof(AlarmData));
				}
            }
            refreshGridNow = true;
		}

		#endregion


		/// <summary>
		/// A limited view shows only the limit filter text. Otherwise the totals are stored in
		/// _total and _alarming and drive the progress bar. For example, 3 alarming of 12 shows
		/// "3/12 Clients Impacted", and a total of 1 drops the plural.
		/// </summary>
		protected void UpdateStatusBar() 
        {
			if (UserManager.ViewIsLimited()) 
            {
				impactMsgPanel.Text = UserManager.LimitFilter();
			} 
            else 
            {
				int total = _pc.GetTotClients();
				int alarming = _pc.GetNumClientsWithAlarms();

				// Store internally for update if filtered results not last refreshed
				_total = total;
				_alarming = alarming;

				// now update the progress bar:
				impactPanel.Minimum = 0;
				impactPanel.Maximum = total;
				impactPanel.Value = alarming;
				impactMsgPanel.Text = alarming + "/" + total + " Client" + (total == 1 ? "" : "s") + " Impacted";
			}
		}

	}
}
