/*
 * Edits the network-connectivity ping verification of a ClientConfiguration with a single
 * PingSettingsControl. The constructor loads the checked state, address, retries and timeout from
 * _cfg, and BuildConfig writes the same four values back.
 */
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Network connectivity (site down) settings: whether the agent first pings an address to
	/// verify the loss of connectivity before the alarm is raised.
	/// </summary>
	public class ConfigureSiteDownForm : ConfigureBlockForm
	{
		private MeldeTo.ProX.ProXiViewer.Templates.PingSettingsControl verifyPingSettings;

		public ConfigureSiteDownForm( ClientConfiguration cfg ) : base( cfg, "sitedownadv.html" )
		{
			InitializeComponent();

			verifyPingSettings.Checked = _cfg.IsConnectivityPingVerificationEnabled;
			verifyPingSettings.Address = _cfg.ConnectivityPingIP;
			verifyPingSettings.Retries = _cfg.ConnectivityPingRetries;
			verifyPingSettings.Timeout = _cfg.ConnectivityPingTimeout;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.verifyPingSettings = new MeldeTo.ProX.ProXiViewer.Templates.PingSettingsControl();
			this.SuspendLayout();
			this.verifyPingSettings.Caption = "Verification";
			this.verifyPingSettings.CheckText = "Verify by PING before raising the alarm";
			this.verifyPingSettings.Location = new System.Drawing.Point(12, 12);
			this.verifyPingSettings.Name = "verifyPingSettings";
			this.verifyPingSettings.TabIndex = 0;
			this.ClientSize = new System.Drawing.Size(374, 208);
			this.Controls.Add(this.verifyPingSettings);
			this.Name = "ConfigureSiteDownForm";
			this.Text = "Configure - Network Connectivity...";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Returns true without validation, and stores no rate because this panel leaves ShowRate
		/// unset.
		/// </summary>
		protected override bool BuildConfig()
		{
			_cfg.IsConnectivityPingVerificationEnabled = verifyPingSettings.Checked;
			_cfg.ConnectivityPingIP = verifyPingSettings.Address;
			_cfg.ConnectivityPingRetries = verifyPingSettings.Retries;
			_cfg.ConnectivityPingTimeout = verifyPingSettings.Timeout;
			return true;
		}
	}
}
