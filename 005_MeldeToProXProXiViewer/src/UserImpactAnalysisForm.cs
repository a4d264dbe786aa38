/*
 * Plots, for one device, several load percentages against a count, over a window that ends when
 * the graph is built and reaches _daysBack days back. BuildGraph converts the window to server
 * time and fetches one count-to-average table per metric from the connector. It draws each table
 * as a line sorted by count on a fixed 0 to 100 Y axis. The toolbar tools set the window to one,
 * three or seven days and rebuild the chart. The constructor stores the device, label and filter
 * that every rebuild reuses.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Chart;
using Xceed.Chart.Core;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Shows for one device how the load metrics follow a count, such as the number of processes
	/// or of active user sessions: the count is on X and each metric's hourly average on Y, over the
	/// last _daysBack days ending when the graph is built.
	/// </summary>
	public class UserImpactAnalysisForm : System.Windows.Forms.Form
	{
		private Panel bottomPanel;
		private Xceed.Chart.ChartControl chartControl1;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar1;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool a24hCheckTool;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool a3dCheckTool;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool a7dCheckTool;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;
		private string _device;
		private string _computer;
		private SubsystemType _type;
		private string _label;
		private string _instanceFilter;
		private string _helpUrl;
		/// <summary>
		/// One day by default, which matches the 24-hrs tool being checked at start.
		/// </summary>
		private int _daysBack = 1;

		// The metrics drawn against the count, all percentages so they share one Y scale.
		private static SubsystemType[] IMPACT_TYPES = { SubsystemType.CPU, SubsystemType.Memory, SubsystemType.Memory, SubsystemType.DiskTimePercent };
		/// <summary>
		/// Parallel to IMPACT_TYPES and IMPACT_LABELS: entry i of each picks and names series i.
		/// The two Memory entries differ only by name.
		/// </summary>
		private static string[] IMPACT_NAMES = { SubsystemName.OverallCpu, SubsystemName.PhysicalMemory, SubsystemName.VirtualMemory, string.Empty };
		private static string[] IMPACT_LABELS = { "CPU", "Physical Memory", "Virtual Memory", "Disk Time" };

		public UserImpactAnalysisForm(ProXiConnector pc, string device, string title, SubsystemType type, string label, string instanceFilter, string helpUrl)
		{
			InitializeComponent();

			_pc = pc;
			_device = device;
			_type = type;
			_label = label;
			_instanceFilter = instanceFilter;
			_helpUrl = helpUrl;
			// The computer name feeds both the window title and the chart heading.
			_computer = _pc.GetClientName(device);

			Text = title + _computer;

			SetupContextMenus();
			BuildGraph();

			ProXiUtil.ModifyFormTitle(this, pc);
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		protected void SetupContextMenus()
		{
			ContextMenu chartContextMenu = new ContextMenu();
			chartContextMenu.MenuItems.Add("Copy to Clipboard", new EventHandler(popupChart1));
			chartControl1.ContextMenu = chartContextMenu;
		}

		private void popupChart1(object sender, EventArgs e)
		{
			MenuItem item = (MenuItem)sender;
			// The item is matched by its text, so the menu label and this check must stay the
			// same.
			if (item.Text == "Copy to Clipboard")
			{
				chartControl1.ImageExport.CopyToClipboard(chartControl1.Size, System.Drawing.Imaging.PixelFormat.Format32bppRgb, false);
			}
		}

		protected void BuildGraph()
		{
			DateTime to = DateTime.Now;
			DateTime from = to.AddDays(-_daysBack);
			// The window is computed on the local clock, and each end is then converted to server
			// time for the query.
			to = _pc.LocalToServerTime(to);
			from = _pc.LocalToServerTime(from);

			// One table per metric, each mapping a rounded count to the metric's average at it.
			Hashtable[] data = _pc.GetSyncedTrendStats(_type, _instanceFilter, IMPACT_TYPES, IMPACT_NAMES, from, to, _device);

			Chart chart = chartControl1.Charts[0];
			chart.Series.Clear();

			// A fixed 0 to 100 scale keeps the metrics comparable and stops the axis from
			// rescaling between windows.
			chart.Axis(StandardAxis.PrimaryY).NumericScale.AutoMin = false;
			chart.Axis(StandardAxis.PrimaryY).NumericScale.AutoMax = false;
			chart.Axis(StandardAxis.PrimaryY).NumericScale.Min = 0;
			chart.Axis(StandardAxis.PrimaryY).NumericScale.Max = 100;
			chart.Axis(StandardAxis.PrimaryY).Title = "%";
			chart.Axis(StandardAxis.PrimaryX).ScaleMode = AxisScaleMode.Numeric;
			chart.Axis(StandardAxis.PrimaryX).Title = _label;
			chartControl1.Labels[0].Text = _computer + " - " + _label;

			ColorUtil cu = new ColorUtil();
			int maxCount = 0;
			for (int i = 0; i < data.Length; i++)
			{
				// Keys are copied into an int array and values cast to double, so each table must
				// map ints to doubles.
				int[] counts = new int[data[i].Count];
				double[] values = new double[data[i].Count];
				data[i].Keys.CopyTo(counts, 0);
				for (int j = 0; j < counts.Length; j++)
				{
					// Averages are kept to two decimals, so 42.3456 becomes 42.35. maxCount tracks
					// the largest count over all metrics for the tick choice below.
					values[j] = Math.Round((double)data[i][counts[j]], 2);
					if (counts[j] > maxCount) maxCount = counts[j];
				}
				// Sorted by count so the line runs from left to right.
				Array.Sort(counts, values);

				LineSeries line = (LineSeries)chart.Series.Add(SeriesType.Line);
				line.DataLabels.Mode = DataLabelsMode.None;
				line.LineStyle = LineSeriesStyle.Line;
				// Each line's color is picked by its metric position i.
				line.LineBorder.Color = cu.GetStandardColor(i);
				line.Name = IMPACT_LABELS[i];
				for (int j = 0; j < counts.Length; j++)
				{
					line.AddXY(values[j], counts[j]);
				}
				line.UseXValues = true;
			}

			// Small counts get a tick at every whole number.
			if (maxCount < 10)
			{
				// For example, a largest count of 6 gives a tick at each whole count. From 10
				// upward the chart picks its own step.
				chart.Axis(StandardAxis.PrimaryX).NumericScale.MajorTickMode = MajorTickModeNumeric.CustomStep;
				chart.Axis(StandardAxis.PrimaryX).NumericScale.CustomStep = 1;
			}
			else
			{
				chart.Axis(StandardAxis.PrimaryX).NumericScale.MajorTickMode = MajorTickModeNumeric.Automatic;
			}

			chartControl1.Refresh();
		}

		private void a24hCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			SetDaysBack(1);
		}

		private void a3dCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			SetDaysBack(3);
		}

		private void a7dCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			SetDaysBack(7);
		}

		// The three tools act as a radio group.
		private void SetDaysBack(int days)
		{
			a24hCheckTool.Checked = days == 1;
			a3dCheckTool.Checked = days == 3;
			a7dCheckTool.Checked = days == 7;
			_daysBack = days;
			BuildGraph();
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// HelpForm.GetInstance supplies the viewer, which is handed the help URL given to the
			// constructor.
			HelpForm viewer = HelpForm.GetInstance();
			viewer.ShowHelp(this, _helpUrl);
		}

		/// <summary>
		/// The chart and the help link share the panel that fills the area below the toolbar. The
		/// link is anchored to the top right over the chart.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.chartControl1 = new Xceed.Chart.ChartControl();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.smartToolBar1 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.a24hCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("24-hrs");
			this.a3dCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("3-days");
			this.a7dCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("7-days");
			this.bottomPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.linkLabel1);
			this.bottomPanel.Controls.Add(this.chartControl1);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bottomPanel.Location = new System.Drawing.Point(0, 26);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(919, 455);
			this.bottomPanel.TabIndex = 1;
			// 
			// chartControl1
			// 
			this.chartControl1.BackColor = System.Drawing.SystemColors.Control;
			this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartControl1.Location = new System.Drawing.Point(0, 0);
			this.chartControl1.Name = "chartControl1";
			this.chartControl1.Size = new System.Drawing.Size(919, 455);
			this.chartControl1.TabIndex = 0;
			this.chartControl1.Text = "chartControl1";
			// 
			// linkLabel1
			// 
			this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(879, 6);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 1;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// smartToolBar1
			// 
			this.smartToolBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.a24hCheckTool,
            this.a3dCheckTool,
            this.a7dCheckTool});
			this.smartToolBar1.Location = new System.Drawing.Point(0, 0);
			this.smartToolBar1.Name = "smartToolBar1";
			this.smartToolBar1.Size = new System.Drawing.Size(919, 26);
			this.smartToolBar1.TabIndex = 0;
			this.smartToolBar1.Text = "smartToolBar1";
			this.smartToolBar1.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2003;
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
			// UserImpactAnalysisForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(919, 481);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.smartToolBar1);
			this.Name = "UserImpactAnalysisForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Impact Analysis...";
			this.bottomPanel.ResumeLayout(false);
			this.bottomPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
