/*
 * Adds three listener settings to the C2S dialog: the constructor copies port, thread count and
 * check rate from the configuration into bounded boxes, and OnFormClosing copies them back. The Ok
 * path is ConfigureBlockForm's: okButton_Click runs BuildConfig, sets DialogResult to OK and
 * closes, which reaches OnFormClosing. Cancel sets DialogResult.Cancel, so the edited listener
 * values are dropped.
 */
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// C2S Latency and Listener: the servers pinged, as in ConfigureC2SForm, plus this agent's own
	/// C2S listener (port and threads) and how often the latency is checked. The listener fields
	/// reach the configuration when the dialog closes with Ok.
	/// </summary>
	public class ConfigureC2SListenerForm : ConfigureC2SForm
	{
		private System.Windows.Forms.GroupBox listenerGroupBox;
		private System.Windows.Forms.Label portLabel;
		private System.Windows.Forms.NumericUpDown portNumericUpDown;
		private System.Windows.Forms.Label threadsLabel;
		private System.Windows.Forms.NumericUpDown threadsNumericUpDown;
		private System.Windows.Forms.Label rateLabel;
		private System.Windows.Forms.NumericUpDown rateNumericUpDown;

		public ConfigureC2SListenerForm( ClientConfiguration cfg, ProXiConnector pc ) : base( cfg, pc )
		{
			InitializeComponent();

			// A stored port of 0 loads as 1 and one of 70000 loads as 65535, and on Ok the clipped
			// value is the one saved.
			portNumericUpDown.Value = ConfigureBlockForm.Clip( portNumericUpDown, cfg.LANPingPort );
			threadsNumericUpDown.Value = ConfigureBlockForm.Clip( threadsNumericUpDown, cfg.LANPingThreads );
			rateNumericUpDown.Value = ConfigureBlockForm.Clip( rateNumericUpDown, cfg.LANPingAlarmsRate );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.listenerGroupBox = new System.Windows.Forms.GroupBox();
			this.portLabel = new System.Windows.Forms.Label();
			this.portNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.threadsLabel = new System.Windows.Forms.Label();
			this.threadsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.rateLabel = new System.Windows.Forms.Label();
			this.rateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.listenerGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.threadsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rateNumericUpDown)).BeginInit();
			this.SuspendLayout();
			this.listenerGroupBox.Controls.Add(this.portLabel);
			this.listenerGroupBox.Controls.Add(this.portNumericUpDown);
			this.listenerGroupBox.Controls.Add(this.threadsLabel);
			this.listenerGroupBox.Controls.Add(this.threadsNumericUpDown);
			this.listenerGroupBox.Controls.Add(this.rateLabel);
			this.listenerGroupBox.Controls.Add(this.rateNumericUpDown);
			this.listenerGroupBox.Location = new System.Drawing.Point(426, 8);
			this.listenerGroupBox.Name = "listenerGroupBox";
			this.listenerGroupBox.Size = new System.Drawing.Size(176, 169);
			this.listenerGroupBox.TabIndex = 40;
			this.listenerGroupBox.TabStop = false;
			this.listenerGroupBox.Text = "C2S Listener";
			this.portLabel.AutoSize = true;
			this.portLabel.Location = new System.Drawing.Point(10, 24);
			this.portLabel.Name = "portLabel";
			this.portLabel.Size = new System.Drawing.Size(80, 13);
			this.portLabel.Text = "Port";
			this.portNumericUpDown.Location = new System.Drawing.Point(92, 21);
			this.portNumericUpDown.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
			this.portNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.portNumericUpDown.Name = "portNumericUpDown";
			this.portNumericUpDown.Size = new System.Drawing.Size(70, 20);
			this.portNumericUpDown.TabIndex = 0;
			this.threadsLabel.AutoSize = true;
			this.threadsLabel.Location = new System.Drawing.Point(10, 50);
			this.threadsLabel.Name = "threadsLabel";
			this.threadsLabel.Size = new System.Drawing.Size(80, 13);
			this.threadsLabel.Text = "Threads";
			this.threadsNumericUpDown.Location = new System.Drawing.Point(92, 47);
			this.threadsNumericUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.threadsNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.threadsNumericUpDown.Name = "threadsNumericUpDown";
			this.threadsNumericUpDown.Size = new System.Drawing.Size(70, 20);
			this.threadsNumericUpDown.TabIndex = 1;
			this.rateLabel.AutoSize = true;
			this.rateLabel.Location = new System.Drawing.Point(10, 76);
			this.rateLabel.Name = "rateLabel";
			this.rateLabel.Size = new System.Drawing.Size(80, 13);
			this.rateLabel.Text = "Check rate (s)";
			this.rateNumericUpDown.Location = new System.Drawing.Point(92, 73);
			this.rateNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this.rateNumericUpDown.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.rateNumericUpDown.Name = "rateNumericUpDown";
			this.rateNumericUpDown.Size = new System.Drawing.Size(70, 20);
			this.rateNumericUpDown.TabIndex = 2;
			this.ClientSize = new System.Drawing.Size(612, 212);
			this.Controls.Add(this.listenerGroupBox);
			this.Name = "ConfigureC2SListenerForm";
			this.Text = "Configure - C2S Latency and Listener...";
			this.listenerGroupBox.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.portNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.threadsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rateNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// ConfigureC2SForm has stored the server list by now; the listener fields follow it.
		/// </summary>
		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			if( DialogResult == DialogResult.OK )
			{
				ClientConfig.LANPingPort = (int)portNumericUpDown.Value;
				ClientConfig.LANPingThreads = (int)threadsNumericUpDown.Value;
				ClientConfig.LANPingAlarmsRate = (int)rateNumericUpDown.Value;
			}
			// This runs after the writes, so the base closing logic already sees the new listener
			// values.
			base.OnFormClosing( e );
		}
	}
}
