/*
 * Builds the alarm tab and the dashboard figures for the main form. loadAlarmListTab fetches
 * alarms through _pc, filters them by allowed systems, the device limiter and the
 * hide-marked-normal box, and splits them into active and deferred lists by matching each alarm's
 * subsystems against the server's deferrals. SetAlarmGridDataCell writes one grid row per alarm.
 * _newAlarms and _deferredAlarms hold the alarms in the same order as the rows of the two grids,
 * and the double-click handlers, GetSelectAlarmsFromAlarmList and ClearAlarms map selected rows
 * back to alarms by that position, so they depend on an earlier load. refreshDashboard separately
 * tallies per-client indicator columns into counts, capped client lists and per-group tables for
 * the dashboard, radar and ticker tools.
 */
using System;
using System.Drawing;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Drawing.Printing;



using Xceed.SmartUI;
using Xceed.SmartUI.Controls;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.Grid;
using Xceed.Grid.Collections;
using Xceed.Grid.Editors;
using Xceed.Chart;
using Xceed.Editors;
using Xceed.Chart.Core;

using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer.Tools;
using MeldeTo.Util;

// ASSUMES:
// 1. _pc has been initialized - IT MUST BE FIRST or this will blow
// 2. UserManager.SetLoggedInUser(loginResponse); has been called

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Main UI Form Class
	/// </summary>
	public partial class MainUIForm : System.Windows.Forms.Form, MeldeTo.ProX.Common.Db.IAlarmConsumer
	{
        #region Private Methods
        
        /// <summary>
        /// Attaches the double-click handlers to each cell of the two grids' data row templates, so
        /// rows created from those templates carry them. The delegates are created once and kept in
        /// fields. Each handler is removed before it is added, which leaves exactly one
        /// subscription per cell, so calling this more than once does not make one double click
        /// open two forms.
        /// </summary>
        private void initGridHandlers() 
        {
            if(this._alarmGridDoubleClick == null)
            { 
                this._alarmGridDoubleClick = new System.EventHandler(this.alarmGridControl_DoubleClick); 
            }
            
            if(this._deferGridDoubleClick == null)
            { 
                this._deferGridDoubleClick = new System.EventHandler(this.deferGridControl_DoubleClick); 
            }
            
            // BeginInit and EndInit bracket the template changes so the grid takes them as one
            // batch; the deferred grid below is handled the same way.
            this.alarmGridControl.BeginInit();
            
            foreach(object obj in ((Xceed.Grid.CellRow)this.alarmGridControl.DataRowTemplate).Cells)
            {
                Xceed.Grid.DataCell cell = (Xceed.Grid.DataCell)obj;
                //set alarm double click handler
                cell.DoubleClick -= this._alarmGridDoubleClick;
                cell.DoubleClick += this._alarmGridDoubleClick;
            }
            
            this.alarmGridControl.EndInit();
            
            this.deferGridControl.BeginInit();
            
            foreach(object obj in ((Xceed.Grid.CellRow)this.deferGridControl.DataRowTemplate).Cells)
            {
                Xceed.Grid.DataCell cell = (Xceed.Grid.DataCell)obj;
                //set deferred alarm handler
                cell.DoubleClick -= this._deferGridDoubleClick;
                cell.DoubleClick += this._deferGridDoubleClick;
            }
            
            this.deferGridControl.EndInit();
        }
        
        /// <summary>Loads the alarm list tab.</summary>
        public void loadAlarmListTab()
        {
            // Honors the dirty flag, so nothing is fetched again unless something has marked the
            // list dirty.
            this.loadAlarmListTab(false);            
        }
        
        /// <summary>
        /// Rebuilds both alarm grids when the list is dirty or overrideDirty is true; otherwise
        /// only the column viewers and date sort are applied again. Callers that have just changed
        /// alarms, such as ClearAlarms, pass true so the grids reload even when the flag is already
        /// clear.
        /// </summary>
        public void loadAlarmListTab(bool overrideDirty)
        {
            // Severity uses the icon viewer and Date uses the date viewer on both grids, with the
            // newest alarms first; this runs on every call, dirty or not.
            this.alarmGridControl.Columns["Severity"].CellViewer = this.gIconSeverityViewer;
            this.alarmGridControl.Columns["Date"].CellViewer = this.gDateViewer;
            this.alarmGridControl.Columns["Date"].SortDirection = Xceed.Grid.SortDirection.Descending;
            
            this.deferGridControl.Columns["Severity"].CellViewer = this.gIconSeverityViewer;
            this.deferGridControl.Columns["Date"].CellViewer = this.gDateViewer;
            this.deferGridControl.Columns["Date"].SortDirection = Xceed.Grid.SortDirection.Descending;
            
            if (this._alarmListDirty || overrideDirty)
            {
                // The flag is cleared before any fetch. An early return below, for no clients or a
                // failed GetAlarm, leaves the tab marked clean with its old rows until something
                // sets the flag again or overrideDirty is passed.
                this._alarmListDirty = false;

                System.Collections.ArrayList clients = this.GetCurrentClientsList();
                // With no current clients the method stops here, and both grids and both alarm
                // lists keep whatever they held.
                if (clients == null || clients.Count == 0)
                {
                    return;
                }
                
                System.Collections.ArrayList newClients = new System.Collections.ArrayList();
                // A null table means the user has no system restriction, and the full client list
                // is used. Otherwise only clients whose id is a key in the table are queried. If
                // none match, GetAlarm is still called, with an empty list.
                System.Collections.Hashtable allowedSystems = UserManager.GetAllowedSystems();
                if (allowedSystems == null)
                {
                    newClients = clients;
                }
                else
                {
                    foreach (string clientId in clients)
                    {
                        if (allowedSystems.ContainsKey(clientId))
                        {
                            newClients.Add(clientId);
                        }
                    }
                }

                DateTime t1 = System.DateTime.Now;
                
                // used to clean deferred alarms that are no longer around
                this._alarmList = new MeldeTo.ProX.Common.Data.AlarmData[0];
                
                // If GetAlarm or the merge throws, the catch returns with the grids untouched.
                // When GetAlarm itself fails, _alarmList stays the empty array set just above.
                try
                {
                    this._alarmList = this._pc.GetAlarm(
                        newClients,
                                DbUtil.NOT_SET,
                                true,
                                DbUtil.NOT_SET,
                                DbUtil.NOT_SET, false, -1);
                    
                    // The monitor on the _oneshot array is held while it is read and copied, and
                    // it is released in finally even if the copy throws. One-shot alarms go after
                    // the fetched ones, so 40 fetched plus 2 one-shot give a 42-entry _alarmList.
                    System.Threading.Monitor.Enter(this._oneshot);
                    try
                    {
                        // With no one-shot alarms the merge is skipped and the fetched array is
                        // kept as it is.
                        if (this._oneshot.Length > 0)
                        {
                            ArrayList temp = new ArrayList();
                            temp.AddRange(_alarmList);
                            temp.AddRange(_oneshot);
                            _alarmList = (AlarmData[])temp.ToArray(typeof(AlarmData));
                        }
                    }
                    finally
                    {
                    System.Threading.Monitor.Exit(this._oneshot);
                    }
                    
                }        
                catch (Exception)
                {
                    return;
                }


                DateTime t2 = System.DateTime.Now;
                // The elapsed time of fetch and merge, and the alarm count, go to the debug print
                // only.
                ProXiUtil.Print("GetAlarm: Time: " + t2.Subtract(t1));
                ProXiUtil.Print("---> Total Alarms Retrieved: " + this._alarmList.Length);

                DeferredAlarm[] deferredAlarms = this._pc.GetDeferredAlarms();
                ProXiUtil.Print("---> Total Deferred Alarms: " + deferredAlarms.Length);
                
                // Both tables are keyed by the client id and the subsystem joined with a vertical
                // bar. A later deferral with the same key overwrites an earlier one, so only the
                // last end time and reason for each client and subsystem pair remain.
                System.Collections.Hashtable deferredClientIds = new System.Collections.Hashtable();
                System.Collections.Hashtable deferredReasons = new System.Collections.Hashtable();
                for (int i = 0; i < deferredAlarms.Length; i++)
                {
                    ProXiUtil.Print("" + i + ") DEFERRED ALARM: " + deferredAlarms[i].ClientId + " endTime=" + deferredAlarms[i].EndTime + " reason=" + deferredAlarms[i].Reason);
                    
                    string clientId = deferredAlarms[i].ClientId;
                    SubsystemType subsytsem = deferredAlarms[i].Subsystem;
                    string key = clientId + "|" + subsytsem;
                    deferredClientIds[key] = deferredAlarms[i].EndTime;
                    deferredReasons[key] = deferredAlarms[i].Reason;
                }
                
                // _newAlarms and _deferredAlarms are replaced rather than cleared, so the handlers
                // read the lists that match the grids built below.
                this._newAlarms = new System.Collections.ArrayList();
                this._deferredAlarms = new System.Collections.ArrayList();
                System.Collections.ArrayList endTimes = new System.Collections.ArrayList();
                System.Collections.ArrayList reasons = new System.Collections.ArrayList();
                System.Collections.ArrayList blackedOuts = new System.Collections.ArrayList();
                int numBlackedOut = 0;
                
                for (int i = 0; i < this._alarmList.Length; i++)
                {
                    // An alarm counts as deferred only if every one of its subsystems has a
                    // deferral. The end time and reason shown come from the subsystem whose
                    // deferral ends first. An alarm with no subsystems leaves the flag true and is
                    // listed as deferred, with an empty reason and DateTime.MaxValue as its end
                    // time.
                    bool allSubsystemsAreDeferred = true;
                    string reason = "";
                    System.DateTime lowestEndTime = System.DateTime.MaxValue;
                    string blackedOutReason = "";
                    
                    MeldeTo.ProX.Common.Data.AlarmData alarm = this._alarmList[i];
                    
                    // When the device limiter list has entries, alarms from clients that are not
                    // in it are skipped. A null or empty limiter lets every client through.
                    if( _alarmDeviceLimiter != null 
                        && _alarmDeviceLimiter.Count > 0 
                        && _alarmDeviceLimiter.IndexOf( alarm.ClientId ) < 0 )
                        { continue; }

                        // HIDE MARKED NORMALS
                        if (hideMarkedNormalCheckBox.Checked && alarm.IsBlackedOut)
                    {
                        continue;
                    }
                    
                    // numBlackedOut counts every blacked-out alarm that passes the filters above,
                    // before the loop below decides which grid the alarm goes to.
                    if(alarm.IsBlackedOut) numBlackedOut++;
                        
                    foreach( MeldeTo.ProX.Common.Data.SubsystemData subsystemData in alarm.SubsystemData )
                    {
                        SubsystemType subsystem = subsystemData.Type;
                        
                        string clientId = alarm.ClientId;
                        string key = clientId + "|" + subsystem;
                        // The first subsystem without a deferral ends the scan, so a single
                        // undeferred subsystem puts the whole alarm in the active grid.
                        if(!deferredClientIds.ContainsKey(key))
                        {
                            allSubsystemsAreDeferred = false;
                            break;
                        }
                        
                        System.DateTime endTime = (System.DateTime)deferredClientIds[key];
                        // Keeps the earliest end time and its reason. Deferrals ending at 10:00
                        // with reason x and at 09:00 with reason y give 09:00 and y. With equal
                        // times the subsystem seen first wins, because the test is strictly less
                        // than.
                        if(endTime.CompareTo(lowestEndTime) < 0)
                        {
                            lowestEndTime = endTime;
                            reason = (string)deferredReasons[key];
                        }
                    }
                    
                    // reasons and endTimes are appended in step with _deferredAlarms, so index j
                    // in the deferred-grid loop reads the values that belong to the j-th deferred
                    // alarm.
                    if(allSubsystemsAreDeferred)
                    {
                        this._deferredAlarms.Add(alarm);
                        reasons.Add(reason);
                        endTimes.Add(lowestEndTime);
                    }
                    else
                    {
                        this._newAlarms.Add(alarm);
                    }
                }
                
                // Fetched once and passed to every SetAlarmGridDataCell call to turn client ids
                // into computer names.
                Hashtable clientNameHash = this._pc.GetClientIdtoClientNameLookup();

                try 
                {
                    //add not deferred alarms to the alarm grid
                    this.alarmGridControl.BeginInit();
                    
                    // Rows are added in _newAlarms order, which lets the double-click handler and
                    // GetSelectAlarmsFromAlarmList map a row's position in DataRows back to its
                    // alarm.
                    this.alarmGridControl.DataRows.Clear();
                    foreach(object obj in this._newAlarms)
                    {
                        MeldeTo.ProX.Common.Data.AlarmData alarm = (MeldeTo.ProX.Common.Data.AlarmData)obj;
                        Xceed.Grid.DataRow row = this.alarmGridControl.DataRows.AddNew();
                        
                        row.Height = 30;
                        
                        // colorCode is false here, so the severity cell gets a light gray
                        // background instead of a severity color.
                        SetAlarmGridDataCell(row, alarm, false, clientNameHash);
                        
                        ((Xceed.Grid.CellRow)row).EndEdit();
                    }
                }
                finally 
                {
                    // EndInit sits in finally so the grid leaves init mode even when filling a row
                    // throws.
                    this.alarmGridControl.EndInit();
                }
                
                // Counts blacked-out alarms in the deferred grid only, for the deferred label.
                int numDeferredBlackedOut = 0;
                try 
                {
                    //add the deferred alarms to the deferred alarm grid
                    this.deferGridControl.BeginInit();
                    
                    this.deferGridControl.DataRows.Clear();
                    int j = 0;
                    foreach(object obj in this._deferredAlarms)
                    {
                        MeldeTo.ProX.Common.Data.AlarmData alarm = (MeldeTo.ProX.Common.Data.AlarmData)obj;
                        if(alarm.IsBlackedOut) numDeferredBlackedOut++;
                        
                        Xceed.Grid.DataRow row = this.deferGridControl.DataRows.AddNew();
                        
                        row.Height = 30;
                        
                        SetAlarmGridDataCell(row, alarm, false, clientNameHash);
                        
                        //add deferred time and reason as columns
                        Xceed.Grid.Cell cell;
                        
                        // Reason and Deferred are columns present only in the deferred grid. The
                        // end time is converted from server to department time and stored as text,
                        // which deferGridControl_DoubleClick later reads back and passes on.
                        cell = ((Xceed.Grid.CellRow)row).Cells["Reason"];
                        cell.Value = (string)reasons[j];
                        
                        cell = ((Xceed.Grid.CellRow)row).Cells["Deferred"];
                        System.DateTime endTime = this._pc.ServerToDepartmentTime((System.DateTime)endTimes[j]);
                        cell.Value = endTime.ToString();
                        
                        j+=1;
                        
                        ((Xceed.Grid.CellRow)row).EndEdit();
                    }
                } 
                finally 
                {
                    this.deferGridControl.EndInit();
                }
                // The active label shows the alarms not marked normal and, if there are any marked
                // normal, their number in brackets. 10 rows with numBlackedOut 2 give "8  (2
                // marked as normal)"; with 0 the label reads just 10.
                if(numBlackedOut > 0)
                {
                    this.numActiveAlarmLabel.Text = "" + (this._newAlarms.Count - numBlackedOut) + "  (" + numBlackedOut + " marked as normal)";                    
                } 
                else 
                { 
                    this.numActiveAlarmLabel.Text = "" + (this._newAlarms.Count - numBlackedOut); 
                }
                
                // The deferred label uses the same layout with numDeferredBlackedOut: 5 deferred
                // rows with 1 blacked out show "4  (1 marked as normal)".
                if(numDeferredBlackedOut > 0)
                {
                    this.numDeferredAlarmLabel.Text = "" + (this._deferredAlarms.Count - numDeferredBlackedOut) + "  (" + numDeferredBlackedOut + " marked as normal)";                    
                } 
                else 
                { 
                    this.numDeferredAlarmLabel.Text = "" + (this._deferredAlarms.Count - numDeferredBlackedOut); 
                }
            }
        }
        
		/// <summary>
		/// Fills one grid row from an alarm: client id, customer name from _customerLookup,
		/// computer name, creation date, alarm text, severity and assigned user. A missing lookup
		/// falls back to an empty customer, or to the client id as the computer name. With
		/// colorCode the severity cell is colored by level; without it, light gray. A blacked-out
		/// alarm's row is then drawn black on deep sky blue. The caller ends the row edit.
		/// </summary>
		protected void SetAlarmGridDataCell(Xceed.Grid.DataRow row, AlarmData alarm, bool colorCode, System.Collections.Hashtable clientNameHash)
		{
            Xceed.Grid.Cell cell = ((Xceed.Grid.CellRow)row).Cells[MeldeTo.ProX.Common.Db.DbConnector.ClientIdColumn];
            cell.Value = alarm.ClientId;
            
            cell = ((Xceed.Grid.CellRow)row).Cells["Customer"];
            
            if(this._customerLookup.ContainsKey(alarm.ClientId))
                cell.Value = (string)this._customerLookup[alarm.ClientId];
            else
                cell.Value = "";
            
            cell = ((Xceed.Grid.CellRow)row).Cells["Computer"];
            
            // clientName is also passed to AlarmStringBody, so the alarm text uses the same name
            // shown in the Computer column.
            string clientName = "";
            if(clientNameHash.ContainsKey(alarm.ClientId)) {
                clientName = (string)clientNameHash[alarm.ClientId];
                cell.Value = (string)clientNameHash[alarm.ClientId];
            } else {
                clientName = alarm.ClientId;
                cell.Value = alarm.ClientId;
            }
            
            cell = ((Xceed.Grid.CellRow)row).Cells["Date"];
            
            // Creation time is converted to department time and stored as its file-time count of
            // 100-nanosecond intervals since 1601, as text. The Date column's viewer, set in
            // loadAlarmListTab, is applied to it.
            DateTime alarmCreationTime = this._pc.ServerToDepartmentTime(alarm.CreationTime);
            cell.Value = alarmCreationTime.ToFileTimeUtc().ToString();
            
            cell = ((Xceed.Grid.CellRow)row).Cells["Alarm"];
            // SANITY: malformed alarm data can make the alarm text fail to build.
            // To keep the program from halting, print the offending alarm ID and continue.
            try
            {
                // If building the text fails, the Alarm cell keeps the value it already had and
                // the remaining columns are still filled in.
                cell.Value = alarm.AlarmStringBody(clientName, this._pc.DepartmentToServerTimeOffset);
            }
            catch (System.Exception e)
            {
                ProXiUtil.Print("EXCEPTION: AlarmID=" + alarm.AlarmId);
                ProXiUtil.Print(e);
            }
            // The severity string is compared case-sensitively with critical and warning below.
            // Any other value gets the information background with white text.
            string severity = alarm.GetSeverityString();
            cell = ((Xceed.Grid.CellRow)row).Cells["Severity"];
            cell.Value = severity;
            
            if (colorCode)
			{
                Color backgroundColor = ColorUtil.INFORMATION;
                Color foregroundColor = Color.White;
                if (severity.Equals("critical"))
                {
                    backgroundColor = ColorUtil.CRITICAL;
                    foregroundColor = Color.White;
                }
                else if (severity.Equals("warning"))
                {
                    backgroundColor = ColorUtil.WARNING;
                    foregroundColor = Color.Black;
                }
                
                cell.BackColor = backgroundColor;
                cell.ForeColor = foregroundColor;
            }
            else
                cell.BackColor = Color.LightGray;
            
            cell = ((Xceed.Grid.CellRow)row).Cells["Assigned"];

            cell.Value = alarm.AssignedUserId;
            
            // if the alarm is blacked out, then hilight the display
            if(alarm.IsBlackedOut)
            {
                // Row colors are set after every cell is filled, only for blacked-out alarms.
                row.ForeColor = Color.Black;
                row.BackColor = Color.DeepSkyBlue;
            }
        }
        
        /// <summary>
        /// After the user confirms, with Cancel as the default button, each selected active alarm
        /// is cleared through _pc one at a time. The tab is then reloaded with overrideDirty true
        /// so the grid shows the server's state. Selection comes from the active grid only, so
        /// deferred alarms are not cleared here. The wait cursor shows while this runs.
        /// </summary>
        private void ClearAlarms(object sender, EventArgs e)
        {
            if( MessageBox.Show( this,
            "If an alarm is still persisting, clearing the alarm may give a false impression that the alarm is not longer occurring. Clear selected alarms?",
            "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ).Equals( DialogResult.OK ) )
            {
                this.Cursor = Cursors.WaitCursor;
                AlarmData[] alarms = this.GetSelectAlarmsFromAlarmList();
            
                foreach( AlarmData alarm in alarms )
                {	
                    this._pc.ClearAlarm( alarm );
                }
                
                loadAlarmListTab(true);
                this.Cursor = Cursors.Default;
            }
        }

        
        /// <summary>
        /// With several rows selected, the client ids of every selected cell row go to an
        /// AlarmsForm covering _viewMinutesBack. With exactly one, the row's position in DataRows
        /// picks the alarm from _newAlarms and opens a WorkAlarmForm with no deferral reason or end
        /// time. With no selection nothing happens. Errors building either form are shown in an
        /// error dialog.
        /// </summary>
        private void alarmGridControl_DoubleClick(object sender, System.EventArgs e)
        {
            Xceed.Grid.Collections.SelectedRowList selectedRows = this.alarmGridControl.SelectedRows;
            
            if(selectedRows.Count > 1)
            {
                System.Collections.ArrayList clientIds = new System.Collections.ArrayList();
                
                // A client id is added once per selected row, so two alarms from the same client
                // add that id twice.
                foreach(Xceed.Grid.Row obj in this.alarmGridControl.SelectedRows)
                {
                    if(obj is Xceed.Grid.CellRow)
                    {
                        Xceed.Grid.CellRow row = (Xceed.Grid.CellRow)(object)obj;
                        Xceed.Grid.Cell cell = row.Cells[MeldeTo.ProX.Common.Db.DbConnector.ClientIdColumn];
                        clientIds.Add(cell.Value);
                    }
                }
                try
                {
                    AlarmsForm newForm = new AlarmsForm(this._pc, clientIds, this._viewMinutesBack);
                    newForm.Show();
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error in Alarm History Form", ex);	
                }
                
                clientIds = null;
            }
            else if(selectedRows.Count == 1)
            {
                int selectedIndex = -1;
                if(selectedRows[0] is Xceed.Grid.DataRow) {
                    selectedIndex = ((Xceed.Grid.Collections.ReadOnlyDataRowList)this.alarmGridControl.DataRows).IndexOf((Xceed.Grid.DataRow)(object)selectedRows[0]);
                } 
                
                MeldeTo.ProX.Common.Data.AlarmData alarm = (MeldeTo.ProX.Common.Data.AlarmData)this._newAlarms[selectedIndex];
                try
                {      
                    MeldeTo.ProX.ProXiViewer.WorkAlarmForm newForm = new WorkAlarmForm(this._pc, alarm, null, null);
                    // SetMainUIForm gives the work form a reference back to this form before it is
                    // shown.
                    newForm.SetMainUIForm(this);
                    
                    newForm.Show();
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error in Work Alarms Form", ex);
                }
            }
        }
        
        /// <summary>
        /// Returns the active-grid alarms for the selected rows, in selection order, by finding
        /// each selected DataRow's position and reading _newAlarms at that index. Rows that are not
        /// DataRows, or are not found, are skipped. Any exception is printed, and if it happens
        /// before the result array is built the empty array from the start is returned.
        /// </summary>
        protected MeldeTo.ProX.Common.Data.AlarmData[] GetSelectAlarmsFromAlarmList()
        {
            MeldeTo.ProX.Common.Data.AlarmData[] returnArray = new MeldeTo.ProX.Common.Data.AlarmData[0];
            try
            {
                Xceed.Grid.Collections.SelectedRowList rowList = this.alarmGridControl.SelectedRows;
                
                System.Collections.ArrayList retValue = new System.Collections.ArrayList();
                
                foreach (Xceed.Grid.Row obj in this.alarmGridControl.SelectedRows)
                {
                    int selectedIdx = -1;
                    
                    // Only a DataRow comes from the Grid
                    if( obj is Xceed.Grid.DataRow )
                    {
                        selectedIdx = ((Xceed.Grid.Collections.ReadOnlyDataRowList)this.alarmGridControl.DataRows).IndexOf((Xceed.Grid.DataRow)(object)obj);
                    } 
                    
                    if(selectedIdx >= 0)
                        retValue.Add((AlarmData)this._newAlarms[selectedIdx]);
                }
                
                // Copies the collected alarms into a typed array sized to the number found.
                returnArray = new MeldeTo.ProX.Common.Data.AlarmData[retValue.Count];
                int idx = 0;
                
                foreach(MeldeTo.ProX.Common.Data.AlarmData alarm in retValue)
                {	
                    returnArray[idx] = alarm;
                    idx++;
                }
            }
            catch (Exception e)
            {
                // NOTHING FOUND.
                ProXiUtil.Print(e);
            }
            
            return returnArray;
        }


        /// <summary>
        /// Works like alarmGridControl_DoubleClick, but on the deferred grid. For a single row it
        /// picks the alarm from _deferredAlarms by the row's position. It also reads the Reason and
        /// Deferred texts written by loadAlarmListTab and passes them to WorkAlarmForm.
        /// </summary>
        private void deferGridControl_DoubleClick(object sender, System.EventArgs e)
        {
            Xceed.Grid.Collections.SelectedRowList selectedRows = this.deferGridControl.SelectedRows;
            
            if(selectedRows.Count > 1)
            {
                System.Collections.ArrayList clientIds = new System.Collections.ArrayList();
                
                foreach(Xceed.Grid.Row obj in this.deferGridControl.SelectedRows)
                {
                    if(obj is Xceed.Grid.CellRow)
                    {
                        Xceed.Grid.CellRow row = (Xceed.Grid.CellRow)(object)obj;
                        Xceed.Grid.Cell cell = row.Cells[MeldeTo.ProX.Common.Db.DbConnector.ClientIdColumn];
                        clientIds.Add(cell.Value);
                    }
                }
                try
                {
                    AlarmsForm newForm = new AlarmsForm(this._pc, clientIds, this._viewMinutesBack);
                    newForm.Show();
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error in Alarm History Form", ex);	
                }
                
                clientIds = null;
            }
            else if(selectedRows.Count == 1)
            {
                int selectedIndex = -1;
                if(selectedRows[0] is Xceed.Grid.DataRow) {
                    selectedIndex = ((Xceed.Grid.Collections.ReadOnlyDataRowList)this.deferGridControl.DataRows).IndexOf((Xceed.Grid.DataRow)(object)selectedRows[0]);
                } 
                
                // The Deferred cell holds the end time that loadAlarmListTab converted to
                // department time and formatted as text, so it is passed on as a string.
                Xceed.Grid.Cell cell = ((Xceed.Grid.CellRow)(Xceed.Grid.DataRow)(object)selectedRows[0]).Cells["Reason"];
                string reason = (string)cell.Value;
                cell = ((Xceed.Grid.CellRow)(Xceed.Grid.DataRow)(object)selectedRows[0]).Cells["Deferred"];
                string endTime = (string)cell.Value;
                
                MeldeTo.ProX.Common.Data.AlarmData alarm = (MeldeTo.ProX.Common.Data.AlarmData)this._deferredAlarms[selectedIndex];
                try
                {
                    MeldeTo.ProX.ProXiViewer.WorkAlarmForm newForm = new WorkAlarmForm(this._pc, alarm, reason, endTime);
                    newForm.SetMainUIForm(this);
                    newForm.Show();
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error in Work Alarm Form", ex);
                }
            }
        }
        

        /// <summary>
        /// Fetches one row per client holding indicator columns and a grouping column. Each client
        /// is tallied into one side of five pairs: network online or offline, rebooted or not,
        /// latency ok or alarmed, environment ok or alarmed (columns 4 and 5), and real-time data
        /// ok or alarmed (columns 6 to 10). A column counts as alarmed only when it equals
        /// DbConnector.AlarmRed. For each pair the method keeps a count, a capped list of client
        /// ids and a per-group count table.
        /// </summary>
        public void refreshDashboard() 
        {
            // Each combo contributes the empty string when nothing is selected or the selected
            // item has no text.
            string filterBy = "";
            
            if(viewComboBoxTool.SelectedItem != null && viewComboBoxTool.SelectedItem.Text != null)
                filterBy = viewComboBoxTool.SelectedItem.Text;

            string filter = "";
            
            if(filterComboBoxTool.SelectedItem != null && filterComboBoxTool.SelectedItem.Text != null)
                filter = filterComboBoxTool.SelectedItem.Text;
            
            string filterLimit = "";
            
            if(filterLimitComboBoxTool.SelectedItem != null && filterLimitComboBoxTool.SelectedItem.Text != null)
                filterLimit = filterLimitComboBoxTool.SelectedItem.Text;
            
            // The column order fixes the indexes read below: 0 is the client id, 1 to 10 are the
            // indicator columns and 11 is the grouping column.
            string[] cols = new string[12];
            cols[0] = MeldeTo.ProX.Common.Db.DbConnector.ClientIdColumn;
            cols[1] = MeldeTo.ProX.Common.Db.DbConnector.NetworkAlarmIndicatorColumn;
            cols[2] = MeldeTo.ProX.Common.Db.DbConnector.RebootAlarmIndicatorColumn;
            cols[3] = MeldeTo.ProX.Common.Db.DbConnector.WanAlarmIndicatorColumn;
            cols[4] = MeldeTo.ProX.Common.Db.DbConnector.ApplicationChangeAlarmIndicatorColumn;
            cols[5] = MeldeTo.ProX.Common.Db.DbConnector.ProfileChangeAlarmIndicatorColumn;
            cols[6] = MeldeTo.ProX.Common.Db.DbConnector.ApplicationCrashAlarmIndicatorColumn;
            cols[7] = MeldeTo.ProX.Common.Db.DbConnector.CpuAlarmIndicatorColumn;
            cols[8] = MeldeTo.ProX.Common.Db.DbConnector.MemoryAlarmIndicatorColumn;
            cols[9] = MeldeTo.ProX.Common.Db.DbConnector.DiskAlarmIndicatorColumn;
            cols[10] = MeldeTo.ProX.Common.Db.DbConnector.TemperatureAlarmIndicatorColumn;
            
            // The filter combo names the grouping column after a "By " prefix, so "By Customer"
            // becomes Customer, and that name is requested as column 11.
            if(filter.StartsWith("By ")) filter = filter.Substring(3); // Remove the "By "
            cols[11] = filter;
            
            string[][] data;
            // For a user with a limited view, the filter and limit come from UserManager instead
            // of the combo selections. The second argument is 0 when the active-alarms-only box is
            // checked and -1 otherwise.
            if(UserManager.ViewIsLimited())
            {
                data = this._pc.GetGridData(cols, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), false);
            }
            else
            {
                data = this._pc.GetGridData(cols, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, filter, filterLimit, UserManager.GetCustomerID(), false);
            }
            
            // Each per-column counter counts clients with that one column red. The group tables
            // below are held in fields and replaced with new empty tables on every call, so counts
            // never carry over from an earlier refresh.
            int systemSettingsChanged = 0;
            int rebooted = 0;
            int guiChanged = 0;
            int profileChanged = 0;
            int appCrashed = 0;
            int cpuAlarm = 0;
            int memAlarm = 0;
            int diskAlarm = 0;
            int tempAlarm = 0;

            // #1
            this.group_online = new Hashtable();
            this.group_offline = new Hashtable();

            // #2
            this.group_notrebooted = new Hashtable();
            this.group_rebooted = new Hashtable();

            // #3
            this.group_latencyok = new Hashtable();
            this.group_latencyalarm = new Hashtable();

            // #4
            this.group_rtok = new Hashtable();
            this.group_rtalarm = new Hashtable();

            // #5
            this.group_envok = new Hashtable();
            this.group_envalarm = new Hashtable();

            // #10
            this.groups = new Hashtable();

            
            int numNetOffline = 0;
            int numNetOnline = 0;
            System.Collections.ArrayList lstClientsOffline = new System.Collections.ArrayList();
            System.Collections.ArrayList lstClientsOnline = new System.Collections.ArrayList();

            int numRebooted = 0;
            int numNotRebooted = 0;
            System.Collections.ArrayList lstClientsRebooted = new System.Collections.ArrayList();
            System.Collections.ArrayList lstClientsNotRebooted = new System.Collections.ArrayList();

            int numIspLatencyAlarm = 0;
            int numIspLatencyOk = 0;
            System.Collections.ArrayList lstClientsIspLatencyAlarm = new System.Collections.ArrayList();
            System.Collections.ArrayList lstClientsIspLatencyOk = new System.Collections.ArrayList();

            int numEnvAlarm = 0;
            int numEnvOk = 0;
            System.Collections.ArrayList lstClientsEnvAlarmOk = new System.Collections.ArrayList();
            System.Collections.ArrayList lstClientsEnvAlarm = new System.Collections.ArrayList();

            int numRtDataAlarm = 0;
            int numRtDataOk = 0;
            System.Collections.ArrayList lstClientsRtDataAlarm = new System.Collections.ArrayList();
            System.Collections.ArrayList lstClientsRtDataOk = new System.Collections.ArrayList();

            // Each client list takes at most 101 ids. When a category's count reaches 101,
            // "[more...]" is appended. With exactly 101 clients the list holds all 101 ids plus
            // the marker; with 500 it holds the first 101 ids plus the marker. The counts always
            // keep the true totals.
            int max = 101;

            foreach (string[] row in data) 
            {
                string clientId = row[0];

                // Every row also adds one to the overall groups table under its column-11 value,
                // so three rows with group A leave groups[A] at 3. The category tables below count
                // the same way.
                string groupName = row[11];
                int count = 0;
                Hashtable table = this.groups;
                if (table.ContainsKey(groupName)) 
                {
                    count = (int) table[groupName];
                }
                count++;
                table[groupName] = count;

                string alarm = row[1];
                // Network column: any value other than AlarmRed counts the client as online.
                if (!alarm.Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                {
                    numNetOnline++;
                    if (lstClientsOnline.Count < max) 
                        lstClientsOnline.Add(clientId);

                    if (numNetOnline == max) 
                    {
                        lstClientsOnline.Add("[more...]");
                    }

                    count = 0;
                    table = this.group_online;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                } 
                else 
                {
                    numNetOffline++;
                    if (lstClientsOffline.Count < max) 
                        lstClientsOffline.Add(clientId);

                    if (numNetOffline == max) 
                    {
                        lstClientsOffline.Add("[more...]");
                    }

                    count = 0;
                    table = this.group_offline;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                }

                alarm = row[2];
                // Reboot column: red counts as rebooted, so the side that is not red here is the
                // not-rebooted one.
                if (!alarm.Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                {
                    numNotRebooted++;
                    if (lstClientsNotRebooted.Count < max) 
                        lstClientsNotRebooted.Add(clientId);

                    if (numNotRebooted == max) 
                    {
                        lstClientsNotRebooted.Add("[more...]");
                    }

                    count = 0;
                    table = this.group_notrebooted;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                } 
                else 
                {
                    numRebooted++;
                    if (lstClientsRebooted.Count < max) 
                        lstClientsRebooted.Add(clientId);

                    if (numRebooted == max) 
                    {
                        lstClientsRebooted.Add("[more...]");
                    }

                    count = 0;
                    table = this.group_rebooted;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                }

                alarm = row[3];
                if (!alarm.Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                {
                    numIspLatencyOk++;
                    if (lstClientsIspLatencyOk.Count < max) 
                        lstClientsIspLatencyOk.Add(clientId);
                
                    if (numIspLatencyOk == max) 
                    {
                        lstClientsIspLatencyOk.Add("[more...]");
                    }

                    count = 0;
                    table = this.group_latencyok;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                } 
                else 
                {
                    numIspLatencyAlarm++;
                    if (lstClientsIspLatencyAlarm.Count < max) 
                        lstClientsIspLatencyAlarm.Add(clientId);
                    
                    if (numIspLatencyAlarm == max) 
                    {
                        lstClientsIspLatencyAlarm.Add("[more...]");
                    }

                    count = 0;
                    table = this.group_latencyalarm;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                }

                // Environment alarm if column 4 or 5 is red. A client with both red counts once in
                // numEnvAlarm but raises both systemSettingsChanged and guiChanged.
                if (row[4].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed) || row[5].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                {
                    numEnvAlarm++;
                    if (lstClientsEnvAlarm.Count < max) 
                        lstClientsEnvAlarm.Add(clientId);
                
                    if (numEnvAlarm == max) 
                    {
                        lstClientsEnvAlarm.Add("[more...]");
                    }

                    if (row[4].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                        systemSettingsChanged++;
                    if (row[5].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                        guiChanged++;

                    count = 0;
                    table = this.group_envalarm;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                } 
                else 
                {
                    numEnvOk++;
                    if (lstClientsEnvAlarmOk.Count < max) 
                        lstClientsEnvAlarmOk.Add(clientId);

                    if (numEnvOk == max) 
                    {
                        lstClientsEnvAlarmOk.Add("[more...]");
                    }

                    count = 0;
                    table = this.group_envok;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                }

                // Real-time data alarm if any of columns 6 to 10 is red. The client counts once in
                // numRtDataAlarm while each red column raises its own counter, so those counters
                // together can exceed numRtDataAlarm.
                if (row[6].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed) ||
                    row[7].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed) ||
                    row[8].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed) ||
                    row[9].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed) ||
                    row[10].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                {
                    numRtDataAlarm++;
                    if (lstClientsRtDataAlarm.Count < max) 
                        lstClientsRtDataAlarm.Add(clientId);

                    if (numRtDataAlarm == max) 
                    {
                        lstClientsRtDataAlarm.Add("[more...]");
                    }

                    if (row[6].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                        appCrashed++;
                    if (row[7].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                        cpuAlarm++;
                    if (row[8].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                        memAlarm++;
                    if (row[9].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                        diskAlarm++;
                    if (row[10].Equals(MeldeTo.ProX.Common.Db.DbConnector.AlarmRed)) 
                        tempAlarm++;

                    count = 0;
                    table = this.group_rtalarm;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                } 
                else 
                {
                    numRtDataOk++;
                    if (lstClientsRtDataOk.Count < max) 
                        lstClientsRtDataOk.Add(clientId);

                    if (numRtDataOk == max) 
                    {
                        lstClientsRtDataOk.Add("[more...]");
                    }

                    count = 0;
                    table = this.group_rtok;
                    if (table.ContainsKey(groupName)) 
                    {
                        count = (int) table[groupName];
                    }
                    count++;
                    table[groupName] = count;
                }
            }


            // The dashboard receives totals and client lists only. The per-group tables are kept
            // in fields, and the per-type counters such as cpuAlarm go to the radar only.
            if (_dashboardTool != null)
                _dashboardTool.RefreshDashboard(numNetOnline, numNetOffline, lstClientsOnline, lstClientsOffline, numRebooted, numNotRebooted, lstClientsRebooted, lstClientsNotRebooted, numIspLatencyOk, numIspLatencyAlarm, lstClientsIspLatencyOk, lstClientsIspLatencyAlarm, numRtDataOk, numRtDataAlarm, lstClientsRtDataOk, lstClientsRtDataAlarm, numEnvOk, numEnvAlarm, lstClientsEnvAlarmOk, lstClientsEnvAlarm);
            // Each tool is refreshed only if it exists; a null tool is skipped.
            if (_radarTool != null) _radarTool.RefreshRadar(numNetOnline, numNetOffline, lstClientsOnline, lstClientsOffline, numRebooted, numNotRebooted, lstClientsRebooted, lstClientsNotRebooted, numIspLatencyOk, numIspLatencyAlarm, lstClientsIspLatencyOk, lstClientsIspLatencyAlarm, numRtDataOk, numRtDataAlarm, lstClientsRtDataOk, lstClientsRtDataAlarm, numEnvOk, numEnvAlarm, lstClientsEnvAlarmOk, lstClientsEnvAlarm, systemSettingsChanged, guiChanged, 0, appCrashed, cpuAlarm, memAlarm, diskAlarm, tempAlarm, tempAlarm);
            if (_issuesTickerTool != null) _issuesTickerTool.RefreshTicker(numNetOnline, numNetOffline, lstClientsOnline, lstClientsOffline, numRebooted, numNotRebooted, lstClientsRebooted, lstClientsNotRebooted, numIspLatencyOk, numIspLatencyAlarm, lstClientsIspLatencyOk, lstClientsIspLatencyAlarm, numRtDataOk, numRtDataAlarm, lstClientsRtDataOk, lstClientsRtDataAlarm, numEnvOk, numEnvAlarm, lstClientsEnvAlarmOk, lstClientsEnvAlarm);
        }
        
        /// <summary>
        /// Forwards the menu item's click to ShowIssuesAnalysis; the sender and event data are not
        /// used.
        /// </summary>
        private void menuItem19_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            ShowIssuesAnalysis();
        }

        #endregion Private Methods
        
	}
}
