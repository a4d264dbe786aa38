using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.IO;
using System.Threading;
using System.ComponentModel;
using System.Collections;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.StatusBar;
using Xceed.SmartUI.Controls.CheckedListBox;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.Editors;
using Xceed.SmartUI.Controls.MenuBar;

using Xceed.Chart.Core;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Standard;

using System.Text;
using MeldeTo.ProX.Common.Db;
using MeldeTo.Util;
using Xceed.Grid;
using Xceed.Grid.Editors;
using Xceed.UI;

namespace MeldeTo.ProX.ProXiViewer {
	public partial class MainUIForm : System.Windows.Forms.Form, MeldeTo.ProX.Common.Db.IAlarmConsumer
    {
        #region events

        /// <summary>
        /// Builds the system list with the highlighted item first, then the other checked items
        /// without repeating it. With more than one system, "&lt;Ad-Hoc Group&gt;" is put at index
        /// 0.
        /// </summary>
        private void popup(object sender, Xceed.SmartUI.Controls.CheckedListBox.SmartCheckedListBox listBox)
        {
            System.Windows.Forms.MenuItem item = (System.Windows.Forms.MenuItem)sender;
            string text = item.Text;
            System.Collections.ArrayList systems = new System.Collections.ArrayList();
            Xceed.SmartUI.Controls.CheckedListBox.CheckedListBoxItem item2;
            string selected = null;

            if (listBox.SelectedItem != null)
            {
                selected = listBox.SelectedItem.Text;
                systems.Add(selected);
            }
            foreach (Xceed.SmartUI.Controls.CheckedListBox.CheckedListBoxItem cItem in listBox.Items)
            {
                item2 = cItem;
                if (cItem.Checked)
                    if (!item2.Text.Equals(selected))
                        systems.Add(item2.Text);
            }
            if (systems.Count > 1) systems.Insert(0, "<Ad-Hoc Group>");
            // Dispatch is by the exact menu text.
            if (text == "Alarm History...")
            {
                try
                {
                    AlarmsForm f = new AlarmsForm(_pc, systems, _viewMinutesBack);
                    f.Show();
                }
                catch (Exception exception)
                {
                    ProXiUtil.ErrorDialog(this, "Error in Alarm History Form", exception);
                }
            }
            if (text == "Show Issues...")
            {
                try
                {
                    IssuesForm f = new IssuesForm(_pc, systems, _viewMinutesBack);
                    f.Show();
                }
                catch (Exception exception)
                {
                    ProXiUtil.ErrorDialog(this, "Error in Show Issues Form", exception);
                }
            }
        }
        #endregion
        #region setup
        private void BuildSysTrayIcon()
        {
            // Created in the components container so it is disposed with the form.
            notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
            notifyIcon1.Icon = stdicon;
            notifyIcon1.ContextMenu = contextMenu1;
            notifyIcon1.Text = "ProactiveWatch";
            notifyIcon1.Visible = true;
            notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
        }

        protected void BuildSmartStatusBar()
        {
            connectPanel = new Xceed.SmartUI.Controls.StatusBar.Panel();
            connectPanel.Text = "Not Connected";
            // The order of Items.Add sets the left-to-right order of the panels; the spring panel
            // goes last to take the remaining width.
            this.smartStatusBar.Items.Add(connectPanel);

            datePanel = new Xceed.SmartUI.Controls.StatusBar.Panel();
            datePanel.Text = "";
            this.smartStatusBar.Items.Add(datePanel);

            progressPanel = new ProgressPanel("");
            progressPanel.Minimum = 0;
            progressPanel.Maximum = 10;
            progressPanel.Value = 0;

            this.smartStatusBar.Items.Add(progressPanel);

            impactPanel = new ProgressPanel("Impact: ");
            impactPanel.Minimum = 0;
            impactPanel.Maximum = 1000;
            impactPanel.Value = 0;

            impactMsgPanel = new Xceed.SmartUI.Controls.StatusBar.Panel();

            this.smartStatusBar.Items.Add(impactMsgPanel);
            msgPanel = new SpringPanel();
            smartStatusBar.Items.Add(msgPanel);
        }

        #endregion


