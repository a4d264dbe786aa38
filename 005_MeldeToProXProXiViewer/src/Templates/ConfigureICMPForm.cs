/*
 * Mirrors three trend flags of the configuration's PingConfiguration in check boxes: the
 * constructor loads them, and BuildConfig, run by Ok, writes them back.
 */
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Ping monitoring of a network device: which ping figures are collected as trends. The alarms
	/// themselves and their thresholds are set in the template grid.
	/// </summary>
	public class ConfigureICMPForm : ConfigureBlockForm
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox responseTimeCheckBox;
		private System.Windows.Forms.CheckBox packetLossCheckBox;
		private System.Windows.Forms.CheckBox availabilityCheckBox;

		public ConfigureICMPForm( ClientConfiguration cfg ) : base( cfg, "icmpadv.html" )
		{
			InitializeComponent();

			responseTimeCheckBox.Checked = _cfg.PingConfiguration.TrendResponseTime;
			packetLossCheckBox.Checked = _cfg.PingConfiguration.TrendPacketLoss;
			availabilityCheckBox.Checked = _cfg.PingConfiguration.TrendAvailability;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.responseTimeCheckBox = new System.Windows.Forms.CheckBox();
			this.packetLossCheckBox = new System.Windows.Forms.CheckBox();
			this.availabilityCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.groupBox1.Controls.Add(this.responseTimeCheckBox);
			this.groupBox1.Controls.Add(this.packetLossCheckBox);
			this.groupBox1.Controls.Add(this.availabilityCheckBox);
			this.groupBox1.Location = new System.Drawing.Point(12, 12);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(260, 96);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Collect Trends";
			this.responseTimeCheckBox.AutoSize = true;
			this.responseTimeCheckBox.Location = new System.Drawing.Point(12, 20);
			this.responseTimeCheckBox.Name = "responseTimeCheckBox";
			this.responseTimeCheckBox.Size = new System.Drawing.Size(230, 18);
			this.responseTimeCheckBox.TabIndex = 0;
			this.responseTimeCheckBox.Text = "Ping Response Time";
			this.packetLossCheckBox.AutoSize = true;
			this.packetLossCheckBox.Location = new System.Drawing.Point(12, 44);
			this.packetLossCheckBox.Name = "packetLossCheckBox";
			this.packetLossCheckBox.Size = new System.Drawing.Size(230, 18);
			this.packetLossCheckBox.TabIndex = 1;
			this.packetLossCheckBox.Text = "Ping Packet Loss";
			this.availabilityCheckBox.AutoSize = true;
			this.availabilityCheckBox.Location = new System.Drawing.Point(12, 68);
			this.availabilityCheckBox.Name = "availabilityCheckBox";
			this.availabilityCheckBox.Size = new System.Drawing.Size(230, 18);
			this.availabilityCheckBox.TabIndex = 2;
			this.availabilityCheckBox.Text = "Ping Availability";
			this.ClientSize = new System.Drawing.Size(284, 156);
			this.Controls.Add(this.groupBox1);
			this.Name = "ConfigureICMPForm";
			this.Text = "Configure - Ping Monitoring...";
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The flags are set on the PingConfiguration object itself rather than replacing it, so
		/// its other settings are kept. Cancel skips this method, which leaves all three flags as
		/// loaded.
		/// </summary>
		protected override bool BuildConfig()
		{
			_cfg.PingConfiguration.TrendResponseTime = responseTimeCheckBox.Checked;
			_cfg.PingConfiguration.TrendPacketLoss = packetLossCheckBox.Checked;
			_cfg.PingConfiguration.TrendAvailability = availabilityCheckBox.Checked;
			return true;
		}
	}
}
