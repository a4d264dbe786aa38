/*
 * Handles the main form's diagram scrolling and filtering, grid hover tooltips, the map view,
 * extension registration, menu commands that open other forms, and launching remote control for a
 * selected device. ShowVNC reads the device's grid columns and picks one of several launch routes.
 * For a custom command, it fills in placeholders through SubstituteArgumentValue, which quotes
 * each value with QuoteArgumentValue. The password-based route goes through
 * LaunchFMITRemoteControl. That method keeps per-client passwords in _fmitpwdCache, mirrored to a
 * tab-separated file, with _fmitpwdFileChanged deciding when GetFMITRCPwd rereads it.
 * InitializeInterface and interfaceInitializeTimer_Tick share _initializeInterface under
 * _initializeLock, so loading is requested by one and done by the other.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls;
using Xceed.SmartUI.Controls.TabStrip;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.StatusBar;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Util;
using MeldeTo.ProX.ProXiViewer.Widgets;
using Xceed.Editors;

namespace MeldeTo.ProX.ProXiViewer
{
	public partial class MainUIForm : System.Windows.Forms.Form, IAlarmConsumer
	{
		/// <summary>
		/// Sets each scroll bar's maximum to the matching frame panel dimension, so the scroll
		/// range follows the visible frame size after every resize.
		/// </summary>
		private void diagramViewPanel_Resize(object sender, System.EventArgs e)
		{
			int rWidth = diagramFramePanel.Width;
			int rHeight = diagramFramePanel.Height;

			diagramHScrollBar.Maximum = rWidth;
			diagramVScrollBar.Maximum = rHeight;
			ProXiUtil.Print("diagram resized: "+rWidth+" x "+rHeight);
		}

		/// <summary>
		/// Passes the new vertical offset straight to the graph and repaints it, so the graph's
		/// offset always equals the scroll bar value.
		/// </summary>
		private void diagramVScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			int ny = e.NewValue;
			
			_deviceGraph.ScrollY(ny);
			_deviceGraph.Refresh();
		}

		private void diagramHScrollBar_Scroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
			int nx = e.NewValue;
			_deviceGraph.ScrollX(nx);
			_deviceGraph.Refresh();
		}

		/// <summary>
		/// Requires at least one selected device. A cancelled dialog or an empty choice leaves
		/// selectedWSDL null, so nothing is sent. Otherwise the one chosen snapshot is applied to
		/// every selected device, one call per client id.
		/// </summary>
		private void SetGoldenServer()
		{
			ArrayList clientIds = GetSelectedDevices();
			if(clientIds.Count < 1)
			{
				ProXiUtil.ErrorDialog(this, "No Devices Selected", "You must select at least 1 device to set the Default Profile Snapshot for.");
			}
			else
			{
				ArrayList choices = new ArrayList();

				// The choices are the snapshot ids for the logged-in user's customer. An empty
				// result leaves the selector with no entries.
				string[] wsdl = _pc.GetGoldenServerIds(_pc.GetUser().CustomerId);
				if(wsdl.Length > 0) choices.AddRange((ICollection)wsdl);

				SelectorDialog sd = new SelectorDialog("Set Default Profile Snapshot...", "Profile Snapshot:", "", choices);
				sd.SetSortedList(true);
				DialogResult dr = sd.ShowDialog(this);

				object selectedWSDL = null;

				if(dr == DialogResult.OK)
				{
					string selWSDL = sd.GetResult();

					if(selWSDL != string.Empty)
						selectedWSDL = selWSDL;
					else
						ProXiUtil.ErrorDialog(this, "Invalid Selection", "No Profile Snapshot selected.");
				}

				if(selectedWSDL != null)
				{
					foreach(string cid in clientIds)
					{
						_pc.SetGoldenServer(cid, selectedWSDL as string);
					}
				}
			}
		}

		/// <summary>
		/// Remembers the hovered cell and sets the grid tooltip to a fixed prefix plus that row's
		/// client id. A cast failure, such as a sender that is not a Cell or a non-string id, is
		/// printed and otherwise ignored.
		/// </summary>
		private void gridControl1Cell_MouseEnter(object sender, System.EventArgs e)
		{
			try
			{
				_currentCell = (Cell)sender;
				string cid = (string)(((Cell)sender).ParentRow.Cells[DbConnector.ClientIdColumn].Value);
				toolTip1.SetToolTip(gridControl1, "#@#"+cid);
			}
			catch(Exception ex)
			{
				ProXiUtil.Print(ex);
			}
		}

		private void gridControl1Cell_MouseExit(object sender, System.EventArgs e)
		{
			// if cell colors updated during mouse over (such as trend expires)
			// the flyover windows doesnt go away so we force it here
			toolTip1.SetToolTip(gridControl1, null);
			toolTip1.Hide(gridControl1);
		}

		private void diagramPanel_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
		}

		/// <summary>
		/// Both scroll bars and the graph offsets go back to zero first, so the filtered view
		/// starts at the top-left. Combo text starting with "&lt;All " clears the limiter (null);
		/// any other text limits the graph to that category.
		/// </summary>
		private void SetDiagramLimiter()
		{
			// scroll to top
			diagramHScrollBar.Value = 0;
			diagramVScrollBar.Value = 0;

			_deviceGraph.ScrollX(0);
			_deviceGraph.ScrollY(0);
			
			if(diagramFilterWinComboBox.TextBoxArea.Text.StartsWith("<All "))
				_deviceGraph.SetPrimaryCatLimiter(null);
			else
				_deviceGraph.SetPrimaryCatLimiter(diagramFilterWinComboBox.TextBoxArea.Text);
			
			_deviceGraph.Refresh();
		}
		
		/// <summary>
		/// While _loadingDiagramFilterList is set, the list is being filled and index changes must
		/// not apply a filter.
		/// </summary>
		private void diagramFilterWinComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(!_loadingDiagramFilterList)
			{
				SetDiagramLimiter();
				_deviceGraph.Refresh();
			}
		}

		private void diagramFilterWinComboBox_SelectedValueChanged(object sender, System.EventArgs e)
		{

		}

		private void diagramFilterWinComboBox_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		private void procImpactGraphMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			showProcessImpactAnalysisGraph();
		}

		private void multiUserImpactMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			showUserImpactAnalysisGraph();
		}

		private void treeSelCollapseWinButton_Click(object sender, System.EventArgs e)
		{
			RemoveHierarchyComboBox();
		}

		/// <summary>
		/// Unchecks itself on every change, so the tool acts as a push button; the reset itself
		/// runs from the Click handler.
		/// </summary>
		private void defaultViewCheckTool_CheckedChanged(object sender, System.EventArgs e)
		{
			defaultViewCheckTool.Checked = false;
		}

		private void defaultViewCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ResetToDefaultView();
		}

		/// <summary>
		/// Does nothing when disconnected. Grouping is cleared before the refresh so the grid
		/// reloads ungrouped. User defaults are applied after the default template, so they take
		/// effect over it.
		/// </summary>
		private void ResetToDefaultView()
		{
			if(!_pc.Connected) return;

			gridControl1.GroupTemplates.Clear();

			RefreshGrid(true, true);

			LoadLogicalTemplate(DEFAULT_LOGICAL_TEMPLATE);
			ApplyUserDefaults();
		}

		private void markedAsNormalMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				MarkNormalListForm mark = new MarkNormalListForm(_pc);
				mark.Show();
			}
			catch(System.Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Marked Normal Form", ex);
			}
		}

		private void notificationRulesMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				NotificationRuleListForm mark = new NotificationRuleListForm(_pc);
				mark.Show();
			}
			catch(System.Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Notification Rules Form", ex);
			}
		}

		private void customerSummaryReportMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			
		}

		/// <summary>
		/// Only a connected department manager gets past the guards. After confirmation and a file
		/// choice, the image is uploaded before it is shown, so the toolbar changes only when both
		/// loading and upload succeed. Any exception gives the same format message.
		/// </summary>
		private void tool2_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if(!_pc.Connected) return;

			if(!UserManager.IsDepartmentManager())
			{
				//note: non manager user's can no longer change the logo
				return;
			}

			System.Windows.Forms.DialogResult result = System.Windows.Forms.MessageBox.Show("Do you wish to change the logo image? This logo is viewed by all users and customers. The imported logo should be a 150x20 pixel transparent GIF, JPG, or BMP.","Change Logo",System.Windows.Forms.MessageBoxButtons.YesNo);
			if(result == DialogResult.Yes)
			{
				OpenFileDialog importLogoFileDialog = new OpenFileDialog();
				importLogoFileDialog.Filter = "All image files (*.bmp,*.jpg,*.gif)|*.bmp;*.jpg;*.gif|Windows Bitmap (*.bmp)|*.bmp|JPEG (*.jpg)|*.jpg|GIF (*.gif)|*.gif|All files (*.*)|*.*";
				DialogResult dr = importLogoFileDialog.ShowDialog(this);
				if(dr == DialogResult.OK)
				{
					try
					{
						Image image= Image.FromFile(importLogoFileDialog.FileName);
						_pc.PutLogo(image);
						logoTool2.Image = image;
					}
					catch(System.Exception)
					{
						ProXiUtil.ErrorDialog(this, "Error Loading Logo", "Unable to upload image. Please verify the image is in a valid format.");
					}
				}
			}
		}

		private void onlineHelpMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			StartTarget("https://manage.vendor.example/help");
		}

		private void schedRepMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				SchedReportForm srf = new SchedReportForm(_pc);
				srf.ShowDialog(this);
			}
			catch(System.Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Schedule Reports Form", ex);
			}
		}

		private void manageUpdatesMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				UpdateForm16 uf = new UpdateForm16(_pc);
				uf.ShowDialog(this);
			}
			catch(System.Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Manage Updates Form", ex);
			}
		}

		/// <summary>
		/// Reloads the alarm list so the new setting takes effect, except while _GUILoading is set
		/// during form setup.
		/// </summary>
		private void hideMarkedNormalCheckBox_CheckedChanged(object sender, System.EventArgs e)
		{
			if(!_GUILoading)
			{
				loadAlarmListTab(true);
			}
		}

		/// <summary>
		/// Only raises a flag under the lock; the actual loading runs later in
		/// interfaceInitializeTimer_Tick rather than on the caller's thread.
		/// </summary>
		public void InitializeInterface()
		{	
			lock(_initializeLock)
			{
				_initializeInterface = true;
			}
		}

		/// <summary>
		/// The lock is held for the whole load, so a concurrent InitializeInterface call waits
		/// until it finishes. Disabling the timer and clearing the flag first makes the load run
		/// once per request.
		/// </summary>
		private void interfaceInitializeTimer_Tick(object sender, System.EventArgs e)
		{
			lock(_initializeLock)
			{
				if(_initializeInterface)
				{
					interfaceInitializeTimer.Enabled = false;
					_initializeInterface = false;

					LoadFilters();
					SelectDefaults();
					LoadAvailableColumns();
					LoadSelectedColumns();

					EnableDisableMenus(_pc.Connected, _pc.OnFileRepositoryServer());
				}
			}
		}

		private void topCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{

		}

		/// <summary>
		/// The compare form allows changes only when zero or one device is selected; with two or
		/// more it opens with changes disabled.
		/// </summary>
		private void pubAppCompare()
		{
			ArrayList selDevices = GetSelectedDevices();
			bool enableChange = true;
			if(selDevices.Count>1)
			{
				enableChange = false;
			}
			try
			{
				PubAppCompareForm pac = new PubAppCompareForm(_pc ,selDevices, enableChange);
				pac.Show();
			}
			catch(System.Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Published Application Compare Form", ex);
			}
		}

		private void pubAppCompareMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			pubAppCompare();
		}

		/// <summary>
		/// Builds "1 row selected." or, for example, "3 rows selected."; with no selection the
		/// status panel is cleared.
		/// </summary>
		private void gridControl1_SelectedRowsChanged(object sender, System.EventArgs e)
		{
			int selRows = gridControl1.SelectedRows.Count;
			string msgText = "";
			if(selRows > 0)
			{
				msgText = ""+selRows+" row"+((selRows==1)?"":"s")+" selected.";
			}
			this.msgPanel.Text = msgText;
		}

		private void gridMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			this.systemsTabStrip.SelectedItem = this.gridViewTab;
		}

		private void logicalMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			this.systemsTabStrip.SelectedItem = this.hierarchyViewTab;
		}

		private void diagramMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			this.systemsTabStrip.SelectedItem = graphicalViewTab;
		}

		private void settingsMainMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
		}

		private void defineAppMonMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
		}

		/// <summary>
		/// Each combo contributes its selected text, or an empty string when nothing is selected. A
		/// limited user's own filter replaces the combo filter. The second argument is 0 when only
		/// active alarms are wanted and -1 otherwise.
		/// </summary>
		private void RefreshMapView()
		{
			string filterType = "";
			if(viewComboBoxTool.SelectedItem!=null && viewComboBoxTool.SelectedItem.Text!=null) 
				filterType = viewComboBoxTool.SelectedItem.Text;

			string filterBy = "";
			if(filterComboBoxTool.SelectedItem!=null && filterComboBoxTool.SelectedItem.Text!=null) 
				filterBy = filterComboBoxTool.SelectedItem.Text;

			string filter = "";
			if(filterLimitComboBoxTool.SelectedItem!=null && filterLimitComboBoxTool.SelectedItem.Text!=null) 
				filter = filterLimitComboBoxTool.SelectedItem.Text;
			
			//load up the GEO column selected and an indicator of active alarm
			string[] visibleColumns = {
										DbConnector.ClientIdColumn,
										DbConnector.ClientNameColumn,
										DbConnector.ActiveAlarmIndicatorColumn,
										DbConnector.GeoCodeColumn};

			// Rows come back in visibleColumns order, so index 0 is the client id, 1 the name, 2
			// the alarm indicator and 3 the geo code.
			string[][] data;
			if(UserManager.ViewIsLimited())
			{
				data = _pc.GetGridData(visibleColumns, (activeAlarmsOnlyCheckTool.Checked?0:-1), UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), false);
			}
			else
			{
				data = _pc.GetGridData(visibleColumns, (activeAlarmsOnlyCheckTool.Checked?0:-1), filterBy, filter, UserManager.GetCustomerID(), false);
			}

			//start off in the middle of the US
			double CenterLat = 40.00, CenterLong = -100.00; 
			int Zoom = 4;
			System.Random GeoRand = new Random();
			ArrayList locList = new ArrayList();

			for(int i = 0; i < data.Length; i++)
			{
				string cid = data[i][0];
				string cname = data[i][1];
				string ind = data[i][2];
				string geo = data[i][3];

				double Latitude = 0, Longitude = 0; 
				
				// The geo code is split at its first comma into latitude and longitude. Rows with
				// no comma, or with a comma at index 0, get no pin. A half that fails to parse
				// stays 0; for example "abc, -87.5" gives latitude 0 and longitude -87.5.
				int commaindex = geo.IndexOf(',');
				if(commaindex > 0)
				{
					try
					{
						string latstr = geo.Substring(0,commaindex).Trim();
						double latd = 0;
						if (Double.TryParse(latstr,out latd)) Latitude = latd;
					}
					catch(Exception)
					{
					}
					try
					{
						string longstr = geo.Substring(commaindex+1).Trim();
						double longd = 0;
						if (Double.TryParse(longstr, out longd)) Longitude = longd;
					}
					catch(Exception)
					{
					}
				}
				else
				{
					continue;
				}

				string iconUrl = "";
				string note = "";
				// An indicator of "2" gives a red "Alarming" pin; any other value gives a green
				// "No Alarms" pin.
				if(ind.Equals("2"))
				{
					iconUrl = "http://manage.vendor.example/map/red.gif";
					note = "Alarming";
				}
				else
				{
					iconUrl = "http://manage.vendor.example/map/green.gif";
					note = "No Alarms";
				}

				PinRecord thing = new PinRecord(Latitude, Longitude, iconUrl, cname, note);
				locList.Add(thing);
			}

			// The page is rebuilt on every call but loaded into the browser only while _reloadMap
			// is set. Clearing it afterwards keeps later refreshes from reloading the page.
			string HtmlCode = ProXiUtil.CreateGeoMapWebPage(mapWebBrowser.Width, mapWebBrowser.Height, CenterLat, CenterLong, Zoom, locList);

			if(_reloadMap)
			{
				mapWebBrowser.DocumentText = HtmlCode;
				_reloadMap = false;
			}
		}

		private void menuItem26_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ViewMetrics();
		}
		
		/// <summary>
		/// Opens the trend form with whatever devices are selected, which may be none. Construction
		/// errors are shown in a dialog.
		/// </summary>
		private void ViewMetrics()
		{
			ArrayList clientIds = GetSelectedDevices();

			try
			{

				ViewTrendForm vt = new ViewTrendForm(_pc, clientIds);
				vt.Show();
			}
			catch(System.Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in View Metrics Form", ex);
			}
		}

		private void mapRefreshButton_Click(object sender, System.EventArgs e)
		{
			// Replaces the map with a placeholder page.
			mapWebBrowser.DocumentText = "<body>Reload</body>";
			mapWebBrowser.Refresh();
		}

		private void viewAppMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{

		}

		private void registerExtensionMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			RegisterExtension();
		}

		/// <summary>
		/// The suggested name is the file name without its directory (text after the last
		/// backslash) and without its extension (text before the last dot, if the dot is not
		/// first). For example, C:\ext\Foo.cfg gives Foo and .cfg stays .cfg. Cancelling the name
		/// dialog stops before anything is registered.
		/// </summary>
		private void RegisterExtension()
		{
            MessageBox.Show(this, "To register an extension browse for the .cfg file for that extension. The name of the file should be the extension name.", "Notice");
            openFileDialog1.FileName = "";
			openFileDialog1.Filter = "Extension Default Configuration (*.cfg)|*.cfg|All files|*.*";
			DialogResult dr = openFileDialog1.ShowDialog(this);
			if(dr == DialogResult.OK)
			{
                string extConfigPath = openFileDialog1.FileName;

                Console.WriteLine("Ext default path: " + extConfigPath);
		        int last2 = extConfigPath.LastIndexOf("\\");
		        string extName = extConfigPath;
		        if (last2 >= 0)
		            extName = extConfigPath.Substring(last2 + 1);
		        last2 = extName.LastIndexOf(".");
		        if (last2 > 0)
		            extName = extName.Substring(0, last2);

                Console.WriteLine("Ext Name: " + extName);
				
				InputDialog idf = new InputDialog("Register Extension", "Verify Extension Name:", extName);
				dr = idf.ShowDialog(this);
				if(dr == DialogResult.OK)
				{
					extName = idf.GetResult().Trim();
				}
				else
				{
					return;
				}

				// Registration reads the chosen file path. The extension is enabled only when a
				// definition comes back.
				ExtensionDefinition extDef = _pc.RegisterExtensionFromFile(extConfigPath);
                if (extDef != null)
                    _pc.EnableExtension(extDef.Extension.ExtensionId);
			}
		}

		/// <summary>
		/// Offers the ids of the currently enabled extensions in a read-only selector and
		/// unregisters the chosen id.
		/// </summary>
		private void unregExtensionMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			ArrayList ioptions = new ArrayList();
			ExtensionData[] data = _pc.GetEnabledExtensions();
			foreach(ExtensionData d in data)
			{
				ioptions.Add(d.ExtensionId);
			}

			SelectorDialog sd = new SelectorDialog("Unregister Extension", "Extension:", "", ioptions);
			sd.SetReadOnly();
			DialogResult dr = sd.ShowDialog(this);
			if(dr == DialogResult.OK)
			{
				string ssel = sd.GetResult();
				_pc.UnregisterExtension(ssel);
			}
		}

		/// <summary>
		/// Prefixing with "" turns null column values into empty strings. The result is true when
		/// the host id or the remote control column is non-blank. It is also true when the FMIT
		/// column equals "yes" ignoring case; for example, blank, blank, "Yes" gives true.
		/// </summary>
		private bool HasRemoteControl(string clientID)
		{
			string id = ""+_pc.GetGridData(clientID, DbConnector.LMIHostIDColumn);
			string rc = ""+_pc.GetGridData(clientID, DbConnector.RemoteControlColumn);
			string fi = ""+_pc.GetGridData(clientID, DbConnector.FMITRCColumn);

			return (
				!(string.IsNullOrEmpty(id.Trim()) && string.IsNullOrEmpty(rc.Trim()))
				) || !string.IsNullOrEmpty(fi.Trim()) && fi.ToLower().Equals("yes");
		}
		
		private void ShowVNC()
		{
			this.ShowVNC(false);
		}
		
		/// <summary>
		/// Does nothing further when more than one device is selected; zero selected shows an
		/// error, and exactly one proceeds.
		/// </summary>
		private void ShowVNC(Boolean attemptQuickConnect)
		{
			ArrayList clientIds = GetSelectedDevices();
			if(clientIds.Count == 0)
			{
				ProXiUtil.ErrorDialog(this, "Information", "You must select a device to control.");
				return;
			}
			if(clientIds.Count == 1)
			{
				string cid = (string)clientIds[0];
				string cname = _pc.GetClientName(cid);
				string agentip = _pc.GetGridData(cid, DbConnector.AgentIPColumn);
				string rccmd = _pc.GetGridData(cid, DbConnector.RemoteControlColumn);
				string fmitrccmd = _pc.GetGridData(cid, DbConnector.FMITRCColumn);

				// A blank remote control command, with a robot id and a non-blank FMIT command,
				// hands off to the password-based launcher and skips every other route.
				if(rccmd == null || rccmd.Trim().Equals(""))
				{
					string robotid = _pc.GetGridData(cid, DbConnector.FmitRobotIDColumn);
					if(!string.IsNullOrEmpty(robotid))
					{
						if(fmitrccmd != null && !fmitrccmd.Trim().Equals(""))
						{
							LaunchFMITRemoteControl(cid, attemptQuickConnect);
							return;
						}
					}
				}
				string lmihostid = _pc.GetGridData(cid, DbConnector.LMIHostIDColumn);

                // A blank command or exactly "LMI" uses the network console with the host id, and
                // errors when there is no host id.
                if ((rccmd == null || rccmd.Trim().Equals("")) || rccmd.Trim().Equals("LMI"))
				{
					if(lmihostid != null && !lmihostid.Trim().Equals(""))
					{
						ProXiUtil.LaunchLMINetworkConsole(this, "lmiremotecontrol -hostid "+lmihostid);
					}
					else
						ProXiUtil.ErrorDialog(this, "Remote Control", "LogMeIn remote control is not set for the selected device.\r\nTo configure remote control, highlight a row, right click and select Properties.\r\nEnter the Remote Control methodology in the 'Remote Control' field.");
				}
				else if (!string.IsNullOrEmpty(rccmd) && rccmd.Trim().ToLower().Equals("lmi"))
				{
					// Reached only by other casings such as "lmi" or " Lmi ", because exact "LMI"
					// was taken above. It opens the web connect page for the host id after a
					// notice.
					MessageBox.Show(this, "Please ensure you are logged into the LogMeIn Website before proceeding.", "Notice");
					Process.Start("https://secure.logmein.com/mycomputers_connect.asp?hostid="+lmihostid+"&hostpath=/go=r");
				}
				else
				{
					// Any other value is a command line: the text before the first space is the
					// program and the rest are its arguments. For example, "viewer -h $X$" runs
					// "viewer" with "-h $X$". A command with no space runs with no arguments.
					try
					{
						string command = rccmd;
						string params1 = "";
						int spacelocation = rccmd.IndexOf(" ");
						if(spacelocation >= 0 && spacelocation+1 <= rccmd.Length)
						{
							// grab out params
							command = rccmd.Substring(0, spacelocation);
							params1 = rccmd.Substring(spacelocation+1);

							string[] availlabels = _pc.GetAvailableColumnLabels();
							// For each available column, its common name wrapped in dollar signs
							// is the placeholder. Columns not mentioned are skipped, and a null
							// value leaves its placeholder in place.
							foreach(string label in availlabels)
							{
								string commonname = ProXiUtil.GetCommonColumnName(label);
								string commonnamesp = "$"+commonname+"$";
								
								if(params1.IndexOf(commonnamesp) < 0) 
								{
									continue;
								}

								string data = _pc.GetGridData(cid, label);
								if(data != null) params1 = SubstituteArgumentValue(params1, commonnamesp, data);
							}
						}

						// The user confirms the final program and argument text. A failed start
						// shows an error and returns.
						if(MessageBox.Show(this,
							"About to initiate a remote control session to: "+cname+"\nusing    : "+command+"\narguments: "+params1+"\nDo you wish to proceed?",
							"Initiate Remote Control", MessageBoxButtons.OKCancel) == DialogResult.OK)
						{
							try
							{
								Process proc = Process.Start(command, params1);
							}
							catch(Exception)
							{
								ProXiUtil.ErrorDialog(this, "Unable to Launch Remote Control", "Please verify the Remote Control method and arguments.");
								return;
							}
						}
					}
					catch(Exception ex)
					{ProXiUtil.ErrorDialog(this, "Error Launching Remote Control", ex);}
				}
			}
		}

		/// <summary>
		/// Replaces every ordinal match of the placeholder. When a match sits directly between
		/// double quotes, the value is escaped without adding quotes. The search resumes after the
		/// inserted text, so a value containing the placeholder is not expanded again. For example,
		/// -h $X$ with a b gives -h "a b", and -h "$X$" gives the same.
		/// </summary>
		private static string SubstituteArgumentValue(string args, string placeholder, string value)
		{
			int idx = args.IndexOf(placeholder, StringComparison.Ordinal);
			while(idx >= 0)
			{
				int end = idx + placeholder.Length;
				bool enclosed = idx > 0 && args[idx-1] == '"' && end < args.Length && args[end] == '"';
				string rep = QuoteArgumentValue(value, enclosed);
				args = args.Substring(0, idx) + rep + args.Substring(end);
				idx = args.IndexOf(placeholder, idx + rep.Length, StringComparison.Ordinal);
			}
			return args;
		}

		/// <summary>
		/// Escapes a value for Windows argument parsing. Backslashes are doubled only before a
		/// quote or at the end, and each quote gets one more backslash. For example, a\"b becomes
		/// a\\\"b, and C:\my dir\ becomes "C:\my dir\\". An empty value is returned unchanged, and
		/// a value needing no quotes and not enclosed is returned as is.
		/// </summary>
		private static string QuoteArgumentValue(string value, bool enclosed)
		{
			if(value.Length == 0) return value;
			bool needsQuotes = !enclosed && value.IndexOfAny(new char[] {' ', '\t', '\n', '\v', '"'}) >= 0;
			if(!enclosed && !needsQuotes) return value;

			StringBuilder sb = new StringBuilder();
			int backslashes = 0;
			foreach(char c in value)
			{
				if(c == '\\')
				{
					backslashes++;
					continue;
				}
				if(c == '"')
				{
					sb.Append('\\', backslashes * 2 + 1);
					sb.Append('"');
				}
				else
				{
					sb.Append('\\', backslashes);
					sb.Append(c);
				}
				backslashes = 0;
			}
			sb.Append('\\', backslashes * 2);
			return needsQuotes ? "\"" + sb.ToString() + "\"" : sb.ToString();
		}

		/// <summary>
		/// While _fmitpwdFileChanged is false, the cache is returned without touching the file.
		/// Otherwise the file is read into the cache, where each row with at least two
		/// tab-separated columns maps id to password and later rows win. The flag is not cleared
		/// here, so each call after a save rereads the file. Any read failure returns an empty
		/// string.
		/// </summary>
		public string GetFMITRCPwd(string clientid)
		{
			if (!_fmitpwdFileChanged)
			{
				return (string) _fmitpwdCache[clientid];
			}
			try
			{
				string datafile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),FMITRCPWD_FILENAME);
				string[] rows = File.ReadAllLines(datafile);
				foreach(string row in rows)
				{
					string[] cols = row.Split('\t');
					if (cols.Length > 1)
					{
						_fmitpwdCache[cols[0]] = cols[1];
					}
				}
				return (string) _fmitpwdCache[clientid];
			}
			catch(Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// The cache is updated before the write, so it keeps the new value even when writing
		/// fails. The whole file is rewritten from the cache, one id-tab-password line per entry.
		/// Setting the flag makes the next lookup reread the file.
		/// </summary>
		public void SetFMITRCPwd(string clientid, string pwd)
		{
			try
			{
				string datafile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),FMITRCPWD_FILENAME);
				// replace old record
				_fmitpwdCache[clientid] = pwd;

				List<string> rows = new List<string>();
				foreach(string clid in _fmitpwdCache.Keys)
				{
					rows.Add(clid+'\t'+_fmitpwdCache[clid]);
				}

				string[] outdata = rows.ToArray();
				File.WriteAllLines(datafile, outdata);
				_fmitpwdFileChanged = true;
			}
			catch(Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error Saving Remote Control Password", ex);
			}
		}

		/// <summary>
		/// The password dialog is skipped only when a quick connect is requested and a stored
		/// password exists. A changed password is encrypted before it is used or stored. It is
		/// saved only when saving is chosen and it changed, while declining to save clears any
		/// stored entry. Cancelling the dialog returns without launching.
		/// </summary>
		public void LaunchFMITRemoteControl(string clientid, Boolean attemptQuickConnect)
		{
			bool canceled = false;
			String pwd = GetFMITRCPwd(clientid);

            if (!attemptQuickConnect || string.IsNullOrEmpty(pwd))
            {
                GetRCPasswordDialog form = new GetRCPasswordDialog(pwd);
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    if (form.IsPasswordChanged())
                    {
                        var vncpwd = GetEncryptedVNCPassword(form.GetPwd());
                        pwd = vncpwd;
                    }

                    if (form.SavePwd())
                    {
                        if (form.IsPasswordChanged())
                        {
                            SetFMITRCPwd(clientid, pwd);
                        }
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(pwd))
                        {
                            SetFMITRCPwd(clientid, "");
                        }
                    }

                    canceled = form.KillConnections();
                }
                else
                {
                    // canceled getting pwd form - abort mission
                    return;
                }
            }

			// The worker receives the client id, password and kill-connections flag packed into
			// one list in that order.
			Thread thread = new Thread(new ParameterizedThreadStart(launchAndWatchFMITRC));
			ArrayList ioptions = new ArrayList();
			ioptions.Add(clientid);
			ioptions.Add(pwd);
			ioptions.Add(canceled);
			thread.Start(ioptions);
		}
	}
}
