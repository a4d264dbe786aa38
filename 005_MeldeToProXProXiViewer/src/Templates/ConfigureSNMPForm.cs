/*
 * Loads the configuration's SNMP settings into two check boxes, a version combo box and four
 * bounded number boxes. BuildConfig, run by Ok, writes them back to the same SnmpConfiguration,
 * and Cancel leaves it as loaded.
 */
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// SNMP polling of a network device: whether it is polled, the SNMP version, how often
	/// utilization and integrity are checked, timeout and retries, and whether the devices
	/// connected to it are profiled. The utilization alarms are set in the template grid.
	/// </summary>
	public class ConfigureSNMPForm : ConfigureBlockForm
	{
		private System.Windows.Forms.CheckBox enabledCheckBox;
		private System.Windows.Forms.Label versionLabel;
		private System.Windows.Forms.ComboBox versionComboBox;
		private System.Windows.Forms.Label pollLabel;
		private System.Windows.Forms.NumericUpDown pollNumericUpDown;
		private System.Windows.Forms.Label integrityLabel;
		private System.Windows.Forms.NumericUpDown integrityNumericUpDown;
		private System.Windows.Forms.Label timeoutLabel;
		private System.Windows.Forms.NumericUpDown timeoutNumericUpDown;
		private System.Windows.Forms.Label retriesLabel;
		private System.Windows.Forms.NumericUpDown retriesNumericUpDown;
		private System.Windows.Forms.CheckBox profileCheckBox;

		public ConfigureSNMPForm( ClientConfiguration cfg ) : base( cfg, "snmpadv.html" )
		{
			InitializeComponent();

			SnmpConfiguration snmp = _cfg.SnmpConfiguration;
			enabledCheckBox.Checked = snmp.IsSnmpMonitoringEnabled;
			// Text is set directly rather than by selecting an item, so a stored version outside
			// the list of '1' and '2c' still shows as typed text and is written back on Ok.
			versionComboBox.Text = snmp.Version;
			// None of the four boxes sets a Minimum, so each runs from 0 to its Maximum: 86400 for
			// polling, 604800 for integrity, 600 for timeout and 100 for retries. A stored timeout
			// of 900 loads as 600 and is saved as 600 on Ok.
			pollNumericUpDown.Value = Clip( pollNumericUpDown, snmp.UtilizationPollfrequency );
			integrityNumericUpDown.Value = Clip( integrityNumericUpDown, snmp.IntegrityCheckFrequency );
			timeoutNumericUpDown.Value = Clip( timeoutNumericUpDown, snmp.Timeout );
			retriesNumericUpDown.Value = Clip( retriesNumericUpDown, snmp.Retries );
			profileCheckBox.Checked = snmp.ProfileDevices;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.enabledCheckBox = new System.Windows.Forms.CheckBox();
			this.versionLabel = new System.Windows.Forms.Label();
			this.versionComboBox = new System.Windows.Forms.ComboBox();
			this.pollLabel = new System.Windows.Forms.Label();
			this.pollNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.integrityLabel = new System.Windows.Forms.Label();
			this.integrityNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.timeoutLabel = new System.Windows.Forms.Label();
			this.timeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.retriesLabel = new System.Windows.Forms.Label();
			this.retriesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.profileCheckBox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.pollNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.integrityNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).BeginInit();
			this.SuspendLayout();
			this.enabledCheckBox.AutoSize = true;
			this.enabledCheckBox.Location = new System.Drawing.Point(15, 12);
			this.enabledCheckBox.Name = "enabledCheckBox";
			this.enabledCheckBox.Size = new System.Drawing.Size(250, 18);
			this.enabledCheckBox.TabIndex = 0;
			this.enabledCheckBox.Text = "Poll the device by SNMP";
			this.versionLabel.AutoSize = true;
			this.versionLabel.Location = new System.Drawing.Point(15, 41);
			this.versionLabel.Name = "versionLabel";
			this.versionLabel.Size = new System.Drawing.Size(170, 13);
			this.versionLabel.Text = "SNMP Version";
			this.versionComboBox.Items.AddRange(new object[] { "1", "2c" });
			this.versionComboBox.Location = new System.Drawing.Point(190, 38);
			this.versionComboBox.Name = "versionComboBox";
			this.versionComboBox.Size = new System.Drawing.Size(80, 21);
			this.versionComboBox.TabIndex = 1;
			this.pollLabel.AutoSize = true;
			this.pollLabel.Location = new System.Drawing.Point(15, 68);
			this.pollLabel.Name = "pollLabel";
			this.pollLabel.Size = new System.Drawing.Size(170, 13);
			this.pollLabel.Text = "Utilization poll rate (s)";
			this.pollNumericUpDown.Location = new System.Drawing.Point(190, 65);
			this.pollNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this.pollNumericUpDown.Name = "pollNumericUpDown";
			this.pollNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.pollNumericUpDown.TabIndex = 2;
			this.integrityLabel.AutoSize = true;
			this.integrityLabel.Location = new System.Drawing.Point(15, 94);
			this.integrityLabel.Name = "integrityLabel";
			this.integrityLabel.Size = new System.Drawing.Size(170, 13);
			this.integrityLabel.Text = "Integrity check rate (s)";
			this.integrityNumericUpDown.Location = new System.Drawing.Point(190, 91);
			this.integrityNumericUpDown.Maximum = new decimal(new int[] { 604800, 0, 0, 0 });
			this.integrityNumericUpDown.Name = "integrityNumericUpDown";
			this.integrityNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.integrityNumericUpDown.TabIndex = 3;
			this.timeoutLabel.AutoSize = true;
			this.timeoutLabel.Location = new System.Drawing.Point(15, 120);
			this.timeoutLabel.Name = "timeoutLabel";
			this.timeoutLabel.Size = new System.Drawing.Size(170, 13);
			this.timeoutLabel.Text = "Timeout (s)";
			this.timeoutNumericUpDown.Location = new System.Drawing.Point(190, 117);
			this.timeoutNumericUpDown.Maximum = new decimal(new int[] { 600, 0, 0, 0 });
			this.timeoutNumericUpDown.Name = "timeoutNumericUpDown";
			this.timeoutNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.timeoutNumericUpDown.TabIndex = 4;
			this.retriesLabel.AutoSize = true;
			this.retriesLabel.Location = new System.Drawing.Point(15, 146);
			this.retriesLabel.Name = "retriesLabel";
			this.retriesLabel.Size = new System.Drawing.Size(170, 13);
			this.retriesLabel.Text = "Retries";
			this.retriesNumericUpDown.Location = new System.Drawing.Point(190, 143);
			this.retriesNumericUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.retriesNumericUpDown.Name = "retriesNumericUpDown";
			this.retriesNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.retriesNumericUpDown.TabIndex = 5;
			this.profileCheckBox.AutoSize = true;
			this.profileCheckBox.Location = new System.Drawing.Point(15, 172);
			this.profileCheckBox.Name = "profileCheckBox";
			this.profileCheckBox.Size = new System.Drawing.Size(250, 18);
			this.profileCheckBox.TabIndex = 6;
			this.profileCheckBox.Text = "Profile the connected devices";
			this.ClientSize = new System.Drawing.Size(290, 238);
			this.Controls.Add(this.enabledCheckBox);
			this.Controls.Add(this.versionLabel);
			this.Controls.Add(this.versionComboBox);
			this.Controls.Add(this.pollLabel);
			this.Controls.Add(this.pollNumericUpDown);
			this.Controls.Add(this.integrityLabel);
			this.Controls.Add(this.integrityNumericUpDown);
			this.Controls.Add(this.timeoutLabel);
			this.Controls.Add(this.timeoutNumericUpDown);
			this.Controls.Add(this.retriesLabel);
			this.Controls.Add(this.retriesNumericUpDown);
			this.Controls.Add(this.profileCheckBox);
			this.Name = "ConfigureSNMPForm";
			this.Text = "Configure - SNMP Monitoring...";
			((System.ComponentModel.ISupportInitialize)(this.pollNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.integrityNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		protected override bool BuildConfig()
		{
			SnmpConfiguration snmp = _cfg.SnmpConfiguration;
			snmp.IsSnmpMonitoringEnabled = enabledCheckBox.Checked;
			// Trim drops spaces typed around the version, so ' 2c ' is stored as '2c'.
			snmp.Version = versionComboBox.Text.Trim();
			snmp.UtilizationPollfrequency = (int)pollNumericUpDown.Value;
			snmp.IntegrityCheckFrequency = (int)integrityNumericUpDown.Value;
			snmp.Timeout = (int)timeoutNumericUpDown.Value;
			snmp.Retries = (int)retriesNumericUpDown.Value;
			snmp.ProfileDevices = profileCheckBox.Checked;
			return true;
		}
	}
}
