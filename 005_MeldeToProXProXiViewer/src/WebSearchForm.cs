using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Web;

namespace MeldeTo.ProX.ProXiViewer {
	/// <summary>
	/// The web search form.
	/// </summary>
	public class WebSearchForm : Form {
		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.ComponentModel.IContainer components = null;
		private ProXiConnector _pc;
		private string _search;
		private string _searchPrefix;

		protected override void Dispose( bool disposing ) {
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Constructs a new instance.
		/// </summary>
		public WebSearchForm(ProXiConnector pc) {
			InitializeComponent();
			_pc = pc;
			_search = "";
			Hashtable sys = _pc.GetSystemParameters();
			_searchPrefix = "http://www.google.com/search?hl=en&lr=&q=";
			if (sys.ContainsKey("SearchPrefix")) {
				_searchPrefix = (string)sys["SearchPrefix"];
			}
			ProXiUtil.ModifyFormTitle(this, pc);
		}

		/// <summary>
		/// Required method for Windows Forms Designer support.  Do not edit using the code editor.
		/// Windows Forms Designer might not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WebSearchForm));
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.SuspendLayout();
			// 
			// webBrowser1
			// 
			this.webBrowser1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.webBrowser1.Location = new System.Drawing.Point(0, 0);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(590, 526);
			this.webBrowser1.TabIndex = 0;
			// 
			// WebSearchForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(590, 526);
			this.Controls.Add(this.webBrowser1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "WebSearchForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Web Search...";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WebSearchForm_FormClosing);
			this.Load += new System.EventHandler(this.WebSearchForm_Load);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// On load.
		/// </summary>
		private void WebSearchForm_Load(object sender, System.EventArgs e) {
		}

		/// <summary>
		/// Looks up this particular search term.
		/// </summary>
		public void DoSearch(string search) {
			try {
				_search = search;
				string query = _searchPrefix + HttpUtility.UrlEncode(search);
				this.webBrowser1.Url = new System.Uri(query);
				this.Show();
			} catch (Exception ex) {
				ProXiUtil.Print(ex);
			}
		}

		/// <summary>
		/// Goes to a url.
		/// </summary>
		public void GotoURL(string url) {
			this.Text = url;
			try {
				this.webBrowser1.Url = new Uri(url);
			} catch (Exception) {
				try {
					this.webBrowser1.Url = new Uri("http://" + url);
				} catch (Exception) {
				}
			}
		}

		#region static functions

		private static WebSearchForm _me = null;

		/// <summary>
		/// Gets an instance.
		/// </summary>
		public static WebSearchForm GetForm(ProXiConnector pc) {
			if (_me == null)
				_me = new WebSearchForm(pc);
			return _me;
		}

		/// <summary>
		/// Resets this form since it just got closed
		/// </summary>
		private static void ResetForm() {
			_me = null;
		}

		private void WebSearchForm_FormClosing(object sender, FormClosingEventArgs e) {
			ResetForm();
		}

		#endregion
	}
}
