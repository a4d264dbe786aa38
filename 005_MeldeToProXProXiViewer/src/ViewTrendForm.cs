/*
 * Shows live trend metrics for a list of client ids in a read-only grid, and lets the user graph
 * selected rows from a context menu. The constructor builds the controls, attaches the menu and
 * fills the grid once from the connector's live trend data. Each row keeps hidden ClientID,
 * SubsystemType and SubsystemName cells, which the menu handler reads back to build graph records.
 * Subsystem types above 1000 get their names from an extension column table that is fetched from
 * the connector on first use and kept for the form's life. Rows are grouped by Type and sorted by
 * Average, descending, except that grouping is dropped when only one client is shown.
 */
namespace MeldeTo.ProX.ProXiViewer {
    using System;
    using System.Drawing;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;
using MeldeTo.ProX.Common.Db;

    public class ViewTrendForm : System.Windows.Forms.Form {
        private Xceed.Grid.GridControl gridControl1;
        private Xceed.Grid.DataRow dataRowTemplate1;
        private Xceed.Grid.GroupByRow groupByRow1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        private Xceed.Grid.Column column1;
        private Xceed.Grid.Column column2;
        private Xceed.Grid.Column column3;
        private Xceed.Grid.DataCell celldataRowTemplate1column1;
        private Xceed.Grid.DataCell celldataRowTemplate1column2;
        private Xceed.Grid.DataCell celldataRowTemplate1column3;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
        private Xceed.Grid.Column column5;
        private Xceed.Grid.DataCell celldataRowTemplate1column5;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column5;
        private Xceed.Grid.Column column4;
        private Xceed.Grid.DataCell celldataRowTemplate1column4;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
        private Xceed.Grid.Column column6;
        private Xceed.Grid.DataCell celldataRowTemplate1column6;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column6;
        private Xceed.Grid.Column column7;
        private Xceed.Grid.DataCell celldataRowTemplate1column7;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column7;
        private Xceed.Grid.Group group1;
        private Xceed.Grid.GroupManagerRow groupManagerRow1;
        private Xceed.Grid.Column column8;
        private Xceed.Grid.DataCell celldataRowTemplate1column8;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column8;
        private Xceed.Grid.Column column9;
        private Xceed.Grid.DataCell celldataRowTemplate1column9;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column9;
        private Xceed.Grid.Column column10;
        private Xceed.Grid.DataCell celldataRowTemplate1column10;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column10;
        private Xceed.Grid.Column column11;
        private Xceed.Grid.DataCell celldataRowTemplate1column11;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column11;
        private Xceed.Grid.Column column12;
        private Xceed.Grid.DataCell celldataRowTemplate1column12;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column12;
        private Xceed.Grid.Column column13;
        private Xceed.Grid.DataCell celldataRowTemplate1column13;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column13;
    
        /// <summary>
        /// Supplied by the caller and used for every data fetch, client name lookup and
        /// server-to-department time conversion.
        /// </summary>
        private ProXiConnector _pc;
        /// <summary>
        /// The client ids to show; null leaves the grid empty, and exactly one entry removes the
        /// Type grouping.
        /// </summary>
        private ArrayList        _clientids;
        /// <summary>
        /// Extension subsystem names keyed by SubsystemType; stays null until the first type above
        /// 1000 is met.
        /// </summary>
        private Hashtable          _extensionColumnLookup = null;

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// InitializeComponent must run first because SetupContextMenus and LoadForm both use
        /// gridControl1; the data load runs synchronously here, so the form is not shown until
        /// GetLiveTrend returns.
        /// </summary>
        public ViewTrendForm(ProXiConnector pc, ArrayList clientids) {
            InitializeComponent();
            _pc = pc;
            _clientids = clientids;
            SetupContextMenus();
            LoadForm();
            ProXiUtil.ModifyFormTitle(this, pc);
        }

