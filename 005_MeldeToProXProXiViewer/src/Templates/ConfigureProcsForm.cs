/*
 * A fixed dialog that edits the list of monitored process names held in a ClientConfiguration. The
 * constructor copies MonitoredProcesses into a multi-select list box. Add, Remove and Clear change
 * only the list box; Remove and Clear first ask for an OK/Cancel confirmation that defaults to
 * Cancel. Only the Ok handler writes the list box contents back into the configuration, which
 * callers read through ClientConfig, so Cancel or closing the window leaves the stored list
 * unchanged. The Help link opens a help page through HelpForm.
 */
using System;
using System.Windows.Forms;
using System.Collections;

using MeldeTo.ProX.ProXiViewer.Widgets;
using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Data;  

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	public class ConfigureProcsForm : System.Windows.Forms.Form
	{
        private System.Windows.Forms.Button clearProcButton;
        private System.Windows.Forms.Button remProcButton;
        private System.Windows.Forms.Button addProcButton;
        private System.Windows.Forms.ListBox processesListBox; 
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.LinkLabel linkLabel1;
		/// <summary>
		/// Only MonitoredProcesses of this configuration is read or written by the dialog.
		/// </summary>
		private MeldeTo.ProX.Common.Data.ClientConfiguration _cfg;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureProcsForm));
			this.clearProcButton = new System.Windows.Forms.Button();
			this.remProcButton = new System.Windows.Forms.Button();
			this.addProcButton = new System.Windows.Forms.Button();
			this.processesListBox = new System.Windows.Forms.ListBox();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			// 
			// clearProcButton
			// 
			this.clearProcButton.Location = new System.Drawing.Point(351, 70);
			this.clearProcButton.Name = "clearProcButton";
			this.clearProcButton.Size = new System.Drawing.Size(75, 23);
			this.clearProcButton.TabIndex = 21;
			this.clearProcButton.Text = "&Clear";
			this.clearProcButton.UseVisualStyleBackColor = true;
			this.clearProcButton.Click += new System.EventHandler(this.clearProcButton_Click);
			// 
			// remProcButton
			// 
			this.remProcButton.Location = new System.Drawing.Point(351, 41);
			this.remProcButton.Name = "remProcButton";
			this.remProcButton.Size = new System.Drawing.Size(75, 23);
			this.remProcButton.TabIndex = 20;
			this.remProcButton.Text = "&Remove";
			this.remProcButton.Click += new System.EventHandler(this.remProcButton_Click);
			// 
			// addProcButton
			// 
			this.addProcButton.Location = new System.Drawing.Point(351, 12);
			this.addProcButton.Name = "addProcButton";
			this.addProcButton.Size = new System.Drawing.Size(75, 23);
			this.addProcButton.TabIndex = 19;
			this.addProcButton.Text = "&Add...";
			this.addProcButton.Click += new System.EventHandler(this.addProcButton_Click);
			// 
			// processesListBox
			// 
			this.processesListBox.Location = new System.Drawing.Point(12, 12);
			this.processesListBox.Name = "processesListBox";
			this.processesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
			this.processesListBox.Size = new System.Drawing.Size(333, 199);
			this.processesListBox.TabIndex = 18;
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(219, 216);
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
			this.okButton.Location = new System.Drawing.Point(138, 216);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 32;
			this.okButton.Text = "Ok";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(391, 221);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 39;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// ConfigureProcsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(432, 246);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.clearProcButton);
			this.Controls.Add(this.remProcButton);
			this.Controls.Add(this.addProcButton);
			this.Controls.Add(this.processesListBox);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ConfigureProcsForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Configure - Process Monitoring...";
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Setting this after construction does not refill the list box, because LoadForm runs only
        /// in the constructor.
        /// </summary>
        public ClientConfiguration ClientConfig
        {
            set { _cfg = value; }
            get { return _cfg; }
        }

        public ConfigureProcsForm( ClientConfiguration cfg )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_cfg = cfg;
			LoadForm();
		}

        /// <summary>
        /// okButton has DialogResult OK, so ShowDialog returns OK; BuildConfig must run before
        /// Close for the caller to see the edited list.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e)
        {
            BuildConfig();
            this.Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LoadForm()
        {
            foreach ( string process in _cfg.MonitoredProcesses )
            {
                processesListBox.Items.Add( process );
            }
        }

        private void winButton1_Click( object sender, EventArgs e )
        {
            // Shows the process-monitoring help text through the instance that
            // HelpViewerForm.GetInstance returns.
            HelpViewerForm hvForm = HelpViewerForm.GetInstance(  );
            hvForm.ShowHelp( "help\\advcfg_proc.txt" );
        }

        private void addProcButton_Click( object sender, EventArgs e )
        {
            // The name is added exactly as typed, so empty names and duplicates can end up in the
            // list.
            InputDialog dlg = new InputDialog( "Add Process...", "Process Name: ", "" );

            DialogResult ret = dlg.ShowDialog( this );
            if ( ret == DialogResult.OK )
            {
                string input = dlg.GetResult(  );
                processesListBox.Items.Add( input );
            }
        }

        private void remProcButton_Click( object sender, EventArgs e )
        {
            DialogResult ret = MessageBox.Show( this, "Remove selected processes from the list of monitored processes?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );
            if ( ret.Equals( DialogResult.Cancel ) ) // prevent deletion.
            {
            }
            else
            {
                // The selection is copied first because removing from Items changes SelectedItems
                // while it is being enumerated; for example, selecting "a" and "c" from "a", "b",
                // "c" leaves only "b".
                ArrayList slist = new ArrayList( processesListBox.SelectedItems );

                foreach ( string obj in slist )
                {
                    processesListBox.Items.Remove( obj );
                }
            }
        }

        private void clearProcButton_Click( object sender, EventArgs e )
        {
            // Button2 (Cancel) is the default, so pressing Enter keeps the list intact.
            DialogResult ret = MessageBox.Show( this, "Remove ALL processes from the list of monitored processes?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );
            if ( ret.Equals( DialogResult.Cancel ) ) // prevent deletion.
            {
            }
            else
            {
                processesListBox.Items.Clear(  );
            }
        }

        private void BuildConfig()
        {
            // A new ArrayList replaces the old collection, holding the list box entries in display
            // order at the moment Ok is pressed.
            _cfg.MonitoredProcesses = new ArrayList( processesListBox.Items );
        }

		private void linkLabel1_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			HelpForm hForm = HelpForm.GetInstance();
			// The page opens through HelpForm.GetInstance, with this dialog passed as the owner.
			hForm.ShowHelp( this, "http://www.help-site.example/olhelp/Configuration/processadv.html" );
		}
	}
}
