/*
 * Tool window that hosts a MultilineTicker filling its panel and feeds it status topics. The
 * constructor builds the ticker and starts its scrolling thread with a single "Not Connected."
 * message, and RefreshTicker later replaces the topics with the current issue lists. Closing only
 * hides the form, so the same instance and its ticker can be shown again.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer.Tools
{
	public class IssueTickerForm : System.Windows.Forms.Form
	{
		private MeldeTo.ProX.ProXiViewer.Widgets.MultilineTicker ticker;
        private System.Windows.Forms.Panel tickerPanel;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public IssueTickerForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // BuildTicker has to run first because StartTicker uses the ticker it creates.
            BuildTicker();
            StartTicker();
		}

        protected void BuildTicker() {
            ticker=new MultilineTicker();
            ticker.Dock=DockStyle.Fill;
            tickerPanel.Controls.Add(ticker);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
            this.tickerPanel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // tickerPanel
            // 
            this.tickerPanel.BackColor = System.Drawing.Color.Transparent;
            this.tickerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tickerPanel.Location = new System.Drawing.Point(0, 0);
            this.tickerPanel.Name = "tickerPanel";
            this.tickerPanel.Size = new System.Drawing.Size(592, 93);
            this.tickerPanel.TabIndex = 6;
            this.tickerPanel.Resize += new System.EventHandler(this.tickerPanel_Resize);
            // 
            // IssueTickerForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(592, 93);
            this.Controls.Add(this.tickerPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "IssueTickerForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Issue Ticker...";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.IssueTickerForm_Closing);
            this.ResumeLayout(false);

		}
		#endregion

        /// <summary>
        /// Call this only once per ticker: Start begins the ticker's thread, and a thread cannot be
        /// started a second time.
        /// </summary>
        public void StartTicker() {
            ticker.ClearTopics();
            ticker.AddMessage("Status","Not Connected.",Brushes.Blue);
            ticker.Start();
        }

        /// <summary>
        /// Empties the topic table, but the message already on screen keeps scrolling until the
        /// ticker moves on to its next topic.
        /// </summary>
        public void ClearTopics() {
            ticker.ClearTopics();
        }

        /// <summary>
        /// Blanks the shown title and message text at once but leaves the topic table as it is.
        /// </summary>
        public void ClearTopicsNow() {
            ticker.ClearTopicsNow();
        }

		/// <summary>
		/// Only the alarm, reboot and offline lists are shown; the counts and the "ok" lists are
		/// not used. The topics are cleared first, so a list that has emptied since the last
		/// refresh drops out.
		/// </summary>
		public void RefreshTicker(int online, int offline,ArrayList onlineClients, ArrayList offlineClients,
            int rebooted, int notrebooted, ArrayList rebootedClients, ArrayList notrebootedClients,
            int latencyok, int latencyalarm, ArrayList latencyokClients, ArrayList latencyalarmClients,
            int rtok, int rtalarm, ArrayList rtokClients, ArrayList rtalarmClients,
            int envok, int envalarm, ArrayList envokClients, ArrayList envalarmClients) {

            ticker.ClearTopics();
            // The ticker keeps topics in a Hashtable, so it cycles through them in the table's own
            // key order, not in the order of these calls.
            if(latencyalarmClients.Count>0) ticker.AddMessage("Application Packet Latency", latencyalarmClients,Brushes.Goldenrod);
            if(rtalarmClients.Count>0) ticker.AddMessage("Runtime Issues",rtalarmClients,Brushes.Red);
            if(envalarmClients.Count>0) ticker.AddMessage("Environment Issues",envalarmClients,Brushes.Blue);
            if(rebootedClients.Count>0) ticker.AddMessage("Rebooted (Last 24 hours)",rebootedClients,Brushes.Blue);
            if(offlineClients.Count>0) ticker.AddMessage("Offline", offlineClients,Brushes.Red);

		}

        private void IssueTickerForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling the close keeps the form and ticker alive; while the form is hidden, the
            // ticker's thread only polls once a second.
            Visible=false;
            e.Cancel=true;
        }

        private void tickerPanel_Resize(object sender, System.EventArgs e)
        {
            ProXiUtil.Print("Size Changed!!!!");
            // Passes the new panel size to the ticker, which drops its drawing surface so that the
            // next frame rebuilds its buffer.
            ticker.SetSize(tickerPanel.Width,tickerPanel.Height);        
        }
    }
}