        /// <summary>
        /// Replaces the grid's context menu with a single entry; popupMenuClicked recognises the
        /// entry by its text, so both strings must stay identical.
        /// </summary>
        protected void SetupContextMenus() {
            ContextMenu popup = new ContextMenu();

            popup.MenuItems.Add(new MenuItem("Graph...", new EventHandler(popupMenuClicked)));
            this.gridControl1.ContextMenu = popup;
        }
        /// <summary>
        /// Builds one TrendGraphRecord per selected cell row and opens the graph dialog with them;
        /// with nothing selected the dialog still opens, with an empty list.
        /// </summary>
        private void popupMenuClicked(object sender, EventArgs e) {
            MenuItem item = (MenuItem) sender;
            string text = item.Text;
            if (text == "Graph...") {
                ArrayList trendRecords = new ArrayList();
                foreach(Xceed.Grid.Row row in this.gridControl1.SelectedRows) {
                    // Only cell rows carry the named cells; other selected rows, such as group
                    // headers, are skipped.
                    if (row is Xceed.Grid.CellRow) {
                        Xceed.Grid.CellRow cr = (Xceed.Grid.CellRow)row;
                        string clientid       = (string)cr.Cells["ClientID"].Value;
                        string computer       = (string)cr.Cells["Computer"].Value;
                        string subsystemType  = (string)cr.Cells["SubsystemType"].Value;
                        string subsystemName  = (string)cr.Cells["SubsystemName"].Value;
                        // Rows filled by LoadForm carry no custom flag, so every record is built
                        // as non-custom.
                        bool isCustom     = false;

                        TrendGraphRecord tgr = new TrendGraphRecord(clientid, computer, subsystemType, 
                            subsystemName, isCustom);
                        trendRecords.Add(tgr);
                    }
                }
                // Shown modally, owned by this form, so the grid stays blocked until the graph is
                // closed.
                TrendGraphForm tgf = new TrendGraphForm(_pc, trendRecords);
                tgf.ShowDialog(this);
            }
        }
        /// <summary>
        /// For an unknown type the name falls back to "[custom] " plus the enum's text, which is
        /// the bare number when the value has no enum name.
        /// </summary>
        private string GetCustomSubsystemName(MeldeTo.ProX.Common.Data.SubsystemType subType)
        {
            // The lookup is fetched at most once per form, on the first custom type.
            if (_extensionColumnLookup == null)
                _extensionColumnLookup = _pc.GetExtensionColumnsLookup();
            if (_extensionColumnLookup.ContainsKey(subType))
                return (string)_extensionColumnLookup[subType];
            else
                return "[custom] " + subType;
        }
        /// <summary>
        /// Fetches the live trend records for all client ids in one call and adds one grid row per
        /// record; a null list returns before anything is fetched.
        /// </summary>
        private void LoadForm() {
            if (_clientids == null)
                return;
            // With a single client the Type grouping adds nothing, so the group template is
            // removed before rows are added.
            if (_clientids.Count == 1) {
                this.gridControl1.GroupTemplates.Clear();
            }
            // This call is outside the try block, so a failure here propagates to the constructor
            // instead of being printed.
            MeldeTo.ProX.Common.Data.LiveTrendData[] ltda = _pc.GetLiveTrend(_clientids);
            // BeginInit and EndInit bracket the bulk insert; finally ensures EndInit runs even
            // when a row fails, and rows added before a caught exception stay in the grid.
            this.gridControl1.BeginInit();
            try {
                this.gridControl1.DataRows.Clear();
                foreach(MeldeTo.ProX.Common.Data.LiveTrendData ltd in ltda) {
                    string computer             = _pc.GetClientName(ltd.ClientId);
                    DateTime updated            = ltd.UpdateTime;
                    // Math.Round uses round-half-to-even by default, so 1.125 becomes 1.12, not
                    // 1.13.
                    double average              = Math.Round(ltd.Average, 2); // round to 2 decimal places
                    double min                  = Math.Round(ltd.Min, 2);
                    double max                  = Math.Round(ltd.Max, 2);
                    int samples                 = ltd.Count;
                    MeldeTo.ProX.Common.Data.SubsystemType subType = ltd.Type;
                    string type                 = ltd.Object;
                    string name                 = ltd.Instance;
                    Xceed.Grid.DataRow dr       = this.gridControl1.DataRows.AddNew();
                    ((Xceed.Grid.CellRow)dr).Cells["Computer"].Value        = computer;
                    string tname="";
                    // Types above 1000 are named from the extension table; the others go through
                    // the common column name, and fall back to the enum text when that is null or
                    // empty.
                    if ((int)subType > 1000) {
                        tname = GetCustomSubsystemName(subType);
                    } else {
                        tname = ProXiUtil.GetCommonColumnName(MeldeTo.ProX.Common.Data.SubsystemData.GetGridColumnName(subType));
                        if (tname == null || tname.Equals(string.Empty))
                            tname = "" + subType;
                    }
                    ((Xceed.Grid.CellRow)dr).Cells["Type"].Value          = tname;
                    ((Xceed.Grid.CellRow)dr).Cells["Object"].Value      = type;
                    ((Xceed.Grid.CellRow)dr).Cells["Instance"].Value    = name;
                    ((Xceed.Grid.CellRow)dr).Cells["Value"].Value         = average;
                    ((Xceed.Grid.CellRow)dr).Cells["Min"].Value           = min;
                    ((Xceed.Grid.CellRow)dr).Cells["Max"].Value           = max;
                    ((Xceed.Grid.CellRow)dr).Cells["# Samples"].Value           = samples;
                    ((Xceed.Grid.CellRow)dr).Cells["ClientID"].Value      = ltd.ClientId;
                    ((Xceed.Grid.CellRow)dr).Cells["SubsystemType"].Value = "" + subType;
                    ((Xceed.Grid.CellRow)dr).Cells["SubsystemName"].Value = ltd.Name;
                    ((Xceed.Grid.CellRow)dr).Cells["Updated"].Value       = _pc.ServerToDepartmentTime(updated).ToString();
                    ((Xceed.Grid.CellRow)dr).EndEdit();
                }
            } catch (Exception ex) {
                ProXiUtil.Print(ex);
            } finally {
                this.gridControl1.EndInit();
            }
        }

