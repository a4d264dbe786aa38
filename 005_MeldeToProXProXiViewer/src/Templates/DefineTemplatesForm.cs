/*
 * Manages monitoring templates (configuration groups) through a ProXiConnector. LoadComputers
 * fetches one grid of computers, and cell 0 of each row holds that computer's template name.
 * LoadTemplates lists the templates, counts the matching grid rows for each name and keeps each
 * ClientConfiguration in its item's Tag. Selecting a template fills the lower list from the same
 * cached grid, so _gridData must be loaded before LoadTemplates runs. Each action calls the
 * connector and then reloads; rename and delete also reload the grid, because they move computers
 * to another template.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Settings > Monitoring Templates: lists the monitoring templates (configuration groups) the user
	/// may see, with the computers of the current filter that use each as their base template, and
	/// creates, copies, renames, deletes and edits them.
	/// </summary>
	public class DefineTemplatesForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ListView templatesListView;
		private System.Windows.Forms.ColumnHeader nameColumnHeader;
		private System.Windows.Forms.ColumnHeader agentTypeColumnHeader;
		private System.Windows.Forms.ColumnHeader customerColumnHeader;
		private System.Windows.Forms.ColumnHeader kindColumnHeader;
		private System.Windows.Forms.ColumnHeader publicColumnHeader;
		private System.Windows.Forms.ColumnHeader computersColumnHeader;
		private System.Windows.Forms.Label computersLabel;
		private System.Windows.Forms.ListView computersListView;
		private System.Windows.Forms.Button newButton;
		private System.Windows.Forms.Button newAddOnButton;
		private System.Windows.Forms.Button copyButton;
		private System.Windows.Forms.Button renameButton;
		private System.Windows.Forms.Button deleteButton;
		private System.Windows.Forms.Button editButton;
		private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.LinkLabel linkLabel1;

		/// <summary>
		/// Connector used for every read and write on this form.
		/// </summary>
		private ProXiConnector _pc;
		/// <summary>
		/// Grid filter, ignored when the user's view is limited.
		/// </summary>
		private string _filterBy;
		private string _filter;
		/// <summary>
		/// User columns shown in the computers list; entry i here is cell i+1 of each grid row.
		/// </summary>
		private ArrayList _columns = new ArrayList();
		/// <summary>
		/// Cached grid: row[0] is the template name and row[1..] holds the _columns values. Only
		/// LoadComputers reloads it.
		/// </summary>
		private string[][] _gridData;

		public DefineTemplatesForm( ProXiConnector pc, string filterBy, string filter, string[] columns )
		{
			InitializeComponent();

			_pc = pc;
			_filterBy = filterBy;
			_filter = filter;
			// Alarm and status columns hold indicator codes, not text worth listing.
			foreach( string column in columns )
			{
				// Skipped columns never reach _columns, so they are neither requested from the
				// grid nor shown.
				if( DbConnector.IsAlarmIndicatorColumn( column ) || column.StartsWith( "$@" ) || column.StartsWith( "!" ) ) continue;
				_columns.Add( column );
			}

			// LoadComputers must run before LoadTemplates, which counts computers in _gridData.
			// Passing null selects nothing, so the action buttons start disabled.
			LoadComputers();
			LoadTemplates( null );
			ProXiUtil.ModifyFormTitle( this, pc );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.templatesListView = new System.Windows.Forms.ListView();
			this.nameColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.agentTypeColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.customerColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.kindColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.publicColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.computersColumnHeader = new System.Windows.Forms.ColumnHeader();
			this.computersLabel = new System.Windows.Forms.Label();
			this.computersListView = new System.Windows.Forms.ListView();
			this.newButton = new System.Windows.Forms.Button();
			this.newAddOnButton = new System.Windows.Forms.Button();
			this.copyButton = new System.Windows.Forms.Button();
			this.renameButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			this.editButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.SuspendLayout();
			this.templatesListView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.templatesListView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.nameColumnHeader,
			this.agentTypeColumnHeader,
			this.customerColumnHeader,
			this.kindColumnHeader,
			this.publicColumnHeader,
			this.computersColumnHeader});
			this.templatesListView.FullRowSelect = true;
			this.templatesListView.HideSelection = false;
			this.templatesListView.Location = new System.Drawing.Point(12, 12);
			this.templatesListView.MultiSelect = false;
			this.templatesListView.Name = "templatesListView";
			this.templatesListView.Size = new System.Drawing.Size(600, 260);
			this.templatesListView.TabIndex = 0;
			this.templatesListView.View = System.Windows.Forms.View.Details;
			this.templatesListView.SelectedIndexChanged += new System.EventHandler(this.templatesListView_SelectedIndexChanged);
			this.templatesListView.DoubleClick += new System.EventHandler(this.editButton_Click);
			this.nameColumnHeader.Text = "Template";
			this.nameColumnHeader.Width = 200;
			this.agentTypeColumnHeader.Text = "Agent Type";
			this.agentTypeColumnHeader.Width = 100;
			this.customerColumnHeader.Text = "Customer";
			this.customerColumnHeader.Width = 100;
			this.kindColumnHeader.Text = "Kind";
			this.kindColumnHeader.Width = 70;
			this.publicColumnHeader.Text = "Public";
			this.publicColumnHeader.Width = 50;
			this.computersColumnHeader.Text = "Computers";
			this.computersColumnHeader.Width = 70;
			this.computersLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.computersLabel.AutoSize = true;
			this.computersLabel.Location = new System.Drawing.Point(12, 280);
			this.computersLabel.Name = "computersLabel";
			this.computersLabel.Size = new System.Drawing.Size(400, 13);
			this.computersLabel.Text = "Computers using the selected template as their base template:";
			this.computersListView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.computersListView.FullRowSelect = true;
			this.computersListView.Location = new System.Drawing.Point(12, 296);
			this.computersListView.Name = "computersListView";
			this.computersListView.Size = new System.Drawing.Size(600, 150);
			this.computersListView.TabIndex = 1;
			this.computersListView.View = System.Windows.Forms.View.Details;
			this.newButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.newButton.Location = new System.Drawing.Point(624, 12);
			this.newButton.Name = "newButton";
			this.newButton.Size = new System.Drawing.Size(100, 23);
			this.newButton.TabIndex = 2;
			this.newButton.Text = "&New...";
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			this.newAddOnButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.newAddOnButton.Location = new System.Drawing.Point(624, 41);
			this.newAddOnButton.Name = "newAddOnButton";
			this.newAddOnButton.Size = new System.Drawing.Size(100, 23);
			this.newAddOnButton.TabIndex = 3;
			this.newAddOnButton.Text = "New &Add-On...";
			this.newAddOnButton.Click += new System.EventHandler(this.newButton_Click);
			this.copyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.copyButton.Location = new System.Drawing.Point(624, 80);
			this.copyButton.Name = "copyButton";
			this.copyButton.Size = new System.Drawing.Size(100, 23);
			this.copyButton.TabIndex = 4;
			this.copyButton.Text = "&Copy...";
			this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
			this.renameButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.renameButton.Location = new System.Drawing.Point(624, 109);
			this.renameButton.Name = "renameButton";
			this.renameButton.Size = new System.Drawing.Size(100, 23);
			this.renameButton.TabIndex = 5;
			this.renameButton.Text = "&Rename...";
			this.renameButton.Click += new System.EventHandler(this.renameButton_Click);
			this.deleteButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.deleteButton.Location = new System.Drawing.Point(624, 138);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(100, 23);
			this.deleteButton.TabIndex = 6;
			this.deleteButton.Text = "&Delete";
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.editButton.Location = new System.Drawing.Point(624, 177);
			this.editButton.Name = "editButton";
			this.editButton.Size = new System.Drawing.Size(100, 23);
			this.editButton.TabIndex = 7;
			this.editButton.Text = "&Edit...";
			this.editButton.Click += new System.EventHandler(this.editButton_Click);
			this.closeButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(624, 423);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(100, 23);
			this.closeButton.TabIndex = 8;
			this.closeButton.Text = "Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(659, 400);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 9;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(736, 458);
			this.Controls.Add(this.templatesListView);
			this.Controls.Add(this.computersLabel);
			this.Controls.Add(this.computersListView);
			this.Controls.Add(this.newButton);
			this.Controls.Add(this.newAddOnButton);
			this.Controls.Add(this.copyButton);
			this.Controls.Add(this.renameButton);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.editButton);
			this.Controls.Add(this.closeButton);
			this.Controls.Add(this.linkLabel1);
			this.Name = "DefineTemplatesForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Monitoring Templates";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Reads the computers of the current filter: column 0 is the base template of each, the
		/// others are the user's columns shown in the computers list.
		/// </summary>
		private void LoadComputers()
		{
			// Example: with _columns {A, B}, columnNames becomes {template column, A, B}.
			string[] columnNames = new string[_columns.Count + 1];
			columnNames[0] = DbConnector.ConfigurationGroupColumn;
			_columns.CopyTo( columnNames, 1 );

			// For a limited view the user's limit filter replaces the filter this form was given.
			if( UserManager.ViewIsLimited() )
				_gridData = _pc.GetGridData( columnNames, -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), false );
			else
				_gridData = _pc.GetGridData( columnNames, -1, _filterBy, _filter, UserManager.GetCustomerID(), false );

			// Headers are rebuilt on every load. Grid rows carry one cell more than there are
			// headers, and templatesListView_SelectedIndexChanged drops it.
			computersListView.Columns.Clear();
			foreach( string column in _columns )
				computersListView.Columns.Add( ProXiUtil.GetCommonColumnName( column ), 120, HorizontalAlignment.Left );
		}

		/// <summary>
		/// Lists the templates in name order, without the agent update requests, and selects the
		/// named one if it is there.
		/// </summary>
		private void LoadTemplates( string select )
		{
			string[] names = _pc.GetConfigurationGroupNames( null, UserManager.GetCustomerID(), true, null );
			// Sorted with the default culture-aware string comparison.
			Array.Sort( names );

			templatesListView.BeginUpdate();
			templatesListView.Items.Clear();
			foreach( string name in names )
			{
				// One GetConfigurationGroup call per template, so the load cost grows with the
				// number of templates.
				ClientConfiguration cfg = _pc.GetConfigurationGroup( name );
				// Counts rows whose cell 0 equals the name exactly and case-sensitively; three
				// rows holding 'Servers' give 'Servers' a count of 3.
				int computers = 0;
				foreach( string[] row in _gridData )
					if( name.Equals( row[0] ) ) computers++;

				// IsBase is tested before IsMergeable, so a base template that is also mergeable
				// shows as Base.
				ListViewItem item = new ListViewItem( new string[] { name, cfg.AgentType, cfg.CustomerId,
					cfg.IsBase ? "Base" : ( cfg.IsMergeable ? "Add-On" : "Template" ), cfg.IsPublic ? "Yes" : "No", computers.ToString() } );
				// CanChange and deleteButton_Click later read the configuration from Tag without
				// fetching it again.
				item.Tag = cfg;
				templatesListView.Items.Add( item );
				// A null select never matches, so no item is selected.
				if( name.Equals( select ) ) item.Selected = true;
			}
			templatesListView.EndUpdate();
			// Called directly so the buttons and the computers list match the rebuilt list, even
			// when nothing ends up selected.
			templatesListView_SelectedIndexChanged( this, EventArgs.Empty );
		}

		private string SelectedTemplate
		{
			// MultiSelect is false, so there is at most one selected item.
			get { return templatesListView.SelectedItems.Count == 0 ? null : templatesListView.SelectedItems[0].Text; }
		}

		/// <summary>
		/// Base templates are changed only by super users, and a customer changes only the templates
		/// of its own customer; otherwise it says why and returns false.
		/// </summary>
		private bool CanChange( ClientConfiguration cfg )
		{
			string customer = UserManager.GetCustomerID();
			// The base check comes first: a department manager who is not a super user is still
			// refused a Base template. A null customer ID skips the customer check.
			if( cfg.IsBase && !UserManager.IsSuperUser() )
				ProXiUtil.ErrorDialog( this, "Cannot Change Template", "Only System Administrators are allowed to change Base templates." );
			else if( !UserManager.IsDepartmentManager() && customer != null && !customer.Equals( cfg.CustomerId ) )
				ProXiUtil.ErrorDialog( this, "Cannot Change Template", "This template belongs to another customer." );
			else
				return true;
			// Reached only after one of the two error dialogs.
			return false;
		}

		/// <summary>
		/// Asks for the name of a new template; null when cancelled, blank or already taken.
		/// </summary>
		private string AskNewName( string title, string defaultName )
		{
			InputDialog dlg = new InputDialog( title, "Template Name: ", defaultName );
			if( dlg.ShowDialog( this ) != DialogResult.OK ) return null;

			// The name is trimmed, so an all-blank name returns null with no message, while a
			// taken name shows an error.
			string name = dlg.GetResult().Trim();
			if( name.Length == 0 ) return null;
			if( _pc.ExistsClientConfiguration( name ) )
			{
				ProXiUtil.ErrorDialog( this, "Template Exists", "A template named '" + name + "' already exists." );
				return null;
			}
			return name;
		}

		private void templatesListView_SelectedIndexChanged( object sender, EventArgs e )
		{
			string name = SelectedTemplate;
			// The four buttons follow whether a template is selected; New, New Add-On and Close
			// stay enabled.
			copyButton.Enabled = renameButton.Enabled = deleteButton.Enabled = editButton.Enabled = name != null;

			computersListView.BeginUpdate();
			computersListView.Items.Clear();
			foreach( string[] row in _gridData )
			{
				// With no selection nothing is added, so the list stays empty.
				if( name == null || !name.Equals( row[0] ) ) continue;
				// Drops cell 0 so the cells line up with the _columns headers:
				// {'Servers','pc1','x'} becomes {'pc1','x'}.
				string[] cells = new string[row.Length - 1];
				Array.Copy( row, 1, cells, 0, cells.Length );
				computersListView.Items.Add( new ListViewItem( cells ) );
			}
			computersListView.EndUpdate();
		}

		/// <summary>
		/// New... makes an empty template of the chosen agent type, New Add-On... an empty add-on;
		/// a customer's template belongs to its customer. The editor opens on it.
		/// </summary>
		private void newButton_Click( object sender, EventArgs e )
		{
			// Both New buttons share this handler, and sender tells them apart.
			SelectorDialog typeDlg = new SelectorDialog( "Agent Type", "Agent type of the template: ", PutClient.StandardClient, new ArrayList( PutClient.AgentTypes ), true, false );
			// An empty agent type is treated like Cancel.
			if( typeDlg.ShowDialog( this ) != DialogResult.OK || typeDlg.GetResult().Length == 0 ) return;

			string name = AskNewName( sender == newAddOnButton ? "New Add-On Template..." : "New Template...", "" );
			if( name == null ) return;

			ClientConfiguration cfg = ClientConfiguration.GetEmptyConfiguration();
			cfg.AgentType = typeDlg.GetResult();
			cfg.IsMergeable = sender == newAddOnButton;
			// For a user without a customer ID, CustomerId stays as the empty configuration has
			// it.
			if( UserManager.GetCustomerID() != null ) cfg.CustomerId = UserManager.GetCustomerID();
			// If the add fails, nothing is reloaded.
			if( !_pc.AddConfigurationGroup( name, cfg ) ) return;

			LoadTemplates( name );
			// LoadTemplates selected the new name, so the editor opens on it. If that name is not
			// in the reloaded list, SelectedTemplate is null and no editor opens.
			editButton_Click( sender, e );
		}

		/// <summary>
		/// The copy is never a base template.
		/// </summary>
		private void copyButton_Click( object sender, EventArgs e )
		{
			// Copy is enabled only with a selection, so source is set here.
			string source = SelectedTemplate;
			string name = AskNewName( "Copy Template...", "Copy of " + source );
			if( name == null ) return;

			ClientConfiguration cfg = _pc.GetConfigurationGroup( source );
			cfg.IsBase = false;
			// Copying does not call CanChange, so any listed template can be copied. A customer's
			// copy is assigned to that customer.
			if( UserManager.GetCustomerID() != null ) cfg.CustomerId = UserManager.GetCustomerID();
			if( _pc.AddConfigurationGroup( name, cfg ) ) LoadTemplates( name );
		}

		/// <summary>
		/// Saves the template under the new name, then removes the old one, moving its computers to
		/// the new name.
		/// </summary>
		private void renameButton_Click( object sender, EventArgs e )
		{
			string oldName = SelectedTemplate;
			// Rename is enabled only with a selection, so SelectedItems[0] exists.
			ClientConfiguration cfg = (ClientConfiguration)templatesListView.SelectedItems[0].Tag;
			if( !CanChange( cfg ) ) return;

			string name = AskNewName( "Rename Template...", oldName );
			if( name == null ) return;

			// Because of &&, the old name is removed only if the add succeeded. If the removal
			// then fails, both names exist and nothing is reloaded.
			if( _pc.AddConfigurationGroup( name, _pc.GetConfigurationGroup( oldName ) ) && _pc.RemoveConfigurationGroup( oldName, name ) )
			{
				// The grid is reloaded because the computers' template names have changed.
				LoadComputers();
				LoadTemplates( name );
			}
		}

		/// <summary>
		/// The computers using a deleted (non add-on) template move to the template chosen, or to
		/// none when the choice is left blank.
		/// </summary>
		private void deleteButton_Click( object sender, EventArgs e )
		{
			string name = SelectedTemplate;
			ClientConfiguration cfg = (ClientConfiguration)templatesListView.SelectedItems[0].Tag;
			if( !CanChange( cfg ) ) return;

			// Add-ons keep this empty replacement. For other templates, a blank choice in the
			// dialog also leaves it empty.
			string replacement = string.Empty;
			if( !cfg.IsMergeable )
			{
				ArrayList others = new ArrayList();
				foreach( ListViewItem item in templatesListView.Items )
					if( item.Text != name && !( (ClientConfiguration)item.Tag ).IsMergeable ) others.Add( item.Text );

				SelectorDialog dlg = new SelectorDialog( "Delete Template", "Move the computers of '" + name + "' to: ", "", others, true, true );
				// Cancelling the chooser stops the delete; OK with a blank choice still deletes.
				if( dlg.ShowDialog( this ) != DialogResult.OK ) return;
				replacement = dlg.GetResult();
			}
			else if( MessageBox.Show( this, "Delete the add-on template '" + name + "'?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 ) != DialogResult.OK )
				return;

			if( _pc.RemoveConfigurationGroup( name, replacement ) )
			{
				LoadComputers();
				// The deleted name no longer exists, so null is passed and nothing is selected.
				LoadTemplates( null );
			}
		}

		private void editButton_Click( object sender, EventArgs e )
		{
			string name = SelectedTemplate;
			// Also reached from a double-click and from newButton_Click, either of which can leave
			// nothing selected.
			if( name == null ) return;

			EditTemplate dlg = new EditTemplate( _pc, name );
			dlg.ShowDialog( this );
			// The list is reloaded whatever the dialog returned. The grid is not reloaded, so the
			// counts still come from the earlier grid.
			LoadTemplates( name );
		}

		private void closeButton_Click( object sender, EventArgs e )
		{
			Close();
		}

		private void linkLabel1_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			HelpForm.GetInstance().ShowHelp( this, "http://www.help-site.example/olhelp/Configuration/templates.html" );
		}
	}
}
