/*
 * Edits the service-monitoring part of a ClientConfiguration. The constructor fills three
 * EntryListControl lists, a restart count and a checkbox from _cfg, and BuildConfig writes them
 * all back. Only the timeframes list is given a parser, ParseTimeframe, which turns each typed
 * line into a ServiceTimeframeEntry.
 */
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Monitor Specific Services: the services watched, the clustered ones, the timeframes of
	/// services that do not use the global one, how often a stopped service is restarted, and
	/// whether installing or removing a service raises an alarm.
	/// </summary>
	public class ConfigureServicesForm : ConfigureBlockForm
	{
		private MeldeTo.ProX.ProXiViewer.Templates.EntryListControl servicesList;
		private MeldeTo.ProX.ProXiViewer.Templates.EntryListControl clusteredList;
		private MeldeTo.ProX.ProXiViewer.Templates.EntryListControl timeframesList;
		private System.Windows.Forms.Label restartsLabel;
		private System.Windows.Forms.NumericUpDown restartsNumericUpDown;
		private System.Windows.Forms.CheckBox installCheckBox;

		public ConfigureServicesForm( ClientConfiguration cfg ) : base( cfg, "serviceadv.html" )
		{
			InitializeComponent();

			// The parser is set right after InitializeComponent, because timeframesList is created
			// there.
			timeframesList.Parser = new EntryParser( ParseTimeframe );
			servicesList.Entries = _cfg.MonitoredServices;
			clusteredList.Entries = _cfg.MonitoredClusteredServices;
			timeframesList.Entries = _cfg.MonitoredServicesTimeframe;
			// NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
			// which this designer setup leaves at the defaults of 0..100. The stored count
			// therefore goes through Clip with the control before it is assigned.
			restartsNumericUpDown.Value = Clip( restartsNumericUpDown, _cfg.MonitoredServiceRestarts );
			installCheckBox.Checked = _cfg.IsServiceInstallationAlarmsEnabled;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.servicesList = new MeldeTo.ProX.ProXiViewer.Templates.EntryListControl();
			this.clusteredList = new MeldeTo.ProX.ProXiViewer.Templates.EntryListControl();
			this.timeframesList = new MeldeTo.ProX.ProXiViewer.Templates.EntryListControl();
			this.restartsLabel = new System.Windows.Forms.Label();
			this.restartsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.installCheckBox = new System.Windows.Forms.CheckBox();
			((System.ComponentModel.ISupportInitialize)(this.restartsNumericUpDown)).BeginInit();
			this.SuspendLayout();
			this.servicesList.Caption = "Monitored Services";
			this.servicesList.Location = new System.Drawing.Point(12, 12);
			this.servicesList.Name = "servicesList";
			this.servicesList.Prompt = "Service Name: ";
			this.servicesList.TabIndex = 0;
			this.clusteredList.Caption = "Clustered Services";
			this.clusteredList.Location = new System.Drawing.Point(315, 12);
			this.clusteredList.Name = "clusteredList";
			this.clusteredList.Prompt = "Service Name: ";
			this.clusteredList.TabIndex = 1;
			this.timeframesList.Caption = "Service Timeframes";
			this.timeframesList.Location = new System.Drawing.Point(12, 184);
			this.timeframesList.Name = "timeframesList";
			this.timeframesList.Prompt = "Service name, timeframe (s) (i.e., 'Spooler, 300'): ";
			this.timeframesList.TabIndex = 2;
			this.restartsLabel.AutoSize = true;
			this.restartsLabel.Location = new System.Drawing.Point(324, 205);
			this.restartsLabel.Name = "restartsLabel";
			this.restartsLabel.Size = new System.Drawing.Size(180, 13);
			this.restartsLabel.Text = "Auto-restart tries of a stopped service";
			this.restartsNumericUpDown.Location = new System.Drawing.Point(548, 202);
			this.restartsNumericUpDown.Name = "restartsNumericUpDown";
			this.restartsNumericUpDown.Size = new System.Drawing.Size(50, 20);
			this.restartsNumericUpDown.TabIndex = 3;
			this.installCheckBox.AutoSize = true;
			this.installCheckBox.Location = new System.Drawing.Point(327, 232);
			this.installCheckBox.Name = "installCheckBox";
			this.installCheckBox.Size = new System.Drawing.Size(280, 18);
			this.installCheckBox.TabIndex = 4;
			this.installCheckBox.Text = "Alarm when a service is installed or uninstalled";
			this.ClientSize = new System.Drawing.Size(624, 398);
			this.Controls.Add(this.servicesList);
			this.Controls.Add(this.clusteredList);
			this.Controls.Add(this.timeframesList);
			this.Controls.Add(this.restartsLabel);
			this.Controls.Add(this.restartsNumericUpDown);
			this.Controls.Add(this.installCheckBox);
			this.Name = "ConfigureServicesForm";
			this.Text = "Configure - Service Monitoring...";
			((System.ComponentModel.ISupportInitialize)(this.restartsNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The prompt asks for lines like 'Spooler, 300'. The line is split into fields by
		/// EntryListControl.ToFields, and those fields are passed to the ServiceTimeframeEntry
		/// constructor.
		/// </summary>
		private object ParseTimeframe( string text )
		{
			return new ServiceTimeframeEntry( EntryListControl.ToFields( text ) );
		}

		protected override bool BuildConfig()
		{
			_cfg.MonitoredServices = servicesList.Entries;
			_cfg.MonitoredClusteredServices = clusteredList.Entries;
			_cfg.MonitoredServicesTimeframe = timeframesList.Entries;
			// Value is a decimal, so it is cast to int to fit the configuration field.
			_cfg.MonitoredServiceRestarts = (int)restartsNumericUpDown.Value;
			_cfg.IsServiceInstallationAlarmsEnabled = installCheckBox.Checked;
			return true;
		}
	}
}