        /// <summary>
        /// Same as the full overload with isCustom set to false.
        /// </summary>
        private void AddMetric(string computer, string type, string name, string value, string min, string max, string samples, DateTime updated, string clientid, string subsystemtype) {
            AddMetric(computer, type, name, value, min, max, samples, updated, clientid, subsystemtype, false);
        }
        /// <summary>
        /// The row is added only when value parses as a double; the parsed number itself is
        /// discarded and the original string is stored.
        /// </summary>
        private void AddMetric(string computer, string type, string name, string value, string min, string max, string samples, DateTime updated, string clientid, string subsystemtype, bool isCustom) {
            double dval = 0.0;
            if(!double.TryParse(value, out dval))
                return;
            Xceed.Grid.DataRow dr = this.gridControl1.DataRows.AddNew();
            ((Xceed.Grid.CellRow)dr).Cells["Computer"].Value          = computer;
            ((Xceed.Grid.CellRow)dr).Cells["Type"].Value              = type;
            ((Xceed.Grid.CellRow)dr).Cells["Name"].Value              = name;
            ((Xceed.Grid.CellRow)dr).Cells["Value"].Value             = value;
            ((Xceed.Grid.CellRow)dr).Cells["Min"].Value               = min;
            ((Xceed.Grid.CellRow)dr).Cells["Max"].Value               = max;
            ((Xceed.Grid.CellRow)dr).Cells["# Samples"].Value         = samples;
            ((Xceed.Grid.CellRow)dr).Cells["ClientID"].Value          = clientid;
            ((Xceed.Grid.CellRow)dr).Cells["SubsystemType"].Value     = subsystemtype;
            ((Xceed.Grid.CellRow)dr).Cells["SubsystemName"].Value     = name;
            ((Xceed.Grid.CellRow)dr).Cells["IsCustom"].Value          = isCustom ? "1" : "0";
            ((Xceed.Grid.CellRow)dr).Cells["Updated"].Value           = _pc.ServerToDepartmentTime(updated);
            // format for custom stuff
            if (isCustom) {
                // split out Type/Object/Instance
                int pos = name.LastIndexOf("/");
                // Splits at the last slash, so "Disk/C:/Free" gives type "Disk/C:" and name
                // "Free"; a name with no slash, or one whose only slash comes first, keeps the
                // given type and name.
                if (pos > 0) {
                    type = name.Substring(0, pos);
                    name = name.Substring(pos + 1);
                }
                ((Xceed.Grid.CellRow)dr).Cells["Type"].Value          = type;
                ((Xceed.Grid.CellRow)dr).Cells["Name"].Value          = name;
            }
            ((Xceed.Grid.CellRow)dr).EndEdit();
        }
        /// <summary>
        /// Closes the form; no other cleanup is needed because the grid is read-only.
        /// </summary>
        private void button1_Click(object sender, System.EventArgs e) {
            Close();
        }

