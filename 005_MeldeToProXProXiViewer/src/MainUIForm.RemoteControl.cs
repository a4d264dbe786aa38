/*
 * Starts a remote-control session and keeps it open until the viewer closes: it picks a reflector
 * endpoint, asks the server side to start the session, runs a relay client on a free local port,
 * and opens a VNC viewer on that port through a temporary config file. When the viewer exits, the
 * relay is killed and the session stopped. The same partial form also gates the remote-command and
 * profile-snapshot actions on the current device selection. It keeps a reused pool of alarm
 * summary controls that a timer refreshes, filters the alarm list from logical-tree clicks, and
 * copies grid cells or rows to the clipboard.
 */
using System;
using System.Collections;

using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using System.Threading;
using System.Text.RegularExpressions;

using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Util;
using MeldeTo.ProX.ProXiViewer.Widgets;

using Xceed.Grid;
using Xceed.SmartUI;


using Xceed.SmartUI.Controls.TreeView;
using Xceed.SmartUI.Controls.ToolBar;

namespace MeldeTo.ProX.ProXiViewer
{
	public partial class MainUIForm : System.Windows.Forms.Form, IAlarmConsumer
	{
		/// <summary>
		/// The argument must be an ArrayList whose item 0 is the client id string. An optional item
		/// 1 holds a password string, and an optional item 2 holds a bool that forces the session;
		/// items of the wrong type are ignored and the defaults kept. The method blocks on
		/// Thread.Sleep and WaitForExit, and it changes the cursor and shows errors only through
		/// Invoke.
		/// </summary>
		public void launchAndWatchFMITRC(Object clientIDandPwd)
		{
			// Declared outside the try so that the finally block can reach the relay process and
			// the config file. If setup fails before the relay starts, p is still null, and the
			// Kill in finally throws; that catch block absorbs it.
			Process p = null;
			string remotecfgFileName = null;
			try
			{
				ArrayList vncConnectorData = (ArrayList)clientIDandPwd;
				string clientID = (string)vncConnectorData[0];
				string fmitRCPassword = null;
				bool forceRemoteControl = false;
				// The count is checked before indexing and the type before casting, so a one-item
				// list gives a null password and a normal, unforced session.
				if (vncConnectorData.Count >= 2 && vncConnectorData[1] is string)
					fmitRCPassword = (string)vncConnectorData[1];
				if (vncConnectorData.Count >= 3 && vncConnectorData[2] is bool)
					forceRemoteControl = (bool)vncConnectorData[2];

				SetDefaultCursor mydel = new SetDefaultCursor(MySetCursor);
				string targetClientID = clientID;
				// This robot id is the target of both StartRemoteControl and StopRemoteControl,
				// and it is the prefix of the session name.
				string fmitID = _pc.GetGridData(targetClientID,DbConnector.FmitRobotIDColumn);

				// get password
				if (String.IsNullOrEmpty(fmitRCPassword))
				{
					// A password passed in the argument wins; GetFMITRCPwd is asked only when that
					// password is null or empty.
					fmitRCPassword = this.GetFMITRCPwd(targetClientID);
				}
				this.Invoke(mydel, new object[] {Cursors.AppStarting});

				string renrarenUserId = _pc.GetUser().FmitUserId;
				string renrarenPassword = _pc.GetUser().FmitPassword;

				// The parts are joined with no separator: id "R1", tick count 638000000000000000
				// and suffix 42 give "R163800000000000000042". The random suffix keeps two
				// sessions started in the same tick apart.
				string sessionName = fmitID + DateTime.Now.Ticks + NextSessionSuffix(10000);
				// These defaults are used unless the override read below replaces them.
				string reflectorServerIP = "203.0.113.10";
				int reflectorServerPort = 443;

				// The override is read from FMITRCPWDColumn and takes one of three forms. A bare
				// number replaces only the port. An address before a ':' replaces the address, and
				// a number after it replaces the port. An address followed only by ':' keeps port
				// 443.
				string rcReflectorOverride = _pc.GetGridData(targetClientID,DbConnector.FMITRCPWDColumn);
				if (rcReflectorOverride != null && !String.IsNullOrEmpty(rcReflectorOverride.Trim()))
				{
					int separatorIndex = rcReflectorOverride.IndexOf(':');
					if (separatorIndex < 0)
                    {
                        // Each rejection below restores the default cursor before the message box
                        // and then returns; the finally block still runs.
                        if (!Int32.TryParse(rcReflectorOverride, out reflectorServerPort))
                        {
                            SetDefaultCursor fixme = mydel;
                            this.Invoke(fixme, new object[] { Cursors.Default });

                            MessageBox.Show("Invalid remote control reflector override: " + rcReflectorOverride);
                            return;
                        }
                    }
					else
					{
						reflectorServerIP = rcReflectorOverride.Substring(0, separatorIndex);
						if(!ProXiUtil.IsValidIP(reflectorServerIP))
						{
							
							SetDefaultCursor fixme = mydel;
							this.Invoke(fixme, new object[] { Cursors.Default });

							MessageBox.Show("Invalid remote control reflector override (Invalid IP Address): " + rcReflectorOverride);
							return;
						}					
						// Only text after the first ':' is parsed as the port, so an empty tail
						// leaves the default port in place.
						if(rcReflectorOverride.Length> (separatorIndex+1))
						{
						string reflectorServerPortText = rcReflectorOverride.Substring(separatorIndex + 1);
                                if (!Int32.TryParse(reflectorServerPortText, out reflectorServerPort))
							{
								SetDefaultCursor fixme = mydel;
								this.Invoke(fixme, new object[] { Cursors.Default });

                                MessageBox.Show("Invalid remote control reflector override (Invalid Port): " + rcReflectorOverride);
								return;
							}
						}
						
					}
				}

				if (forceRemoteControl)
				{
					// The third argument is "force" here and empty in the normal branch; nothing
					// else differs between the two calls.
					_pc.StartRemoteControl(fmitID, sessionName, "force", reflectorServerIP, reflectorServerPort, renrarenUserId, renrarenPassword);
				}
				else
				{
					//======= Does normal RC
					_pc.StartRemoteControl(fmitID, sessionName, "", reflectorServerIP, reflectorServerPort, renrarenUserId, renrarenPassword);
				}

				// The counter is incremented before its first use, so the first port tried is
				// 5911.
				Int32 localReflectorPort = 5910; 
				bool launched = false;
				
				// Tries successive local ports until a relay client is still running after one
				// second. An exit within that second is taken as a failed bind, and the next port
				// is tried, up to 5999, the last port with a two-digit VNC display number.
				do
				{
					localReflectorPort++;

					string reflectorClientPath = "reflector-client.exe";
					// QuoteArgument turns the session name into a single quoted argument even if
					// it holds spaces or quotes.
					String argumentText=  "-connectviewer -rp "+reflectorServerPort+" -ra "+reflectorServerIP+" -lp "+localReflectorPort+" -sid "+QuoteArgument(sessionName);

					p = new Process();
					p.StartInfo.FileName = reflectorClientPath;
					p.StartInfo.Arguments = argumentText;
					p.StartInfo.UseShellExecute = false;
					p.StartInfo.CreateNoWindow = true;
					// Output is redirected and read asynchronously, so the relay keeps running
					// even when it writes more output than the pipe buffer holds.
					p.StartInfo.RedirectStandardOutput = true;
					p.Start();
					p.BeginOutputReadLine();
					Thread.Sleep(1000);
					if (!p.HasExited)
						launched = true;
				} while (!launched && localReflectorPort < 5999);

				// Reached only after all 89 ports from 5911 to 5999 were tried and each relay
				// exited within its second.
				if (!launched)
				{
					this.Invoke(mydel, new object[] { Cursors.Default });
					MessageBox.Show("The remote control relay exited at once on every local port from 5911 to 5999.");
					return;
				}

				Console.WriteLine("Reflector Launched on port: "+localReflectorPort);

				//launch vnc viewer
				string vncpwd = fmitRCPassword;

				// Sets up a VNC connection file that points the viewer at the local relay; a
				// password line is added only when a password is known.
				string configFileContent = "[connection]\r\nhost=localhost\r\nport="+localReflectorPort+"\r\n";

				if (!String.IsNullOrEmpty(vncpwd))
				{
					configFileContent += "password="+vncpwd +"\r\n";
				}

                                
                // A fixed name under the user's ApplicationData folder; the finally block deletes
                // it after the session.
                remotecfgFileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "remotecfg.vnc");

                File.WriteAllText(remotecfgFileName, configFileContent);

                localReflectorPort -= 5900;
				var vncviewerpath = "vncviewer.exe";
                var vncviewerargs = "/config \"" + remotecfgFileName + "\"";

				var vncviewperProcess = System.Diagnostics.Process.Start(vncviewerpath,vncviewerargs);

				// The cursor is reset before the wait, so the user sees a normal cursor for as
				// long as the viewer runs.
				this.Invoke(mydel, new object[] { Cursors.Default });
				vncviewperProcess.WaitForExit();

				SetDefaultCursor fixme2 = mydel;
				this.Invoke(fixme2, new object[] { Cursors.WaitCursor });

				// The relay is stopped before the server-side session is closed. StopRemoteControl
				// uses the same robot id and session name passed to StartRemoteControl.
				if (!p.HasExited)
					p.Kill();
				_pc.StopRemoteControl(fmitID, sessionName, "", renrarenUserId, renrarenPassword);


				SetDefaultCursor fixme3 = mydel;
				this.Invoke(fixme3, new object[] {Cursors.Default});
			}
			catch (Exception e)
			{
				// Any failure above is reported on the form's thread through MyShowError, with the
				// exception attached.
				ShowError showerrormydel = new ShowError(MyShowError);
				this.Invoke(showerrormydel, new object[] {"Error launch RenraRen Remote Control", e});
			}
			finally
			{
				// The finally block runs after normal exits, early returns and errors alike. A
				// Kill on a relay that has already exited throws here, and the exception is only
				// written to the console.
				try
				{
					p.Kill();
				}
				catch (Exception xce)
				{
					Console.WriteLine(xce);
				}
				try
				{
					// Removes the config file, which can hold the password line written above.
					if (remotecfgFileName != null && File.Exists(remotecfgFileName))
						File.Delete(remotecfgFileName);
				}
				catch (Exception dce)
				{
					Console.WriteLine(dce);
				}
				try
				{
					// A last cursor reset; any exception, such as one from Invoke after the form's
					// handle is gone, is ignored.
					SetDefaultCursor mydel = new SetDefaultCursor(MySetCursor);
					this.Invoke(mydel, new object[] {Cursors.Default});
				} catch (Exception)
				{
				}
			}


		}

