/*
 * Edits the agent-level settings held in a ClientConfiguration, copying each stored value into a
 * control when the form opens and back into the same object in BuildConfig. The constructor passes
 * the configuration and a help page name to ConfigureBlockForm, and both methods then work on the
 * base class's _cfg. The controls keep no copy of their own, so the constructor and BuildConfig
 * must name the same properties. Numbers pass through Clip before reaching the spinners, and the
 * connectivity type is reduced to the two choices of the combo box.
 */
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// The agent's own settings in a template (the Agent button of the template editor): threads,
	/// connectivity type, log size, the rates of pinging, collection, configuration checks,
	/// profiles and heartbeats, and the diagnostics, logging, self-check and alarm switches.
	/// </summary>
	public class ConfigureAgentForm : ConfigureBlockForm
	{
		private System.Windows.Forms.Label threadsLabel;
		private System.Windows.Forms.NumericUpDown threadsNumericUpDown;
		private System.Windows.Forms.Label connectivityLabel;
		/// <summary>
		/// Its items are in index order, with 0 as Direct and 1 as Transient, and BuildConfig
		/// stores that index.
		/// </summary>
		private System.Windows.Forms.ComboBox connectivityComboBox;
		private System.Windows.Forms.Label logSizeLabel;
		private System.Windows.Forms.NumericUpDown logSizeNumericUpDown;
		private System.Windows.Forms.Label pingRateLabel;
		private System.Windows.Forms.NumericUpDown pingRateNumericUpDown;
		private System.Windows.Forms.Label collectionRateLabel;
		private System.Windows.Forms.NumericUpDown collectionRateNumericUpDown;
		private System.Windows.Forms.Label configRateLabel;
		private System.Windows.Forms.NumericUpDown configRateNumericUpDown;
		private System.Windows.Forms.Label profileRateLabel;
		private System.Windows.Forms.NumericUpDown profileRateNumericUpDown;
		private System.Windows.Forms.Label hbRateLabel;
		private System.Windows.Forms.NumericUpDown hbRateNumericUpDown;
		private System.Windows.Forms.Label hbLatencyLabel;
		private System.Windows.Forms.NumericUpDown hbLatencyNumericUpDown;
		private System.Windows.Forms.CheckBox diagnosticsCheckBox;
		private System.Windows.Forms.CheckBox advancedLogCheckBox;
		private System.Windows.Forms.CheckBox selfChecksCheckBox;
		private System.Windows.Forms.CheckBox detectAlarmsCheckBox;

		public ConfigureAgentForm( ClientConfiguration cfg ) : base( cfg, "agentadv.html" )
		{
			// Builds the controls before the constructor fills them from _cfg.
			InitializeComponent();

			threadsNumericUpDown.Value = Clip( threadsNumericUpDown, _cfg.VirtualAgentsThreads );
			// Any stored type other than 0 shows as Transient, so a value such as 2 is saved back
			// as 1 when BuildConfig runs.
			connectivityComboBox.SelectedIndex = _cfg.ConnectivityType == 0 ? 0 : 1;
			logSizeNumericUpDown.Value = Clip( logSizeNumericUpDown, _cfg.MaxLogSize );
			pingRateNumericUpDown.Value = Clip( pingRateNumericUpDown, _cfg.PingRate );
			collectionRateNumericUpDown.Value = Clip( collectionRateNumericUpDown, _cfg.CollectionPollRate );
			configRateNumericUpDown.Value = Clip( configRateNumericUpDown, _cfg.ConfigurationPollRate );
			profileRateNumericUpDown.Value = Clip( profileRateNumericUpDown, _cfg.ProfileRate );
			hbRateNumericUpDown.Value = Clip( hbRateNumericUpDown, _cfg.HbRate );
			hbLatencyNumericUpDown.Value = Clip( hbLatencyNumericUpDown, _cfg.HbLatency );
			diagnosticsCheckBox.Checked = _cfg.IsDiagnosticEnabled;
			advancedLogCheckBox.Checked = _cfg.IsAdvancedLogEnabled;
			selfChecksCheckBox.Checked = _cfg.DoSelfChecks;
			detectAlarmsCheckBox.Checked = _cfg.IsCheckAlarmsEnabled;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.threadsLabel = new System.Windows.Forms.Label();
			this.threadsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.connectivityLabel = new System.Windows.Forms.Label();
			this.connectivityComboBox = new System.Windows.Forms.ComboBox();
			this.logSizeLabel = new System.Windows.Forms.Label();
			this.logSizeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.pingRateLabel = new System.Windows.Forms.Label();
			this.pingRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.collectionRateLabel = new System.Windows.Forms.Label();
			this.collectionRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.configRateLabel = new System.Windows.Forms.Label();
			this.configRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.profileRateLabel = new System.Windows.Forms.Label();
			this.profileRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.hbRateLabel = new System.Windows.Forms.Label();
			this.hbRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.hbLatencyLabel = new System.Windows.Forms.Label();
			this.hbLatencyNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.diagnosticsCheckBox = new System.Windows.Forms.CheckBox();
			this.advancedLogCheckBox = new System.Windows.Forms.CheckBox();
			this.selfChecksCheckBox = new System.Windows.Forms.CheckBox();
			this.detectAlarmsCheckBox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.threadsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.logSizeNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pingRateNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.collectionRateNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.configRateNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.profileRateNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hbRateNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.hbLatencyNumericUpDown)).BeginInit();
			this.SuspendLayout();
			this.threadsLabel.AutoSize = true;
			this.threadsLabel.Location = new System.Drawing.Point(15, 18);
			this.threadsLabel.Name = "threadsLabel";
			this.threadsLabel.Size = new System.Drawing.Size(170, 13);
			this.threadsLabel.Text = "Virtual agent threads";
			this.threadsNumericUpDown.Location = new System.Drawing.Point(190, 15);
			this.threadsNumericUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.threadsNumericUpDown.Name = "threadsNumericUpDown";
			this.threadsNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.threadsNumericUpDown.TabIndex = 0;
			this.logSizeLabel.AutoSize = true;
			this.logSizeLabel.Location = new System.Drawing.Point(15, 44);
			this.logSizeLabel.Name = "logSizeLabel";
			this.logSizeLabel.Size = new System.Drawing.Size(170, 13);
			this.logSizeLabel.Text = "Max. agent log size";
			this.logSizeNumericUpDown.Location = new System.Drawing.Point(190, 41);
			this.logSizeNumericUpDown.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.logSizeNumericUpDown.Name = "logSizeNumericUpDown";
			this.logSizeNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.logSizeNumericUpDown.TabIndex = 1;
			this.pingRateLabel.AutoSize = true;
			this.pingRateLabel.Location = new System.Drawing.Point(15, 70);
			this.pingRateLabel.Name = "pingRateLabel";
			this.pingRateLabel.Size = new System.Drawing.Size(170, 13);
			this.pingRateLabel.Text = "Ping rate (s)";
			this.pingRateNumericUpDown.Location = new System.Drawing.Point(190, 67);
			this.pingRateNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this.pingRateNumericUpDown.Name = "pingRateNumericUpDown";
			this.pingRateNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.pingRateNumericUpDown.TabIndex = 2;
			this.collectionRateLabel.AutoSize = true;
			this.collectionRateLabel.Location = new System.Drawing.Point(15, 96);
			this.collectionRateLabel.Name = "collectionRateLabel";
			this.collectionRateLabel.Size = new System.Drawing.Size(170, 13);
			this.collectionRateLabel.Text = "Data collection rate (s)";
			this.collectionRateNumericUpDown.Location = new System.Drawing.Point(190, 93);
			this.collectionRateNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this.collectionRateNumericUpDown.Name = "collectionRateNumericUpDown";
			this.collectionRateNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.collectionRateNumericUpDown.TabIndex = 3;
			this.configRateLabel.AutoSize = true;
			this.configRateLabel.Location = new System.Drawing.Point(15, 122);
			this.configRateLabel.Name = "configRateLabel";
			this.configRateLabel.Size = new System.Drawing.Size(170, 13);
			this.configRateLabel.Text = "Configuration check rate (s)";
			this.configRateNumericUpDown.Location = new System.Drawing.Point(190, 119);
			this.configRateNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this.configRateNumericUpDown.Name = "configRateNumericUpDown";
			this.configRateNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.configRateNumericUpDown.TabIndex = 4;
			this.profileRateLabel.AutoSize = true;
			this.profileRateLabel.Location = new System.Drawing.Point(15, 148);
			this.profileRateLabel.Name = "profileRateLabel";
			this.profileRateLabel.Size = new System.Drawing.Size(170, 13);
			this.profileRateLabel.Text = "Profile rate (s)";
			this.profileRateNumericUpDown.Location = new System.Drawing.Point(190, 145);
			this.profileRateNumericUpDown.Maximum = new decimal(new int[] { 604800, 0, 0, 0 });
			this.profileRateNumericUpDown.Name = "profileRateNumericUpDown";
			this.profileRateNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.profileRateNumericUpDown.TabIndex = 5;
			this.hbRateLabel.AutoSize = true;
			this.hbRateLabel.Location = new System.Drawing.Point(15, 174);
			this.hbRateLabel.Name = "hbRateLabel";
			this.hbRateLabel.Size = new System.Drawing.Size(170, 13);
			this.hbRateLabel.Text = "Heartbeat rate (s)";
			this.hbRateNumericUpDown.Location = new System.Drawing.Point(190, 171);
			this.hbRateNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this.hbRateNumericUpDown.Name = "hbRateNumericUpDown";
			this.hbRateNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.hbRateNumericUpDown.TabIndex = 6;
			this.hbLatencyLabel.AutoSize = true;
			this.hbLatencyLabel.Location = new System.Drawing.Point(15, 200);
			this.hbLatencyLabel.Name = "hbLatencyLabel";
			this.hbLatencyLabel.Size = new System.Drawing.Size(170, 13);
			this.hbLatencyLabel.Text = "Max. heartbeat latency (ms)";
			this.hbLatencyNumericUpDown.Location = new System.Drawing.Point(190, 197);
			this.hbLatencyNumericUpDown.Maximum = new decimal(new int[] { 600000, 0, 0, 0 });
			this.hbLatencyNumericUpDown.Name = "hbLatencyNumericUpDown";
			this.hbLatencyNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.hbLatencyNumericUpDown.TabIndex = 7;
			this.connectivityLabel.AutoSize = true;
			this.connectivityLabel.Location = new System.Drawing.Point(15, 226);
			this.connectivityLabel.Name = "connectivityLabel";
			this.connectivityLabel.Size = new System.Drawing.Size(170, 13);
			this.connectivityLabel.Text = "Connectivity type";
			this.connectivityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.connectivityComboBox.Items.AddRange(new object[] { "Direct", "Transient" });
			this.connectivityComboBox.Location = new System.Drawing.Point(190, 223);
			this.connectivityComboBox.Name = "connectivityComboBox";
			this.connectivityComboBox.Size = new System.Drawing.Size(80, 21);
			this.connectivityComboBox.TabIndex = 8;
			this.diagnosticsCheckBox.AutoSize = true;
			this.diagnosticsCheckBox.Location = new System.Drawing.Point(290, 15);
			this.diagnosticsCheckBox.Name = "diagnosticsCheckBox";
			this.diagnosticsCheckBox.Size = new System.Drawing.Size(240, 18);
			this.diagnosticsCheckBox.TabIndex = 9;
			this.diagnosticsCheckBox.Text = "Collect diagnostics";
			this.advancedLogCheckBox.AutoSize = true;
			this.advancedLogCheckBox.Location = new System.Drawing.Point(290, 41);
			this.advancedLogCheckBox.Name = "advancedLogCheckBox";
			this.advancedLogCheckBox.Size = new System.Drawing.Size(240, 18);
			this.advancedLogCheckBox.TabIndex = 10;
			this.advancedLogCheckBox.Text = "Advanced agent logging";
			this.selfChecksCheckBox.AutoSize = true;
			this.selfChecksCheckBox.Location = new System.Drawing.Point(290, 67);
			this.selfChecksCheckBox.Name = "selfChecksCheckBox";
			this.selfChecksCheckBox.Size = new System.Drawing.Size(240, 18);
			this.selfChecksCheckBox.TabIndex = 11;
			this.selfChecksCheckBox.Text = "Perform self-checks";
			this.detectAlarmsCheckBox.AutoSize = true;
			this.detectAlarmsCheckBox.Location = new System.Drawing.Point(290, 93);
			this.detectAlarmsCheckBox.Name = "detectAlarmsCheckBox";
			this.detectAlarmsCheckBox.Size = new System.Drawing.Size(240, 18);
			this.detectAlarmsCheckBox.TabIndex = 12;
			this.detectAlarmsCheckBox.Text = "Detect alarms (off stops all monitoring)";
			this.ClientSize = new System.Drawing.Size(540, 292);
			this.Controls.Add(this.threadsLabel);
			this.Controls.Add(this.threadsNumericUpDown);
			this.Controls.Add(this.connectivityLabel);
			this.Controls.Add(this.connectivityComboBox);
			this.Controls.Add(this.logSizeLabel);
			this.Controls.Add(this.logSizeNumericUpDown);
			this.Controls.Add(this.pingRateLabel);
			this.Controls.Add(this.pingRateNumericUpDown);
			this.Controls.Add(this.collectionRateLabel);
			this.Controls.Add(this.collectionRateNumericUpDown);
			this.Controls.Add(this.configRateLabel);
			this.Controls.Add(this.configRateNumericUpDown);
			this.Controls.Add(this.profileRateLabel);
			this.Controls.Add(this.profileRateNumericUpDown);
			this.Controls.Add(this.hbRateLabel);
			this.Controls.Add(this.hbRateNumericUpDown);
			this.Controls.Add(this.hbLatencyLabel);
			this.Controls.Add(this.hbLatencyNumericUpDown);
			this.Controls.Add(this.diagnosticsCheckBox);
			this.Controls.Add(this.advancedLogCheckBox);
			this.Controls.Add(this.selfChecksCheckBox);
			this.Controls.Add(this.detectAlarmsCheckBox);
			this.Name = "ConfigureAgentForm";
			this.Text = "Configure - Agent...";
			((System.ComponentModel.ISupportInitialize)(this.threadsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.logSizeNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pingRateNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.collectionRateNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.configRateNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.profileRateNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hbRateNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.hbLatencyNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Writes every control back into _cfg, replacing the values loaded in the constructor even
		/// when the user changed nothing.
		/// </summary>
		protected override bool BuildConfig()
		{
			_cfg.VirtualAgentsThreads = (int)threadsNumericUpDown.Value;
			_cfg.ConnectivityType = connectivityComboBox.SelectedIndex;
			_cfg.MaxLogSize = (int)logSizeNumericUpDown.Value;
			_cfg.PingRate = (int)pingRateNumericUpDown.Value;
			_cfg.CollectionPollRate = (int)collectionRateNumericUpDown.Value;
			_cfg.ConfigurationPollRate = (int)configRateNumericUpDown.Value;
			_cfg.ProfileRate = (int)profileRateNumericUpDown.Value;
			_cfg.HbRate = (int)hbRateNumericUpDown.Value;
			_cfg.HbLatency = (int)hbLatencyNumericUpDown.Value;
			_cfg.IsDiagnosticEnabled = diagnosticsCheckBox.Checked;
			_cfg.IsAdvancedLogEnabled = advancedLogCheckBox.Checked;
			_cfg.DoSelfChecks = selfChecksCheckBox.Checked;
			_cfg.IsCheckAlarmsEnabled = detectAlarmsCheckBox.Checked;
			// No value is checked here, so the result is always true; the spinner ranges, such as
			// 0 to 100 threads or 0 to 600000 ms of heartbeat latency, are the only limits.
			return true;
		}
	}
}
