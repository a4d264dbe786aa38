/*
 * Shows a window with two trend charts for one monitored device: the top chart draws percentage
 * metrics on a fixed 0 to 100 scale, and the bottom chart draws absolute values on an auto-scaled
 * axis. The timeframe combo box sets the `_from` and `_to` window. `GetData` then fetches the
 * historical samples and the device profile through the connector. `BuildGraph` sorts the samples
 * by time and adds one line series per selected metric. Every redraw is the same pair of steps,
 * `GetData` and then `RefreshGraphs`, whether it comes from a new timeframe, the Draw Graph button
 * or the form's `Load` event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Drawing.Imaging;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

using MeldeTo.Util;

using Xceed.Chart.Core;
using Xceed.Chart.Utilities;

namespace MeldeTo.ProX.ProXiViewer
{
	public class BasicTrendGraphForm : Form
	{
		/// <summary>
		/// Connector used for every server call: the client name lookup, time-zone conversion,
		/// trend history and profile.
		/// </summary>
		private ProXiConnector _pc;
		/// <summary>
		/// Device identifier passed to the connector; `_computer` is the display name resolved from
		/// it and is used only in the window title and chart labels.
		/// </summary>
		private string _device;
		private string _computer;
		/// <summary>
		/// Maps each sample's server-side DateTime to its TrendData. `GetData` replaces it on every
		/// fetch. `BuildGraph` reads it both as key/value pairs and through its Keys to collect
		/// disk, ICA, ICMP and URL subsystem names.
		/// </summary>
		private Hashtable trenddata; // { DateTime, TrendData ...} by _device name

		/// <summary>
		/// Profile of `_device`, used to turn percentages into absolute sizes for memory and disk.
		/// It is only replaced when the profile call returns at least one entry, so an empty result
		/// keeps whatever was there before, which is null on the first fetch.
		/// </summary>
		private MeldeTo.ProX.Common.Data.ProfileData pdata = null;

		/// <summary>
		/// Start of the requested window. `timeframeComboBox_SelectedIndexChanged` sets it, and
		/// `GetData` converts it to server time.
		/// </summary>
		private DateTime _from; // department time
		/// <summary>
		/// End of the requested window, set alongside `_from`. For the "Today" and "Last N days"
		/// choices it is one day past the current moment.
		/// </summary>
		private DateTime _to; // department time
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Panel panel2;
		private Xceed.Chart.ChartControl chartControl1;
		private Xceed.Chart.ChartControl chartControl2;
		private System.Windows.Forms.Button refreshButton;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox metricsListBox;
		private System.Windows.Forms.SplitContainer splitContainer1;
		private System.Windows.Forms.ComboBox timeframeComboBox;
		private System.Windows.Forms.LinkLabel linkLabel1;

		/// <summary>
		/// Metric labels shown in the listbox. `BuildGraph` matches the selected items against
		/// these same constants with `Contains`, so a label and its branch stay linked through the
		/// shared field.
		/// </summary>
		private static string TREND_CPU = "CPU";
		private static string TREND_PHYSMEM = "Physical Memory";
		private static string TREND_VIRTMEM = "Virtual Memory";
		private static string TREND_DISKSPACE = "Disk Space";
		private static string TREND_DISKTIME = "Disk Time";
		private static string TREND_CONTEXTSWITCHES = "Context Switches";
		private static string TREND_PAGEFAULTS = "Page Faults";
		private static string TREND_PROCS = "# Processes";
		private static string TREND_IOREAD = "I/O Reads";
		private static string TREND_IOWRITES = "I/O Writes";
		private static string TREND_ACTSESSION = "Active Sessions (TermServ)";
		private static string TREND_INASESSION = "Inactive Sessions (TermServ)";
		private static string TREND_TOTSESSION = "Total Sessions (TermServ)";
		private static string TREND_TOTHANDLES = "Total Handles";
		private static string TREND_TOTTHREADS = "Total Threads";
		private static string TREND_ICAAVAIL = "ICA Availability (Hour by Hour)";
		private static string TREND_ICACONNECT = "ICA Connect Time";
		private static string TREND_ICMPPING = "ICMP Ping Response Time";
		private static string TREND_ICMPPKTLOSS = "ICMP Ping Packet Loss";
		private static string TREND_URLTIME = "URL Retrieval Time";
		private static string TREND_URLAVAIL = "URL Availability";
		/// <summary>
		/// Fills the metrics listbox in this order. A metric branch in `BuildGraph` can only be
		/// triggered by a name the user can select, that is, one listed here. The order of series
		/// on the charts follows the order of the branches in `BuildGraph`, not this list.
		/// </summary>
		private static string[] TRENDLIST = { TREND_CPU, TREND_PHYSMEM, TREND_VIRTMEM, TREND_DISKSPACE, TREND_DISKTIME,
											  TREND_CONTEXTSWITCHES, TREND_PAGEFAULTS, TREND_PROCS,
											  TREND_IOREAD, TREND_IOWRITES, TREND_ACTSESSION, TREND_INASESSION,
											  TREND_TOTSESSION, TREND_TOTHANDLES, TREND_TOTTHREADS,
											  TREND_ICAAVAIL, TREND_ICACONNECT, TREND_URLTIME, TREND_URLAVAIL};



		/// <summary>
		/// Designer container disposed in `Dispose`. Nothing in the shown code adds to it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		public BasicTrendGraphForm(ProXiConnector pc, string device)
		{
			// The controls must exist before the combo box and listbox are filled below.
			InitializeComponent();

			try
			{
				_pc = pc;
				_device = device;
				// Resolve the device's display name once, for the title and both chart labels.
				_computer = _pc.GetClientName(device);

				this.Text = "Trend Graph: " + _computer;

				SetupContextMenus();
			
				// The listbox is filled before the timeframe is chosen, but nothing is selected
				// yet, so the builds triggered during construction add no series.
				metricsListBox.Items.AddRange(TRENDLIST);
				// Setting `SelectedIndex` raises `SelectedIndexChanged`, which sets `_from` and
				// `_to` (for item 0, midnight today to this time tomorrow) and already fetches and
				// rebuilds once. `_pc` must be assigned before this line for that handler to work.
				if (timeframeComboBox.SelectedIndex < 0)
					timeframeComboBox.SelectedIndex = 0;

				// Fetches again with the range the handler just set. Without that handler having
				// run, `_from` and `_to` would still hold default DateTime values.
				GetData();

				BuildGraph();
			}
			catch (Exception exc)
			{
				// Any failure in the setup above is reported in a dialog instead of being thrown,
				// so the form still opens with whatever state was reached.
				ProXiUtil.ErrorDialog(this, "Error Loading Trend Graph", exc);
			}

			// Runs whether or not the block above failed.
			ProXiUtil.ModifyFormTitle(this, pc);
		}

        /// <summary>
        /// Gives each chart its own one-item context menu, and each item has a handler bound to
        /// that specific chart.
        /// </summary>
        protected void SetupContextMenus()
        {
            ContextMenu cm = new ContextMenu();
            cm.MenuItems.Add("Copy to Clipboard", new EventHandler(popupChart1));
            this.chartControl1.ContextMenu = cm;
            cm = new ContextMenu();
            cm.MenuItems.Add("Copy to Clipboard", new EventHandler(popupChart2));
            this.chartControl2.ContextMenu = cm;
        }
        
        /// <summary>
        /// Context-menu handler for the top chart. It checks the item's caption and, on a match,
        /// copies the chart image to the clipboard at the control's current on-screen size as
        /// 32-bit RGB.
        /// </summary>
        private void popupChart1(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            string text = mi.Text;
            if(text == "Copy to Clipboard")
            {
                chartControl1.ImageExport.CopyToClipboard(chartControl1.Size, PixelFormat.Format32bppRgb, false);
            }
        }
        
        /// <summary>
        /// Same as `popupChart1`, but copies the bottom chart.
        /// </summary>
        private void popupChart2(object sender, EventArgs e)
        {
            MenuItem mi = (MenuItem)sender;
            string text = mi.Text;
            if(text == "Copy to Clipboard")
            {
                chartControl2.ImageExport.CopyToClipboard(chartControl2.Size, PixelFormat.Format32bppRgb, false);
            }
        }


		/// <summary>
		/// Gets the specified data.
		/// </summary>
		protected void GetData()
		{
			// `_from` and `_to` are held in department time, but the history query takes server
			// time, so both ends are converted first.
			DateTime at = _pc.DepartmentToServerTime(this._to);
			DateTime af = _pc.DepartmentToServerTime(this._from);
			// The returned table is keyed by server time. `BuildGraph` converts each key back to
			// department time before plotting.
			trenddata = _pc.GetHistoricalTrend(af, at, _device);

			// get specs, but make it a list of 1
			IList l = new ArrayList();
			l.Add(this._device);
			ProfileData[] pd = _pc.GetProfile(l);
			if (pd.Length > 0)
				pdata = pd[0];
		}

		/// <summary>
		/// Builds the specified graph.
		/// </summary>
		protected void BuildGraph()
		{
			// Supplies series colours by index. A metric drawn on both charts uses the same index
			// on each, so its two lines match in colour.
			ColorUtil colorutil = new ColorUtil();


			//-------------------------------------------------------------------------------------
			Chart chart1 = this.chartControl1.Charts[0]; 
			// Removes all series from the previous build. Each call rebuilds both charts from
			// scratch from the current `trenddata` and listbox selection.
			chart1.Series.Clear();
			// The percentage chart has a fixed 0 to 100 Y axis, so lines stay comparable across
			// redraws no matter which metrics are selected.
			chart1.Axis(StandardAxis.PrimaryY).NumericScale.AutoMin = false;
			chart1.Axis(StandardAxis.PrimaryY).NumericScale.AutoMax = false;
			chart1.Axis(StandardAxis.PrimaryY).NumericScale.Min = 0;
			chart1.Axis(StandardAxis.PrimaryY).NumericScale.Max = 100;
			this.chartControl1.Labels[0].Text = this._computer + " - Trend Graph (Percentage)";

			Chart chart2 = this.chartControl2.Charts[0]; 
			chart2.Series.Clear();
			// The actual-value chart is pinned at 0 but lets its maximum follow the data, because
			// its series mix units such as MB, counts and bytes/sec.
			chart2.Axis(StandardAxis.PrimaryY).NumericScale.AutoMin = false;
			chart2.Axis(StandardAxis.PrimaryY).NumericScale.AutoMax = true;
			chart2.Axis(StandardAxis.PrimaryY).NumericScale.Min = 0;
			this.chartControl2.Labels[0].Text = this._computer + " - Trend Graph (Actual)";
			//-------------------------------------------------------------------------------------


			//-------------------------------------------------------------------------------------
			chart1.Axis(StandardAxis.PrimaryX).DimensionScale.AutoLabels = false;
			chart2.Axis(StandardAxis.PrimaryX).DimensionScale.AutoLabels = false;
			chart1.Axis(StandardAxis.PrimaryX).DimensionScale.AutoLabels = true;
			chart2.Axis(StandardAxis.PrimaryX).DimensionScale.AutoLabels = true;

			// The X axis ends up in DateTime mode, with at most 8 ticks, no rounding of the ends
			// to whole ticks, and labels like month/day hour:minute AM/PM. Points are placed by
			// their OLE Automation date values.
			chart1.Axis(StandardAxis.PrimaryX).ScaleMode = AxisScaleMode.Numeric;
			chart2.Axis(StandardAxis.PrimaryX).ScaleMode = AxisScaleMode.Numeric;

			chart1.Axis(StandardAxis.PrimaryX).ScaleMode = AxisScaleMode.DateTime;

			chart1.Axis(StandardAxis.PrimaryX).DateTimeScale.MaxTickCount = 8;
            chart1.Axis(StandardAxis.PrimaryX).DateTimeScale.RoundToTickMax = false;
            chart1.Axis(StandardAxis.PrimaryX).DateTimeScale.RoundToTickMin = false;
			chart1.Axis(StandardAxis.PrimaryX).ValueFormatting.Format = ValueFormat.Custom;
			chart1.Axis(StandardAxis.PrimaryX).ValueFormatting.CustomFormat = "M/d hh:mm tt";
			chart1.Axis(StandardAxis.PrimaryX).StaggerTexts = true;
            
			chart2.Axis(StandardAxis.PrimaryX).ScaleMode = AxisScaleMode.DateTime;
			chart2.Axis(StandardAxis.PrimaryX).DateTimeScale.MaxTickCount = 8;
            chart2.Axis(StandardAxis.PrimaryX).DateTimeScale.RoundToTickMax = false;
            chart2.Axis(StandardAxis.PrimaryX).DateTimeScale.RoundToTickMin = false;
			chart2.Axis(StandardAxis.PrimaryX).ValueFormatting.Format = ValueFormat.Custom;
			chart2.Axis(StandardAxis.PrimaryX).ValueFormatting.CustomFormat = "M/d hh:mm tt";
			chart2.Axis(StandardAxis.PrimaryX).StaggerTexts = true;
			//-------------------------------------------------------------------------------------

	
			DateTime dt = this._from;
			int colorIndex = 0;

			DateTime[] keys = new DateTime[trenddata.Count];
			TrendData[] tds = new TrendData[trenddata.Count];

			int i = 0;
			foreach(DateTime activet in trenddata.Keys)
			{
				TrendData t = (TrendData)trenddata[activet];
				// Store the department-time form of the key so the X positions match the window
				// the user picked.
				keys[i] = _pc.ServerToDepartmentTime(activet);
				tds[i] = t;
				i++;
			}
			// sort on dates
			System.Array.Sort(keys, tds);

			// which metric(s) to display
			ArrayList metricList = new ArrayList();
			// The listbox allows extended multi-selection. Any combination of metrics is drawn,
			// each branch below adding its series when its label is in this list.
			foreach(string title in this.metricsListBox.SelectedItems) 
			{
				metricList.Add(title);
			}

			// there are few different tasks here :
			// 1. separate the metrics into charts -- % and non-%.  
			//    not all charts have both so this avoids redundant chart sets
			// 2. determine the actual value to plot when using % and divide by total 
			//    to see actual mhz/mb/etc as opposed to useless % (chart 2)
			if(metricList.Contains(TREND_CPU)) 
			{
				// The percentage line is drawn on the top chart. `colorIndex++` reserves a new
				// colour, and the twin on the bottom chart reuses it through `colorIndex - 1`.
				LineSeries ls1 = (LineSeries)chart1.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "CPU";
				ls1.LineStyle = LineSeriesStyle.Line;
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string cpu = td.GetCpuUtilizationAverage();
						try
						{
							// Values arrive as strings and are parsed culture-independently. A
							// sample whose value is missing or unparsable throws, and the empty
							// catch drops just that point, leaving a gap rather than aborting the
							// chart. `Math.Round` uses banker's rounding, so 2.5 becomes 2 and 3.5
							// becomes 4.
							double f1 = Math.Round(double.Parse(cpu, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch(Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			
				// CPU has no total to scale by, so the bottom-chart twin plots the same rounded
				// percentage.
				LineSeries lc1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				lc1.DataLabels.Mode = DataLabelsMode.None;
				lc1.DataLabels.Mode = DataLabelsMode.None;
				lc1.MultiLineMode = MultiLineMode.Series;
				lc1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex - 1);
				lc1.Name = "CPU";
				lc1.LineStyle = LineSeriesStyle.Line;
				lc1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string cpu = td.GetCpuUtilizationAverage();
						try
						{
							double f1 = Math.Round(double.Parse(cpu, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)lc1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)lc1).UseXValues = true;

			}
			
			// Physical memory is drawn as a percentage on top and, on the bottom, as that
			// percentage applied to the profile's total physical memory.
			if(metricList.Contains(TREND_PHYSMEM)) 
			{

				LineSeries ls1 = (LineSeries)chart1.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "Phys. Mem";
				ls1.LineStyle = LineSeriesStyle.Line;
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string ph = td.GetPhysicalMemoryPercentAverage();
						try
						{
							double f1 = Math.Round(double.Parse(ph, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch(Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			
				LineSeries lc1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				lc1.DataLabels.Mode = DataLabelsMode.None;
				lc1.DataLabels.Mode = DataLabelsMode.None;

				lc1.MultiLineMode = MultiLineMode.Series;
				lc1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex - 1);
				lc1.Name = "Phys. Mem (MB)";
				lc1.LineStyle = LineSeriesStyle.Line;				
				lc1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string pmem = td.GetPhysicalMemoryPercentAverage();
					// Each sample is scaled by the profile total fetched in the latest `GetData`,
					// not by a total recorded with the sample.
					string phys = pdata.GetPhysicalMemoryTotal();
						try
						{
							double f1 = double.Parse(pmem, NumberFormatInfo.InvariantInfo);
							double f2 = double.Parse(phys, NumberFormatInfo.InvariantInfo);
							// The percentage is kept unrounded until after scaling. For example,
							// 42.7 percent of 8192 gives 0.427 × 8192 = 3497.98, which rounds to
							// 3498.
							f1 = Math.Round((f1/100)*f2);
							((XYScatterSeries)lc1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch(Exception exc) 
						{
						}
				}

				((XYScatterSeries)lc1).UseXValues = true;
			}

			// Virtual memory uses the same top/bottom pattern as physical memory, with the
			// profile's virtual memory total as the scale.
			if (metricList.Contains(TREND_VIRTMEM)) 
			{

				LineSeries ls1 = (LineSeries)chart1.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "Virt. Mem";
				ls1.LineStyle = LineSeriesStyle.Line;
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string vir = td.GetVirtualMemoryPercentAverage();
						try
						{
							double f1 = Math.Round(double.Parse(vir, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch(Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			
				LineSeries lc1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				lc1.DataLabels.Mode = DataLabelsMode.None;

				lc1.MultiLineMode = MultiLineMode.Series;
				lc1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex - 1);
				lc1.Name = "Virt. Mem (MB)";
				lc1.LineStyle = LineSeriesStyle.Line;					
				lc1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string vmem = td.GetVirtualMemoryPercentAverage();
					string virt = pdata.GetVirtualMemoryTotal();
						try
						{
							double f1 = double.Parse(vmem, NumberFormatInfo.InvariantInfo);
							double f2 = double.Parse(virt, NumberFormatInfo.InvariantInfo);
							// Scaling as for physical memory: 25.4 percent of 4096 gives 1040.38,
							// which rounds to 1040.
							f1 = Math.Round((f1/100)*f2);
							((XYScatterSeries)lc1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch(Exception exc) 
						{
						}
				}
				((XYScatterSeries)lc1).UseXValues = true;
			}


			if(metricList.Contains(TREND_DISKSPACE)) 
			{
				// With no samples there are no disk names, so the branch is skipped entirely.
				if(trenddata.Count>0) 
				{
					// Used as a set: each disk name seen in any sample becomes a key. The union
					// covers disks that appear in only some samples, and those get gaps where they
					// are absent. Hashtable key order is not defined, so the order of the disk
					// series, and of their colours, can change between builds.
					Hashtable diskset = new Hashtable();
					Hashtable diskTable1 = new Hashtable();
					IEnumerator e = trenddata.Keys.GetEnumerator();
					while(e.MoveNext()) 
					{
						TrendData td = (TrendData)trenddata[e.Current];
						foreach(string disk in td.GetDisks()) 
						{
							diskset[disk] = 1;
						}
					}

					int diskIndex = 0;
					foreach(string disk in diskset.Keys) 
					{
						LineSeries ls1 = (LineSeries)diskTable1[disk];
						// One percentage series per disk on the top chart. These lines keep the
						// library's default width instead of the 3 set on the single-metric
						// series.
						ls1 = (LineSeries)chart1.Series.Add(SeriesType.Line);
						ls1.DataLabels.Mode = DataLabelsMode.None;
						ls1.MultiLineMode = MultiLineMode.Series;
						ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
						ls1.Name = disk;
						ls1.LineStyle = LineSeriesStyle.Line;
						for(int j=0; j<keys.Length; j++) 
						{
							MeldeTo.ProX.Common.Data.TrendData td = tds[j];
							string dsk = td.GetDiskPercentAverage(disk);
								try
								{
									double f1 = Math.Round(double.Parse(dsk, NumberFormatInfo.InvariantInfo));
									((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
								}
								catch(Exception exc) 
								{
								}							
						}

						((XYScatterSeries)ls1).UseXValues = true;
			
						ls1 = (LineSeries)diskTable1[disk];
						// Twin series for the same disk on the bottom chart, in the same colour,
						// plotting the used size derived from the disk's size in the profile.
						ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
						ls1.DataLabels.Mode = DataLabelsMode.None;
						ls1.MultiLineMode = MultiLineMode.Series;
						ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex - 1);
						ls1.Name = disk;
						ls1.LineStyle = LineSeriesStyle.Line;
						for(int j=0; j<keys.Length; j++) 
						{
							MeldeTo.ProX.Common.Data.TrendData td = tds[j];
							string dsk = td.GetDiskPercentAverage(disk);
							// The size is looked up per disk name, so each disk is scaled by its
							// own total.
							string diskSize = pdata.GetDiskSize(disk);
								try
								{
									double f1 = Math.Round(double.Parse(dsk, NumberFormatInfo.InvariantInfo));
									double f2 = double.Parse(diskSize, NumberFormatInfo.InvariantInfo);
									// Unlike memory, the percentage is rounded before scaling and
									// again after. For example, 42.7 becomes 43, and 43 percent of
									// 500 gives 215.
									f1 = Math.Round((f1/100)*f2);
									((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
								}
								catch(Exception exc) 
								{
								}							
						}
						((XYScatterSeries)ls1).UseXValues = true;
						diskIndex++;
					}
				}
			}

			// Metrics without a percentage form, such as context switches, I/O, process count,
			// page faults, sessions, handles and threads, are drawn only on the bottom chart. Each
			// uses one new colour index.
			if(metricList.Contains(TREND_CONTEXTSWITCHES)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "Context Switches/sec";
				ls1.LineStyle = LineSeriesStyle.Line;	
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string cs = td.GetContextSwitchesAverage();
						try
						{
							double f1 = Math.Round(double.Parse(cs, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}

			if(metricList.Contains(TREND_IOREAD)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "I/O Reads (bytes/sec)";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string io = td.GetIOReadBpsAverage();
						try
						{
							double f1 = Math.Round(double.Parse(io, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}

			if(metricList.Contains(TREND_IOWRITES)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "I/O Writes (bytes/sec)";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string iow = td.GetIOWriteAverage();
						try
						{
							double f1 = Math.Round(double.Parse(iow, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}


			if(metricList.Contains(TREND_PROCS)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "# Processes";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string p = td.GetProcessesCountAverage();
						try
						{
							double f1 = Math.Round(double.Parse(p, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}

			if(metricList.Contains(TREND_PAGEFAULTS)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "Page Faults/sec";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string pf = td.GetPageFaultAverage();
						try
						{
							double f1 = Math.Round(double.Parse(pf, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}

			if(metricList.Contains(TREND_ACTSESSION)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "Active Sessions";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					// Active sessions get extra filtering that the other metrics do not: repeated
					// timestamps and out-of-range values are skipped.
					string sess = td.GetSessionsAverage(SubsystemName.ActiveSessions);
						try
						{
							// somehow these data are deviating from earlier ones (active users = 0 and total* = 50000).
							if (j > 0 && keys[j].ToOADate() == keys[j - 1].ToOADate()) 
							{
								Console.WriteLine("Found dupe date: " + keys[j]);
							}
							else 
							{
								double f1;
								// `TryParse` rejects bad strings without throwing, so a sample
								// that does not parse is silently omitted.
								if (Double.TryParse(sess, NumberStyles.Float, NumberFormatInfo.InvariantInfo, out f1)) 
								{
									// Values outside the 16-bit signed range, -32768 to 32767, are
									// treated as bad readings. `continue` moves to the next sample
									// without plotting this one.
									if ((f1 > 32767) || (f1 < -32768)) 
									{
										Console.WriteLine("!! Extreme value, skipping.");
										continue;
									}

									f1 = Math.Round(f1);

									((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
									// Console diagnostics only. They have no effect on the chart.
									Console.WriteLine(sess + "   " + keys[j].ToOADate());
								}
							}
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}

			if(metricList.Contains(TREND_INASESSION)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "Inactive Sessions";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string sess = td.GetSessionsAverage(SubsystemName.InactiveSessions);
						try
						{
							double f1 = Math.Round(double.Parse(sess, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}

			if(metricList.Contains(TREND_TOTSESSION)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "Total Sessions";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string sess = td.GetSessionsAverage(SubsystemName.TotalSessions);
						try
						{
							double f1 = Math.Round(double.Parse(sess, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}

			if(metricList.Contains(TREND_TOTHANDLES)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "Total Handles";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string tot = td.GetHandleUtilizationAverage();
						try
						{
							double f1 = Math.Round(double.Parse(tot, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}

			if(metricList.Contains(TREND_TOTTHREADS)) 
			{
				
				LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "Total Threads";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string sess = td.GetThreadUtilizationAverage();
						try
						{
							double f1 = Math.Round(double.Parse(sess, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}


			// Builds one bottom-chart series per ICA subsystem instance whose object part is the
			// connection-time object. Other ICA subsystems found in the samples are skipped.
			if(metricList.Contains(TREND_ICACONNECT)) 
			{
				if(trenddata.Count>0) 
				{
					// Union of the composite ICA subsystem names across all samples, collected as
					// hashtable keys. Each key is split into an object part and an instance part
					// by the `SubsystemName` helpers.
					Hashtable icaset = new Hashtable();
					IEnumerator e = trenddata.Keys.GetEnumerator();
					while(e.MoveNext()) 
					{
						TrendData td = (TrendData)trenddata[e.Current];
						foreach(string idx in td.GetIcaSubsystems()) 
						{
							icaset[idx] = 1;
						}
					}
					foreach(string idx in icaset.Keys) 
					{
						string objectName = SubsystemName.GetObjectFromCompositeName(idx);
						if(!objectName.Equals(SubsystemName.IcaConnectionTime)) 
						{
							continue;
						}

						LineSeries ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
						ls1.DataLabels.Mode = DataLabelsMode.None;
						ls1.MultiLineMode = MultiLineMode.Series;
						ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
						string instance = SubsystemName.GetInstanceFromCompositeName(idx);
						// The instance part is shown in the legend, so several instances of the
						// same object can be told apart.
						ls1.Name = "ICA Connect Time (ms) [" + instance + "]";
						ls1.LineStyle = LineSeriesStyle.Line;					
						for(int j=0; j<keys.Length; j++) 
						{
							MeldeTo.ProX.Common.Data.TrendData td = tds[j];
							// Connection time is read with the averaging accessor, while the
							// availability branch below reads the non-averaged accessor for the
							// same kind of key.
							string ic = td.GetIcaDataAverage(idx);
								try
								{
									double f1 = Math.Round(double.Parse(ic, NumberFormatInfo.InvariantInfo));
									((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
								}
								catch (Exception exc) 
								{
								}
						}

						((XYScatterSeries)ls1).UseXValues = true;
					}
				}
			}


			// Availability is drawn on the percentage chart, with one series per ICA instance
			// whose object part is the availability object.
			if(metricList.Contains(TREND_ICAAVAIL)) 
			{
				if(trenddata.Count>0) 
				{
					Hashtable icaset = new Hashtable();
					IEnumerator e = trenddata.Keys.GetEnumerator();
					while(e.MoveNext()) 
					{
						TrendData td = (TrendData)trenddata[e.Current];
						foreach(string idx in td.GetIcaSubsystems()) 
						{
							icaset[idx] = 1;
						}
					}
					foreach(string idx in icaset.Keys) 
					{
						string objectName = SubsystemName.GetObjectFromCompositeName(idx);
						if(!objectName.Equals(SubsystemName.IcaAvailability)) 
						{
							continue;
						}

						LineSeries ls1 = (LineSeries)chart1.Series.Add(SeriesType.Line);
						ls1.DataLabels.Mode = DataLabelsMode.None;
						ls1.MultiLineMode = MultiLineMode.Series;
						ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
						string instance = SubsystemName.GetInstanceFromCompositeName(idx);
						ls1.Name = "ICA Availability [" + instance + "]";
						ls1.LineStyle = LineSeriesStyle.Line;
						for(int j=0; j<keys.Length; j++) 
						{
							MeldeTo.ProX.Common.Data.TrendData td = tds[j];
							string ica = td.GetIcaData(idx);
							try
							{
								double f1 = Math.Round(double.Parse(ica, NumberFormatInfo.InvariantInfo));
								((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
							}
							catch(Exception exc) 
							{
							}							
						}

						((XYScatterSeries)ls1).UseXValues = true;
					}
				}
			}

			// ICMP response time and packet loss each collect ICMP subsystem names the same way
			// and draw their matching instances on the top chart.
			if(metricList.Contains(TREND_ICMPPING)) 
			{
				if(trenddata.Count>0) 
				{
					Hashtable icaset = new Hashtable();
					IEnumerator e = trenddata.Keys.GetEnumerator();
					while(e.MoveNext()) 
					{
						TrendData td = (TrendData)trenddata[e.Current];
						foreach(string idx in td.GetIcmpSubsystems()) 
						{
							icaset[idx] = 1;
						}
					}
					foreach(string idx in icaset.Keys) 
					{
						string objectName = SubsystemName.GetObjectFromCompositeName(idx);
						if(!objectName.Equals(SubsystemName.IcmpResponseTime)) 
						{
							continue;
						}

						LineSeries ls1 = (LineSeries)chart1.Series.Add(SeriesType.Line);
						ls1.DataLabels.Mode = DataLabelsMode.None;
						ls1.MultiLineMode = MultiLineMode.Series;
						ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
						string instance = SubsystemName.GetInstanceFromCompositeName(idx);
						ls1.Name = "Ping Response Time [" + instance + "]";
						ls1.LineStyle = LineSeriesStyle.Line;					
						for(int j=0; j<keys.Length; j++) 
						{
							MeldeTo.ProX.Common.Data.TrendData td = tds[j];
							string ica = td.GetIcmpData(idx);
							try
							{
								double f1 = Math.Round(double.Parse(ica, NumberFormatInfo.InvariantInfo));
								((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
							}
							catch(Exception exc) 
							{
							}							
						}

						((XYScatterSeries)ls1).UseXValues = true;
					}
				}
			}

			if(metricList.Contains(TREND_ICMPPKTLOSS)) 
			{
				if(trenddata.Count>0) 
				{
					Hashtable icaset = new Hashtable();
					IEnumerator e = trenddata.Keys.GetEnumerator();
					while(e.MoveNext()) 
					{
						TrendData td = (TrendData)trenddata[e.Current];
						foreach(string idx in td.GetIcmpSubsystems()) 
						{
							icaset[idx] = 1;
						}
					}
					foreach(string idx in icaset.Keys) 
					{
						string objectName = SubsystemName.GetObjectFromCompositeName(idx);
						if(!objectName.Equals(SubsystemName.IcmpPacketLoss)) 
						{
							continue;
						}

						LineSeries ls1 = (LineSeries)chart1.Series.Add(SeriesType.Line);
						ls1.DataLabels.Mode = DataLabelsMode.None;
						ls1.MultiLineMode = MultiLineMode.Series;
						ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
						string instance = SubsystemName.GetInstanceFromCompositeName(idx);
						ls1.Name = "ICMP Packet Loss [" + instance + "]";
						ls1.LineStyle = LineSeriesStyle.Line;					
						for(int j=0; j<keys.Length; j++) 
						{
							MeldeTo.ProX.Common.Data.TrendData td = tds[j];
							string ica = td.GetIcmpData(idx);
							try
							{
								double f1 = Math.Round(double.Parse(ica, NumberFormatInfo.InvariantInfo));
								((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
							}
							catch(Exception exc) 
							{
							}							
						}
						((XYScatterSeries)ls1).UseXValues = true;
					}
				}
			}

			// Disk time is a percentage with no total to scale by, so the same rounded values are
			// drawn on both charts in one shared colour.
			if(metricList.Contains(TREND_DISKTIME)) 
			{
				
				LineSeries ls1 = (LineSeries)chart1.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
				ls1.Name = "% Disk Time";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string iow = td.GetDiskTimePercentAverage();
						try
						{
							double f1 = Math.Round(double.Parse(iow, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;

				ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
				ls1.DataLabels.Mode = DataLabelsMode.None;
				ls1.MultiLineMode = MultiLineMode.Series;
				ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex - 1);
				ls1.Name = "% Disk Time";
				ls1.LineStyle = LineSeriesStyle.Line;					
				ls1.LineWidth = 3;
				for(int j=0; j<keys.Length; j++) 
				{
					MeldeTo.ProX.Common.Data.TrendData td = tds[j];
					string iow = td.GetDiskTimePercentAverage();
						try
						{
							double f1 = Math.Round(double.Parse(iow, NumberFormatInfo.InvariantInfo));
							((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
						}
						catch (Exception exc) 
						{
						}
				}

				((XYScatterSeries)ls1).UseXValues = true;
			}

			// URL subsystems are selected by key prefix instead of by splitting the composite
			// name, and their legend text is cut out of the key itself.
			if(metricList.Contains(TREND_URLTIME)) 
			{
				if(trenddata.Count>0) 
				{
					Hashtable urlset = new Hashtable();
					Hashtable lineTable2 = new Hashtable();
					IEnumerator e = trenddata.Keys.GetEnumerator();
					while(e.MoveNext()) 
					{
						TrendData td = (TrendData)trenddata[e.Current];
						foreach(string idx in td.GetUrlSubsystems()) 
						{
							urlset[idx] = 1;
						}
					}
					int index = 0;
					foreach(string idx in urlset.Keys) 
					{
						// Keys for other URL measures, such as availability, are skipped here.
						if(!idx.StartsWith(SubsystemName.UrlConnectionTime)) 
						{
							index++;
							continue;
						}

						// Builds the legend text. When the key is more than two characters longer
						// than the prefix, the prefix and one following character are removed, and
						// then the last character is always dropped. For example, with a
						// 10-character prefix and a 20-character key, 20 > 12, so `Substring(11)`
						// leaves 9 characters and the final trim leaves 8.
						string desc = idx;
						if(idx.Length > SubsystemName.UrlConnectionTime.Length + 2) 
						{
							desc = idx.Substring(SubsystemName.UrlConnectionTime.Length + 1);
						}
						desc = desc.Substring(0, desc.Length - 1);

						desc = "Time(ms) - "+desc;
						// The label is capped at 30 characters, including the "Time(ms) - "
						// lead-in, so a long URL name is simply truncated.
						if(desc.Length > 30) 
							desc = desc.Substring(0, 30);

						LineSeries ls1 = (LineSeries)lineTable2[idx];
						ls1 = (LineSeries)chart2.Series.Add(SeriesType.Line);
						ls1.DataLabels.Mode = DataLabelsMode.None;
						ls1.MultiLineMode = MultiLineMode.Series;
						ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
						ls1.Name  = desc;
						ls1.LineStyle = LineSeriesStyle.Line;					
						for(int j=0; j<keys.Length; j++) 
						{
							MeldeTo.ProX.Common.Data.TrendData td = tds[j];
							string url = td.GetUrlData(idx);
								try
								{
									double f1 = Math.Round(double.Parse(url, NumberFormatInfo.InvariantInfo));
									((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
								}
								catch (Exception exc) 
								{
								}
						}

						((XYScatterSeries)ls1).UseXValues = true;
						index++;
					}
				}
			}

			// Same as the URL time branch, but for keys starting with the availability prefix.
			// These go to the percentage chart with an "Avail - " lead-in and the same
			// 30-character cap.
			if(metricList.Contains(TREND_URLAVAIL)) 
			{
				if(trenddata.Count>0) 
				{
					Hashtable urlset = new Hashtable();
					Hashtable lineTable1 = new Hashtable();
					IEnumerator e = trenddata.Keys.GetEnumerator();
					while(e.MoveNext()) 
					{
						TrendData td = (TrendData)trenddata[e.Current];
						foreach(string idx in td.GetUrlSubsystems()) 
						{
							urlset[idx] = 1;
						}
					}
					int index = 0;
					foreach(string idx in urlset.Keys) 
					{
						if(!idx.StartsWith(SubsystemName.UrlAvailability)) 
						{
							index++;
							continue;
						}

						string desc = idx;
						if(idx.Length > SubsystemName.UrlAvailability.Length + 2) 
						{
							desc = idx.Substring(SubsystemName.UrlAvailability.Length + 1);
						}
						desc = desc.Substring(0, desc.Length - 1);

						desc = "Avail - "+desc;
						if(desc.Length > 30) 
							desc = desc.Substring(0, 30);

						LineSeries ls1 = (LineSeries)lineTable1[idx];
						ls1 = (LineSeries)chart1.Series.Add(SeriesType.Line);
						ls1.DataLabels.Mode = DataLabelsMode.None;
						ls1.MultiLineMode = MultiLineMode.Series;
						ls1.LineBorder.Color = (Color)colorutil.GetStandardColor(colorIndex++);
						ls1.Name  = desc;
						ls1.LineStyle = LineSeriesStyle.Line;					
						for(int j=0; j<keys.Length; j++) 
						{
							MeldeTo.ProX.Common.Data.TrendData td = tds[j];
							string url = td.GetUrlData(idx);
								try
								{
									double f1 = Math.Round(double.Parse(url, NumberFormatInfo.InvariantInfo));
									((XYScatterSeries)ls1).AddXY(f1, keys[j].ToOADate(), keys[j].Hour.ToString());
								}
								catch (Exception exc) 
								{
								}
						}

						((XYScatterSeries)ls1).UseXValues = true;
						index++;
					}
				}
			} // end metricfilter


		}



		/// <summary>
		/// Rebuilds the series from the current `trenddata` and selection, then repaints both chart
		/// controls so the new series show. It does not fetch; callers run `GetData` first.
		/// </summary>
		private void RefreshGraphs() 
		{
			this.BuildGraph();
			this.chartControl1.Refresh();
			this.chartControl2.Refresh();
		}

	
		

		/// <summary>
		/// Handles the Draw Graph button by fetching for the current `_from` and `_to`, then
		/// redrawing. Errors go to a dialog, and the `finally` block restores the cursor even when
		/// the fetch or the build throws.
		/// </summary>
		private void refreshButton_Click(object sender, System.EventArgs e) 
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				this.GetData();
				this.RefreshGraphs();
			}
			catch(Exception exc)
			{
				ProXiUtil.ErrorDialog(this, "Error Refreshing Graphs", exc);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// When the form first loads, selects CPU and draws it, so the window opens with a chart
		/// instead of empty axes. This triggers one more fetch on top of those made in the
		/// constructor.
		/// </summary>
		private void BasicTrendGraphForm_Load(object sender, System.EventArgs e)
		{
			// The literal matches `TREND_CPU`, which is always added by the constructor.
			if(this.metricsListBox.Items.Contains("CPU")) 
			{
				this.metricsListBox.SelectedItem = "CPU";
				this.refreshButton_Click(sender,e);
			}
		}

		private void timeframeComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The index can be -1 when the selection is cleared, and there is no item to read
			// then.
			if(this.timeframeComboBox.SelectedIndex < 0)
				return;

			string timeframe = (string)this.timeframeComboBox.Items[this.timeframeComboBox.SelectedIndex];

			// Ranges are computed from the local clock. For "Today", if now is 14:30 on day D,
			// `_from` is 00:00 on D and `_to` is 14:30 on D+1.
			if(timeframe.Equals("Today"))
			{
				this._to = DateTime.Now;
				this._from = this._to.Date;
				this._to = this._to.AddDays(1);
			}
			else if (timeframe.Equals("Yesterday"))
			{
				// "Yesterday" runs from 00:00 on D-1 to 00:00 on D.
				this._to = DateTime.Now;
				this._to = this._to.Date;
				this._from = this._to.AddDays(-1);
			}
			else if (timeframe.Equals("2 days ago"))
			{
				// On day D, "2 days ago" sets `_to` to 00:00 on D-2 and `_from` to 00:00 on D-3.
				// The "3" to "6 days ago" choices follow the same pattern with larger offsets.
				this._to = DateTime.Now;
				this._to = this._to.Date.AddDays(-2);
				this._from = this._to.AddDays(-1);
			}
			else if (timeframe.Equals("3 days ago"))
			{
				this._to = DateTime.Now;
				this._to = this._to.Date.AddDays(-3);
				this._from = this._to.AddDays(-1);
			}
			else if (timeframe.Equals("4 days ago"))
			{
				this._to = DateTime.Now;
				this._to = this._to.Date.AddDays(-4);
				this._from = this._to.AddDays(-1);
			}
			else if (timeframe.Equals("5 days ago"))
			{
				this._to = DateTime.Now;
				this._to = this._to.Date.AddDays(-5);
				this._from = this._to.AddDays(-1);
			}
			else if (timeframe.Equals("6 days ago"))
			{
				this._to = DateTime.Now;
				this._to = this._to.Date.AddDays(-6);
				this._from = this._to.AddDays(-1);
			}
			else if (timeframe.Equals("Last 3 days"))
			{
				// "Last 3 days" starts at 00:00 on D-3 and ends one day after the current moment.
				// For "Last 7 days", the start moves to D-7.
				this._to = DateTime.Now;
				this._from = this._to.Date.AddDays(-3);
				this._to = this._to.AddDays(1);
			}
			else if (timeframe.Equals("Last 7 days"))
			{
				this._to = DateTime.Now;
				this._from = this._to.Date.AddDays(-7);
				this._to = this._to.AddDays(1);
			}

			// Any choice that matches none of the branches above leaves the previous range in
			// place and still refetches with it.
			try
			{
				this.Cursor = Cursors.WaitCursor;

				this.GetData();
				this.RefreshGraphs();
			}
			catch(Exception exc)
			{
				ProXiUtil.ErrorDialog(this, "Error Refreshing Graphs", exc);
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}
		}

		/// <summary>
		/// Opens the shared help window on the trend graph page.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			HelpForm hf = HelpForm.GetInstance();
			hf.ShowHelp(this, "http://www.helpdocs.example/olhelp/Analysis%20Tools/trendgraph.html");
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only on an explicit dispose. The base class always
			// gets to release the form's own resources.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicTrendGraphForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.timeframeComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.metricsListBox = new System.Windows.Forms.ListBox();
			this.refreshButton = new System.Windows.Forms.Button();
			this.panel2 = new System.Windows.Forms.Panel();
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.chartControl1 = new Xceed.Chart.ChartControl();
			this.chartControl2 = new Xceed.Chart.ChartControl();
			this.panel1.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.panel2.SuspendLayout();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.panel1.Controls.Add(this.linkLabel1);
			this.panel1.Controls.Add(this.timeframeComboBox);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.groupBox1);
			this.panel1.Controls.Add(this.refreshButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(204, 599);
			this.panel1.TabIndex = 1;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(165, 3);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 37;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// timeframeComboBox
			// 
			this.timeframeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.timeframeComboBox.FormattingEnabled = true;
			this.timeframeComboBox.Items.AddRange(new object[] {
            "Today",
            "Yesterday",
            "2 days ago",
            "3 days ago",
            "4 days ago",
            "5 days ago",
            "6 days ago",
            "Last 3 days",
            "Last 7 days"});
			this.timeframeComboBox.Location = new System.Drawing.Point(6, 20);
			this.timeframeComboBox.Name = "timeframeComboBox";
			this.timeframeComboBox.Size = new System.Drawing.Size(191, 21);
			this.timeframeComboBox.TabIndex = 1;
			this.timeframeComboBox.SelectedIndexChanged += new System.EventHandler(this.timeframeComboBox_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 4);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(59, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "Timeframe:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.metricsListBox);
			this.groupBox1.Location = new System.Drawing.Point(0, 76);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(197, 523);
			this.groupBox1.TabIndex = 1;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Metrics";
			// 
			// metricsListBox
			// 
			this.metricsListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.metricsListBox.FormattingEnabled = true;
			this.metricsListBox.Location = new System.Drawing.Point(3, 16);
			this.metricsListBox.Name = "metricsListBox";
			this.metricsListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.metricsListBox.Size = new System.Drawing.Size(191, 498);
			this.metricsListBox.TabIndex = 0;
			// 
			// refreshButton
			// 
			this.refreshButton.Location = new System.Drawing.Point(6, 47);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(191, 23);
			this.refreshButton.TabIndex = 4;
			this.refreshButton.Text = "Draw Graph";
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.splitContainer1);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(204, 0);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(708, 599);
			this.panel2.TabIndex = 2;
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.chartControl1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.chartControl2);
			this.splitContainer1.Size = new System.Drawing.Size(708, 599);
			this.splitContainer1.SplitterDistance = 298;
			this.splitContainer1.TabIndex = 2;
			// 
			// chartControl1
			// 
			this.chartControl1.BackColor = System.Drawing.SystemColors.Control;
			this.chartControl1.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("chartControl1.Background")));
			this.chartControl1.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("chartControl1.Charts")));
			this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartControl1.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("chartControl1.InteractivityOperations")));
			this.chartControl1.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("chartControl1.Labels")));
			this.chartControl1.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("chartControl1.Legends")));
			this.chartControl1.Location = new System.Drawing.Point(0, 0);
			this.chartControl1.Name = "chartControl1";
			this.chartControl1.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("chartControl1.Settings")));
			this.chartControl1.Size = new System.Drawing.Size(708, 298);
			this.chartControl1.TabIndex = 0;
			this.chartControl1.Text = "chartControl1";
			this.chartControl1.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("chartControl1.Watermarks")));
			// 
			// chartControl2
			// 
			this.chartControl2.BackColor = System.Drawing.SystemColors.Control;
			this.chartControl2.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("chartControl2.Background")));
			this.chartControl2.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("chartControl2.Charts")));
			this.chartControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartControl2.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("chartControl2.InteractivityOperations")));
			this.chartControl2.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("chartControl2.Labels")));
			this.chartControl2.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("chartControl2.Legends")));
			this.chartControl2.Location = new System.Drawing.Point(0, 0);
			this.chartControl2.Name = "chartControl2";
			this.chartControl2.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("chartControl2.Settings")));
			this.chartControl2.Size = new System.Drawing.Size(708, 297);
			this.chartControl2.TabIndex = 1;
			this.chartControl2.Text = "chartControl2";
			this.chartControl2.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("chartControl2.Watermarks")));
			// 
			// BasicTrendGraphForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(912, 599);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BasicTrendGraphForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Basic Trend Graph...";
			this.Load += new System.EventHandler(this.BasicTrendGraphForm_Load);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
	}
}
