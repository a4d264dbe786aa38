/*
 * Edits two groups of agent-to-gateway ping settings of a ClientConfiguration. The constructor
 * copies the stored values into two PingSettingsControl panels, and BuildConfig writes the panels'
 * values back onto the same _cfg object. Only the alarm panel sets ShowRate, so the verification
 * panel has no rate to load or store.
 */
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Agent to gateway connectivity settings: the PING that verifies a lost connection before the
	/// alarm is raised, and the ICMP ping alarms of the gateway address.
	/// </summary>
	public class ConfigureServerDownForm : ConfigureBlockForm
	{
		/// <summary>
		/// Verification panel, created by InitializeComponent; it is null until that call.
		/// </summary>
		private MeldeTo.ProX.ProXiViewer.Templates.PingSettingsControl verifyPingSettings;
		private MeldeTo.ProX.ProXiViewer.Templates.PingSettingsControl alarmPingSettings;

		public ConfigureServerDownForm( ClientConfiguration cfg ) : base( cfg, "serverdownadv.html" )
		{
			InitializeComponent();

			// This must come after InitializeComponent, because both panels are created there.
			verifyPingSettings.Checked = _cfg.IsAgentToGWPingVerificationEnabled;
			verifyPingSettings.Address = _cfg.AgentToGWPingVerificationIP;
			verifyPingSettings.Retries = _cfg.AgentToGWPingVerificationRetries;
			verifyPingSettings.Timeout = _cfg.AgentToGWPingVerificationTimeout;

			alarmPingSettings.Checked = _cfg.IsAgentToGWPingAlarmsEnabled;
			alarmPingSettings.Address = _cfg.AgentToGWPingAlarmsIP;
			alarmPingSettings.Rate = _cfg.AgentToGWPingAlarmsRate;
			alarmPingSettings.Retries = _cfg.AgentToGWPingAlarmsRetries;
			alarmPingSettings.Timeout = _cfg.AgentToGWPingAlarmsTimeout;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.verifyPingSettings = new MeldeTo.ProX.ProXiViewer.Templates.PingSettingsControl();
			this.alarmPingSettings = new MeldeTo.ProX.ProXiViewer.Templates.PingSettingsControl();
			this.SuspendLayout();
			this.verifyPingSettings.Caption = "Verification";
			this.verifyPingSettings.CheckText = "Verify by PING before raising the alarm";
			this.verifyPingSettings.Location = new System.Drawing.Point(12, 12);
			this.verifyPingSettings.Name = "verifyPingSettings";
			this.verifyPingSettings.TabIndex = 0;
			this.alarmPingSettings.Caption = "ICMP Ping";
			this.alarmPingSettings.CheckText = "Raise an alarm when the gateway does not answer PING";
			this.alarmPingSettings.Location = new System.Drawing.Point(12, 166);
			this.alarmPingSettings.Name = "alarmPingSettings";
			this.alarmPingSettings.ShowRate = true;
			this.alarmPingSettings.TabIndex = 1;
			this.ClientSize = new System.Drawing.Size(374, 362);
			this.Controls.Add(this.verifyPingSettings);
			this.Controls.Add(this.alarmPingSettings);
			this.Name = "ConfigureServerDownForm";
			this.Text = "Configure - Agent to Gateway Connectivity...";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Copies every panel value back into the fields the constructor read, then returns true
		/// without checking any of them.
		/// </summary>
		protected override bool BuildConfig()
		{
			_cfg.IsAgentToGWPingVerificationEnabled = verifyPingSettings.Checked;
			_cfg.AgentToGWPingVerificationIP = verifyPingSettings.Address;
			_cfg.AgentToGWPingVerificationRetries = verifyPingSettings.Retries;
			_cfg.AgentToGWPingVerificationTimeout = verifyPingSettings.Timeout;

			// All four values are written even when the box is unchecked, so the address, rate,
			// retries and timeout are kept when the alarm is turned off.
			_cfg.IsAgentToGWPingAlarmsEnabled = alarmPingSettings.Checked;
			_cfg.AgentToGWPingAlarmsIP = alarmPingSettings.Address;
			_cfg.AgentToGWPingAlarmsRate = alarmPingSettings.Rate;
			_cfg.AgentToGWPingAlarmsRetries = alarmPingSettings.Retries;
			_cfg.AgentToGWPingAlarmsTimeout = alarmPingSettings.Timeout;
			return true;
		}
	}
}
