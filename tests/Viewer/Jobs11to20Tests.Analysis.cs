/*
 * Tests viewer jobs 17 to 20 against loaded agent records: trend metrics and graphs, the event log
 * viewer, latency and impact graphs, and the dashboard, ticker and radar. Each test selects
 * computers, opens forms through Menu with a handler name, and inspects their grids, charts or
 * lists by reflection on the UI thread. Dialogs opened meanwhile are counted or answered. Jobs 17
 * to 19 share the data that LoadTrends loads once, because the database lasts as long as the
 * viewer collection.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using MeldeTo.ProX.ProXiViewer;
using MeldeTo.ProX.ProXiViewer.Tools;
using MeldeTo.ProX.ProXiViewer.Widgets;
using Xunit;
using GridControl = Xceed.Grid.GridControl;
using GridRow = Xceed.Grid.DataRow;

namespace Tests.Viewer
{
	public partial class Jobs11to20Tests
	{
		/// <summary>
		/// Two computers with 20 hours of trends (CPU, memory, disk time, processes, sessions,
		/// network latency) and an event log; loaded once for jobs 17 to 19.
		/// </summary>
		private void LoadTrends()
		{
			// If j17b already has its name, the data is in place: the three tests share the
			// fixture's database.
			if (_f.Pc.GetClientName("j17b") == "J17-B") return;
			ArrayList records = new ArrayList();
			records.Add("C|j17a|D1||Customer=J17Co|Computer=J17-A");
			records.Add("C|j17b|D1||Customer=J17Co|Computer=J17-B");
			for (int h = 1; h <= 20; h++)
			{
				// Writes one record per hour for 20 hours. j17a gets CPU, memory, disk, processes,
				// sessions and latency; j17b gets only CPU and latency. For example, at h = 3,
				// j17a's CPU is 10 + 3 % 5 * 15 = 55.
				records.Add("T|j17a|D1|" + Now(h) + "|" + Trend("C", "OVERALL", 10 + h % 5 * 15) + Trend("M", "PHYS", 30 + h) + Trend("M", "VIRT", 20 + h)
					+ Trend("d", "", 5 + h) + Trend("r", "", 40 + h % 3) + Trend("s", "ACT", h % 5) + Trend("I", "", 20 + h));
				records.Add("T|j17b|D1|" + Now(h) + "|" + Trend("C", "OVERALL", 50 + h) + Trend("I", "", 60 + h));
			}
			// Each tab-separated entry holds source, count and message; J18 expects the Now(1)
			// System record to be listed before the Now(2) Application one.
			records.Add("G|j17a|D1|" + Now(2) + "|l|Application|?e0|Disk\t3\tDisk C: is full|?e1|Srv\t1\tService stopped||");
			records.Add("G|j17a|D1|" + Now(1) + "|l|System|?e0|Kernel\t2\tUnexpected shutdown||");
			_f.LoadAgents((string[])records.ToArray(typeof(string)));
		}

		/// <summary>
		/// A trend subsystem record: one sample of value v (count, minimum, maximum, average).
		/// </summary>
		private static string Trend(string type, string name, int v)
		{
			// For v = 55 this returns "C|OVERALL|01|255|355|455||", whose '|' separators Load
			// turns into '\0' fields.
			return type + "|" + name + "|01|2" + v + "|3" + v + "|4" + v + "||";
		}

		[Fact]
		public void J17_MetricsTrendGraphAndMultiComputerTrends()
		{
			LoadTrends();
			string export = Path.Combine(_f.Dir, "j17.csv");
			// Supplies the export path for the file dialog that AnswerFile handles.
			Queue files = new Queue(new string[] { export });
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
					// Selects J17-B's CPU and latency rows plus J17-A's OVERALL CPU row: three
					// rows of 20 samples each.
					if ("J17-B".Equals(row.Cells["Computer"].Value) || "OVERALL".Equals(row.Cells["Object"].Value)) grid.SelectedRows.Add(row);
				}
				computers.Sort();
				Assert.Equal(new object[] { "J17-A", "J17-B" }, computers.ToArray());
				// The first popup item opens the multi-computer dialog modally, and the callback
				// below handles it.
				ViewerFixture.Call(metrics, "popupMenuClicked", grid.ContextMenu.MenuItems[0], EventArgs.Empty);
				metrics.Close();

				Select("j17a");
				Menu("viewTrendMenuItem_Click");
				BasicTrendGraphForm trend = Open<BasicTrendGraphForm>();
				Assert.Equal("CPU", Get<ListBox>(trend, "metricsListBox").SelectedItem);
				Get<ComboBox>(trend, "timeframeComboBox").SelectedItem = "Last 3 days";
				// "Last 3 days" covers all 20 hourly samples.
				Assert.Equal(20, Points(Get<Xceed.Chart.ChartControl>(trend, "chartControl1")));
				trend.Close();
			}, delegate(Form d)
			{
				if (AnswerFile(d, files)) return;
				// The three selected rows of 20 samples give 60 points.
				trendPoints = Points(Get<Xceed.Chart.ChartControl>(d, "chartControl2"));
				ViewerFixture.Call(d, "exportButton_Click", null, EventArgs.Empty);
				d.Close();
			});
			// Two dialogs appear: the multi-computer trend dialog and the export's file dialog.
			Assert.Equal(2, dialogs.Count);
			Assert.Equal(60, trendPoints);
			int fromB = 0;
			foreach (string line in File.ReadAllLines(export))
				if (line.StartsWith("J17-B\t")) fromB++;
			// J17-B's two metrics over 20 hours give 40 exported lines.
			Assert.Equal(40, fromB);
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
			// The newest report comes first, and the entries within one report keep their loaded
			// order.
			Assert.Equal(new object[] { "System/Kernel/2", "Application/Disk/3", "Application/Srv/1" }, rows.ToArray());
			// With two computers selected, the viewer refuses to open the log viewer.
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
				// One selected computer gives one bar.
				Assert.Equal(1, Points(Get<Xceed.Chart.ChartControl>(latency, "chartControl1")));
				_f.Main.LoadFilters();
				Filter("By Customer");
				Menu("menuItem23_Click");
				Xceed.Chart.Core.DataSeries bars = Get<Xceed.Chart.ChartControl>(latency, "chartControl1").Charts[0].Series[0].Values;
				Filter("None");
				latency.Close();
				// 50.5 is the mean of j17a's latencies (21..40, average 30.5) and j17b's (61..80,
				// average 70.5), with customer J17Co taken as one group.
				Assert.Contains(50.5, Get<ArrayList>(bars, "m_Items").ToArray());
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
			// The alarm record on j20a gives the dashboard, ticker and radar an issue to show.
			_f.LoadAgents("C|j20a|D1||Customer=J20Co|Computer=J20-A", "A|j20a|D1|T1|0|C|cpu0|u97||");
			ArrayList issues = new ArrayList();
			ArrayList dialogs = _f.Ui(delegate
			{
				// Refreshes the grid so that the alarm is read before the summary tab builds its
				// controls.
				_f.Main.RefreshGrid(true);
				ViewerFixture.Call(_f.Main, "summaryTab_Click");
				Assert.NotEmpty(Get<ArrayList>(_f.Main, "_alarmSummaryUserControlPool"));
				Menu("menuItem20_Click");
				Menu("menuItem21_Click");
				IssueTickerForm ticker = Open<IssueTickerForm>();
				// Marked as background so that a still-running ticker thread cannot keep the test
				// process alive.
				Get<System.Threading.Thread>(Get<MultilineTicker>(ticker, "ticker"), "_t").IsBackground = true;
				Menu("menuItem22_Click");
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
			// The dashboard's runtime line names the alarmed computer.
			Assert.Contains(" J20-A", runtime);
		}
	}
}
