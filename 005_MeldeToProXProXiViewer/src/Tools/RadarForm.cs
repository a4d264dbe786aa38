/*
 * Shows client issue counts as three radar charts and two pie charts in a tool window, using Xceed
 * Chart controls. InitializeComponent loads each chart's styling from the form's resources and
 * leaves every chart hidden. RefreshRadar then rebuilds the series on all five charts from the
 * counts passed in and shows each chart. Each radar pairs a green reference polygon, set at the
 * largest count on every spoke, with a red filled polygon of the actual counts, so the red shape
 * shows which category dominates. Closing the form only hides it, so the same instance can be
 * refreshed and shown again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Xceed.Chart.Core;
using Xceed.Chart.Standard;
using Xceed.Chart.GraphicsCore;
using Xceed.Chart.Utilities;

namespace MeldeTo.ProX.ProXiViewer.Tools
{
	public class RadarForm
       : System.Windows.Forms.Form
	{
		/// <summary>
		/// InitializeComponent never assigns this container, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;
		/// <summary>
		/// Environment radar (application, profile, other), placed below rtChartControl in the
		/// middle column.
		/// </summary>
		private Xceed.Chart.ChartControl envChartControl;
		/// <summary>
		/// Runtime radar (CPU, memory, disk, other, crash), in the top middle of the window.
		/// </summary>
		private Xceed.Chart.ChartControl rtChartControl;
		/// <summary>
		/// Summary radar across the five issue categories; the 432x432 square on the left side.
		/// </summary>
		private Xceed.Chart.ChartControl overviewChartControl;
		/// <summary>
		/// Runtime normal-versus-alarm pie, at the top of the right column.
		/// </summary>
		private Xceed.Chart.ChartControl rtPieChartControl;
		/// <summary>
		/// Environment normal-versus-alarm pie, below rtPieChartControl.
		/// </summary>
		private Xceed.Chart.ChartControl envPieChartControl;

		public RadarForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RadarForm));
			this.envChartControl = new Xceed.Chart.ChartControl();
			this.rtChartControl = new Xceed.Chart.ChartControl();
			this.overviewChartControl = new Xceed.Chart.ChartControl();
			this.rtPieChartControl = new Xceed.Chart.ChartControl();
			this.envPieChartControl = new Xceed.Chart.ChartControl();
			this.SuspendLayout();
			// 
			// envChartControl
			// 
			this.envChartControl.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.envChartControl.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("envChartControl.Background")));
			this.envChartControl.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("envChartControl.Charts")));
			this.envChartControl.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("envChartControl.InteractivityOperations")));
			this.envChartControl.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("envChartControl.Labels")));
			this.envChartControl.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("envChartControl.Legends")));
			this.envChartControl.Location = new System.Drawing.Point(456, 224);
			this.envChartControl.Name = "envChartControl";
			this.envChartControl.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("envChartControl.Settings")));
			this.envChartControl.Size = new System.Drawing.Size(280, 216);
			this.envChartControl.TabIndex = 7;
			this.envChartControl.Visible = false;
			this.envChartControl.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("envChartControl.Watermarks")));
			// 
			// rtChartControl
			// 
			this.rtChartControl.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.rtChartControl.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("rtChartControl.Background")));
			this.rtChartControl.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("rtChartControl.Charts")));
			this.rtChartControl.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("rtChartControl.InteractivityOperations")));
			this.rtChartControl.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("rtChartControl.Labels")));
			this.rtChartControl.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("rtChartControl.Legends")));
			this.rtChartControl.Location = new System.Drawing.Point(456, 8);
			this.rtChartControl.Name = "rtChartControl";
			this.rtChartControl.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("rtChartControl.Settings")));
			this.rtChartControl.Size = new System.Drawing.Size(280, 219);
			this.rtChartControl.TabIndex = 6;
			this.rtChartControl.Visible = false;
			this.rtChartControl.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("rtChartControl.Watermarks")));
			// 
			// overviewChartControl
			// 
			this.overviewChartControl.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.overviewChartControl.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("overviewChartControl.Background")));
			this.overviewChartControl.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("overviewChartControl.Charts")));
			this.overviewChartControl.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("overviewChartControl.InteractivityOperations")));
			this.overviewChartControl.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("overviewChartControl.Labels")));
			this.overviewChartControl.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("overviewChartControl.Legends")));
			this.overviewChartControl.Location = new System.Drawing.Point(8, 8);
			this.overviewChartControl.Name = "overviewChartControl";
			this.overviewChartControl.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("overviewChartControl.Settings")));
			this.overviewChartControl.Size = new System.Drawing.Size(432, 432);
			this.overviewChartControl.TabIndex = 5;
			this.overviewChartControl.Visible = false;
			this.overviewChartControl.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("overviewChartControl.Watermarks")));
			// 
			// rtPieChartControl
			// 
			this.rtPieChartControl.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.rtPieChartControl.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("rtPieChartControl.Background")));
			this.rtPieChartControl.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("rtPieChartControl.Charts")));
			this.rtPieChartControl.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("rtPieChartControl.InteractivityOperations")));
			this.rtPieChartControl.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("rtPieChartControl.Labels")));
			this.rtPieChartControl.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("rtPieChartControl.Legends")));
			this.rtPieChartControl.Location = new System.Drawing.Point(728, 8);
			this.rtPieChartControl.Name = "rtPieChartControl";
			this.rtPieChartControl.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("rtPieChartControl.Settings")));
			this.rtPieChartControl.Size = new System.Drawing.Size(240, 218);
			this.rtPieChartControl.TabIndex = 8;
			this.rtPieChartControl.Visible = false;
			this.rtPieChartControl.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("rtPieChartControl.Watermarks")));
			// 
			// envPieChartControl
			// 
			this.envPieChartControl.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.envPieChartControl.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("envPieChartControl.Background")));
			this.envPieChartControl.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("envPieChartControl.Charts")));
			this.envPieChartControl.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("envPieChartControl.InteractivityOperations")));
			this.envPieChartControl.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("envPieChartControl.Labels")));
			this.envPieChartControl.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("envPieChartControl.Legends")));
			this.envPieChartControl.Location = new System.Drawing.Point(728, 224);
			this.envPieChartControl.Name = "envPieChartControl";
			this.envPieChartControl.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("envPieChartControl.Settings")));
			this.envPieChartControl.Size = new System.Drawing.Size(240, 218);
			this.envPieChartControl.TabIndex = 9;
			this.envPieChartControl.Visible = false;
			this.envPieChartControl.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("envPieChartControl.Watermarks")));
			// 
			// RadarForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(976, 448);
			this.Controls.Add(this.envChartControl);
			this.Controls.Add(this.rtChartControl);
			this.Controls.Add(this.overviewChartControl);
			this.Controls.Add(this.rtPieChartControl);
			this.Controls.Add(this.envPieChartControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.Name = "RadarForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Issues Radar...";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.RadarForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Each chart's series are cleared before new ones are added, so repeated calls replace the
		/// data rather than stacking series. Every chart is made visible and repainted at the end
		/// of its block.
		/// </summary>
		public void RefreshRadar(
			int online,
			int offline,
			ArrayList onlineClients,
			ArrayList offlineClients,
			int rebooted,
			int notrebooted,
			ArrayList rebootedClients,
			ArrayList notrebootedClients,
			int latencyok,
			int latencyalarm,
			ArrayList latencyokClients,
			ArrayList latencyalarmClients,
			int rtok,
			int rtalarm,
			ArrayList rtokClients,
			ArrayList rtalarmClients,
			int envok,
			int envalarm,
			ArrayList envokClients,
			ArrayList envalarmClients,
			int app,
			int profile,
			int envother,
			int crash,
			int cpu,
			int mem,
			int disk,
			int temp,
			int rtother)
		{

			// Get a reference to the first chart in the collection.
			Xceed.Chart.Core.Chart chart = this.overviewChartControl.Charts[0];

			// Style the chart's axes to simpler, more elegant axes.
			chart.Axis(Xceed.Chart.Core.StandardAxis.Radar).MajorGridLine.Pattern = Xceed.Chart.GraphicsCore.LinePattern.Dot;

			// Set the depth, width, and height of the chart.
			chart.Depth = 20f;
			chart.Width = 70f;
			chart.Height = 70f;

			// Clear the default Radar series in the chart.
			chart.Series.Clear();

			// Create a RadarSeries series and add it to the chart's series
			Xceed.Chart.Core.RadarSeries series1 = chart.Series.Add(Xceed.Chart.Core.SeriesType.Radar) as Xceed.Chart.Core.RadarSeries;
			series1.Name = "Series 1";
			series1.Markers.FillEffect.SetSolidColor( System.Drawing.Color.LightGreen );

			// The reference radius is the largest alarm count. For example, offline=3,
			// latencyalarm=7, rtalarm=2, envalarm=0 and rebooted=5 give 7, so the green pentagon
			// sits at 7 on every spoke. If all counts are zero it becomes 1, so the reference
			// polygon still has a nonzero size.
			int maxvalue = offline;
			maxvalue = Math.Max(maxvalue, latencyalarm);
			maxvalue = Math.Max(maxvalue, rtalarm);
			maxvalue = Math.Max(maxvalue, envalarm);
			maxvalue = Math.Max(maxvalue, rebooted);
			if (maxvalue==0) maxvalue=1;

			// One value per spoke. This count must equal the number of values in series2 and the
			// number of radar labels, or the polygons and labels no longer line up.
			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			// Data labels are hidden on the reference polygon, so only the real counts in series2
			// are labelled.
			series1.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.None;
			series1.RadarBorder.Color = System.Drawing.Color.LightGreen;

			// Create a RadarSeries series and add it to the chart's series
			Xceed.Chart.Core.RadarSeries series2 = chart.Series.Add(Xceed.Chart.Core.SeriesType.Radar) as Xceed.Chart.Core.RadarSeries;
			series2.Name = "Series 2";

			// The red series is a filled polygon at 20% transparency, so the green reference
			// outline stays visible.
			series2.Style = Xceed.Chart.Core.RadarStyle.PolygonArea;
			series2.RadarFillEffect.SetSolidColor(System.Drawing.Color.Red);
			series2.RadarFillEffect.SetTransparencyPercent(20f);
			series2.RadarBorder.Width = 3;

			// Add the alarm counts to the second RadarSeries series.
			series2.Values.Add(offline);
			// Values go onto the spokes in this order: offline, latency, rebooted, environment,
			// runtime. The labels added below must follow the same order.
			series2.Values.Add(latencyalarm);
			series2.Values.Add(rebooted);
			series2.Values.Add(envalarm);
			series2.Values.Add(rtalarm);
			series2.RadarBorder.Color = System.Drawing.Color.Red;
			series2.Markers.FillEffect.SetSolidColor( System.Drawing.Color.Red );

			// Get a reference to the chart's RadarAxis.
			Xceed.Chart.Core.RadarAxis radarAxis = (Xceed.Chart.Core.RadarAxis)chart.Axis(Xceed.Chart.Core.StandardAxis.Radar);

			// Add axes labels to the RadarAxis.
			radarAxis.RadarLabels.Clear();
			radarAxis.RadarLabels.Add("Offline");
			radarAxis.RadarLabels.Add("Latency");
			radarAxis.RadarLabels.Add("Rebooted");
			radarAxis.RadarLabels.Add("Environment");
			radarAxis.RadarLabels.Add("Runtime");

			// Change the radial axis' minor ticks to simpler marks.
			radarAxis.MinorTickLength = 1;

			// The designer leaves the chart hidden, so the first refresh is what makes it appear.
			this.overviewChartControl.Visible = true;
			this.overviewChartControl.Refresh();


			chart = this.rtChartControl.Charts[0];
			chart.Axis(Xceed.Chart.Core.StandardAxis.Radar).MajorGridLine.Pattern = Xceed.Chart.GraphicsCore.LinePattern.Dot;
			chart.Depth = 20f;
			chart.Width = 70f;
			chart.Height = 70f;
			chart.Series.Clear();

			series1 = chart.Series.Add(Xceed.Chart.Core.SeriesType.Radar) as Xceed.Chart.Core.RadarSeries;
			series1.Name = "Series 1";
			series1.Markers.FillEffect.SetSolidColor( System.Drawing.Color.LightGreen );

			// Same reference-radius rule as the overview chart, applied to the runtime counts. For
			// example, cpu=4 and crash=9 with the others at 0 give 9.
			maxvalue = cpu;
			maxvalue = Math.Max(maxvalue, mem);
			maxvalue = Math.Max(maxvalue, disk);
			maxvalue = Math.Max(maxvalue, rtother);
			maxvalue = Math.Max(maxvalue, crash);
			if (maxvalue==0) maxvalue=1;

			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			series1.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.None;
			series1.RadarBorder.Color = System.Drawing.Color.LightGreen;

			series2 = chart.Series.Add(Xceed.Chart.Core.SeriesType.Radar) as Xceed.Chart.Core.RadarSeries;
			series2.Name = "Series 2";

			series2.Style = Xceed.Chart.Core.RadarStyle.PolygonArea;
			series2.RadarFillEffect.SetSolidColor(System.Drawing.Color.Red);
			series2.RadarFillEffect.SetTransparencyPercent(20f);
			series2.RadarBorder.Width = 3;

			// Order is cpu, mem, disk, rtother, crash, matching the labels CPU, Memory, Disk,
			// Other and App. Crash.
			series2.Values.Add(cpu);
			series2.Values.Add(mem);
			series2.Values.Add(disk);
			series2.Values.Add(rtother);
			series2.Values.Add(crash);

			series2.RadarBorder.Color = System.Drawing.Color.Red;
			series2.Markers.FillEffect.SetSolidColor( System.Drawing.Color.Red );

			radarAxis = (Xceed.Chart.Core.RadarAxis)chart.Axis(Xceed.Chart.Core.StandardAxis.Radar);

			radarAxis.RadarLabels.Clear();
			radarAxis.RadarLabels.Add("CPU");
			radarAxis.RadarLabels.Add("Memory");
			radarAxis.RadarLabels.Add("Disk");
			radarAxis.RadarLabels.Add("Other");
			radarAxis.RadarLabels.Add("App. Crash");

			radarAxis.MinorTickLength = 1;
			this.rtChartControl.Visible = true;
			this.rtChartControl.Refresh();


			chart = this.envChartControl.Charts[0];
			chart.Axis(Xceed.Chart.Core.StandardAxis.Radar).MajorGridLine.Pattern = Xceed.Chart.GraphicsCore.LinePattern.Dot;
			chart.Depth = 20f;
			chart.Width = 70f;
			chart.Height = 70f;
			chart.Series.Clear();

			series1 = chart.Series.Add(Xceed.Chart.Core.SeriesType.Radar) as Xceed.Chart.Core.RadarSeries;
			series1.Name = "Series 1";
			series1.Markers.FillEffect.SetSolidColor( System.Drawing.Color.LightGreen );

			// The environment radar has only three spokes, so the reference series gets three
			// values.
			maxvalue = app;
			maxvalue = Math.Max(maxvalue, profile);
			maxvalue = Math.Max(maxvalue, envother);
			if (maxvalue==0) maxvalue=1;

			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			series1.Values.Add(maxvalue);
			series1.DataLabels.Mode = Xceed.Chart.Core.DataLabelsMode.None;
			series1.RadarBorder.Color = System.Drawing.Color.LightGreen;

			series2 = chart.Series.Add(Xceed.Chart.Core.SeriesType.Radar) as Xceed.Chart.Core.RadarSeries;
			series2.Name = "Series 2";

			series2.Style = Xceed.Chart.Core.RadarStyle.PolygonArea;
			series2.RadarFillEffect.SetSolidColor(System.Drawing.Color.Red);
			series2.RadarFillEffect.SetTransparencyPercent(20f);
			series2.RadarBorder.Width = 3;

			// Order is app, profile, envother, matching the labels Application, Profile and Other.
			series2.Values.Add(app);
			series2.Values.Add(profile);
			series2.Values.Add(envother);

			series2.RadarBorder.Color = System.Drawing.Color.Red;
			series2.Markers.FillEffect.SetSolidColor( System.Drawing.Color.Red );

			radarAxis = (Xceed.Chart.Core.RadarAxis)chart.Axis(Xceed.Chart.Core.StandardAxis.Radar);

			radarAxis.RadarLabels.Clear();
			radarAxis.RadarLabels.Add("Application");
			radarAxis.RadarLabels.Add("Profile");
			radarAxis.RadarLabels.Add("Other");

			radarAxis.MinorTickLength = 1;

			this.envChartControl.Visible = true;
			this.envChartControl.Refresh();


			// Each pie has two slices, Normal (green) and Alarm (red). Its data labels use the
			// "<value>" format to show the counts.
			Xceed.Chart.Core.Chart  pie_chart = this.rtPieChartControl.Charts[0];
			pie_chart.Series.Clear();
			Xceed.Chart.Core.PieSeries pie_series = (PieSeries) pie_chart.Series.Add(Xceed.Chart.Core.SeriesType.Pie);
			pie_series.DataLabels.Format = "<value>";
			pie_series.AddPie(rtok, 0, "Normal", new Xceed.Chart.Standard.FillEffect(System.Drawing.Color.LightGreen), new Xceed.Chart.Standard.LineProperties());
			pie_series.AddPie(rtalarm, 0, "Alarm", new Xceed.Chart.Standard.FillEffect(System.Drawing.Color.Red), new Xceed.Chart.Standard.LineProperties());
			pie_series.Appearance.FillMode = Xceed.Chart.Core.AppearanceFillMode.OneColor;
			this.rtPieChartControl.Visible = true;
			this.rtPieChartControl.Refresh();

			// Same layout as the runtime pie, filled from the environment ok and alarm counts.
			pie_chart = this.envPieChartControl.Charts[0];
			pie_chart.Series.Clear();
			pie_series = (PieSeries) pie_chart.Series.Add(Xceed.Chart.Core.SeriesType.Pie);
			pie_series.DataLabels.Format = "<value>";
			pie_series.AddPie(envok, 0, "Normal", new Xceed.Chart.Standard.FillEffect(System.Drawing.Color.LightGreen), new Xceed.Chart.Standard.LineProperties());
			pie_series.AddPie(envalarm, 0, "Alarm", new Xceed.Chart.Standard.FillEffect(System.Drawing.Color.Red), new Xceed.Chart.Standard.LineProperties());
			pie_series.Appearance.FillMode = Xceed.Chart.Core.AppearanceFillMode.OneColor;
			this.envPieChartControl.Visible = true;
			this.envPieChartControl.Refresh();
			}

		/// <summary>
		/// The close is cancelled and the form is hidden instead, so it is not disposed. The owner
		/// can keep the instance, call RefreshRadar again and show it later.
		/// </summary>
		private void RadarForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Visible = false;
			e.Cancel = true;
		}

	}
}
