/*
 * Draws average WAN latency as a bar chart, reading the grouping from
 * MainUIForm.GetSelectedFilterBy when LoadForm runs. LoadForm gets the group names and one
 * TrendedData per group from the ProXiConnector. AddBar turns each into a bar rounded to two
 * decimals, or skips it. The chart is rebuilt from scratch on each call and nothing here follows
 * later grouping changes, so the caller calls LoadForm again to update it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Xceed.Chart.Core;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Tools
{
	/// <summary>
	/// Distribution graph: the average network latency of each group of the main window's current
	/// "group by" choice, one bar per group that has latency data. Closing only hides it.
	/// </summary>
	public class GroupLatencyForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private Xceed.Chart.ChartControl chartControl1;

		private ProXiConnector _pc;
		private MainUIForm _mainForm;

		public GroupLatencyForm(ProXiConnector pc, MainUIForm mainForm)
		{
			InitializeComponent();

			_pc = pc;
			_mainForm = mainForm;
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

		/// <summary>
		/// Rebuilds the graph for the grouping selected in the main window now. With no grouping
		/// ("None") there is one bar for all clients.
		/// </summary>
		public void LoadForm()
		{
			string filterBy = _mainForm.GetSelectedFilterBy();
			Chart chart = chartControl1.Charts[0];
			chart.Series.Clear();
			chart.Axis(StandardAxis.PrimaryY).Title = "ms";
			BarSeries bars = (BarSeries)chart.Series.Add(SeriesType.Bar);
			bars.Name = "Network Latency";

			string[] groups = null;
			// Only a choice starting with "By " counts as a grouping. Null, any other text, or a
			// null result from GetGroupSubItems falls back to the single "All" bar. An empty array
			// leaves the chart with its grouped title and no bars.
			if (filterBy != null && filterBy.StartsWith("By "))
				groups = _pc.GetGroupSubItems(filterBy);
			if (groups == null)
			{
				chartControl1.Labels[0].Text = "Network Latency (ms)";
				AddBar(bars, "All", _pc.GetOverallValue(SubsystemType.WAN, string.Empty));
			}
			else
			{
				chartControl1.Labels[0].Text = "Network Latency (ms) " + filterBy;
				foreach (string group in groups)
					AddBar(bars, group, _pc.GetOverallValue(SubsystemType.WAN, string.Empty, filterBy, group));
			}
			chartControl1.Refresh();
		}

		private void AddBar(BarSeries bars, string group, TrendedData latency)
		{
			// A group with no samples gets no bar rather than a zero bar. An average of 12.3456 ms
			// is drawn as 12.35.
			if (latency.Count == 0)
				return;
			bars.Add(Math.Round(latency.Average, 2), group, new Xceed.Chart.Standard.FillEffect(Color.SteelBlue), new Xceed.Chart.Standard.LineProperties());
		}

		private void GroupLatencyForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			this.Visible = false;
			e.Cancel = true;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.chartControl1 = new Xceed.Chart.ChartControl();
			this.SuspendLayout();
			// 
			// chartControl1
			// 
			this.chartControl1.BackColor = System.Drawing.SystemColors.Control;
			this.chartControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartControl1.Location = new System.Drawing.Point(0, 0);
			this.chartControl1.Name = "chartControl1";
			this.chartControl1.Size = new System.Drawing.Size(700, 420);
			this.chartControl1.TabIndex = 0;
			// 
			// GroupLatencyForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(700, 420);
			this.Controls.Add(this.chartControl1);
			this.Name = "GroupLatencyForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Distribution Graph...";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.GroupLatencyForm_Closing);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
