/*
 * Drives the viewer's main window through its private handlers against a running server, then
 * checks the outcome on screen and through the connector's queries. Each test seeds clients and
 * alarms as agent records, runs window code inside _f.Ui, and gets back a list of the dialogs that
 * run opened, in order; the second delegate answers each modal dialog as it appears. Handlers,
 * controls and fields are reached by their names as strings, so renaming one breaks a test only
 * when it runs. The fixture is shared across the collection, so clients, views and templates
 * persist between tests, and each test uses its own client id prefix.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.Util;
using MeldeTo.ProX.ProXiViewer;
using MeldeTo.ProX.ProXiViewer.Templates;
using MeldeTo.ProX.ProXiViewer.Widgets;
using Xceed.Grid;
using Xunit;

namespace Tests.Viewer
{
	/// <summary>
	/// Jobs 1-10 of JOBS.md through the main window's handlers, against the server stand-in.
	/// </summary>
	[Collection("Viewer")]
	public class Jobs01to10Tests
	{
		/// <summary>
		/// Shared fixture for the "Viewer" collection: its connector (Pc), main window (Main) and
		/// server data live across all tests here, so data one test adds is visible to the next.
		/// </summary>
		private ViewerFixture _f;

		public Jobs01to10Tests(ViewerFixture f)
		{
			_f = f;
		}

		private GridControl Grid(string name)
		{
			return ViewerFixture.Get<GridControl>(_f.Main, name);
		}

		/// <summary>
		/// The client ids of the systems grid's rows, in order.
		/// </summary>
		private string Clients()
		{
			// Each id is followed by a space, so an exact list reads "j2a " and a check such as
			// Contains("j4b ") does not also match a longer id that starts the same way.
			string ids = "";
			foreach (Xceed.Grid.DataRow row in Grid("gridControl1").DataRows)
				ids += row.Cells[DbConnector.ClientIdColumn].Value + " ";
			return ids;
		}

		/// <summary>
		/// The value of a client's cell in the systems grid (on the UI thread).
		/// </summary>
		private object Cell(string clientId, string column)
		{
			// clientId.Equals compares against the cell's object value; a client with no row gives
			// null, which WaitForCell treats as not yet shown.
			foreach (Xceed.Grid.DataRow row in Grid("gridControl1").DataRows)
				if (clientId.Equals(row.Cells[DbConnector.ClientIdColumn].Value))
					return row.Cells[column].Value;
			return null;
		}

		/// <summary>
		/// Waits for the window's own timers to show this value in a client's cell.
		/// </summary>
		private void WaitForCell(string clientId, string column, object value)
		{
			// value is never null in the callers, so value.Equals handles a null cell; the check
			// is polled, letting the window's own timers do the refresh instead of the test
			// calling them.
			_f.WaitFor(delegate { return value.Equals(Cell(clientId, column)); });
		}

		/// <summary>
		/// Selects the rows of these clients in a grid, as the user does before a menu item.
		/// </summary>
		private void Select(string grid, params string[] clientIds)
		{
			GridControl g = Grid(grid);
			// The old selection is cleared first, so rows selected by an earlier step or test do
			// not ride along into the next menu action.
			g.SelectedRows.Clear();
			foreach (Xceed.Grid.DataRow row in g.DataRows)
				if (Array.IndexOf(clientIds, row.Cells[DbConnector.ClientIdColumn].Value) >= 0)
					g.SelectedRows.Add(row);
		}

		/// <summary>
		/// Clicks the item of a grid's context menu.
		/// </summary>
		private void Popup(string grid, string item)
		{
			MenuItem found = null;
			// Menu items are matched by their exact text; when several share a text, the last one
			// wins.
			foreach (MenuItem menuItem in Grid(grid).ContextMenu.MenuItems)
				if (menuItem.Text == item)
					found = menuItem;
			// A disabled item fails the test here, so a menu that greys out for the current
			// selection is caught before the click.
			Assert.True(found.Enabled);
			found.PerformClick();
		}

		/// <summary>
		/// The form of this type the last handler opened without a dialog.
		/// </summary>
		private static T Opened<T>() where T : Form
		{
			T found = null;
			// Only forms the handler opened without ShowDialog end up here, since modal dialogs go
			// through the Ui answer delegate instead; when several forms of the type are open, the
			// last one in Application.OpenForms is returned.
			foreach (Form f in Application.OpenForms)
				if (f is T)
					found = (T)f;
			Assert.NotNull(found);
			return found;
		}

		[Fact]
		public void Job01LoginThroughConnectFormAndReconnect()
		{
			// The answer delegate runs once per dialog; returning early leaves dialogs other than
			// ConnectForm, such as the login failure message, to whatever default the Ui helper
			// applies.
			ArrayList dialogs = _f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "connectMenuItem_Click");
			}, delegate(Form dialog)
			{
				if (!(dialog is ConnectForm))
					return;
				// The connect form is expected to open already holding the fixture's loopback host
				// and port, so only the password is typed.
				Assert.Equal("127.0.0.1", ViewerFixture.Get<TextBox>(dialog, "hostTextBox").Text);
				Assert.Equal("" + _f.Port, ViewerFixture.Get<TextBox>(dialog, "portTextBox").Text);
				ViewerFixture.Get<TextBox>(dialog, "passwordTextBox").Text = "wrong";
				ViewerFixture.Click(dialog, "connectButton");
				// After a failed login the form must stay open for a retry; the second click with
				// the right password is what closes it.
				Assert.True(dialog.Visible);
				ViewerFixture.Get<TextBox>(dialog, "passwordTextBox").Text = "secret";
				ViewerFixture.Click(dialog, "connectButton");
			});
			// Two entries: the connect form and the failure message raised by the wrong password;
			// the message entry is compared as caption, colon, then text.
			Assert.Equal(2, dialogs.Count);
			Assert.StartsWith("Login Failed: Unable to log in to 127.0.0.1:" + _f.Port, (string)dialogs[1]);
			Assert.True(_f.Pc.Connected);
			Assert.Equal("admin", _f.Pc.UserId);

			// A lost connection is noticed by the status timer and logged in again by the reconnect timer.
			_f.Ui(delegate
			{
				// Disposing the repository drops the link without telling the window, so only the
				// status timer's poll can notice it; the three calls below must run in this order
				// for the panel to read Disconnected and then Connected.
				_f.Pc.Repository.Dispose();
				ViewerFixture.Call(_f.Main, "timer1_Elapsed");
				Assert.Equal("Disconnected", ViewerFixture.Get<Xceed.SmartUI.Controls.StatusBar.Panel>(_f.Main, "connectPanel").Text);
				ViewerFixture.Call(_f.Main, "reconnectTimer_Tick");
				ViewerFixture.Call(_f.Main, "timer1_Elapsed");
				Assert.Equal("Connected", ViewerFixture.Get<Xceed.SmartUI.Controls.StatusBar.Panel>(_f.Main, "connectPanel").Text);
			});
			Assert.True(_f.Pc.Connected);
		}

		[Fact]
		public void Job02SystemsGridViewsFilterGroupFindRefresh()
		{
			// Two clients with different customers and computer names, so the customer filter can
			// keep one and the find dialog can pick the other.
			_f.LoadAgents("C|j2a|D1||Customer=J2A|Computer=J2-ONE", "C|j2b|D1||Customer=J2B|Computer=J2-TWO");
			ArrayList dialogs = _f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "gridMenuItem_Click");
				ViewerFixture.Call(_f.Main, "menuItemCleanAndRefresh_Click");
				GridControl grid = Grid("gridControl1");
				Assert.Contains("j2a", Clients());

				// The sub-filter only makes sense after its filter is chosen; with By Customer and
				// J2A only j2a is left, and None brings j2b back.
				ViewerFixture.Call(_f.Main, "SelectFilter", "By Customer");
				ViewerFixture.Call(_f.Main, "SelectSubFilter", "J2A");
				Assert.Equal("j2a ", Clients());
				ViewerFixture.Call(_f.Main, "SelectFilter", "None");
				Assert.Contains("j2b", Clients());

				Assert.True(grid.Groups.Count >= 2);
				// Both loops check every group, so a single group left open or closed fails the
				// test.
				ViewerFixture.Call(_f.Main, "collapseAllTool_Click");
				foreach (Group g in grid.Groups)
					Assert.True(g.Collapsed);
				ViewerFixture.Call(_f.Main, "expandAllTool_Click");
				foreach (Group g in grid.Groups)
					Assert.False(g.Collapsed);

				// The find handler opens the input dialog answered below with "J2-TWO"; the first
				// selected row must then be j2b, the client with that computer name.
				ViewerFixture.Call(_f.Main, "findButton_Click");
				Assert.Equal("j2b", ((CellRow)grid.SelectedRows[0]).Cells[DbConnector.ClientIdColumn].Value);

				TabControl views = ViewerFixture.Get<TabControl>(_f.Main, "_viewTabs");
				// The third tab shows the default network view: j2a is not listed there, each of
				// that view's columns exists in the grid, and the CPU alarm column does not.
				views.SelectedIndex = 2;
				Assert.DoesNotContain("j2a", Clients());
				foreach (string column in _f.Pc.GetSelectedColumns(ProXiConnector.DEFAULT_NETWORK_VIEW_NAME))
					Assert.NotNull(grid.Columns[column]);
				Assert.Null(grid.Columns[DbConnector.CpuAlarmIndicatorColumn]);
				views.SelectedIndex = 0;

				_f.LoadAgents("C|j2c|D1||Customer=J2A|Computer=J2-THREE");
				// A client loaded after the grid was filled appears only after refresh plus the
				// main timer's poll.
				ViewerFixture.Call(_f.Main, "refreshMenuItem_Click");
				ViewerFixture.Call(_f.Main, "timer1_Elapsed");
				Assert.Contains("j2c", Clients());
			}, delegate(Form dialog)
			{
				ViewerFixture.Get<TextBox>(dialog, "inputTextBox").Text = "J2-TWO";
				ViewerFixture.Click(dialog, "okButton");
			});
			// The find input is the only dialog in this run.
			Assert.Single(dialogs);

			// An alarm that reaches the server while the window runs shows with no user action.
			_f.Load("A|j2a|D1|T21|0|C|cpu0|u97||");
			// Loaded outside Ui, so the alarm has to reach the grid through the window's timers
			// alone.
			WaitForCell("j2a", DbConnector.CpuAlarmIndicatorColumn, DbConnector.AlarmRed);
			// Also one whose flag a dashboard read took before the main timer's poll.
			_f.Load("A|j2a|D1|T23|0|M|mem|p95||");
			_f.Ui(delegate
			{
				// Waits up to 20 seconds for the connector's grid-updated flag, then lets the
				// dashboard timer run first, so the grid must still pick up the memory alarm even
				// though another reader took the flag before the main timer's poll.
				for (DateTime end = DateTime.Now.AddSeconds(20); !_f.Pc.IsGridCacheUpdated() && DateTime.Now < end; )
					System.Threading.Thread.Sleep(100);
				ViewerFixture.Call(_f.Main, "dashboardTimer_Tick");
			});
			WaitForCell("j2a", DbConnector.MemoryAlarmIndicatorColumn, DbConnector.AlarmRed);
			// One that ended within the Events time frame shows as recovered.
			_f.LoadAgents("A|j2b|D1|T22|0|M|mem|p92||", "S|j2b|D1|T22|29991231235959|29991231235959|M|mem||");
			// Switching to Last hour changes the Events time frame; the S record ends the j2b
			// memory alarm, so its cell turns AlarmRedGreen rather than plain red.
			_f.Ui(delegate { ViewerFixture.Call(_f.Main, "SelectView", "Last hour"); });
			WaitForCell("j2b", DbConnector.MemoryAlarmIndicatorColumn, DbConnector.AlarmRedGreen);
			// Switches back so later tests sharing the fixture run with the Last 24 hours time
			// frame.
			_f.Ui(delegate { ViewerFixture.Call(_f.Main, "SelectView", "Last 24 hours"); });
		}

		[Fact]
		public void Job03ExportGridAndCopyRows()
		{
			_f.LoadAgents("C|j3a|D1||Customer=J3|Computer=J3-ONE");
			string file = System.IO.Path.Combine(_f.Dir, "grid.csv");
			_f.Ui(delegate
			{
				// The Save As dialog is filled by walking its controls: the format box starting
				// with "Tab Delimited" is set to its second entry, and the plain ComboBox (exact
				// type, not a subclass) takes the path before Save is clicked.
				ViewerFixture.Call(_f.Main, "saveAsMenuItem_Click");
			}, delegate(Form dialog)
			{
				foreach (Control c in dialog.Controls)
				{
					if (c is ComboBox && c.Text.StartsWith("Tab Delimited"))
						((ComboBox)c).SelectedIndex = 1;
					else if (c is ComboBox && c.GetType() == typeof(ComboBox))
						c.Text = file;
				}
				foreach (Control c in dialog.Controls)
					if (c is Button && c.Text == "Save")
						((Button)c).PerformClick();
			});
			string[] lines = System.IO.File.ReadAllLines(file);
			// The header line is the default view's columns joined by commas, which ties the
			// export to the comma format picked above.
			Assert.Equal(string.Join(",", _f.Pc.GetSelectedColumns(null)), lines[0]);
			Assert.Contains(lines, delegate(string line) { return line.StartsWith("0,J3,,,J3-ONE,0,"); });

			// Save writes the same file again, with the window's time frame (clients alarming in it).
			_f.LoadAgents("C|j3b|D1||Customer=J3|Computer=J3-TWO", "A|j3b|D1|T1|0|C|cpu0|u97||");
			// Save reuses the file chosen by Save As and opens no dialog; j3b is included because
			// its alarm falls inside the window's time frame.
			Assert.Empty(_f.Ui(delegate { ViewerFixture.Call(_f.Main, "saveMenuItem_Click"); }));
			Assert.Contains("J3-TWO", System.IO.File.ReadAllText(file));

			_f.Ui(delegate
			{
				// Forces a full grid reload, so j3b and later rows are present before selecting.
				_f.Main.RefreshGrid(true);
				GridControl grid = Grid("gridControl1");
				Select("gridControl1", "j3a");
				// What a click on the Computer cell of that row sets.
				ViewerFixture.Call(grid, "SetCurrent", grid.SelectedRows[0], grid.Columns[DbConnector.ClientNameColumn], false);
				// Copy Cell takes the current cell set just above, so the clipboard holds only the
				// computer name.
				ViewerFixture.Call(_f.Main, "menuItemCopyCell_Click");
				Assert.Equal("J3-ONE", Clipboard.GetText());
				ViewerFixture.Call(_f.Main, "menuItemCopyRows_Click");
				// Copy Rows writes a header line then one line per selected row, separated by
				// CRLF.
				Assert.StartsWith("Active Alarm,Customer,", Clipboard.GetText());
				Assert.Contains("\r\n,J3,,,J3-ONE,", Clipboard.GetText());
			});
		}

		[Fact]
		public void Job04FillCellsPropertiesInsertAddNetworkDeviceDelete()
		{
			_f.LoadAgents("C|j4a|D1||Customer=J4|Computer=J4-ONE", "C|j4b|D1||Customer=J4|Computer=J4-TWO", "C|j4c|D1||Customer=J4|Computer=J4-THREE");
			// One answer delegate serves both Ui runs: it fills the group-clients and
			// network-device dialogs and accepts any other dialog, such as the delete
			// confirmation, with OK.
			Action<Form> answer = delegate(Form dialog)
			{
				if (dialog is GroupClientsForm)
				{
					ViewerFixture.Get<ComboBox>(dialog, "columnComboBox").SelectedItem = DbConnector.LocationColumn;
					ViewerFixture.Get<ComboBox>(dialog, "valueComboBox").Text = "J4Lab";
					ViewerFixture.Click(dialog, "okButton");
				}
				else if (dialog is NetworkDeviceAddForm)
				{
					ViewerFixture.Get<TextBox>(dialog, "idTextBox").Text = "j4net";
					ViewerFixture.Get<TextBox>(dialog, "nameTextBox").Text = "J4-ROUTER";
					ViewerFixture.Get<TextBox>(dialog, "ipTextBox").Text = "10.0.4.2";
					ViewerFixture.Click(dialog, "okButton");
				}
				else
					dialog.DialogResult = DialogResult.OK;
			};
			ArrayList dialogs = _f.Ui(delegate
			{
				_f.Main.RefreshGrid(true);
				Select("gridControl1", "j4a", "j4b");
				// Fills the Location cell of the two selected clients with "J4Lab".
				ViewerFixture.Call(_f.Main, "groupClientsMenuItem_Click");
			}, answer);
			// The filled cells show at the window's next refresh.
			WaitForCell("j4b", DbConnector.LocationColumn, "J4Lab");
			dialogs.AddRange(_f.Ui(delegate
			{
				Select("gridControl1", "j4a");
				ViewerFixture.Call(_f.Main, "propertiesMenuItem_Click");
				EditDeviceForm properties = Opened<EditDeviceForm>();
				// The properties form keeps one text box per column in _valueTextBoxes, keyed by
				// column name; the first value checks the form loaded j4a, the second is the edit
				// saved by OK.
				Assert.Equal("J4-ONE", ((TextBox)ViewerFixture.Get<Hashtable>(properties, "_valueTextBoxes")[DbConnector.ClientNameColumn]).Text);
				((TextBox)ViewerFixture.Get<Hashtable>(properties, "_valueTextBoxes")[DbConnector.FmitRobotIDColumn]).Text = "robot-j4";
				ViewerFixture.Click(properties, "okButton");

				// Insert creates a client with its own id and ping address; it is checked later as
				// a virtual client.
				ViewerFixture.Call(_f.Main, "insertMenuItem_Click");
				EditDeviceForm insert = Opened<EditDeviceForm>();
				ViewerFixture.Get<TextBox>(insert, "clientIdTextBox").Text = "j4ins";
				ViewerFixture.Get<TextBox>(insert, "pingIpTextBox").Text = "10.0.4.1";
				((TextBox)ViewerFixture.Get<Hashtable>(insert, "_valueTextBoxes")[DbConnector.ClientNameColumn]).Text = "J4-INSERTED";
				ViewerFixture.Click(insert, "okButton");

				// Two selected rows pause the grid.
				Select("gridControl1", "j4b", "j4c");
				// With two rows selected, this click pauses grid updates; the delete and
				// network-device add that follow happen while paused.
				ViewerFixture.Call(_f.Main, "gridControl1_Click");
				ViewerFixture.Call(_f.Main, "deleteMenuItem_Click");
				ViewerFixture.Call(_f.Main, "addNetworkDeviceMenuItem_Click");
			}, answer));
			// An alarm comes while paused, and refresh cycles and a dashboard read (which takes the
			// "grid updated" flag) run; all the changes show once the selection is one row.
			_f.Load("A|j4a|D1|T41|0|C|cpu0|u97||");
			// Five seconds lets several refresh cycles run while paused; the dashboard tick then
			// takes the grid-updated flag, so the resume click must still show the alarm and all
			// the pending changes.
			System.Threading.Thread.Sleep(5000);
			_f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "dashboardTimer_Tick");
				Select("gridControl1", "j4a");
				ViewerFixture.Call(_f.Main, "gridControl1_Click");
			});
			// Each condition must hold together: j4b and j4c gone, j4net added, and j4a's CPU cell
			// red.
			_f.WaitFor(delegate { return !Clients().Contains("j4b ") && !Clients().Contains("j4c ") && Clients().Contains("j4net ") && DbConnector.AlarmRed.Equals(Cell("j4a", DbConnector.CpuAlarmIndicatorColumn)); });
			// Three dialogs across both runs: the group-clients form, then the delete confirmation
			// and the network-device form.
			Assert.Equal(3, dialogs.Count);
			// Caches are flushed so the values below are read back from the server, not from what
			// the window just wrote.
			_f.Pc.FlushCaches();
			Assert.Equal("J4Lab", _f.Pc.GetGridData("j4a", DbConnector.LocationColumn));
			Assert.Equal("robot-j4", _f.Pc.GetGridData("j4a", DbConnector.FmitRobotIDColumn));
			Assert.True(_f.Pc.IsVirtualClient("j4ins"));
			Assert.Equal("J4-INSERTED", _f.Pc.GetClientName("j4ins"));
			Assert.Equal("10.0.4.2", _f.Pc.GetGridData("j4net", DbConnector.SnmpIpColumn));
		}

		[Fact]
		public void Job05ManageColumnsAndViews()
		{
			ArrayList dialogs = _f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "gridMenuItem_Click");
				ViewerFixture.Get<TabControl>(_f.Main, "_viewTabs").SelectedIndex = 0;
				// The answer below clones the shown view through an InputDialog titled "Clone
				// View" (named J5View), removes Location, and adds a column through a second
				// InputDialog (named J5Col); the three dialogs make the count checked below.
				ViewerFixture.Call(_f.Main, "selectColumnsMenuItem_Click");
			}, delegate(Form dialog)
			{
				if (dialog is InputDialog)
				{
					ViewerFixture.Get<TextBox>(dialog, "inputTextBox").Text = dialog.Text == "Clone View" ? "J5View" : "J5Col";
					ViewerFixture.Click(dialog, "okButton");
					return;
				}
				// Clone the shown view, drop Location from it, add a new column, save.
				ViewerFixture.Click(dialog, "newViewButton");
				ViewerFixture.Get<ListBox>(dialog, "selectedListBox").SelectedItem = DbConnector.LocationColumn;
				ViewerFixture.Click(dialog, "removeButton");
				ViewerFixture.Click(dialog, "addColWinButton");
				ViewerFixture.Click(dialog, "okButton");
			});
			Assert.Equal(3, dialogs.Count);
			string[] columns = _f.Pc.GetSelectedColumns("J5View");
			Assert.DoesNotContain(DbConnector.LocationColumn, columns);
			Assert.Contains("J5Col", columns);
			// The default view, read with null, keeps Location, so the removal only touched the
			// clone.
			Assert.Contains(DbConnector.LocationColumn, _f.Pc.GetSelectedColumns(null));

			_f.Ui(delegate
			{
				TabControl views = ViewerFixture.Get<TabControl>(_f.Main, "_viewTabs");
				// A new view gets the last tab, and selecting it rebuilds the grid's columns from
				// that view.
				Assert.Equal("J5View", views.TabPages[views.TabPages.Count - 1].Text);
				views.SelectedIndex = views.TabPages.Count - 1;
				Assert.NotNull(Grid("gridControl1").Columns["J5Col"]);
				Assert.Null(Grid("gridControl1").Columns[DbConnector.LocationColumn]);
			});

			// Removing the view (the one the window shows is preselected) asks first.
			dialogs = _f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "selectColumnsMenuItem_Click");
				// Runs after the modal dialog has closed, moving the window off the removed view's
				// tab.
				ViewerFixture.Get<TabControl>(_f.Main, "_viewTabs").SelectedIndex = 0;
			}, delegate(Form dialog)
			{
				if (dialog is SelectColumnsForm)
				{
					ViewerFixture.Click(dialog, "removeViewButton");
					// Cancel after removal does not undo it: the view is gone afterwards, so
					// removal is saved at once.
					ViewerFixture.Click(dialog, "cancelButton");
				}
				else
					dialog.DialogResult = DialogResult.OK;
			});
			// Entry 0 is the columns form itself; entry 1 is the confirmation, answered OK by the
			// else branch.
			Assert.Equal("Warning: Delete the selected view?", dialogs[1]);
			Assert.DoesNotContain("J5View", _f.Pc.GetViews());
		}

		[Fact]
		public void Job06TemplatesConfigureDialogsAndMassConfigure()
		{
			_f.LoadAgents("C|j6a|D1||Customer=J6|Computer=J6-ONE");
			// A template with no agent type applies to every agent type.
			ClientConfiguration anyType = new ClientConfiguration(_f.Pc.GetConfigurationGroup(PutClient.StandardClient));
			anyType.AgentType = "";
			anyType.IsBase = false;
			Assert.True(_f.Pc.AddConfigurationGroup("J6Any", anyType));
			ArrayList dialogs = _f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "menuItemMonTemplates_Click");
				DefineTemplatesForm templates = Opened<DefineTemplatesForm>();
				foreach (ListViewItem item in ViewerFixture.Get<ListView>(templates, "templatesListView").Items)
					item.Selected = item.Text == PutClient.StandardClient;
				// Copy asks for a name through an InputDialog, answered "J6Tmpl"; the copy must
				// then be the selected list item.
				ViewerFixture.Click(templates, "copyButton");
				Assert.Equal("J6Tmpl", ViewerFixture.Get<ListView>(templates, "templatesListView").SelectedItems[0].Text);
				ViewerFixture.Click(templates, "editButton");
				templates.Close();

				// Dialog order in this run: InputDialog, EditTemplate, ConfigureServicesForm,
				// BulkAssignForm, then the EditTemplate opened from bulk assign, which matches the
				// count of 5 and the entry at index 4.
				ViewerFixture.Call(_f.Main, "bulkAssignMenuItem_Click");
			}, delegate(Form dialog)
			{
				if (dialog is InputDialog)
				{
					ViewerFixture.Get<TextBox>(dialog, "inputTextBox").Text = "J6Tmpl";
					ViewerFixture.Click(dialog, "okButton");
				}
				else if (dialog is EditTemplate && !(dialog.Owner is BulkAssignForm))
				{
					// The services row's configure link opens the services dialog; a threshold typed
					// as text is refused by its number column.
					foreach (Xceed.Grid.DataRow row in ViewerFixture.Get<GridControl>(dialog, "gridControl1").DataRows)
					{
						// Rows are told apart by their hidden alarm-type id; the SERVDOWN row's
						// configure link opens the modal services dialog from inside this handler.
						if ((string)row.Cells["HIDDEN_ALRTYPEID"].Value == "SERVDOWN")
							((EditTemplate)dialog).configureLink_Click(row.Cells["Advanced"], EventArgs.Empty);
						if (!row.Cells["Threshold"].ReadOnly && row.Cells["Threshold"].Value is double)
						{
							row.Cells["Threshold"].EnterEdit();
							// The grid's first child control is the open cell editor, so its text
							// is what EndEdit tries to commit.
							row.GridControl.Controls[0].Text = "abc";
							row.EndEdit();
							// So is a number too large for the timeframe's type.
							object timeframe = row.Cells["Timeframe (s)"].Value;
							row.Cells["Timeframe (s)"].EnterEdit();
							row.GridControl.Controls[0].Text = "99999999999";
							row.EndEdit();
							// A refused edit leaves the earlier value in place, so the saved
							// timeframe is compared with what it held before.
							Assert.Equal(timeframe, row.Cells["Timeframe (s)"].Value);
						}
					}
					ViewerFixture.Click(dialog, "okButton");
				}
				else if (dialog is ConfigureServicesForm)
				{
					ViewerFixture.Get<EntryListControl>(dialog, "servicesList").Entries = new ArrayList(new string[] { "J6Svc" });
					ViewerFixture.Click(dialog, "okButton");
				}
				else if (dialog is BulkAssignForm)
				{
					GridControl grid = ViewerFixture.Get<GridControl>(dialog, "gridControl2");
					foreach (Xceed.Grid.DataRow row in grid.DataRows)
						if ((string)row.Cells[0].Value == "j6a")
						{
							// A blank " " cell would mean the template does not apply; the
							// any-type template must apply to j6a.
							Assert.NotEqual(" ", row.Cells["J6Any"].Value);
							ViewerFixture.Call(dialog, "baseTemplate_DoubleClick", row.Cells["J6Tmpl"], EventArgs.Empty);
							// Configure Template on the first template column opens that template.
							grid.SelectedRows.Add(row);
							// FixedColumnSplitter.Position is the index of the first column right
							// of the fixed ones, which is the first template column.
							ViewerFixture.Call(grid, "SetCurrent", row, row.Cells[grid.FixedColumnSplitter.Position].ParentColumn);
							// Opens EditTemplate owned by BulkAssignForm; the first branch skips
							// it by its owner, so it is left for the Ui helper.
							ViewerFixture.Call(dialog, "configurePopupMenu_Click", null, EventArgs.Empty);
						}
					ViewerFixture.Click(dialog, "okButton");
				}
			});
			Assert.Equal(5, dialogs.Count);
			Assert.StartsWith("Edit Template", (string)dialogs[4]);
			Assert.True(_f.Pc.GetConfigurationGroup("J6Tmpl").MonitoredServices.Contains("J6Svc"));
			_f.Pc.FlushCaches();
			Assert.Equal("J6Tmpl", _f.Pc.GetBaseClientConfiguration("j6a"));
		}

		/// <summary>
		/// Selects the one row of a grid whose cell holds text containing what.
		/// </summary>
		private static void SelectRow(GridControl grid, string cell, string what)
		{
			grid.SelectedRows.Clear();
			foreach (Xceed.Grid.DataRow row in grid.DataRows)
				if (("" + row.Cells[cell].Value).Contains(what))
					grid.SelectedRows.Add(row);
			// Exactly one row must match the substring, so a pattern that also hits another row
			// fails here instead of acting on two rows.
			Assert.Single(grid.SelectedRows);
		}

		[Fact]
		public void Job07ManageAlarmsExcludeAndMarkNormal()
		{
			// One alarm with two subsystems, CPU cpu7 and disk j7disk, so one row can be excluded
			// and the other marked normal.
			_f.LoadAgents("C|j7a|D1||Customer=J7|Computer=J7-ONE", "A|j7a|D1|T1|0|C|cpu7|u97||D|j7disk||");
			// Count before the exclusion, since earlier tests may already have added entries to
			// the shared default exclusion template.
			int excluded = _f.Pc.GetConfigurationGroup(ClientConfiguration.DefaultExclusionTemplate).ExcludedItemsNew.Count;
			ArrayList dialogs = _f.Ui(delegate
			{
				_f.Main.RefreshGrid(true);
				ViewerFixture.Call(_f.Main, "manageAlarmsMenuItem_Click");
				ManageAlarmsForm manage = Opened<ManageAlarmsForm>();
				GridControl alarms = ViewerFixture.Get<GridControl>(manage, "gridControl1");
				SelectRow(alarms, "Object", "cpu7");
				ViewerFixture.Call(manage, "alarmExcludePopupMenu_Click");
				SelectRow(alarms, "Object", "j7disk");
				ViewerFixture.Call(manage, "alarmMarkNormalPopupMenu_Click");
				ViewerFixture.Click(manage, "button2");
			}, delegate(Form dialog)
			{
				if (dialog is SelectorDialog)
					ViewerFixture.Click(dialog, "okButton");
			});
			// The SelectorDialog comes first, so the confirmation of the exclusion is entry 1.
			Assert.Equal("Exclude Entries Added: 1 Exclude Entry added to the '" + ClientConfiguration.DefaultExclusionTemplate + "' template.", dialogs[1]);
			Assert.Equal(excluded + 1, _f.Pc.GetConfigurationGroup(ClientConfiguration.DefaultExclusionTemplate).ExcludedItemsNew.Count);
			BlackoutData marked = null;
			foreach (BlackoutData b in _f.Pc.GetBlackouts())
				if (b.ClientId == "j7a")
					marked = b;
			// Mark as Normal stores a blackout named after the disk object.
			Assert.Equal("j7disk", marked.Name);

			// A second pattern that differs only in its instance stays a pattern of its own when
			// Manage Alarms is saved.
			Assert.True(_f.Pc.SaveBlackout(new BlackoutData(marked.ClientId, marked.DepartmentId, marked.Type, marked.Object, "j7second",
				marked.Detail, marked.NewValue, marked.OldValue, false, marked.ReferenceTime, marked.DayOfWeek, marked.Before, marked.After, marked.Period)));
			_f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "manageAlarmsMenuItem_Click");
				// Saving Manage Alarms rewrites the patterns; the two blackouts differ only in
				// instance and must not be merged into one.
				ViewerFixture.Click(Opened<ManageAlarmsForm>(), "okButton");
			}, delegate(Form dialog)
			{
				dialog.DialogResult = DialogResult.OK;
			});
			ArrayList instances = new ArrayList();
			foreach (BlackoutData b in _f.Pc.GetBlackouts())
				if (b.ClientId == "j7a")
					instances.Add(b.Instance);
			Assert.Equal(2, instances.Count);
			Assert.Contains("j7second", (string[])instances.ToArray(typeof(string)));
		}

		private AlarmData ActiveAlarm(string clientId)
		{
			// The tests treat a null result as the client having no active alarm, as after a
			// clear; the false flag at 1333 still finds j8a's alarm after it is cleared.
			AlarmData[] alarms = _f.Pc.GetAlarm(new ArrayList(new string[] { clientId }), DbUtil.NOT_SET, true, DbUtil.NOT_SET, DbUtil.NOT_SET, false, -1);
			return alarms.Length == 0 ? null : alarms[0];
		}

		[Fact]
		public void Job08AlarmListWorkAssignTicketClearDeferMarkNormal()
		{
			// Four clients, one alarm each, so each alarm-list action acts on its own client.
			_f.LoadAgents("C|j8a|D1||Customer=J8|Computer=J8-ONE", "A|j8a|D1|T1|0|C|cpu0|u97||",
				"C|j8b|D1||Customer=J8|Computer=J8-TWO", "A|j8b|D1|T1|0|M|mem||",
				"C|j8c|D1||Customer=J8|Computer=J8-THREE", "A|j8c|D1|T1|0|D|c:||",
				"C|j8d|D1||Customer=J8|Computer=J8-FOUR", "A|j8d|D1|T1|0|C|cpu1|u99||");
			ArrayList dialogs = _f.Ui(delegate
			{
				_f.Main.RefreshGrid(true);
				_f.Main.loadAlarmListTab(true);
				Select("alarmGridControl", "j8a");
				Popup("alarmGridControl", "Work Alarm...");
				WorkAlarmForm work = Opened<WorkAlarmForm>();
				// Working the alarm opens the SelectorDialog answered with bob, who becomes the
				// assignee.
				ViewerFixture.Click(work, "workOnButton");
				ViewerFixture.Call(work, "createTicketLinkLabel_LinkClicked");
				ViewerFixture.Call(work, "clearAlarmLinkLabel_LinkClicked");
				// Clearing the alarm closes the work form.
				Assert.False(work.Visible);

				Select("alarmGridControl", "j8b");
				Popup("alarmGridControl", "Defer Alarms...");
				MassDeferForm defer = Opened<MassDeferForm>();
				ViewerFixture.Get<TextBox>(defer, "deferHrTextBox").Text = "2";
				ViewerFixture.Get<TextBox>(defer, "deferReasonTextBox").Text = "j8 patching";
				ViewerFixture.Click(defer, "deferButton");

				Select("alarmGridControl", "j8c");
				Popup("alarmGridControl", "Mark as Normal...");
				ViewerFixture.Click(Opened<MarkNormalForm>(), "okButton");

				Select("alarmGridControl", "j8d");
				Popup("alarmGridControl", "Clear Alarms...");
			}, delegate(Form dialog)
			{
				if (dialog is SelectorDialog)
				{
					ViewerFixture.Get<ComboBox>(dialog, "choiceComboBox").SelectedItem = "bob";
					ViewerFixture.Click(dialog, "okButton");
				}
				else
					dialog.DialogResult = DialogResult.OK;
			});
			Assert.Equal(4, dialogs.Count);
			// Entry 1 is the ticket confirmation shown by the ticket link.
			Assert.Equal("Ticket Submitted: Ticket submitted to AutoTask.", dialogs[1]);
			Assert.Null(ActiveAlarm("j8a"));
			Assert.Null(ActiveAlarm("j8d"));
			AlarmData worked = _f.Pc.GetAlarm(new ArrayList(new string[] { "j8a" }), DbUtil.NOT_SET, false, DbUtil.NOT_SET, DbUtil.NOT_SET)[0];
			Assert.Equal("bob", worked.AssignedUserId);
			DeferredAlarm deferred = null;
			foreach (DeferredAlarm d in _f.Pc.GetDeferredAlarms())
				if (d.Reason == "j8 patching")
					deferred = d;
			Assert.Equal("j8b", deferred.ClientId);
			// The deferred alarm stays active and is assigned to the logged-in user.
			Assert.Equal("admin", ActiveAlarm("j8b").AssignedUserId);
			bool marked = false;
			foreach (BlackoutData b in _f.Pc.GetBlackouts())
				marked |= b.ClientId == "j8c";
			Assert.True(marked);
			string ticket = null;
			// Sent mail is written as files in the mail folder under the fixture's directory; the
			// ticket is the file addressed to the ticket address, and its subject carries the
			// alarm id and computer name.
			foreach (string mail in System.IO.Directory.GetFiles(System.IO.Path.Combine(_f.Dir, "files/mail")))
				if (System.IO.File.ReadAllText(mail).Contains("To: addticket@autotask.net"))
					ticket = System.IO.File.ReadAllText(mail);
			Assert.Contains("Subject: PW Alarm #" + worked.AlarmId + " J8-ONE: CPU 'cpu0' on J8-ONE", ticket);
		}

		[Fact]
		public void Job09AlarmHistoryAndShowIssues()
		{
			// j9a has a CPU alarm with a process record and a memory alarm; j9b has an application
			// alarm whose version text the issues chart turns into a name.
			_f.LoadAgents("C|j9a|D1||Customer=J9|Computer=J9-ONE", "A|j9a|D1|T1|0|C|cpu0|u97|||P|TOPCPU|?[J9-bob] excel.exe|62.5||", "A|j9a|D1|T2|0|M|mem||",
				"C|j9b|D1||Customer=J9|Computer=J9-TWO", "A|j9b|D1|T3|0|A|J9Editor|r2.1||");
			Assert.Empty(_f.Ui(delegate
			{
				_f.Main.RefreshGrid(true);
				Select("gridControl1", "j9a");
				ViewerFixture.Call(_f.Main, "showMenuItem_Click");
				AlarmsForm history = Opened<AlarmsForm>();
				string shown = "";
				foreach (Xceed.Grid.DataRow row in ViewerFixture.Get<GridControl>(history, "alarmGridControl").DataRows)
					shown += row.Cells[2].Value + "; ";
				// Both alarms of j9a are listed, memory first.
				Assert.Equal("Memory 'mem' on J9-ONE; CPU 'cpu0' on J9-ONE; ", shown);
				history.Close();

				ViewerFixture.Call(_f.Main, "menuItem19_Click");
				IssuesForm issues = Opened<IssuesForm>();
				Assert.Equal("J9-ONE", ViewerFixture.Get<ComboBox>(issues, "clientListComboBox").Text);
				ListBox.ObjectCollection found = ViewerFixture.Get<ListBox>(issues, "issuesListBox").Items;
				// Each issue line is a count, a tab, then the issue name.
				Assert.Equal(new object[] { "1\tMemory Over-Utilization", "1\tCPU Over-Utilization" }, new ArrayList(found).ToArray());
				ViewerFixture.Get<ListBox>(issues, "issuesListBox").SelectedIndex = 1;
				Xceed.Chart.Core.Chart causes = ViewerFixture.Get<Xceed.Chart.ChartControl>(issues, "chartControl2").Charts[0];
				// Index 1 selects the CPU issue; its cause chart labels the process from the P
				// record, with a leading space.
				Assert.Equal(" excel.exe", causes.Axis(Xceed.Chart.Core.StandardAxis.PrimaryX).Labels[0]);
				issues.Close();

				// An application that was removed is named with its removed version.
				Select("gridControl1", "j9b");
				ViewerFixture.Call(_f.Main, "menuItem19_Click");
				issues = Opened<IssuesForm>();
				ListBox issuesList = ViewerFixture.Get<ListBox>(issues, "issuesListBox");
				issuesList.SelectedIndex = issuesList.Items.IndexOf("1\tApplication Uninstalled");
				causes = ViewerFixture.Get<Xceed.Chart.ChartControl>(issues, "chartControl2").Charts[0];
				Assert.Equal("J9Editor v.2.1", causes.Axis(Xceed.Chart.Core.StandardAxis.PrimaryX).Labels[0]);
				issues.Close();
			}));
		}

		private string Mail(string to)
		{
			string found = null;
			// The "\r\n" after the address makes the To line match only that exact address; when
			// several mails match, the last file read wins.
			foreach (string mail in System.IO.Directory.GetFiles(System.IO.Path.Combine(_f.Dir, "files/mail")))
				if (System.IO.File.ReadAllText(mail).Contains("To: " + to + "\r\n"))
					found = System.IO.File.ReadAllText(mail);
			return found;
		}

		[Fact]
		public void Job10NotificationRulesAndTestMail()
		{
			ArrayList dialogs = _f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "notificationRulesMenuItem_Click");
				NotificationRuleListForm rules = Opened<NotificationRuleListForm>();
				ViewerFixture.Call(rules, "addTaskMenuItem_Click");
				GridControl grid = ViewerFixture.Get<GridControl>(rules, "scheduleGridControl");
				// The added rule must show as exactly one schedule row, found by its To address.
				SelectRow(grid, "To", "j10@example.com");
				Assert.Equal(1, Count(_f.Pc.GetNotificationSchedules(), "J10 alarms"));
				ViewerFixture.Call(rules, "removeTaskMenuItem_Click");
				Assert.Equal(0, Count(_f.Pc.GetNotificationSchedules(), "J10 alarms"));
				rules.Close();
			}, delegate(Form dialog)
			{
				// Dialogs other than the rule form, the test-mail message and the remove
				// confirmation, are accepted with OK.
				if (!(dialog is NotifyRuleAddForm))
				{
					dialog.DialogResult = DialogResult.OK;
					return;
				}
				ViewerFixture.Get<TextBox>(dialog, "fromTextBox").Text = "prox@example.com";
				ViewerFixture.Get<TextBox>(dialog, "toTextBox").Text = "j10@example.com";
				ViewerFixture.Get<TextBox>(dialog, "subjTextBox").Text = "J10 alarms";
				ViewerFixture.Click(dialog, "testButton");
				ViewerFixture.Click(dialog, "okButton");
			});
			// Entry 0 is the rule form; the test-mail message is 1 and the remove confirmation 2.
			Assert.Equal("Test Email: Test email sent successfully. Please check for receipt.", dialogs[1]);
			Assert.Equal("Remove Notification Rule: Remove the notification rule 'SendNotifications'. This action cannot be undone?", dialogs[2]);
			Assert.Contains("From: prox@example.com\r\nTo: j10@example.com\r\nSubject: ProactiveWatch - Test Email", Mail("j10@example.com"));
		}

		private static int Count(ScheduleData[] schedules, string subject)
		{
			int n = 0;
			foreach (ScheduleData schedule in schedules)
				if ((string)schedule.Parameters["Subj"] == subject)
					n++;
			return n;
		}

		[Fact]
		public void AddNetworkDeviceRefusesATakenIdAndStaysOpen()
		{
			_f.LoadAgents("C|e4dup|D1||Customer=E4|Computer=E4-PC");
			bool stayed = false;
			ArrayList dialogs = _f.Ui(delegate
			{
				ViewerFixture.Call(_f.Main, "addNetworkDeviceMenuItem_Click");
			}, delegate(Form dialog)
			{
				if (!(dialog is NetworkDeviceAddForm))
					return;
				// e4dup is already a regular client, so OK must be refused with an error message
				// while the form stays open.
				ViewerFixture.Get<TextBox>(dialog, "idTextBox").Text = "e4dup";
				ViewerFixture.Get<TextBox>(dialog, "nameTextBox").Text = "E4-ROUTER";
				ViewerFixture.Get<TextBox>(dialog, "ipTextBox").Text = "10.0.4.9";
				ViewerFixture.Click(dialog, "okButton");
				// Checked inside the handler, right after the click, because only there is the
				// refused form still on screen with no result set.
				stayed = dialog.Visible && dialog.DialogResult == DialogResult.None;
			});
			Assert.StartsWith("Unable to create client e4dup. Maybe a client with such ID exists already.", (string)dialogs[1]);
			Assert.True(stayed);
			_f.Pc.FlushCaches();
			// The refused add must leave the existing client unchanged and not turn it into a
			// virtual client.
			Assert.Equal("E4-PC", _f.Pc.GetClientName("e4dup"));
			Assert.False(_f.Pc.IsVirtualClient("e4dup"));
		}

		[Fact]
		public void DeferredAlarmIsEnabledAgainFromTheDeferredList()
		{
			_f.LoadAgents("C|e8a|D1||Customer=E8|Computer=E8-ONE", "A|e8a|D1|T1|0|M|mem8||");
			// Defers the memory alarm for one hour directly through the connector, so the deferred
			// grid lists it when the tab loads.
			_f.Pc.DeferAlarm("e8a", SubsystemType.Memory, DateTime.Now.AddHours(1), "e8 window");
			Assert.Empty(_f.Ui(delegate
			{
				_f.Main.RefreshGrid(true);
				_f.Main.loadAlarmListTab(true);
				SelectRow(Grid("deferGridControl"), "Reason", "e8 window");
				ViewerFixture.Call(_f.Main, "deferGridControl_DoubleClick");
				WorkAlarmForm work = Opened<WorkAlarmForm>();
				// A deferred alarm's work form shows Enable on its defer button; clicking it lifts
				// the deferral.
				Assert.Equal("Enable", ViewerFixture.Get<Button>(work, "deferButton").Text);
				ViewerFixture.Click(work, "deferButton");
			}));
			foreach (DeferredAlarm d in _f.Pc.GetDeferredAlarms())
				Assert.NotEqual("e8a", d.ClientId);
			// Once enabled again, the alarm is assigned to the logged-in user.
			Assert.Equal("admin", ActiveAlarm("e8a").AssignedUserId);
		}
	}
}
