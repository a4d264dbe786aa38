/*
 * Tests that drive the main viewer window's menu handlers through a shared fixture and check the
 * forms those handlers open and what the server connector stored. Each test loads agent records
 * into the fixture. It then calls handlers inside _f.Ui, with a second delegate that answers each
 * dialog as it appears, and gets back the collected dialog texts. The count and contents of those
 * texts are asserted afterwards. Small helpers read controls by field name, click named buttons,
 * select main-grid rows by client id and feed file dialogs from a queue. The fixture is shared
 * through the "Viewer" collection, and each test uses its own customer, computer and item names.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer;
using MeldeTo.ProX.ProXiViewer.Widgets;
using Xunit;
using GridControl = Xceed.Grid.GridControl;
using GridRow = Xceed.Grid.DataRow;

namespace Tests.Viewer
{
	/// <summary>
	/// Jobs 11 to 20 (JOBS.md) run as the main window's menus run them: the handler is called on the
	/// window, the form it opens is driven, and what it shows or what reached the server is checked.
	/// Jobs 17 to 20 (analysis and overview tools) are in Jobs11to20Tests.Analysis.cs.
	/// </summary>
	[Collection("Viewer")]
	public partial class Jobs11to20Tests
	{
		/// <summary>
		/// Supplies the main window (Main), the server connector (Pc), the UI runner (Ui) and agent
		/// loading to every test in the collection.
		/// </summary>
		private ViewerFixture _f;

		public Jobs11to20Tests(ViewerFixture f)
		{
			_f = f;
		}

		/// <summary>
		/// Get and Click are thin wrappers, so controls and buttons are named by their field names
		/// as strings.
		/// </summary>
		private static T Get<T>(object o, string field)
		{
			return ViewerFixture.Get<T>(o, field);
		}

		private static void Click(object o, string button)
		{
			ViewerFixture.Click(o, button);
		}

		/// <summary>
		/// The newest open form of type T (on the UI thread).
		/// </summary>
		private static T Open<T>() where T : Form
		{
			// The loop does not stop at the first match, so the last matching form in
			// Application.OpenForms is returned. If none is open, the assert fails with the type
			// name.
			T found = null;
			foreach (Form f in Application.OpenForms)
				if (f is T) found = (T)f;
			Assert.True(found != null, typeof(T).Name + " is not open");
			return found;
		}

		/// <summary>
		/// Runs a handler of the main window (null sender and event).
		/// </summary>
		private void Menu(string handler)
		{
			// Handlers are invoked by name, so menu click handlers run without any real menu
			// click.
			ViewerFixture.Call(_f.Main, handler);
		}

		/// <summary>
		/// Shows the loaded devices in the main grid and selects the given ones (on the UI thread).
		/// </summary>
		private void Select(params string[] ids)
		{
			// The grid is refreshed first, so its rows match the devices just loaded by LoadAgents
			// before any selection is made.
			_f.Main.RefreshGrid(true);
			GridControl grid = Get<GridControl>(_f.Main, "gridControl1");
			grid.SelectedRows.Clear();
			// A row is selected when its client-id cell is one of ids. An id with no row is
			// silently skipped, and the count assert below then fails, e.g. Select("j12a", "j12b")
			// expects two selected devices.
			foreach (GridRow row in grid.DataRows)
				if (Array.IndexOf(ids, row.Cells[DbConnector.ClientIdColumn].Value) >= 0)
					grid.SelectedRows.Add(row);
			Assert.Equal(ids.Length, ((ArrayList)ViewerFixture.Call(_f.Main, "GetSelectedDevices")).Count);
		}

		/// <summary>
		/// Answers a (Mono) file dialog with the next path: file name box, then Open or Save.
		/// </summary>
		private static bool AnswerFile(Form d, Queue paths)
		{
			// Only dialogs whose type is nested in CommonDialog count as file dialogs. Any other
			// form returns false so the caller can handle it. An empty queue makes Dequeue throw.
			if (d.GetType().DeclaringType != typeof(CommonDialog)) return false;
			string path = (string)paths.Dequeue();
			foreach (Control c in d.Controls)
				if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList) c.Text = path;
			foreach (Control c in d.Controls)
				if (c is Button && (c.Text == "Open" || c.Text == "Save")) ((Button)c).PerformClick();
			return true;
		}

		/// <summary>
		/// Picks the main window's "group by" choice.
		/// </summary>
		private void Filter(string text)
		{
			// Every item whose text matches is selected. If none matches, the selection does not
			// change and the assert below fails.
			Xceed.SmartUI.Controls.ToolBar.ComboBoxTool filter = Get<Xceed.SmartUI.Controls.ToolBar.ComboBoxTool>(_f.Main, "filterComboBoxTool");
			foreach (Xceed.SmartUI.SmartItem item in filter.Items)
				if (item.Text == text) filter.SelectedItem = item;
			Assert.Equal(text, _f.Main.GetSelectedFilterBy());
		}

		private static int Points(Xceed.Chart.ChartControl chart)
		{
			// Sums the value counts of every series in the first chart, e.g. two series of 3 and 4
			// values give 7.
			int points = 0;
			foreach (Xceed.Chart.Core.Series s in chart.Charts[0].Series)
				points += s.Values.Count;
			return points;
		}

		private static bool Has(ArrayList dialogs, string part)
		{
			// Substring match, so a test can check a message without its variable prefix.
			foreach (string text in dialogs)
				if (text.Contains(part)) return true;
			return false;
		}

		private static string Text(ArrayList dialogs)
		{
			// Joins the texts for assert failure messages, e.g. "A / B".
			return string.Join(" / ", (string[])dialogs.ToArray(typeof(string)));
		}

		private static string Now(int hoursBack)
		{
			// A timestamp hoursBack hours before now, in the server's encoding; Now(1) is one hour
			// ago.
			return DbUtil.Encode(DateTime.Now.AddHours(-hoursBack));
		}

		[Fact]
		public void J11_ScheduledReportsAndScheduledTasks()
		{
			// One computer j11a for customer J11Co, plus a saved task with a cron schedule and one
			// parameter, Days.
			_f.LoadAgents("C|j11a|D1||Customer=J11Co|Computer=J11-A");
			TaskData task = new TaskData("J11Task", "D1", "MeldeTo.ProX.Scheduler.Task.J11");
			task.PreferredSchedule = "0 1 * * *";
			task.Parameters["Days"] = "days to keep";
			Assert.True(_f.Pc.SaveTask(task));
			string reopened = null;
			ArrayList dialogs = _f.Ui(delegate
			{
				// On this first run the dialog delegate finds reopened still null. It therefore
				// enables Computer Inventory through the context menu as well as setting the email
				// and FailedPatchesByComputer. On the second run the email already matches, so the
				// delegate records both cells and skips enableReport.
				Menu("schedRepMenuItem_Click");
				// Reopened, both chosen types show Yes, and Ok keeps them.
				Menu("schedRepMenuItem_Click");
				// addReportButton raises an InputDialog, answered "J11 Weekly". The J11Co delivery
				// row is then enabled with an email and saved.
				Menu("managedScheduledReportMenuItem_Click");
				ManageScheduledReportsForm reports = Open<ManageScheduledReportsForm>();
				Click(reports, "addReportButton");
				Assert.Equal("J11 Weekly", Get<ComboBox>(reports, "reportComboBox").Text);
				foreach (GridRow row in Get<GridControl>(reports, "deliveryGridControl").DataRows)
					if ("J11Co".Equals(row.Cells["Customer"].Value))
					{
						row.Cells["Enabled"].Value = "Yes";
						row.Cells["Email"].Value = "ops@j11.example";
					}
				Click(reports, "saveButton");
				reports.Close();

				Menu("schedulerMenuItem_Click");
				ScheduledTaskForm tasks = Open<ScheduledTaskForm>();
				// AddTask raises a SchedTaskForm whose delegate picks J11Task and sets every
				// parameter value to 30. The grid then shows the parameters as "Days='30', ".
				ViewerFixture.Call(tasks, "AddTask");
				GridControl grid = Get<GridControl>(tasks, "scheduleGridControl");
				GridRow added = null;
				foreach (GridRow row in grid.DataRows)
					if ("J11Task".Equals(row.Cells["Task"].Value)) added = row;
				Assert.Equal("Days='30', ", added.Cells["Parameters"].Value);
				grid.SelectedRows.Clear();
				grid.SelectedRows.Add(added);
				// Removing the selected task asks for confirmation, which the final else branch
				// accepts. Its text is what Has checks for below.
				ViewerFixture.Call(tasks, "RemoveTask");
				tasks.Close();
			}, delegate(Form d)
			{
				if (d is SchedReportForm)
				{
					GridControl grid = Get<GridControl>(d, "gridControl1");
					foreach (GridRow row in grid.DataRows)
						if ("J11Co".Equals(row.Cells["Customer ID"].Value))
						{
							if ("boss@j11.example".Equals(row.Cells["Email"].Value))
								reopened = row.Cells["ComputerInventory"].Value + " " + row.Cells["FailedPatchesByComputer"].Value;
							grid.SelectedRows.Add(row);
							row.Cells["Email"].Value = "boss@j11.example";
							// As chosen in the cell's own drop-down.
							row.Cells["FailedPatchesByComputer"].Value = "Yes";
						}
					// Item 3 of the grid's context menu holds one entry per report type.
					// enableReport is called with that entry as sender.
					foreach (MenuItem report in grid.ContextMenu.MenuItems[3].MenuItems)
						if (report.Text == "Computer Inventory" && reopened == null) ViewerFixture.Call(d, "enableReport", report, EventArgs.Empty);
					Click(d, "okButton");
				}
				else if (d is InputDialog)
				{
					Get<TextBox>(d, "inputTextBox").Text = "J11 Weekly";
					Click(d, "okButton");
				}
				else if (d is SchedTaskForm)
				{
					Get<ComboBox>(d, "taskComboBox").SelectedItem = "J11Task";
					foreach (GridRow row in Get<GridControl>(d, "parameterGridControl").DataRows)
						row.Cells["Value"].Value = "30";
					Click(d, "okButton");
				}
				else
					d.DialogResult = DialogResult.OK;
			});
			// The failure message lists all dialog texts when the count or the removal prompt does
			// not match.
			Assert.True(dialogs.Count == 5 && Has(dialogs, "Remove Scheduled Task: "), Text(dialogs));
			Assert.Equal("Yes Yes", reopened);
			ArrayList types = new ArrayList();
			// Every stored schedule for J11Co must carry the email set in the grid. The types are
			// sorted so the comparison ignores the order the server returns them in.
			foreach (ScheduleData report in _f.Pc.GetCustomerReportSchedulesForCustomer("J11Co"))
			{
				types.Add(report.Parameters["ReportType"]);
				Assert.Equal("boss@j11.example", report.Parameters["To"]);
			}
			types.Sort();
			Assert.Equal(new object[] { "ComputerInventory", "FailedPatchesByComputer" }, types.ToArray());
			// The delivery saved in the manage form is checked on the server: customer, enabled
			// flag and email.
			ReportDeliveryData delivery = Assert.Single(_f.Pc.GetReportDelivery("J11 Weekly", "D1", null));
			Assert.Equal("J11Co", delivery.CustomerId);
			Assert.True(delivery.Enabled);
			Assert.Equal("ops@j11.example", delivery.Email);
			// The task added and then removed must be gone from the server's schedules.
			foreach (ScheduleData s in _f.Pc.GetSchedules())
				Assert.NotEqual("J11Task", s.TaskId);

			// A schedule of a type that is no report column any more keeps the customer's row, and
			// Ok keeps both.
			Hashtable retired = new Hashtable();
			// A report type that matches no grid column.
			retired[ReportEngine.REPORTTYPE] = "J11Retired";
			Assert.NotNull(_f.Pc.AddCustomerReportSchedule("J11Co", "reports@j11.example", "boss@j11.example", "", "", "Old", "0 1 * * *", retired));
			// Only Ok is pressed; the test then checks that the unmatched schedule survives
			// alongside the two real ones.
			_f.Ui(delegate { Menu("schedRepMenuItem_Click"); }, delegate(Form d)
			{
				if (d is SchedReportForm)
					Click(d, "okButton");
				else
					d.DialogResult = DialogResult.OK;
			});
			types.Clear();
			foreach (ScheduleData report in _f.Pc.GetCustomerReportSchedulesForCustomer("J11Co"))
				types.Add(report.Parameters["ReportType"]);
			types.Sort();
			Assert.Equal(new object[] { "ComputerInventory", "FailedPatchesByComputer", "J11Retired" }, types.ToArray());
		}

		[Fact]
		public void J12_ProfileSnapshotIsCreatedMadeDefaultAndCompared()
		{
			// j12a and j12b differ on Editor's version. j12c and j12d both have Viewer, which j12a
			// lacks.
			_f.LoadAgents("C|j12a|D1||Customer=J12Co|Computer=J12-A", "C|j12b|D1||Customer=J12Co|Computer=J12-B",
				"F|j12a|D1||" + Now(1) + "|A|Editor|v1.0||", "F|j12b|D1||" + Now(1) + "|A|Editor|v2.0||",
				"C|j12c|D1||Customer=J12Co|Computer=J12-C", "C|j12d|D1||Customer=J12Co|Computer=J12-D",
				"F|j12c|D1||" + Now(1) + "|A|Viewer|v3.0||", "F|j12d|D1||" + Now(1) + "|A|Viewer|v3.0||");
			string name = null;
			bool viewerListed = false;
			ArrayList dialogs = _f.Ui(delegate
			{
				// With two computers selected the success message reads "2 of 2". With one
				// selected, the named message is checked, and the InputDialog is answered with the
				// snapshot name.
				Select("j12a", "j12b");
				Menu("createGoldenServerMenuItem_Click");
				Select("j12a");
				Menu("createGoldenServerMenuItem_Click");
				// SetGoldenServer raises the SelectorDialog, answered "J12 Gold". The final
				// asserts read that value back for j12a.
				ViewerFixture.Call(_f.Main, "SetGoldenServer");
				Menu("systemCompareMenuItem_Click");
				SysCompareForm compare = Open<SysCompareForm>();
				GridControl grid = Get<GridControl>(compare, "gridControl1");
				// The compare grid is checked for three columns, and the snapshot's column is
				// coloured gold.
				Assert.Equal(3, grid.Columns.Count);
				Assert.Equal(System.Drawing.Color.Gold, grid.Columns["J12 Gold"].BackColor);
				compare.Close();
				// An application that the first computer lacks is a difference, even where all the
				// later ones agree on its version.
				Select("j12a", "j12c", "j12d");
				Menu("appCompareMenuItem_Click");
				AppCompareForm apps = Open<AppCompareForm>();
				// With only differences shown, Viewer must still be listed, because j12a lacks it.
				Get<CheckBox>(apps, "diffOnlyCheckBox").Checked = true;
				foreach (GridRow row in Get<GridControl>(apps, "gridControl1").DataRows)
					viewerListed |= "Viewer".Equals(row.Cells["attrib"].Value);
				apps.Close();
				Select("j12a");
				// The manage form's delegate records the selected snapshot's second cell, asserted
				// to be J12-A, and removes the snapshot. Afterwards its id is no longer among the
				// golden server ids.
				Menu("manageGoldenServerMenuItem_Click");
				Menu("pubAppCompareMenuItem_Click");
				Open<PubAppCompareForm>().Close();
			}, delegate(Form d)
			{
				if (d is InputDialog)
				{
					Get<TextBox>(d, "inputTextBox").Text = "J12 Gold";
					Click(d, "okButton");
				}
				else if (d is SelectorDialog)
				{
					Get<ComboBox>(d, "choiceComboBox").Text = "J12 Gold";
					Click(d, "okButton");
				}
				else if (d is ManageGoldenServerForm)
				{
					DataGridView list = Get<DataGridView>(d, "snapshotsDataGridView");
					foreach (DataGridViewRow row in list.Rows)
						row.Selected = "J12 Gold".Equals(row.Cells[0].Value);
					name = (string)list.SelectedRows[0].Cells[1].Value;
					Assert.True(Get<DataGridView>(d, "profileDataGridView").Rows.Count > 0);
					Click(d, "removeButton");
					Click(d, "closeButton");
				}
				else
					d.DialogResult = DialogResult.OK;
			});
			// Seven dialogs are expected in all, including both creation messages.
			Assert.True(dialogs.Count == 7 && Has(dialogs, ": 2 of 2 Profile Snapshots created successfully.")
				&& Has(dialogs, "Profile Snapshot named 'J12 Gold' created successfully."), Text(dialogs));
			Assert.Equal("J12-A", name);
			Assert.True(viewerListed);
			Assert.Equal("J12 Gold", _f.Pc.GetGoldenServer("j12a"));
			Assert.DoesNotContain("J12 Gold", _f.Pc.GetGoldenServerIds(null));
		}

		[Fact]
		public void J13_AccountIsAddedPasswordChangedAndAdminMenusEnabled()
		{
			ArrayList dialogs;
			try
			{
				dialogs = _f.Ui(delegate
				{
					// The menu is disabled first, so the assert proves the handler itself enabled
					// it.
					Get<Xceed.SmartUI.Controls.MenuBar.MenuItem>(_f.Main, "accountsMenuItem").Enabled = false;
					Menu("enableDeptAdminMenuItem_Click");
					Assert.True(Get<Xceed.SmartUI.Controls.MenuBar.MenuItem>(_f.Main, "accountsMenuItem").Enabled);
					Menu("accountsMenuItem_Click");
					Menu("setPwdMenuItem_Click");
				}, delegate(Form d)
				{
					if (d is UserAdminForm)
					{
						Click(d, "newButton");
						Get<TextBox>(d, "userIdTextBox").Text = "j13user";
						Get<TextBox>(d, "passwordTextBox").Text = "pw13";
						// Role index 1 is what makes the new account connect below as
						// DepartmentManager.
						Get<ComboBox>(d, "roleComboBox").SelectedIndex = 1;
						Click(d, "saveButton");
						Click(d, "closeButton");
					}
					else if (d is PasswordDialog)
					{
						Get<TextBox>(d, "passwordTextBox").Text = "secret2";
						Get<TextBox>(d, "confirmTextBox").Text = "secret2";
						Click(d, "okButton");
					}
				});
				// Connecting with the new password proves the change took effect. The connection
				// is disposed at once.
				_f.Connect("admin", "secret2").Dispose();
			}
			finally
			{
				// The original password is restored even when the UI steps or the connect fail, so
				// other tests can still connect as admin.
				_f.Pc.ChangePassword("secret");
			}
			Assert.Equal(2, dialogs.Count);
			using (Tests.Server.TestConnector user = _f.Connect("j13user", "pw13"))
				Assert.Equal(MeldeTo.ProX.Common.Communication.UserRole.DepartmentManager, user.Role);
		}

		[Fact]
		public void J14_AgentUpdatesAreScheduledAndLegacyUpdatesRequested()
		{
			// j14b sits behind gateway j14gw and is handled by the legacy form. j14a has file 5,
			// with packages 4 and 6 listed for its platform.
			_f.LoadAgents("C|j14a|D1||Customer=J14Co|Computer=J14-A", "C|j14gw|D1||Customer=J14Co|Computer=J14-GW",
				"C|j14b|D1||Customer=J14Co|Computer=J14-B|Gateway ID=j14gw", "V|j14a|D1|J14Co|agent|win|std|1.6|5|1", "K|agent|win|std|4|J14 old", "K|agent|win|std|6|J14 fix",
				// File ids are numbers: package 10 is newer than the computer's file 9.
				"C|j14c|D1||Customer=J14Co|Computer=J14-C", "V|j14c|D1|J14Co|agent|win|srv|1.6|9|1", "K|agent|win|srv|10|J14 server fix");
			string legacy = null, scheduled = null, available = null, availableToServer = null;
			ArrayList dialogs = _f.Ui(delegate
			{
				Menu("manageUpdatesMenuItem_Click");
				Menu("manageLegacyUpdatesMenuItem_Click");
			}, delegate(Form d)
			{
				if (d is UpdateForm16)
				{
					// Selecting only J14-A before scheduling limits the schedule to that computer.
					// Cells 5 and 6 are then read back as available and scheduled.
					foreach (DataGridViewRow row in Get<DataGridView>(d, "updatesDataGridView").Rows)
						row.Selected = "J14-A".Equals(row.Cells[0].Value);
					Click(d, "scheduleButton");
					foreach (DataGridViewRow row in Get<DataGridView>(d, "updatesDataGridView").Rows)
						if ("J14-A".Equals(row.Cells[0].Value))
						{
							available = (string)row.Cells[5].Value;
							scheduled = (string)row.Cells[6].Value;
						}
						else if ("J14-C".Equals(row.Cells[0].Value))
							availableToServer = (string)row.Cells[5].Value;
					Click(d, "closeButton");
				}
				else if (d is UpdateForm2)
				{
					DataGridView agents = Get<DataGridView>(d, "agentsDataGridView");
					foreach (DataGridViewRow row in agents.Rows)
						row.Selected = "J14-B".Equals(row.Cells[0].Value);
					// The legacy row must offer an update before the request. After it, the state
					// is read back and asserted to be "Update Pending".
					Assert.Equal("Update Available", agents.SelectedRows[0].Cells[2].Value);
					Click(d, "requestButton");
					foreach (DataGridViewRow row in agents.Rows)
						if ("J14-B".Equals(row.Cells[0].Value)) legacy = (string)row.Cells[2].Value;
					Click(d, "closeButton");
				}
			});
			Assert.Equal(2, dialogs.Count);
			Assert.Equal("Update Pending", legacy);
			Assert.Equal("Yes", available);
			Assert.Equal("Yes", availableToServer);
			Assert.NotEqual("", scheduled);
			// On the server, each agent update row for j14a must be marked as scheduled.
			foreach (UpdateData u in _f.Pc.GetComponentUpdates("agent"))
				if (u.ClientId == "j14a") Assert.True(u.UpdateScheduled);
		}

		[Fact]
		public void J15_ExtensionIsRegisteredUploadedAndUnregistered()
		{
			string dir = Path.Combine(_f.Dir, "j15");
			Directory.CreateDirectory(dir);
			string cfg = Path.Combine(dir, "J15Ext.cfg");
			// A minimal extension config with one block and one column, written in INI form.
			File.WriteAllText(cfg, "[Extension]\nID=J15Ext\nDescription=Fan speed\nBlocks=b1\n[Block b1]\nDescription=Fans\nColumns=c1\n[Column b1.c1]\nLabel=Fan RPM\nAlarm=1\n");
			Directory.CreateDirectory(Path.Combine(dir, "bundle"));
			File.WriteAllText(Path.Combine(dir, "bundle/manifest.ini"), "[General]\nOS=Win32\nBundle=J15Ext\ncmd=fan.exe\n");
			string zip = Path.Combine(dir, "J15Ext.zip");
			// ZipFile is loaded by its assembly-qualified name through reflection and invoked as
			// CreateFromDirectory(source, destination).
			Type.GetType("System.IO.Compression.ZipFile, System.IO.Compression.FileSystem, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089")
				.GetMethod("CreateFromDirectory", new Type[] { typeof(string), typeof(string) }).Invoke(null, new object[] { Path.Combine(dir, "bundle"), zip });
			// File dialogs take paths in call order: the config for registering, then the zip for
			// uploading.
			Queue files = new Queue(new string[] { cfg, zip });
			ArrayList dialogs = _f.Ui(delegate
			{
				Menu("registerExtensionMenuItem_Click");
				Menu("manageExtMenuItem_Click");
				Menu("unregExtensionMenuItem_Click");
			}, delegate(Form d)
			{
				// File dialogs are answered first; any other form goes on to the checks below.
				if (AnswerFile(d, files))
					return;
				if (d is ManageExtForm)
				{
					ArrayList ids = new ArrayList();
					foreach (DataGridViewRow row in Get<DataGridView>(d, "userExtDataGridView").Rows)
						ids.Add(row.Cells[0].Value);
					Assert.Contains("J15Ext", ids.ToArray());
					// The upload handler is called directly, and its file dialog takes the zip
					// from the queue.
					ViewerFixture.Call(d, "uploadExtButton_Click");
					Click(d, "closeButton");
				}
				else if (d is SelectorDialog)
				{
					Get<ComboBox>(d, "choiceComboBox").SelectedItem = "J15Ext";
					Click(d, "okButton");
				}
				else
					d.DialogResult = DialogResult.OK;
			});
			// After unregistering, J15Ext must be absent from the server's available extensions.
			Assert.True(dialogs.Count == 7 && Has(dialogs, "Success: Extension uploaded successfully."), Text(dialogs));
			foreach (ExtensionData e in _f.Pc.GetAvailableExtensions())
				Assert.NotEqual("J15Ext", e.ExtensionId);
		}

		[Fact]
		public void J16_BreakFixPolicyAndOptionsAreStored()
		{
			_f.LoadAgents("C|j16a|D1||Customer=J16Co|Computer=J16-A");
			string column = null;
			ArrayList dialogs = _f.Ui(delegate
			{
				Menu("menuItemManageBreakFix_Click");
				ManageBreakFixForm policy = Open<ManageBreakFixForm>();
				// The first column of the form's list is the policy key used in every server
				// lookup below.
				column = (string)Get<ArrayList>(policy, "_columns")[0];
				Get<TextBox>(policy, "actionTextBox").Text = "J16 restart the service";
				// This save happens before the level changes, so the final assert reads it back
				// through GetResponsePolicy.
				Click(policy, "saveButton");
				Get<ComboBox>(policy, "levelComboBox").SelectedIndex = 1;
				Get<ComboBox>(policy, "targetComboBox").SelectedItem = "J16Co";
				// Each save with J16Co targeted replaces that customer's policy. The empty text
				// leaves none, so the lookup returns null.
				foreach (string action in new string[] { "J16 call", "J16 call first", "" })
				{
					Get<TextBox>(policy, "actionTextBox").Text = action;
					Click(policy, "saveButton");
					Assert.Equal(action == "" ? null : action, _f.Pc.GetResponsePolicyforCustomer(column, "J16Co"));
				}
				policy.Close();
				Menu("optionsMenuItem_Click");
			}, delegate(Form d)
			{
				if (d is OptionsForm)
				{
					Get<TextBox>(d, "helpNameTextBox").Text = "J16 Help";
					Click(d, "okButton");
				}
			});
			Assert.Equal(1, dialogs.Count);
			Assert.Equal("J16 restart the service", _f.Pc.GetResponsePolicy(column));
			// The help name from the options form is read back from the department parameters
			// under HelpName.
			Assert.Equal("J16 Help", _f.Pc.GetDepartmentParameters(true)["HelpName"]);
		}
	}
}