        public void SelectDefaults()
        {
            // A limited view keeps its fixed filters; otherwise the time frame, the first filter
            // and a single blank limit entry are restored.
            if (!UserManager.ViewIsLimited())
            {
                viewComboBoxTool.SelectedItem = comboBoxItem9;
                if (filterComboBoxTool.Items.Count > 0) filterComboBoxTool.SelectedItem = filterComboBoxTool.Items[0];
                filterLimitComboBoxTool.Items.Clear();
                filterLimitComboBoxTool.Items.Add("");
            }
        }
        protected bool Shutdown()
        {
            // The second button, Cancel, is the default, so pressing Enter does not exit.
            DialogResult result = MessageBox.Show(this, "Close connection and exit?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);

            if (result.Equals(DialogResult.Cancel))
            {
                return false;
            }
            else
            {
                // Preferences are saved before disconnecting. Disconnect errors are ignored so the
                // exit still happens.
                SavePreferences();
                try
                {
                    _pc.Disconnect();
                }
                catch (Exception)
                {
                }
                notifyIcon1.Visible = false;
                this.Hide();

                
                // Environment.Exit ends the process, so callers only ever see the false result.
                Environment.Exit(0);
                return true;
            }
        }
        private void SavePreferences()
        {
            try
            {

                ProXiViewerConfiguration config = _pc.Configuration;
                string selectedLogicalView = null;
                // Joins the hierarchy combo texts into a path such as "Region->Site"; with no
                // combos the value stays null.
                foreach (WinComboBox combobox in _treeHierarchy)
                {
                    if (selectedLogicalView == null)
                        selectedLogicalView = combobox.TextBoxArea.Text;
                    else
                        selectedLogicalView = selectedLogicalView + "->" + combobox.TextBoxArea.Text;
                }
                config.SetValue("ExplorerPref", "DefaultLogicalView", selectedLogicalView);
                if (hideMarkedNormalCheckBox.Checked)
                    config.SetValue("ExplorerPref", "HideNormal", "true");
                else
                    config.SetValue("ExplorerPref", "HideNormal", "false");

                String filterBy = "";
                if (filterComboBoxTool.SelectedItem != null && filterComboBoxTool.SelectedItem.Text != null) filterBy = filterComboBoxTool.SelectedItem.Text;
                String filter = "";
                if (filterLimitComboBoxTool.SelectedItem != null && filterLimitComboBoxTool.SelectedItem.Text != null) filter = filterLimitComboBoxTool.SelectedItem.Text;
                config.SetValue("ExplorerPref", "FilterBy", filterBy);
                config.SetValue("ExplorerPref", "Filter", filter);
                config.SetValue("ExplorerPref", "GroupBy", _defaultGroupBy);
                try
                {
                    // Kept in its own try because the time frame may have no selected item.
                    config.SetValue("ExplorerPref", "EventTimeFrame", viewComboBoxTool.SelectedItem.Text);
                }
                catch (Exception)
                {
                }
                try
                {
                    StringBuilder sb= new StringBuilder();
                    foreach (Xceed.Grid.Column col in gridControl1.Columns)
                    {
                        // Stored as field, tab, width, tab for each column, e.g.
                        // "Name\t120\tSite\t80\t".
                        sb.Append(col.FieldName);
                        sb.Append("\t");
                        sb.Append(col.Width);
                        sb.Append("\t");
                    }
                    config.SetValue("ExplorerPref", "ColumnWidths", sb.ToString());
                }
                catch (Exception e1)
                {
                    // A failure here is only logged, so the remaining settings are still written.
                    ProXiUtil.Print(e1);
                }
                config.Write();

            }
            catch (Exception e)
            {
                ProXiUtil.ErrorDialog(this, "Error Saving Preferences", e);
            }
        }
        public void ShowAlarms()
        {
            Xceed.Grid.Collections.SelectedRowList rows = this.gridControl1.SelectedRows;
            System.Collections.ArrayList selectedENs = new System.Collections.ArrayList();
            foreach (Xceed.Grid.Row row in this.gridControl1.SelectedRows)
            {
                // Only cell rows carry a client id; group headers and other rows are skipped.
                if (row is Xceed.Grid.CellRow) 
                {
                    Xceed.Grid.CellRow cRow = ((Xceed.Grid.CellRow)row);
                    Xceed.Grid.Cell cell = cRow.Cells[this.GetClientIDColumnIndex(gridControl1)];
                    selectedENs.Add(cell.Value);
                }
            }
            try
            {
                AlarmsForm aFrm = new AlarmsForm(_pc, selectedENs, _viewMinutesBack);
                aFrm.Show();

            } catch (Exception exc)
            {
                ProXiUtil.ErrorDialog(this, "Error in Alarm History Form", exc);
            }
            selectedENs = null;
        }
        public void LoadFilters()
        {
            try
            {
                String[] filters = _pc.GetPopulatedMetadataColumns(
                    UserManager.GetAllowedSystemsList(), true);
                for (int i = 0; i < filters.Length; i++)
                {
                    filters[i] = "By " + filters[i];
                }
                filterComboBoxTool.Items.Clear();
                filterComboBoxTool.Items.Add("None");
                for (int i = 0; i < filters.Length; i++)
                {
                    // GeoCode is left out of both the combo and the menus.
                    if (filters[i].Equals("By GeoCode"))
                        continue;
                    filterComboBoxTool.Items.Add(filters[i]);

                    // build a popup menu
                    String columnName = filters[i];
                    // The "By " prefix is for display only and is stripped before looking up
                    // column values.
                    if (columnName != null && columnName.StartsWith("By ")) columnName = columnName.Substring(3);
                    String[] columnValues = _pc.GetMetadataColumnValues(columnName, UserManager.GetAllowedSystemsList());
                    Xceed.SmartUI.Controls.MenuBar.MenuItem item;
                    if (columnValues != null)
                    {
                        item = new PopupMenuItem(filters[i]);
                        for (int j = 0; j < columnValues.Length; j++)
                        {
                            Xceed.SmartUI.Controls.MenuBar.MenuItem subitem = new Xceed.SmartUI.Controls.MenuBar.MenuItem(columnValues[j]);
                            subitem.Click += new SmartItemClickEventHandler(filterSubMenu_Click);
                            item.Items.Add(subitem);
                        }
                    }
                    else
                    {
                        item = new Xceed.SmartUI.Controls.MenuBar.MenuItem(filters[i]);
                    }
                    item.Click += new SmartItemClickEventHandler(filterMenu_Click);
                }
                if (filterComboBoxTool.Items.Count > 0) filterComboBoxTool.SelectedItem = filterComboBoxTool.Items[0];
            } catch (Exception e)
            {
                ProXiUtil.ErrorDialog(this, "Error Loading Filters", e);
            }
        }

        /// <summary>
        /// WinForms requires a single-threaded apartment on the UI thread for dialogs and the web
        /// browser control.
        /// </summary>
        [STAThread]
        static void Main()
        {
            try
            {
                Application.Run(new MainUIForm());
            }
            catch (Exception e)
            {
                ProXiUtil.Print(e);
                try
                {
                    string message = e.Message + "\n" + e.StackTrace;
                    // Startup failures are written to startup.txt in the current working
                    // directory.
                    File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + message);
                }
                catch (Exception)
                {
                }
            }
        }

