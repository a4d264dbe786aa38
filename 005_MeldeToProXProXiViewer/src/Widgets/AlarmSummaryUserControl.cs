using Xceed.Chart;
using Xceed.Chart.Core;
using Xceed.Chart.Standard;
using Xceed.Chart.Utilities;
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Editors;

namespace MeldeTo.ProX.ProXiViewer.Widgets  {
	/// <summary>
	/// AlarmSummaryUserControl is a UserControl widget that displays PROXIVIZ data.
	/// </summary>
	public class AlarmSummaryUserControl : UserControl {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label2;
		private ChartControl chartControl1;
		private ChartControl chartControl2;
		private WinButton listServersWinButton;
		private Panel percPanel;
		private Label percLabel;
		private Panel panel3;
		private Label greenLabel;
		private Label redLabel;
		private Label label3;
		private System.ComponentModel.IContainer components = null;
		private Panel panel1;

		private bool _enabled = false;
		private int _red = 1;
		private int _yellow = 1;
		private ProXiConnector _pc;
		private string _columnID;
		private string[][] _gridData = null;
		private int _colIdx;
		private ArrayList _alarmingComputerNames;
		private string _cat = "";
		private string _col = "";
		private int _alarming;
		private int _total;
		/// <summary>
		/// Size of the rolling history, used as a ring buffer.
		/// </summary>
		private int _numChartPoints = 180;
		/// <summary>
		/// Grows without limit; the chart slot is this value modulo _numChartPoints.
		/// </summary>
		private int _dataCounter = 0;

		private Color DARKYELLOW = Color.FromArgb(235, 180, 0);

		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Constructs a new AlarmSummaryUserControl.
		/// </summary>
		/// <param name="pc">The ProXiConnector which will give the ProXiUserControl its data.</param>
		/// <param name="columnID">The column identifier which returns a CommonResultColumn.</param>
		public AlarmSummaryUserControl(ProXiConnector pc, string columnID) {
			DateTime now = DateTime.Now;
			InitializeComponent();
			ProXiUtil.Print("AlarmSummaryUserControl: 1 = " + DateTime.Now.Subtract(now));
			_pc = pc;
			// Must follow the assignment of _pc, because LoadPreferences reads _pc.Configuration.
			this.SetColumn(columnID);
		}

