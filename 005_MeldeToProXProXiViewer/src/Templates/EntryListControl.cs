using System;
using System.Collections;
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Turns the text typed into the Add dialog into a list entry. Throws when the text does not
	/// have the format the prompt asks for.
	/// </summary>
	public delegate object EntryParser( string text );

	/// <summary>
	/// A captioned list with Add..., Remove and Clear, used by the configure dialogs for the lists of
	/// their configuration block. Edits stay in the list; the dialog reads Entries on Ok.
	/// </summary>
	public class EntryListControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.ListBox entriesListBox;
		private System.Windows.Forms.Button addButton;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button clearButton;

		private string _prompt = "Name: ";
		private EntryParser _parser;

		public EntryListControl()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.entriesListBox = new System.Windows.Forms.ListBox();
			this.addButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.clearButton = new System.Windows.Forms.Button();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			this.groupBox1.Controls.Add(this.entriesListBox);
			this.groupBox1.Controls.Add(this.addButton);
			this.groupBox1.Controls.Add(this.removeButton);
			this.groupBox1.Controls.Add(this.clearButton);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(297, 166);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.entriesListBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.entriesListBox.HorizontalScrollbar = true;
			this.entriesListBox.IntegralHeight = false;
			this.entriesListBox.Location = new System.Drawing.Point(8, 18);
			this.entriesListBox.Name = "entriesListBox";
			this.entriesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.entriesListBox.Size = new System.Drawing.Size(200, 140);
			this.entriesListBox.TabIndex = 0;
			this.addButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.addButton.Location = new System.Drawing.Point(214, 18);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(75, 23);
			this.addButton.TabIndex = 1;
			this.addButton.Text = "&Add...";
			this.addButton.Click += new System.EventHandler(this.addButton_Click);
			this.removeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.removeButton.Location = new System.Drawing.Point(214, 47);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(75, 23);
			this.removeButton.TabIndex = 2;
			this.removeButton.Text = "&Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.clearButton.Location = new System.Drawing.Point(214, 76);
			this.clearButton.Name = "clearButton";
			this.clearButton.Size = new System.Drawing.Size(75, 23);
			this.clearButton.TabIndex = 3;
			this.clearButton.Text = "&Clear";
			this.clearButton.Click += new System.EventHandler(this.clearButton_Click);
			this.Controls.Add(this.groupBox1);
			this.Name = "EntryListControl";
			this.Size = new System.Drawing.Size(297, 166);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The caption of the list, also the title of its Add dialog.
		/// </summary>
		public string Caption
		{
			get { return groupBox1.Text; }
			set { groupBox1.Text = value; }
		}

		public string Prompt
		{
			get { return _prompt; }
			set { _prompt = value; }
		}

		/// <summary>
		/// Null adds the typed text itself, trimmed.
		/// </summary>
		public EntryParser Parser
		{
			get { return _parser; }
			set { _parser = value; }
		}

		/// <summary>
		/// A new list on every get, so a dialog can store it without the list box changing it later.
		/// </summary>
		public ArrayList Entries
		{
			get { return new ArrayList( entriesListBox.Items ); }
			set
			{
				entriesListBox.Items.Clear();
				foreach( object entry in value ) entriesListBox.Items.Add( entry );
			}
		}

		/// <summary>
		/// Splits comma-separated input into the field-separated text the configuration entries are
		/// built from, e.g. "citrix1, 1494" gives "citrix1\t1494".
		/// </summary>
		public static string ToFields( string text )
		{
			string[] fields = text.Split( ',' );
			for( int i = 0; i < fields.Length; i++ ) fields[i] = fields[i].Trim();
			return string.Join( ClientConfiguration.FieldSeparator.ToString(), fields );
		}

		private void addButton_Click( object sender, EventArgs e )
		{
			InputDialog dlg = new InputDialog( "Add " + Caption + "...", _prompt, "" );
			if( dlg.ShowDialog( this ) != DialogResult.OK ) return;

			string text = dlg.GetResult().Trim();
			if( text.Length == 0 ) return;
			try
			{
				entriesListBox.Items.Add( _parser == null ? text : _parser( text ) );
			}
			catch( Exception )
			{
				ProXiUtil.ErrorDialog( this, "Invalid Format", "The entry must be given as " + _prompt.TrimEnd( ' ', ':' ) + "." );
			}
		}

		private void removeButton_Click( object sender, EventArgs e )
		{
			if( MessageBox.Show( this, "Remove the selected entries from " + Caption + "?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) != DialogResult.OK ) return;

			foreach( object entry in new ArrayList( entriesListBox.SelectedItems ) ) entriesListBox.Items.Remove( entry );
		}

		private void clearButton_Click( object sender, EventArgs e )
		{
			if( MessageBox.Show( this, "Remove ALL entries from " + Caption + "?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) != DialogResult.OK ) return;

			entriesListBox.Items.Clear();
		}
	}
}
