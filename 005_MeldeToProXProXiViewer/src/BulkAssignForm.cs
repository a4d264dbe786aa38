/*
 * Shows a grid with one row per client and one narrow column per configuration template, and
 * writes the user's template assignments back through the connector. LoadForm builds the columns
 * in this order: three hidden key columns, the chosen info columns, the sorted non-mergeable
 * templates, the sorted mergeable templates, and a spacer. It then fills one row per client and
 * blanks out templates that do not fit that client's agent type or customer. Double-click and
 * popup-menu handlers change cells that hold the strings of true and false, and record the row's
 * client id in _changedClients. SaveForm sends only those clients, and Restore clears the set and
 * reloads the grid.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.PeldaVo;
using Xceed.Grid;
using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer.Templates;

namespace MeldeTo.ProX.ProXiViewer
{
	public class BulkAssignForm : Form
	{
		#region class private members

		private Xceed.Grid.GridControl gridControl2;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.GroupByRow groupByRow1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Panel panel1;
		private Button restoreButton;
		private Button cancelButton;
		private Button okButton;

		/// <summary>
		/// Requried designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Connector behind every read in this form (grid data, template names, configurations,
		/// assigned groups) and every save.
		/// </summary>
		private ProXiConnector _pc;
		/// <summary>
		/// Filter pair passed to GetGridData only when UserManager reports that the view is not
		/// limited.
		/// </summary>
		private string _filterBy;
		private string _filter;
		/// <summary>
		/// Column names requested by the caller. LoadForm drops the alarm and prefixed ones before
		/// it queries.
		/// </summary>
		private string[] _selectedColumns;
		/// <summary>
		/// The header rows are rebuilt on each load and kept here so each added column can style
		/// its header cells.
		/// </summary>
		private ColumnManagerRow _columnManager;
		private SlantLabelRow _slantRow;

		/// <summary>
		/// Keys are client ids and values are always 1, so only membership matters. SaveForm writes
		/// only rows whose id is a key.
		/// </summary>
		private Hashtable _changedClients = new Hashtable();
		// dirty block of code to disallow updating hidden columns and
		// to streamline update process / detection
		private int _fixedColumnIndex = -1;
		/// <summary>
		/// Sorted names of the templates a row may have at most one of, as enforced by
		/// baseTemplate_DoubleClick, paste and SaveForm.
		/// </summary>
		private string[] _allNonMergeableTemplates;
		/// <summary>
		/// Sorted names of the templates a row may combine freely. Each one toggles on its own.
		/// </summary>
		private string[] _allMergeableTemplates;

		/// <summary>
		/// Set by the copy commands and reset by LoadForm. Paste does nothing while this is false.
		/// </summary>
		private bool _copy = false;
		/// <summary>
		/// Filled by SetSelectedCell. True means a paste copies all template columns of the source
		/// row rather than one cell.
		/// </summary>
		private bool _wholeRowSelected = false;
		private DataCell _selectedCell = null;

		Font FONT_SLANTROW_BOLD = new System.Drawing.Font("Verdana",8,FontStyle.Bold, GraphicsUnit.Point);
		Font FONT_SLANTROW = new System.Drawing.Font("Verdana",8, FontStyle.Regular, GraphicsUnit.Point);

		BlankCellViewer gStatusColHeaderHorizViewer = new BlankCellViewer();    
		BlankGreenCellViewer gRedGreenViewer = new BlankGreenCellViewer();   
		
		/// <summary>
		/// Created once in SetupContextMenus, all starting disabled, and switched on or off by the
		/// click and copy handlers as the selection changes.
		/// </summary>
		private MenuItem _copyPopupMenuItem = null;
		private MenuItem _copyRowPopupMenuItem = null;
		private MenuItem _pastePopupMenuItem = null;
		private MenuItem _clearPopupMenuItem = null;
		private MenuItem _configurePopupMenuItem = null;

		/// <summary>
		/// Maps a template name to its configuration, fetched at most once while the form is open.
		/// Neither Restore nor LoadForm clears it, so a reload reuses earlier results.
		/// </summary>
		private Hashtable _configCache = new Hashtable();

		#endregion

		#region public methods

		/// <summary>
		/// The order matters here: SetupContextMenus needs gridControl2 from InitializeComponent,
		/// and LoadForm sets Enabled on the menu items that SetupContextMenus creates.
		/// </summary>
		public BulkAssignForm(ProXiConnector pc, string filterBy, string filter, string[] selectedColumns)
		{
			InitializeComponent();

			_pc = pc;
			_filterBy = filterBy;
			_filter = filter;
			_selectedColumns = selectedColumns;

			SetupContextMenus();

			this.LoadForm();
			ProXiUtil.ModifyFormTitle(this, pc);
		}

		#endregion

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
		/// The header rows added here are replaced by LoadForm, which clears FixedHeaderRows and
		/// builds its own.
		/// </summary>
		private void InitializeComponent()
		{
			this.gridControl2 = new Xceed.Grid.GridControl();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.groupByRow1 = new Xceed.Grid.GroupByRow();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.panel1 = new System.Windows.Forms.Panel();
			this.restoreButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.okButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gridControl2
			// 
			this.gridControl2.BackColor = System.Drawing.Color.FloralWhite;
			this.gridControl2.CellEditorDisplayConditions = Xceed.Grid.CellEditorDisplayConditions.CellIsCurrent;
			this.gridControl2.DataRowTemplate = this.dataRowTemplate1;
			this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridControl2.FixedHeaderRows.Add(this.groupByRow1);
			this.gridControl2.FixedHeaderRows.Add(this.columnManagerRow1);
			this.gridControl2.Location = new System.Drawing.Point(0, 0);
			this.gridControl2.Name = "gridControl2";
			this.gridControl2.SingleClickEdit = false;
			this.gridControl2.Size = new System.Drawing.Size(875, 521);
			this.gridControl2.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.restoreButton);
			this.panel1.Controls.Add(this.cancelButton);
			this.panel1.Controls.Add(this.okButton);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 521);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(875, 36);
			this.panel1.TabIndex = 1;
			// 
			// restoreButton
			// 
			this.restoreButton.Location = new System.Drawing.Point(12, 7);
			this.restoreButton.Name = "restoreButton";
			this.restoreButton.Size = new System.Drawing.Size(75, 23);
			this.restoreButton.TabIndex = 2;
			this.restoreButton.Text = "&Restore";
			this.restoreButton.UseVisualStyleBackColor = true;
			this.restoreButton.Click += new System.EventHandler(this.restoreButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(440, 7);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(359, 7);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "&Ok";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// BulkAssignForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(875, 557);
			this.Controls.Add(this.gridControl2);
			this.Controls.Add(this.panel1);
			this.Name = "BulkAssignForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Assign Monitoring Templates...";
			((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		///////////////////////////////////////////////////////////////////////////////////////////
		// CONTEXT MENUS
		///////////////////////////////////////////////////////////////////////////////////////////
		#region context menus

		private void SetupContextMenus()
		{
			// Every item starts disabled. gridControl1_Click and the copy handlers enable them to
			// match the current selection.
			ContextMenu cm = new ContextMenu();

			// copy, copy row, paste, --, clear, --, configure

			_copyPopupMenuItem = new MenuItem("Copy", new EventHandler(copyPopupMenu_Click));
			_copyPopupMenuItem.Enabled = false;
			cm.MenuItems.Add(_copyPopupMenuItem);

			_copyRowPopupMenuItem = new MenuItem("Copy Entire Row", new EventHandler(copyRowPopupMenu_Click));
			_copyRowPopupMenuItem.Enabled = false;
			cm.MenuItems.Add(_copyRowPopupMenuItem);

			_pastePopupMenuItem = new MenuItem("Paste", new EventHandler(pastePopupMenu_Click));
			_pastePopupMenuItem.Enabled = false;
			cm.MenuItems.Add(_pastePopupMenuItem);

			cm.MenuItems.Add("-");

			_clearPopupMenuItem = new MenuItem("Clear Add-On Templates", new EventHandler(clearPopupMenu_Click));
			_clearPopupMenuItem.Enabled = false;
			cm.MenuItems.Add(_clearPopupMenuItem);

			cm.MenuItems.Add("-");

			_configurePopupMenuItem = new MenuItem("Configure Template", new EventHandler(configurePopupMenu_Click));
			_configurePopupMenuItem.Enabled = false;
			cm.MenuItems.Add(_configurePopupMenuItem);

			// The menu is attached to the grid itself, so it opens on a right-click anywhere in
			// it, including header rows.
			gridControl2.ContextMenu = cm;
		}

		#endregion

		///////////////////////////////////////////////////////////////////////////////////////////
		// LOADING
		///////////////////////////////////////////////////////////////////////////////////////////
		#region load form

		private void LoadForm()
		{
			// Any failure outside the per-row handler stops the load and shows an error dialog,
			// which can leave the grid partly built.
			try
			{
				// LoadForm also runs from Restore, so copy state pointing at a cell of the old
				// rows has to be dropped before the rows are rebuilt.
				_copyPopupMenuItem.Enabled = false;
				_copyRowPopupMenuItem.Enabled = false;
				_clearPopupMenuItem.Enabled = false;
				_pastePopupMenuItem.Enabled = false;

				_copy = false;

				ArrayList l = new ArrayList();
				// Alarm indicator columns and names longer than two characters with any of the
				// three special prefixes are skipped. Every other name is kept in order.
				foreach(string cn in _selectedColumns)
				{
					if(DbConnector.IsAlarmIndicatorColumn(cn))
					{
						// do nothing
					}
					else if(cn.Equals(DbConnector.ActiveAlarmIndicatorColumn))
					{
						// do nothing
					}
					else if (cn.Length > 2 && cn.StartsWith("$@"))
					{
						// do nothing
					}
					else if (cn.Length > 2 && cn.StartsWith("!s"))
					{
						// do nothing
					}
					else if (cn.Length > 2 && cn.StartsWith("!@"))
					{
						// do nothing
					}
					else
					{
						l.Add(cn);
					}
				}
				// Indices 0 to 2 hold the client id, agent type and customer, and kept columns
				// follow from index 3. Example: selected {A, "$@x", B} gives {ClientId, AgentType,
				// Customer, A, B}, length 5.
				string[] columnNames = new string[l.Count + 3];
				columnNames[0] = DbConnector.ClientIdColumn;
				columnNames[1] = DbConnector.ClientAgentTypeColumn;
				columnNames[2] = DbConnector.CustomerColumn;
				for(int j = 0; j < l.Count; j++)
					columnNames[j + 3] = (string)l[j];

				string[][] data;
				// A limited user's filter replaces the caller's filter. Both branches pass the
				// same column list and customer id.
				if (UserManager.ViewIsLimited())
					data = _pc.GetGridData(columnNames, -1, UserManager.LimitFilterBy(), UserManager.LimitFilter(), UserManager.GetCustomerID(), false);
				else
					data = _pc.GetGridData(columnNames, -1, _filterBy, _filter, UserManager.GetCustomerID(), false);

				// Replaces the header rows with a group-by row, a label row slanted at 46 degrees
				// and 160 high so long template titles fit over 22-pixel columns, and a short
				// column manager row.
				gridControl2.FixedHeaderRows.Clear();
				gridControl2.FixedHeaderRows.Add(new GroupByRow());
				SlantLabelRow header1Row = new SlantLabelRow();
				header1Row.Angle = 46;
				header1Row.Height = 160;
				header1Row.Font = FONT_SLANTROW;
				_slantRow = header1Row;

				gridControl2.FixedHeaderRows.Add(header1Row);

				ColumnManagerRow columnManagerRow = new ColumnManagerRow();
				columnManagerRow.Height = 15;
				_columnManager = columnManagerRow;

				gridControl2.FixedHeaderRows.Add(columnManagerRow);

				// Clearing first keeps a reload from stacking duplicate columns. Row values are
				// later written by position, so grid column order must match columnNames.
				gridControl2.Columns.Clear();

				string colName = "##!CLIENTID!##";
				gridControl2.Columns.Add(new Column(colName));
				gridControl2.Columns[colName].Title = ProXiUtil.GetCommonColumnName(colName);
				gridControl2.Columns[colName].Visible = false;
				gridControl2.Columns[colName].BackColor = Color.LightBlue;
				_columnManager.Cells[colName].CellViewer = this.gStatusColHeaderHorizViewer;
				_slantRow.Cells[colName].BackColor = Color.LightBlue;
				_columnManager.Cells[colName].BackColor = SystemColors.Control;
				
				colName = "##!AGENTTYPE!##";
				gridControl2.Columns.Add(new Column(colName));
				gridControl2.Columns[colName].Title = ProXiUtil.GetCommonColumnName(colName);
				gridControl2.Columns[colName].Visible = false;
				gridControl2.Columns[colName].BackColor = Color.LightBlue;
				_columnManager.Cells[colName].CellViewer = this.gStatusColHeaderHorizViewer;
				_slantRow.Cells[colName].BackColor = Color.LightBlue;
				_columnManager.Cells[colName].BackColor = SystemColors.Control;

				colName = "##!CUSTOMER!##";
				gridControl2.Columns.Add(new Column(colName));
				gridControl2.Columns[colName].Title = ProXiUtil.GetCommonColumnName(colName);
				gridControl2.Columns[colName].Visible = false;
				gridControl2.Columns[colName].BackColor = Color.LightBlue;
				_columnManager.Cells[colName].CellViewer = this.gStatusColHeaderHorizViewer;
				_slantRow.Cells[colName].BackColor = Color.LightBlue;
				_columnManager.Cells[colName].BackColor = SystemColors.Control;

				// Only the first info column, at index 3, gets an ascending sort. With no info
				// columns, no sort is set.
				bool sorted = true;
				for(int j = 3; j < columnNames.Length; j++)
				{
					colName = columnNames[j];
					gridControl2.Columns.Add(new Column(colName));
					gridControl2.Columns[colName].Title = ProXiUtil.GetCommonColumnName(colName);
					gridControl2.Columns[colName].BackColor = Color.FloralWhite;
					gridControl2.Columns[colName].ReadOnly = true;
					_columnManager.Cells[colName].CellViewer = this.gStatusColHeaderHorizViewer;
					_slantRow.Cells[colName].BackColor = Color.LightBlue;
					_columnManager.Cells[colName].BackColor = SystemColors.Control;

					((DataCell)gridControl2.DataRowTemplate.Cells[colName]).Click += new System.EventHandler(gridControl1_Click);

					if (sorted)
						gridControl2.Columns[colName].SortDirection = SortDirection.Ascending;
					sorted = false;
				}

				// The splitter sits at the count of data columns, so the three key columns plus
				// the info columns stay fixed on the left. The same count becomes
				// _fixedColumnIndex, and template columns start at that index.
				// Example: 3 keys plus 2 info columns puts the splitter at 5.
				gridControl2.FixedColumnSplitter.Position = columnNames.Length;
				_fixedColumnIndex = gridControl2.FixedColumnSplitter.Position;

				String customerId = UserManager.GetCustomerID();

				// The two calls differ only in their last argument, which gives the two template
				// groups. Sorting fixes alphabetical column order within each group.
				_allNonMergeableTemplates = _pc.GetConfigurationGroupNames(null, customerId, true, false);
				_allMergeableTemplates = _pc.GetConfigurationGroupNames(null, customerId, true, true);
				System.Array.Sort(_allMergeableTemplates);
				System.Array.Sort(_allNonMergeableTemplates);
				foreach(string cn in _allNonMergeableTemplates)
				{
					// Each template column is locked at 22 pixels. Read-only means values change
					// only through the handlers, and NullText shows an unset cell as false.
					gridControl2.Columns.Add(new Column(cn));
					gridControl2.Columns[cn].Title = cn;
					gridControl2.Columns[cn].Width = 22;
					gridControl2.Columns[cn].MinWidth = 22;
					gridControl2.Columns[cn].MaxWidth = 22;
					gridControl2.Columns[cn].BackColor = SystemColors.Control;
					gridControl2.Columns[cn].ReadOnly = true;
					_slantRow.Cells[cn].BackColor = Color.LightBlue;
					_columnManager.Cells[cn].BackColor = SystemColors.Control;
					_columnManager.Cells[cn].CellViewer = this.gStatusColHeaderHorizViewer;
					gridControl2.Columns[cn].NullText = false.ToString();
					gridControl2.Columns[cn].CellViewer = gRedGreenViewer;

					((DataCell)gridControl2.DataRowTemplate.Cells[cn]).DoubleClick += new System.EventHandler(baseTemplate_DoubleClick);
					((DataCell)gridControl2.DataRowTemplate.Cells[cn]).Click += new System.EventHandler(gridControl1_Click);
				}

				foreach(string cn in _allMergeableTemplates)
				{
					gridControl2.Columns.Add(new Column(cn));
					gridControl2.Columns[cn].Title = cn;
					gridControl2.Columns[cn].Width = 22;
					gridControl2.Columns[cn].MinWidth = 22;
					gridControl2.Columns[cn].MaxWidth = 22;
					gridControl2.Columns[cn].BackColor = SystemColors.Control;
					gridControl2.Columns[cn].ReadOnly = true;
					// A light green header sets mergeable columns apart from the light blue
					// headers of non-mergeable ones.
					_slantRow.Cells[cn].BackColor = Color.LightGreen;
					_columnManager.Cells[cn].BackColor = SystemColors.Control;
					_columnManager.Cells[cn].CellViewer = this.gStatusColHeaderHorizViewer;
					gridControl2.Columns[cn].NullText = false.ToString();
					gridControl2.Columns[cn].CellViewer = gRedGreenViewer;

					((DataCell)gridControl2.DataRowTemplate.Cells[cn]).DoubleClick += new System.EventHandler(addOnTemplate_DoubleClick);
					((DataCell)gridControl2.DataRowTemplate.Cells[cn]).Click += new System.EventHandler(gridControl1_Click);
				}

				// add in filler
				gridControl2.Columns.Add(new Column("!SPACER!"));
				// The spacer is always the last column. The whole-row paste stops at
				// Columns.Count-1 so it never copies into it.
				gridControl2.Columns["!SPACER!"].Title = "";
				gridControl2.Columns["!SPACER!"].Width = 200;
				gridControl2.Columns["!SPACER!"].MinWidth = 200;
				gridControl2.Columns["!SPACER!"].MaxWidth = 200;
				_columnManager.Cells["!SPACER!"].CellViewer = this.gStatusColHeaderHorizViewer;
				_slantRow.Cells["!SPACER!"].CellViewer = this.gStatusColHeaderHorizViewer;
				_slantRow.Cells["!SPACER!"].Value = "";

				try
				{
					// Rows are added between BeginInit and EndInit. The finally block makes sure
					// EndInit runs even if filling fails.
					gridControl2.BeginInit();

					gridControl2.DataRows.Clear();
					int len = data.Length;
					for(int i=0; i<len; i++)
					{
						// Each data row follows columnNames, so its first three entries are the
						// key values used below.
						string clientId = (string)data[i][0];
						string agentType = (string)data[i][1];
						string customer = (string)data[i][2];

						// A failure on one client is printed and the loop moves on. That row may
						// already be in the grid with only some cells set.
						try
						{
							DataRow row = gridControl2.DataRows.AddNew();
							
							// The loop writes from index 1 onward by position into the matching
							// grid columns, relying on Columns having been added in columnNames
							// order.
							row.Cells[0].Value = clientId;
							for(int j = 1; j < columnNames.Length; j++) 
							{
								string t = (string)data[i][j];
								row.Cells[j].Value = t;
								row.Cells[j].ReadOnly = true;
							}

								
							// Every group already assigned to the client gets the string of true
							// in its template cell.
							string[] cg = _pc.GetClientConfigurationGroups(clientId);
							foreach(String p in cg)
							{
								row.Cells[p].Value = true.ToString();
							}

							// A template is blanked when both agent types are known and differ, or
							// when it is not public and both customer ids are known and differ.
							// Example: a template of agent type X on a Y row turns grey. A public
							// template never fails the customer test.
							foreach(string cn in _allNonMergeableTemplates)
							{
								ClientConfiguration cc = this.GetClientConfiguration(cn);
								bool disable = false;
								// no agent type -- means template applies to all agent types
								if (agentType != null && cc.AgentType != null && !cc.AgentType.Equals(String.Empty) && !cc.AgentType.Equals(agentType))
								{
									disable = true;
								}
								// public -- means template applies to all customers
								if (! disable && ! cc.IsPublic)
								{
									// no customer -- means template applies to all customers -- but should not happen if not public
									if (customer != null && cc.CustomerId != null && !cc.CustomerId.Equals(String.Empty))
									{
										// customer must match site
										if (!customer.Equals(cc.CustomerId))
										{
											disable = true;
										}
									}
								}
								// The single-space value marks the cell as disabled for
								// cellEnabled. Because this runs after the assigned groups were
								// marked, a blanked cell is not "True", so SaveForm leaves that
								// template out for a changed client.
								if (disable)
								{
									row.Cells[cn].BackColor = Color.LightGray;
									row.Cells[cn].CellViewer = null;
									row.Cells[cn].Value = " ";
								}
							}

							// Same rule as the loop above, applied to the mergeable templates.
							foreach(string cn in _allMergeableTemplates)
							{
								ClientConfiguration cc = this.GetClientConfiguration(cn);
								bool disable = false;
								// no agent type -- means template applies to all agent types
								if (agentType != null && cc.AgentType != null && !cc.AgentType.Equals(String.Empty) && !cc.AgentType.Equals(agentType))
								{
									disable = true;
								}
								// public -- means template applies to all customers
								if (! disable && ! cc.IsPublic)
								{
									// no customer -- means template applies to all customers -- but should not happen if not public
									if (customer != null && cc.CustomerId != null && !cc.CustomerId.Equals(String.Empty))
									{
										// customer must match site
										if (!customer.Equals(cc.CustomerId))
										{
											disable = true;
										}
									}
								}
								if (disable)
								{
									row.Cells[cn].BackColor = Color.LightGray;
									row.Cells[cn].CellViewer = null;
									row.Cells[cn].Value = " ";
								}
							}
							// Commits the row once all its values and colors are set.
							row.EndEdit();
						}
						catch( Exception exc )
						{
							ProXiUtil.Print(exc);
						}
					}
				}
				catch(Exception e)
				{
					ProXiUtil.Print(e);
				}
				finally
				{
					gridControl2.EndInit();
				}
			}
			catch(Exception e)
			{
				ProXiUtil.ErrorDialog(this, "Error Loading Assign Form", e);
			}
		}

		/// <summary>
		/// Looks up the cache first, so each template is fetched from the connector only on first
		/// use.
		/// </summary>
		private ClientConfiguration GetClientConfiguration(String template)
		{
			if (_configCache.ContainsKey(template))
				return (ClientConfiguration)_configCache[template];

			ClientConfiguration cc = _pc.GetConfigurationGroup(template);
			_configCache[template] = cc;
			return cc;
		}

		#endregion

		///////////////////////////////////////////////////////////////////////////////////////////
		// CANCEL
		///////////////////////////////////////////////////////////////////////////////////////////
		#region cancel button

		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		#endregion

		///////////////////////////////////////////////////////////////////////////////////////////
		// SAVE
		///////////////////////////////////////////////////////////////////////////////////////////
		#region save button - okay

		private void okButton_Click(object sender, EventArgs e)
		{
			// The form closes only when every changed client saved. On failure it stays open with
			// the edits intact.
			if (this.SaveForm())
			{
				this.Close();
			}
		}

		/// <summary>
		/// Rows are checked in grid order. For a changed client, the first non-mergeable cell equal
		/// to the string of true is taken, then every mergeable cell equal to it. Example: base A
		/// true, add-ons X true and Y false gives {A, X}. Null, false and blank cells are skipped.
		/// The first failed save returns false, but clients saved before it stay saved and remain
		/// in _changedClients.
		/// </summary>
		public bool SaveForm()
		{
			foreach(DataRow row in gridControl2.DataRows)
			{
				string clientId = (string)row.Cells[0].Value;
				if(_changedClients.ContainsKey(clientId))
				{
					// first go through and set the base template (there can only be one)
					ArrayList sel = new ArrayList();
					foreach(string cn in _allNonMergeableTemplates)
					{
						string yesno = (string)row.Cells[cn].Value;
						if (yesno == null)
						{
							// do nothing
						}
						else if (yesno.Equals(true.ToString()))
						{
							sel.Add(cn);
							break;
						}
					}

					// then add in the add-on templates
					foreach(string cn in _allMergeableTemplates)
					{
						string yesno = (string)row.Cells[cn].Value;
						if (yesno == null)
						{
							// do nothing
						}
						else if (yesno.Equals(true.ToString()))
						{
							sel.Add(cn);
						}
					}

					string[] groups = (string[])sel.ToArray(typeof(string));
					// The selection list is sent as the client's complete set of groups, so a
					// template left unselected here is not part of the saved set.
					if(!_pc.SetClientConfiguration(clientId, groups))	
					{
						ProXiUtil.ErrorDialog(this, "Error Saving Configuration", "An error was encountered while attempting to save the configuration for: " + _pc.GetClientName(clientId));
						return false;
					}
				}
			}

			return true;
		}

		#endregion

		///////////////////////////////////////////////////////////////////////////////////////////
		// RESTORE
		///////////////////////////////////////////////////////////////////////////////////////////
		#region restore button

		private void restoreButton_Click(object sender, EventArgs e)
		{
			// restore form
			_changedClients.Clear();
			// Unsaved edits are discarded by reloading from the connector. Configurations already
			// saved are not undone.
			this.LoadForm();
		}

		#endregion

		///////////////////////////////////////////////////////////////////////////////////////////
		// TEMPLATE ASSIGNMENT
		///////////////////////////////////////////////////////////////////////////////////////////
		#region template assignment

		/**
		 * Yes - because of my bad design, some cells are supposed to appear empty
		 * and we are here to exclude them.. If there was a way to make those cells
		 * "locked" or something so as not to select, I would love to...
		 */
		private bool cellEnabled( Xceed.Grid.Cell cell )
		{
			// Only the single-space marker set by LoadForm counts as disabled. A null cell or a
			// null value counts as enabled.
			if (cell == null || cell.Value == null)
				return true;
			else if (cell.Value.Equals(" "))
				return false;
			else
				return true;
		}

		// this is your boolean on / off
		private void addOnTemplate_DoubleClick(object sender, System.EventArgs e)
		{
			// The value cycles: null becomes true, true becomes false, anything else becomes true.
			if (! ( sender is DataCell )) return;
			DataCell cell = (DataCell)sender;

			if (! this.cellEnabled(cell)) return;

			if (cell.Value == null)
				cell.Value = true.ToString();
			else if (cell.Value.Equals(true.ToString()))
				cell.Value = false.ToString();
			else
				cell.Value = true.ToString();

			string clientId = (string)cell.ParentRow.Cells[0].Value;
			_changedClients[clientId] = 1;
		}

		// your first template (base only)
		// has to deactivate OTHER template -> base ONLY
		private void baseTemplate_DoubleClick(object sender, System.EventArgs e)
		{
			// Every enabled non-mergeable cell in the row is set to false before this one is set
			// to true. Double-clicking the cell already chosen therefore keeps it true.
			if (! ( sender is DataCell )) return;
			DataCell cell = (DataCell)sender;

			if (! this.cellEnabled(cell)) return;

			// deactivate all other base templates
			foreach(string cn in _allNonMergeableTemplates)
			{
				if (this.cellEnabled(cell.ParentRow.Cells[cn]))
					cell.ParentRow.Cells[cn].Value = false.ToString();
			}

			cell.Value = true.ToString();
			string clientId = (string)cell.ParentRow.Cells[0].Value;
			_changedClients[clientId] = 1;
		}

		private void gridControl1_Click(object sender, System.EventArgs e)
		{
			// Copy, copy row and configure need exactly one selected row, and clear needs at least
			// one. Paste is only ever disabled here, and the copy commands enable it.
			if (this.gridControl2.SelectedRows.Count == 1) 
			{
				_copyPopupMenuItem.Enabled = true;
				_copyRowPopupMenuItem.Enabled = true;
				_configurePopupMenuItem.Enabled = true;
			}
			else
			{
				_copyPopupMenuItem.Enabled = false;
				_copyRowPopupMenuItem.Enabled = false;
				_configurePopupMenuItem.Enabled = false;
			}  
			if (this.gridControl2.SelectedRows.Count == 0)
				_clearPopupMenuItem.Enabled = false;
			else
				_clearPopupMenuItem.Enabled = true;
			if ( this.gridControl2.SelectedRows.Count < 1 ) _pastePopupMenuItem.Enabled = false;
		}

		#region COPY / CUT / PASTE

		private void copyPopupMenu_Click(object sender, System.EventArgs e)
		{
			// The menu can be opened after the selection changed, so the count is checked again
			// when the item is chosen.
			if (this.gridControl2.SelectedRows.Count != 1)
			{
				_copyPopupMenuItem.Enabled = false;
				_copyRowPopupMenuItem.Enabled = false;
				return;
			}

			// SetSelectedCell decides whether this copy is for one cell or the whole row.
			this.SetSelectedCell();
			ProXiUtil.Print("BulkAssignForm: Copy: _wholeRow? " + (_wholeRowSelected ? "TRUE" : "false"));

			_copy = true;

			_pastePopupMenuItem.Enabled = true;
		}

		/// <summary>
		/// Scans the selected row for current cells. A first current cell left of _fixedColumnIndex
		/// means whole row, a template cell means single cell, and a second current cell means
		/// whole row. Example: with the index at 5 and only cell 7 current, cell 7 alone is copied.
		/// A non-DataRow returns and keeps the earlier values.
		/// </summary>
		private void SetSelectedCell()
		{
			if (this.gridControl2.SelectedRows.Count != 1)
			{
				this._wholeRowSelected = true;
				this._selectedCell = null;
				return;
			}

			Row row = this.gridControl2.SelectedRows[0];
			if (! (row is DataRow)) return;
			DataRow dr = (DataRow)row;

			this._wholeRowSelected = true;
			this._selectedCell = null;
			for(int i = 0; i < dr.Cells.Count; i++)
			{
				DataCell dc = (DataCell)dr.Cells[i];
				if (dc.IsCurrent)
				{
					if (this._selectedCell == null)
					{
						if (i < this._fixedColumnIndex)
						{
							this._wholeRowSelected = true;
							this._selectedCell = dc;
							return;
						}
						else
						{
							this._wholeRowSelected = false;
							this._selectedCell = dc;
						}
					}
					else
					{
						this._wholeRowSelected = true;
						this._selectedCell = dc;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Same as copy, but the whole-row flag is forced after SetSelectedCell, which keeps the
		/// current cell's row as the source.
		/// </summary>
		private void copyRowPopupMenu_Click(object sender, System.EventArgs e)
		{
			if (this.gridControl2.SelectedRows.Count != 1)
			{
				_copyPopupMenuItem.Enabled = false;
				_copyRowPopupMenuItem.Enabled = false;
				return;
			}

			this.SetSelectedCell();
			this._wholeRowSelected = true;
			_copy = true;

			_pastePopupMenuItem.Enabled = true;
		}

		private void pastePopupMenu_Click(object sender, System.EventArgs e)
		{
			if (! _copy)
			{
				_copyPopupMenuItem.Enabled = false;
				_copyRowPopupMenuItem.Enabled = false;
				return;
			}

			if (this.gridControl2.SelectedRows.Count < 1)
			{
				return;
			}

			// A blank source cell cancels the paste.
			if (! this.cellEnabled(this._selectedCell)) return;

			if (_wholeRowSelected)
			{
				// Copies columns from _fixedColumnIndex up to but excluding the spacer onto every
				// other selected row, skipping disabled target cells. Example: an index of 5 with
				// 10 columns copies columns 5 to 8.
				DataRow from = (DataRow)this._selectedCell.ParentRow;
				foreach(DataRow to in this.gridControl2.SelectedRows)
				{
					if (to == from) continue;

					for(int c = this._fixedColumnIndex; c < this.gridControl2.Columns.Count-1; c++)
					{
						if (this.cellEnabled(to.Cells[c]))
							to.Cells[c].Value = from.Cells[c].Value;
					}

					string clientId = (string)to.Cells[0].Value;
					_changedClients[clientId] = 1;
				}
			}
			else
			{
				// A source cell that was never set is pasted as false.
				Object o = this._selectedCell.Value;
				string v = (string)o;
				if (v == null) v = false.ToString();
				string fieldName = this._selectedCell.FieldName;
				bool hot_checkbox = false;

				int n3 = System.Array.IndexOf(_allNonMergeableTemplates, fieldName);
				if (n3 >= 0)
				{
					hot_checkbox = true;
				}

				// For a non-mergeable source, only true is pasted, and it clears that row's other
				// enabled non-mergeable cells. Pasting false there changes nothing.
				if (hot_checkbox)
				{
					// BOOLEAN TEMPLATE
					if (v.Equals(true.ToString()))
					{
						// TRUE
						foreach(DataRow to in this.gridControl2.SelectedRows)
						{
							if (! this.cellEnabled(to.Cells[fieldName])) continue;

							foreach(string cn in _allNonMergeableTemplates)
							{
								if (this.cellEnabled(to.Cells[cn]))
									to.Cells[cn].Value = false.ToString();
							}

							to.Cells[fieldName].Value = true.ToString();

							string clientId = (string)to.Cells[0].Value;
							_changedClients[clientId] = 1;
						}
					}
				}
				else
				{
					// A mergeable value is copied into the same column of every selected row
					// except the source cell, skipping disabled targets.
					foreach(DataRow to in this.gridControl2.SelectedRows)
					{
						if (to.Cells[fieldName] == this._selectedCell) continue;

						if (! this.cellEnabled(to.Cells[fieldName])) continue;
						to.Cells[fieldName].Value = v;

						string clientId = (string)to.Cells[0].Value;
						_changedClients[clientId] = 1;
					}
				}
			}
		}

		/// <summary>
		/// Only mergeable columns are reset to false on each selected row. Non-mergeable
		/// assignments stay as they are.
		/// </summary>
		private void clearPopupMenu_Click(object sender, System.EventArgs e)
		{
			if (this.gridControl2.SelectedRows.Count == 0)
			{
				_clearPopupMenuItem.Enabled = false;
				return;
			}

			this.SetSelectedCell();

			// disregard cell -> (?) clears whole rows
			foreach(DataRow to in this.gridControl2.SelectedRows)
			{
				foreach(string cn in _allMergeableTemplates)
				{
					to.Cells[cn].Value = false.ToString();
				}

				string clientId = (string)to.Cells[0].Value;
				_changedClients[clientId] = 1;
			}

			// Resets the selection and disables the menus. _copy stays set, but paste stays off
			// until another copy enables it.
			_wholeRowSelected = false;
			_selectedCell = null;

			_copyPopupMenuItem.Enabled = false;
			_copyRowPopupMenuItem.Enabled = false;
			_clearPopupMenuItem.Enabled = false;
			_pastePopupMenuItem.Enabled = false;
		}

		#endregion // cut / paste

		/**
		 * Brings the selected cell into "edit configuration mode"
		 */
		private void configurePopupMenu_Click(object sender, System.EventArgs e)
		{
			// With more than one row selected, nothing is configured.
			if (this.gridControl2.SelectedRows.Count > 1)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Selection", "Please select only one Monitoring Template to configure");
				return;
			}
			else if (this.gridControl2.SelectedRows.Count > 1)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Selection", "Please select a Monitoring Template to configure");
				return;
			}

			this.SetSelectedCell();

			// A whole-row result, including no current cell, is rejected, so a current template
			// cell is required.
			if (this._wholeRowSelected)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Selection", "Please select a Monitoring Template to configure");
				return;
			}

			// The column title was set to the template name in LoadForm. The editor opens as a
			// modal dialog, and the grid and cache are not refreshed after it closes.
			string templateName = this._selectedCell.ParentColumn.Title;
			EditTemplate et = new EditTemplate(this._pc, templateName);
			et.ShowDialog(this);
		}

		#endregion
	}
}
