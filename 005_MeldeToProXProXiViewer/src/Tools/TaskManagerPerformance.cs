/*
 * A user control that polls a connector for one robot's performance figures and shows them as
 * labels, two gauges and two history graphs. The constructor reads the robot id and the current
 * user's credentials from the connector. StartCollecting shows a loading panel in place of the
 * other controls, then hands this control to a ThreadRunner whose Execute runs on a new thread.
 * CollectData fetches a fresh table every five seconds and passes it to UpdateScreenData, which
 * sends each control change to the UI thread and then reveals the controls. StopCollecting ends
 * the loop by advancing a shared generation counter.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer.Threading;

namespace MeldeTo.ProX.ProXiViewer.Tools {
	/// <summary>
	/// Shows the live performance figures of a remote robot in a task manager style view.
	/// </summary>
	public class TaskManagerPerformance : System.Windows.Forms.UserControl, ICollector {
		#region Private Components
		private System.Windows.Forms.GroupBox cpuGroupBox;
		private System.Windows.Forms.GroupBox cpuHistoryGroupBox;
		private System.Windows.Forms.GroupBox memGroupBox;
		private System.Windows.Forms.GroupBox memHistoryGroupBox;
		private System.Windows.Forms.GroupBox totalsGroupBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox memoryStatsGroupBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.GroupBox ioGroupBox;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.GroupBox sessionsGroupBox;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label handlesLabel;
		private System.Windows.Forms.Label processesLabel;
		private System.Windows.Forms.Label threadsLabel;
		private System.Windows.Forms.Label totalSessionsLabel;
		private System.Windows.Forms.Label inactiveSessionsLabel;
		private System.Windows.Forms.Label activeSessionsLabel;
		private System.Windows.Forms.Label pagesLabel;
		private System.Windows.Forms.Label contextSwitchLabel;
		private System.Windows.Forms.Label virtualMemoryLabel;
		private System.Windows.Forms.Label diskTimeLabel;
		private System.Windows.Forms.Label ioWritesLabel;
		private System.Windows.Forms.Label ioReadsLabel;
		private System.Windows.Forms.Panel cpuPanel;
		private System.Windows.Forms.Panel memPanel;
		private System.Windows.Forms.Panel cpuGraphPanel;
		private System.Windows.Forms.Panel memGraphPanel;
		private System.Windows.Forms.Panel panelTop;
		private System.Windows.Forms.Panel panelTopRight;
		private System.Windows.Forms.Panel panelTopLeft;
		#endregion

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cpuGroupBox = new System.Windows.Forms.GroupBox();
			this.cpuPanel = new System.Windows.Forms.Panel();
			this.cpuHistoryGroupBox = new System.Windows.Forms.GroupBox();
			this.cpuGraphPanel = new System.Windows.Forms.Panel();
			this.memGroupBox = new System.Windows.Forms.GroupBox();
			this.memPanel = new System.Windows.Forms.Panel();
			this.memHistoryGroupBox = new System.Windows.Forms.GroupBox();
			this.memGraphPanel = new System.Windows.Forms.Panel();
			this.totalsGroupBox = new System.Windows.Forms.GroupBox();
			this.handlesLabel = new System.Windows.Forms.Label();
			this.processesLabel = new System.Windows.Forms.Label();
			this.threadsLabel = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.memoryStatsGroupBox = new System.Windows.Forms.GroupBox();
			this.pagesLabel = new System.Windows.Forms.Label();
			this.contextSwitchLabel = new System.Windows.Forms.Label();
			this.virtualMemoryLabel = new System.Windows.Forms.Label();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.ioGroupBox = new System.Windows.Forms.GroupBox();
			this.diskTimeLabel = new System.Windows.Forms.Label();
			this.ioWritesLabel = new System.Windows.Forms.Label();
			this.ioReadsLabel = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.label8 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.sessionsGroupBox = new System.Windows.Forms.GroupBox();
			this.totalSessionsLabel = new System.Windows.Forms.Label();
			this.inactiveSessionsLabel = new System.Windows.Forms.Label();
			this.activeSessionsLabel = new System.Windows.Forms.Label();
			this.label10 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.panelTop = new System.Windows.Forms.Panel();
			this.panelTopRight = new System.Windows.Forms.Panel();
			this.panelTopLeft = new System.Windows.Forms.Panel();
			this.cpuGroupBox.SuspendLayout();
			this.cpuHistoryGroupBox.SuspendLayout();
			this.memGroupBox.SuspendLayout();
			this.memHistoryGroupBox.SuspendLayout();
			this.totalsGroupBox.SuspendLayout();
			this.memoryStatsGroupBox.SuspendLayout();
			this.ioGroupBox.SuspendLayout();
			this.sessionsGroupBox.SuspendLayout();
			this.panelTop.SuspendLayout();
			this.panelTopRight.SuspendLayout();
			this.panelTopLeft.SuspendLayout();
			this.SuspendLayout();
			// 
			// cpuGroupBox
			// 
			this.cpuGroupBox.Controls.Add(this.cpuPanel);
			this.cpuGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.cpuGroupBox.Location = new System.Drawing.Point(0, 0);
			this.cpuGroupBox.Name = "cpuGroupBox";
			this.cpuGroupBox.Size = new System.Drawing.Size(95, 100);
			this.cpuGroupBox.TabIndex = 0;
			this.cpuGroupBox.TabStop = false;
			this.cpuGroupBox.Text = "CPU Usage";
			// 
			// cpuPanel
			// 
			this.cpuPanel.BackColor = System.Drawing.Color.Black;
			this.cpuPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cpuPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cpuPanel.ForeColor = System.Drawing.Color.LightGreen;
			this.cpuPanel.Location = new System.Drawing.Point(3, 16);
			this.cpuPanel.Name = "cpuPanel";
			this.cpuPanel.Size = new System.Drawing.Size(89, 81);
			this.cpuPanel.TabIndex = 1;
			this.cpuPanel.Paint += new System.Windows.Forms.PaintEventHandler(this.cpuPanel_Paint);
			// 
			// cpuHistoryGroupBox
			// 
			this.cpuHistoryGroupBox.Controls.Add(this.cpuGraphPanel);
			this.cpuHistoryGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.cpuHistoryGroupBox.Location = new System.Drawing.Point(0, 0);
			this.cpuHistoryGroupBox.Name = "cpuHistoryGroupBox";
			this.cpuHistoryGroupBox.Size = new System.Drawing.Size(724, 100);
			this.cpuHistoryGroupBox.TabIndex = 1;
			this.cpuHistoryGroupBox.TabStop = false;
			this.cpuHistoryGroupBox.Text = "CPU Usage History";
			// 
			// cpuGraphPanel
			// 
			this.cpuGraphPanel.BackColor = System.Drawing.Color.Black;
			this.cpuGraphPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.cpuGraphPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cpuGraphPanel.ForeColor = System.Drawing.Color.LightGreen;
			this.cpuGraphPanel.Location = new System.Drawing.Point(3, 16);
			this.cpuGraphPanel.Name = "cpuGraphPanel";
			this.cpuGraphPanel.Size = new System.Drawing.Size(718, 81);
			this.cpuGraphPanel.TabIndex = 2;
			// 
			// memGroupBox
			// 
			this.memGroupBox.Controls.Add(this.memPanel);
			this.memGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.memGroupBox.Location = new System.Drawing.Point(0, 100);
			this.memGroupBox.Name = "memGroupBox";
			this.memGroupBox.Size = new System.Drawing.Size(95, 100);
			this.memGroupBox.TabIndex = 2;
			this.memGroupBox.TabStop = false;
			this.memGroupBox.Text = "Memory Usage";
			// 
			// memPanel
			// 
			this.memPanel.BackColor = System.Drawing.Color.Black;
			this.memPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.memPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.memPanel.ForeColor = System.Drawing.Color.LightGreen;
			this.memPanel.Location = new System.Drawing.Point(3, 16);
			this.memPanel.Name = "memPanel";
			this.memPanel.Size = new System.Drawing.Size(89, 81);
			this.memPanel.TabIndex = 1;
			// 
			// memHistoryGroupBox
			// 
			this.memHistoryGroupBox.Controls.Add(this.memGraphPanel);
			this.memHistoryGroupBox.Dock = System.Windows.Forms.DockStyle.Top;
			this.memHistoryGroupBox.Location = new System.Drawing.Point(0, 100);
			this.memHistoryGroupBox.Name = "memHistoryGroupBox";
			this.memHistoryGroupBox.Size = new System.Drawing.Size(724, 100);
			this.memHistoryGroupBox.TabIndex = 3;
			this.memHistoryGroupBox.TabStop = false;
			this.memHistoryGroupBox.Text = "Memory Usage History";
			// 
			// memGraphPanel
			// 
			this.memGraphPanel.BackColor = System.Drawing.Color.Black;
			this.memGraphPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.memGraphPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.memGraphPanel.ForeColor = System.Drawing.Color.LightGreen;
			this.memGraphPanel.Location = new System.Drawing.Point(3, 16);
			this.memGraphPanel.Name = "memGraphPanel";
			this.memGraphPanel.Size = new System.Drawing.Size(718, 81);
			this.memGraphPanel.TabIndex = 2;
			// 
			// totalsGroupBox
			// 
			this.totalsGroupBox.Controls.Add(this.handlesLabel);
			this.totalsGroupBox.Controls.Add(this.processesLabel);
			this.totalsGroupBox.Controls.Add(this.threadsLabel);
			this.totalsGroupBox.Controls.Add(this.label3);
			this.totalsGroupBox.Controls.Add(this.label2);
			this.totalsGroupBox.Controls.Add(this.label1);
			this.totalsGroupBox.Location = new System.Drawing.Point(6, 225);
			this.totalsGroupBox.Name = "totalsGroupBox";
			this.totalsGroupBox.Size = new System.Drawing.Size(184, 66);
			this.totalsGroupBox.TabIndex = 4;
			this.totalsGroupBox.TabStop = false;
			this.totalsGroupBox.Text = "Totals";
			// 
			// handlesLabel
			// 
			this.handlesLabel.Location = new System.Drawing.Point(122, 20);
			this.handlesLabel.Name = "handlesLabel";
			this.handlesLabel.Size = new System.Drawing.Size(50, 13);
			this.handlesLabel.TabIndex = 3;
			this.handlesLabel.Text = "               ";
			this.handlesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// processesLabel
			// 
			this.processesLabel.Location = new System.Drawing.Point(122, 46);
			this.processesLabel.Name = "processesLabel";
			this.processesLabel.Size = new System.Drawing.Size(50, 13);
			this.processesLabel.TabIndex = 5;
			this.processesLabel.Text = "                ";
			this.processesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// threadsLabel
			// 
			this.threadsLabel.Location = new System.Drawing.Point(122, 33);
			this.threadsLabel.Name = "threadsLabel";
			this.threadsLabel.Size = new System.Drawing.Size(50, 13);
			this.threadsLabel.TabIndex = 4;
			this.threadsLabel.Text = "                ";
			this.threadsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(7, 46);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Processes";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 33);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(46, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Threads";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(7, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(46, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Handles";
			// 
			// memoryStatsGroupBox
			// 
			this.memoryStatsGroupBox.Controls.Add(this.pagesLabel);
			this.memoryStatsGroupBox.Controls.Add(this.contextSwitchLabel);
			this.memoryStatsGroupBox.Controls.Add(this.virtualMemoryLabel);
			this.memoryStatsGroupBox.Controls.Add(this.label6);
			this.memoryStatsGroupBox.Controls.Add(this.label5);
			this.memoryStatsGroupBox.Controls.Add(this.label4);
			this.memoryStatsGroupBox.Location = new System.Drawing.Point(196, 225);
			this.memoryStatsGroupBox.Name = "memoryStatsGroupBox";
			this.memoryStatsGroupBox.Size = new System.Drawing.Size(184, 66);
			this.memoryStatsGroupBox.TabIndex = 5;
			this.memoryStatsGroupBox.TabStop = false;
			this.memoryStatsGroupBox.Text = "Memory";
			// 
			// pagesLabel
			// 
			this.pagesLabel.Location = new System.Drawing.Point(128, 42);
			this.pagesLabel.Name = "pagesLabel";
			this.pagesLabel.Size = new System.Drawing.Size(50, 13);
			this.pagesLabel.TabIndex = 8;
			this.pagesLabel.Text = "             ";
			this.pagesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// contextSwitchLabel
			// 
			this.contextSwitchLabel.Location = new System.Drawing.Point(128, 29);
			this.contextSwitchLabel.Name = "contextSwitchLabel";
			this.contextSwitchLabel.Size = new System.Drawing.Size(50, 13);
			this.contextSwitchLabel.TabIndex = 7;
			this.contextSwitchLabel.Text = "             ";
			this.contextSwitchLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// virtualMemoryLabel
			// 
			this.virtualMemoryLabel.Location = new System.Drawing.Point(128, 16);
			this.virtualMemoryLabel.Name = "virtualMemoryLabel";
			this.virtualMemoryLabel.Size = new System.Drawing.Size(50, 13);
			this.virtualMemoryLabel.TabIndex = 6;
			this.virtualMemoryLabel.Text = "             ";
			this.virtualMemoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 46);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(37, 13);
			this.label6.TabIndex = 3;
			this.label6.Text = "Pages";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 33);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(89, 13);
			this.label5.TabIndex = 2;
			this.label5.Text = "Context Switches";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(6, 20);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(76, 13);
			this.label4.TabIndex = 1;
			this.label4.Text = "Virtual Memory";
			// 
			// ioGroupBox
			// 
			this.ioGroupBox.Controls.Add(this.diskTimeLabel);
			this.ioGroupBox.Controls.Add(this.ioWritesLabel);
			this.ioGroupBox.Controls.Add(this.ioReadsLabel);
			this.ioGroupBox.Controls.Add(this.label7);
			this.ioGroupBox.Controls.Add(this.label8);
			this.ioGroupBox.Controls.Add(this.label9);
			this.ioGroupBox.Location = new System.Drawing.Point(196, 297);
			this.ioGroupBox.Name = "ioGroupBox";
			this.ioGroupBox.Size = new System.Drawing.Size(184, 66);
			this.ioGroupBox.TabIndex = 7;
			this.ioGroupBox.TabStop = false;
			this.ioGroupBox.Text = "Input/Output";
			// 
			// diskTimeLabel
			// 
			this.diskTimeLabel.Location = new System.Drawing.Point(128, 42);
			this.diskTimeLabel.Name = "diskTimeLabel";
			this.diskTimeLabel.Size = new System.Drawing.Size(50, 13);
			this.diskTimeLabel.TabIndex = 8;
			this.diskTimeLabel.Text = "            ";
			this.diskTimeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ioWritesLabel
			// 
			this.ioWritesLabel.Location = new System.Drawing.Point(128, 29);
			this.ioWritesLabel.Name = "ioWritesLabel";
			this.ioWritesLabel.Size = new System.Drawing.Size(50, 13);
			this.ioWritesLabel.TabIndex = 7;
			this.ioWritesLabel.Text = "            ";
			this.ioWritesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// ioReadsLabel
			// 
			this.ioReadsLabel.Location = new System.Drawing.Point(128, 16);
			this.ioReadsLabel.Name = "ioReadsLabel";
			this.ioReadsLabel.Size = new System.Drawing.Size(50, 13);
			this.ioReadsLabel.TabIndex = 6;
			this.ioReadsLabel.Text = "            ";
			this.ioReadsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 46);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(65, 13);
			this.label7.TabIndex = 3;
			this.label7.Text = "% Disk Time";
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(6, 33);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(115, 13);
			this.label8.TabIndex = 2;
			this.label8.Text = "I/O Writes  (bytes/sec)";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 20);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(113, 13);
			this.label9.TabIndex = 1;
			this.label9.Text = "I/O Reads (bytes/sec)";
			// 
			// sessionsGroupBox
			// 
			this.sessionsGroupBox.Controls.Add(this.totalSessionsLabel);
			this.sessionsGroupBox.Controls.Add(this.inactiveSessionsLabel);
			this.sessionsGroupBox.Controls.Add(this.activeSessionsLabel);
			this.sessionsGroupBox.Controls.Add(this.label10);
			this.sessionsGroupBox.Controls.Add(this.label11);
			this.sessionsGroupBox.Controls.Add(this.label12);
			this.sessionsGroupBox.Location = new System.Drawing.Point(6, 297);
			this.sessionsGroupBox.Name = "sessionsGroupBox";
			this.sessionsGroupBox.Size = new System.Drawing.Size(184, 66);
			this.sessionsGroupBox.TabIndex = 6;
			this.sessionsGroupBox.TabStop = false;
			this.sessionsGroupBox.Text = "Sessions";
			// 
			// totalSessionsLabel
			// 
			this.totalSessionsLabel.Location = new System.Drawing.Point(122, 42);
			this.totalSessionsLabel.Name = "totalSessionsLabel";
			this.totalSessionsLabel.Size = new System.Drawing.Size(50, 13);
			this.totalSessionsLabel.TabIndex = 8;
			this.totalSessionsLabel.Text = "                ";
			this.totalSessionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// inactiveSessionsLabel
			// 
			this.inactiveSessionsLabel.Location = new System.Drawing.Point(122, 29);
			this.inactiveSessionsLabel.Name = "inactiveSessionsLabel";
			this.inactiveSessionsLabel.Size = new System.Drawing.Size(50, 13);
			this.inactiveSessionsLabel.TabIndex = 7;
			this.inactiveSessionsLabel.Text = "                ";
			this.inactiveSessionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// activeSessionsLabel
			// 
			this.activeSessionsLabel.Location = new System.Drawing.Point(122, 16);
			this.activeSessionsLabel.Name = "activeSessionsLabel";
			this.activeSessionsLabel.Size = new System.Drawing.Size(50, 13);
			this.activeSessionsLabel.TabIndex = 6;
			this.activeSessionsLabel.Text = "                ";
			this.activeSessionsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(7, 46);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(76, 13);
			this.label10.TabIndex = 2;
			this.label10.Text = "Total Sessions";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(6, 33);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(90, 13);
			this.label11.TabIndex = 1;
			this.label11.Text = "Inactive Sessions";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(7, 20);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(82, 13);
			this.label12.TabIndex = 0;
			this.label12.Text = "Active Sessions";
			// 
			// panelTop
			// 
			this.panelTop.Controls.Add(this.panelTopRight);
			this.panelTop.Controls.Add(this.panelTopLeft);
			this.panelTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelTop.Location = new System.Drawing.Point(0, 0);
			this.panelTop.Name = "panelTop";
			this.panelTop.Size = new System.Drawing.Size(819, 206);
			this.panelTop.TabIndex = 8;
			// 
			// panelTopRight
			// 
			this.panelTopRight.Controls.Add(this.memHistoryGroupBox);
			this.panelTopRight.Controls.Add(this.cpuHistoryGroupBox);
			this.panelTopRight.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelTopRight.Location = new System.Drawing.Point(95, 0);
			this.panelTopRight.Name = "panelTopRight";
			this.panelTopRight.Size = new System.Drawing.Size(724, 206);
			this.panelTopRight.TabIndex = 1;
			// 
			// panelTopLeft
			// 
			this.panelTopLeft.Controls.Add(this.memGroupBox);
			this.panelTopLeft.Controls.Add(this.cpuGroupBox);
			this.panelTopLeft.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelTopLeft.Location = new System.Drawing.Point(0, 0);
			this.panelTopLeft.Name = "panelTopLeft";
			this.panelTopLeft.Size = new System.Drawing.Size(95, 206);
			this.panelTopLeft.TabIndex = 0;
			// 
			// TaskManagerPerformance
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelTop);
			this.Controls.Add(this.ioGroupBox);
			this.Controls.Add(this.sessionsGroupBox);
			this.Controls.Add(this.memoryStatsGroupBox);
			this.Controls.Add(this.totalsGroupBox);
			this.Name = "TaskManagerPerformance";
			this.Size = new System.Drawing.Size(819, 587);
			this.cpuGroupBox.ResumeLayout(false);
			this.cpuHistoryGroupBox.ResumeLayout(false);
			this.memGroupBox.ResumeLayout(false);
			this.memHistoryGroupBox.ResumeLayout(false);
			this.totalsGroupBox.ResumeLayout(false);
			this.totalsGroupBox.PerformLayout();
			this.memoryStatsGroupBox.ResumeLayout(false);
			this.memoryStatsGroupBox.PerformLayout();
			this.ioGroupBox.ResumeLayout(false);
			this.ioGroupBox.PerformLayout();
			this.sessionsGroupBox.ResumeLayout(false);
			this.sessionsGroupBox.PerformLayout();
			this.panelTop.ResumeLayout(false);
			this.panelTopRight.ResumeLayout(false);
			this.panelTopLeft.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		#region Variables
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// False until UpdateScreenData first completes; StopCollecting resets it, so the next
		/// StartCollecting shows the loading panel again.
		/// </summary>
		private bool initialized = false;
		private LoadingPanel loadingPanel = new LoadingPanel();
		/// <summary>
		/// Written on the UI thread and read on the collector thread, hence volatile. Each
		/// CollectData loop keeps running only while its captured copy still matches this value.
		/// </summary>
		private volatile int generation = 0;
		private ProXiConnector _pc = null;
		private string robotId = null;
		private string username = null;
		private string password = null;
		/// <summary>
		/// Cycles 0 to 5 and is passed to both history graph draws; the paint handler advances it
		/// as well as the collector.
		/// </summary>
		private int tick = 0;
		/// <summary>
		/// Replaced by the collector thread on each pass and read by UpdateScreenData on both the
		/// collector and UI threads.
		/// </summary>
		private Hashtable perfHash;
		#endregion
		#region Properties
		public string RobotId {
			get { return robotId; }
			set { robotId = value; }
		}
		public string Username {
			get { return username; }
			set { username = value; }
		}
		public string Password {
			get { return password; }
			set { password = value; }
		}
		#endregion
		/// <summary>
		/// Constructor
		/// </summary>
		public TaskManagerPerformance(ProXiConnector pc, string clientID) {
			InitializeComponent();
	
			_pc = pc;

			// The robot id is looked up from the grid row identified by clientID.
			robotId = _pc.GetGridData(clientID, DbConnector.FmitRobotIDColumn);
			username = _pc.GetUser().FmitUserId;
			password = _pc.GetUser().FmitPassword;
		}
		/// <summary>
		/// Starts the collection thread for collecting data
		/// </summary>
		public void StartCollecting() {
			// Only on the first start, or after a stop, is the loading panel added and the other
			// controls hidden.
			if(!initialized) {
				loadingPanel.Dock = DockStyle.Fill;
				loadingPanel.Location = new System.Drawing.Point(0, 0);
				loadingPanel.Size = new System.Drawing.Size(this.Width, this.Height);
				this.Controls.Add(loadingPanel);
				foreach(Control c in this.Controls) {
					if(c != loadingPanel)
						c.Visible = false;
				}
				loadingPanel.Visible = true;
			}

			// Each call starts another thread. Calling this twice without StopCollecting gives two
			// loops sharing one generation value.
			ThreadRunner tr = new ThreadRunner(this);
			Thread t = new Thread(new ThreadStart(tr.Execute));
			t.Start();
		}
		/// <summary>
		/// Updates the text on the controls which were created in a different thread in a thread safe manner.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="text"></param>
		public void UpdateControlText(Control control, string text) {
			// From a non-UI thread the call re-enters itself through Invoke, which blocks the
			// caller until the UI thread has set the text.
			if(control.InvokeRequired) {
				control.Invoke(new UpdateControlTextCallback(this.UpdateControlText), new Object[] {control, text});
			} else {
				control.Text = text + "\n";
			}
		}
		/// <summary>
		/// Updates the visibility of controls which were created in a different thread in a thread safe manner.
		/// </summary>
		/// <param name="control"></param>
		/// <param name="status"></param>
		public void UpdateControlVisible(Control control, bool status) {
			if(control.InvokeRequired) {
				control.Invoke(new UpdateControlVisibleCallback(this.UpdateControlVisible), new Object[] {control, status});
			} else {
				control.Visible = status;
			}
		}
		/// <summary>
		/// Updates the text on all the labels using a thread safe method
		/// </summary>
		private void UpdateScreenData() {
			// Needs more than 13 keys. With fewer, nothing is drawn, but the controls are still
			// revealed below.
			if(perfHash != null && perfHash.Keys.Count > 13) {
				// Update all the Amounts
				UpdateControlText(handlesLabel, (string)perfHash["HAN"]);
				UpdateControlText(threadsLabel, (string)perfHash["THR"]);
				UpdateControlText(processesLabel, (string)perfHash["PRO"]);
				UpdateControlText(virtualMemoryLabel, (string)perfHash["VM"]);
				UpdateControlText(contextSwitchLabel, (string)perfHash["CON"]);
				UpdateControlText(pagesLabel, (string)perfHash["PAG"]);
				UpdateControlText(activeSessionsLabel, (string)perfHash["ASS"]);
				UpdateControlText(inactiveSessionsLabel, (string)perfHash["ISS"]);
				UpdateControlText(totalSessionsLabel, (string)perfHash["TSS"]);
				UpdateControlText(ioReadsLabel, (string)perfHash["IOR"]);
				UpdateControlText(ioWritesLabel, (string)perfHash["IOW"]);
				UpdateControlText(diskTimeLabel, (string)perfHash["DIS"]);
				ArrayList cpu = (ArrayList)perfHash["PVC"];
				ArrayList mem = (ArrayList)perfHash["PVM"];
				// Draw the boxes
				double maxCPU = Convert.ToDouble((string)perfHash["CPU"], System.Globalization.NumberFormatInfo.InvariantInfo);
				foreach(object o in cpu) {
					string s = (string)o;
					double d = Convert.ToDouble(s, System.Globalization.NumberFormatInfo.InvariantInfo);
					if(d > maxCPU)
						maxCPU = d;
				}
				string maxVal = Math.Round(maxCPU, 2).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
				double maxMem = Convert.ToDouble((string)perfHash["MEM"], System.Globalization.NumberFormatInfo.InvariantInfo);
				foreach(object o in mem) {
					string s = (string)o;
					double d = Convert.ToDouble(s, System.Globalization.NumberFormatInfo.InvariantInfo);
					if(d > maxMem)
						maxMem = d;
				}
				string maxVal2 = Math.Round(maxMem, 2).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
				// Each gauge gets the current reading and the computed maximum; the other
				// arguments are fixed literals.
				GraphicsUtil.DrawMultiGauge( cpuPanel, (string)perfHash["CPU"], "0", "0", maxVal, "0", true);
				GraphicsUtil.DrawMultiGauge( memPanel, (string)perfHash["MEM"], "0", "0", maxVal2, "0", true);
				// Draw the Graphs
				GraphicsUtil.DrawHistoryGraph( cpuGraphPanel, (ArrayList)perfHash["PVC"], tick);
				GraphicsUtil.DrawHistoryGraph( memGraphPanel, (ArrayList)perfHash["PVM"], tick);
				// For example, tick 5 becomes 6 and is reset to 0, so the graphs see 0 to 5 in
				// turn.
				tick++;
				if(tick > 5)
					tick = 0;
			}
			// Set even when the table was missing or short, so the loading panel is dismissed
			// after any successful fetch.
			initialized = true;
			// Set all the controls to visible (in a thread safe way)
			foreach(Control c in this.Controls) {
				// A failure on one control is swallowed so that the rest are still shown.
				try {
					if(c != loadingPanel)
						UpdateControlVisible( c, true);
				} catch(Exception) {}
			}
			UpdateControlVisible(loadingPanel, false);
		}
		#region ICollector Interface
		/// <summary>
		/// Implemented as part of the ICollector interface. Loops through getting data and updating it
		/// </summary>
		public void CollectData() {
			// Captured once. StopCollecting's increment makes the loop condition fail at its next
			// check.
			int myGeneration = generation;
			// The loop runs until StopCollecting moves the generation on. The
			// check is made once per pass, so stopping can take up to one five-second sleep to take effect.
			while(myGeneration == generation) {
				try {
					perfHash = _pc.GetRobotPerformance(robotId, username, password);
					UpdateScreenData();			
				} catch(Exception) {
					loadingPanel.SetLabelText("Communication Error.  Retrying....");
				}
				// Stopping can take up to one sleep to take effect, because the generation is
				// checked only between passes.
				Thread.Sleep(5000);
			}
		}
		/// <summary>
		/// Implemented as part of the ICollector interface.
		/// </summary>
		public void StopCollecting() {
			// A new StartCollecting after this starts a loop that captures the new value, so the
			// old loop and the new loop do not match each other's generation.
			generation++;
			initialized = false;
		}
		#endregion

		/// <summary>
		/// Each repaint of the CPU gauge redraws everything from the latest table on the UI thread,
		/// and this also advances tick.
		/// </summary>
		private void cpuPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e) {
			UpdateScreenData();
		}

		/// <summary>
		/// These delegates let UpdateControlText and UpdateControlVisible pass themselves to
		/// Control.Invoke.
		/// </summary>
		private delegate void UpdateControlTextCallback(Control control, string text);
		private delegate void UpdateControlVisibleCallback(Control control, bool status);
	}
}
