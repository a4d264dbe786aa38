using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Windows.Forms;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer;
using MeldeTo.ProX.ProXiViewer.Tools;
using MeldeTo.ProX.ProXiViewer.Widgets;
using Xunit;
using GridControl = Xceed.Grid.GridControl;
using GridRow = Xceed.Grid.DataRow;

namespace Tests.Viewer
{
	/// <summary>
	/// Jobs 11 to 20 (JOBS.md) run as the main window's menus run them: the handler is called on the
	/// window, the form it opens is driven, and what it shows or what reached the server is checked.
	/// </summary>
	[Collection("Viewer")]
	public class Jobs11to20Tests
	{
		private ViewerFixture _f;

		public Jobs11to20Tests(ViewerFixture f)
		{
			_f = f;
		}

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
			ViewerFixture.Call(_f.Main, handler);
		}

		/// <summary>
		/// Shows the loaded devices in the main grid and selects the given ones (on the UI thread).
		/// </summary>
		private void Select(params string[] ids)
		{
			_f.Main.RefreshGrid(true);
			GridControl grid = Get<GridControl>(_f.Main, "gridControl1");
			grid.SelectedRows.Clear();
			foreach (GridRow row in grid.DataRows)
				if (Array.IndexOf(ids, row.Cells[DbConnector.ClientIdColumn].Value) >= 0)
					grid.SelectedRows.Add(row);
			Assert.Equal(ids.Length, ((ArrayList)ViewerFixture.Call(_f.Main, "GetSelectedDevices")).Count);
		}

		private static int Points(Xceed.Chart.ChartControl chart)
		{
			int points = 0;
			foreach (Xceed.Chart.Core.Series s in chart.Charts[0].Series)
				points += s.Values.Count;
			return points;
		}

		private static bool Has(ArrayList dialogs, string part)
		{
			foreach (string text in dialogs)
				if (text.Contains(part)) return true;
			return false;
		}

		private static string Text(ArrayList dialogs)
		{
			return string.Join(" / ", (string[])dialogs.ToArray(typeof(string)));
		}

		private static string Now(int hoursBack)
		{
			return DbUtil.Encode(DateTime.Now.AddHours(-hoursBack));
		}

