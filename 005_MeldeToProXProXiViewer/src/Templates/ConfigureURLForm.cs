/*
 * Dialog for editing a client configuration's list of monitored URL entries. The constructor loads
 * the configuration's Urls list into _urls. It then fills the list box with one "Name<tab>Url" row
 * per entry, in the same order, so a list box position is also an index into _urls. Add, Edit
 * (double-click or the Edit button) and Remove change _urls and the rows together. Only the Ok
 * handler assigns _urls back to the configuration's Urls; Cancel just closes.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	public class ConfigureURLForm : System.Windows.Forms.Form
	{
		private ClientConfiguration _cfg;
		/// <summary>
		/// Working list of UrlEntry objects; the removal and edit handlers rely on its order
		/// matching the list box rows.
		/// </summary>
		private ArrayList _urls;


		private System.Windows.Forms.Button clearURLButton;
		private System.Windows.Forms.Button removeURLButton;
		private System.Windows.Forms.Button addURLButton;
		private System.Windows.Forms.ListBox urlListBox;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.LinkLabel linkLabel1;

		public ClientConfiguration ClientConfig
		{
			get { return _cfg; }
			set { _cfg = value; }
		}
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		
		
		public ConfigureURLForm(ClientConfiguration cfg)
		{
			
			InitializeComponent();

			_cfg = cfg;

			LoadForm();

		}

	
		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();

		}

		private void okButton_Click(object sender, System.EventArgs e)
		{

			BuildConfig();
			this.Close();
		}

		private void LoadForm()
		{
			_urls = _cfg.Urls;
			buildURLList();

		}

		/// <summary>
		/// Rebuilds every row from _urls, so it is called after each change to _urls to keep row
		/// positions and list indexes aligned.
		/// </summary>
		private void buildURLList()
		{
            
			urlListBox.Items.Clear();
			foreach (UrlEntry urle in _urls)
			{
				string display = urle.Name + "\t" + urle.Url;
                
				urlListBox.Items.Add(display);

			}

		}

		private void BuildConfig()
		{
			_cfg.Urls=_urls;

		}

		private void winButton9_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Passing null opens the entry dialog with no entry to edit; the new entry is appended, so
		/// it becomes the last row.
		/// </summary>
		private void addURLButton_Click(object sender, System.EventArgs e)
		{

			AddMonitoredURLDialog amu = new AddMonitoredURLDialog(null);
			if (amu.ShowDialog(this) == DialogResult.OK)
			{
				_urls.Add(amu.GetEntry());
				buildURLList();
			}

		}

		private void removeURLButton_Click(object sender, System.EventArgs e)
		{
            
			DialogResult result = MessageBox.Show(this, "Remove selected URLs?", "Warning",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
			if (result == DialogResult.OK)
			{
				// The selection is copied first because removing items from the list box would
				// change SelectedItems during the loop.
				ArrayList urls = new ArrayList(urlListBox.SelectedItems);
				ArrayList urlsToRemove = new ArrayList();

				foreach (String url in urls)
				{
			
					// Positions are looked up before anything is removed, so each pos still
					// indexes the matching entry in _urls.
					int pos = urlListBox.Items.IndexOf(url);
					if (pos >= 0)
					{

						urlsToRemove.Add(_urls[pos]);
					}
				}
				foreach (String url in urls)
				{
					urlListBox.Items.Remove(url);
				}
				// Entries are removed by object rather than by index, since each removal shifts
				// the indexes of the later entries.
				foreach (UrlEntry urle in urlsToRemove)
				{
					_urls.Remove(urle);

				}
			}


		}

		private void clearURLButton_Click(object sender, System.EventArgs e)
		{
			DialogResult result = MessageBox.Show(this, "Remove ALL URLs?", "Warning",MessageBoxButtons.OKCancel,MessageBoxIcon.Warning);
			if (result == DialogResult.OK)
			{
			
				urlListBox.Items.Clear();
				_urls.Clear();
			}

		}

		private void urlListBox_DoubleClick(object sender, System.EventArgs e)
		{
			// SelectedIndex is -1 when nothing is selected; otherwise the entry at that index is
			// edited and the dialog's result replaces it in place.
			int index = urlListBox.SelectedIndex;
			if (index < 0)
				return;
			UrlEntry urle = (UrlEntry)_urls[index];
			
			AddMonitoredURLDialog amu = new AddMonitoredURLDialog(urle);
			if (amu.ShowDialog(this) == DialogResult.OK)
			{
				_urls[index] = amu.GetEntry();
				buildURLList();
			}




		}

		/// <summary>
		/// The Edit button shares the double-click path, so it edits the entry at the list box's
		/// SelectedIndex.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			urlListBox_DoubleClick(sender, e);
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			HelpForm hf = HelpForm.GetInstance();
            
			hf.ShowHelp(this,"http://www.helpdocs.example/olhelp/Configuration/urladv.html");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// The list box allows several selected rows for Remove, and the Ok and Cancel buttons
		/// carry DialogResult values that ShowDialog returns to the caller.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureURLForm));
			this.clearURLButton = new System.Windows.Forms.Button();
			this.removeURLButton = new System.Windows.Forms.Button();
			this.addURLButton = new System.Windows.Forms.Button();
			this.urlListBox = new System.Windows.Forms.ListBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.button1 = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// clearURLButton
			// 
			this.clearURLButton.Location = new System.Drawing.Point(350, 99);
			this.clearURLButton.Name = "clearURLButton";
			this.clearURLButton.Size = new System.Drawing.Size(75, 23);
			this.clearURLButton.TabIndex = 27;
			this.clearURLButton.Text = "&Clear";
			this.clearURLButton.UseVisualStyleBackColor = true;
			this.clearURLButton.Click += new System.EventHandler(this.clearURLButton_Click);
			// 
			// removeURLButton
			// 
			this.removeURLButton.Location = new System.Drawing.Point(351, 70);
			this.removeURLButton.Name = "removeURLButton";
			this.removeURLButton.Size = new System.Drawing.Size(75, 23);
			this.removeURLButton.TabIndex = 26;
			this.removeURLButton.Text = "&Remove";
			this.removeURLButton.Click += new System.EventHandler(this.removeURLButton_Click);
			// 
			// addURLButton
			// 
			this.addURLButton.Location = new System.Drawing.Point(351, 12);
			this.addURLButton.Name = "addURLButton";
			this.addURLButton.Size = new System.Drawing.Size(75, 23);
			this.addURLButton.TabIndex = 25;
			this.addURLButton.Text = "&Add...";
			this.addURLButton.Click += new System.EventHandler(this.addURLButton_Click);
			// 
			// urlListBox
			// 
			this.urlListBox.Location = new System.Drawing.Point(12, 12);
			this.urlListBox.Name = "urlListBox";
			this.urlListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.urlListBox.Size = new System.Drawing.Size(333, 212);
			this.urlListBox.TabIndex = 24;
			this.urlListBox.DoubleClick += new System.EventHandler(this.urlListBox_DoubleClick);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(221, 230);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 33;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(140, 230);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 32;
			this.okButton.Text = "Ok";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(350, 41);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(75, 23);
			this.button1.TabIndex = 34;
			this.button1.Text = "&Edit...";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(381, 235);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 39;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// ConfigureURLForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(437, 261);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.clearURLButton);
			this.Controls.Add(this.removeURLButton);
			this.Controls.Add(this.addURLButton);
			this.Controls.Add(this.urlListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ConfigureURLForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configure - URL Monitoring...";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

	}
}
