using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;

using MeldeTo.ProX.ProXiViewer.Widgets;
using MeldeTo.ProX.Common.Data;

using Xceed.Grid;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Editor form for one named template; its state lives in the fields below, which the
	/// constructor fills before the form is shown.
	/// </summary>
	public class EditTemplate : Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label templateNameLabel;
		private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.CheckBox publicCheckBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label agentTypeLabel;
        private System.Windows.Forms.Label customerLabel;

		/// <summary>
		/// Connector used to read the current user and department, fetch the configuration group or
		/// the client override, and save either of them.
		/// </summary>
		private ProXiConnector _pc;
        /// <summary>
        /// Name of the configuration group being edited; shown in the header label and passed
        /// unchanged to every fetch and save call.
        /// </summary>
        private string _templateName;
        /// <summary>
        /// Working configuration that every grid method reads and writes; it stays null when
        /// loading fails, and then the grid stays empty and no context menu is built.
        /// </summary>
        private ClientConfiguration _cfg;
        /// <summary>
        /// Set only for users who are not department managers; compared with the configuration's
        /// CustomerId in LoadForm to decide whether the template is read-only.
        /// </summary>
        private string _customerID;

		/// <summary>
		/// The grid's column names ("Category", "Enabled", "Threshold", "Timeframe (s)" and so on)
		/// are used as string keys in Cells[...] throughout this class, so renaming a column in
		/// InitializeComponent breaks those lookups.
		/// </summary>
		private GridControl gridControl1;
		private DataRow dataRowTemplate1;
		private GroupByRow groupByRow1;
		private ColumnManagerRow columnManagerRow1;
		private Column column1;
		private Column column2;
		private Column column3;
		private Column column4;
		private Column column5;
		private Column column6;
		private Column column7;
		private Column column8;
		private DataCell celldataRowTemplate1column1;
		private DataCell celldataRowTemplate1column2;
		private DataCell celldataRowTemplate1column3;
		private DataCell celldataRowTemplate1column4;
		private DataCell celldataRowTemplate1column5;
		private DataCell celldataRowTemplate1column6;
		private DataCell celldataRowTemplate1column7;
		private DataCell celldataRowTemplate1column8;
		private ColumnManagerCell cellcolumnManagerRow1column1;
		private ColumnManagerCell cellcolumnManagerRow1column2;
		private ColumnManagerCell cellcolumnManagerRow1column3;
		private ColumnManagerCell cellcolumnManagerRow1column4;
		private ColumnManagerCell cellcolumnManagerRow1column5;
		private ColumnManagerCell cellcolumnManagerRow1column6;
		private ColumnManagerCell cellcolumnManagerRow1column7;
		private ColumnManagerCell cellcolumnManagerRow1column8;
		private Button okButton;
		private Button cancelButton;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Agent-type flags, set in LoadForm from _cfg.AgentType; InitializeGrid uses them to
        /// decide which alarm types get a row.
        /// </summary>
        private bool _isNetworkDevice = false;
        private bool _isGatewayServer = false;
        private bool _isCitrixServer = false;
        private bool _isServer = false;
        /// <summary>
        /// Set in LoadForm when the template is a base template or read-only for this customer.
        /// </summary>
        private bool _isBase = false;
        /// <summary>
        /// Copied from _cfg.IsMergeable in LoadForm; when true, InitializeGrid keeps only alarm
        /// types marked IsAddOn.
        /// </summary>
        private bool _isAddOn = false;

        /// <summary>
        /// Name of the hidden ninth column holding each row's alarm type ID; it must match the
        /// string used for column9 and its cells in InitializeComponent.
        /// </summary>
        private static String HIDDEN_ALRTYPEID = "HIDDEN_ALRTYPEID";
        /// <summary>
        /// Underlined font given to "configure" cells in the Advanced column so they look like
        /// links.
        /// </summary>
        private System.Drawing.Font LINKFONT = new System.Drawing.Font("Microsoft San Serif", 8, FontStyle.Underline, GraphicsUnit.Point);
        /// <summary>
        /// Display text of the Enabled cell; ReloadConfiguration treats any value other than YES as
        /// disabled, and LoadAlarmThreshold writes the same literal "Yes"/"No", so a change here
        /// has to be made there too.
        /// </summary>
        private string YES = "Yes";
        private string NO = "No";
        /// <summary>
        /// True only for a non-manager whose customer ID is neither null, empty nor "&lt;All&gt;";
        /// LoadForm reads it only after the constructor has set it.
        /// </summary>
        private bool _isCustomer = false;
        private bool ReadOnlyOverride = false; // used when a client tries to view a template that is intended for another client
		/// <summary>
		/// Hidden column whose cells carry the alarm type ID of each row (see HIDDEN_ALRTYPEID).
		/// </summary>
		private Column column9;
		private DataCell celldataRowTemplate1column9;
		private ColumnManagerCell cellcolumnManagerRow1column9;
        private System.Windows.Forms.Button agentButton;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        /// <summary>
        /// Besides saving, a non-null value makes LoadConfiguration look for an override for this
        /// client first.
        /// </summary>
        private string _clientID = null; // used when saving override templates
        /// <summary>
        /// True only when LoadConfiguration found an override; okButton_Click then saves with
        /// SaveOverrideConfigurationGroup instead of UpdateConfigurationGroup.
        /// </summary>
        private bool _hasOverrideCfg = false;
        /// <summary>
        /// Alarm type IDs of the rows changed by the most recent Enable or Disable action; cleared
        /// at the start of each one.
        /// </summary>
        private System.Collections.ArrayList _prevSelection = new System.Collections.ArrayList();
        /// <summary>
        /// Alarm type ID of the row at the top of the grid before a refresh; LoadThresholds scrolls
        /// that row back to the top, and null means nothing is restored.
        /// </summary>
        private string _prevTopMost = null;

        /// <summary>
        /// Without a client ID no override is looked up, so the template is loaded and saved as a
        /// regular configuration group.
        /// </summary>
        public EditTemplate( ProXiConnector pc, string templateName ) : this( pc, templateName, null ) {
        }

        /// <summary>
        /// The order of steps matters: the controls must exist before LoadForm writes to them, the
        /// customer check must run before LoadForm because LoadForm uses _isCustomer and
        /// _customerID, and BuildContextMenus must come last because it reads _cfg and
        /// ReadOnlyOverride.
        /// </summary>
        public EditTemplate( ProXiConnector pc, string templateName, string clientID )
			: base()
		{
			InitializeComponent();

            _pc = pc;
            _templateName = templateName;
            _clientID = clientID;

            // For example, a non-manager whose customer ID is "<All>" ends with _isCustomer false
            // and is handled like a manager, so a customer mismatch never makes the template
            // read-only for them.
            if( !UserManager.IsDepartmentManager() ) {
                _isCustomer = true;
                _customerID = _pc.GetUser().CustomerId;

                // The null test comes first, so Equals is never called on a null ID.
                if( _customerID == null || _customerID.Equals(String.Empty) || _customerID.Equals("<All>") ) _isCustomer = false;
            }

            LoadForm();
            BuildContextMenus();
        }

        /// <summary>
        /// Disposes the designer container's components when disposing is true, then lets the base
        /// Form release the controls.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        /// <summary>
        /// Builds the layout: a top strip with the template name, agent type, customer and Public
        /// box, a grid of nine columns filling the middle, and a bottom panel with Agent, Ok,
        /// Cancel and Help. The grid's column types (Threshold double, Timeframe int, the rest
        /// string) set what the unboxing casts in ReloadConfiguration expect, and the ninth column
        /// stays hidden and holds the row key.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EditTemplate));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.customerLabel = new System.Windows.Forms.Label();
            this.agentTypeLabel = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.publicCheckBox = new System.Windows.Forms.CheckBox();
            this.templateNameLabel = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.column1 = new Xceed.Grid.Column();
            this.column2 = new Xceed.Grid.Column();
            this.column3 = new Xceed.Grid.Column();
            this.column4 = new Xceed.Grid.Column();
            this.column5 = new Xceed.Grid.Column();
            this.column6 = new Xceed.Grid.Column();
            this.column7 = new Xceed.Grid.Column();
            this.column8 = new Xceed.Grid.Column();
            this.column9 = new Xceed.Grid.Column();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column6 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column7 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column8 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column9 = new Xceed.Grid.DataCell();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column6 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column7 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column8 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column9 = new Xceed.Grid.ColumnManagerCell();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.agentButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.customerLabel);
            this.groupBox1.Controls.Add(this.agentTypeLabel);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.publicCheckBox);
            this.groupBox1.Controls.Add(this.templateNameLabel);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(930, 43);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 16);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(85, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Template Name:";
            // 
            // customerLabel
            // 
            this.customerLabel.BackColor = System.Drawing.SystemColors.Window;
            this.customerLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.customerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.customerLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.customerLabel.Location = new System.Drawing.Point(668, 14);
            this.customerLabel.Name = "customerLabel";
            this.customerLabel.Size = new System.Drawing.Size(189, 18);
            this.customerLabel.TabIndex = 15;
            this.customerLabel.Text = "StandardServer";
            // 
            // agentTypeLabel
            // 
            this.agentTypeLabel.BackColor = System.Drawing.SystemColors.Window;
            this.agentTypeLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.agentTypeLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.agentTypeLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.agentTypeLabel.Location = new System.Drawing.Point(455, 14);
            this.agentTypeLabel.Name = "agentTypeLabel";
            this.agentTypeLabel.Size = new System.Drawing.Size(147, 18);
            this.agentTypeLabel.TabIndex = 12;
            this.agentTypeLabel.Text = "StandardServer";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(608, 15);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(54, 13);
            this.label4.TabIndex = 8;
            this.label4.Text = "Customer:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(384, 16);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Agent Type:";
            // 
            // publicCheckBox
            // 
            this.publicCheckBox.AutoSize = true;
            this.publicCheckBox.Location = new System.Drawing.Point(863, 15);
            this.publicCheckBox.Name = "publicCheckBox";
            this.publicCheckBox.Size = new System.Drawing.Size(55, 17);
            this.publicCheckBox.TabIndex = 4;
            this.publicCheckBox.Text = "Public";
            this.publicCheckBox.UseVisualStyleBackColor = true;
            // 
            // templateNameLabel
            // 
            this.templateNameLabel.BackColor = System.Drawing.Color.White;
            this.templateNameLabel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.templateNameLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.templateNameLabel.Location = new System.Drawing.Point(97, 14);
            this.templateNameLabel.Name = "templateNameLabel";
            this.templateNameLabel.Size = new System.Drawing.Size(281, 18);
            this.templateNameLabel.TabIndex = 0;
            this.templateNameLabel.Text = "<Unnamed Template>";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gridControl1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 43);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(930, 435);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Thresholds";
            // 
            // gridControl1
            // 
            this.gridControl1.Columns.Add(this.column1);
            this.gridControl1.Columns.Add(this.column2);
            this.gridControl1.Columns.Add(this.column3);
            this.gridControl1.Columns.Add(this.column4);
            this.gridControl1.Columns.Add(this.column5);
            this.gridControl1.Columns.Add(this.column6);
            this.gridControl1.Columns.Add(this.column7);
            this.gridControl1.Columns.Add(this.column8);
            this.gridControl1.Columns.Add(this.column9);
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.FixedHeaderRows.Add(this.groupByRow1);
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.Location = new System.Drawing.Point(3, 16);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.Size = new System.Drawing.Size(924, 416);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.UIStyle = Xceed.UI.UIStyle.WindowsXP;
            // 
            // column1
            // 
            this.column1.VisibleIndex = 0;
            this.column1.Width = 95;
            this.column1.Initialize("Category", typeof(string));
            // 
            // column2
            // 
            this.column2.VisibleIndex = 1;
            this.column2.Width = 132;
            this.column2.Initialize("Column", typeof(string));
            // 
            // column3
            // 
            this.column3.VisibleIndex = 2;
            this.column3.Width = 301;
            this.column3.Initialize("Alarm", typeof(string));
            // 
            // column4
            // 
            this.column4.VisibleIndex = 3;
            this.column4.Width = 60;
            this.column4.Initialize("Enabled", typeof(string));
            // 
            // column5
            // 
            this.column5.VisibleIndex = 4;
            this.column5.Width = 72;
            this.column5.Initialize("Threshold", typeof(double));
            // 
            // column6
            // 
            this.column6.VisibleIndex = 5;
            this.column6.Width = 49;
            this.column6.Initialize("Unit", typeof(string));
            // 
            // column7
            // 
            this.column7.VisibleIndex = 6;
            this.column7.Width = 85;
            this.column7.Initialize("Timeframe (s)", typeof(int));
            // 
            // column8
            // 
            this.column8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.column8.ForeColor = System.Drawing.SystemColors.WindowText;
            this.column8.VisibleIndex = 7;
            this.column8.Width = 62;
            this.column8.Initialize("Advanced", typeof(string));
            // 
            // column9
            // 
            this.column9.Visible = false;
            this.column9.VisibleIndex = 8;
            this.column9.Initialize("HIDDEN_ALRTYPEID", typeof(string));
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column6);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column7);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column8);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column9);
            this.celldataRowTemplate1column1.Initialize("Category");
            this.celldataRowTemplate1column2.Initialize("Column");
            this.celldataRowTemplate1column3.Initialize("Alarm");
            this.celldataRowTemplate1column4.Initialize("Enabled");
            this.celldataRowTemplate1column5.Initialize("Threshold");
            this.celldataRowTemplate1column6.Initialize("Unit");
            this.celldataRowTemplate1column7.Initialize("Timeframe (s)");
            this.celldataRowTemplate1column8.Initialize("Advanced");
            this.celldataRowTemplate1column9.Initialize("HIDDEN_ALRTYPEID");
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column6);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column7);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column8);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column9);
            this.cellcolumnManagerRow1column1.Initialize("Category");
            this.cellcolumnManagerRow1column2.Initialize("Column");
            this.cellcolumnManagerRow1column3.Initialize("Alarm");
            this.cellcolumnManagerRow1column4.Initialize("Enabled");
            this.cellcolumnManagerRow1column5.Initialize("Threshold");
            this.cellcolumnManagerRow1column6.Initialize("Unit");
            this.cellcolumnManagerRow1column7.Initialize("Timeframe (s)");
            this.cellcolumnManagerRow1column8.Initialize("Advanced");
            this.cellcolumnManagerRow1column9.Initialize("HIDDEN_ALRTYPEID");
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.agentButton);
            this.panel1.Controls.Add(this.cancelButton);
            this.panel1.Controls.Add(this.okButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 478);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(930, 36);
            this.panel1.TabIndex = 2;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(889, 12);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(29, 13);
            this.linkLabel1.TabIndex = 38;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // agentButton
            // 
            this.agentButton.Location = new System.Drawing.Point(12, 6);
            this.agentButton.Name = "agentButton";
            this.agentButton.Size = new System.Drawing.Size(75, 23);
            this.agentButton.TabIndex = 2;
            this.agentButton.Text = "&Agent";
            this.agentButton.UseVisualStyleBackColor = true;
            this.agentButton.Click += new System.EventHandler(this.agentButton_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new System.Drawing.Point(433, 7);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "&Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(352, 7);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "&Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // EditTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(930, 514);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "EditTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Template";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Gives the grid a right-click menu with Enable and Disable. For base or read-only
        /// templates both items exist but are disabled, so the Enabled cells cannot be changed from
        /// the menu; ReloadConfiguration ignores such templates in any case.
        /// </summary>
        private void BuildContextMenus() {
            if( _cfg == null ) return;
            ContextMenu menu = new ContextMenu();

            MenuItem menuItem = new MenuItem("Enable", new EventHandler(popupEnable));
            if( _cfg.IsBase || ReadOnlyOverride ) menuItem.Enabled = false;
            menu.MenuItems.Add(menuItem);

            menuItem = new MenuItem("Disable", new EventHandler(popupDisable));
            if( _cfg.IsBase || ReadOnlyOverride ) menuItem.Enabled = false;
            menu.MenuItems.Add(menuItem);

            gridControl1.ContextMenu = menu;
        }

        /// <summary>
        /// Saves the alarm type ID of the first visible row so LoadThresholds can scroll back to it
        /// after rebuilding the rows; a null row or one that is not a CellRow sets it to null.
        /// </summary>
        private void RememberTopMostRow() {

            Row row = gridControl1.FirstVisibleRow;   // will get the row that is at the top of the display
            if( row != null && row is CellRow ) {
                _prevTopMost = (String) ((CellRow) row).Cells[HIDDEN_ALRTYPEID].Value;         // the alarm type id of the row is stored in HIDDEN_ALRTYPEID cell
            } else _prevTopMost = null;
        }

        /// <summary>
        /// Sets Enabled to YES on each selected cell row, then syncs the whole grid into _cfg and
        /// redraws it from _cfg. For example, selecting a grey CPUUTIL row and choosing Enable sets
        /// IsCpuAlarmsEnabled true, and the refresh turns the row green. The finally block calls
        /// EndInit even when a cast in the loop throws.
        /// </summary>
        private void popupEnable( object sender, EventArgs e ) {
            try {
                gridControl1.BeginInit();
                _prevSelection.Clear();
                RememberTopMostRow();

                foreach( Row row in gridControl1.SelectedRows ) {
                    if( row is CellRow ) {
                        CellRow cellRow = (CellRow) row;
                        // The Enabled cell is read-only to the user; this code and popupDisable
                        // are the only places in this class that change it after loading.
                        cellRow.Cells["Enabled"].Value = YES;

                        _prevSelection.Add((String) cellRow.Cells[HIDDEN_ALRTYPEID].Value);     // the alarm type id of the row is stored in HIDDEN_ALRTYPEID cell
                    }
                }
            } finally {
                gridControl1.EndInit();
            }
            
            // ReloadConfigurations must run before LoadThresholds, or LoadThresholds would
            // overwrite the new value with the old one still held in _cfg. It also writes any
            // threshold or timeframe edits from every row, not just the selected ones.
            ReloadConfigurations();
            LoadThresholds();
        }

        /// <summary>
        /// Same flow as popupEnable, but writes NO. For most alarm types ReloadConfiguration skips
        /// the threshold and timeframe while disabled, so their old values stay in _cfg and
        /// reappear on re-enabling.
        /// </summary>
        private void popupDisable( object sender, EventArgs e ) {
            try {
                gridControl1.BeginInit();
                _prevSelection.Clear();
                RememberTopMostRow();

                foreach( Row row in gridControl1.SelectedRows ) {
                    if( row is CellRow ) {
                        // Only CellRow entries are touched; other row kinds in the selection are
                        // skipped.
                        CellRow cellRow = (CellRow) row;   // the selected rows contain the rows highlighted
                        cellRow.Cells["Enabled"].Value = NO;

                        _prevSelection.Add((String) cellRow.Cells[HIDDEN_ALRTYPEID].Value);     // the alarm type id of the row is stored in HIDDEN_ALRTYPEID cell
                    }
                }
            } finally {
                gridControl1.EndInit();
            }

            // Same order as in popupEnable: write the grid into _cfg first, then rebuild the rows
            // from it.
            ReloadConfigurations();
            LoadThresholds();
        }

		/// <summary>
		/// Closes without saving; changes made by menu actions or dialogs are in _cfg only, since
		/// the save calls are made only in okButton_Click.
		/// </summary>
		private void cancelButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Save path: push the grid into _cfg, switch on the default trends, take the Public flag,
		/// check base-template permissions, then save as a group or as a client override and close.
		/// The form stays open if ReloadConfigurations returns false or a base-template check
		/// fails.
		/// </summary>
		private void okButton_Click(object sender, EventArgs e)
		{
            if (ReloadConfigurations())
            {
                TurnOnDefaultTrending();                    // furthermore, activate all default trends so that they show up in reports

                // The Public checkbox is disabled for base or read-only templates, so for those
                // its loaded value is written back unchanged.
                _cfg.IsPublic = publicCheckBox.Checked;

                // Base templates need a super user and a department ID of "NONE" in any letter
                // case. _cfg has already been changed in memory at this point, and a refusal
                // leaves the form open with those changes.
                if (_cfg.IsBase)
                {
                    if (!UserManager.IsSuperUser())
                    {
                        // Refused for users who are not super users.
                        ProXiUtil.ErrorDialog(this, "Cannot Save Base Template", "Only System Administrators are allowed to create/update Base templates.");
                        return;
                    }
                    else if (!_pc.DepartmentId.ToUpper().Equals("NONE"))
                    {
                        // Refused when the connector's department ID is anything but "NONE".
                        ProXiUtil.ErrorDialog(this, "Cannot Save Base Template", "Base Templates cannot be saved for this VAR ID.");
                        return;
                    }
                }

                // The save target follows from how the template was loaded: a regular group is
                // updated under its name, while an override found for _clientID is saved back as
                // an override for that client.
                if (!_hasOverrideCfg)
                {
                    _pc.UpdateConfigurationGroup(_templateName, _cfg);
                }
                else
                {
                    // The working configuration is wrapped in an OverrideClientConfiguration
                    // because SaveOverrideConfigurationGroup takes that type.
                    OverrideClientConfiguration overrideCfg = new OverrideClientConfiguration((ClientConfiguration)_cfg);
                    overrideCfg.IsBase = false;                 // make sure it's related to "Override"
                    _pc.SaveOverrideConfigurationGroup(_templateName, _clientID, overrideCfg);
                }

                // Reached only after a save call has returned.
                Close();
            }
		}

        /// <summary>
        /// Sets seventeen trend flags to true whatever the grid held for them. Trend settings not
        /// listed here, such as IsDefaultTrendDiskEnabled, IsProfileSysInfoEnabled or the ping and
        /// SNMP trend options, keep their current values.
        /// </summary>
        private void TurnOnDefaultTrending()
        {
            _cfg.IsTrendCpuEnabled = true;
            _cfg.IsTrendDiskTimeEnabled = true;
            _cfg.IsTrendHandleEnabled = true;
            _cfg.IsTrendIcaEnabled = true;
            _cfg.IsTrendInternetEnabled = true;
            _cfg.IsTrendInternetPingEnabled = true;
            _cfg.IsTrendIOEnabled = true;
            _cfg.IsTrendLANEnabled = true;
            _cfg.IsTrendLANPingEnabled = true;
            _cfg.IsTrendLogEnabled = true;
            _cfg.IsTrendMemoryEnabled = true;
            _cfg.IsTrendPageFaultsEnabled = true;
            _cfg.IsTrendProcessCountEnabled = true;
            _cfg.IsTrendSessionsEnabled = true;
            _cfg.IsTrendThreadEnabled = true;
            _cfg.IsTrendUrlEnabled = true;
            _cfg.IsTrendWANEnabled = true;
        }

        /// <summary>
        /// Fills the header from _cfg, works out read-only state and agent-type flags, then builds
        /// and fills the grid; the flags must be set before InitializeGrid because they decide
        /// which rows exist.
        /// </summary>
        private void LoadForm()
		{
            templateNameLabel.Text = _templateName;
            
            // Sets _cfg and, for an override, _hasOverrideCfg and the window title.
            LoadConfiguration();

            // If the configuration is null, the form stays empty. BuildContextMenus still runs
            // next but builds no menu.
            if (_cfg == null)
            {
                ProXiUtil.Error("Config is NULL.", null);
                return;
            }

            // _customerID is non-null whenever _isCustomer is true, so Equals is safe here.
            // Example: a customer with ID "A" opening a template whose CustomerId is "B" gets
            // ReadOnlyOverride, which disables editing, the menu items and the dialogs'
            // write-back.
            if (_isCustomer && !_customerID.Equals(_cfg.CustomerId)) ReadOnlyOverride = true;

			agentTypeLabel.Text = _cfg.AgentType;
			customerLabel.Text = _cfg.CustomerId;
			publicCheckBox.Checked = _cfg.IsPublic;

            _isAddOn = _cfg.IsMergeable;        // this is used so that the form allows only alarms which can be merged (into a base template)

            // Base and read-only templates lose the Public checkbox and the Agent button;
            // LoadAlarmThreshold locks their Threshold and Timeframe cells as well.
            if( _cfg.IsBase || ReadOnlyOverride ) {
                publicCheckBox.Enabled = false;
                _isBase = true;
						
                // You should not be able to edit a base template from THIS screen.
				agentButton.Enabled = false; 
            }

			// Exact names set the specific flags, and any type ending in "Server" also sets
			// _isServer. For example, "GatewayServer" sets both _isGatewayServer and _isServer,
			// while "NetworkDevice" sets only _isNetworkDevice.
			if( _cfg.AgentType.Equals("NetworkDevice") ) _isNetworkDevice = true;
            if( _cfg.AgentType.Equals("GatewayServer") ) _isGatewayServer = true;
            if( _cfg.AgentType.Equals("CitrixServer") ) _isCitrixServer = true;
            if( _cfg.AgentType.EndsWith("Server") ) _isServer = true;      // All servers end with Server

			// InitializeGrid creates the rows and their hidden IDs, and LoadThresholds then fills
			// them from _cfg, so this order is required.
			InitializeGrid();	
            LoadThresholds();
		}

        /// <summary>
        /// With a client ID, the override for that client wins when the connector returns one;
        /// otherwise, or with no client ID, the group itself is fetched, and a null result leaves
        /// _cfg null for LoadForm to report.
        /// </summary>
        private void LoadConfiguration() {

            if( _clientID != null ) {
                OverrideClientConfiguration overrideCfg = _pc.GetOverrideConfigurationGroup(_templateName, _clientID);

                if (overrideCfg != null)
                {
                    _hasOverrideCfg = true;
                    _cfg = overrideCfg;
                    // Marks the window title so the user can see they are editing a client
                    // override.
                    this.Text = this.Text + " (OVERRIDE)";
                    // Forces the override to count as non-base, so base-template locks and
                    // permission checks do not apply to it.
                    _cfg.IsBase = false;
                    return;
                }
            }

            // if no override configuration was found
            _cfg = _pc.GetConfigurationGroup(_templateName);
        }

		/// <summary>
		/// Adds one data row per alarm type that passes the filters, then one row per configured
		/// extension block; the rows get only their descriptive cells and hidden ID here, and
		/// LoadThresholds fills in the values.
		/// </summary>
		private void InitializeGrid() {
            
            gridControl1.BeginInit();

            try {
                foreach( AlarmType alarmType in AlarmData.AlarmTypes ) {

                    // Add-on templates list only add-on alarm types.
                    if( _isAddOn && !alarmType.IsAddOn ) continue;
                    // Network devices and other agents get disjoint sets: a network device sees
                    // only network-device alarms, every other agent type sees none of them.
                    if( _isNetworkDevice && !alarmType.IsNetworkDeviceAlarm ) continue;
                    if( !_isNetworkDevice && alarmType.IsNetworkDeviceAlarm ) continue;
                    // Gateway-only alarms appear only for "GatewayServer", and server-only alarms
                    // only for types ending in "Server".
                    if( !_isGatewayServer && alarmType.GatewayOnly ) continue;
                    if( !_isServer && alarmType.ServerOnly ) continue;  // don't show server-only alarms
                    if( alarmType.IsTrend ) continue;                   // don't show the "Trends" group of alarms because users never work with them

                    // The alarm type ID becomes the row key in the hidden column and selects the
                    // branch in LoadAlarmThreshold and ReloadConfiguration.
                    String ALRKEY = alarmType.ID;
                    string category = alarmType.Category;
                    // The subsystem column of the alarm type is first turned into its grid column
                    // name and then into the common display name.
                    string column = ProXiUtil.GetCommonColumnName(SubsystemData.GetGridColumnName(alarmType.Column));
                    string desc = alarmType.AlarmDescription;

                    // remove Citrix related stuff unless we deal with a citrix server
                    if( !_isCitrixServer && ALRKEY.Equals("PUBAPPCHANGE") ) continue;

                    // Category, Column and Alarm are descriptive only and are made read-only; the
                    // value cells are set by LoadAlarmThreshold.
                    DataRow dataRow = gridControl1.DataRows.AddNew();
                    dataRow.Cells["Category"].Value = category;
                    dataRow.Cells["Category"].ReadOnly = true;

                    dataRow.Cells["Column"].Value = column;
                    dataRow.Cells["Column"].ReadOnly = true;

                    dataRow.Cells["Alarm"].Value = desc;
                    dataRow.Cells["Alarm"].ReadOnly = true;

                    // LoadThresholds, ReloadConfigurations, the popup actions and the link
                    // handlers all find the row's alarm type through this hidden value.
                    dataRow.Cells[HIDDEN_ALRTYPEID].Value = ALRKEY;

                    // Commits the new row before the next one is added.
                    dataRow.EndEdit();
                }

                ////////////////////////////////////////////////
                //   Add direct extension polling information (if it exists)

                ArrayList listOfAllConfiguredExt = _cfg.GetConfiguredExtensionBlocks();
                // Each entry is a two-element string array: [0] is the subsystem shown in Column,
                // [1] the extension type stored as the row key.
                foreach( String[] subsystem in listOfAllConfiguredExt ) {

                    string column = subsystem[0];       // the subsystem
                    string ALRKEY = subsystem[1];       // the type of the extension
                    string desc = "";   // the alarm description (we don't have alarm descriptions for Extensions hence empty string)

                    DataRow dataRow = gridControl1.DataRows.AddNew();
                    // Light blue sets extension rows apart from alarm rows, whose colour
                    // LoadAlarmThreshold sets to green or grey.
                    dataRow.BackColor = Color.LightBlue;

                    dataRow.Cells["Category"].Value = "Extension";
                    dataRow.Cells["Category"].ReadOnly = true;

                    dataRow.Cells["Column"].Value = column;
                    dataRow.Cells["Column"].ReadOnly = true;

                    dataRow.Cells["Alarm"].Value = desc;
                    dataRow.Cells["Alarm"].ReadOnly = true;

                    dataRow.Cells[HIDDEN_ALRTYPEID].Value = ALRKEY;

                    // Every extension row gets a "configure" link, whatever its state.
                    dataRow.Cells["Advanced"].Value = "configure"; 
                    dataRow.Cells["Advanced"].Font = LINKFONT;
                    dataRow.Cells["Advanced"].ForeColor = Color.Blue;
                    dataRow.Cells["Advanced"].ReadOnly = true;

                    // add the event hook
                    dataRow.Cells["Advanced"].Click -= new EventHandler( extConfigureLink_Click );
                    // Removing the handler before adding it means the cell never carries two
                    // copies of it; delegates with the same target and method compare equal, so -=
                    // drops any earlier one.
                    dataRow.Cells["Advanced"].Click += new EventHandler( extConfigureLink_Click );

                    // This writes "True", not YES; LoadAlarmThreshold leaves the row unchanged
                    // when no AlarmType matches its ID.
                    dataRow.Cells["Enabled"].Value = Boolean.TrueString;

                    dataRow.EndEdit();
                }
            }
            finally {
                // EndInit runs in finally so the grid leaves its init state even when a row
                // throws.
                gridControl1.EndInit();
            }
		}

		/// <summary>
		/// Refreshes every row from _cfg, then scrolls the row saved by RememberTopMostRow back to
		/// the top. It runs after InitializeGrid on load and after each Enable or Disable action.
		/// </summary>
		private void LoadThresholds()
		{
            gridControl1.BeginInit();
            DataRow dataRow;
            String alarmTypeID;
            try {
                foreach( Object o in gridControl1.DataRows ) {
                    dataRow = (DataRow)o;

                    // Each row is edited between BeginEdit and EndEdit so its cell changes are
                    // committed together.
                    dataRow.BeginEdit();

                    // The matching AlarmType is found by a linear scan of AlarmData.AlarmTypes;
                    // extension rows whose ID matches no alarm type are passed on with null.
                    alarmTypeID = (string) dataRow.Cells[HIDDEN_ALRTYPEID].Value;
                    AlarmType alarmType = null;
                    foreach( AlarmType t in AlarmData.AlarmTypes ) {
                        if( t.ID.Equals(alarmTypeID) ) {
                            alarmType = t;
                            break;
                        }
                    }

                    // A null alarmType makes LoadAlarmThreshold return before touching the row, so
                    // extension rows keep their blue colour and link.
                    LoadAlarmThreshold(dataRow, alarmType);
                    dataRow.EndEdit();
                }
            }
            finally {
                gridControl1.EndInit();
            }

            // move the focus back to where it was
            foreach( Object o in gridControl1.DataRows ) {
                // This scan runs outside BeginInit/EndInit so the grid can move its view.
                dataRow = (DataRow) o;

                alarmTypeID = (string) dataRow.Cells[HIDDEN_ALRTYPEID].Value;
                // A null _prevTopMost matches no row, so nothing scrolls on first load; if several
                // rows share the ID, the last one found is put at the top.
                if( alarmTypeID.Equals(_prevTopMost) ) {
                    gridControl1.FirstVisibleRow = dataRow;     // will move this row at the top of the display
                }
            }

		}

		/// <summary>
		/// Chooses the configuration fields for the row's alarm type ID, then writes Enabled,
		/// Threshold, Unit, Timeframe and Advanced and sets the row colour. IDs that match no
		/// branch keep the defaults below and show as disabled.
		/// </summary>
		private void LoadAlarmThreshold(DataRow dataRow, AlarmType alarmType)
		{
            bool enabled = false;
            double threshold = 0;
            string unit = "";
            int timeframe = 0;
            bool hasAdvanced = false;

            if( alarmType == null ) return;     // extension rows have no alarm type

            // The agent-to-gateway value is held in a field named Threshold but shown in the
            // Timeframe column, and ReloadConfiguration writes it back from that same column.
            if( alarmType.ID.Equals("SERVER"))
            { 
                //**AGENT TO GW CONNECTIVITY**//
                enabled = _cfg.IsAgentToGWConnectivityAlarmsEnabled;
                timeframe = _cfg.AgentToGWConnectivityAlarmsThreshold;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("LAN") )
            {
                //**LAN**//
                enabled = _cfg.IsLANAlarmsEnabled;
                timeframe = _cfg.LANAlarmsTimeframe;
                threshold = _cfg.LANAlarmsThreshold;
                unit = "ms";
            }
            else if( alarmType.ID.Equals("SITE"))
            { 
                //**NETWORK CONNECTIVITY**//
                enabled = _cfg.IsNetworkConnectivityAlarmsEnabled;
                // SITE reads the same connectivity fields as E2ECONN below, so both rows always
                // show the same state and timeframe.
                timeframe = _cfg.NetworkConnectivityAlarmsThreshold;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("INTERNET"))
            {
                //**INTERNET**//
                enabled = _cfg.IsInternetAlarmsEnabled;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("E2ECONN"))
            {
                //**AGENT TO AGENT CONNECTIVITY**//
                enabled = _cfg.IsNetworkConnectivityAlarmsEnabled;
                // Shares IsNetworkConnectivityAlarmsEnabled and NetworkConnectivityAlarmsThreshold
                // with SITE.
                timeframe = _cfg.NetworkConnectivityAlarmsThreshold;
            }
            else if( alarmType.ID.Equals("SERVAUTO"))
            {
                //**AUTO START SERVICE DOWN**//
                enabled = _cfg.IsAutoServiceAlarmsEnabled;
                timeframe = _cfg.ServiceAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("SERVCHANGE"))
            {
                //**SERVICE NOT AUTO START DOWN**//
                enabled = _cfg.IsServiceStateAlarmsEnabled;
            }
            else if( alarmType.ID.Equals("SERVDOWN"))
            {
                //**SERVICES**//
                enabled = _cfg.IsServiceAlarmsEnabled;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("PROCDOWN"))
            {
                //**PROCESS CHECKER**//
                enabled = _cfg.IsProcessDownAlarmsEnabled;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("BOOT"))
            {
                //**SERVER REBOOTS**//
                enabled = _cfg.IsRebootAlarmsEnabled;
            }
            else if( alarmType.ID.Equals("PORTLISTEN"))
            {
                //**PORTS**//
                enabled = _cfg.IsPortAlarmsEnabled;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("PROFCHANGE"))
            {
                //**SYSTEM PROFILE CHANGES (newly added processes, services, opt hardware)**//
                enabled = _cfg.IsProfileChangedAlarmsEnabled;
            }
            else if( alarmType.ID.Equals("APPCHANGE"))
            {
                //**APPLICATION INSTALLED, UPDATED, UNINSTALLED**//
                enabled = _cfg.IsApplicationChangedAlarmsEnabled;
            }
            else if( alarmType.ID.Equals("PUBAPPCHANGE"))
            {
                //**APPLICATION ADDED, UPDATED, UNINSTALLED**//
                enabled = _cfg.IsCitrixApplicationChangedAlarmsEnabled;
            }
            else if( alarmType.ID.Equals("APPCRASH"))
            {
                //**APPLICATION CRASHED**//
                enabled = _cfg.IsApplicationCrashedAlarmsEnabled;
            }
            else if( alarmType.ID.Equals("REGCHANGE"))
            {
                //**REGISTRY CHANGED**//
                enabled = _cfg.IsRegistryChangedAlarmsEnabled;
            }
            else if( alarmType.ID.Equals("CPUUTIL") )
            { 
                //**CPU TOTAL [percent] High**//
                enabled = _cfg.IsCpuAlarmsEnabled;
                threshold = _cfg.CpuAlarmsThreshold;
                unit = "%";
                timeframe = _cfg.CpuAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("CPUUTILBYPROC") )
            {
                //**CPU BY PROCESS [percent] High**//
                enabled = _cfg.IsProcessCpuAlarmsEnabled;
                threshold = _cfg.ProcessCpuAlarmsThreshold;
                unit = "%";
                timeframe = _cfg.ProcessCpuAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("DISKCAPACITY") )
            {
                //**Default DISK CAPACITY (pct) LOW**//
                enabled = _cfg.IsDefaultDiskAlarmsEnabled;
                threshold = _cfg.DefaultDiskAlarmsThreshold;
                unit = "%";
                timeframe = _cfg.DefaultDiskAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("DISKCAPACITYMB") )
            {
                //**MB DISK CAPACITY (MB) LOW**//
                enabled = _cfg.IsMBDiskAlarmsEnabled;
                threshold = _cfg.MBDiskAlarmsThreshold;
                unit = "MB";
                timeframe = _cfg.MBDiskAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("DISKUTIL") )
            {
                //**DISK TIME % ACTIVE HIGH**//
                enabled = _cfg.IsTimePercentDiskAlarmsEnabled;
                threshold = _cfg.TimePercentDiskAlarmsThreshold;
                unit = "%";
                timeframe = _cfg.TimePercentDiskAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("PHYSMEM"))
            {
                //**PHYSICAL MEMORY [percent] CRITICAL**//
                enabled = _cfg.IsPhysicalMemoryAlarmsEnabled;
                threshold = _cfg.PhysicalMemoryAlarmsThreshold;
                unit = "%";
                timeframe = _cfg.PhysicalMemoryAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("PHYSMEMMB"))
            {
                //**MB MEMORY [MB] LOW**//
                enabled = _cfg.IsMBMemAlarmsEnabled;
                threshold = _cfg.MBMemAlarmsThreshold;
                unit = "MB";
                timeframe = _cfg.MBMemAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("MEMBYPROC"))
            {
                //**MB MEMORY BY PROCESS LOW**//
                enabled = _cfg.IsProcessMemoryAlarmsEnabled;
                threshold = _cfg.ProcessMemoryAlarmsThreshold;
                // Shown in "kB", unlike the MB units of the memory rows above.
                unit = "kB";
                timeframe = _cfg.ProcessMemoryAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("VIRTMEM"))
            {
                //**VIRTUAL MEMORY [percent] CRITICAL**//
                enabled = _cfg.IsVirtualMemoryAlarmsEnabled;
                threshold = _cfg.VirtualMemoryAlarmsThreshold;
                unit = "%";
                timeframe = _cfg.VirtualMemoryAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("E2ELAT"))
            {
                //**E2E LATENCY HIGH**//
                enabled = _cfg.IsWANAlarmsEnabled;
                threshold = _cfg.WANAlarmsThreshold;
                unit = "ms";
                timeframe = _cfg.WANAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("C2SLAT"))
            {
                //**C2S LATENCY HIGH**//
                enabled = _cfg.IsLANPingAlarmsEnabled;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("C2SLATLISTEN"))
            {
                //**C2S LATENCY AND LISTENER**//
                enabled = _cfg.LANPingThreads > 0;
                threshold = _cfg.LANPingAlarmsThreshold;
                unit = "ms";
                timeframe = _cfg.LANPingAlarmsTimeframe;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("HANDLESTOT"))
            {
                //**TOTAL HANDLES []**//
                enabled = _cfg.IsHandleAlarmsEnabled;
                threshold = _cfg.HandleAlarmsThreshold;
                unit = "";
                timeframe = _cfg.HandleAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("HANDLESPROC"))
            {
                //**HANDLES BY PROCESS []**//
                enabled = _cfg.IsProcessHandleAlarmsEnabled;
                threshold = _cfg.ProcessHandleAlarmsThreshold;
                unit = "";
                timeframe = _cfg.ProcessHandleAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("THREADSTOT"))
            {
                //**TOTAL THREADS []**//
                enabled = _cfg.IsThreadAlarmsEnabled;
                threshold = _cfg.ThreadAlarmsThreshold;
                unit = "";
                timeframe = _cfg.ThreadAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("THREADSPROC"))
            {
                //**THREADS BY PROCESS []**//
                enabled = _cfg.IsProcessThreadAlarmsEnabled;
                threshold = _cfg.ProcessThreadAlarmsThreshold;
                unit = "";
                timeframe = _cfg.ProcessThreadAlarmsTimeframe;
            }
            else if( alarmType.ID.Equals("SNMPUTILSERIALIN"))
            {
                //**SNMP NETWORK DEVICE SERIAL IN EXCESS PACKETS**//
                enabled = _cfg.SnmpConfiguration.DetectExcessiveInSerialPackets;
                threshold = _cfg.SnmpConfiguration.ExcessiveInSerialPacketsThreshold;
                unit = "%";
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("SNMPUTILSERIALOUT"))
            {
                //**SNMP NETWORK DEVICE SERIAL OUT EXCESS PACKETS**//
                enabled = _cfg.SnmpConfiguration.DetectExcessiveOutSerialPackets;
                threshold = _cfg.SnmpConfiguration.ExcessiveOutSerialPacketsThreshold;
                unit = "%";
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("SNMPUTILETHIN"))
            {
                //**SNMP NETWORK DEVICE ETHERNET IN EXCESS PACKETS**//
                enabled = _cfg.SnmpConfiguration.DetectExcessiveInEthernetPackets;
                threshold = _cfg.SnmpConfiguration.ExcessiveInEthernetPacketsThreshold;
                unit = "%";
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("SNMPUTILETHOUT"))
            {
                //**SNMP NETWORK DEVICE ETHERNET OUT EXCESS PACKETS**//
                enabled = _cfg.SnmpConfiguration.DetectExcessiveOutEthernetPackets;
                threshold = _cfg.SnmpConfiguration.ExcessiveOutEthernetPacketsThreshold;
                unit = "%";
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("NETPROFCHANGE"))
            {
                //**SNMP NETWORK DEVICE PROFILE CHANGED**//
                enabled = _cfg.SnmpConfiguration.DetectProfileChanges;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("NETCONNDEVCHANGE"))
            {
                //**SNMP NETWORK DEVICE CONNECTED DEVICES CHANGED**//
                enabled = _cfg.SnmpConfiguration.DetectConnectedDevicesChanges;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("ICMPFAIL"))
            {
                //**NETWORK DEVICE PING FAILURES**//
                enabled = _cfg.PingConfiguration.DetectFailures;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("ICMPPKTLOSS"))
            {
                //**NETWORK DEVICE PING PACKET LOSS**//
                enabled = _cfg.PingConfiguration.DetectPacketLoss;
                threshold = _cfg.PingConfiguration.PacketLossThreshold;
                unit = "%";
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("ICMPSLOW"))
            {
                //**NETWORK DEVICE SLOW RESPONSE**//
                enabled = _cfg.PingConfiguration.DetectSlowResponse;
                threshold = _cfg.PingConfiguration.SlowResponseThreshold;
                unit = "ms";
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("URL"))
            {
                //**URLS**//
                enabled = _cfg.IsUrlAlarmsEnabled;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("ICACONN"))
            {
                //**ICA CONNECTIONS**//
                enabled = _cfg.IsIcaAlarmsEnabled;
                hasAdvanced = true;
            }
            else if( alarmType.ID.Equals("EVTLOG"))
            {
                //**EVENT LOG MONITOR**//
                enabled = _cfg.IsLogAlarmsEnabled;
                hasAdvanced = true;
            }
            else if (alarmType.ID.Equals("TRENDCPU"))
            {
                //Trends CPU		
                enabled = _cfg.IsTrendCpuEnabled;
            }
            else if (alarmType.ID.Equals("TRENDDISKSPACE"))
            {
                //Trends Disk Space
                enabled = _cfg.IsDefaultTrendDiskEnabled;
            }
            else if (alarmType.ID.Equals("TRENDDISKUTIL"))
            {
                //Trends Disk Throughput
                enabled = _cfg.IsTrendDiskTimeEnabled;
            }
            else if (alarmType.ID.Equals("TRENDMEM"))
            {
                //Trends Memory		
                enabled = _cfg.IsTrendMemoryEnabled;
            }
            else if (alarmType.ID.Equals("TRENDWANPING"))
            {
                //Trends WAN ping		
                enabled = _cfg.IsTrendWANEnabled;
            }
            else if (alarmType.ID.Equals("TRENDC2S"))
            {
                //Trends C2S Ping		
                enabled = _cfg.IsTrendLANPingEnabled;
            }
            else if (alarmType.ID.Equals("TRENDPROFILE"))
            {
                //Trends Profile
                enabled = _cfg.IsProfileSysInfoEnabled;
            }
            else if (alarmType.ID.Equals("TRENDAPPS"))
            {
                //Trends Software List
                enabled = _cfg.IsProfileApplicationListEnabled;
            }
            else if (alarmType.ID.Equals("TRENDEVTLOG"))
            {
                //Trends Event Logs		
                enabled = _cfg.IsTrendLogEnabled;
            }
            else if (alarmType.ID.Equals("TRENDSESSIONS"))
            {
                //Trends Server Sessions 		
                enabled = _cfg.IsTrendSessionsEnabled;
            }  
            else if (alarmType.ID.Equals("TRENDIOREADS"))
            {
                //Trends I/O reads 		
                enabled = _cfg.IsTrendIOEnabled;
            }  
            else if (alarmType.ID.Equals("TRENDIOWRITES"))
            {
                //Trends I/O Writes 		
                enabled = _cfg.IsTrendIOEnabled;
            }  
            else if (alarmType.ID.Equals("TRENDTOTHANDLES"))
            {
                //Trends Handles		
                enabled = _cfg.IsTrendHandleEnabled;
            }
            else if (alarmType.ID.Equals("TRENDTOTTHREADS"))
            {
                //Trends Threads		
                enabled = _cfg.IsTrendThreadEnabled;
            }
            else if (alarmType.ID.Equals("TRENDICMPRT"))
            {
                //Trends ICMP Response Time		
                enabled = _cfg.PingConfiguration.TrendResponseTime;
            }
            else if (alarmType.ID.Equals("TRENDICMPPKTLOSS"))
            {
                //Trends ICMP Packet Loss 		
                enabled = _cfg.PingConfiguration.TrendPacketLoss;
            }
            else if (alarmType.ID.Equals("TRENDICMPAVAIL"))
            {
                //Trends ICMP Availablility 		
                enabled = _cfg.PingConfiguration.TrendAvailability;
            }
            else if (alarmType.ID.Equals("TRENDNETPROFILE"))
            {
                //Trends Network Profile		
                enabled = _cfg.SnmpConfiguration.ProfileDevices;
            }
            else if (alarmType.ID.Equals("TRENDURL"))
            {
                //Trends URL		
                enabled = _cfg.IsTrendUrlEnabled;
            }
            else if (alarmType.ID.Equals("TRENDICACONN"))
            {
                //Trends ICA 		
                enabled = _cfg.IsTrendIcaEnabled;
            }

            // Every value cell is locked first; the branches below unlock only the cells this
            // alarm type uses, so a cell not used by the type stays read-only.
            dataRow.Cells["Enabled"].ReadOnly = true;
            dataRow.Cells["Unit"].ReadOnly = true;
            dataRow.Cells["Threshold"].ReadOnly = true;
            dataRow.Cells["Timeframe (s)"].ReadOnly = true;
            dataRow.Cells["Advanced"].ReadOnly = true;

            // These literals must stay equal to the YES and NO fields, because ReloadConfiguration
            // compares against YES.
            dataRow.Cells["Enabled"].Value = (enabled ? "Yes" : "No");

            // Trend rows show only Enabled; their Threshold, Timeframe and Advanced cells are left
            // as they are.
            if( !alarmType.IsTrend ) {
                // Example: CPUUTIL with CpuAlarmsThreshold 90 and CpuAlarmsTimeframe 300 shows 90
                // with "%" and 300, both editable, but no link, since hasAdvanced is false for
                // that type.
                if( alarmType.HasThreshold ) {
                    dataRow.Cells["Threshold"].Value = threshold;
                    dataRow.Cells["Threshold"].ReadOnly = false;
                    dataRow.Cells["Unit"].Value = unit;
                }

                if( alarmType.HasTimeFrame ) {
                    dataRow.Cells["Timeframe (s)"].Value = timeframe;
                    dataRow.Cells["Timeframe (s)"].ReadOnly = false;
                }

                // The link appears only when the alarm is on and has a detail dialog, so disabling
                // a row in the popup menu removes its link on the next refresh.
                if( enabled && hasAdvanced ) {
                    dataRow.Cells["Advanced"].Value = "configure";
                    dataRow.Cells["Advanced"].Font = LINKFONT;
                    dataRow.Cells["Advanced"].ForeColor = Color.Blue;

                    // add the event hook
                    dataRow.Cells["Advanced"].Click -= new EventHandler( configureLink_Click );
                    // As in InitializeGrid, removing before adding keeps repeated refreshes from
                    // stacking handlers on the same cell.
                    dataRow.Cells["Advanced"].Click += new EventHandler( configureLink_Click );
                }
                else {
                    // Clears any "configure" text left from an earlier refresh when the row has
                    // since been disabled.
                    dataRow.Cells["Advanced"].Value = "";
                }
            }

            // Green marks enabled rows and grey disabled ones, also for rows whose ID matched no
            // branch.
            dataRow.BackColor = enabled ? Color.LightGreen : Color.LightGray;

            // Runs last so it overrides the unlocking above: base and read-only templates keep
            // every value cell read-only.
            if( _cfg.IsBase || ReadOnlyOverride ) {
                dataRow.Cells["Threshold"].ReadOnly = true;
                dataRow.Cells["Timeframe (s)"].ReadOnly = true;
            }
		}

        /// <summary>
        /// Writes every row into _cfg in grid order and stops at the first row whose
        /// ReloadConfiguration returns false. Because rows are processed in order, when two rows
        /// write the same field (SITE and E2ECONN, or the two I/O trend rows) the later row's value
        /// is the one kept.
        /// </summary>
        private bool ReloadConfigurations()
		{
            String alarmTypeID;
            foreach( Object o in gridControl1.DataRows ) {
                DataRow dataRow = (DataRow)o;

                alarmTypeID = (string)dataRow.Cells[HIDDEN_ALRTYPEID].Value;                
                if( !ReloadConfiguration(alarmTypeID, dataRow) ) return false;
            }

            return true;
		}

        /// <summary>
        /// Shows the message with this form as owner, then puts the cell into edit mode so the user
        /// can correct it, unless the cell is read-only.
        /// </summary>
        private void validationError(Cell cell, String errMsg) {
            MessageBox.Show(this, errMsg, "Validation Error");
            if( !cell.ReadOnly ) cell.EnterEdit();
        }

        /// <summary>
        /// Maps one row back to _cfg by its alarm type ID. For most types the threshold and
        /// timeframe are read only while the row is enabled, and the unboxing casts need the cell
        /// to hold the double or int that LoadAlarmThreshold stored there.
        /// </summary>
        private bool ReloadConfiguration(String alarmTypeID, DataRow drow) {
            
            if( _cfg.IsBase || ReadOnlyOverride ) return true;             // we do not save base templates
             
            // The row is enabled only when its cell text equals YES; any other text, including
            // "True" or a different case, counts as disabled.
            bool enabled = false;
            if( ((string)drow.Cells["Enabled"].Value).Equals(YES ) ) 
                enabled = true;            
            else
                enabled = false;

            string col;
            if( alarmTypeID.Equals("SERVER") )
            {   
                //**AGENT TO GW CONNECTIVITY**
                _cfg.IsAgentToGWConnectivityAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Timeframe (s)";
                    // Read from the Timeframe column, matching the field LoadAlarmThreshold
                    // displayed there.
                    _cfg.AgentToGWConnectivityAlarmsThreshold = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("SITE") )
            {    
                //**SITE CONNECTIVITY**
                _cfg.IsNetworkConnectivityAlarmsEnabled = enabled;
                
                // Unlike most branches, SITE reads the timeframe whether or not the row is
                // enabled.
                col = "Timeframe (s)";
                _cfg.NetworkConnectivityAlarmsThreshold = (int)drow.Cells[col].Value;
            }            
            else if( alarmTypeID.Equals("LAN") )
            {   
                //**LAN Ping Failures**
                _cfg.IsLANAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    // The grid holds a double, but this field is stored as an int, so the fraction
                    // is dropped: 25.9 becomes 25, and -3.7 becomes -3.
                    _cfg.LANAlarmsThreshold = (int)(Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.LANAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("INTERNET") )
            {   
                //**Internet**
                _cfg.IsInternetAlarmsEnabled = enabled;
                // One Internet row controls both the Internet alarm flag and the Internet ping
                // alarm flag.
                _cfg.IsInternetPingAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("E2ECONN") )
            {   
                //**Sites (NETWORK CONNECTIVITY ALARMS)
				_cfg.IsNetworkConnectivityAlarmsEnabled = enabled;
                
                if( enabled ) {
                    col = "Timeframe (s)";
                    // E2ECONN and SITE write the same two fields; whichever row comes later in the
                    // grid decides what is stored.
                    _cfg.NetworkConnectivityAlarmsThreshold = (int)drow.Cells[col].Value;
                }
            }            
            else if( alarmTypeID.Equals("SERVAUTO") )
            {   
                //**Service (Auto)**//
                _cfg.IsAutoServiceAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Timeframe (s)";
                    _cfg.ServiceAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("SERVCHANGE") )
            {   
                //**Service (Manual)**//
                _cfg.IsServiceStateAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("SERVDOWN") )
            {   
                //**Services**//
                _cfg.IsServiceAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("PROCDOWN") )
            {   
                //**Processes**//
                _cfg.IsProcessDownAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("BOOT") )
            {   
                //**Reboots**//
                _cfg.IsRebootAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("PORTLISTEN") )
            {   
                //**Ports**//
                _cfg.IsPortAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("PROFCHANGE") )
            {   
                //**Profile Changed**//
                _cfg.IsProfileChangedAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("APPCHANGE") )
            {   
                //**Application Installed**//
                _cfg.IsApplicationChangedAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("PUBAPPCHANGE") )
			{   
                //** Published Application Installed, Uninstalled, or Updated
                _cfg.IsCitrixApplicationChangedAlarmsEnabled = enabled;
			}
            else if( alarmTypeID.Equals("APPCRASH") )
            {   
                //**Application Crash**//
                _cfg.IsApplicationCrashedAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("REGCHANGE") )
            {   
                //**Registry Changed**//
                _cfg.IsRegistryChangedAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("CPUUTIL") )
            {   
                //**CPU Total High//
                _cfg.IsCpuAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    // Percent thresholds such as this one keep the double as entered, with no
                    // truncation.
                    _cfg.CpuAlarmsThreshold = (Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.CpuAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("CPUUTILBYPROC") )
            {   
                //**CPU By Process High**//
                _cfg.IsProcessCpuAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.ProcessCpuAlarmsThreshold = (Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.ProcessCpuAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("DISKCAPACITY") )
            {   
                //**Default Disk Capcity Low (percent)**//
                _cfg.IsDefaultDiskAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.DefaultDiskAlarmsThreshold = (Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.DefaultDiskAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("DISKCAPACITYMB") )
            {   
                //**MB Disk Capcity Low**//
                _cfg.IsMBDiskAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    // MB thresholds are truncated to int, so 512.8 is stored as 512.
                    _cfg.MBDiskAlarmsThreshold = (int)(Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.MBDiskAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("DISKUTIL") )
            {   
                //**Disk Time % Active High**//
                _cfg.IsTimePercentDiskAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.TimePercentDiskAlarmsThreshold = (Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.TimePercentDiskAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("PHYSMEM") )
            {   
                //**Physical Memory Critical (percent)**//
                _cfg.IsPhysicalMemoryAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.PhysicalMemoryAlarmsThreshold = (Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.PhysicalMemoryAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("PHYSMEMMB") )
            {   
                //**MB Memory Low**//
                _cfg.IsMBMemAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.MBMemAlarmsThreshold = (int)(Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.MBMemAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("MEMBYPROC") )
            {   
                //**Memory By Process Low**//
                _cfg.IsProcessMemoryAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.ProcessMemoryAlarmsThreshold = (Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.ProcessMemoryAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("VIRTMEM") )
            {   
                //**Virtual Memory Critical (percent)**//
                _cfg.IsVirtualMemoryAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.VirtualMemoryAlarmsThreshold = (Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.VirtualMemoryAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("E2ELAT") )
            {   
                //**E2E Latency High (WAN)**//
                _cfg.IsWANAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.WANAlarmsThreshold = (int)(Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.WANAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("C2SLAT") )
            {   
                //**C2S Latency High**//
                _cfg.IsLANPingAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("C2SLATLISTEN") )
            {   
                //**C2S Latency High and Listener**//

                if( !enabled ) {
                    // Turning the row off sets the thread count to zero, which is exactly what
                    // LoadAlarmThreshold reads as disabled.
                    _cfg.LANPingThreads = 0;
                }
                else {
                    // Turning it on keeps an existing thread count and uses 5 only when the count
                    // is zero: 3 stays 3, and 0 becomes 5.
                    if( _cfg.LANPingThreads == 0 ) _cfg.LANPingThreads = 5;

                    col = "Threshold";
                    // Stored as an int, so a fractional threshold is truncated.
                    _cfg.LANPingAlarmsThreshold = (int) ((Double)drow.Cells[col].Value);

                    col = "Timeframe (s)";
                    _cfg.LANPingAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("HANDLESTOT") )
            {   
                //**Total handles**//
                _cfg.IsHandleAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.HandleAlarmsThreshold = (int)(Double)drow.Cells[col].Value;

                    col = "Timeframe (s)";
                    _cfg.HandleAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("HANDLESPROC") )
            {   
                //**Handles by Process**//
                _cfg.IsProcessHandleAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.ProcessHandleAlarmsThreshold = (int) ((Double)drow.Cells[col].Value);

                    col = "Timeframe (s)";
                    _cfg.ProcessHandleAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("THREADSTOT") )
            {   
                //**Total Threads**//
                _cfg.IsThreadAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.ThreadAlarmsThreshold = (int) ((Double)drow.Cells[col].Value);

                    col = "Timeframe (s)";
                    _cfg.ThreadAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("THREADSPROC") )
            {   
                //**Threads by Process**//
                _cfg.IsProcessThreadAlarmsEnabled = enabled;

                if( enabled ) {
                    col = "Threshold";
                    _cfg.ProcessThreadAlarmsThreshold = (int) ((Double)drow.Cells[col].Value);

                    col = "Timeframe (s)";
                    _cfg.ProcessThreadAlarmsTimeframe = (int)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("SNMPUTILSERIALIN") )
            {   
                //**Serial In Packets Threshold**//
                _cfg.SnmpConfiguration.DetectExcessiveInSerialPackets = enabled;
                if( enabled ) {
                    col = "Threshold";
                    // SNMP thresholds are written into the nested SnmpConfiguration object, not
                    // into top-level fields of _cfg.
                    _cfg.SnmpConfiguration.ExcessiveInSerialPacketsThreshold = (Double)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("SNMPUTILSERIALOUT") )
            {   
                //**Serial Out Packets Threshold**//
                _cfg.SnmpConfiguration.DetectExcessiveOutSerialPackets = enabled;
                if( enabled ) {
                    col = "Threshold";
                    _cfg.SnmpConfiguration.ExcessiveOutSerialPacketsThreshold = (Double)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("SNMPUTILETHIN") )
            {   
                //**Ethernet In Packets Threshold**//
                _cfg.SnmpConfiguration.DetectExcessiveInEthernetPackets = enabled;
                if( enabled ) {
                    col = "Threshold";
                    _cfg.SnmpConfiguration.ExcessiveInEthernetPacketsThreshold = (Double)drow.Cells[col].Value;
                }

            }
            else if( alarmTypeID.Equals("SNMPUTILETHOUT") )
            {   
                //**Ethernet Out Packets Threshold**//
                _cfg.SnmpConfiguration.DetectExcessiveOutEthernetPackets = enabled;
                if( enabled ) {
                    col = "Threshold";
                    _cfg.SnmpConfiguration.ExcessiveOutEthernetPacketsThreshold = (Double)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("NETPROFCHANGE") )
            {   
                //**Network Profile Changed**//
                _cfg.SnmpConfiguration.DetectProfileChanges = enabled;
            }
            else if( alarmTypeID.Equals("NETCONNDEVCHANGE") )
            {   
                //**Network Connected Devices Changed**//
                _cfg.SnmpConfiguration.DetectConnectedDevicesChanges = enabled;
            }
            else if( alarmTypeID.Equals("ICMPFAIL") )
            {   
                //**Ping Failures**//
                _cfg.PingConfiguration.DetectFailures = enabled;
            }
            else if( alarmTypeID.Equals("ICMPPKTLOSS") )
            {   
                //**Packet Loss Threshold**//
                _cfg.PingConfiguration.DetectPacketLoss = enabled;
                if( enabled ) {
                    col = "Threshold";
                    // Packet loss is kept as a double, while the slow-response threshold below is
                    // truncated to int.
                    _cfg.PingConfiguration.PacketLossThreshold = (Double)drow.Cells[col].Value;
                }
            }
            else if( alarmTypeID.Equals("ICMPSLOW") )
            {   
                //**Slow Response Threshold**//
                _cfg.PingConfiguration.DetectSlowResponse = enabled;
                if( enabled ) {
                    col = "Threshold";
                    _cfg.PingConfiguration.SlowResponseThreshold = (int) ((Double)drow.Cells[col].Value);
                }
            }
            else if( alarmTypeID.Equals("URL") )
            {   
                //**URL Alarms Enabled**//
                _cfg.IsUrlAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("ICACONN") )
            {   
                //**ICA Connections Enabled**//
                _cfg.IsIcaAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("EVTLOG") )
            {   
                //**Log ALarms Enabled**//
                _cfg.IsLogAlarmsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDCPU") )
            {   
                //**Trends CPU**//
                _cfg.IsTrendCpuEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDDISKSPACE") )
            {   
                //**Trends Disk Space**//
                _cfg.IsDefaultTrendDiskEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDDISKUTIL") )
            {   
                //**Trends Disk Throughput**//
                _cfg.IsTrendDiskTimeEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDMEM") )
            {   
                //**Trends Memory**//
                _cfg.IsTrendMemoryEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDWANPING") )
            {   
                //**Trends WAN**//
                _cfg.IsTrendWANEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDC2S") )
            {   
                //**Trends Client to Server**//
                _cfg.IsTrendLANPingEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDPROFILE") )
            {   
                //**Trends Profile**//
                _cfg.IsProfileSysInfoEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDAPPS") )
            {   
                //**Trends Applications Installed**//
                _cfg.IsProfileApplicationListEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDEVTLOG") )
            {   
                //**Trends Event Log**//
                _cfg.IsTrendLogEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDSESSIONS") )
            {   
                //**Trend Sessions**//
                _cfg.IsTrendSessionsEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDIOREADS") )
            {   
                //**Trend I/O Reads**//
                _cfg.IsTrendIOEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDIOWRITES") )
            {   
                //**Trend I/O Writes**//
                _cfg.IsTrendIOEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDTOTHANDLES") )
            {   
                //**Trend Handles**//
                _cfg.IsTrendHandleEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDTOTTHREADS") )
            {   
                //**Trend Threads**//
                _cfg.IsTrendThreadEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDICMPRT") )
            {   
                //**Trend Response Time**//
                _cfg.PingConfiguration.TrendResponseTime = enabled;
            }
            else if( alarmTypeID.Equals("TRENDICMPPKTLOSS") )
            {   
                //**Trend Packet Loss**//
                _cfg.PingConfiguration.TrendPacketLoss = enabled;
            }
            else if( alarmTypeID.Equals("TRENDICMPAVAIL") )
            {   
                //**Trend Availability**//
                _cfg.PingConfiguration.TrendAvailability = enabled;
            }
            else if( alarmTypeID.Equals("TRENDNETPROFILE") )
            {   
                //**Trend Network Profile**//
                _cfg.SnmpConfiguration.ProfileDevices = enabled;
            }
            else if( alarmTypeID.Equals("TRENDURL") )
            {   
                //**Trend url Enabled**//
                _cfg.IsTrendUrlEnabled = enabled;
            }
            else if( alarmTypeID.Equals("TRENDICACONN") )
            {   
                //**Trend ICA Connections Enabled**//
                _cfg.IsTrendIcaEnabled = enabled;
            }
            
            // Rows whose ID matches no branch, such as extension rows, leave _cfg unchanged and
            // still count as success.
            return true;
		}

        /// <summary>
        /// Opens the extension editor for an extension row's "configure" link: the SNMP dialog when
        /// the row's Column is "SNMP", otherwise the general extension dialog. The row's column and
        /// type are read from its cells.
        /// </summary>
        public void extConfigureLink_Click( object sender, EventArgs e ) {
            if( sender == null ) return;
            if( !( sender is Cell  )) return;

            Cell cell = (Cell)sender;
            String alarmTypeID = (string)cell.ParentRow.Cells[HIDDEN_ALRTYPEID].Value;
            String col = (String)cell.ParentRow.Cells["Column"].Value;

            // The dialog gets a new ClientConfiguration built from _cfg, not _cfg itself; _cfg is
            // replaced by the dialog's result only on OK.
            ClientConfiguration dummyConfig = new ClientConfiguration(_cfg);
            
            if( col.Equals("SNMP") ) {
                ConfigureAdvancedSNMPForm asDlg = new ConfigureAdvancedSNMPForm( _pc, dummyConfig, col, alarmTypeID );
                if( asDlg.ShowDialog( this ) == DialogResult.OK ) {
                    // Base and read-only templates can open the dialog, but its result is thrown
                    // away. The next ReloadConfigurations (on Ok or a menu action) writes the grid
                    // values over the matching fields of the new _cfg.
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = asDlg.ClientConfig;
                }
            }
            else {
                EditExtension dlgEdit = new EditExtension( _pc, dummyConfig, col, alarmTypeID );
                if( dlgEdit.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlgEdit.ClientConfig;
                }
            }
        }

        /// <summary>
        /// Opens the detail dialog that belongs to the clicked row's alarm type. Each dialog gets a
        /// configuration built from _cfg, and its result replaces _cfg only on OK and only when the
        /// template is editable. The grid is not refreshed here, so values these dialogs change in
        /// grid-mapped fields are overwritten from the grid on the next ReloadConfigurations.
        /// </summary>
        public void configureLink_Click( object sender, EventArgs e )
		{
            if( sender == null ) return;
            if( !( sender is Cell  )) return;

            Cell cell = (Cell) sender;
			String alarmTypeID = (string) cell.ParentRow.Cells[HIDDEN_ALRTYPEID].Value;
            
            // Built once and passed to whichever dialog matches below.
            ClientConfiguration dummyConfig = new ClientConfiguration(_cfg);
            if( alarmTypeID.Equals("SERVDOWN") )
            {   
                //**Services**//
                ConfigureServicesForm dlg = new ConfigureServicesForm( dummyConfig );

                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
            // SERVDOWN, SERVER and SITE are tested by separate if statements, not an else-if
            // chain; since an ID matches only one test, one dialog opens at most.
            if( alarmTypeID.Equals("SERVER") )
            {   
                //**Server**//
                ConfigureServerDownForm dlg = new ConfigureServerDownForm( dummyConfig );

                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
            if (alarmTypeID.Equals("SITE"))
            {
                //**Site**//
                ConfigureSiteDownForm dlg = new ConfigureSiteDownForm(dummyConfig);

                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
            // From here on the tests form one else-if chain; IDs that match no branch open
            // nothing.
            if( alarmTypeID.Equals("INTERNET") )
            {   
                //**Internet**//
                ConfigureInternetDownForm dlg = new ConfigureInternetDownForm( dummyConfig );

                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
            else if( alarmTypeID.Equals("PROCDOWN") )
			{   
				//**Processes**//
                ConfigureProcsForm dlg = new ConfigureProcsForm( dummyConfig );

                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
            else if( alarmTypeID.Equals("PORTLISTEN") )
            {   
                //**Ports**//
                ConfigurePortsForm dlg = new ConfigurePortsForm( dummyConfig );

                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
            else if( alarmTypeID.Equals("C2SLAT") )
            {   
                //**Client to Server**//
                ConfigureC2SForm dlg = new ConfigureC2SForm( dummyConfig, _pc);

                // The client-to-server dialogs also get the connector.
                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
			else if( alarmTypeID.Equals("C2SLATLISTEN") )
            {   
                //**Client to Server and Listener**//
                ConfigureC2SListenerForm dlg = new ConfigureC2SListenerForm( dummyConfig, _pc );

                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
			else if( alarmTypeID.Equals("URL") )
            {   
                //**URLS**//
                ConfigureURLForm dlg = new ConfigureURLForm( dummyConfig );

                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }            
			else if( alarmTypeID.Equals("ICACONN") )
            {   
                //**ICA Connections**//
                ConfigureICAForm dlg = new ConfigureICAForm( dummyConfig );

                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
            else if( alarmTypeID.Equals("SNMPUTILSERIALIN") || alarmTypeID.Equals("SNMPUTILSERIALOUT") || alarmTypeID.Equals("SNMPUTILETHIN") 
                || alarmTypeID.Equals("SNMPUTILETHOUT") || alarmTypeID.Equals("NETPROFCHANGE") || alarmTypeID.Equals("NETCONNDEVCHANGE") )
            {   
                //**SNMP**//
                ConfigureSNMPForm dlg = new ConfigureSNMPForm( dummyConfig );

                // All six SNMP alarm types share one SNMP settings dialog.
                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
            else if( alarmTypeID.Equals("ICMPFAIL") || alarmTypeID.Equals("ICMPPKTLOSS") || alarmTypeID.Equals("ICMPSLOW") )
            {   
                //**Ping**//
                ConfigureICMPForm dlg = new ConfigureICMPForm( dummyConfig );

                // All three ping alarm types share one ping settings dialog.
                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
            else if( alarmTypeID.Equals("EVTLOG") )
            {   
                //**Log**//
                ConfigureEvtLogForm dlg = new ConfigureEvtLogForm( dummyConfig );

                if( dlg.ShowDialog(this) == DialogResult.OK ) {
                    if (!_cfg.IsBase && !ReadOnlyOverride) _cfg = dlg.ClientConfig;
                }
            }
		}

        /// <summary>
        /// Passes _cfg itself to the agent dialog and adopts its result on OK. Unlike the link
        /// handlers there is no base or read-only check here; LoadForm disables this button for
        /// those templates instead.
        /// </summary>
        private void agentButton_Click(object sender, EventArgs e)
        {
            ConfigureAgentForm dlg = new ConfigureAgentForm(_cfg);
            if (dlg.ShowDialog(this) == DialogResult.OK)
            {
                _cfg = dlg.ClientConfig;
            }
        }

        /// <summary>
        /// Shows this editor's help page in the shared HelpForm instance from GetInstance, with
        /// this form as owner.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            HelpForm helpForm = HelpForm.GetInstance();
            helpForm.ShowHelp(this, "http://help.example/olhelp/Configuration/templateedit.html");
        }
	}
}