		[Fact]
		public void J11_ScheduledReportsAndScheduledTasks()
		{
			_f.LoadAgents("C|j11a|D1||Customer=J11Co|Computer=J11-A");
			_f.Db.ExecuteQuery(new Sql("INSERT INTO pxc_report_type (typeid, description) VALUES (@id, 'J11 Inventory')", "j11inv"));
			ViewerFixture.Set(_f.Pc, "_reportTypesCache", null);
			_f.Pc.SetReportDeliveryName("J11 Weekly");
			TaskData task = new TaskData("J11Task", "D1", "MeldeTo.ProX.Scheduler.Task.J11");
			task.PreferredSchedule = "0 1 * * *";
			task.Parameters["Days"] = "days to keep";
			Assert.True(_f.Pc.SaveTask(task));
			ArrayList dialogs = _f.Ui(delegate
			{
				Menu("schedRepMenuItem_Click");
				Menu("managedScheduledReportMenuItem_Click");
				ManageScheduledReportsForm reports = Open<ManageScheduledReportsForm>();
				Get<ComboBox>(reports, "reportComboBox").SelectedItem = "J11 Weekly";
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
				ViewerFixture.Call(tasks, "AddTask");
				GridControl grid = Get<GridControl>(tasks, "scheduleGridControl");
				GridRow added = null;
				foreach (GridRow row in grid.DataRows)
					if ("J11Task".Equals(row.Cells["Task"].Value)) added = row;
				Assert.Equal("Days='30', ", added.Cells["Parameters"].Value);
				grid.SelectedRows.Clear();
				grid.SelectedRows.Add(added);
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
							grid.SelectedRows.Add(row);
							row.Cells["Email"].Value = "boss@j11.example";
						}
					ViewerFixture.Call(d, "enableReport", grid.ContextMenu.MenuItems[3].MenuItems[0], EventArgs.Empty);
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
			Assert.True(Has(dialogs, "Remove Scheduled Task: "), Text(dialogs));
			ScheduleData report = _f.Pc.GetCustomerReportSchedulesForCustomer("J11Co")[0];
			Assert.Equal("j11inv", report.Parameters["ReportType"]);
			Assert.Equal("boss@j11.example", report.Parameters["To"]);
			ReportDeliveryData delivery = _f.Pc.GetReportDelivery("J11 Weekly", "D1", null).Find(delegate(ReportDeliveryData r) { return r.CustomerId == "J11Co"; });
			Assert.True(delivery.Enabled);
			Assert.Equal("ops@j11.example", delivery.Email);
			foreach (ScheduleData s in _f.Pc.GetSchedules())
				Assert.NotEqual("J11Task", s.TaskId);
		}

		[Fact]
		public void J12_ProfileSnapshotIsCreatedMadeDefaultAndCompared()
		{
			_f.LoadAgents("C|j12a|D1||Customer=J12Co|Computer=J12-A", "F|j12a|D1||" + Now(1) + "|A|Editor|v1.0||");
			string name = null;
			ArrayList dialogs = _f.Ui(delegate
			{
				Select("j12a");
				Menu("createGoldenServerMenuItem_Click");
				ViewerFixture.Call(_f.Main, "SetGoldenServer");
				Menu("systemCompareMenuItem_Click");
				SysCompareForm compare = Open<SysCompareForm>();
				GridControl grid = Get<GridControl>(compare, "gridControl1");
				Assert.Equal(3, grid.Columns.Count);
				Assert.Equal(System.Drawing.Color.Gold, grid.Columns["J12 Gold"].BackColor);
				compare.Close();
				Menu("appCompareMenuItem_Click");
				Open<AppCompareForm>().Close();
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
			Assert.True(Has(dialogs, "Profile Snapshot named 'J12 Gold' created successfully."), Text(dialogs));
			Assert.Equal("J12-A", name);
			Assert.Equal("J12 Gold", _f.Pc.GetGoldenServer("j12a"));
			Assert.DoesNotContain("J12 Gold", _f.Pc.GetGoldenServerIds(null));
		}

		[Fact]
		public void J13_AccountIsAddedPasswordChangedAndAdminMenusEnabled()
		{
			ArrayList dialogs = _f.Ui(delegate
			{
				Menu("accountsMenuItem_Click");
				Menu("setPwdMenuItem_Click");
				Get<Xceed.SmartUI.Controls.MenuBar.MenuItem>(_f.Main, "accountsMenuItem").Enabled = false;
				Menu("enableDeptAdminMenuItem_Click");
				Assert.True(Get<Xceed.SmartUI.Controls.MenuBar.MenuItem>(_f.Main, "accountsMenuItem").Enabled);
			}, delegate(Form d)
			{
				if (d is UserAdminForm)
				{
					Click(d, "newButton");
					Get<TextBox>(d, "userIdTextBox").Text = "j13user";
					Get<TextBox>(d, "passwordTextBox").Text = "pw13";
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
			Assert.Equal(2, dialogs.Count);
			_f.Connect("admin", "secret2").Dispose();
			Assert.True(_f.Pc.ChangePassword("secret"));
			using (Tests.Server.TestConnector user = _f.Connect("j13user", "pw13"))
				Assert.Equal(MeldeTo.ProX.Common.Communication.UserRole.DepartmentManager, user.Role);
		}

		/// <summary>
		/// Server-side rows no viewer form writes (what agents or the installation leave).
		/// </summary>
		private class Sql : Query
		{
			private string _sql;
			private Hashtable _args = new Hashtable();

			public Sql(string sql, string clientId)
			{
				_sql = sql;
				_args["@id"] = clientId;
			}

			public override DataSet Execute(StorageTransaction transaction)
			{
				transaction.DataStorage.ExecuteQuery(_sql, DataSources.Configuration, transaction, "row", _args);
				return null;
			}
		}

		[Fact]
		public void J14_AgentUpdatesAreScheduledAndLegacyUpdatesRequested()
		{
			_f.LoadAgents("C|j14a|D1||Customer=J14Co|Computer=J14-A", "C|j14gw|D1||Customer=J14Co|Computer=J14-GW",
				"C|j14b|D1||Customer=J14Co|Computer=J14-B|Gateway ID=j14gw");
			_f.Db.ExecuteQuery(new Sql("INSERT INTO pxc_component_update (componentid, clientid, departmentid, componentos, xversion, lastfileid, updated) VALUES ('agent', @id, 'D1', 'win', '1.6', '5', 1)", "j14a"));
			string legacy = null;
			ArrayList dialogs = _f.Ui(delegate
			{
				Menu("manageUpdatesMenuItem_Click");
				Menu("manageLegacyUpdatesMenuItem_Click");
			}, delegate(Form d)
			{
				if (d is UpdateForm16)
				{
					foreach (DataGridViewRow row in Get<DataGridView>(d, "updatesDataGridView").Rows)
						row.Selected = "J14-A".Equals(row.Cells[0].Value);
					Click(d, "scheduleButton");
					Click(d, "closeButton");
				}
				else if (d is UpdateForm2)
				{
					DataGridView agents = Get<DataGridView>(d, "agentsDataGridView");
					foreach (DataGridViewRow row in agents.Rows)
						row.Selected = "J14-B".Equals(row.Cells[0].Value);
					Assert.Equal("Update Available", agents.SelectedRows[0].Cells[2].Value);
					Click(d, "requestButton");
					foreach (DataGridViewRow row in agents.Rows)
						if ("J14-B".Equals(row.Cells[0].Value)) legacy = (string)row.Cells[2].Value;
					Click(d, "closeButton");
				}
			});
			Assert.Equal(2, dialogs.Count);
			Assert.Equal("Update Pending", legacy);
			foreach (UpdateData u in _f.Pc.GetComponentUpdates("agent"))
				if (u.ClientId == "j14a") Assert.True(u.UpdateScheduled);
		}

		[Fact]
		public void J15_ExtensionIsRegisteredUploadedAndUnregistered()
		{
			string dir = Path.Combine(_f.Dir, "j15");
			Directory.CreateDirectory(dir);
			string cfg = Path.Combine(dir, "J15Ext.cfg");
			File.WriteAllText(cfg, "[Extension]\nID=J15Ext\nDescription=Fan speed\nBlocks=b1\n[Block b1]\nDescription=Fans\nColumns=c1\n[Column b1.c1]\nLabel=Fan RPM\nAlarm=1\n");
			Directory.CreateDirectory(Path.Combine(dir, "bundle"));
			File.WriteAllText(Path.Combine(dir, "bundle/manifest.ini"), "[General]\nOS=Win32\nBundle=J15Ext\ncmd=fan.exe\n");
			string zip = Path.Combine(dir, "J15Ext.zip");
			Type.GetType("System.IO.Compression.ZipFile, System.IO.Compression.FileSystem, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089")
				.GetMethod("CreateFromDirectory", new Type[] { typeof(string), typeof(string) }).Invoke(null, new object[] { Path.Combine(dir, "bundle"), zip });
			ArrayList dialogs = _f.Ui(delegate
			{
				Menu("registerExtensionMenuItem_Click");
				Menu("manageExtMenuItem_Click");
				Menu("unregExtensionMenuItem_Click");
			}, delegate(Form d)
			{
				if (d is ManageExtForm)
				{
					ArrayList ids = new ArrayList();
					foreach (DataGridViewRow row in Get<DataGridView>(d, "userExtDataGridView").Rows)
						ids.Add(row.Cells[0].Value);
					Assert.Contains("J15Ext", ids.ToArray());
					ViewerFixture.Call(d, "uploadExtButton_Click");
					Click(d, "closeButton");
				}
				else if (d.Text == "Open")
				{
					bool bundle = false;
					foreach (Control c in d.Controls)
						if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle == ComboBoxStyle.DropDownList)
							bundle = c.Text.Contains("zip");
					foreach (Control c in d.Controls)
						if (c.GetType() == typeof(ComboBox) && ((ComboBox)c).DropDownStyle != ComboBoxStyle.DropDownList)
							c.Text = bundle ? zip : cfg;
					foreach (Control c in d.Controls)
						if (c.Text == "Open") ((Button)c).PerformClick();
				}
				else if (d is SelectorDialog)
				{
					Get<ComboBox>(d, "choiceComboBox").SelectedItem = "J15Ext";
					Click(d, "okButton");
				}
				else
					d.DialogResult = DialogResult.OK;
			});
			Assert.True(Has(dialogs, "Extension uploaded successfully."), Text(dialogs));
			foreach (ExtensionData e in _f.Pc.GetAvailableExtensions())
				Assert.NotEqual("J15Ext", e.ExtensionId);
		}

		[Fact]
		public void J16_BreakFixPolicyAndOptionsAreStored()
		{
			string column = null;
			ArrayList dialogs = _f.Ui(delegate
			{
				Menu("menuItemManageBreakFix_Click");
				ManageBreakFixForm policy = Open<ManageBreakFixForm>();
				column = (string)Get<ArrayList>(policy, "_columns")[0];
				Get<TextBox>(policy, "actionTextBox").Text = "J16 restart the service";
				Click(policy, "saveButton");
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
			Assert.Equal("J16 Help", _f.Pc.GetDepartmentParameters(true)["HelpName"]);
		}

		/// <summary>
		/// Two computers with 20 hours of trends (CPU, memory, disk time, processes, sessions,
		/// network latency) and an event log; loaded once for jobs 17 to 19.
		/// </summary>
		private void LoadTrends()
		{
			if (_f.Pc.GetClientName("j17b") == "J17-B") return;
			ArrayList records = new ArrayList();
			records.Add("C|j17a|D1||Customer=J17Co|Computer=J17-A");
			records.Add("C|j17b|D1||Customer=J17Co|Computer=J17-B");
			for (int h = 1; h <= 20; h++)
			{
				records.Add("T|j17a|D1|" + Now(h) + "|" + Trend("C", "OVERALL", 10 + h % 5 * 15) + Trend("M", "PHYS", 30 + h) + Trend("M", "VIRT", 20 + h)
					+ Trend("d", "", 5 + h) + Trend("r", "", 40 + h % 3) + Trend("s", "ACT", h % 5) + Trend("I", "", 20 + h));
				records.Add("T|j17b|D1|" + Now(h) + "|" + Trend("C", "OVERALL", 50 + h) + Trend("I", "", 60 + h));
			}
			records.Add("G|j17a|D1|" + Now(2) + "|l|Application|?e0|Disk\t3\tDisk C: is full|?e1|Srv\t1\tService stopped||");
			records.Add("G|j17a|D1|" + Now(1) + "|l|System|?e0|Kernel\t2\tUnexpected shutdown||");
			_f.LoadAgents((string[])records.ToArray(typeof(string)));
		}

		/// <summary>
		/// A trend subsystem record: one sample of value v (count, minimum, maximum, average).
		/// </summary>
		private static string Trend(string type, string name, int v)
		{
			return type + "|" + name + "|01|2" + v + "|3" + v + "|4" + v + "||";
		}

		[Fact]
		public void J17_MetricsTrendGraphAndMultiComputerTrends()
		{
			LoadTrends();
			int trendPoints = 0;
			ArrayList dialogs = _f.Ui(delegate
			{
				Select("j17a", "j17b");
				Menu("menuItem26_Click");
				ViewTrendForm metrics = Open<ViewTrendForm>();
				GridControl grid = Get<GridControl>(metrics, "gridControl1");
				ArrayList computers = new ArrayList();
				foreach (GridRow row in grid.DataRows)
				{
					if (!computers.Contains(row.Cells["Computer"].Value)) computers.Add(row.Cells["Computer"].Value);
					if ("J17-B".Equals(row.Cells["Computer"].Value) || "OVERALL".Equals(row.Cells["Object"].Value)) grid.SelectedRows.Add(row);
				}
				computers.Sort();
				Assert.Equal(new object[] { "J17-A", "J17-B" }, computers.ToArray());
				ViewerFixture.Call(metrics, "popupMenuClicked", grid.ContextMenu.MenuItems[0], EventArgs.Empty);
				metrics.Close();

				Select("j17a");
				Menu("viewTrendMenuItem_Click");
				BasicTrendGraphForm trend = Open<BasicTrendGraphForm>();
				Assert.Equal("CPU", Get<ListBox>(trend, "metricsListBox").SelectedItem);
				Get<ComboBox>(trend, "timeframeComboBox").SelectedItem = "Last 3 days";
				Assert.Equal(20, Points(Get<Xceed.Chart.ChartControl>(trend, "chartControl1")));
				trend.Close();
			}, delegate(Form d)
			{
				trendPoints = Points(Get<Xceed.Chart.ChartControl>(d, "chartControl2"));
				d.Close();
			});
			Assert.Equal(1, dialogs.Count);
			Assert.Equal(60, trendPoints);
		}

		[Fact]
		public void J18_EventLogViewerListsTheNewestReportFirst()
		{
			LoadTrends();
			ArrayList rows = new ArrayList();
			ArrayList dialogs = _f.Ui(delegate
			{
				Select("j17a");
				Menu("viewLogMenuItem_Click");
				LogViewerForm log = Open<LogViewerForm>();
				foreach (GridRow row in Get<GridControl>(log, "gridControl1").DataRows)
					rows.Add(row.Cells["Log"].Value + "/" + row.Cells["Source"].Value + "/" + row.Cells["Count"].Value);
				log.Close();
				Select("j17a", "j17b");
				Menu("viewLogMenuItem_Click");
			});
			Assert.Equal(new object[] { "System/Kernel/2", "Application/Disk/3", "Application/Srv/1" }, rows.ToArray());
			Assert.Equal("Invalid Selection: You must select only one device to use the event log viewer.", Text(dialogs));
		}

		[Fact]
		public void J19_DistributionImpactAndMultiMetricGraphs()
		{
			LoadTrends();
			ArrayList points = new ArrayList();
			ArrayList dialogs = _f.Ui(delegate
			{
				Select("j17a");
				Menu("menuItem23_Click");
				GroupLatencyForm latency = Open<GroupLatencyForm>();
				Assert.Equal(1, Points(Get<Xceed.Chart.ChartControl>(latency, "chartControl1")));
				latency.Close();
				foreach (string handler in new string[] { "procImpactGraphMenuItem_Click", "multiUserImpactMenuItem_Click" })
				{
					Menu(handler);
					UserImpactAnalysisForm impact = Open<UserImpactAnalysisForm>();
					points.Add(Points(Get<Xceed.Chart.ChartControl>(impact, "chartControl1")));
					impact.Close();
				}
				Menu("perfAnalysisMenuItem_Click");
				ImpactAnalysisGraphForm multi = Open<ImpactAnalysisGraphForm>();
				Get<ComboBox>(multi, "subSys1ComboBox").SelectedItem = "Sessions";
				Get<ComboBox>(multi, "subSys2ComboBox").SelectedItem = "CPU";
				Click(multi, "graphButton");
				points.Add(Points(Get<Xceed.Chart.ChartControl>(multi, "chartControl1")));
				multi.Close();
			});
			Assert.Empty(dialogs);
			Assert.Equal(new object[] { 12, 20, 5 }, points.ToArray());
		}

		[Fact]
		public void J20_DashboardOverviewTickerAndRadarShowTheAlarms()
		{
			_f.LoadAgents("C|j20a|D1||Customer=J20Co|Computer=J20-A", "A|j20a|D1|T1|0|C|cpu0|u97||");
			ArrayList issues = new ArrayList();
			ArrayList dialogs = _f.Ui(delegate
			{
				_f.Main.RefreshGrid(true);
				ViewerFixture.Call(_f.Main, "summaryTab_Click");
				Assert.NotEmpty(Get<ArrayList>(_f.Main, "_alarmSummaryUserControlPool"));
				Menu("menuItem20_Click");
				Menu("menuItem21_Click");
				IssueTickerForm ticker = Open<IssueTickerForm>();
				Get<System.Threading.Thread>(Get<MultilineTicker>(ticker, "ticker"), "_t").IsBackground = true;
				Menu("menuItem22_Click");
				ViewerFixture.Call(_f.Main, "dashboardTimer_Tick", null, EventArgs.Empty);
				issues.AddRange(Get<ListBox>(Open<DashboardForm>(), "issuesListBox").Items);
				Assert.True(Get<Hashtable>(Get<MultilineTicker>(ticker, "ticker"), "_topics").ContainsKey("Runtime Issues"));
				Xceed.Chart.ChartControl radar = Get<Xceed.Chart.ChartControl>(Open<RadarForm>(), "overviewChartControl");
				Assert.True(radar.Visible);
				Assert.True(Convert.ToInt32(radar.Charts[0].Series[1].Values[4]) >= 1);
				Open<DashboardForm>().Close();
				ticker.Close();
				Open<RadarForm>().Close();
			});
			Assert.Empty(dialogs);
			string runtime = null;
			foreach (string line in issues)
				if (line.StartsWith("Runtime (")) runtime = line;
			Assert.Contains(" J20-A", runtime);
		}
	}
}
