/*
 * Edits two entry lists and two check rates of the configuration. The constructor gives each list
 * its own parser, URL lines to InternetUrlEntry and ping lines to InternetPingEntry, then loads
 * the lists and rates. BuildConfig, run by Ok, assigns all four back.
 */
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Internet Availability: the web sites loaded and the addresses pinged to tell whether the
	/// Internet is reachable, and how often each kind of check runs.
	/// </summary>
	public class ConfigureInternetDownForm : ConfigureBlockForm
	{
		private MeldeTo.ProX.ProXiViewer.Templates.EntryListControl urlsList;
		private MeldeTo.ProX.ProXiViewer.Templates.EntryListControl pingsList;
		private System.Windows.Forms.Label urlRateLabel;
		private System.Windows.Forms.NumericUpDown urlRateNumericUpDown;
		private System.Windows.Forms.Label pingRateLabel;
		private System.Windows.Forms.NumericUpDown pingRateNumericUpDown;

		public ConfigureInternetDownForm( ClientConfiguration cfg ) : base( cfg, "internetadv.html" )
		{
			InitializeComponent();

			urlsList.Parser = new EntryParser( ParseUrl );
			pingsList.Parser = new EntryParser( ParsePing );
			urlsList.Entries = _cfg.InternetUrls;
			pingsList.Entries = _cfg.InternetPings;
			// Neither rate box sets a Minimum, so the default of 0 applies and the range is 0 to
			// 86400. A stored rate of 90000 loads as 86400, and a negative one loads as 0.
			urlRateNumericUpDown.Value = Clip( urlRateNumericUpDown, _cfg.InternetCheckRate );
			pingRateNumericUpDown.Value = Clip( pingRateNumericUpDown, _cfg.InternetPingCheckRate );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.urlsList = new MeldeTo.ProX.ProXiViewer.Templates.EntryListControl();
			this.pingsList = new MeldeTo.ProX.ProXiViewer.Templates.EntryListControl();
			this.urlRateLabel = new System.Windows.Forms.Label();
			this.urlRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.pingRateLabel = new System.Windows.Forms.Label();
			this.pingRateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			((System.ComponentModel.ISupportInitialize)(this.urlRateNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pingRateNumericUpDown)).BeginInit();
			this.SuspendLayout();
			this.urlsList.Caption = "Internet Sites (HTTP)";
			this.urlsList.Location = new System.Drawing.Point(12, 12);
			this.urlsList.Name = "urlsList";
			this.urlsList.Prompt = "URL, timeout (ms) (i.e., 'http://www.example.com, 5000'): ";
			this.urlsList.TabIndex = 0;
			this.pingsList.Caption = "Internet Addresses (PING)";
			this.pingsList.Location = new System.Drawing.Point(315, 12);
			this.pingsList.Name = "pingsList";
			this.pingsList.Prompt = "Address, retries (i.e., '192.0.2.1, 3'): ";
			this.pingsList.TabIndex = 1;
			this.urlRateLabel.AutoSize = true;
			this.urlRateLabel.Location = new System.Drawing.Point(21, 189);
			this.urlRateLabel.Name = "urlRateLabel";
			this.urlRateLabel.Size = new System.Drawing.Size(120, 13);
			this.urlRateLabel.Text = "HTTP check rate (s)";
			this.urlRateNumericUpDown.Location = new System.Drawing.Point(147, 186);
			this.urlRateNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this.urlRateNumericUpDown.Name = "urlRateNumericUpDown";
			this.urlRateNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.urlRateNumericUpDown.TabIndex = 2;
			this.pingRateLabel.AutoSize = true;
			this.pingRateLabel.Location = new System.Drawing.Point(324, 189);
			this.pingRateLabel.Name = "pingRateLabel";
			this.pingRateLabel.Size = new System.Drawing.Size(120, 13);
			this.pingRateLabel.Text = "PING check rate (s)";
			this.pingRateNumericUpDown.Location = new System.Drawing.Point(450, 186);
			this.pingRateNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this.pingRateNumericUpDown.Name = "pingRateNumericUpDown";
			this.pingRateNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.pingRateNumericUpDown.TabIndex = 3;
			this.ClientSize = new System.Drawing.Size(624, 256);
			this.Controls.Add(this.urlsList);
			this.Controls.Add(this.pingsList);
			this.Controls.Add(this.urlRateLabel);
			this.Controls.Add(this.urlRateNumericUpDown);
			this.Controls.Add(this.pingRateLabel);
			this.Controls.Add(this.pingRateNumericUpDown);
			this.Name = "ConfigureInternetDownForm";
			this.Text = "Configure - Internet Availability...";
			((System.ComponentModel.ISupportInitialize)(this.urlRateNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pingRateNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		private object ParseUrl( string text )
		{
			return new InternetUrlEntry( EntryListControl.ToFields( text ) );
		}

		private object ParsePing( string text )
		{
			return new InternetPingEntry( EntryListControl.ToFields( text ) );
		}

		protected override bool BuildConfig()
		{
			_cfg.InternetUrls = urlsList.Entries;
			_cfg.InternetPings = pingsList.Entries;
			_cfg.InternetCheckRate = (int)urlRateNumericUpDown.Value;
			_cfg.InternetPingCheckRate = (int)pingRateNumericUpDown.Value;
			return true;
		}
	}
}
