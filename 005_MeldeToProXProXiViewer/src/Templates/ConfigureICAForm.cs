/*
 * Lists the configuration's ICA ports in one list control, whose parser builds an IcaPortEntry
 * from the fields of each typed line. On Ok the list is assigned back to IcaPorts.
 */
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// ICA Connection Test: the ICA listeners the agent connects to, each with its check rate,
	/// timeframe and response threshold.
	/// </summary>
	public class ConfigureICAForm : ConfigureBlockForm
	{
		private MeldeTo.ProX.ProXiViewer.Templates.EntryListControl icaList;

		public ConfigureICAForm( ClientConfiguration cfg ) : base( cfg, "icaadv.html" )
		{
			InitializeComponent();

			icaList.Parser = new EntryParser( ParseIcaPort );
			icaList.Entries = _cfg.IcaPorts;
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.icaList = new MeldeTo.ProX.ProXiViewer.Templates.EntryListControl();
			this.SuspendLayout();
			this.icaList.Caption = "ICA Servers";
			this.icaList.Location = new System.Drawing.Point(12, 12);
			this.icaList.Name = "icaList";
			this.icaList.Prompt = "Host, port, check rate (s), timeframe (s), threshold (ms) (i.e., 'citrix1, 1494, 60, 300, 2000'): ";
			this.icaList.Size = new System.Drawing.Size(408, 166);
			this.icaList.TabIndex = 0;
			this.Controls.Add(this.icaList);
			this.Name = "ConfigureICAForm";
			this.Text = "Configure - ICA Connection Monitoring...";
			this.ClientSize = new System.Drawing.Size(432, 226);
			this.ResumeLayout(false);
		}
		#endregion

		private object ParseIcaPort( string text )
		{
			return new IcaPortEntry( EntryListControl.ToFields( text ) );
		}

		/// <summary>
		/// It returns true unconditionally, so Ok always closes the dialog.
		/// </summary>
		protected override bool BuildConfig()
		{
			_cfg.IcaPorts = icaList.Entries;
			return true;
		}
	}
}