        /// <summary>
        /// Reuses the single shared help window and points it at the help page for this view.
        /// </summary>
        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e) {
            Widgets.HelpForm hf = Widgets.HelpForm.GetInstance();
            hf.ShowHelp(this, "http://help.example/olhelp/Operations/Viewmetrics.html");
        }

        /// <summary>
        /// Releases designer-created components only on explicit disposal, before the base form's
        /// cleanup.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        /// <summary>
        /// Designer layout with 13 columns: ClientID, SubsystemType, IsCustom and SubsystemName are
        /// hidden, the column keyed "Value" is titled Average and sorted descending, rows are
        /// grouped by Type, and Close and Help sit in a panel docked at the bottom.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewTrendForm));
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.column1 = new Xceed.Grid.Column();
            this.column2 = new Xceed.Grid.Column();
            this.column3 = new Xceed.Grid.Column();
            this.column5 = new Xceed.Grid.Column();
            this.column4 = new Xceed.Grid.Column();
            this.column6 = new Xceed.Grid.Column();
            this.column7 = new Xceed.Grid.Column();
            this.column8 = new Xceed.Grid.Column();
            this.column9 = new Xceed.Grid.Column();
            this.column10 = new Xceed.Grid.Column();
            this.column11 = new Xceed.Grid.Column();
            this.column12 = new Xceed.Grid.Column();
            this.column13 = new Xceed.Grid.Column();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column5 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column6 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column7 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column8 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column9 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column10 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column11 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column12 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column13 = new Xceed.Grid.DataCell();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column5 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column6 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column7 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column8 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column9 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column10 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column11 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column12 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column13 = new Xceed.Grid.ColumnManagerCell();
            this.group1 = new Xceed.Grid.Group();
            this.groupManagerRow1 = new Xceed.Grid.GroupManagerRow();
            this.panel1 = new System.Windows.Forms.Panel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.button1 = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.Columns.Add(this.column1);
            this.gridControl1.Columns.Add(this.column2);
            this.gridControl1.Columns.Add(this.column3);
            this.gridControl1.Columns.Add(this.column5);
            this.gridControl1.Columns.Add(this.column4);
            this.gridControl1.Columns.Add(this.column6);
            this.gridControl1.Columns.Add(this.column7);
            this.gridControl1.Columns.Add(this.column8);
            this.gridControl1.Columns.Add(this.column9);
            this.gridControl1.Columns.Add(this.column10);
            this.gridControl1.Columns.Add(this.column11);
            this.gridControl1.Columns.Add(this.column12);
            this.gridControl1.Columns.Add(this.column13);
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.FixedHeaderRows.Add(this.groupByRow1);
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.GroupTemplates.Add(this.group1);
            this.gridControl1.Location = new System.Drawing.Point(0, 0);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ReadOnly = true;
            this.gridControl1.Size = new System.Drawing.Size(987, 428);
            this.gridControl1.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column3});
            this.gridControl1.TabIndex = 0;
            // 
            // column1
            // 
            this.column1.VisibleIndex = 0;
            this.column1.Width = 134;
            this.column1.Initialize("Computer", typeof(string));
            // 
            // column2
            // 
            this.column2.VisibleIndex = 2;
            this.column2.Width = 121;
            this.column2.Initialize("Object", typeof(string));
            // 
            // column3
            // 
            this.column3.BackColor = System.Drawing.SystemColors.Control;
            this.column3.SortDirection = Xceed.Grid.SortDirection.Descending;
            this.column3.Title = "Average";
            this.column3.VisibleIndex = 4;
            this.column3.Width = 71;
            this.column3.Initialize("Value", typeof(double));
            // 
            // column5
            // 
            this.column5.VisibleIndex = 1;
            this.column5.Width = 147;
            this.column5.Initialize("Type", typeof(string));
            // 
            // column4
            // 
            this.column4.VisibleIndex = 5;
            this.column4.Width = 64;
            this.column4.Initialize("Min", typeof(double));
            // 
            // column6
            // 
            this.column6.VisibleIndex = 6;
            this.column6.Width = 64;
            this.column6.Initialize("Max", typeof(double));
            // 
            // column7
            // 
            this.column7.VisibleIndex = 7;
            this.column7.Width = 72;
            this.column7.Initialize("# Samples", typeof(int));
            // 
            // column8
            // 
            this.column8.Visible = false;
            this.column8.VisibleIndex = 9;
            this.column8.Initialize("ClientID", typeof(string));
            // 
            // column9
            // 
            this.column9.Visible = false;
            this.column9.VisibleIndex = 11;
            this.column9.Initialize("SubsystemType", typeof(string));
            // 
            // column10
            // 
            this.column10.Visible = false;
            this.column10.VisibleIndex = 10;
            this.column10.Initialize("IsCustom", typeof(string));
            // 
            // column11
            // 
            this.column11.Visible = false;
            this.column11.VisibleIndex = 12;
            this.column11.Initialize("SubsystemName", typeof(string));
            // 
            // column12
            // 
            this.column12.Visible = true;
            this.column12.VisibleIndex = 8;
            this.column12.Width = 124;
            this.column12.Initialize("Updated", typeof(string));
            // 
            // column13
            // 
            this.column13.VisibleIndex = 3;
            this.column13.Width = 138;
            this.column13.Initialize("Instance", typeof(string));
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column5);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column6);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column7);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column8);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column9);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column10);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column11);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column12);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column13);
            this.celldataRowTemplate1column1.Initialize("Computer");
            this.celldataRowTemplate1column2.Initialize("Object");
            this.celldataRowTemplate1column3.Initialize("Value");
            this.celldataRowTemplate1column5.Initialize("Type");
            this.celldataRowTemplate1column4.Initialize("Min");
            this.celldataRowTemplate1column6.Initialize("Max");
            this.celldataRowTemplate1column7.Initialize("# Samples");
            this.celldataRowTemplate1column8.Initialize("ClientID");
            this.celldataRowTemplate1column9.Initialize("SubsystemType");
            this.celldataRowTemplate1column10.Initialize("IsCustom");
            this.celldataRowTemplate1column11.Initialize("SubsystemName");
            this.celldataRowTemplate1column12.Initialize("Updated");
            this.celldataRowTemplate1column13.Initialize("Instance");
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column5);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column6);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column7);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column8);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column9);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column10);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column11);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column12);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column13);
            this.cellcolumnManagerRow1column1.Initialize("Computer");
            this.cellcolumnManagerRow1column2.Initialize("Object");
            this.cellcolumnManagerRow1column3.Initialize("Value");
            this.cellcolumnManagerRow1column5.Initialize("Type");
            this.cellcolumnManagerRow1column4.Initialize("Min");
            this.cellcolumnManagerRow1column6.Initialize("Max");
            this.cellcolumnManagerRow1column7.Initialize("# Samples");
            this.cellcolumnManagerRow1column8.Initialize("ClientID");
            this.cellcolumnManagerRow1column9.Initialize("SubsystemType");
            this.cellcolumnManagerRow1column10.Initialize("IsCustom");
            this.cellcolumnManagerRow1column11.Initialize("SubsystemName");
            this.cellcolumnManagerRow1column12.Initialize("Updated");
            this.cellcolumnManagerRow1column13.Initialize("Instance");
            // 
            // group1
            // 
            this.group1.GroupBy = "Type";
            this.group1.HeaderRows.Add(this.groupManagerRow1);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.linkLabel1);
            this.panel1.Controls.Add(this.button1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 428);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(987, 41);
            this.panel1.TabIndex = 1;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(936, 14);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(29, 13);
            this.linkLabel1.TabIndex = 38;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(456, 9);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 0;
            this.button1.Text = "&Close";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // ViewTrendForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(987, 469);
            this.Controls.Add(this.gridControl1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ViewTrendForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "View Metrics...";
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
