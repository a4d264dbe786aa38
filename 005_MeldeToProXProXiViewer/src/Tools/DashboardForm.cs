/*
 * Shows five pies side by side in a one-row table, with the list of alarmed clients docked below
 * it. RefreshDashboard redraws each pie through DrawPie, then refills the list through AddIssues,
 * turning client ids into names with the table the ProXiConnector returns. DashboardForm_Closing
 * cancels the close and hides the form, so the instance keeps its last drawn state until the next
 * refresh.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using Xceed.Chart.Core;

namespace MeldeTo.ProX.ProXiViewer.Tools
{
	/// <summary>
	/// Overview console: one pie of normal against alarmed clients per category, and the names of
	/// the alarmed clients below. It is filled only through RefreshDashboard; closing only hides
	/// it, so the main window can show the same instance again.
	/// </summary>
	public class DashboardForm : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TableLayoutPanel chartsPanel;
		private Xceed.Chart.ChartControl offlineChartControl;
		private Xceed.Chart.ChartControl rebootChartControl;
		private Xceed.Chart.ChartControl latencyChartControl;
		private Xceed.Chart.ChartControl rtChartControl;
		private Xceed.Chart.ChartControl envChartControl;
		private System.Windows.Forms.ListBox issuesListBox;

		private ProXiConnector _pc;

		public DashboardForm(ProXiConnector pc)
		{
			InitializeComponent();

			_pc = pc;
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
		/// Redraws every pie from the counts and lists the alarmed clients by name. The "ok" client
		/// lists are not shown.
		/// </summary>
		public void RefreshDashboard(int online, int offline, ArrayList onlineClients, ArrayList offlineClients,
			int rebooted, int notrebooted, ArrayList rebootedClients, ArrayList notrebootedClients,
			int latencyok, int latencyalarm, ArrayList latencyokClients, ArrayList latencyalarmClients,
			int rtok, int rtalarm, ArrayList rtokClients, ArrayList rtalarmClients,
			int envok, int envalarm, ArrayList envokClients, ArrayList envalarmClients)
		{
			// DrawPie takes the normal count first and the alarm count second, so online 8 and
			// offline 2 give a green slice of 8 and a red slice of 2. For reboots the parameters
			// come in the other order, so notrebooted is passed first.
			DrawPie(offlineChartControl, "Offline", online, offline);
			DrawPie(rebootChartControl, "Rebooted (Last 24 hours)", notrebooted, rebooted);
			DrawPie(latencyChartControl, "Application Packet Latency", latencyok, latencyalarm);
			DrawPie(rtChartControl, "Runtime Issues", rtok, rtalarm);
			DrawPie(envChartControl, "Environment Issues", envok, envalarm);

			// The name table is fetched once and shared by all five categories. BeginUpdate and
			// EndUpdate hold off repainting while the list is cleared and refilled.
			Hashtable names = _pc.GetClientIdtoClientNameLookup();
			issuesListBox.BeginUpdate();
			issuesListBox.Items.Clear();
			AddIssues("Offline", offline, offlineClients, names);
			AddIssues("Rebooted", rebooted, rebootedClients, names);
			AddIssues("Latency", latencyalarm, latencyalarmClients, names);
			AddIssues("Runtime", rtalarm, rtalarmClients, names);
			AddIssues("Environment", envalarm, envalarmClients, names);
			issuesListBox.EndUpdate();
		}

		private void DrawPie(Xceed.Chart.ChartControl chartControl, string title, int ok, int alarm)
		{
			// Assumes the control holds at least one label and one chart; both are indexed without
			// a check.
			chartControl.Labels[0].Text = title;
			Chart chart = chartControl.Charts[0];
			// Clearing first makes each refresh replace the pie instead of adding another series
			// beside it.
			chart.Series.Clear();
			PieSeries pie = (PieSeries)chart.Series.Add(SeriesType.Pie);
			pie.DataLabels.Format = "<value>";
			pie.AddPie(ok, 0, "Normal", new Xceed.Chart.Standard.FillEffect(Color.LightGreen), new Xceed.Chart.Standard.LineProperties());
			pie.AddPie(alarm, 0, "Alarm", new Xceed.Chart.Standard.FillEffect(Color.Red), new Xceed.Chart.Standard.LineProperties());
			pie.Appearance.FillMode = AppearanceFillMode.OneColor;
			chartControl.Refresh();
		}

		// One line per category in alarm: its count, then the client names (ids without one).
		private void AddIssues(string category, int count, ArrayList clients, Hashtable names)
		{
			// The line depends on the count argument, not on clients.Count. A count of 0 gives no
			// line even if the list has ids.
			if (count == 0)
				return;
			string line = category + " (" + count + "):";
			// Each element is cast to string, so a non-string id throws here. With names holding
			// only "a" → "Host A", count 3 and clients a, b, c give "Offline (3): Host A b c".
			foreach (string client in clients)
			{
				string name = (string)names[client];
				line += " " + (name == null ? client : name);
			}
			issuesListBox.Items.Add(line);
		}

		private void DashboardForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Hiding first and then cancelling keeps the form and its charts alive for reuse.
			this.Visible = false;
			e.Cancel = true;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.chartsPanel = new System.Windows.Forms.TableLayoutPanel();
			this.offlineChartControl = new Xceed.Chart.ChartControl();
			this.rebootChartControl = new Xceed.Chart.ChartControl();
			this.latencyChartControl = new Xceed.Chart.ChartControl();
			this.rtChartControl = new Xceed.Chart.ChartControl();
			this.envChartControl = new Xceed.Chart.ChartControl();
			this.issuesListBox = new System.Windows.Forms.ListBox();
			this.chartsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// chartsPanel
			// 
			this.chartsPanel.ColumnCount = 5;
			this.chartsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.chartsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.chartsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.chartsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.chartsPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 20F));
			this.chartsPanel.Controls.Add(this.offlineChartControl, 0, 0);
			this.chartsPanel.Controls.Add(this.rebootChartControl, 1, 0);
			this.chartsPanel.Controls.Add(this.latencyChartControl, 2, 0);
			this.chartsPanel.Controls.Add(this.rtChartControl, 3, 0);
			this.chartsPanel.Controls.Add(this.envChartControl, 4, 0);
			this.chartsPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.chartsPanel.Location = new System.Drawing.Point(0, 0);
			this.chartsPanel.Name = "chartsPanel";
			this.chartsPanel.RowCount = 1;
			this.chartsPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.chartsPanel.Size = new System.Drawing.Size(900, 230);
			this.chartsPanel.TabIndex = 0;
			// 
			// offlineChartControl
			// 
			this.offlineChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.offlineChartControl.Name = "offlineChartControl";
			this.offlineChartControl.TabIndex = 0;
			// 
			// rebootChartControl
			// 
			this.rebootChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rebootChartControl.Name = "rebootChartControl";
			this.rebootChartControl.TabIndex = 1;
			// 
			// latencyChartControl
			// 
			this.latencyChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.latencyChartControl.Name = "latencyChartControl";
			this.latencyChartControl.TabIndex = 2;
			// 
			// rtChartControl
			// 
			this.rtChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtChartControl.Name = "rtChartControl";
			this.rtChartControl.TabIndex = 3;
			// 
			// envChartControl
			// 
			this.envChartControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.envChartControl.Name = "envChartControl";
			this.envChartControl.TabIndex = 4;
			// 
			// issuesListBox
			// 
			this.issuesListBox.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.issuesListBox.HorizontalScrollbar = true;
			this.issuesListBox.Location = new System.Drawing.Point(0, 230);
			this.issuesListBox.Name = "issuesListBox";
			this.issuesListBox.Size = new System.Drawing.Size(900, 134);
			this.issuesListBox.TabIndex = 1;
			// 
			// DashboardForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(900, 364);
			this.Controls.Add(this.chartsPanel);
			this.Controls.Add(this.issuesListBox);
			this.Name = "DashboardForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Overview Console...";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DashboardForm_Closing);
			this.chartsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
