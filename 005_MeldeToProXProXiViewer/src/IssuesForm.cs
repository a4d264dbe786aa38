/*
 * Builds an issue report for one or more devices from their alarms over the last 1, 3 or 7 days,
 * and draws charts of the direct causes behind the chosen issue. Choosing a device in the combo
 * box fills _devices and runs LoadDeviceSpecific. That method calls LoadAlarms to fetch alarms
 * with their diagnostics, BuildIssuesList to group them into _issueCount and _issues,
 * LoadIssuesListBox to list the issues by count, and LoadGraphs for the first issue. Picking
 * another issue only reruns LoadGraphs over the tables already built. The toolbar range buttons
 * change _daysBack and rerun the whole chain, and the _init flag keeps the combo box from loading
 * data before the constructor has set every field.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Imaging;

using Xceed.Chart.Core;
using Xceed.Chart.Standard;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;
using MeldeTo.Util;


namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Shows the alarm issues of a device, grouped by type, with charts of their direct causes.
	/// </summary>
	public class IssuesForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ComboBox clientListComboBox;
		private System.Windows.Forms.ListBox issuesListBox;
		private System.Windows.Forms.LinkLabel alarmHistLinkLabel;
		private System.Windows.Forms.Button closeButton;

		/// <summary>
		/// Connector used for client names, alarm and diagnostic retrieval, and diagnostics fetched
		/// one by one when an alarm comes without one.
		/// </summary>
		private ProXiConnector _pc;

		/// <summary>
		/// The list passed to the constructor itself, not a copy, so the Clear and Add calls in
		/// clientListComboBox_SelectedIndexChanged change the caller's list too; it holds the
		/// devices the next LoadAlarms will query.
		/// </summary>
		private System.Collections.ArrayList _devices;
		/// <summary>
		/// Display names, in the same order as _allDevices, so a combo box index also indexes
		/// _allDevices.
		/// </summary>
		private System.Collections.ArrayList _deviceNames;
		/// <summary>
		/// Copy of the full device list taken in the constructor; it keeps every device after
		/// _devices has been narrowed to one.
		/// </summary>
		private System.Collections.ArrayList _allDevices;
		/// <summary>
		/// Filled by LoadAlarms from the same fetch as _diags; BuildIssuesList reads both arrays
		/// with one index, so entry i of _diags belongs to alarm i.
		/// </summary>
		private MeldeTo.ProX.Common.Data.AlarmData[] _alarms;
		private MeldeTo.ProX.Common.Data.DiagnosticData[] _diags;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private Xceed.Chart.ChartControl chartControl1;
		private Xceed.Chart.ChartControl chartControl2;
		/// <summary>
		/// Prefix put in front of a mail value to store per-user totals in the same cause table as
		/// process names; LoadGraphs splits keys on this prefix to choose between the severity
		/// chart and the per-user chart.
		/// </summary>
		private string USERCAUSESPECIFIER = "##UsER##";

		/// <summary>
		/// Length of the fetch window in days, set to 1, 3 or 7 by the toolbar handlers; LoadAlarms
		/// starts its range this many days before now.
		/// </summary>
		private int _daysBack = 1;
		/// <summary>
		/// Issue name to number of occurrences; it feeds the list box, and an issue can be counted
		/// here without getting any entry in _issues.
		/// </summary>
		private Hashtable _issueCount = new Hashtable();
		/// <summary>
		/// Issue name to a Hashtable of direct cause to a row Hashtable with "alarmcount", "totavg"
		/// and, for summed causes, "sum"; filled by incrementDirectCause and read by LoadGraphs.
		/// </summary>
		private Hashtable _issues = new Hashtable();
		/// <summary>
		/// Not used for the fetch here; it is only passed on to AlarmsForm.
		/// </summary>
		private int _minutesBack = 0;
		/// <summary>
		/// Stays false while the constructor fills the combo box, so the SelectedIndexChanged
		/// handler does nothing until every field is ready.
		/// </summary>
		private bool _init = false;
		private Panel panel1;
		/// <summary>
		/// Name of the selected combo entry, used as the first part of each chart title.
		/// </summary>
		private string _currentComputer = "";
		private Xceed.Chart.ChartControl chartControl3;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar1;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool a24hCheckTool;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool a3dCheckTool;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool a7dCheckTool;
		private LinkLabel linkLabel1;
		
		public IssuesForm(ProXiConnector pc, System.Collections.ArrayList deviceIDs, int minutesBack)
		{
			// InitializeComponent must run first, because SetupContextMenus and LoadClientComboBox
			// use the controls it creates.
			InitializeComponent();

			_pc = pc;
			_devices = deviceIDs;
			// Copy taken before _devices is ever cleared, so the full set can be restored for the
			// ad-hoc group entry.
			_allDevices = new System.Collections.ArrayList(_devices);
			_minutesBack = minutesBack;

			_deviceNames = new System.Collections.ArrayList();
			string name;
			foreach (string id in _allDevices)
			{
				// A device with no client name is shown by its id, which keeps _deviceNames the
				// same length and order as _allDevices.
				name = _pc.GetClientName(id);
				if (name == null) name = id;
				_deviceNames.Add(name);
			}

			SetupContextMenus();

			LoadClientComboBox();
			// Set only after LoadClientComboBox, so its SelectedIndex change is ignored and no
			// data is loaded twice during construction.
			_init = true;

			if (clientListComboBox.Items.Count > 0)
			{
				// LoadClientComboBox already chose index 0, so setting it again raises no change
				// event; the handler is therefore called directly to load the first device.
				clientListComboBox.SelectedIndex = 0;
				clientListComboBox_SelectedIndexChanged(this, EventArgs.Empty);
			}

			ProXiUtil.ModifyFormTitle(this, pc);
		}


		/// <summary>
		/// Gives each of the three charts its own menu whose single item copies that chart's image
		/// to the clipboard.
		/// </summary>
		protected void SetupContextMenus()
		{
			ContextMenu cMenu = new ContextMenu();
			cMenu.MenuItems.Add("Copy to Clipboard", new EventHandler(popupChart1));
			chartControl1.ContextMenu = cMenu;

			cMenu = new ContextMenu();
			cMenu.MenuItems.Add("Copy to Clipboard", new EventHandler(popupChart2));
			chartControl2.ContextMenu = cMenu;

			cMenu = new ContextMenu();
			cMenu.MenuItems.Add("Copy to Clipboard", new EventHandler(popupChart3));
			chartControl3.ContextMenu = cMenu;
		}

		private void popupChart1(System.Object sender, System.EventArgs e) 
		{
			// The sender is the menu item built in SetupContextMenus; its text is checked so that
			// only the copy item acts.
			MenuItem mi = (MenuItem) sender;
			string option =  mi.Text;
			if (option == "Copy to Clipboard")
			{
				// Copies the chart as an image the size of the control, in 32-bit RGB format.
				chartControl1.ImageExport.CopyToClipboard(chartControl1.Size,PixelFormat.Format32bppRgb,false);
			}
		}
		private void popupChart2(System.Object sender, System.EventArgs e) 
		{
			MenuItem mi = (MenuItem) sender;
			string option =  mi.Text;
			if (option == "Copy to Clipboard")
			{
				chartControl2.ImageExport.CopyToClipboard(chartControl2.Size,PixelFormat.Format32bppRgb,false);
			}
		}

		private void popupChart3(System.Object sender, System.EventArgs e) 
		{
			MenuItem mi = (MenuItem) sender;
			string option =  mi.Text;
			if (option == "Copy to Clipboard")
			{
				chartControl3.ImageExport.CopyToClipboard(chartControl3.Size,PixelFormat.Format32bppRgb,false);
			}
		}

		/// <summary>
		/// Runs the full reload for the current _devices and _daysBack: fetch, group, list, then
		/// chart. Each call rebuilds everything from the server data.
		/// </summary>
		protected void LoadDeviceSpecific()
		{
			ProXiUtil.Print("Load Alarms: " + DateTime.Now);
			LoadAlarms();

			ProXiUtil.Print("Build Issues: " + DateTime.Now);
			// Must follow LoadAlarms, since it reads _alarms and _diags; LoadIssuesListBox and
			// LoadGraphs then read the tables it builds.
			BuildIssuesList();

			ProXiUtil.Print("Load Issues Box: " + DateTime.Now);
			LoadIssuesListBox();

			if (issuesListBox.Items.Count > 0)
			{
				// Setting the index raises issuesListBox_SelectedIndexChanged, which also calls
				// LoadGraphs for this entry.
				issuesListBox.SelectedIndex = 0;
				chartControl3.Visible = true;

				ProXiUtil.Print("Load Graphs: " + DateTime.Now);
				// The entry text is "count<tab>issue", passed here whole; LoadGraphs finds no
				// table for that key and returns at once, leaving the charts to the selection
				// handler.
				LoadGraphs((string) issuesListBox.SelectedItem);
				ProXiUtil.Print("Done: " + DateTime.Now);

				chartControl1.Visible = true;
				chartControl2.Visible = true;
			}
			else
			{
				// With no issues at all, every chart is hidden so results from the previous device
				// or range are not left on screen.
				chartControl1.Visible = false;
				chartControl2.Visible = false;
				chartControl3.Visible = false;
			}
		}

		/// <summary>
		/// Fills the combo box from _deviceNames; the item order must match _allDevices for the
		/// index lookup in clientListComboBox_SelectedIndexChanged.
		/// </summary>
		protected void LoadClientComboBox()
		{
			clientListComboBox.Items.Clear();
			clientListComboBox.Items.AddRange(_deviceNames.ToArray());
			if (clientListComboBox.Items.Count > 0)
			{
				clientListComboBox.SelectedIndex = 0;
			}
		}

		/// <summary>
		/// Fetches alarms and diagnostics from _daysBack days before now. Example: with _daysBack =
		/// 3 at noon, the start is noon three days earlier. dEnd is only used in the log line
		/// below.
		/// </summary>
		public void LoadAlarms()
		{
			System.DateTime dEnd = System.DateTime.Now;
			System.DateTime dStart = dEnd.AddDays(-_daysBack);

			object[] alarmAndDiags;

			DateTime startTime;

			// Loops until the fetch succeeds or the user cancels the retry prompt, and shows the
			// elapsed time of each failed attempt.
			while (true) 
			{
				startTime = System.DateTime.Now;
				try
				{
					alarmAndDiags = _pc.GetAlarmAndDiagnostics(_devices, MeldeTo.Util.DbUtil.NOT_SET, false, dStart, MeldeTo.Util.DbUtil.NOT_SET);
				} 
				catch (Exception)
				{
					if (MessageBox.Show(this, "An error was encountered while attempting to retrieve alarms and diagnostics for the given time range. Elapsed time was " + System.DateTime.Now.Subtract(startTime) + ". The system could be temporarily busy. Attempt to retry alarm retrieval?",  "Warning", MessageBoxButtons.RetryCancel)==DialogResult.Retry)
					  continue;              // fetching alarm data may take a long time, we will allow the user to retry as many times as desired.
					// On Cancel, _alarms and _diags are emptied, so the next steps in
					// LoadDeviceSpecific show no issues for this device and range.
					_alarms = new MeldeTo.ProX.Common.Data.AlarmData[0];
					_diags = new MeldeTo.ProX.Common.Data.DiagnosticData[0];
					return;                  // otherwise, exit 
				}
				break; // we have managed to get the alarms, exit the loop
			}
			
			// The result array holds the alarms at index 0 and the matching diagnostics at index
			// 1.
			_alarms = (MeldeTo.ProX.Common.Data.AlarmData[]) alarmAndDiags[0];
			_diags = (MeldeTo.ProX.Common.Data.DiagnosticData[]) alarmAndDiags[1];

			ProXiUtil.Print("Retrieving Alarms from: " + dStart + " to: " + dEnd + " #alarms=" + _alarms.Length);
		}

		/// <summary>
		/// Lists each issue as "count&lt;tab&gt;issue", ordered by StringDoubleComparer over the
		/// counts, which are turned into strings so that comparer can be used.
		/// </summary>
		public void LoadIssuesListBox()
		{
			issuesListBox.Items.Clear();

			ArrayList issues = new ArrayList();
			ArrayList counts = new ArrayList();
			int count;
			foreach (string issue in _issueCount.Keys)
			{
				count = (int) _issueCount[issue];
				issues.Add(issue);
				counts.Add("" + count);
			}
			// Array.Sort moves sIssues in step with sCounts, so every issue keeps its own count
			// after sorting.
			Array sCounts = counts.ToArray();
			Array sIssues = issues.ToArray();
			Array.Sort(sCounts,sIssues,new StringDoubleComparer());
			for (int i=0; i<sIssues.Length; i++)
				issuesListBox.Items.Add("" + sCounts.GetValue(i) + "\t" + sIssues.GetValue(i));
		}

		/// <summary>
		/// Turns each alarm into one or more issues and records, per issue, the direct causes with
		/// a value each. Every flag block is checked on its own, so one alarm can add to several
		/// issues.
		/// </summary>
		public void BuildIssuesList()
		{
			// Both tables are cleared first, so a reload shows only the current fetch and range.
			_issues.Clear();
			_issueCount.Clear();

			for (int i=0; i<_alarms.Length; i++)
			{
				MeldeTo.ProX.Common.Data.AlarmData a = _alarms[i];
				// Assumes _diags is at least as long as _alarms; a null entry is fetched per alarm
				// below, when the CPU or memory block needs it.
				MeldeTo.ProX.Common.Data.DiagnosticData d = _diags[i];
				// Reset for every alarm; "Other", "Unspecified" and 0 stay in place only when no
				// block below changes them.
				DateTime alDateTime = DateTime.Now;
				string issue = "Other";
				string directCause = "Unspecified";
				double dUtil = 0;
				string mail = null;

				if (a.IsCpuAlarm)
				{
					issue = "CPU Over-Utilization";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);

					// The fetched diagnostic is kept in d, so the memory block of the same alarm
					// reuses it instead of fetching again.
					if (d == null) d = _pc.GetDiagnostic(a.AlarmId);
					System.Collections.Hashtable topcpu = d.GetTopCpu();
					System.Collections.ArrayList itemKeys = new ArrayList(topcpu.Keys);
					System.Collections.ArrayList itemValues = new ArrayList(topcpu.Values);
					Array itemsSValues = itemValues.ToArray();
					Array itemsSKeys = itemKeys.ToArray();
					// Sorts the process keys by their utilization strings with
					// StringDoubleComparer, keeping key and value paired.
					Array.Sort(itemsSValues,itemsSKeys,new StringDoubleComparer());
					for (int ai=0; ai<itemsSValues.Length; ai++)
					{
						string compositeName = (string) itemsSKeys.GetValue(ai);
						string name = compositeName;
						string owner = "unknown";
						// Reset for each process, so a mail value never carries over to a process
						// whose name has no owner part.
						mail = null;   // clear the mail address if not found from the name
						try 
						{
							// Names of the form "[owner] name" are split. Example: "[ab-cd] proc"
							// gives sepan 6, name " proc" with its leading space, owner "ab-cd",
							// and mail "cd" from after the first dash; an owner with no dash gives
							// the whole owner as mail.
							int sepan = compositeName.IndexOf("] ");
							if (sepan > 0) 
							{
								name = compositeName.Substring(sepan+1);
								owner = compositeName.Substring(1, sepan-1);
								int dash = owner.IndexOf("-");
								mail = owner.Substring(dash+1);
							}
						} 
						catch (Exception ex) 
						{
							ProXiUtil.Print(ex);
						}

						string sVal = (string) itemsSValues.GetValue(ai);
						double dVal = 0;
						try
						{
							// Parsed with the invariant culture and rounded to two places; an
							// unparsable value stays 0 and is still recorded.
							dVal=double.Parse(sVal, NumberFormatInfo.InvariantInfo );
							dVal = Math.Round(dVal,2);
						} 
						catch (Exception)
						{
						}
						directCause = name;
						dUtil = dVal;
						// Each process adds its utilization to its own cause; with no "sum" flag
						// LoadGraphs shows the average over alarms.
						incrementDirectCause(issue, directCause, dVal);
						if (mail != null) 
						{
							// The same value is added a second time under the prefixed mail key,
							// which LoadGraphs draws in the per-user chart instead of the severity
							// chart.
							incrementDirectCause(issue, USERCAUSESPECIFIER+mail, dVal); // add the username qualified item
						}
					}

					// An alarm with an empty process table is still recorded once, under the
					// current directCause, dUtil and mail values.
					if (itemsSValues.Length == 0)
					{
						incrementDirectCause(issue, directCause, dUtil);
						if (mail != null) 
						{
							incrementDirectCause(issue, USERCAUSESPECIFIER+mail, dUtil); // add the username qualified item
						}
					}
				}

				if (a.IsMemoryAlarm)
				{
					issue = "Memory Over-Utilization";
					// Same parsing and recording as the CPU block, applied to the top memory
					// table.
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);

					if (d == null) d = _pc.GetDiagnostic(a.AlarmId);
					System.Collections.Hashtable topmem = d.GetTopMemory();
					System.Collections.ArrayList itemKeys = new ArrayList(topmem.Keys);
					System.Collections.ArrayList itemValues = new ArrayList(topmem.Values);
					Array itemsSValues = itemValues.ToArray();
					Array itemsSKeys = itemKeys.ToArray();
					Array.Sort(itemsSValues, itemsSKeys, new StringDoubleComparer());
					for (int ai=0; ai<itemsSValues.Length; ai++)
					{
						string compositeName = (string) itemsSKeys.GetValue(ai);
						string name = compositeName;
						string owner = "unknown";
						mail = null;   // clear the mail address if not found from the name
						try 
						{
							int sepan = compositeName.IndexOf("] ");
							if (sepan > 0) 
							{
								name = compositeName.Substring(sepan+1);
								owner = compositeName.Substring(1, sepan-1);
								int dash = owner.IndexOf("-");
								mail = owner.Substring(dash+1);
							}
						} 
						catch (Exception ex) 
						{
							ProXiUtil.Print(ex);
						}

						string sVal = (string) itemsSValues.GetValue(ai);
						double dVal =0;
						try
						{
							dVal=double.Parse(sVal, NumberFormatInfo.InvariantInfo );
							dVal = Math.Round(dVal,2);
						} 
						catch (Exception)
						{
						}
						directCause = name;
						dUtil = dVal;
						incrementDirectCause(issue, directCause, dVal);
						if (mail != null) 
						{
							incrementDirectCause(issue, USERCAUSESPECIFIER+mail, dVal); // add the username qualified item
						}
					}

					if (itemsSValues.Length == 0)
					{
						incrementDirectCause(issue, directCause, dUtil);
						if (mail != null) 
						{
							incrementDirectCause(issue, USERCAUSESPECIFIER+mail, dUtil); // add the username qualified item
						}
					}
				}

				if (a.IsRebootAlarm)
				{
					issue = "System Rebooted";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);

					DateTime dt = a.CreationTime;
					// Converts the 24-hour creation time to a 12-hour label. Examples: hour 0
					// gives "12 AM", 9 gives "9 AM", 12 gives "12 PM", 15 gives "3 PM".
					int z = dt.Hour;
					string ap = "AM";
					if (z == 12) ap = "PM";
					else if (z > 12) 
					{
						ap = "PM";
						z -= 12;
					}
					else if (z == 0) z = 12;

					directCause = "" + z + " " + ap;
					dUtil = 1;
					// Summed with weight 1, so the chart shows how many reboots fell in each hour
					// of the day.
					incrementDirectCauseSUM(issue, directCause, dUtil);
				}

				if (a.IsMonitoredServiceAlarm)
				{
					issue = "Monitored Service Not Running";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
					AlarmSubsystemData[] subs = a.GetSubsystems(SubsystemType.Service);
					foreach (AlarmSubsystemData sub in subs)
					{
						directCause = sub.Name;
						// Down time in minutes is summed per service, which is why LoadGraphs
						// titles this chart as a duration.
						dUtil = sub.Duration.TotalMinutes;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}

				if (a.IsMonitoredProcessAlarm)
				{
					issue = "Monitored Process Not Running";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
					AlarmSubsystemData[] subs = a.GetSubsystems(SubsystemType.MonitoredProcess);
					foreach (AlarmSubsystemData sub in subs)
					{
						directCause = sub.Name;
						dUtil = sub.Duration.TotalMinutes;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}

				if (a.IsApplicationCrashAlarm)
				{
					issue = "Application Crash";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);

					// Each crash key adds 1 to its application's total; crashes with no "App"
					// entry are grouped under "Unknown".
					IEnumerable significantKeys = a.GetCrashes();
					foreach (string key in significantKeys)
					{
						Hashtable table = a.GetCrashData(key);
						string temp = (string) table["App"];
						if (temp == null) temp = "Unknown";
						directCause = temp;
						dUtil = 1;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}

				if (a.IsApplicationChangeAlarm)
				{
					issue = "Application Installed";
					// The count goes up for every change alarm, even one with no added
					// applications, so this issue can be listed without any entry in _issues.
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);

					foreach (object nameObj in a.GetAddedApplications().Keys)
					{
						string name = (string) nameObj;
						StringBuilder sb = new StringBuilder();
						sb.Append(name);

						// A non-empty version is appended. Example: name "Tool" with version " 2.1
						// " gives "Tool v.2.1", so each version becomes a separate cause.
						string version = a.GetAddedApplicationVersion(name).Trim();
						if (!version.Equals(string.Empty))
							sb.Append(" v.").Append(version);
						
						directCause = sb.ToString();
						dUtil = 1;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
					
					// Reuses the same alarm for removals; both issues are counted once each per
					// change alarm.
					issue = "Application Uninstalled";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);

					foreach (object nameObj in a.GetRemovedApplications().Keys)
					{
						string name = (string) nameObj;
						StringBuilder sb = new StringBuilder();
						sb.Append(name);

						string version = a.GetRemovedApplicationVersion(name).Trim();
						if (!version.Equals(string.Empty))
							sb.Append(" v.").Append(version);
						
						directCause = sb.ToString();
						dUtil = 1;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}
							  
				if (a.IsProfileChangeAlarm)
				{
					issue = "System Profile Change";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);

					// Added, removed and changed items all go into one issue; a key that is in two
					// of these lists adds 2 to its cause.
					foreach (string key in a.GetProfileAddedItems().Keys)
					{
						directCause = key;
						dUtil = 1;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
					
					foreach (string key in a.GetProfileRemovedItems().Keys)
					{
						directCause = key;
						dUtil = 1;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
					
					foreach (string key in a.GetProfileChangedItems().Keys)
					{
						directCause = key;
						dUtil = 1;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}

				if (a.IsDiskAlarm)
				{
					issue = "Disk Over-Utilized";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);

					foreach (string drive in a.GetDisks())
					{
						try 
						{
							// A drive is recorded only when its percent is above its threshold; a
							// value that does not parse skips that drive without a message.
							if (double.Parse(a.GetDiskPercent(drive), NumberFormatInfo.InvariantInfo) > 
								double.Parse(a.GetDiskPercentThreshold(drive), NumberFormatInfo.InvariantInfo)) 
							{
								directCause = drive;
								dUtil = double.Parse(a.GetDiskPercent(drive), NumberFormatInfo.InvariantInfo);
								incrementDirectCause(issue, directCause, dUtil);
							}
						} 
						catch (Exception) 
						{
						}
					}
				}

				if (a.IsNetworkAlarm)
				{
					issue = "Network Connectivity Loss";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
					DateTime dt = a.CreationTime;
					int z = dt.Hour;
					string ap = "AM";
					if (z == 12) ap = "PM";
					else if (z > 12) 
					{
						ap = "PM";
						z -= 12;
					}
					else if (z == 0) z = 12;

					directCause = "" + z + " " + ap;
					dUtil = 1;
					AlarmSubsystemData[] subs = a.GetSubsystems(SubsystemType.Network);
					// With several network subsystems, only the last one's duration is kept; with
					// none, dUtil stays 1.
					foreach (AlarmSubsystemData sub in subs)
						dUtil = sub.Duration.TotalMinutes;

					incrementDirectCauseSUM(issue, directCause, dUtil);
				}

				if( a.IsWANAlarm )
				{
					issue = "Excessive TCP Latency";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
					DateTime dt = a.CreationTime;
					int z = dt.Hour;
					string ap = "AM";
					if (z == 12) ap = "PM";
					else if (z > 12) 
					{
						ap = "PM";
						z -= 12;
					}
					else if (z == 0) z = 12;

					directCause = "" + z + " " + ap;
					dUtil = 1;
					AlarmSubsystemData[] subs = a.GetSubsystems(SubsystemType.WAN);
					foreach (AlarmSubsystemData sub in subs)
					{
						dUtil = 1;
						// TryParse sets dUtil to 0 on failure and nothing is added for that
						// subsystem, although the issue was already counted above for this alarm.
						if( Double.TryParse(sub.PacketData.GetData( SubsystemType.WAN, String.Empty, SubsystemField.RoundTrip), out dUtil) )
							incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}

				if( a.IsLANPingAlarm )
				{
					issue = "Excessive C2S Latency";
					ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
					AlarmSubsystemData[] subs = a.GetSubsystems(SubsystemType.LANPing);
					foreach (AlarmSubsystemData sub in subs)
					{
						directCause = sub.Name;
						dUtil = 1;
						// Each LANPing subsystem is its own cause, valued by its parsed latency
						// and summed across alarms.
						if( Double.TryParse( sub.PacketData.GetData( SubsystemType.LANPing, directCause, SubsystemField.LANPing), out dUtil) )
							incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}

				if( a.IsIcaAlarm )
				{
					foreach (AlarmSubsystemData sub in a.GetSubsystems(SubsystemType.ICA))
					{
						// The composite subsystem name is split into an object part, which picks
						// the issue, and an instance part, which becomes the cause.
						string name = SubsystemName.GetObjectFromCompositeName(sub.Name);
						string instance = SubsystemName.GetInstanceFromCompositeName(sub.Name);

						if( name.Equals(SubsystemName.IcaConnectionFailure) )
						{
							issue = "ICA Connection Failure";
							// Unlike most blocks, ICA issues are counted once per matching
							// subsystem, not once per alarm.
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							dUtil = sub.Duration.TotalMinutes;
							directCause = instance;
							incrementDirectCauseSUM(issue, directCause, dUtil);
						}
						else if( name.Equals(SubsystemName.IcaConnectionTime) )
						{
							issue = "Slow ICA Connection";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							// Severity issues such as this one are averaged per cause in
							// LoadGraphs, since incrementDirectCause sets no "sum" flag.
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.ICA, sub.Name, SubsystemField.Ica), out dUtil) )
							{
								directCause = instance;
								incrementDirectCause(issue, directCause, dUtil);
							}
						} 
						else if( name.Equals(SubsystemName.IcaConnectionTimedOut) )
						{
							issue = "ICA Connection Timeout";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.ICA, sub.Name, SubsystemField.Ica), out dUtil) )
							{
								directCause = instance;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.IcaDnsFailure) )
						{
							// ICA, URL, SNMP and ICMP DNS failures all share this one issue name,
							// so their causes end up in the same table.
							issue = "DNS Resolution Failure";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							dUtil = 1;
							directCause = instance;
							incrementDirectCauseSUM(issue, directCause, dUtil);
						}
					}
				}

				if( a.IsUrlAlarm )
				{
					foreach (AlarmSubsystemData sub in a.GetSubsystems(SubsystemType.Url))
					{
						string name = SubsystemName.GetObjectFromCompositeName(sub.Name);
						string instance = SubsystemName.GetInstanceFromCompositeName(sub.Name);

						if( name.Equals(SubsystemName.UrlConnectionTime) )
						{
							issue = "Slow URL Response";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.Url, sub.Name, SubsystemField.Url), out dUtil) )
							{
								directCause = instance;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.UrlDnsFailure) )
						{
							issue = "DNS Resolution Failure";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							dUtil = 1;
							directCause = instance;
							incrementDirectCauseSUM(issue, directCause, dUtil);
						}
						else if( name.Equals(SubsystemName.UrlPageFailure) )
						{
							issue = "URL Request Failed";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							dUtil = 1;
							directCause = instance;
							incrementDirectCauseSUM(issue, directCause, dUtil);
						}
						else if( name.Equals(SubsystemName.UrlPageTimedOut) )
						{
							issue = "URL Request Timeout";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.Url, sub.Name, SubsystemField.Url), out dUtil) )
							{
								directCause = instance;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.UrlPagePattern) )
						{
							issue = "Page Error, Pattern Not Found";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							dUtil = 1;
							directCause = instance;
							incrementDirectCauseSUM(issue, directCause, dUtil);
						}
						else if( name.Equals(SubsystemName.UrlPageAntiPattern) )
						{
							issue = "Page Error, Undesireable Pattern Found";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							dUtil = 1;
							directCause = instance;
							incrementDirectCauseSUM(issue, directCause, dUtil);
						}
					}
				}

				if( a.IsSnmp )
				{
					foreach (AlarmSubsystemData sub in a.GetSubsystems(SubsystemType.Snmp))
					{
						string name = SubsystemName.GetObjectFromCompositeName(sub.Name);
						string instance = SubsystemName.GetInstanceFromCompositeName(sub.Name);
						// Never read in the blocks that follow.
						string issueDetail = String.Empty;

						if( name.Equals(SubsystemName.SnmpSerialIn) )
						{
							issue = "Excessive SNMP Serial In Packets";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.Snmp, sub.Name, SubsystemField.Snmp), out dUtil) )
							{
								directCause = instance;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.SnmpSerialOut) )
						{
							issue = "Excessive SNMP Serial Out Packets";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.Snmp, sub.Name, SubsystemField.Snmp), out dUtil) )
							{
								directCause = instance;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.SnmpEthernetIn) )
						{
							issue = "Excessive SNMP Ethernet In Packets";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.Snmp, sub.Name, SubsystemField.Snmp), out dUtil) )
							{
								directCause = instance;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.SnmpEthernetOut) )
						{
							issue = "Excessive SNMP Ethernet Out Packets";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.Snmp, sub.Name, SubsystemField.Snmp), out dUtil) )
							{
								directCause = instance;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.SnmpDnsFailure) )
						{
							issue = "DNS Resolution Failure";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							dUtil = 1;
							directCause = instance;
							incrementDirectCauseSUM(issue, directCause, dUtil);
						}
					}
				}

				if( a.IsSnmpDevice )
				{
					foreach (string key in a.GetAddedSnmpDevices())
					{
						string v = key;
						issue = "Connected Device List Changed - Device Added";
						string device = SubsystemName.GetObjectFromCompositeName(v);

						ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
						dUtil = 1;
						directCause = device;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
					foreach (string key in a.GetRemovedSnmpDevices())
					{
						string v = key;
						issue = "Connected Device List Changed - Device Removed";
						string device = SubsystemName.GetObjectFromCompositeName(v);

						ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
						dUtil = 1;
						directCause = device;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}

				if( a.IsCitrixApplicationChangeAlarm )
				{
					foreach (object nameObj in a.GetCitrixAddedApplications().Keys)
					{
						string name = (string) nameObj;
						issue = "CITRIX Published Application List Changed - Added";
						ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
						dUtil = 1;
						directCause = name;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
					foreach (object nameObj in a.GetRemovedCitrixApplications().Keys)
					{
						string name = (string) nameObj;
						issue = "CITRIX Published Application List Changed - Removed";
						ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
						dUtil = 1;
						directCause = name;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}

				if( a.IsIcmpAlarm )
				{
					foreach (AlarmSubsystemData sub in a.GetSubsystems(SubsystemType.Icmp))
					{
						string name = SubsystemName.GetObjectFromCompositeName(sub.Name);
						string target = SubsystemName.GetInstanceFromCompositeName(sub.Name);
						// An empty target would leave the cause unnamed, so it is replaced by
						// "UNKNOWN".
						if( target.Equals(string.Empty) )
							target = "UNKNOWN";

						if( name.Equals(SubsystemName.IcmpPacketLoss) )
						{
							issue = "Excessive ICMP Packet Loss";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.Icmp, sub.Name, SubsystemField.Icmp), out dUtil) )
							{
								directCause = target;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.IcmpResponseTime) )
						{
							issue = "Excessive ICMP Response Time";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.Icmp, sub.Name, SubsystemField.Icmp), out dUtil) )
							{
								directCause = target;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.IcmpAvailability) )
						{
							issue = "Excessive ICMP Ping Failures";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.Icmp, sub.Name, SubsystemField.Icmp), out dUtil) )
							{
								directCause = target;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else if( name.Equals(SubsystemName.IcmpDnsFailure) )
						{
							issue = "DNS Resolution Failure";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							dUtil = 1;
							directCause = target;
							incrementDirectCauseSUM(issue, directCause, dUtil);
						}
					}
				}

				if( a.IsThreadAlarm )
				{
					foreach (AlarmSubsystemData sub in a.GetSubsystems(SubsystemType.ThreadUsage))
					{
						// Only the overall subsystem name goes to the overall issue; every other
						// subsystem counts as a single process.
						if( sub.Name.Equals(SubsystemName.OverallThreadUtilization) )
						{
							issue = "Excessive Thread Utilization (Overall)";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.ThreadUsage, sub.Name, SubsystemField.ThreadUtilization), out dUtil) )
							{
								directCause = sub.Name;
								incrementDirectCause(issue, directCause, dUtil);
							}
						} else
						{
							issue = "Excessive Thread Utilization by a Process";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.ThreadUsage, sub.Name, SubsystemField.ThreadUtilization), out dUtil) )
							{
								directCause = sub.Name;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
					}
				}

				if( a.IsHandleAlarm )
				{
					foreach (AlarmSubsystemData sub in a.GetSubsystems(SubsystemType.HandleUsage))
					{
						if( sub.Name.Equals(SubsystemName.OverallHandleUtilization) )
						{
							issue = "Excessive Handle Utilization (Overall)";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.HandleUsage, sub.Name, SubsystemField.HandleUtilization), out dUtil) )
							{
								directCause = sub.Name;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
						else
						{
							issue = "Excessive Handle Utilization by Process";
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							if( Double.TryParse( sub.PacketData.GetData(SubsystemType.HandleUsage, sub.Name, SubsystemField.HandleUtilization), out dUtil) )
							{
								directCause = sub.Name;
								incrementDirectCause(issue, directCause, dUtil);
							}
						}
					}
				}

				if( a.IsLogAlarm )
				{
					foreach (AlarmSubsystemData sub in a.GetSubsystems(SubsystemType.LogEntryHandler))
					{
						// Every event log gets its own issue, named after the log and wrapped in
						// quotes.
						issue = "'" + sub.Name + "' Event Log Entries";
						foreach (LogEntry entry in a.GetLogEntries(sub.Name))
						{
							// Counted once per log entry, not per alarm; each entry's Count is
							// summed under its source.
							ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
							dUtil = entry.Count;
							directCause = entry.Source;
							if (directCause == null || directCause.Trim().Equals(string.Empty))
								directCause = "<no source>";

							incrementDirectCauseSUM(issue, directCause, dUtil);
						}
					}
				}

				if( a.IsPortAlarm )
				{
					foreach (AlarmSubsystemData sub in a.GetSubsystems(SubsystemType.ListeningPort))
					{
						// A missing port type is shown as "unknown" in the cause label, for
						// example "80 (unknown)".
						string sType = sub[SubsystemField.PortType];
						if( sType == null ) sType = "unknown";

						string isUp = sub[SubsystemField.IsPortUp];
						// "1" means up; any other value means down, and a missing value gives the
						// plain "Listening Port" issue.
						if( isUp != null )
							issue = isUp.Equals("1") ? "Listening Port UP" : "Listening Port DOWN";
						else
							issue = "Listening Port";

						ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
						dUtil = sub.Duration.TotalMinutes;
						directCause = sub.Name + " (" + sType + ")";
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}

				if( a.CustomSubsystems.Length > 0 ) 
				{
					issue = "Custom Alarms";
					foreach (SubsystemData ssx in a.CustomSubsystems)
					{
						// Each custom subsystem is cast to AlarmSubsystemData only to read its
						// name; it adds 1 to the total under that name.
						var sub = (AlarmSubsystemData) ssx;
						ProXiUtil.IncrementHashTable(_issueCount, issue, 1);
						dUtil = 1;
						directCause = sub.Name;
						incrementDirectCauseSUM(issue, directCause, dUtil);
					}
				}
			}
		}

		/// <summary>
		/// Adds one sample to an issue's cause row: "alarmcount" counts calls and "totavg" holds
		/// the running total. Example: values 40 then 60 give alarmcount 2 and totavg 100, which
		/// LoadGraphs shows as 50 unless the row is flagged as a sum.
		/// </summary>
		private void incrementDirectCause(string issue, string directcause, double dUtil)
		{
			System.Collections.Hashtable table = (System.Collections.Hashtable) _issues[issue];
			int alarmcount = 0;
			double totavg = 0;
			System.Collections.Hashtable table2 = null;
			if (table != null)
			{
				table2 = (System.Collections.Hashtable) table[directcause];
				if (table2 != null)
				{
					alarmcount = (int)table2["alarmcount"];
					totavg = (double)table2["totavg"];
					alarmcount++;
					totavg += dUtil;
					table2["alarmcount"] = alarmcount;
					table2["totavg"] = totavg;
				}
				else
				{
					table2 = new Hashtable();
					table2["alarmcount"] = 1;
					table2["totavg"] = dUtil;
					table[directcause] = table2;
				}
			}
			else
			{
				// First cause for this issue: the cause table is created and stored in _issues
				// with a first row of count 1.
				table2 = new Hashtable();
				table2["alarmcount"] = 1;
				table2["totavg"] = dUtil;
				table = new Hashtable();
				table[directcause] = table2;;
				_issues[issue] = table;
			}
		}

		/// <summary>
		/// Records the sample like incrementDirectCause, then flags the row so LoadGraphs shows the
		/// total instead of the average. Example: three crashes of one application give totavg 3,
		/// shown as 3. The flag stays set for later calls.
		/// </summary>
		private void incrementDirectCauseSUM(string issue, string directcause, double dUtil)
		{
			incrementDirectCause(issue,directcause,dUtil);
			// The lookups cannot miss, because the call above has just created the issue table and
			// the cause row if they were missing.
			System.Collections.Hashtable issueTable = (System.Collections.Hashtable) _issues[issue];
			System.Collections.Hashtable table2 = (System.Collections.Hashtable) issueTable[directcause];
			table2["sum"] = true; // set the sum flag
		}

		/// <summary>
		/// Draws three top-5 charts for one issue: alarm counts per cause in the pie, average or
		/// summed value per cause in the bar chart, and per-user values in the third chart.
		/// </summary>
		private void LoadGraphs(string issue)
		{
			MeldeTo.Util.ColorUtil colorUtil = new MeldeTo.Util.ColorUtil();

			// Null for an issue that was counted but has no recorded causes; the early return then
			// leaves the charts as they were.
			System.Collections.Hashtable idvsRow = (System.Collections.Hashtable) _issues[issue];

			// pie-chart, color bar-charts

			if (idvsRow == null) return;

			Chart c1 = chartControl1.Charts[0];
			// Each chart's series is cleared and rebuilt, so nothing from the previous issue stays
			// behind.
			c1.Series.Clear();
			PieSeries pieSeries = (PieSeries)c1.Series.Add(SeriesType.Pie);
			pieSeries.DataLabels.Format = "<value> - <label>";

			Chart c2 = chartControl2.Charts[0];
			c2.Series.Clear();
			BarSeries barSeries2 = (BarSeries)c2.Series.Add(SeriesType.Bar); 

			Chart c3 = chartControl3.Charts[0];
			c3.Series.Clear();
			BarSeries barSeries3 = (BarSeries)c3.Series.Add(SeriesType.Bar); 

			chartControl1.Labels[0].Text = _currentComputer + " - Top 5 " + issue + " - Alarm Quantity";
			chartControl2.Labels[0].Text = _currentComputer + " - Top 5 " + issue + " - Severity";

			// These issues record minutes of down time through summed durations, so the second
			// title says duration instead of severity.
			if( issue.Equals("Network Connectivity Loss") || 
				issue.Equals("Listening Port UP") || 
				issue.Equals("Listening Port DOWN") || 
				issue.Equals("Listening Port") ||
				issue.Equals("Monitored Service Not Running") ||
				issue.Equals("Monitored Process Not Running") ||
				issue.Equals("ICA Connection Failure") )
			{
				chartControl2.Labels[0].Text = _currentComputer + " - Top 5 " + issue + " - Duration (minutes)";
			}

			chartControl3.Labels[0].Text = _currentComputer + " - Top 5 " + issue + " - Severity by User";

			ArrayList cDirectCauses = new ArrayList();
			ArrayList cCounts = new ArrayList();
			ArrayList cOutliers = new ArrayList();
			ArrayList cOutCounts = new ArrayList();
			ArrayList aOutliers = new ArrayList();
			ArrayList aOutValues = new ArrayList();

			foreach (object directCauseObj in idvsRow.Keys)
			{
				string directCause = (string) directCauseObj;
				System.Collections.Hashtable table2 = (System.Collections.Hashtable) idvsRow[directCause];
				int alarmcount = (int)table2["alarmcount"];
				double totavg = (double)table2["totavg"];
				
				// Rows made by incrementDirectCauseSUM carry the "sum" key, which decides between
				// total and average below.
				bool sum = table2.ContainsKey("sum");

				if (!directCause.StartsWith(USERCAUSESPECIFIER))
				{
					cOutliers.Add(directCause);
					cOutCounts.Add("" + alarmcount);

					cDirectCauses.Add(directCause);
					if (!sum)
						cCounts.Add("" + (totavg/alarmcount));
					else
						cCounts.Add("" + totavg);
				}
				else
				{
					string temp=directCause;
					// The prefix is removed, so the per-user chart labels show only the mail part.
					temp = directCause.Substring(USERCAUSESPECIFIER.Length);
					aOutliers.Add(temp);
					if (!sum)
						aOutValues.Add("" + (totavg/alarmcount));
					else
						aOutValues.Add("" + totavg);
				}
			}

			Array outCounts = cOutCounts.ToArray();
			Array outliers = cOutliers.ToArray();
			// Causes are ordered by alarm count with StringDoubleComparer, and only the first five
			// after sorting go into the pie.
			Array.Sort(outCounts,outliers,new StringDoubleComparer());
			for (int i=0; i<outliers.Length && i<5; i++)
			{
				string directCause = (string) outliers.GetValue(i);
				string scount = (string)outCounts.GetValue(i);
				double dcount = 0;
				try
				{
					dcount=double.Parse(scount, NumberFormatInfo.InvariantInfo);
					dcount = Math.Round(dcount,2);
				}	
				catch (Exception)
				{
				}
				System.Drawing.Color clr = colorUtil.GetStandardColor(i);
				string name = directCause;
				// Pie labels are cut to 30 characters and bar labels to 40, so causes that start
				// with the same text can share a label.
				if (name.Length > 30) name = name.Substring(0, 30);
				pieSeries.AddPie(dcount, 0, name, new FillEffect(clr), new LineProperties());
			}

			Xceed.Chart.Core.DataSeriesCollection dsCollection = pieSeries.GetDataSeries(Xceed.Chart.Core.DataSeriesMask.Value, Xceed.Chart.Core.DataSeriesMask.NoMask, false);
			// After the slices are added, the library sorts the values in descending order before
			// drawing.
			dsCollection.Sort(Xceed.Chart.Core.DataSeriesSortOrder.Descending);
			pieSeries.Appearance.FillMode = Xceed.Chart.Core.AppearanceFillMode.Gradient;
			chartControl1.Visible = true;   // when at least 1 item is here

			Array sValues = cCounts.ToArray();
			Array directCauses = cDirectCauses.ToArray();
			Array.Sort(sValues,directCauses,new StringDoubleComparer());
			// The axis labels are cleared and set by hand, with AutoLabels turned off, so each bar
			// shows its cause name.
			c2.Axis(StandardAxis.PrimaryX).Labels.Clear();
			for (int i=0; i<sValues.Length && i<5; i++)
			{
				string directCause = (string) directCauses.GetValue(i);
				string sVal = (string) sValues.GetValue(i);
				double dVal = 0;
				try
				{
					dVal=double.Parse(sVal, NumberFormatInfo.InvariantInfo);
					dVal =Math.Round(dVal,2);
				} 
				catch (Exception)
				{
				}
				System.Drawing.Color clr = colorUtil.GetStandardColor(i);
				string name = directCause;
				if (name.Length > 40) name = name.Substring(0, 40);
				barSeries2.Add(dVal, name, new FillEffect(clr), new LineProperties());
				c2.Axis(StandardAxis.PrimaryX).Labels.Add(name);
			}

			c2.Axis(StandardAxis.PrimaryX).DimensionScale.AutoLabels = false;
			barSeries2.DataLabels.Format = "<value>";

			dsCollection = barSeries2.GetDataSeries(Xceed.Chart.Core.DataSeriesMask.Value, Xceed.Chart.Core.DataSeriesMask.NoMask, false);
			dsCollection.Sort(Xceed.Chart.Core.DataSeriesSortOrder.Descending);
			barSeries2.Appearance.FillMode = Xceed.Chart.Core.AppearanceFillMode.Gradient;

			// Per-user values exist only when prefixed keys were recorded; without them the third
			// chart is hidden.
			if (aOutliers.Count > 0)
			{
				sValues = aOutValues.ToArray();
				directCauses = aOutliers.ToArray();
				Array.Sort(sValues,directCauses,new StringDoubleComparer());
				c3.Axis(StandardAxis.PrimaryX).Labels.Clear();
				for (int i=0; i<sValues.Length && i<5; i++)
				{
					string directCause = (string) directCauses.GetValue(i);
					string sVal = (string) sValues.GetValue(i);
					double dVal = 0;
					try
					{
						dVal=double.Parse(sVal, NumberFormatInfo.InvariantInfo);
						dVal =Math.Round(dVal,2);
					} 
					catch (Exception)
					{
					}
					System.Drawing.Color clr = colorUtil.GetStandardColor(i);
					string name = directCause;
					if (name.Length > 40) name = name.Substring(0, 40);
					barSeries3.Add(dVal, name, new FillEffect(clr), new LineProperties());
					c3.Axis(StandardAxis.PrimaryX).Labels.Add(name);
				}

				c3.Axis(StandardAxis.PrimaryX).DimensionScale.AutoLabels = false;
				barSeries3.DataLabels.Format = "<value>";

				dsCollection = barSeries3.GetDataSeries(Xceed.Chart.Core.DataSeriesMask.Value, Xceed.Chart.Core.DataSeriesMask.NoMask, false);
				dsCollection.Sort(Xceed.Chart.Core.DataSeriesSortOrder.Descending);
				barSeries3.Appearance.FillMode = Xceed.Chart.Core.AppearanceFillMode.Gradient;
				chartControl3.Visible = true;
			} else {
				chartControl3.Visible = false;   // when no elem is here
			}

			chartControl2.Visible = true;

			// Refresh redraws all three controls with the new series and titles.
			chartControl1.Refresh();
			chartControl2.Refresh();
			chartControl3.Refresh();
		}

		private void closeButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}

		private void alarmHistLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			// Opens a separate alarms window for the devices in _devices at the time of the click.
			AlarmsForm alarmsForm = new AlarmsForm(_pc, _devices, _minutesBack);
			alarmsForm.Show();
		}

		/// <summary>
		/// Narrows _devices to the chosen device, or restores all of them for the "&lt;Ad-Hoc
		/// Group&gt;" entry, then reloads everything for that choice.
		/// </summary>
		private void clientListComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (!_init) return;

			// The item is the display name; the same index into _allDevices gives the device id,
			// because both lists share one order.
			string client = (string) clientListComboBox.Items[clientListComboBox.SelectedIndex];
			if (client == null) return;

			// Clearing _devices here also clears the list the caller passed in, since the field
			// refers to that same list.
			_devices.Clear();

			if (client.Equals("<Ad-Hoc Group>"))
			{
				_devices.AddRange(_allDevices);
			}
			else
			{
				string device = (string) _allDevices[clientListComboBox.SelectedIndex];
				_devices.Add(device);
			}
			_currentComputer = client;
			LoadDeviceSpecific();
		}

		private void issuesListBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The index is -1 after the list is cleared, and that case is ignored.
			if (issuesListBox.SelectedIndex < 0) return;
			string s = (string) issuesListBox.Items[issuesListBox.SelectedIndex];
			// Entries are "count<tab>issue", so ss[1] is the issue key used in _issues; an issue
			// name that contains a tab would be cut at that tab.
			string [] ss = s.Split('\t');
			LoadGraphs(ss[1]);
		}

		/// <summary>
		/// Each range handler checks only its own tool, sets _daysBack and runs the full reload for
		/// the current devices.
		/// </summary>
		private void a24hCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			a24hCheckTool.Checked = true;
			a3dCheckTool.Checked = false;
			a7dCheckTool.Checked = false;

			_daysBack = 1;
			LoadDeviceSpecific();
		}

		private void a3dCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			a24hCheckTool.Checked = false;
			a3dCheckTool.Checked = true;
			a7dCheckTool.Checked = false;

			_daysBack = 3;
			LoadDeviceSpecific();
		}

		private void a7dCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			a24hCheckTool.Checked = false;
			a3dCheckTool.Checked = false;
			a7dCheckTool.Checked = true;

			_daysBack = 7;
			LoadDeviceSpecific();
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			// Shows the local help text through the shared help viewer instance.
			HelpViewerForm helpViewerForm = HelpViewerForm.GetInstance();
			helpViewerForm.ShowHelp("help\\showissues.txt");
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// Shows the online help page for this window through the shared help form instance.
			HelpForm form = HelpForm.GetInstance();
			form.ShowHelp(this, "http://www.help-site.example/olhelp/Analysis%20Tools/showissues.html");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only managed components are disposed, and only when called from Dispose, not from a
			// finalizer.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IssuesForm));
			this.clientListComboBox = new System.Windows.Forms.ComboBox();
			this.issuesListBox = new System.Windows.Forms.ListBox();
			this.alarmHistLinkLabel = new System.Windows.Forms.LinkLabel();
			this.closeButton = new System.Windows.Forms.Button();
			this.chartControl1 = new Xceed.Chart.ChartControl();
			this.chartControl2 = new Xceed.Chart.ChartControl();
			this.panel1 = new System.Windows.Forms.Panel();
			this.chartControl3 = new Xceed.Chart.ChartControl();
			this.smartToolBar1 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.a24hCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("24-hrs");
			this.a3dCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("3-days");
			this.a7dCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("7-days");
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// clientListComboBox
			// 
			this.clientListComboBox.FormattingEnabled = true;
			this.clientListComboBox.Location = new System.Drawing.Point(9, 34);
			this.clientListComboBox.Name = "clientListComboBox";
			this.clientListComboBox.Size = new System.Drawing.Size(282, 21);
			this.clientListComboBox.TabIndex = 0;
			this.clientListComboBox.SelectedIndexChanged += new System.EventHandler(this.clientListComboBox_SelectedIndexChanged);
			// 
			// issuesListBox
			// 
			this.issuesListBox.FormattingEnabled = true;
			this.issuesListBox.Location = new System.Drawing.Point(9, 61);
			this.issuesListBox.Name = "issuesListBox";
			this.issuesListBox.Size = new System.Drawing.Size(282, 446);
			this.issuesListBox.TabIndex = 1;
			this.issuesListBox.SelectedIndexChanged += new System.EventHandler(this.issuesListBox_SelectedIndexChanged);
			// 
			// alarmHistLinkLabel
			// 
			this.alarmHistLinkLabel.AutoSize = true;
			this.alarmHistLinkLabel.Location = new System.Drawing.Point(8, 523);
			this.alarmHistLinkLabel.Name = "alarmHistLinkLabel";
			this.alarmHistLinkLabel.Size = new System.Drawing.Size(68, 13);
			this.alarmHistLinkLabel.TabIndex = 2;
			this.alarmHistLinkLabel.TabStop = true;
			this.alarmHistLinkLabel.Text = "Alarm History";
			this.alarmHistLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alarmHistLinkLabel_LinkClicked);
			// 
			// closeButton
			// 
			this.closeButton.Location = new System.Drawing.Point(382, 625);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.TabIndex = 3;
			this.closeButton.Text = "&Close";
			this.closeButton.UseVisualStyleBackColor = true;
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// chartControl1
			// 
			this.chartControl1.BackColor = System.Drawing.SystemColors.Control;
			this.chartControl1.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("chartControl1.Background")));
			this.chartControl1.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("chartControl1.Charts")));
			this.chartControl1.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("chartControl1.InteractivityOperations")));
			this.chartControl1.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("chartControl1.Labels")));
			this.chartControl1.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("chartControl1.Legends")));
			this.chartControl1.Location = new System.Drawing.Point(301, 34);
			this.chartControl1.Name = "chartControl1";
			this.chartControl1.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("chartControl1.Settings")));
			this.chartControl1.Size = new System.Drawing.Size(591, 192);
			this.chartControl1.TabIndex = 4;
			this.chartControl1.Text = "chartControl1";
			this.chartControl1.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("chartControl1.Watermarks")));
			// 
			// chartControl2
			// 
			this.chartControl2.BackColor = System.Drawing.SystemColors.Control;
			this.chartControl2.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("chartControl2.Background")));
			this.chartControl2.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("chartControl2.Charts")));
			this.chartControl2.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("chartControl2.InteractivityOperations")));
			this.chartControl2.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("chartControl2.Labels")));
			this.chartControl2.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("chartControl2.Legends")));
			this.chartControl2.Location = new System.Drawing.Point(-5, 188);
			this.chartControl2.Name = "chartControl2";
			this.chartControl2.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("chartControl2.Settings")));
			this.chartControl2.Size = new System.Drawing.Size(595, 203);
			this.chartControl2.TabIndex = 5;
			this.chartControl2.Text = "chartControl2";
			this.chartControl2.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("chartControl2.Watermarks")));
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.White;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.chartControl3);
			this.panel1.Controls.Add(this.chartControl2);
			this.panel1.Location = new System.Drawing.Point(301, 34);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(591, 581);
			this.panel1.TabIndex = 6;
			// 
			// chartControl3
			// 
			this.chartControl3.BackColor = System.Drawing.SystemColors.Control;
			this.chartControl3.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("chartControl3.Background")));
			this.chartControl3.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("chartControl3.Charts")));
			this.chartControl3.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("chartControl3.InteractivityOperations")));
			this.chartControl3.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("chartControl3.Labels")));
			this.chartControl3.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("chartControl3.Legends")));
			this.chartControl3.Location = new System.Drawing.Point(-1, 381);
			this.chartControl3.Name = "chartControl3";
			this.chartControl3.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("chartControl3.Settings")));
			this.chartControl3.Size = new System.Drawing.Size(595, 203);
			this.chartControl3.TabIndex = 7;
			this.chartControl3.Text = "chartControl3";
			this.chartControl3.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("chartControl3.Watermarks")));
			// 
			// smartToolBar1
			// 
			this.smartToolBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.a24hCheckTool,
            this.a3dCheckTool,
            this.a7dCheckTool});
			this.smartToolBar1.Location = new System.Drawing.Point(0, 0);
			this.smartToolBar1.Name = "smartToolBar1";
			this.smartToolBar1.Size = new System.Drawing.Size(892, 26);
			this.smartToolBar1.TabIndex = 7;
			this.smartToolBar1.Text = "smartToolBar1";
			this.smartToolBar1.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2007;
			// 
			// a24hCheckTool
			// 
			this.a24hCheckTool.Checked = true;
			this.a24hCheckTool.Text = "24-hrs";
			this.a24hCheckTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.a24hCheckTool_Click);
			// 
			// a3dCheckTool
			// 
			this.a3dCheckTool.Text = "3-days";
			this.a3dCheckTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.a3dCheckTool_Click);
			// 
			// a7dCheckTool
			// 
			this.a7dCheckTool.Text = "7-days";
			this.a7dCheckTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.a7dCheckTool_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(851, 9);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 37;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// IssuesForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(892, 652);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.smartToolBar1);
			this.Controls.Add(this.chartControl1);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.alarmHistLinkLabel);
			this.Controls.Add(this.issuesListBox);
			this.Controls.Add(this.clientListComboBox);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "IssuesForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Issues...";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.IssuesForm_FormClosed);
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Drops the form's references to the device lists, issue tables and fetched alarm data
		/// once the window has closed.
		/// </summary>
		private void IssuesForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			_devices = null;
			_deviceNames = null;
			_issueCount = null;
			_issues = null;
			_allDevices = null;
			_alarms = null;
			_diags = null;
		}
	}
}
