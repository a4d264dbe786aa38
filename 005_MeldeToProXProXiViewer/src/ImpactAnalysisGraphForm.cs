/*
 * Plots one graphable subsystem metric against another for a single device over a trailing window
 * of 1, 3 or 7 days. The constructor builds the window in server time, resolves the computer name,
 * fills both subsystem pickers from a label-keyed table of graphable descriptions, and empties the
 * chart. Choosing a subsystem enables and fills its name picker only when that subsystem is named.
 * The Graph button and each range tool call BuildGraph, which recomputes the window, fetches
 * synced stats, sorts them and draws one line series.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Chart;
using Xceed.Chart.Core;
using Xceed.Chart.Standard;
using Xceed.Chart.Utilities;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer
{
	public class ImpactAnalysisGraphForm : System.Windows.Forms.Form
	{
		private Panel topPanel, bottomPanel;
		private Xceed.Chart.ChartControl chartControl1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox subSys2ComboBox;
		private System.Windows.Forms.ComboBox subSys1ComboBox;
		private System.Windows.Forms.ComboBox subSysName2ComboBox;
		private System.Windows.Forms.ComboBox subSysName1ComboBox;
		private System.Windows.Forms.Button graphButton;
		private System.Windows.Forms.Label label2;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar1;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool a24hCheckTool;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool a3dCheckTool;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool a7dCheckTool;
		private System.Windows.Forms.LinkLabel linkLabel1;
	
		private ProXiConnector _pc;
		private string _device;
		/// <summary>
		/// Window bounds are held in server time; BuildGraph overwrites both on every call, so the
		/// values set in the constructor serve only until the first graph.
		/// </summary>
		private DateTime _to;
		private DateTime _from;
		private string _computer;

		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Window length in days: 1, 3 or 7, set by the toolbar handlers. The default of 1 matches
		/// the 24-hrs tool, which InitializeComponent marks as checked.
		/// </summary>
		private int _daysBack = 1;
		/// <summary>
		/// Maps each description label to its SubsystemDescription. Combo box text is looked up
		/// here, so text that matches no label is treated as no selection.
		/// </summary>
		private Hashtable _subSystemDescriptions = new Hashtable();

		public ImpactAnalysisGraphForm(ProXiConnector pc, string device)
		{
			InitializeComponent();

			_pc = pc;
			_device = device;
			_to = DateTime.Now;
			_from = _to.AddDays(-_daysBack);
			// now convert
			_to = _pc.LocalToServerTime(_to);
			_from = _pc.LocalToServerTime(_from);
			_computer = _pc.GetClientName(device);

			Text = "Multi-Metric Analysis Graph: " + _computer;

			// Must run after InitializeComponent, because chartControl1 is created there.
			SetupContextMenus();
			SeedInterface();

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
			string txt = item.Text;
			// The menu text is compared here, so renaming the item in SetupContextMenus requires
			// changing this string too.
			if (txt == "Copy to Clipboard")
			{
				chartControl1.ImageExport.CopyToClipboard(chartControl1.Size, System.Drawing.Imaging.PixelFormat.Format32bppRgb, false);
			}
			return;
		}

		protected void SeedInterface()
		{
			SubsystemDescription[] sds = SubsystemName.GetSubsystemDescriptions(SubsystemClass.Graphable);
			subSys1ComboBox.Items.Clear();
			subSys2ComboBox.Items.Clear();
			foreach (SubsystemDescription sd in sds)
			{
				string label = sd.Label;
				// A repeated label replaces the earlier table entry, but it is still added to each
				// combo box a second time.
				_subSystemDescriptions[label] = sd;
				subSys1ComboBox.Items.Add(label);
				subSys2ComboBox.Items.Add(label);
			}

			// clear out graph, just in case there is something there
			Chart chart = chartControl1.Charts[0];
			chart.Series.Clear();
		}


		protected void BuildGraph()
		{
			// Recomputed here so each graph ends at the current time and uses the latest
			// _daysBack.
			_to = DateTime.Now;
			_from = _to.AddDays(-_daysBack);
			// now convert
			_to = _pc.LocalToServerTime(_to);
			_from = _pc.LocalToServerTime(_from);

			string selectedLabel1 = subSys1ComboBox.Text;
			string selectedLabel2 = subSys2ComboBox.Text;

			// verify it is in there
			if (!_subSystemDescriptions.ContainsKey(selectedLabel1)) return;
			if (!_subSystemDescriptions.ContainsKey(selectedLabel2)) return;

			SubsystemDescription sd1 =
				(SubsystemDescription)_subSystemDescriptions[selectedLabel1];

			SubsystemDescription sd2 =
				(SubsystemDescription)_subSystemDescriptions[selectedLabel2];

			SubsystemType sdType1 = sd1.Type;
			SubsystemType sdType2 = sd2.Type;

			// Unnamed subsystems are queried with an empty name.
			string sdName1 = string.Empty;
			string sdName2 = string.Empty;
			if (sd1.IsNamed)
			{
				sdName1 = subSysName1ComboBox.Text;
			}
			if (sd2.IsNamed)
			{
				sdName2 = subSysName2ComboBox.Text;
			}

			Hashtable data =
				_pc.GetSyncedTrendStats(sdType1, sdName1,
				sdType2, sdName2,
				_from, _to, _device);

			double[] timestamps = new double[data.Count];
			int[] measurements = new int[data.Count];
			int idx = 0;
			foreach (object key in data.Keys)
			{
				// Each key is an int value of the second metric, and its entry is a double of the
				// first metric rounded to a whole number. For example, key 42 with value 17.6
				// becomes the point (18, 42).
				int m2 = (int)key;
				double t1 = (double)data[m2];
				t1 = Math.Round(t1, 0);
				measurements[idx] = m2;
				timestamps[idx] = t1;
				idx++;
			}
			
			// Sorts the measurements ascending and moves the rounded values in step, so points are
			// added in order of the Y value. Hashtable keys are unique, so no Y value repeats.
			Array.Sort(measurements, timestamps);
			
			// clear out graph, just in case there is something there
			Chart chart = chartControl1.Charts[0];
			chart.Series.Clear();

			// The Y axis is pinned to start at 0, while its maximum follows the data.
			chart.Axis(StandardAxis.PrimaryY).NumericScale.AutoMin = false;
			chart.Axis(StandardAxis.PrimaryY).NumericScale.AutoMax = true;
			chart.Axis(StandardAxis.PrimaryY).NumericScale.Min = (double)0;

			chart.Axis(StandardAxis.PrimaryX).ScaleMode = AxisScaleMode.Numeric;
			chart.Axis(StandardAxis.PrimaryX).Title = selectedLabel1;
			chart.Axis(StandardAxis.PrimaryY).Title = selectedLabel2;
			chartControl1.Labels[0].Text = _computer + " - " + selectedLabel1 + " vs. " + selectedLabel2;

			LineSeries line = (LineSeries)chart.Series.Add(SeriesType.Line);
			line.DataLabels.Mode = DataLabelsMode.None;
			line.LineStyle = LineSeriesStyle.Line;
			line.LineBorder.Color = System.Drawing.Color.Blue;
			line.Name = selectedLabel2;

			// maxM ends as the largest Y value, or 0 if there is no data. It decides the X-axis
			// tick mode below: with a maximum of 7, the X axis gets a tick every 1 unit.
			int maxM = 0;
			for (int i = 0; i < timestamps.Length; i++)
			{
				int m2 = measurements[i];
				double t1 = timestamps[i];
				line.AddXY(t1, m2);
				if (m2 > maxM) maxM = m2;
			}
			// Makes the series place points by the X values passed to AddXY rather than by their
			// order.
			line.UseXValues = true;
			if (maxM < 10)
			{
				// do this so it won't have all that extra space in the 0-10 range.
				chart.Axis(StandardAxis.PrimaryX).NumericScale.MajorTickMode = MajorTickModeNumeric.CustomStep;
				chart.Axis(StandardAxis.PrimaryX).NumericScale.CustomStep = 1;
			}
			else
			{
				chart.Axis(StandardAxis.PrimaryX).NumericScale.MajorTickMode = MajorTickModeNumeric.Automatic;
			}

			chartControl1.Refresh();
		}

		private void graphButton_Click(object sender, EventArgs e)
		{
			BuildGraph();
		}

		/// <summary>
		/// Returns fixed name lists for three subsystem types. Any other type yields an empty list,
		/// so its name box is enabled but left empty.
		/// </summary>
		private ArrayList GetSubsystemChoices(MeldeTo.ProX.Common.Data.SubsystemType type)
		{
			ArrayList choices = new ArrayList();
			if (type == SubsystemType.Memory)
			{
				choices.Add("PHYS");
				choices.Add("VIRT");
				choices.Add("SWAP");
			}
			else if (type == SubsystemType.Processor)
			{
				choices.Add("OVERALL");
			}
			else if (type == SubsystemType.Sessions)
			{
				choices.Add("ACT");
				choices.Add("INA");
				choices.Add("TOT");
			}
			return choices;
		}

		/// <summary>
		/// Keeps the X-axis name picker consistent with the chosen subsystem, and only changes the
		/// picker, not the chart.
		/// </summary>
		private void subSys1ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			string selectedLabel = subSys1ComboBox.Text;
			// verify it is in there
			if (!_subSystemDescriptions.ContainsKey(selectedLabel))
			{
				subSysName1ComboBox.Text = "";
				subSysName1ComboBox.Enabled = false;
				return;
			}
			SubsystemDescription sd =
				(SubsystemDescription)_subSystemDescriptions[selectedLabel];
			if (sd.IsNamed)
			{
				string firstChoice = "";
				ArrayList namedChoices = GetSubsystemChoices(sd.Type);
				subSysName1ComboBox.Items.Clear();
				foreach (string s in namedChoices)
				{
					// Keeps the first entry in list order, for example "PHYS" for Memory. The box
					// is sorted, so the displayed order can differ.
					if (firstChoice.Equals(string.Empty)) firstChoice = s;
					subSysName1ComboBox.Items.Add(s);
				}
				subSysName1ComboBox.Text = firstChoice;
				subSysName1ComboBox.Enabled = true;
			}
			else
			{
				subSysName1ComboBox.Text = "";
				subSysName1ComboBox.Enabled = false;
			}
		}

		/// <summary>
		/// Mirrors the X-axis handler for the Y-axis pickers.
		/// </summary>
		private void subSys2ComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			string selectedLabel = subSys2ComboBox.Text;
			// verify it is in there
			if (!_subSystemDescriptions.ContainsKey(selectedLabel))
			{
				subSysName2ComboBox.Text = "";
				subSysName2ComboBox.Enabled = false;
				return;
			}
			SubsystemDescription sd =
				(SubsystemDescription)_subSystemDescriptions[selectedLabel];
			if (sd.IsNamed)
			{
				string firstChoice = "";
				ArrayList namedChoices = GetSubsystemChoices(sd.Type);
				subSysName2ComboBox.Items.Clear();
				foreach (string s in namedChoices)
				{
					if (firstChoice.Equals(string.Empty)) firstChoice = s;
					subSysName2ComboBox.Items.Add(s);
				}
				subSysName2ComboBox.Text = firstChoice;
				subSysName2ComboBox.Enabled = true;
			}
			else
			{
				subSysName2ComboBox.Text = "";
				subSysName2ComboBox.Enabled = false;
			}
		}

		/// <summary>
		/// The three tools act as one exclusive group by setting all three checks by hand; each one
		/// rebuilds the graph at once, and the rebuild does nothing until both subsystems are
		/// valid.
		/// </summary>
		private void a24hCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			a24hCheckTool.Checked = true;
			a3dCheckTool.Checked = false;
			a7dCheckTool.Checked = false;
			_daysBack = 1;
			BuildGraph();
		}

		private void a3dCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			a24hCheckTool.Checked = false;
			a3dCheckTool.Checked = true;
			a7dCheckTool.Checked = false;
			_daysBack = 3;
			BuildGraph();
		}

		private void a7dCheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e)
		{
			a24hCheckTool.Checked = false;
			a3dCheckTool.Checked = false;
			a7dCheckTool.Checked = true;
			_daysBack = 7;
			BuildGraph();
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImpactAnalysisGraphForm));
			this.topPanel = new System.Windows.Forms.Panel();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.label2 = new System.Windows.Forms.Label();
			this.graphButton = new System.Windows.Forms.Button();
			this.subSysName2ComboBox = new System.Windows.Forms.ComboBox();
			this.subSysName1ComboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.subSys2ComboBox = new System.Windows.Forms.ComboBox();
			this.subSys1ComboBox = new System.Windows.Forms.ComboBox();
			this.bottomPanel = new System.Windows.Forms.Panel();
			this.chartControl1 = new Xceed.Chart.ChartControl();
			this.smartToolBar1 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
			this.a24hCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("24-hrs");
			this.a3dCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("3-days");
			this.a7dCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("7-days");
			this.topPanel.SuspendLayout();
			this.bottomPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).BeginInit();
			this.SuspendLayout();
			// 
			// topPanel
			// 
			this.topPanel.Controls.Add(this.linkLabel1);
			this.topPanel.Controls.Add(this.label2);
			this.topPanel.Controls.Add(this.graphButton);
			this.topPanel.Controls.Add(this.subSysName2ComboBox);
			this.topPanel.Controls.Add(this.subSysName1ComboBox);
			this.topPanel.Controls.Add(this.label1);
			this.topPanel.Controls.Add(this.subSys2ComboBox);
			this.topPanel.Controls.Add(this.subSys1ComboBox);
			this.topPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.topPanel.Location = new System.Drawing.Point(0, 26);
			this.topPanel.Name = "topPanel";
			this.topPanel.Size = new System.Drawing.Size(919, 38);
			this.topPanel.TabIndex = 0;
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(869, 12);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 37;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.Visible = false;
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(3, 11);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 6;
			this.label2.Text = "X-axis:";
			// 
			// graphButton
			// 
			this.graphButton.Location = new System.Drawing.Point(757, 6);
			this.graphButton.Name = "graphButton";
			this.graphButton.Size = new System.Drawing.Size(75, 23);
			this.graphButton.TabIndex = 5;
			this.graphButton.Text = "&Graph";
			this.graphButton.UseVisualStyleBackColor = true;
			this.graphButton.Click += new System.EventHandler(this.graphButton_Click);
			// 
			// subSysName2ComboBox
			// 
			this.subSysName2ComboBox.Enabled = false;
			this.subSysName2ComboBox.FormattingEnabled = true;
			this.subSysName2ComboBox.Location = new System.Drawing.Point(607, 7);
			this.subSysName2ComboBox.Name = "subSysName2ComboBox";
			this.subSysName2ComboBox.Size = new System.Drawing.Size(144, 21);
			this.subSysName2ComboBox.Sorted = true;
			this.subSysName2ComboBox.TabIndex = 4;
			// 
			// subSysName1ComboBox
			// 
			this.subSysName1ComboBox.Enabled = false;
			this.subSysName1ComboBox.FormattingEnabled = true;
			this.subSysName1ComboBox.Location = new System.Drawing.Point(228, 9);
			this.subSysName1ComboBox.Name = "subSysName1ComboBox";
			this.subSysName1ComboBox.Size = new System.Drawing.Size(144, 21);
			this.subSysName1ComboBox.Sorted = true;
			this.subSysName1ComboBox.TabIndex = 3;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(387, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(38, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Y-axis:";
			// 
			// subSys2ComboBox
			// 
			this.subSys2ComboBox.FormattingEnabled = true;
			this.subSys2ComboBox.Location = new System.Drawing.Point(431, 7);
			this.subSys2ComboBox.Name = "subSys2ComboBox";
			this.subSys2ComboBox.Size = new System.Drawing.Size(170, 21);
			this.subSys2ComboBox.Sorted = true;
			this.subSys2ComboBox.TabIndex = 1;
			this.subSys2ComboBox.SelectedIndexChanged += new System.EventHandler(this.subSys2ComboBox_SelectedIndexChanged);
			// 
			// subSys1ComboBox
			// 
			this.subSys1ComboBox.FormattingEnabled = true;
			this.subSys1ComboBox.Location = new System.Drawing.Point(47, 8);
			this.subSys1ComboBox.Name = "subSys1ComboBox";
			this.subSys1ComboBox.Size = new System.Drawing.Size(174, 21);
			this.subSys1ComboBox.Sorted = true;
			this.subSys1ComboBox.TabIndex = 0;
			this.subSys1ComboBox.SelectedIndexChanged += new System.EventHandler(this.subSys1ComboBox_SelectedIndexChanged);
			// 
			// bottomPanel
			// 
			this.bottomPanel.Controls.Add(this.chartControl1);
			this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.bottomPanel.Location = new System.Drawing.Point(0, 64);
			this.bottomPanel.Name = "bottomPanel";
			this.bottomPanel.Size = new System.Drawing.Size(919, 417);
			this.bottomPanel.TabIndex = 1;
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
			this.chartControl1.Size = new System.Drawing.Size(919, 417);
			this.chartControl1.TabIndex = 0;
			this.chartControl1.Text = "chartControl1";
			this.chartControl1.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("chartControl1.Watermarks")));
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
			this.smartToolBar1.TabIndex = 9;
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
			// ImpactAnalysisGraphForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(919, 481);
			this.Controls.Add(this.bottomPanel);
			this.Controls.Add(this.topPanel);
			this.Controls.Add(this.smartToolBar1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ImpactAnalysisGraphForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Multi-Metric Analysis Graph...";
			this.topPanel.ResumeLayout(false);
			this.topPanel.PerformLayout();
			this.bottomPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).EndInit();
			this.ResumeLayout(false);

		}

		/// <summary>
		/// The link starts hidden, so this runs only if linkLabel1 is made visible.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			HelpForm viewer = HelpForm.GetInstance();
			viewer.ShowHelp(this, "http://www.help.example/olhelp/Analysis%20Tools/multimetric.html");
		}
	}
}