		private void importMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
		}

        private void connectMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {
            if (_connectForm == null)
                _connectForm = new ConnectForm(_pc);
            // The timer is enabled before the modal dialog, whose message loop lets the
            // initialization request run during connect.
            interfaceInitializeTimer.Enabled = true;
            _connecting = true;
            _connectForm.ShowDialog(this);
            _connecting = false;
            Thread.Sleep(1000);
            if (_pc.Connected)
            {
                // A connection without a department or user id is dropped instead of being treated
                // as logged in.
                if (String.IsNullOrEmpty(_pc.DepartmentId) || String.IsNullOrEmpty(_pc.UserId))
                {
                    _pc.Disconnect();
                }
                else
                    OnConnect();
            }
        }
		private void exitMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			Shutdown();
		}
		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
            // Closing is cancelled when the user declines.
            e.Cancel = !Shutdown();
		}
        private void gridCell_DoubleClick(object sender, EventArgs e)
        {
            ShowIssues();
        }
        private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
                this.WindowState = FormWindowState.Normal;
            this.Activate();
        }
        private void findButton_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecking right away makes this check tool act as a push button.
            findButton.Checked = false;
        }
		private void filterMenu_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {

            string filter = ((Xceed.SmartUI.SmartItemEventArgs)e).Item.Text;
            ProXiUtil.Print("Filter menu clicked: " + filter);
            SelectFilter(filter);
        }

        
        private void filterSubMenu_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
        {

            string filtervalue = ((Xceed.SmartUI.SmartItemEventArgs)e).Item.Text;
            Xceed.SmartUI.SmartItem parent = ((Xceed.SmartUI.SmartItemEventArgs)e).Item.ParentItem;
            String metadataColumnName = parent.Text;

            // The parent item's text, e.g. "By Site", selects the filter column before its value
            // is applied.
            SelectFilter(metadataColumnName);
            SelectSubFilter(filtervalue);
            ProXiUtil.Print("Filter sub-menu clicked: " + filtervalue + " parent: " + metadataColumnName);
        }

		private void exportMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				ExportForm f=new ExportForm(_pc);
				f.Show();
			}
			catch (Exception exception)
			{
                ProXiUtil.ErrorDialog(this, "Error in Export Form", exception);
			}
		}

		private void publishMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
		}

		private void insertMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				EditDeviceForm f = new EditDeviceForm(_pc, null);
				f.Show();
			}
			catch (Exception exception)
			{
                ProXiUtil.ErrorDialog(this, "Error in Properties Form", exception);
			}
		}
		private void selectColumnsMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				SelectColumnsForm f = new SelectColumnsForm(_pc, this, _selectedView);
                if (f.ShowDialog(this) == DialogResult.OK)
                    BuildViewTabs();
			}
			catch (Exception exception)
			{
                ProXiUtil.ErrorDialog(this, "Error in Select Columns Form", exception);
			}
		}
    }
}
