/*
 * Shows historical trend lines for a list of monitored records over a chosen time window, and can
 * export the plotted points to a text file. The constructor sets the window to the last 24 hours
 * and then calls GetData and BuildGraph, in that order. GetData converts the window to server time
 * and caches one historical trend table per client in _trendData. BuildGraph reads that cache and
 * turns each record into at most one line series, choosing the value getter by the record's
 * subsystem type and plotting in department time. Refresh clears the cache and repeats both steps.
 * Export reads the series back out of the chart and splits each series name at its first " - ".
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

using Xceed.Chart.Core;
using Xceed.Chart.Utilities;


namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Summary description for TrendGraphForm.
	/// </summary>
	public class TrendGraphForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button refreshButton;
		/// <summary>
		/// End of the query window, the picker labelled "To:"; its time is in department time until
		/// GetData converts it.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dateTimePicker2;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Start of the query window, the picker labelled "From:"; the constructor sets it to one
		/// day before the end picker.
		/// </summary>
		private System.Windows.Forms.DateTimePicker dateTimePicker1;
		private System.Windows.Forms.Label label1;
		private Xceed.Chart.ChartControl chartControl2;
		private System.Windows.Forms.Button exportButton;
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
	
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Connector used for every server call: trend and profile queries, and conversion between
		/// department time and server time.
		/// </summary>
		private ProXiConnector _pc = null;

		/// <summary>
		/// One entry per line to draw; each entry carries ClientID, Computer, SubsystemType,
		/// SubsystemName and IsCustom. Several entries may share one ClientID.
		/// </summary>
		private ArrayList _trendRecords;
		/// <summary>
		/// Cache keyed by ClientID; each value is a Hashtable that maps a server-time DateTime to a
		/// TrendData sample. BuildGraph reads only from this cache, so GetData must fill it first.
		/// </summary>
		private Hashtable _trendData = new Hashtable();
		/// <summary>
		/// ProfileData per ClientID, filled by GetData. Unlike _trendData, the refresh handler does
		/// not clear it, so existing entries are overwritten rather than removed.
		/// </summary>
		private Hashtable _profileData = new Hashtable();

		/// <summary>
		/// Server-time bounds of the most recent fetch, set by GetData from the pickers.
		/// </summary>
		private DateTime _from;
		private DateTime _to;

		/// <summary>
		/// Requires the connector and the record list before any fetch. The pickers must hold their
		/// values before GetData reads them, and GetData must run before BuildGraph, which looks up
		/// every record in _trendData.
		/// </summary>
		public TrendGraphForm(ProXiConnector pc, ArrayList trendGraphRecords)
		{
			InitializeComponent();
			
			_pc = pc;
			_trendRecords = trendGraphRecords;

			SetupContextMenus();

			// Default window is the last 24 hours. For example, if it is 10:00 now, the window
			// runs from 10:00 yesterday to 10:00 today.
			dateTimePicker2.Value = System.DateTime.Now;
			dateTimePicker1.Value = dateTimePicker2.Value.AddDays(-1);

			GetData();
			BuildGraph();

			ProXiUtil.ModifyFormTitle(this, pc);
		}

		/// <summary>
		/// Attaches a one-item right-click menu to the chart. Its handler matches the item by its
		/// text, so the caption here and the string in popupChart2 must stay identical.
		/// </summary>
		protected void SetupContextMenus()
		{
			ContextMenu cMenu = new ContextMenu();

			cMenu.MenuItems.Add("Copy to Clipboard", new System.EventHandler(popupChart2));
			chartControl2.ContextMenu = cMenu;
		}

		/// <summary>
		/// Dispatches on the clicked item's caption. The only action copies a 32-bit image of the
		/// chart, at its current on-screen size, to the clipboard.
		/// </summary>
		private void popupChart2(object sender, EventArgs e)
		{
			System.Windows.Forms.MenuItem menuItem = (System.Windows.Forms.MenuItem)sender;
			string str = menuItem.Text;
				
			if (str == "Copy to Clipboard")
			{
				chartControl2.ImageExport.CopyToClipboard(chartControl2.Size,System.Drawing.Imaging.PixelFormat.Format32bppRgb,false);
			}
		}

		/// <summary>
		/// Loads trend and profile data for every distinct ClientID in _trendRecords over the
		/// picker window. It adds to the caches without clearing them.
		/// </summary>
		protected void GetData()
		{
			_to = dateTimePicker2.Value;
			_from = dateTimePicker1.Value;

			// The pickers hold department time, while the server queries and the returned sample
			// keys are in server time. BuildGraph converts back with ServerToDepartmentTime.
			_to = _pc.DepartmentToServerTime(_to);
			_from = _pc.DepartmentToServerTime(_from); 

			foreach(TrendGraphRecord trgr in _trendRecords)
			{
				// Records that share a ClientID cause only one fetch; BuildGraph later draws each
				// of those records from the same table. Because of this skip, a refresh must clear
				// _trendData, or it would keep showing the old window.
				if (_trendData.ContainsKey(trgr.ClientID))
				{
					continue;
				}

				// Returns the samples for the whole window, keyed by sample time. BuildGraph
				// enumerates its keys as DateTime values and its values as TrendData.
				Hashtable t = _pc.GetHistoricalTrend(_from, _to, trgr.ClientID);
				_trendData[trgr.ClientID] = t;

				ArrayList list = new ArrayList();
				list.Add(trgr.ClientID);

				// GetProfile takes a list of client IDs, so a one-element list is built for each
				// client. Only the first result is kept; an empty result leaves no entry for that
				// client.
				ProfileData[] clientProfileData = _pc.GetProfile(list);
				if (clientProfileData.Length > 0)
				{
					_profileData[trgr.ClientID] = clientProfileData[0];
				}			
			}
		}

		/// <summary>
		/// Rebuilds every series from the cached data. Each record in _trendRecords yields at most
		/// one line, named "Computer - label", and its points are pairs of value and time in
		/// department time.
		/// </summary>
		protected void BuildGraph()
		{		
			ColorUtil cu = new ColorUtil();

			Chart chart2 = chartControl2.Charts[0];
			// Clearing first stops repeated builds from stacking duplicate series. The Y axis is
			// then pinned at 0 with an automatic maximum, so every metric is drawn from zero.
			chart2.Series.Clear();

			((AxisScaleValue)chart2.Axis(StandardAxis.PrimaryY).NumericScale).AutoMin = false;
			((AxisScaleValue)chart2.Axis(StandardAxis.PrimaryY).NumericScale).AutoMax = true;
			((AxisScaleValue)chart2.Axis(StandardAxis.PrimaryY).NumericScale).Min = 0;
			chartControl2.Labels[0].Text = "Trend Graph (Actual)";

			// X values are supplied as OLE Automation dates, so the axis uses a date-time scale.
			// It shows at most 8 ticks, labelled like "03/14 09:30", and no rounding to whole
			// ticks, so the axis spans exactly from the first point to the last.
			chart2.Axis(StandardAxis.PrimaryX).ScaleMode = Xceed.Chart.Core.AxisScaleMode.DateTime;
			((AxisScaleValue)chart2.Axis(StandardAxis.PrimaryX).DateTimeScale).MaxTickCount = 8;
			((AxisScaleValue)chart2.Axis(StandardAxis.PrimaryX).DateTimeScale).RoundToTickMax = false;
			((AxisScaleValue)chart2.Axis(StandardAxis.PrimaryX).DateTimeScale).RoundToTickMin = false;
			chart2.Axis(StandardAxis.PrimaryX).ValueFormatting.Format = Xceed.Chart.Utilities.ValueFormat.Custom;
			chart2.Axis(StandardAxis.PrimaryX).ValueFormatting.CustomFormat = "MM/dd HH:mm";

			chart2.Axis(StandardAxis.PrimaryX).StaggerTexts = true;


			// Record index, used only to pick each line's colour.
			int i = 0;
			foreach(TrendGraphRecord rec in  _trendRecords)
			{
				// The table cached by GetData for this record's client. The record's subsystem
				// type decides which field of each sample is plotted.
				Hashtable t = (Hashtable)_trendData[rec.ClientID];

				// Parallel arrays, so that the times and their samples can be sorted together.
				DateTime[] times = new DateTime[t.Count];
				TrendData[] trendData = new TrendData[t.Count];

				int j = 0;
				foreach(DateTime time in t.Keys)
				{
					TrendData td = (TrendData)t[time];
					// Converted back to department time so that the axis matches the picker
					// window.
					times[j] = _pc.ServerToDepartmentTime(time);
					trendData[j] = td;
					j++;
				}

				// Hashtable enumeration order is not defined, so the samples must be ordered by
				// time for the line to run left to right. Array.Sort with a second array moves
				// each sample along with its key; for example, times {12:00, 11:00} with samples
				// {B, A} become {11:00, 12:00} with {A, B}.
				Array.Sort(times, trendData);

				// This test and the six that follow are independent ifs; the tests from
				// LAN_LATENCY onward form a single else-if chain. A record whose type matches one
				// of these seven is still tested against that chain.
				if (rec.SubsystemType.Equals(SubsystemType.CPU.ToString()))
				{
					LineSeries cpuLineSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					cpuLineSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					cpuLineSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					cpuLineSeries.LineBorder.Color = cu.GetStandardColor(i);

					cpuLineSeries.Name = rec.Computer + " - CPU";
					cpuLineSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						// The getter returns the average as a string; parsing happens below.
						string str = td.GetCpuUtilizationAverage();
						try
						{ 
							// Parsed with the invariant culture, so '.' is the decimal point, then
							// rounded to two places; for example, "37.6181" becomes 37.62. A null,
							// empty or non-numeric string throws, the catch drops just that point,
							// and the series may end up with fewer points than times.
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							// The arguments are the Y value, the X position as an OA date, and a
							// label holding the hour alone; a sample at 14:30 gets the label "14".
							cpuLineSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
						}
						catch (Exception) {}
					}

					// Makes the chart place points by their X values (the times) rather than by
					// their index, so uneven gaps between samples show as real time gaps.
					cpuLineSeries.UseXValues = true;
				}

				// Handle, thread, disk, SNMP, ICMP, session and LAN latency series pass
				// SubsystemName to the getter to select one item within the sample, and they show
				// that name in brackets.
				if (rec.SubsystemType.Equals(SubsystemType.HANDLE.ToString()))
				{
					LineSeries hdlSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					hdlSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					hdlSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					hdlSeries.LineBorder.Color = cu.GetStandardColor(i);

					hdlSeries.Name = rec.Computer + " - Handles [" + rec.SubsystemName + "]";
					hdlSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;

					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetHandleUtilizationAverage(rec.SubsystemName);        
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							hdlSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					hdlSeries.UseXValues = true;
				}

				// Thread count for the named item; the plotting steps are the same as in the CPU
				// branch.
				if (rec.SubsystemType.Equals(SubsystemType.THREAD.ToString()))
				{
					LineSeries thdSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					thdSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					thdSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					thdSeries.LineBorder.Color = cu.GetStandardColor(i);

					thdSeries.Name = rec.Computer + " - Threads [" + rec.SubsystemName + "]";
					thdSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;

					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetThreadUtilizationAverage(rec.SubsystemName);		
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							thdSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					thdSeries.UseXValues = true;
				}

				// Disk usage percentage for the named disk.
				if (rec.SubsystemType.Equals(SubsystemType.DISK.ToString()))
				{
					LineSeries discSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					discSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					discSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					discSeries.LineBorder.Color = cu.GetStandardColor(i);

					discSeries.Name = rec.Computer + " - Disk Space [" + rec.SubsystemName + "]";
					discSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;

					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetDiskPercentAverage(rec.SubsystemName);
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							discSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					discSeries.UseXValues = true;
				}

				// SNMP packet values for the named item. This getter's name has no "Average" in
				// it.
				if (rec.SubsystemType.Equals(SubsystemType.SNMP.ToString()))
				{
					LineSeries snmpSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					snmpSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					snmpSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					snmpSeries.LineBorder.Color = cu.GetStandardColor(i);

					snmpSeries.Name = rec.Computer + " - SNMP [" + rec.SubsystemName + "]";
					snmpSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetSnmpPackets(rec.SubsystemName);
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							snmpSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
                        }
						catch (Exception) {}
					}

					snmpSeries.UseXValues = true;
				}

				// ICMP ping data for the named target.
				if (rec.SubsystemType.Equals(SubsystemType.ICMP.ToString()))
				{
					LineSeries networkSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					networkSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					networkSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					networkSeries.LineBorder.Color = cu.GetStandardColor(i);

					networkSeries.Name = rec.Computer + " - ICMP Ping [" + rec.SubsystemName + "]";
					networkSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetIcmpDataAverage(rec.SubsystemName);
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							networkSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					networkSeries.UseXValues = true;
				}

				// Session averages for the named item.
				if (rec.SubsystemType.Equals(SubsystemType.TERMINAL_SESSIONS.ToString()))
				{
					LineSeries termSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					termSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					termSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					termSeries.LineBorder.Color = cu.GetStandardColor(i);

					termSeries.Name = rec.Computer + " - Sessions [" + rec.SubsystemName + "]";
					termSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetSessionsAverage(rec.SubsystemName);
						try
						{ 
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							termSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
						}
						catch (Exception) {}
					}

					termSeries.UseXValues = true;
				}

				// From here on, at most one branch runs per record. A record whose type matches
				// none of them, and is not custom, adds no series, though i still advances.
				if (rec.SubsystemType.Equals(SubsystemType.LAN_LATENCY.ToString()))
				{
					LineSeries lanSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					lanSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					lanSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					lanSeries.LineBorder.Color = cu.GetStandardColor(i);

					lanSeries.Name = rec.Computer + " - LAN Latency [" + rec.SubsystemName + "]";
					lanSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;

					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetLANPingAverage(rec.SubsystemName);
						try
						{ 
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							lanSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
						}
						catch (Exception) {}
					}

					lanSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.CALLS_PER_SEC.ToString()))
				{
					// CALLS_PER_SEC records are labelled and read as context switches per second.
					LineSeries callSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					callSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					callSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					callSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					callSeries.LineBorder.Color = cu.GetStandardColor(i);

					callSeries.Name = rec.Computer + " - Context Switches/sec";
					callSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetContextSwitchesAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							callSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					callSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.DISK_TIME_PERCENT.ToString()))
				{
					// Disk time percentage for the whole machine; SubsystemName is neither passed
					// nor shown.
					LineSeries diskTimeSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					diskTimeSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					diskTimeSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					diskTimeSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					diskTimeSeries.LineBorder.Color = cu.GetStandardColor(i);

					diskTimeSeries.Name = rec.Computer + " - % Disk Time";
					diskTimeSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetDiskTimePercentAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							diskTimeSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					diskTimeSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.IOPS_READ.ToString()))
				{
					// Read throughput, labelled in bps.
					LineSeries ioSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					ioSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					ioSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					ioSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					ioSeries.LineBorder.Color = cu.GetStandardColor(i);

					ioSeries.Name = rec.Computer + " - I/O Reads (bps)";
					ioSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetIOReadBpsAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							ioSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					ioSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.IOPS_WRITE.ToString()))
				{
					// Write throughput, read through GetIOWriteAverage.
					LineSeries iwSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					iwSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					iwSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					iwSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					iwSeries.LineBorder.Color = cu.GetStandardColor(i);

					iwSeries.Name = rec.Computer + " - I/O Writes (bps)";
					iwSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetIOWriteAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							iwSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					iwSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.MEMORY.ToString()) && rec.SubsystemName.Equals("PHYS"))
				{
					// MEMORY records go to a branch chosen by SubsystemName: "PHYS", "VIRT" or
					// "SWAP". A MEMORY record with any other name matches none of these branches.
					LineSeries memSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					memSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					memSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					memSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					memSeries.LineBorder.Color = cu.GetStandardColor(i);

					memSeries.Name = rec.Computer + " - % Physical Memory";
					memSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetPhysicalMemoryPercentAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							memSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					memSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.MEMORY.ToString()) && rec.SubsystemName.Equals("VIRT"))
				{
					// Virtual memory percentage for the "VIRT" memory record.
					LineSeries memSeries2 = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					memSeries2.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					memSeries2.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					memSeries2.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					memSeries2.LineBorder.Color = cu.GetStandardColor(i);

					memSeries2.Name = rec.Computer + " - % Virtual Memory";
					memSeries2.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetVirtualMemoryPercentAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							memSeries2.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					memSeries2.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.URL.ToString()))
				{
					// The label is the subsystem name alone, with no type prefix, and the same
					// name selects the data inside the sample.
					LineSeries urlSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					urlSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					urlSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					urlSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					urlSeries.LineBorder.Color = cu.GetStandardColor(i);

					urlSeries.Name = rec.Computer + " - " + rec.SubsystemName;
					urlSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetUrlDataAverage(rec.SubsystemName);
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							urlSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					urlSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.MEMORY.ToString()) && rec.SubsystemName.Equals("SWAP"))
				{
					// Swap memory percentage for the "SWAP" memory record.
					LineSeries swapSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					swapSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					swapSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					swapSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					swapSeries.LineBorder.Color = cu.GetStandardColor(i);

					swapSeries.Name = rec.Computer + " - % Swap Memory";
					swapSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetSwapMemoryPercentAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							swapSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					swapSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.PAGE_FAULTS.ToString()))
				{
					// Page fault average for the whole machine.
					LineSeries faultSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					faultSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					faultSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					faultSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					faultSeries.LineBorder.Color = cu.GetStandardColor(i);

					faultSeries.Name = rec.Computer + " - Page Faults";
					faultSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetPageFaultAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							faultSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					faultSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.RUNNING_PROCESSES.ToString()))
				{
					// Average count of running processes.
					LineSeries procSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					procSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					procSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					procSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					procSeries.LineBorder.Color = cu.GetStandardColor(i);

					procSeries.Name = rec.Computer + " - # Running Processes";
					procSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetProcessesCountAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							procSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					procSeries.UseXValues = true;
				}
				else if (rec.SubsystemType.Equals(SubsystemType.PING.ToString()))
				{
					// PING records plot the WAN round-trip average, labelled in milliseconds.
					LineSeries pingSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
					pingSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					pingSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
					pingSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
					pingSeries.LineBorder.Color = cu.GetStandardColor(i);

					pingSeries.Name = rec.Computer + " - Network Latency (ms)";
					pingSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;
				
					for (int j2 = 0; j2 < times.Length; j2++)
					{
						TrendData td = trendData[j2];
						string str = td.GetWanRoundTripAverage();
						try
						{
							double val = Math.Round(double.Parse(str, System.Globalization.NumberFormatInfo.InvariantInfo), 2);
							pingSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
					}
						catch (Exception) {}
					}

					pingSeries.UseXValues = true;
				}
				else if (rec.IsCustom)
				{
					// For custom records, SubsystemType holds an integer code that is cast to
					// SubsystemType. If parsing fails, the outer catch logs the error, and no
					// series is created because Series.Add comes after the parse.
					try
					{
						SubsystemType st = (SubsystemType)int.Parse(rec.SubsystemType);

						LineSeries customSeries = (LineSeries)chart2.Series.Add(Xceed.Chart.Core.SeriesType.Line);
						customSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
						customSeries.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.LabelWhenPoints;
						customSeries.MultiLineMode = Xceed.Chart.Core.MultiLineMode.Simple;
						customSeries.LineBorder.Color = cu.GetStandardColor(i);

						customSeries.Name = rec.Computer + " - " + rec.SubsystemName;
						customSeries.LineStyle = Xceed.Chart.Core.LineSeriesStyle.Normal;

						for (int j2 = 0; j2 < times.Length; j2++)
						{
							TrendData td = trendData[j2];
							string str = td.GetCustomAverage(st, rec.SubsystemName);
							try
							{ 
								double val2 = 0;
								// Unlike the other branches, this uses TryParse with the current
								// culture, not the invariant one. A value that does not parse is
								// skipped without an exception.
								if (double.TryParse(str, out val2))
								{
									double val = Math.Round(val2, 2);
									customSeries.AddXY(val, times[j2].ToOADate(), "" + times[j2].Hour); 
								}
							}
							catch (Exception) {}
						}

						customSeries.UseXValues = true;
					}
					catch (Exception ex) 
					{ 
						// The failure is only logged; the other records are still drawn.
						ProXiUtil.Print(ex);
					}
				}

				// Advanced for every record, matched or not, so a line's colour depends on the
				// record's position. For example, if record 1 draws nothing, record 2 still uses
				// colour 2.
				i++;
			}
		}

		/// <summary>
		/// Rebuilds the series from the cache and repaints. It does not fetch anything, so callers
		/// must run GetData first when the window changes.
		/// </summary>
		private void RefreshGraphs()
		{
			BuildGraph();
			chartControl2.Refresh();
		}

		/// <summary>
		/// Reloads every client over the current picker window. A wait cursor is shown while the
		/// server calls run.
		/// </summary>
		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			Cursor = System.Windows.Forms.Cursors.WaitCursor;
			// Required because GetData skips any ClientID already cached; without this, the old
			// data would be redrawn.
			_trendData.Clear();
			GetData();
			RefreshGraphs();
			Cursor = System.Windows.Forms.Cursors.Default;
		}


		/// <summary>
		/// Writes one line per plotted point: computer, label, time and value, separated by tabs
		/// and ending in CRLF. Any error, including a file write error, is shown in a dialog
		/// instead of being thrown.
		/// </summary>
		private void exportButton_Click(object sender, System.EventArgs e)
		{
			try 
			{
				saveFileDialog1.Title = "Save Alarm As...";
				// The filter offers the .csv extension, but the fields are separated by tabs, not
				// commas.
				saveFileDialog1.Filter = "Tab Delimited (*.csv)|*.csv";

				System.Windows.Forms.DialogResult res = saveFileDialog1.ShowDialog();
				if (res != System.Windows.Forms.DialogResult.OK)        
					return;

				string str = saveFileDialog1.FileName;

				System.Text.StringBuilder sb = new System.Text.StringBuilder();

				Chart chart2 = chartControl2.Charts[0];
				// Data is read from the chart, not from _trendData, so the export holds exactly
				// the points that were plotted; points dropped during parsing do not appear.
				foreach(Series series in chart2.Series)
				{
					if (series is LineSeries)
					{
						LineSeries lSeries = (LineSeries)series;
					
						string name = lSeries.Name;
						// Relies on the series name format "Computer - label" set in BuildGraph.
						// For example, "SRV1 - Handles [x]" splits into "SRV1" and "Handles [x]".
						int i = name.IndexOf(" - ");
						string computerName = name.Substring(0, i);
						string subsystemName = name.Substring(i+3);

						// Values and XValues share indices because AddXY appended each pair
						// together.
						for (int j = 0; j < series.Values.Count; j++)
						{
							string val = series.Values[j].ToString();
							// Turns the OA date back into a DateTime, already in department time,
							// and formats it with the current culture's default format.
							string time = DateTime.FromOADate((double)lSeries.XValues[j]).ToString();
							sb.Append(computerName).Append("\t").Append(subsystemName).Append("\t").Append(time).Append("\t").Append(val).Append("\r\n");

						}
					}
				}
	
				// Replaces any existing file at the chosen path.
				System.IO.File.WriteAllText(str, sb.ToString());

			}
			catch (Exception ex) 
			{
				// The message names the export, and the exception is passed to the dialog.
				ProXiUtil.ErrorDialog(this, "Error Exporting Data", ex);
			}
		}


		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Designer components are disposed only on an explicit Dispose, not during
			// finalization.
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TrendGraphForm));
			this.panel1 = new System.Windows.Forms.Panel();
			this.exportButton = new System.Windows.Forms.Button();
			this.refreshButton = new System.Windows.Forms.Button();
			this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
			this.label2 = new System.Windows.Forms.Label();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.label1 = new System.Windows.Forms.Label();
			this.chartControl2 = new Xceed.Chart.ChartControl();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.exportButton);
			this.panel1.Controls.Add(this.refreshButton);
			this.panel1.Controls.Add(this.dateTimePicker2);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.dateTimePicker1);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(763, 37);
			this.panel1.TabIndex = 0;
			// 
			// exportButton
			// 
			this.exportButton.Cursor = System.Windows.Forms.Cursors.Default;
			this.exportButton.Location = new System.Drawing.Point(676, 7);
			this.exportButton.Name = "exportButton";
			this.exportButton.Size = new System.Drawing.Size(75, 23);
			this.exportButton.TabIndex = 5;
			this.exportButton.Text = "&Export";
			this.exportButton.UseVisualStyleBackColor = true;
			this.exportButton.Click += new System.EventHandler(this.exportButton_Click);
			// 
			// refreshButton
			// 
			this.refreshButton.Cursor = System.Windows.Forms.Cursors.Default;
			this.refreshButton.Location = new System.Drawing.Point(525, 7);
			this.refreshButton.Name = "refreshButton";
			this.refreshButton.Size = new System.Drawing.Size(75, 23);
			this.refreshButton.TabIndex = 4;
			this.refreshButton.Text = "&Refresh";
			this.refreshButton.UseVisualStyleBackColor = true;
			this.refreshButton.Click += new System.EventHandler(this.refreshButton_Click);
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.Location = new System.Drawing.Point(306, 8);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.Size = new System.Drawing.Size(200, 20);
			this.dateTimePicker2.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(277, 12);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(23, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "To:";
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.Location = new System.Drawing.Point(51, 8);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(200, 20);
			this.dateTimePicker1.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "From:";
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
			this.chartControl2.Location = new System.Drawing.Point(0, 37);
			this.chartControl2.Name = "chartControl2";
			this.chartControl2.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("chartControl2.Settings")));
			this.chartControl2.Size = new System.Drawing.Size(763, 458);
			this.chartControl2.TabIndex = 2;
			this.chartControl2.Text = "chartControl2";
			this.chartControl2.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("chartControl2.Watermarks")));
			// 
			// TrendGraphForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(763, 495);
			this.Controls.Add(this.chartControl2);
			this.Controls.Add(this.panel1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "TrendGraphForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Trend Graph";
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