		/// <summary>
		/// The Windows Forms Editor requires this function to place the UI elements properly 
		/// within the tool.  Unfortunately, the Windows Forms designer does not always work well with
		/// custom UserControls - in which case, double click on the UserControl to open the 
		/// editor, then close it without making changes.  This will store your custom widget placement
		/// routines inside this function.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AlarmSummaryUserControl));
			this.label1 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.listServersWinButton = new Xceed.Editors.WinButton();
			this.chartControl1 = new Xceed.Chart.ChartControl();
			this.chartControl2 = new Xceed.Chart.ChartControl();
			this.percPanel = new System.Windows.Forms.Panel();
			this.percLabel = new System.Windows.Forms.Label();
			this.panel3 = new System.Windows.Forms.Panel();
			this.redLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.greenLabel = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2.SuspendLayout();
			this.percPanel.SuspendLayout();
			this.panel3.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Dock = System.Windows.Forms.DockStyle.Left;
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(35, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "label1";
			this.label1.Paint += new System.Windows.Forms.PaintEventHandler(this.label1_Paint);
			// 
			// panel2
			// 
			this.panel2.BackColor = System.Drawing.SystemColors.Control;
			this.panel2.Controls.Add(this.label2);
			this.panel2.Controls.Add(this.label1);
			this.panel2.Controls.Add(this.listServersWinButton);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel2.Location = new System.Drawing.Point(2, 2);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(338, 15);
			this.panel2.TabIndex = 2;
			this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.BackColor = System.Drawing.Color.Transparent;
			this.label2.Dock = System.Windows.Forms.DockStyle.Left;
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(35, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 13);
			this.label2.TabIndex = 0;
			this.label2.Text = "label2";
			this.label2.Click += new System.EventHandler(this.label2_Click);
			this.label2.Paint += new System.Windows.Forms.PaintEventHandler(this.label2_Paint);
			// 
			// listServersWinButton
			// 
			this.listServersWinButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.Flat, Xceed.Editors.ButtonImageType.MoveFields);
			this.listServersWinButton.Dock = System.Windows.Forms.DockStyle.Right;
			this.listServersWinButton.Location = new System.Drawing.Point(323, 0);
			this.listServersWinButton.Name = "listServersWinButton";
			this.listServersWinButton.Size = new System.Drawing.Size(15, 15);
			this.listServersWinButton.TabIndex = 5;
			this.listServersWinButton.Click += new System.EventHandler(this.listServersWinButton_Click);
			// 
			// chartControl1
			// 
			this.chartControl1.BackColor = System.Drawing.SystemColors.Control;
			this.chartControl1.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("chartControl1.Background")));
			this.chartControl1.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("chartControl1.Charts")));
			this.chartControl1.Dock = System.Windows.Forms.DockStyle.Left;
			this.chartControl1.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("chartControl1.InteractivityOperations")));
			this.chartControl1.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("chartControl1.Labels")));
			this.chartControl1.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("chartControl1.Legends")));
			this.chartControl1.Location = new System.Drawing.Point(60, 17);
			this.chartControl1.Name = "chartControl1";
			this.chartControl1.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("chartControl1.Settings")));
			this.chartControl1.Size = new System.Drawing.Size(60, 50);
			this.chartControl1.TabIndex = 3;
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
			this.chartControl2.Location = new System.Drawing.Point(159, 17);
			this.chartControl2.Name = "chartControl2";
			this.chartControl2.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("chartControl2.Settings")));
			this.chartControl2.Size = new System.Drawing.Size(181, 50);
			this.chartControl2.TabIndex = 4;
			this.chartControl2.Text = "chartControl2";
			this.chartControl2.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("chartControl2.Watermarks")));
			// 
			// percPanel
			// 
			this.percPanel.BackColor = System.Drawing.Color.LightGray;
			this.percPanel.Controls.Add(this.percLabel);
			this.percPanel.Dock = System.Windows.Forms.DockStyle.Left;
			this.percPanel.Location = new System.Drawing.Point(2, 17);
			this.percPanel.Name = "percPanel";
			this.percPanel.Size = new System.Drawing.Size(58, 50);
			this.percPanel.TabIndex = 8;
			// 
			// percLabel
			// 
			this.percLabel.BackColor = System.Drawing.Color.LightGray;
			this.percLabel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.percLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 13F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.percLabel.ForeColor = System.Drawing.Color.White;
			this.percLabel.Location = new System.Drawing.Point(0, 0);
			this.percLabel.Name = "percLabel";
			this.percLabel.Size = new System.Drawing.Size(58, 50);
			this.percLabel.TabIndex = 9;
			this.percLabel.Text = "100%";
			this.percLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel3
			// 
			this.panel3.BackColor = System.Drawing.Color.White;
			this.panel3.Controls.Add(this.redLabel);
			this.panel3.Controls.Add(this.label3);
			this.panel3.Controls.Add(this.greenLabel);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel3.Location = new System.Drawing.Point(120, 17);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(38, 50);
			this.panel3.TabIndex = 9;
			// 
			// redLabel
			// 
			this.redLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.redLabel.ForeColor = System.Drawing.Color.DarkRed;
			this.redLabel.Location = new System.Drawing.Point(0, 5);
			this.redLabel.Name = "redLabel";
			this.redLabel.Size = new System.Drawing.Size(38, 21);
			this.redLabel.TabIndex = 10;
			this.redLabel.Text = "3";
			this.redLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.ForeColor = System.Drawing.Color.Gray;
			this.label3.Location = new System.Drawing.Point(4, 14);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(31, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "____";
			this.label3.Click += new System.EventHandler(this.label3_Click);
			// 
			// greenLabel
			// 
			this.greenLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.greenLabel.ForeColor = System.Drawing.Color.Gray;
			this.greenLabel.Location = new System.Drawing.Point(0, 30);
			this.greenLabel.Name = "greenLabel";
			this.greenLabel.Size = new System.Drawing.Size(38, 14);
			this.greenLabel.TabIndex = 11;
			this.greenLabel.Text = "4011";
			this.greenLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(158, 17);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(1, 50);
			this.panel1.TabIndex = 10;
			// 
			// AlarmSummaryUserControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Silver;
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.chartControl2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel3);
			this.Controls.Add(this.chartControl1);
			this.Controls.Add(this.percPanel);
			this.Controls.Add(this.panel2);
			this.Name = "AlarmSummaryUserControl";
			this.Padding = new System.Windows.Forms.Padding(2);
			this.Size = new System.Drawing.Size(342, 69);
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this.percPanel.ResumeLayout(false);
			this.panel3.ResumeLayout(false);
			this.panel3.PerformLayout();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Gets or sets whether the UserControl is enabled.  Default is false.
		/// </summary>
		public bool EnableControl {
			get {
				return _enabled;
			}
			set {
				_enabled = value;
				// While hidden, UpdateData ignores incoming data, so no history points are
				// recorded.
				this.Visible = _enabled;
			}
		}

		/// <summary>
		/// Sets the column, initialises the chart and reads the preferences.
		/// </summary>
		/// <param name="columnID">The column identifier which returns a CommonResultColumn.</param>
		public void SetColumn(string columnID) {
			_columnID = columnID;
			DateTime now = DateTime.Now;
			// Runs before LoadPreferences, so the threshold lines start with the earlier _red and
			// _yellow. AddDataPoint brings them up to date on each point.
			InitAlarmChart();
			ProXiUtil.Print("AlarmSummaryUserControl: 2 = " + DateTime.Now.Subtract(now));
			_cat = ProXiUtil.GetColumnCategoryHeader(_columnID);
			_col = ProXiUtil.GetCommonColumnName(_columnID);
			this.label1.Text = _cat + ":";
			this.label2.Text = _col;
			ProXiUtil.Print("AlarmSummaryUserControl: 3 = " + DateTime.Now.Subtract(now));
			// Must come after _cat and _col are set, because they form the preference keys.
			LoadPreferences();
			ProXiUtil.Print("AlarmSummaryUserControl: 4 = " + DateTime.Now.Subtract(now));
		}

		/// <summary>
		/// Loads the Red and Yellow thresholds from the configuration, to the variables _red and _yellow.
		/// </summary>
		private void LoadPreferences() {
			ProXiViewerConfiguration iv = _pc.Configuration;
			// read from the configuration for _red and _yellow threshold values
			string r = iv.GetValue("DashboardPref", _cat + "-" + _col + "-RedThresh", "1");
			string y = iv.GetValue("DashboardPref", _cat + "-" + _col + "-YellowThresh", "1");
			// TryParse writes 0 when parsing fails. Since _alarming is never negative, a red
			// threshold of 0 turns the tile red on every update.
			int.TryParse(r, out _red);
			int.TryParse(y, out _yellow);
		}

		/// <summary>
		/// Saves the Red and Yellow threshold data to the configuration.
		/// </summary>
		private void SavePreferences() {
			ProXiViewerConfiguration iv = _pc.Configuration;
			// write to the configuration the _red and _yellow threshold values
			iv.SetValue("DashboardPref", _cat + "-" + _col + "-RedThresh", "" + _red);
			iv.SetValue("DashboardPref", _cat + "-" + _col + "-YellowThresh", "" + _yellow);
			iv.Write();
		}

		/// <summary>
		/// Gets the column ID that this UserControl retrieved its data from.
		/// </summary>
		/// <returns>The column ID which returns a CommonResultColumn.</returns>
		public string GetColumnID() {
			return _columnID;
		}

		/// <summary>
		/// Gets data from internal source, and sets the GUI display.
		/// </summary>
		private void LoadForm() {
			// GetData must run first, because both refreshes read the counts it fills.
			GetData();
			RefreshPieChart();
			RefreshHeatBar();
		}


		/// <summary>
		/// Analyzes data from the ProXi server and sets the data in this control.
		/// </summary>
		private void GetData() {
			_alarmingComputerNames = new ArrayList();
			_alarming = 0;
			_total = 0;

			// Requires UpdateData to have set _gridData. Column 1 holds the computer name and
			// _colIdx holds the status, where "2" counts as alarming.
			_total = _gridData.Length;
			for (int i=0; i < (_gridData.Length); i++) {
				if (_gridData[i][_colIdx].Equals("2")) {
					_alarming++;
					_alarmingComputerNames.Add(_gridData[i][1]);
				}
			}
		}

		/// <summary>
		/// Calls update on the pie chart.
		/// </summary>
		private void RefreshPieChart() {
			redLabel.Text = "" + _alarming;
			greenLabel.Text = "" + _total;
			
			// Math.Round rounds halves to even, so 1 alarming of 8 (12.5) shows 12%. An empty grid
			// shows 0% instead of dividing by zero.
			int perc = _total > 0 ? (int) Math.Round((double)_alarming / (double)_total * 100.0) : 0;
			percLabel.Text = perc + "%";

			Chart chart = this.chartControl1.Charts[0] as Chart;
			// The pie is rebuilt on every refresh, with the red alarming slice first and the gray
			// remainder second.
			chart.Series.Clear();
			Series series = chart.Series.Add(SeriesType.Pie);
			series.DataLabels.Format = "<value>";
			series.DataLabels.Mode = DataLabelsMode.ConstantLabel;

			// Add the pie
			((PieSeries) series).AddPie(_alarming, 0, "", new FillEffect(Color.Red), new LineProperties());
			((PieSeries) series).AddPie(_total - _alarming, 0, "", new FillEffect(Color.Gray), new LineProperties());

			// Show the false color
			series.Appearance.FillMode = AppearanceFillMode.Multicolor;

			this.chartControl1.Refresh();
		}

		/// <summary>
		/// Initialises the time series chart. Blank data points are added in from 
		/// previous data to keep the historical view.
		/// </summary>
		private void InitAlarmChart() {
			Chart chart = this.chartControl2.Charts[0] as Chart;

			// Set X-axis min and max and number of sample per interval
			chart.Axis(StandardAxis.PrimaryX).DimensionScale.AutoLabels = false;	// manually set labels
			// With 180 points this gives six labels and ticks across the axis.
			chart.Axis(StandardAxis.PrimaryX).DimensionScale.NumberOfDataPointsBetweenLabels = 30;
			chart.Axis(StandardAxis.PrimaryX).DimensionScale.NumberOfDataPointsBetweenTicks = 30;
			chart.Axis(StandardAxis.PrimaryX).Visible = true;
			chart.Axis(StandardAxis.PrimaryX).MajorGridLine.Color = Color.LightGray;
			chart.Axis(StandardAxis.PrimaryX).MajorGridLine.Width = 1;

			chart.Axis(StandardAxis.PrimaryY).NumericScale.AutoMin = false;
			// A fixed zero keeps the count axis from floating with the data.
			chart.Axis(StandardAxis.PrimaryY).NumericScale.Min = 0;

			chart.Axis(StandardAxis.PrimaryX).ScaleMode = AxisScaleMode.FitInRange;

			chart.Series.Clear();

			LineSeries series = (LineSeries) chart.Series.Add(SeriesType.Line);
			series.UseXValues = true;
			series.Name = "# Alarming Computers";

			// Set a constant label mode
			series.DataLabels.Mode = DataLabelsMode.ConstantLabel;
			series.Values.ValueFormatting.Format = ValueFormat.NoFormat;

			// Make sure the color scale is constant for each data point
			series.Appearance.FillMode = AppearanceFillMode.Constant;

			// Set the line series to render points and lines
			series.LineWidth = 3;
			series.LineStyle = LineSeriesStyle.MarkersAndLines;
			series.LineFillEffect.SetSolidColor(Color.Black);
			// dbnull does not point to a valid DataPoint. that's why we need to do this step.
			series.Values.EmptyDataPoints.ValueMode = EmptyDataPointsValueMode.None;



			// create constant line bands
			chart.Axis(StandardAxis.PrimaryX).ConstLines.Clear();
			chart.Axis(StandardAxis.PrimaryY).ConstLines.Clear();
			// bottom axis line
			AxisConstLine axCLine1 = chart.Axis(StandardAxis.PrimaryX).ConstLines.Add();
			axCLine1.LineProperties.Color = Color.Blue;
			// X-axis const line 0 marks the slot written most recently, and AddDataPoint moves it
			// there.
			axCLine1.Value = 12;		// default first in middle

			// yellow threshold
			AxisConstLine yellowCLine = chart.Axis(StandardAxis.PrimaryY).ConstLines.Add();
			yellowCLine.LineProperties.Width = 1;
			yellowCLine.LineProperties.Color = DARKYELLOW;
			// Yellow is added before red, and AddDataPoint reads them by index 0 and 1, so this
			// order must be kept.
			yellowCLine.Value = _yellow;

			// red threshold
			AxisConstLine redCLine = chart.Axis(StandardAxis.PrimaryY).ConstLines.Add();
			redCLine.LineProperties.Color = Color.Red;
			redCLine.LineProperties.Width = 1;
			redCLine.Value = _red;



			// Create the empty data from the left side as placehodlers for future points
			for (int i=0; i < _numChartPoints; i++) {
				// Pre-filling every slot lets AddDataPoint assign by index. Values, XValues and
				// labels must stay the same length.
				series.Values.Add(DBNull.Value);
				series.XValues.Add(DBNull.Value);
				chart.Axis(StandardAxis.PrimaryX).Labels.Add(" ");
			}
		}

		/// <summary>
		/// Adds a data point to the UserControl.  As of now, only one data point is supported.
		/// </summary>
		/// <param name="value">The first data point.</param>
		public void AddDataPoint(int value) {
			// Once the counter passes 179 the oldest slot is overwritten. A counter of 200 writes
			// slot 20, and that slot's label shows 200, not 20.
			int idx = _dataCounter % _numChartPoints;		// what we will be writing to

			// change data for first point, the rest is just references
			Chart chart = this.chartControl2.Charts[0] as Chart;
			LineSeries series = (LineSeries) chart.Series[0];

			// set and retrieve values with data index (AXIS Y)
			series.Values[idx] = value;

			// set and retrieve corresponding x values with data index  (AXIS X)
			series.XValues[idx] = idx;

			// set and retrieve corresponding label with data index  (BOTTOM AXIS X)
			chart.Axis(StandardAxis.PrimaryX).Labels[idx] = _dataCounter.ToString();

			// draw line for next point coming in in the future
			int nextIdx = (_dataCounter + 1) % _numChartPoints;
            
			// When idx is 179 the next write wraps to slot 0, which keeps its own x value.
			if (nextIdx != 0) {	//  sample _numPoints doesnt exists, only sample _numPoints-1
				// The stale point in the next slot is moved to the current x position. A counter
				// of 200 moves slot 21 to x = 20.
				series.XValues[nextIdx] = idx;	
			}

			// change constant line of bottom axis to next point to draw
			AxisConstLine cLine = chart.Axis(StandardAxis.PrimaryX).ConstLines[0];
			cLine.Value = idx;

			// red/yellow thresholds
			AxisConstLine yellowCLine = chart.Axis(StandardAxis.PrimaryY).ConstLines[0];
			// Re-applied on every point, so thresholds changed in the dialog appear with the next
			// update.
			yellowCLine.Value = _yellow;

			AxisConstLine redCLine = chart.Axis(StandardAxis.PrimaryY).ConstLines[1];
			redCLine.Value = _red;


			// increment for next point
			_dataCounter++;
			// overrall chart
			this.chartControl2.Refresh();
		}

		/// <summary>
		/// Calls update on the heat bar.
		/// </summary>
		private void RefreshHeatBar() {
			// Red is tested first and wins when both are met. With red 5 and yellow 2, 3 alarming
			// shows yellow and 5 shows red. With the defaults of 1 and 1, any alarm shows red.
			if (_alarming >= _red) {
				this.percPanel.BackColor = Color.Red;
				this.percLabel.BackColor = Color.Red;
				this.percLabel.ForeColor = Color.White;
			}
			else if (_alarming >= _yellow) {
				this.percPanel.BackColor = this.DARKYELLOW;
				this.percLabel.BackColor = this.DARKYELLOW;
				this.percLabel.ForeColor = Color.White;
			}
			else {
				this.percPanel.BackColor = Color.LightGray;
				this.percLabel.BackColor = Color.LightGray;
				this.percLabel.ForeColor = Color.White;
			}
		}


		/// <summary>
		/// Updates the UserControl to change the data.
		/// </summary>
		/// <param name="gridData">The grid data used in order to create a string array of computer names.</param>
		/// <param name="colIdx">The column index within the grid data to use.</param>
		public void UpdateData(string[][] gridData, int colIdx) {
			if (_enabled) {
				_gridData = gridData;
				_colIdx = colIdx;
				LoadForm();
				// Added after LoadForm, so the point uses the freshly counted _alarming.
				AddDataPoint(_alarming);
			}
		}

		private void listServersWinButton_Click(object sender, EventArgs e) {
			// build name list
			ArrayList names = new ArrayList();
			ArrayList computerNames = new ArrayList();
			// Relies on UpdateData having supplied _gridData and _colIdx.
			for (int i=0; _gridData != null && i < (_gridData.Length); i++) {
				if (_gridData[i][_colIdx].Equals("2")) {
					// Column 0 and column 1 are collected as parallel lists for the dialog.
					names.Add(_gridData[i][0]);
					computerNames.Add(_gridData[i][1]);
				}
			}
			AlarmSummaryConfigForm f = new AlarmSummaryConfigForm(_pc, ("Dashboard Detail - " + _cat + ": " + _col), names, computerNames, _red, _yellow, null);
			DialogResult dr = f.ShowDialog(this);
			if (dr == DialogResult.OK) {
				// The new thresholds are saved now, but the tile colour and threshold lines change
				// only on the next UpdateData.
				_red = f.getRedThresh();
				_yellow = f.getYellowThresh();
				SavePreferences();
			}		
		}

		private void label3_Click(object sender, EventArgs e) {
		}

		private void panel2_Paint(object sender, PaintEventArgs e) {
			e.Graphics.DrawLine(Pens.Gray, 0, this.panel2.Height - 1, this.panel2.Width - 1, this.panel2.Height - 1);
		}

		private void label1_Paint(object sender, PaintEventArgs e) {
			e.Graphics.DrawLine(Pens.Gray, 0, this.label1.Height - 1, this.label1.Width - 1, this.label1.Height - 1);
		}

		private void label2_Click(object sender, EventArgs e) {
			
		}

		private void label2_Paint(object sender, PaintEventArgs e) {
			e.Graphics.DrawLine(Pens.Gray, 0, this.label2.Height - 1, this.label2.Width - 1, this.label2.Height - 1);
		}
	}
}
