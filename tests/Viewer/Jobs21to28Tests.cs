/*
 * Drives the viewer's main window through its private menu and button handlers, then checks the
 * results in the window's grids and forms and in the connector's server data. Each test feeds
 * agent records through LoadAgents, runs its UI steps inside _f.Ui on the window's thread, and
 * asserts afterwards on the "title: text" list of modal dialogs that call closed. Web starts one
 * local HTTP host per process and points the robot and Autotask proxy address settings at it, so
 * tests using those services call it before any proxy is built. Small helpers select grid rows,
 * walk context menus, find open forms and poll while pumping messages.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer;
using MeldeTo.ProX.ProXiViewer.net.autotask.webservices;
using ProXServer;
using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.TabStrip;
using Xceed.SmartUI.Controls.TreeView;
using Xunit;

namespace Tests.Viewer
{
	/// <summary>
	/// Jobs 21-28 and 34 of JOBS.md through the main window's handlers, against the server
	/// stand-in and its robot and Autotask web services.
	/// </summary>
	[Collection("Viewer")]
	public class Jobs21to28Tests
	{
		/// <summary>
		/// Static because xunit builds a new instance for each test; null until the first Web call,
		/// then the shared base URL.
		/// </summary>
		private static string _web;
		private ViewerFixture _f;

		public Jobs21to28Tests(ViewerFixture f)
		{
			_f = f;
		}

		/// <summary>
		/// The stand-in's web services on a free loopback port (started once), with the robot
		/// proxy's and ATHelper's address settings pointed there.
		/// </summary>
		private string Web()
		{
			// The type lock serializes the one-time setup, and the null check returns the cached
			// URL so a second host is never started.
			lock (typeof(Jobs21to28Tests))
			{
				if (_web != null)
					return _web;
				// The data file is written into the fixture's directory before the host starts.
				AutotaskService.DataFile = Path.Combine(_f.Dir, "autotask.xml");
				// A service with one technician, one account and one new ticket, fields typed as the service types them.
				string text = " xsi:type='xsd:string'>";
				// Job34 asserts on these ids and values: GetMyUserID gives 7, GetAcctNameByID(8)
				// gives the account name, NewStatusID is "1" (label New), and ticket 9 is moved to
				// 5 (label Complete).
				File.WriteAllText(AutotaskService.DataFile, "<autotask xmlns='http://autotask.net/ATWS/v1_4/' xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance' xmlns:xsd='http://www.w3.org/2001/XMLSchema'>" +
					"<Entity xsi:type='Resource'><id>7</id><Email" + text + "tech@p8c.example</Email><FirstName" + text + "Tina</FirstName><LastName" + text + "Tech</LastName></Entity>" +
					"<Entity xsi:type='Account'><id>8</id><AccountName" + text + "P8C Account</AccountName></Entity>" +
					"<Entity xsi:type='Ticket'><id>9</id><Title" + text + "Printer down</Title><Status xsi:type='xsd:long'>1</Status>" +
					"<LastActivityDate xsi:type='xsd:dateTime'>2025-01-02T03:04:05</LastActivityDate></Entity>" +
					"<PickList entity='Ticket' field='Status'><PickListValue><Value>1</Value><Label>New</Label></PickListValue>" +
					"<PickListValue><Value>5</Value><Label>Complete</Label></PickListValue></PickList></autotask>");
				// Port 0 lets the OS choose a free port, which is read back and released so
				// HttpHost can bind it.
				TcpListener free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				int port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
				// The instance is not stored; the URLs below reach it only by port.
				new HttpHost(port);
				// The robot proxy and ATHelper read their addresses from the application settings, which Mono
				// keeps in one collection once a web service proxy has been made.
				Activator.CreateInstance(typeof(ATWS));
#pragma warning disable 618
				NameValueCollection settings = ConfigurationSettings.AppSettings;
#pragma warning restore 618
				// AppSettings is read-only, and setting it would throw NotSupportedException;
				// clearing the non-public IsReadOnly flag by reflection lets the two address
				// entries below be written.
				typeof(NameObjectCollectionBase).GetProperty("IsReadOnly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(settings, false, null);
				// Each key is the full type name of a proxy class, and its value is the URL that
				// proxy calls.
				settings["MeldeTo.ProX.Common.melbetoService.Service1"] = "http://127.0.0.1:" + port + "/robot";
				settings["MeldeTo.ProX.ProXiViewer.net.autotask.webservices.ATWS"] = "http://127.0.0.1:" + port + "/atservices/1.4/atws.asmx";
				// Callers here ignore the returned URL; they only need the settings in place.
				_web = "http://127.0.0.1:" + port;
				return _web;
			}
		}

		/// <summary>
		/// Reads a grid kept in a non-public field of the window or control, by field name.
		/// </summary>
		private GridControl Grid(object o, string name)
		{
			return ViewerFixture.Get<GridControl>(o, name);
		}

		/// <summary>
		/// Refreshes the systems grid and selects the rows of these clients.
		/// </summary>
		private void Select(params string[] ids)
		{
			// The refresh comes first so rows for agents loaded just before exist when they are
			// matched.
			_f.Main.RefreshGrid(true);
			GridControl grid = Grid(_f.Main, "gridControl1");
			grid.SelectedRows.Clear();
			// Rows are matched by client id; an id with no row is skipped silently.
			foreach (Xceed.Grid.DataRow row in grid.DataRows)
				if (Array.IndexOf(ids, row.Cells[DbConnector.ClientIdColumn].Value) >= 0)
					grid.SelectedRows.Add(row);
		}

		/// <summary>
		/// An item of the systems grid's context menu, by its path of texts.
		/// </summary>
		private MenuItem Popup(params string[] path)
		{
			// Walks one menu level per text, and the last item with a matching text wins; if a
			// text matches nothing, found is null, so the next level throws on it, or the method
			// returns null at the last level.
			Menu menu = ((Control)Grid(_f.Main, "gridControl1")).ContextMenu;
			foreach (string text in path)
			{
				MenuItem found = null;
				foreach (MenuItem item in menu.MenuItems)
					if (item.Text == text)
						found = item;
				menu = found;
			}
			// With an empty path, menu is still the ContextMenu and this cast throws.
			return (MenuItem)menu;
		}

		private static T Open<T>() where T : Form
		{
			// Returns the last form of type T in OpenForms order, or null when none is open.
			T last = null;
			foreach (Form f in Application.OpenForms)
				if (f is T)
					last = (T)f;
			return last;
		}

		/// <summary>
		/// Processes window messages until done holds (at most 8 s).
		/// </summary>
		private static void Until(Func<bool> done)
		{
			// 160 rounds of 50 ms give the 8 s bound; done is checked once more, so a condition
			// that turns true during the last pump still passes.
			for (int i = 0; i < 160 && !done(); i++)
				ViewerFixture.Pump(50);
			Assert.True(done());
		}

		/// <summary>
		/// "a/b/c" of each data row of a grid whose first cell is first.
		/// </summary>
		private static ArrayList Rows(GridControl grid, string first)
		{
			// With first null, every row is kept.
			ArrayList rows = new ArrayList();
			foreach (Xceed.Grid.DataRow row in grid.DataRows)
			{
				if (first != null && !first.Equals(row.Cells[0].Value))
					continue;
				// text starts null, so the first cell gets no leading slash; a null first cell
				// yields text starting with "/", as in Job24's first row.
				string text = null;
				foreach (Cell cell in row.Cells)
					text = (text == null ? "" : text + "/") + cell.Value;
				rows.Add(text);
			}
			return rows;
		}

		/// <summary>
		/// Whether a file appears within 5 s (written by a process the viewer started).
		/// </summary>
		private static bool Appears(string path)
		{
			// 50 sleeps of 100 ms give 5 s; sleeping rather than pumping suffices because another
			// process writes the file.
			for (int i = 0; i < 50 && !File.Exists(path); i++)
				System.Threading.Thread.Sleep(100);
			return File.Exists(path);
		}

		private static Xceed.Grid.DataRow Row(GridControl grid, string column, object value)
		{
			// The cell's Value and Tag are both compared, and the first match is returned; value
			// must not be null, since Equals is called on it.
			foreach (Xceed.Grid.DataRow row in grid.DataRows)
				if (value.Equals(row.Cells[column].Value) || value.Equals(row.Cells[column].Tag))
					return row;
			return null;
		}

		[Fact]
		public void Job21ManageComputerListsAndWorksTheRobotsProcessesServicesAndPerformance()
		{
			// Needed for the robot calls behind the Manage Computer tabs.
			Web();
			_f.LoadAgents("C|p8c-m1|D1||Customer=P8C|Computer=P8C-M1|FMIT RobotID=robot-m1");
			// A process for the processes tab to kill; it is found by its id as text in the
			// ImageName column's value or tag.
			Process sleep = Process.Start("sleep", "60");
			string service = null;
			ArrayList dialogs = _f.Ui(delegate
			{
				Select("p8c-m1");
				Popup("Manage Computer...").PerformClick();
				ManageServerForm form = Open<ManageServerForm>();
				Assert.Equal("P8C-M1", ViewerFixture.Get<Label>(form, "labelComputerName").Text);
				TabControl tabs = ViewerFixture.Get<TabControl>(form, "tabControl1");
				string titles = "";
				foreach (TabPage page in tabs.TabPages)
					titles += page.Text + " ";
				// The tab indexes 1 to 4 used below depend on this order.
				Assert.Equal("Patching Performance Processes Users Services ", titles);

				tabs.SelectedIndex = 1;
				object perf = tabs.TabPages[1].Controls[0];
				// The performance tab fills perfHash on its own timing, so the test waits for it
				// to appear.
				Until(delegate { return ViewerFixture.Get<Hashtable>(perf, "perfHash") != null; });
				Assert.True(ViewerFixture.Get<Hashtable>(perf, "perfHash").ContainsKey("CPU"));

				tabs.SelectedIndex = 2;
				object processes = tabs.TabPages[2].Controls[0];
				GridControl grid = Grid(processes, "processesGridControl");
				Until(delegate { return Row(grid, "ImageName", "" + sleep.Id) != null; });
				grid.SelectedRows.ResetTo(Row(grid, "ImageName", "" + sleep.Id));
				// The kill is confirmed after the UI call by WaitForExit below.
				ViewerFixture.Click(processes, "button1");

				// No one is logged in here (no utmp), so the users list loads empty.
				tabs.SelectedIndex = 3;
				object users = tabs.TabPages[3].Controls[0];
				Until(delegate { return ViewerFixture.Get<bool>(users, "initialized"); });

				tabs.SelectedIndex = 4;
				object services = tabs.TabPages[4].Controls[0];
				grid = Grid(services, "servicesGridControl");
				// The first stopped service is remembered by name, so the robot's STATE for it can
				// be checked after it is started.
				Until(delegate { return Row(grid, "Status", "Stopped") != null; });
				Xceed.Grid.DataRow stopped = Row(grid, "Status", "Stopped");
				service = (string)stopped.Cells["ServiceName"].Value;
				grid.SelectedRows.ResetTo(stopped);
				ViewerFixture.Click(services, "startServiceButton");
				ViewerFixture.Click(form, "buttonCloseForm");
			});
			// None of these steps may show a dialog.
			Assert.Empty(dialogs);
			Assert.True(sleep.WaitForExit(3000));
			// "4" is the STATE the robot reports for the service after the start button.
			Assert.Equal("4", ((Hashtable)_f.Pc.GetRobotServices("robot-m1", null, null)[service])["STATE"]);
		}

		[Fact]
		public void Job22RemoteControlRunsTheComputersCommandAndRemoteCommandReachesItsRobot()
		{
			Web();
			// The command's $Computer$ is replaced by the Computer value, so the file to appear is
			// "rc-P8C RC".
			_f.LoadAgents("C|p8c-rc|D1||Customer=P8C|Computer=P8C RC|FMIT RobotID=robot-rc|Remote Control=touch " + Path.Combine(_f.Dir, "rc-$Computer$"));
			Process sleep = Process.Start("sleep", "60");
			ArrayList dialogs = _f.Ui(delegate
			{
				Select("p8c-rc");
				// Runs the menu's Popup handler first, so the items' Enabled state reflects the
				// selected row.
				ViewerFixture.Call(_f.Main, "popUpMenu_Popup");
				Assert.True(Popup("Remote Control...").Enabled);
				Popup("Remote Control...").PerformClick();

				ViewerFixture.Call(_f.Main, "menuItemConfigureRemoteCommand_Click");
				RemoteCommandForm form = Open<RemoteCommandForm>();
				Assert.Equal("Configure Remote Command - P8C RC", form.Text);
				ViewerFixture.Get<ComboBox>(form, "commandComboBox").Text = "Process Kill PID";
				ViewerFixture.Get<TextBox>(form, "parametersTextBox").Text = "PID=" + sleep.Id;
				ViewerFixture.Click(form, "sendButton");
				// The robot's reply is shown as text; a failed command gives "Error: ..." rather
				// than an exception.
				Assert.Equal("Process killed.", ViewerFixture.Get<TextBox>(form, "resultTextBox").Text);
				ViewerFixture.Get<ComboBox>(form, "commandComboBox").Text = "Service Start";
				ViewerFixture.Get<TextBox>(form, "parametersTextBox").Text = "Service=p8c-none";
				ViewerFixture.Click(form, "sendButton");
				Assert.Equal("Error: No service p8c-none.", ViewerFixture.Get<TextBox>(form, "resultTextBox").Text);
				form.Close();
			}, delegate(Form dialog)
			{
				// OK confirms the remote control prompt; it is the only dialog this test expects.
				dialog.DialogResult = DialogResult.OK;
			});
			Assert.StartsWith("Initiate Remote Control: About to initiate a remote control session to: P8C RC", (string)Assert.Single(dialogs));
			Assert.True(sleep.WaitForExit(3000));
			Assert.True(Appears(Path.Combine(_f.Dir, "rc-P8C RC")));
		}

		private int Blackouts(string clientId)
		{
			int n = 0;
			foreach (BlackoutData blackout in _f.Pc.GetBlackouts())
				if (blackout.ClientId == clientId)
					n++;
			return n;
		}

		[Fact]
		public void Job23MaintenanceModeKeepsOneBlackoutUntilDisabled()
		{
			_f.LoadAgents("C|p8c-mm|D1||Customer=P8C|Computer=P8C-MM");
			ArrayList dialogs = _f.Ui(delegate
			{
				Select("p8c-mm");
				// Enabling twice still leaves one blackout for the computer; the second dialog
				// reports 1 device.
				Popup("Maintenance Mode", "Manually Enable").PerformClick();
				Popup("Maintenance Mode", "Manually Enable").PerformClick();
			});
			Assert.Equal(2, dialogs.Count);
			Assert.StartsWith(": Maintenace Mode enabled for 1 device.", (string)dialogs[1]);
			Assert.Equal(1, Blackouts("p8c-mm"));
			// The row turns grey at the window's next refresh.
			_f.WaitFor(delegate { return Row(Grid(_f.Main, "gridControl1"), DbConnector.ClientIdColumn, "p8c-mm").BackColor == System.Drawing.Color.DarkGray; });
			// FlushCaches makes GetGridData read the silo value fresh rather than from cache.
			_f.Pc.FlushCaches();
			Assert.Equal("maint", _f.Pc.GetGridData("p8c-mm", DbConnector.SiloColumn));

			_f.Ui(delegate
			{
				Select("p8c-mm");
				Popup("Maintenance Mode", "Manually Disable").PerformClick();
			});
			Assert.Equal(0, Blackouts("p8c-mm"));
			_f.Pc.FlushCaches();
			// After the disable, both the blackout and the "maint" silo value are gone.
			Assert.Equal("", _f.Pc.GetGridData("p8c-mm", DbConnector.SiloColumn));
		}

		[Fact]
		public void Job24PatchingTabSummarizesApprovesAndShowsDetails()
		{
			_f.LoadAgents("C|p8c-p1|D1||Customer=P8CP|Computer=P8C-P1", "C|p8c-p2|D1||Customer=P8CP|Computer=P8C-P2",
				"U|p8c-p1|D1|P8CP|x|x|p8c-g1\tP8C Update (KB900001)\t1\t1\t4\tSecurity\t0",
				"U|p8c-p2|D1|P8CP|x|x|p8c-g1\tP8C Update (KB900001)\t1\t1\t4\tSecurity\t1");
			GridControl grid = Grid(_f.Main, "patchingGridControl");
			ArrayList rows = new ArrayList();
			ArrayList dialogs = _f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "patchesRefreshButton_Click");
				// The filter is applied after the refresh, so the grid rows below are limited to
				// this update.
				ViewerFixture.Get<TextBox>(_f.Main, "patchingFilterTextBox").Text = "P8C Update";
				rows.AddRange(Rows(grid, null));
				grid.SelectedRows.ResetTo(grid.DataRows[0]);
				ViewerFixture.Call(_f.Main, "patchApproveButton_Click");
				// Compared with the row taken before, the first cell goes from empty to "Approved"
				// and one count from 0 to 2.
				rows.AddRange(Rows(grid, null));
				Assert.Equal("1 entry", ViewerFixture.Get<Label>(_f.Main, "patchingStatusLabel").Text);

				grid.SelectedRows.ResetTo(grid.DataRows[0]);
				ViewerFixture.Call(_f.Main, "patchingTableRow_DoubleClick");
				PatchDetailForm details = Open<PatchDetailForm>();
				rows.AddRange(Rows(Grid(details, "reportGridControl"), null));
				details.Close();
			}, delegate(Form dialog)
			{
				// Clicks OK on the approve confirmation, which ends up in dialogs as "Approve
				// Patches:".
				ViewerFixture.Click(dialog, "okButton");
			});
			Assert.Equal("/P8C Update (KB900001)/YES/Requires restart/no/0/0/0/p8c-g1/(1) Critical/Security/1", rows[0]);
			Assert.Equal("Approved/P8C Update (KB900001)/YES/Requires restart/no/2/0/0/p8c-g1/(1) Critical/Security/1", rows[1]);
			Assert.Contains("Approved/P8C-P1/P8CP/(1) Critical/Security/Yes/Always/0", (string[])rows.ToArray(typeof(string)));
			Assert.Contains("Approved/P8C-P2/P8CP/(1) Critical/Security/Yes/Always/1", (string[])rows.ToArray(typeof(string)));
			Assert.StartsWith("Approve Patches:", (string)Assert.Single(dialogs));

			// A computer that reports no updates any more (all installed) drops its patch rows.
			_f.LoadAgents("U|p8c-p2|D1|P8CP|x|x");
			Assert.Empty(_f.Pc.GetWindowsUpdatePatches("D1", null, "p8c-p2", StatusType.All, false));
			Assert.Single(_f.Pc.GetWindowsUpdatePatches("D1", null, "p8c-p1", StatusType.All, false));
		}

		[Fact]
		public void PatchStatusCountsEachComputerAndLeavesIgnoredOnesOutOfTheTotal()
		{
			_f.LoadAgents("C|p8c-s1|D1||Customer=P8CS|Computer=P8C-S1", "C|p8c-s2|D1||Customer=P8CS|Computer=P8C-S2",
				"U|p8c-s1|D1|P8CS|x|x|p8c-g4\tP8C Rollup\t0\t0\t4\tUpdates\t0", "U|p8c-s2|D1|P8CS|x|x|p8c-g4\tP8C Rollup\t0\t0\t4\tUpdates\t0");
			ArrayList statuses = new ArrayList();
			CheckBox declined = ViewerFixture.Get<CheckBox>(_f.Main, "patchesDeclinedCheckBox");
			ArrayList dialogs = _f.Ui(delegate
			{
				// The box is checked so declined patches still appear in the main patching grid,
				// where their status is read.
				declined.Checked = true;
				// Manage Computer's patching tab changes the patch on its own computer only.
				foreach (string[] step in new string[][] { new string[] { "p8c-s1", "Decline" }, new string[] { "p8c-s2", "Ignore" } })
				{
					// A form built for one client id changes the patch on that computer only.
					ManageServerForm form = new ManageServerForm(_f.Pc, new ArrayList(new string[] { step[0] }));
					form.Show();
					GridControl grid = Grid(form, "patchingGridControl");
					grid.SelectedRows.ResetTo(Row(grid, "GUID", "p8c-g4"));
					foreach (MenuItem item in ((Control)grid).ContextMenu.MenuItems)
						if (item.Text == step[1])
							item.PerformClick();
					form.Close();
					// Each step refreshes and refilters the main grid before its status is read.
					ViewerFixture.Call(_f.Main, "patchesRefreshButton_Click");
					ViewerFixture.Get<TextBox>(_f.Main, "patchingFilterTextBox").Text = "P8C Rollup";
					statuses.Add(Row(Grid(_f.Main, "patchingGridControl"), "GUID", "p8c-g4").Cells["Status"].Value);
				}
				declined.Checked = false;
			});
			Assert.Equal(new string[] { "Patches Declined: 1 patch Declined.", "Patches Ignored: 1 patch Ignored." }, dialogs.ToArray(typeof(string)));
			// After one of two computers declines, the status is "Declined (Partial)"; after the
			// other ignores it, the ignored one leaves the total, and the status reads "Declined".
			Assert.Equal(new object[] { "Declined (Partial)", "Declined" }, statuses.ToArray());
		}

		[Fact]
		public void Job25PatchReportsAndInventoryListTheComputer()
		{
			_f.LoadAgents("C|p8c-r1|D1||Customer=P8CR|Computer=P8C-R1|Location=Lab",
				"U|p8c-r1|D1|P8CR|x|x|p8c-g2\tP8C Fix (KB900002)\t1\t0\t4\tSecurity\t2|p8c-g3\tP8C Driver\t0\t0\t1\tDrivers\t0",
				"F|p8c-r1|D1||" + MeldeTo.Util.DbUtil.Encode(DateTime.Now) + "|A|Editor|v1.0||");
			ArrayList rows = new ArrayList();
			ArrayList dialogs = _f.Ui(delegate
			{
				// Each handler opens a report as an owned form of the main window.
				foreach (string item in new string[] { "menuItem10_Click", "menuItem11_Click", "menuItemPendingRequiredPatchesByComputer_Click", "menuItem12_Click" })
				{
					ViewerFixture.Call(_f.Main, item);
					// The newest owned form is the report just opened.
					Form report = _f.Main.OwnedForms[_f.Main.OwnedForms.Length - 1];
					// Only rows whose first cell is the computer name are kept, joined with " ; ".
					rows.Add(report.Text + ": " + string.Join(" ; ", (string[])Rows(Grid(report, "reportGridControl"), "P8C-R1").ToArray(typeof(string))));
					report.Close();
				}
			});
			Assert.Empty(dialogs);
			Assert.Equal(new string[] {
				"Critical Patches by Computer: P8C-R1/P8CR/P8C Fix (KB900002)/Not Reviewed/Yes/Never",
				"Failed Patches by Computer: P8C-R1/P8CR/P8C Fix (KB900002)/(1) Critical/2/Not Reviewed",
				"Pending KB Article Patches by Computer: P8C-R1/P8C Fix (KB900002)/Not Reviewed",
				"Computer Inventory: P8C-R1/P8CR/Applications/Editor/1.0 ; P8C-R1/P8CR/Custom Columns/Computer/P8C-R1 ; " +
					"P8C-R1/P8CR/Custom Columns/Customer/P8CR ; P8C-R1/P8CR/Custom Columns/Location/Lab" }, rows.ToArray(typeof(string)));
		}

		/// <summary>
		/// Returns the first direct child with exactly this text, or null.
		/// </summary>
		private static SmartItem Child(SmartItem parent, string text)
		{
			foreach (SmartItem item in parent.Items)
				if (item.Text == text)
					return item;
			return null;
		}

		[Fact]
		public void Job26LogicalTreeAndDiagramGroupTheComputers()
		{
			_f.LoadAgents("C|p8c-l1|D1||Customer=P8CL|Location=North|Computer=P8C-L1", "C|p8c-l2|D1||Customer=P8CL|Location=South|Computer=P8C-L2");
			ArrayList dialogs = _f.Ui(delegate
			{
				// The levels offer the columns filled in when the template is chosen.
				ViewerFixture.Call(_f.Main, "templateButton_Click");
				// The answer below picks the template in the dialog this opens.
				ViewerFixture.Call(_f.Main, "winButton2_Click");
				SmartTreeView tree = ViewerFixture.Get<SmartTreeView>(_f.Main, "logicialViewSmartTreeView");
				SmartItem customer = Child(tree.Items[0], "P8CL");
				Assert.Equal(2, customer.Items.Count);
				SmartItem north = Child(customer, "North");
				Assert.Equal("P8C-L1", north.Items[0].Text);
				Assert.Single(north.Items);
				bool listed = false;
				foreach (object item in ViewerFixture.Get<Xceed.Editors.WinComboBox>(_f.Main, "diagramFilterWinComboBox").Items)
					listed |= ("" + ((Xceed.Editors.ComboBoxItem)item).Values[0]) == "P8CL";
				Assert.True(listed);

				// The Logical view, then a click on a location: the alarms are limited to its computers.
				ViewerFixture.Call(_f.Main, "logicalMenuItem_Click");
				// The tree node behind the non-public TreeNode property lets a real mouse-click
				// event be built for the location item.
				TreeNode node = (TreeNode)typeof(Node).GetProperty("TreeNode", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(north, null);
				ViewerFixture.Call(tree, "treeView_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
				// After the click, the limiter holds the client ids under that location, here only
				// p8c-l1.
				ArrayList limiter = ViewerFixture.Get<ArrayList>(_f.Main, "_alarmDeviceLimiter");
				Assert.Equal("p8c-l1", string.Join(",", (string[])limiter.ToArray(typeof(string))));
				ViewerFixture.Call(_f.Main, "gridMenuItem_Click");
				ViewerFixture.Get<Panel>(_f.Main, "activeAlarmPanel").Controls.Add(ViewerFixture.Get<Control>(_f.Main, "alarmGridControl"));
				// The window is shared with later tests in the collection, so the alarm grid is
				// put back in its panel and the limiter emptied, which lifts the alarm
				// restriction.
				limiter.Clear();
				foreach (SmartItem tab in ViewerFixture.Get<SmartTabStrip>(_f.Main, "systemsTabStrip").Items)
					Assert.NotEqual("Map", tab.Text);
			}, delegate(Form dialog)
			{
				ViewerFixture.Get<ComboBox>(dialog, "choiceComboBox").Text = "Customer->Location->Computer";
				ViewerFixture.Click(dialog, "okButton");
			});
			Assert.StartsWith("Select Logical Template...:", (string)Assert.Single(dialogs));
		}

		[Fact]
		public void Job27AppFlowWizardEditsAFlowAndWritesItsIcaCheck()
		{
			_f.LoadAgents("C|p8c-a1|D1||Customer=P8CA|Computer=P8C-A1", "C|p8c-a2|D1||Customer=P8CA|Computer=P8C-A2");
			Hashtable cfg = new Hashtable();
			// The client agent list is newline-terminated, matching the clients argument of the
			// flow below.
			cfg["CLIENTAGENT"] = "p8c-a1\n";
			cfg["SERVERAGENT"] = "p8c-a2";
			cfg["SERVERPORT"] = "2598";
			Assert.True(_f.Pc.AddApplicationFlow(new ApplicationFlowData("D1", "p8c-f1", "CitrixDirectAccess", "p8c-a1\n", "p8c-a2", "P8CA", "CitrixDirectAccess", cfg)));
			ArrayList dialogs = _f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "configAppFlowMenuItem_Click");
			}, delegate(Form dialog)
			{
				GridControl grid = Grid(ViewerFixture.Get<object>(dialog, "_selectPage"), "gridControl1");
				grid.SelectedRows.ResetTo(Row(grid, "FlowName", "p8c-f1"));
				ViewerFixture.Click(dialog, "nextButton");
				ViewerFixture.Click(dialog, "finishButton");
			});
			Assert.Single(dialogs);
			// The check's group name is built as "__" + client agent + "_AppFlow_" + flow type.
			ClientConfiguration check = _f.Pc.GetConfigurationGroup("__p8c-a1_AppFlow_CitrixDirectAccess");
			Assert.True(check.IsIcaAlarmsEnabled);
			// The ICA port comes from the flow's SERVERPORT entry.
			Assert.Equal(2598, ((IcaPortEntry)check.IcaPorts[0]).Port);
		}

		[Fact]
		public void Job28LinksHelpDownloadsAndAbout()
		{
			string touched = Path.Combine(_f.Dir, "p8c-link");
			// Two links: one URL, opened in WebSearchForm, and one command, which creates the
			// touched file when run.
			File.WriteAllText(Path.Combine(_f.Dir, "ProactiveWatchExplorerCustom.ini"), "[Links]\nP8C Wiki=http://127.0.0.1:9/p8c-wiki\nP8C Tool=touch " + touched + "\n");
			Hashtable department = new Hashtable();
			department["HelpName"] = "P8C Help";
			department["HelpURL"] = "http://127.0.0.1:9/p8c-help";
			Assert.True(_f.Pc.SaveDepartmentParameters(department));
			ArrayList dialogs = _f.Ui(delegate
			{
				// Clearing the flag makes ApplyUserDefaults build the Links menu entries again
				// from the ini file.
				ViewerFixture.Set(_f.Main, "_linksLoaded", false);
				ViewerFixture.Call(_f.Main, "ApplyUserDefaults");
				Assert.Equal("P8C Help...", ViewerFixture.Get<SmartItem>(_f.Main, "helpPITMenuItem").Text);
				Assert.Equal("http://127.0.0.1:9/p8c-help", ViewerFixture.Get<string>(_f.Main, "_helpURL"));

				SmartItem tools = ViewerFixture.Get<SmartItem>(_f.Main, "toolsMainMenuItem");
				// RaiseClick is non-public, so the click is raised by reflection.
				ViewerFixture.Call(Child(tools, "P8C Wiki"), "RaiseClick");
				WebSearchForm web = Open<WebSearchForm>();
				Assert.Equal("http://127.0.0.1:9/p8c-wiki", web.Text);
				web.Close();
				ViewerFixture.Call(Child(tools, "P8C Tool"), "RaiseClick");

				ViewerFixture.Call(_f.Main, "aboutMenuItem_Click");
			});
			Assert.Contains("Version " + ProXiVersion.VERSION, (string)Assert.Single(dialogs));
			Assert.True(Appears(touched));
			// Each download address is a non-public static property of the viewer's resource
			// class.
			Type resources = typeof(MainUIForm).Assembly.GetType("MeldeTo.ProX.ProXiViewer.Resource1");
			foreach (string download in new string[] { "GatewayServerInstallerURL", "AgentInstallerURL", "ExplorerInstallerURL" })
				Assert.StartsWith("http://", (string)resources.GetProperty(download, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null));
		}

		[Fact]
		public void Job34ATHelperLoadsAndWorksTicketsOnTheService()
		{
			Web();
			ATHelper helper = new ATHelper();
			// The address matches the Resource entry in the data file, which gives user id 7
			// below.
			helper.Connect("tech@p8c.example", "pw");
			helper.LoadCache();
			Assert.Equal(7L, helper.GetMyUserID());
			Assert.Equal("1", helper.NewStatusID);
			Assert.Equal("P8C Account", helper.GetAcctNameByID(8));
			Assert.Single(helper.GetNewTickets());

			helper.TicketModList.Clear();
			// Moves ticket 9 from status 1 to 5 with a note; the reload afterwards must show the
			// stored change.
			helper.QuickChangeStatus(helper.GetTicket(9, true), 5, "Toner replaced", 1, 1);
			helper.LoadTicketCache();
			Assert.True(helper.TicketModList.ContainsKey(9L));
			Assert.Equal(5L, helper.GetTicket(9, false).Status);
			Assert.StartsWith("Toner replaced", helper.GetTicketNotes("9"));
			Assert.Empty(helper.GetNewTickets());

			// A status the service refuses to store is not kept either.
			Ticket unknown = new Ticket();
			unknown.id = 99;
			unknown.Status = 1L;
			helper.SetTicketStatus(unknown, 5);
			Assert.Equal(1L, unknown.Status);
			// A ticket closed elsewhere leaves the open tickets at the next load.
			ATHelper other = new ATHelper();
			other.Connect("tech@p8c.example", "pw");
			Ticket closed = other.GetTicket(9, false);
			closed.CompletedDate = DateTime.Now;
			other.SetTicketStatus(closed, 5);
			helper.LoadTicketCache();
			Assert.Empty(helper.GetOpenTickets());
		}
	}
}