		/// <summary>
		/// Returns a value from 0 to maxValue - 1: it takes four bytes from the cryptographic
		/// generator as a uint, modulo maxValue. For example, 123456 % 10000 gives 3456. A maxValue
		/// of 0 would divide by zero.
		/// </summary>
		private static int NextSessionSuffix(int maxValue)
		{
			byte[] buffer = new byte[4];
			using (System.Security.Cryptography.RandomNumberGenerator rng = System.Security.Cryptography.RandomNumberGenerator.Create())
			{
				rng.GetBytes(buffer);
			}
			return (int)(BitConverter.ToUInt32(buffer, 0) % (uint)maxValue);
		}

		/// <summary>
		/// Quotes a value for a Windows command line. Backslashes that come before a quote are
		/// doubled and the quote is escaped. Trailing backslashes are doubled so they do not escape
		/// the closing quote. For example, `a"b` becomes `"a\"b"`, `c:\dir\` becomes `"c:\dir\\"`,
		/// and null becomes `""`.
		/// </summary>
		private static string QuoteArgument(string value)
		{
			if (value == null) value = "";
			value = Regex.Replace(value, @"(\\*)""", @"$1$1\""");
			value = Regex.Replace(value, @"(\\+)$", "$1$1");
			return "\"" + value + "\"";
		}

		/// <summary>
		/// Runs pwvncpwd.exe with the quoted password and returns its trimmed standard output. It
		/// returns "" if any step throws. WaitForExit gives up after three seconds, but ReadToEnd
		/// then waits until the process closes its output.
		/// </summary>
		private String GetEncryptedVNCPassword(string clearpwd)
		{
			try
			{
				string encryptProgramPath = "pwvncpwd.exe";

				string pwordarg = QuoteArgument(clearpwd);
				Process p = new Process();
				p.StartInfo.FileName = encryptProgramPath;
				p.StartInfo.Arguments = pwordarg;
				p.StartInfo.UseShellExecute = false;
				p.StartInfo.CreateNoWindow = true;
				p.StartInfo.RedirectStandardOutput = true;
				p.Start();

				p.WaitForExit(3000);
				string output = p.StandardOutput.ReadToEnd();
				output = output.Trim();
				return output;
			}
			catch (Exception e)
			{
				Console.WriteLine(e);
				return "";
			}
		}
		
		/// <summary>
		/// MyShowError and MySetCursor are the targets of the ShowError and SetDefaultCursor
		/// delegates passed to Invoke, so they always run on the form's thread.
		/// </summary>
		public void MyShowError(string title, Exception ex)
		{
			ProXiUtil.ErrorDialog(this, title, ex);
		}
		public void MySetCursor(Cursor cursor)
		{
			this.Cursor = cursor;
		}
		/// <summary>
		/// True only when exactly one device is selected and its REMOTE_COMMAND_COLUMN value is not
		/// blank; a value of only whitespace counts as blank.
		/// </summary>
		private bool RemoteCommandEnabled()
		{
			ArrayList selectedDevices = GetSelectedDevices();
			if (selectedDevices.Count == 0)
			{
				return false;
			}
			else
			{
				if (selectedDevices.Count == 1)
				{
					string id = (string)selectedDevices[0];
					string path = _pc.GetGridData(id, REMOTE_COMMAND_COLUMN);
					if (path != null && !path.Trim().Equals(String.Empty))
					{
						return true;
					}
				}
				return false;
			}
		}

		/// <summary>
		/// Enables quick connect only for a single selected device whose FMITRCColumn reads "yes"
		/// in any letter case and for which GetFMITRCPwd returns a non-empty password.
		/// </summary>
		private bool RemoteControlQuickConnectEnabled()
		{
			ArrayList selectedDevices = GetSelectedDevices();
			if (selectedDevices.Count == 0)
			{
				return false;
			}
			else
			{
				if (selectedDevices.Count == 1)
				{
					var id = (string)selectedDevices[0];
					var RCEnabled = _pc.GetGridData(id, DbConnector.FMITRCColumn);
					if (String.IsNullOrEmpty(RCEnabled))
						return false;
					if (!RCEnabled.ToLower().Equals("yes")) return false;

					var password = GetFMITRCPwd(id);
					if (!String.IsNullOrEmpty(password))
						return true;
				}
			    return false;
			}
		}
		/// <summary>
		/// Opens a modeless RemoteCommandForm for the one selected device's configured path. When
		/// more than one device is selected, nothing happens and no message is shown.
		/// </summary>
		private void ShowRemoteCommand()
		{
			ArrayList selectedDevices = GetSelectedDevices();
			if (selectedDevices.Count == 0)
			{
				ProXiUtil.ErrorDialog(this, "Information", "You must select a device to control.");
			}
			else if (selectedDevices.Count == 1)
			{
				string id = (string)selectedDevices[0];
				string name = _pc.GetClientName(id);
				string ip = _pc.GetGridData(id, DbConnector.AgentIPColumn);
				string path = _pc.GetGridData(id, REMOTE_COMMAND_COLUMN);
				if (path != null && !path.Trim().Equals(String.Empty))
				{
					RemoteCommandForm rc = new RemoteCommandForm(name, path);
					rc.Show();
				}
				else
				{
					ProXiUtil.ErrorDialog(this, "Remote Command Not Configured","Remote Command is not configured for this computer.");
				}
			}
			
		}
		/// <summary>
		/// Follows the same selection rules as ShowRemoteCommand, but opens the form in its
		/// configuration mode (third argument true) and uses its own message for a missing path.
		/// </summary>
		private void ConfigureRemoteCommand()
		{
			ArrayList selectedDevices = GetSelectedDevices();
			if (selectedDevices.Count == 0)
			{
				ProXiUtil.ErrorDialog(this, "Information", "You must select a device to configure.");
			}
			else if (selectedDevices.Count == 1)
			{
				string id = (string)selectedDevices[0];
				string name = _pc.GetClientName(id);
				string ip = _pc.GetGridData(id, DbConnector.AgentIPColumn);
				string path = _pc.GetGridData(id, REMOTE_COMMAND_COLUMN);
				if (path != null && !path.Trim().Equals(String.Empty))
				{
					RemoteCommandForm rc = new RemoteCommandForm(name, path, true);
					rc.Show();
				}
				else
				{
					ProXiUtil.ErrorDialog(this, "Remote Command Not Available","Remote Command is not available for this computer.");
				}
			}
		}
		/// <summary>
		/// With one device, it offers the default name "customer-client - timestamp" for editing
		/// and takes the customer id from the first metadata value. With several devices, it asks
		/// once and then names each snapshot automatically. Devices missing from the lookup get an
		/// empty customer id, and only successful creations are counted.
		/// </summary>
		private void createGoldenServer()
		{
			ArrayList selectedDevices = GetSelectedDevices();
			if (selectedDevices.Count == 0)
			{
				ProXiUtil.ErrorDialog(this, "Information", "You must select a device to create a Profile Snapshot from.");
			}
			else
			{
				if (selectedDevices.Count == 1)
				{
					string defaultGoldenServerName =
						_pc.GetCustomerName((string) selectedDevices[0])+"-"+
						_pc.GetClientName((string) selectedDevices[0])+" - "+DateTime.Now;

					Widgets.InputDialog dlg = new Widgets.InputDialog(
						"Create Profile Snapshot...", 
						"Profile Snapshot Name:",
                        defaultGoldenServerName);
					// Only an OK result continues; cancelling leaves without a snapshot or
					// message.
					DialogResult ret = dlg.ShowDialog(this);

					if (ret == DialogResult.OK)
					{
						string[] customerIDs = _pc.GetMetadataColumnValues(DbConnector.CustomerColumn, selectedDevices);
						if (customerIDs.Length > 0)
						{
							string customerID = customerIDs[0];
							string goldenName = dlg.GetResult();
							if (_pc.CreateGoldenServerData((string) selectedDevices[0], goldenName, customerID))
							{
								MessageBox.Show(this,"Profile Snapshot named '"+goldenName+"' created successfully.");
							}
							else
							{
								// A false return from CreateGoldenServerData is reported as a
								// blank or duplicate name.
								ProXiUtil.ErrorDialog(this, "Error", "Unable to create Profile Snapshot. Please ensure the name is not blank and unique.");
							}
						}
						else
						{
							ProXiUtil.ErrorDialog(this, "Error", "Unable to create Profile Snapshot. Cannot retrieve the Customer ID for the selected computer.");
						}
					}
				}
				else
				{
					if (MessageBox.Show(this,"Multiple computers are selected. Create a Profile Snapshot all selected servers?", "Create Profile Snapshot", MessageBoxButtons.OKCancel)
						== DialogResult.OK)
					{
						Hashtable lookup = _pc.GetClientIdtoCustomerLookup();
						int created = 0;
						for (int i = 0; i<selectedDevices.Count; i++)
						{
							string customerID = "";
							if (lookup.ContainsKey((string)selectedDevices[i]))
								customerID = (string)lookup[(string)selectedDevices[i]];
							DateTime now = DateTime.Now;
							string goldenName = _pc.GetCustomerName((string) selectedDevices[i])+"-"+_pc.GetClientName((string) selectedDevices[i])+" - "+now;
							if (_pc.CreateGoldenServerData((string) selectedDevices[i], goldenName, customerID))
							{
								created++;
							}
						}
						// The summary appears only when at least one snapshot was created; if all
						// fail, no message is shown.
						if (created>0)
						{
			
							MessageBox.Show(this,""+created+" of "+selectedDevices.Count+" Profile Snapshots created successfully.");
						}
					}
				}
			}
		}
		private void createGoldenServerMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			createGoldenServer();
		}
		private void manageGoldenServerMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				ManageGoldenServerForm f = new ManageGoldenServerForm(_pc);
				f.ShowDialog(this);
			}
			catch (Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Manage Golden Server", ex);
			}
		}

		private void RefreshSummaryView()
		{

		}
		/**
		 * Builds the dashboard. The dashboard has 1 amu for each alarm column.  
		 */
		private void BuildDashboard()
		{
			// BuildDashboard returns without change when app monitoring is not included, when the
			// dashboard is locked, or when no view tab is selected.
			if (!ProXiVersion.INCL_APPMON)
			{
				return;
			}
			if (lockDashBoardCheckBox.Checked)
			{
				return; // don't do anything
			}
			if (_viewTabs == null || _viewTabs.SelectedTab == null)
				return;

			dashboardViewLabel.Text = _viewTabs.SelectedTab.Text;

			AlarmSummaryUserControl amu;
			// Every pooled control is disabled first, and those still needed are re-enabled below.
			// With four pooled controls and two alarm columns, the first two are given the new
			// columns and the last two stay disabled in the panel.
			foreach (object o in _alarmSummaryUserControlPool)
			{
				amu = (AlarmSummaryUserControl)o;
				amu.EnableControl = false;
			}
			
			DateTime startSummaryView =  DateTime.Now; 

			int poolPointer = 0;
			foreach (string s in _selectedColumns)
			{
				if (ProXiUtil.IsAlarmColumn(s))
				{
					amu = null;
					// Pooled controls are reused by position, and a new one is created and added
					// to the panel only when the pool is used up.
					if (_alarmSummaryUserControlPool.Count > poolPointer)
					{
						amu = (AlarmSummaryUserControl) _alarmSummaryUserControlPool[poolPointer];
						amu.SetColumn(s);
					}
					else
					{
						amu = new AlarmSummaryUserControl(_pc, s);
						summaryViewDashElemPanel.Controls.Add(amu);
						_alarmSummaryUserControlPool.Add(amu);
					}
					amu.EnableControl = true;
					poolPointer++;
				}
			}
			ProXiUtil.Print("*** Complete Dashboard Build Time: "+DateTime.Now.Subtract(startSummaryView));
			// Runs one refresh at once so that reassigned or new controls show data without
			// waiting for the timer.
			dashboardTimer_Tick(this, System.EventArgs.Empty);
		}

		private void dashboardTimer_Tick(object sender, EventArgs e)
		{
			try
			{
				ArrayList columnList = new ArrayList();
				ArrayList usercontrolList = new ArrayList();
				// Collects every AlarmSummaryUserControl in panel order, whether it is enabled or
				// not; that order decides which data column each control gets.
				foreach (Control c in summaryViewDashElemPanel.Controls)
				{
					if (c is AlarmSummaryUserControl)
					{
						AlarmSummaryUserControl amu = (AlarmSummaryUserControl) c;
						columnList.Add(amu.GetColumnID());
						usercontrolList.Add(amu);
					}
				}
				// Three fixed columns come first, so the k-th control's column sits at index 3 +
				// k. This matches userControlIndex starting at 3 below.
				string[] columnNameArray = new string[3 + columnList.Count];
				columnNameArray[0] = DbConnector.ClientIdColumn;
				columnNameArray[1] = DbConnector.ClientNameColumn;
				columnNameArray[2] = DbConnector.ClientIPColumn;
				for (int i = 0; i < columnList.Count; i++)
				{
					columnNameArray[3+i] = (string) columnList[i];
				}

				for (int i = 0; i < columnNameArray.Length; i++)
				{
					string thiscol = columnNameArray[i];
					// An id that starts with "!@" and splits on '@' into exactly five pieces is
					// replaced by "!ic" plus the fourth piece: "!@a@b@c@d" becomes "!icc". Any
					// other id is queried as it is.
					if (thiscol.StartsWith("!@"))
					{
						string[] pieces = thiscol.Split('@');
						if (pieces.Length == 5)
						{
							string compressed = "!ic"+pieces[3];
							columnNameArray[i] = compressed;
						}
					}
				}

				bool isNetworkView = false;
                bool isComputersView = false;

				// The view name picks which trailing flags go to GetGridData. A view that is
				// neither the default computers view nor the default network view uses the shorter
				// overload.
				if (_selectedView != null)
				{
					if (_selectedView.Equals(ProXiConnector.DEFAULT_COMPUTERS_VIEW_NAME))
						isComputersView = true;
					else if (_selectedView.Equals(ProXiConnector.DEFAULT_NETWORK_VIEW_NAME))
						isNetworkView = true;
				}

				string[][] data;

				// The read below resets the connector's "grid updated" flag, so a change it
				// flags is handed on to the main grid's next tick.
				if (!_pause && _pc.IsGridCacheUpdated())
					refreshGridNow = true;

				// A limited user's own filter always applies; otherwise no filter is passed. A
				// checked active-alarms box sends 0, and an unchecked one sends -1.
				if (UserManager.ViewIsLimited())
	            {
					if (isNetworkView)
						data= _pc.GetGridData(columnNameArray, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), true, false);
					else if(isComputersView)
						data= _pc.GetGridData(columnNameArray, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), false, false);
					else
						data= _pc.GetGridData(columnNameArray, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), false);
				}
				else
				{
					if (isNetworkView)
						data= _pc.GetGridData(columnNameArray, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, null, null, UserManager.GetCustomerID(), true, false);
					else if (isComputersView)
						data = _pc.GetGridData(columnNameArray, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, null, null, UserManager.GetCustomerID(), false, false);
					else
						data= _pc.GetGridData(columnNameArray, activeAlarmsOnlyCheckTool.Checked ? 0 : -1, null, null, UserManager.GetCustomerID(), false);
				}
				int userControlIndex = 3;							
				foreach (object o in usercontrolList)
				{
					AlarmSummaryUserControl amu = (AlarmSummaryUserControl) o;
					amu.UpdateData(data, userControlIndex);
					userControlIndex++;
				}
				// Only the overview console, the radar and the ticker read what this counts.
				if (_dashboardTool != null || _radarTool != null || _issuesTickerTool != null)
					refreshDashboard();
			}
			catch (Exception ex)
			{
				// Errors are reported through ProXiUtil.Error, not through the ErrorDialog used
				// elsewhere in this file.
				ProXiUtil.Error("Error in Dashboard Timer", ex);
			}
		}

		private void addNetworkDeviceMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			try
			{
				NetworkDeviceAddForm f = new NetworkDeviceAddForm(_pc);
				f.ShowDialog(this);
			}
			catch (Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Add Network Device Form", ex);
			}
		}

		private void configAppFlowMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			AppFlow.AppFlowWizard afw = new AppFlow.AppFlowWizard(_pc);
			afw.ShowDialog(this);
		}

		/// <summary>
		/// The dashboard is built only on the first click; _dashboardInitialized stops any later
		/// rebuild from this handler.
		/// </summary>
		private void summaryTab_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			if (!_dashboardInitialized)
			{

				this.Cursor = Cursors.WaitCursor;
				BuildDashboard();
				_dashboardInitialized = true;
				this.Cursor = Cursors.Default;
			}
		}

		private void logicialViewSmartTreeView_Click(object sender, EventArgs e)
		{
			try
			{
                var curItem = (Node)logicialViewSmartTreeView.SelectedItem;

				if (curItem == null) return;

				if (logicialViewSmartTreeView.Items.Count == 0)
					return;// something wrong with tree build;

				// Clearing first means that no device from an earlier tree selection stays in the
				// limiter.
				_alarmDeviceLimiter.Clear();

				// For the root node the limiter is left empty, so the alarm tab loads with no
				// device limit.
				if (curItem == logicialViewSmartTreeView.Items[0])
				{
					_alarmDeviceLimiter.Clear();
					loadAlarmListTab(true);// load ALARMS Tab with limitter data
					return;
				}

				Hashtable limiters = new Hashtable();
                var curItemR = (Node)curItem;
				ArrayList colNames = GetLogicalCategories();
				// Walks from the clicked node up toward the root. A node at depth d (its number of
				// ancestors) sets the category at index d - 1 to its text. For example, "Site A"
				// under "Acme" gives the first category "Acme" and the second "Site A".
				while (curItemR.ParentItem != null)
				{
					string levelName = curItemR.Text;
					int depth=0;
                    for (Node t = curItemR; t.ParentItem != null; t = (Node)t.ParentItem)
					{
						depth++;
					}
					if (depth != 0)
					{
						string fieldName = (string) colNames[depth -1];
						limiters[fieldName] = levelName;
					}
                    curItemR = (Node)curItemR.ParentItem;
				}

				// Column 0 is the client id, and the limiter columns follow in key order. The
				// match loop looks each column up by name, so that order does not matter.
				string[] columnNameArray = new string[limiters.Keys.Count + 1];
				columnNameArray[0] = DbConnector.ClientIdColumn;
				int ai = 1;
				foreach (string k in limiters.Keys)
				{
					columnNameArray[ai] = k;
					ai++;
				}

				// get whole dataset.
				string[][] data;
				string limitField = "";
				if(filterComboBoxTool.SelectedItem!=null && filterComboBoxTool.SelectedItem.Text!=null)
					limitField = filterComboBoxTool.SelectedItem.Text;
				string limitData = "";
				if(filterLimitComboBoxTool.SelectedItem!=null && filterLimitComboBoxTool.SelectedItem.Text!=null)
					limitData = filterLimitComboBoxTool.SelectedItem.Text;
				// A user limit replaces the toolbar filter fields when it is set.
				if (UserManager.ViewIsLimited()) //regardless if uservalue limiter is enabled, use this!
				{
					data = _pc.GetGridData(columnNameArray, activeAlarmsOnlyCheckTool.Checked?0:-1, UserManager.LimitFilterBy(), UserManager.LimitFilter(),UserManager.GetCustomerID(), false);
				}
				else
				{
					data = _pc.GetGridData(columnNameArray, activeAlarmsOnlyCheckTool.Checked?0:-1, limitField, limitData, UserManager.GetCustomerID(), false);
				}
				// do row scan...
				for (int i = 0; i < data.Length; i++)
				{
					// For Each Row
					string id = data[i][0];
					bool matches = true;
					// A row is kept only if every limiter column equals the node text exactly. A
					// node labelled "<not specified>" matches an empty value.
					for (int j = 1; j < columnNameArray.Length; j++)
					{
						// For each col
						string limitcol = (string) limiters[columnNameArray[j]];
						if (limitcol.Equals("<not specified>")) limitcol = "";
						if (!data[i][j].Equals(limitcol))
						{
							matches = false;
							break;
						}
					}
					if (!matches)
					{
						continue;
					}
					_alarmDeviceLimiter.Add(id);
				}
				loadAlarmListTab(true);// load ALARMS Tab with limitter data
			}
			catch (Exception ex)
			{
				ProXiUtil.Error("Error in Logical Tree Click",ex);
			}
		}

		private void viewDashboardMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Selecting the tab alone does not build the dashboard, so the click handler is called
			// as well.
			this.systemsTabStrip.SelectedItem = summaryTab;
			this.summaryTab_Click(sender,e);
		}

		private void bulkAssignMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			// Both filter values default to empty strings when no item is selected.
			string limitField = "";
			string limitData = "";
			if(filterComboBoxTool.SelectedItem!=null && filterComboBoxTool.SelectedItem.Text!=null)
				limitField = filterComboBoxTool.SelectedItem.Text;
			if(filterLimitComboBoxTool.SelectedItem!=null && filterLimitComboBoxTool.SelectedItem.Text!=null)
				limitData = filterLimitComboBoxTool.SelectedItem.Text;
			try
			{
				BulkAssignForm f = new BulkAssignForm(_pc, limitField, limitData, _selectedColumns);
				f.ShowDialog(this);
			}
			catch(Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Assign Monitoring Template Form", ex);
			}
		}

		private void manageAlarmsMenuItem_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{

			try
			{	
				string limitField = null;
				string limitData = null;
			
				if(filterComboBoxTool.SelectedItem!=null && (filterComboBoxTool.SelectedItem.Text != null))
					limitField = filterComboBoxTool.SelectedItem.Text;
				if(filterLimitComboBoxTool.SelectedItem!=null && (filterLimitComboBoxTool.SelectedItem.Text != null))
					limitData =  filterLimitComboBoxTool.SelectedItem.Text;
                
				// Unlike the other dialogs, this form receives null rather than an empty string
				// when a filter is not set.
				if(limitField!=null && limitField.Equals(String.Empty))
					limitField = null;
				if(limitData!=null && limitData.Equals(String.Empty))
					limitData = null;

				ArrayList clientlist = this.GetCurrentClientsList();

				if (clientlist == null || clientlist.Count == 0)
				{
					this.Cursor = Cursors.Default;
					return;
				}
				ArrayList filtered_clientlist = new ArrayList();
				Hashtable allowed = UserManager.GetAllowedSystems();
				// A null allowed table means no restriction: the whole current client list is
				// passed on.
				if (allowed == null) 
				{
					filtered_clientlist = clientlist;
				}
				else
				{
					foreach(string clientid in clientlist)
						if(allowed.ContainsKey(clientid))
							filtered_clientlist.Add(clientid);
				}

				ManageAlarmsForm f = new ManageAlarmsForm(filtered_clientlist, _pc, limitField, limitData);
				f.Show();
			}
			catch(Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Manage Alarms Form", ex);
			}
		}

		private void menuItemMonTemplates_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			string limitField = "";
			string limitData = "";
			if(filterComboBoxTool.SelectedItem!=null && filterComboBoxTool.SelectedItem.Text!=null)
				limitField =  filterComboBoxTool.SelectedItem.Text;
			if(filterLimitComboBoxTool.SelectedItem!=null &&  filterLimitComboBoxTool.SelectedItem.Text!=null)
				limitData = filterLimitComboBoxTool.SelectedItem.Text;
			try
			{
                
				MeldeTo.ProX.ProXiViewer.Templates.DefineTemplatesForm f = 
					new MeldeTo.ProX.ProXiViewer.Templates.DefineTemplatesForm(_pc, limitField, limitData, _selectedColumns);
				f.Show(this);
			}
			catch(Exception ex)
			{
				ProXiUtil.ErrorDialog(this, "Error in Define Templates Form", ex);
			}
		}

		public static void SetImageList(System.Windows.Forms.ImageList imageList16)
		{
			GLOBAL_IMAGELIST_16 = imageList16;
		}

		private void gridControl1_KeyPress(object sender, KeyPressEventArgs e)
		{

		}

		private void gridControl1_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.C && e.Control)// control-c
			{
				CopyCellToClipboard();
			}
		}
		
		/// <summary>
		/// Copies only the current cell's value and does nothing when there is no cell or it holds
		/// no value.
		/// </summary>
		private void CopyCellToClipboard()
		{
			if (gridControl1.CurrentCell != null && gridControl1.CurrentCell.Value != null)
			{
				System.Windows.Forms.Clipboard.SetDataObject(gridControl1.CurrentCell.Value);
			}
		}
		/// <summary>
		/// The header lists visible column titles, and each selected data row then writes every one
		/// of its cells. Every value is followed by a comma, and values are not quoted. Nothing is
		/// copied unless a current cell exists.
		/// </summary>
		private void CopyRowsToClipboard()
		{
			if (gridControl1.CurrentCell != null)
			{
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				foreach (Column c in gridControl1.Columns)
				{
					if (c.Visible)
					{
						sb.Append(c.Title);
						sb.Append(",");
					}
				}
				sb.Append("\r\n");
				foreach (Row r in gridControl1.SelectedRows)
				{
					// Only data rows are written; other row types in the selection, such as group
					// rows, are skipped.
					if (r is DataRow)
					{
						DataRow dr = (DataRow) r;
						for(int i=0;i<dr.Cells.Count;i++)
						{
							sb.Append(dr.Cells[i].Value);
							sb.Append(",");
						}
						sb.Append("\r\n");
					}
				}
				System.Windows.Forms.Clipboard.SetDataObject(sb.ToString());
			}
		}

		private void menuItemCopyCell_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			CopyCellToClipboard();
		}

		private void menuItemCopyRows_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			CopyRowsToClipboard();
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// The help form comes from GetInstance, not from a new instance.
			Widgets.HelpForm form=Widgets.HelpForm.GetInstance();
			form.ShowHelp(this, "http://help.example/olhelp/Operations/maingridview.html");
		}

		private void activeAlarmsOnlyCheckTool_CheckedChanged(object sender, System.EventArgs e)
		{
			// The grid is refreshed first, so HideBlankColumns checks the newly filtered rows.
			RefreshGrid(false,false);
            HideBlankColumns();
		}

		private void alarmGridControl_SelectedRowsChanged(object sender, System.EventArgs e)
		{
			// The work-alarm action is enabled only when exactly one alarm row is selected.
			if (alarmGridControl.SelectedRows.Count != 1)
			{
				_alarmWorkAlarm.Enabled = false;
			}
			else
			{
				_alarmWorkAlarm.Enabled = true;
			}
		}

		private void groupByCustomerCheckTool_CheckedChanged(object sender, System.EventArgs e)
		{
			// Existing grouping is cleared before the refresh, so that RefreshGrid(true) rebuilds
			// the grid from no groups.
			gridControl1.GroupTemplates.Clear();
			RefreshGrid(true);
		}

		private void toolTip1_Popup_1(object sender, System.Windows.Forms.PopupEventArgs e)
		{
		
		}
	}
}
