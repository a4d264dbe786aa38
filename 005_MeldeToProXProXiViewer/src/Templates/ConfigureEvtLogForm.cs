/*
 * Shows the configuration's monitored logs and log entries in two list controls and, on Ok,
 * assigns both lists back through BuildConfig. Only the entries list gets a parser, which turns
 * each typed line into a MonitoredLogEntry.
 */
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Windows Event Logs: the logs whose errors raise alarms, and single entries (log, source,
	/// event id, type) that raise one; a blank source or type matches any.
	/// </summary>
	public class ConfigureEvtLogForm : ConfigureBlockForm
	{
		private MeldeTo.ProX.ProXiViewer.Templates.EntryListControl logsList;
		private MeldeTo.ProX.ProXiViewer.Templates.EntryListControl entriesList;

		public ConfigureEvtLogForm( ClientConfiguration cfg ) : base( cfg, "evtlogadv.html" )
		{
			InitializeComponent();

			entriesList.Parser = new EntryParser( ParseLogEntry );
			logsList.Entries = _cfg.MonitoredLogs;
			entriesList.Entries = _cfg.MonitoredLogEntries;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.logsList = new MeldeTo.ProX.ProXiViewer.Templates.EntryListControl();
			this.entriesList = new MeldeTo.ProX.ProXiViewer.Templates.EntryListControl();
			this.SuspendLayout();
			this.logsList.Caption = "Event Logs";
			this.logsList.Location = new System.Drawing.Point(12, 12);
			this.logsList.Name = "logsList";
			this.logsList.Prompt = "Log Name (i.e., 'System'): ";
			this.logsList.TabIndex = 0;
			this.entriesList.Caption = "Event Entries";
			this.entriesList.Location = new System.Drawing.Point(315, 12);
			this.entriesList.Name = "entriesList";
			this.entriesList.Prompt = "Log, source, event id, type (i.e., 'System, Service Control Manager, 7034, Error'): ";
			this.entriesList.TabIndex = 1;
			this.ClientSize = new System.Drawing.Size(624, 226);
			this.Controls.Add(this.logsList);
			this.Controls.Add(this.entriesList);
			this.Name = "ConfigureEvtLogForm";
			this.Text = "Configure - Event Log Monitoring...";
			this.ResumeLayout(false);
		}
		#endregion

		private object ParseLogEntry( string text )
		{
			return new MonitoredLogEntry( EntryListControl.ToFields( text ) );
		}

		/// <summary>
		/// It always returns true, so Ok closes the dialog without any check made here.
		/// </summary>
		protected override bool BuildConfig()
		{
			_cfg.MonitoredLogs = logsList.Entries;
			_cfg.MonitoredLogEntries = entriesList.Entries;
			return true;
		}
	}
}
