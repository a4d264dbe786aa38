/*
 * Runs a three-tab dialog: a read-only alarm list, an exclusion grid with one check column per
 * monitoring template, and a marked-as-normal (blackout) grid with one check column per client.
 * LoadAlarms fills the list from the ProXiConnector. Exclude and Mark Normal turn selected alarms
 * into entries on cached ClientConfiguration objects or into saved BlackoutData. Both pattern
 * grids get their check columns at run time, after the designer's fixed columns and before a
 * trailing "#SPACER" column, and every check-column loop relies on that layout. Flags are the
 * strings "True" and "False", which SaveForm reads back for Ok, Apply and the closing prompt.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using Xceed.Grid.Viewers;
using Xceed.Grid.Editors;
using Xceed.Grid.Collections;
using Xceed.Editors;
using Xceed.Utils.Collections;
using Xceed.PeldaVo;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;
using MeldeTo.Util;


namespace MeldeTo.ProX.ProXiViewer {
    /// <summary>
    /// Summary description for ManageAlarmsForm.
    /// </summary>
    public class ManageAlarmsForm : System.Windows.Forms.Form {
        /// <summary>
        /// Connector used for every server read and write in this form: alarms, client lookups,
        /// templates and blackouts.
        /// </summary>
        private ProXiConnector _pc;
        /// <summary>
        /// Start of the alarm window when _activeOnly is false. The time-window tools set it to now
        /// minus 3 hours, 24 hours or 3 days before reloading.
        /// </summary>
        private DateTime _fromTime;
        /// <summary>
        /// Filtered blackouts last loaded by LoadBlackoutData. SaveForm matches grid cells against
        /// this array, sets a matched element's ClientId to null as a keep mark, and then removes
        /// every element that still has a ClientId.
        /// </summary>
        private BlackoutData[] _blackouts = null;
        private string _filterBy;
        private string _filter;
        /// <summary>
        /// Passed to GetAlarm. When it is null, LoadAlarms returns at once and the alarm list stays
        /// empty.
        /// </summary>
        private ArrayList _devices = null;
        /// <summary>
        /// Maps a display label to its SubsystemDescription. The constructor fills it with the
        /// alarm descriptions plus a "*" entry. Its keys fill the Type drop-downs, and SaveForm
        /// turns a Type cell back into a SubsystemType through it.
        /// </summary>
        private Hashtable _subSystemDescriptions = new Hashtable();
        /// <summary>
        /// Shared cell viewers: dates in the alarm list, the check cells of both pattern grids, the
        /// blank column-manager header cells, and the alarm severity column.
        /// </summary>
        private DateViewer gDateViewer = new DateViewer();
        private BlankGreenCellViewer gRedGreenViewer = new BlankGreenCellViewer();
        private BlankCellViewer gStatusColHeaderHorizViewer = new BlankCellViewer();
        private SeverityViewer gSeverityViewer = new SeverityViewer();
        /// <summary>
        /// Exclusions context-menu items are kept as fields so gridControl2_Click and the menu
        /// handlers can enable and disable them as the selection changes.
        /// </summary>
        System.Windows.Forms.MenuItem _excludeCopyPopupMenuItem;
        System.Windows.Forms.MenuItem _excludeCopyRowPopupMenuItem;
        System.Windows.Forms.MenuItem _excludePastePopupMenuItem;
        System.Windows.Forms.MenuItem _excludeFillPopupMenuItem;
        System.Windows.Forms.MenuItem _excludeClearPopupMenuItem;
        System.Windows.Forms.MenuItem _excludeClonePopupMenuItem;
        System.Windows.Forms.MenuItem _excludeDeletePopupMenuItem;
        /// <summary>
        /// Copy state for the Exclusions grid. SetSelectedExcludeCell sets the source cell and
        /// whether the copy covers the whole row, and _excludeCopy becomes true after the first
        /// Copy. Paste reads the source cell or row when it runs, so edits made after Copy are what
        /// get pasted.
        /// </summary>
        DataCell _excludeSelectedCell = null;
        bool _excludeWholeRowSelected = false;
        /// <summary>
        /// Index of the last fixed column of the Exclusions grid. InitializeGrids sets it to 5, so
        /// template columns start at index 6.
        /// </summary>
        int _excludeFixedColumnIndex = 0;
        bool _excludeCopy = false;
        /// <summary>
        /// Each handler is created once and reused, so the -= before each += removes an earlier
        /// subscription of the same delegate and a cell never gets it twice.
        /// </summary>
        EventHandler _gridControl2Click = null;
        EventHandler _gridControl2DoubleClick = null;
        /// <summary>
        /// Fonts for the slanted header rows that carry the template and client names.
        /// </summary>
        System.Drawing.Font FONT_SLANTROW_BOLD = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
        System.Drawing.Font FONT_SLANTROW = new System.Drawing.Font("Verdana", 8, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);

        /// <summary>
        /// Marked as Normal context-menu items. gridControl3_Click and the menu handlers switch
        /// them in the same way as the Exclusions items.
        /// </summary>
        System.Windows.Forms.MenuItem _markNormalCopyPopupMenuItem;
        System.Windows.Forms.MenuItem _markNormalCopyRowPopupMenuItem;
        System.Windows.Forms.MenuItem _markNormalPastePopupMenuItem;
        System.Windows.Forms.MenuItem _markNormalFillPopupMenuItem;
        System.Windows.Forms.MenuItem _markNormalClearPopupMenuItem;
        System.Windows.Forms.MenuItem _markNormalClonePopupMenuItem;
        System.Windows.Forms.MenuItem _markNormalDeletePopupMenuItem;

        EventHandler _gridControl3Click = null;
        EventHandler _gridControl3DoubleClick = null;


        /// <summary>
        /// The list the alarm grid was built from. Each row's hidden AlarmIDX cell is an index into
        /// it, so it must be replaced only together with a full reload of gridControl1.
        /// </summary>
        AlarmRecordList _expandedAlarms = null;
        /// <summary>
        /// When true, only current alarms are loaded instead of a time window. It starts true, and
        /// the Active tool is the only one that sets it back.
        /// </summary>
        bool _activeOnly = false;
        EventHandler _dataRowDoubleClick = null;
        /// <summary>
        /// Stays -1 until the first double-click records the alarm rows' normal height.
        /// _expandedRowHeight is the height a row toggles to.
        /// </summary>
        int _defaultRowHeight = -1;
        int _expandedRowHeight = 100;
        /// <summary>
        /// Maps a pipe-joined pattern key (see GetExcludeString) to a Hashtable of the template
        /// names that contain that pattern. Each key becomes one grid row.
        /// </summary>
        Hashtable _excludeHash = new Hashtable();
        /// <summary>
        /// Maps a template name to its ClientConfiguration and is filled lazily by
        /// GetClientConfiguration. The Exclude action and SaveForm edit the objects in it in place.
        /// </summary>
        Hashtable _configCache = null;

        /// <summary>
        /// Header rows that InitializeGrids adds to the Exclusions grid. LoadExcludes colours and
        /// labels their template cells.
        /// </summary>
        private Xceed.PeldaVo.SlantLabelRow _slantRow2;
        private Xceed.PeldaVo.MergedCellRow _mergedCellRow2;
        private Xceed.Grid.ColumnManagerRow _cmRow2;

        /// <summary>
        /// The same three header rows for the Marked as Normal grid. LoadMarkedAsNormal fills their
        /// client cells.
        /// </summary>
        private Xceed.PeldaVo.SlantLabelRow _slantRow3;
        private Xceed.PeldaVo.MergedCellRow _mergedCellRow3;
        private Xceed.Grid.ColumnManagerRow _cmRow3;

        /// <summary>
        /// Template names from the connector, each array sorted. Base templates get the first check
        /// columns and the add-ons follow them.
        /// </summary>
        string[] baseTemplates;
        string[] addonTemplates;

        /// <summary>
        /// Guards LoadMarkedAsNormalCustomerList so the customer combo is filled only once. It also
        /// keeps the combo's change handler idle until that load has finished.
        /// </summary>
        bool _markedNormalCustomerListLoaded = false;
        /// <summary>
        /// Client-id lookups and the ids the user may see, loaded once for the Marked as Normal
        /// tab.
        /// </summary>
        Hashtable _id2NameLookup;
        Hashtable _id2CustomerLookup;
        ArrayList _allowedSystem;
        /// <summary>
        /// Parallel arrays describing the client columns, sorted by their "customer-name" label.
        /// Index k names the k-th client column after the fixed columns, and SaveForm relies on
        /// that mapping.
        /// </summary>
        string[] _markNormalClientNames = new string[0];
        string[] _markNormalClientIDs   = new string[0];
        /// <summary>
        /// The merge region of the "Computers and Network Devices" caption. It is kept so a rebuild
        /// can remove it before adding one with the new span.
        /// </summary>
        Xceed.PeldaVo.MergeRegion _mergedCellRow3Region = null;
        DataCell _markNormalSelectedCell = null;
        bool _markNormalWholeRowSelected = false;
        int _markNormalFixedColumnIndex = 0;
        bool _markNormalCopy = false;

        /// <summary>
        /// _boHash maps a representative BlackoutData to a Hashtable of ClientId to BlackoutId for
        /// every blackout grouped into one row. _refBO lists those representatives in row order.
        /// </summary>
        Hashtable _boHash;
        ArrayList _refBO;
        /// <summary>
        /// Let the FormClosing handler skip its save prompt after Ok saved successfully (_saved) or
        /// after Cancel (_forceclose).
        /// </summary>
        bool _saved = false;
        bool _forceclose = false;
        private System.ComponentModel.IContainer components = null;
        #region Windows Designer
        private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar1;
        private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar2;
        private Xceed.SmartUI.Controls.ToolBar.LabelTool labelTool1;
        private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar3;
        private Xceed.SmartUI.Controls.ToolBar.LabelTool labelTool3;
        private Xceed.SmartUI.Controls.ToolBar.LabelTool labelTool2;
        private Xceed.Grid.GridControl gridControl1;
        private Xceed.Grid.DataRow dataRowTemplate1;
        private Xceed.Grid.GroupByRow groupByRow1;
        private Xceed.Grid.ColumnManagerRow columnManagerRow1;
        private Xceed.Grid.GridControl gridControl2;
        private Xceed.Grid.DataRow dataRowTemplate2;
        private Xceed.Grid.GroupByRow groupByRow2;
        private Xceed.Grid.ColumnManagerRow columnManagerRow2;
        private Xceed.Grid.GridControl gridControl3;
        private Xceed.Grid.DataRow dataRowTemplate3;
        private Xceed.Grid.GroupByRow groupByRow3;
        private Xceed.Grid.ColumnManagerRow columnManagerRow3;
        private Xceed.SmartUI.Controls.ToolBar.CheckTool checkTool1;
        private Xceed.SmartUI.Controls.ToolBar.CheckTool checkTool2;
        private Xceed.SmartUI.Controls.ToolBar.CheckTool checkTool3;
        private Xceed.SmartUI.Controls.ToolBar.Tool tool1;
        private Xceed.SmartUI.Controls.ToolBar.Tool tool3;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPageAlarms;
        private System.Windows.Forms.TabPage tabPageExclude;
        private System.Windows.Forms.TabPage tabPageNormal;
        private Xceed.Grid.Column column1;
        private Xceed.Grid.Column column2;
        private Xceed.Grid.DataCell celldataRowTemplate1column1;
        private Xceed.Grid.DataCell celldataRowTemplate1column2;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
        private Xceed.Grid.Column column3;
        private Xceed.Grid.Column column4;
        private Xceed.Grid.DataCell celldataRowTemplate1column3;
        private Xceed.Grid.DataCell celldataRowTemplate1column4;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
        private Xceed.Grid.Column column5;
        private Xceed.Grid.Column column6;
        private Xceed.Grid.Column column7;
        private Xceed.Grid.Column column8;
        private Xceed.Grid.Column column9;
        private Xceed.Grid.Column column10;
        private Xceed.Grid.Column column11;
        private Xceed.Grid.DataCell celldataRowTemplate3column5;
        private Xceed.Grid.DataCell celldataRowTemplate3column6;
        private Xceed.Grid.DataCell celldataRowTemplate3column7;
        private Xceed.Grid.DataCell celldataRowTemplate3column8;
        private Xceed.Grid.DataCell celldataRowTemplate3column9;
        private Xceed.Grid.DataCell celldataRowTemplate3column10;
        private Xceed.Grid.DataCell celldataRowTemplate3column11;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column5;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column6;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column7;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column8;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column9;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column10;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column11;
        private Xceed.Grid.Column column12;
        private Xceed.Grid.Column column13;
        private Xceed.Grid.DataCell celldataRowTemplate2column12;
        private Xceed.Grid.DataCell celldataRowTemplate2column13;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column12;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column13;
        private Xceed.Grid.Column column14;
        private Xceed.Grid.DataCell celldataRowTemplate1column14;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column14;
        private Xceed.Grid.Column column15;
        private Xceed.Grid.DataCell celldataRowTemplate1column15;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column15;
        private Xceed.Grid.Column column16;
        private Xceed.Grid.DataCell celldataRowTemplate1column16;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column16;
        private Xceed.Grid.Column column17;
        private Xceed.Grid.DataCell celldataRowTemplate1column17;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column17;
        private Xceed.Grid.Column column18;
        private Xceed.Grid.DataCell celldataRowTemplate1column18;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column18;
        private Xceed.Grid.Column column19;
        private Xceed.Grid.DataCell celldataRowTemplate1column19;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column19;
        private Xceed.Grid.Column column20;
        private Xceed.Grid.DataCell celldataRowTemplate2column20;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column20;
        private Xceed.Grid.Column column21;
        private Xceed.Grid.DataCell celldataRowTemplate2column21;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column21;
        private Xceed.Grid.Column column22;
        private Xceed.Grid.DataCell celldataRowTemplate2column22;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column22;
        private Xceed.Grid.Column column23;
        private Xceed.Grid.DataCell celldataRowTemplate2column23;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column23;
        private Xceed.Grid.Column column24;
        private Xceed.Grid.DataCell celldataRowTemplate1column24;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column24;
        private Xceed.Grid.Column column25;
        private Xceed.Grid.DataCell celldataRowTemplate1column25;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column25;
        private Xceed.Grid.Column column26;
        private Xceed.Grid.Column column27;
        private Xceed.Grid.Column column28;
        private Xceed.Grid.Column column29;
        private Xceed.Grid.DataCell celldataRowTemplate3column26;
        private Xceed.Grid.DataCell celldataRowTemplate3column27;
        private Xceed.Grid.DataCell celldataRowTemplate3column28;
        private Xceed.Grid.DataCell celldataRowTemplate3column29;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column26;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column27;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column28;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column29;
        private Xceed.Grid.Column column30;
        private Xceed.Grid.DataCell celldataRowTemplate1column30;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column30;
        private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool1;
        private Xceed.SmartUI.Controls.ToolBar.Tool excludeTool;
        private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool2;
        private Xceed.SmartUI.Controls.ToolBar.Tool markNormalTool;
        private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool3;
        private Xceed.SmartUI.Controls.ToolBar.Tool hideTool;
        private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool4;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button okButton;
        private Xceed.SmartUI.Controls.ToolBar.CheckTool checkToolActive;
        private Xceed.Grid.Editors.ComboBoxEditor comboBoxEditor1;
        private Xceed.Grid.Editors.ComboBoxEditor comboBoxEditor2;
        private Xceed.Grid.Viewers.TextViewer textViewer1;
        private Xceed.Grid.Column column31;
        private Xceed.Grid.DataCell celldataRowTemplate3column31;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column31;
        private Xceed.SmartUI.Controls.ToolBar.LabelTool labelTool4;
        private Xceed.SmartUI.Controls.ToolBar.ComboBoxTool markNormalCustomerComboBoxTool;
        private Xceed.SmartUI.Controls.ToolBar.CheckTool hideTemplatesCheckTool;
        private Xceed.SmartUI.Controls.ToolBar.CheckTool hideMaNcheckTool;
        private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool5;
        private Button applyButton;
        private LinkLabel linkLabel1;
        private LinkLabel linkLabel2;
        private LinkLabel linkLabel3;
        #endregion

        public ManageAlarmsForm(ArrayList devices, ProXiConnector pc, string filterBy, string filter) {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            _pc = pc;
            _devices = devices;
            _filterBy = filterBy;
            _filter = filter;
            // AddHours(0) leaves the window start at the current time. With _activeOnly set, the
            // first load does not use it.
            _fromTime = System.DateTime.Now.AddHours(0);
            _activeOnly = true;
            // The description table must be filled before LoadForm, because InitializeGrids builds
            // the Type drop-downs from its keys. Only alarm descriptions are kept, keyed by Label,
            // so a later duplicate label overwrites an earlier one.
            SubsystemDescription[] descriptions = SubsystemName.GetSubsystemDescriptions();
            foreach (SubsystemDescription description in descriptions) {
                if (!description.IsAlarm) continue;
                string key = description.Label;
                _subSystemDescriptions[key] = description;
            }
            // Adds a wildcard label "*" mapped to SubsystemType.Any, so a pattern of any type can
            // be chosen in the grids and saved.
            _subSystemDescriptions["*"] = new SubsystemDescription("*", SubsystemType.Any, SubsystemClass.Hardware, false, true);
            LoadForm();
            ProXiUtil.ModifyFormTitle(this, pc);
        }

        /// <summary>
        /// Order matters here. InitializeGrids creates the header rows and fixed-column settings
        /// that LoadExcludes and LoadMarkedAsNormal fill. The menu items must exist before any grid
        /// click tries to enable them.
        /// </summary>
        private void LoadForm() {
            InitializeGrids();
            BuildContextMenus();
            LoadAlarms();
            LoadExcludes();
            LoadMarkedAsNormal();
        }
        #region Context Menus
        /// <summary>
        /// Builds one context menu per grid. The alarm menu items are always enabled. The
        /// pattern-grid items start disabled, and gridControl2_Click or gridControl3_Click enable
        /// them according to how many rows are selected.
        /// </summary>
        private void BuildContextMenus() {
            // alarms tab
            ContextMenu alarmsContextMenu = new ContextMenu();
            MenuItem aMI = new MenuItem("Exclude...", new EventHandler(alarmExcludePopupMenu_Click));
            alarmsContextMenu.MenuItems.Add(aMI);
            aMI = new MenuItem("Mark as Normal...", new EventHandler(alarmMarkNormalPopupMenu_Click));
            alarmsContextMenu.MenuItems.Add(aMI);
            aMI = new MenuItem("-");
            alarmsContextMenu.MenuItems.Add(aMI);
            aMI = new MenuItem("Hide", new EventHandler(alarmHidePopupMenu_Click));
            alarmsContextMenu.MenuItems.Add(aMI);
            aMI = new MenuItem("-");
            alarmsContextMenu.MenuItems.Add(aMI);
            aMI = new MenuItem("Copy Selected", new EventHandler(alarmCopyPopupMenu_Click));
            alarmsContextMenu.MenuItems.Add(aMI);
            gridControl1.ContextMenu = alarmsContextMenu;

            // exclude tab
            ContextMenu excludeContextMenu = new ContextMenu();
            _excludeCopyPopupMenuItem = new MenuItem("Copy", new EventHandler(excludeCopyPopupMenu_Click));
            _excludeCopyPopupMenuItem.Enabled = false;
            excludeContextMenu.MenuItems.Add(_excludeCopyPopupMenuItem);
            _excludeCopyRowPopupMenuItem = new MenuItem("Copy Entire Row", new EventHandler(excludeCopyRowPopupMenu_Click));
            _excludeCopyRowPopupMenuItem.Enabled = false;
            excludeContextMenu.MenuItems.Add(_excludeCopyRowPopupMenuItem);
            _excludePastePopupMenuItem = new MenuItem("Paste", new EventHandler(excludePastePopupMenu_Click));
            _excludePastePopupMenuItem.Enabled = false;
            excludeContextMenu.MenuItems.Add(_excludePastePopupMenuItem);
            excludeContextMenu.MenuItems.Add("-");
            _excludeFillPopupMenuItem = new MenuItem("Fill Entire Row", new EventHandler(excludeFillPopupMenu_Click));
            _excludeFillPopupMenuItem.Enabled = false;
            excludeContextMenu.MenuItems.Add(_excludeFillPopupMenuItem);
            _excludeClearPopupMenuItem = new MenuItem("Clear Entire Row", new EventHandler(excludeClearPopupMenu_Click));
            _excludeClearPopupMenuItem.Enabled = false;
            excludeContextMenu.MenuItems.Add(_excludeClearPopupMenuItem);
            excludeContextMenu.MenuItems.Add("-");
            _excludeClonePopupMenuItem = new MenuItem("Clone Entire Row", new EventHandler(excludeClonePopupMenu_Click));
            _excludeClonePopupMenuItem.Enabled = false;
            excludeContextMenu.MenuItems.Add(_excludeClonePopupMenuItem);
            _excludeDeletePopupMenuItem = new MenuItem("Delete Entire Row", new EventHandler(excludeDeletePopupMenu_Click));
            _excludeDeletePopupMenuItem.Enabled = false;
            excludeContextMenu.MenuItems.Add(_excludeDeletePopupMenuItem);
            gridControl2.ContextMenu = excludeContextMenu;

            // mark as normal tab
            ContextMenu markNormalContextMenu = new ContextMenu();
            _markNormalCopyPopupMenuItem = new MenuItem("Copy", new EventHandler(markNormalCopyPopupMenu_Click));
            _markNormalCopyPopupMenuItem.Enabled = false;
            markNormalContextMenu.MenuItems.Add(_markNormalCopyPopupMenuItem);
            _markNormalCopyRowPopupMenuItem = new MenuItem("Copy Entire Row", new EventHandler(markNormalCopyRowPopupMenu_Click));
            _markNormalCopyRowPopupMenuItem.Enabled = false;
            markNormalContextMenu.MenuItems.Add(_markNormalCopyRowPopupMenuItem);
            _markNormalPastePopupMenuItem = new MenuItem("Paste", new EventHandler(markNormalPastePopupMenu_Click));
            _markNormalPastePopupMenuItem.Enabled = false;
            markNormalContextMenu.MenuItems.Add(_markNormalPastePopupMenuItem);
            markNormalContextMenu.MenuItems.Add("-");
            _markNormalFillPopupMenuItem = new MenuItem("Fill Entire Row", new EventHandler(markNormalFillPopupMenu_Click));
            _markNormalFillPopupMenuItem.Enabled = false;
            markNormalContextMenu.MenuItems.Add(_markNormalFillPopupMenuItem);
            _markNormalClearPopupMenuItem = new MenuItem("Clear Entire Row", new EventHandler(markNormalClearPopupMenu_Click));
            _markNormalClearPopupMenuItem.Enabled = false;
            markNormalContextMenu.MenuItems.Add(_markNormalClearPopupMenuItem);
            markNormalContextMenu.MenuItems.Add("-");
            _markNormalClonePopupMenuItem = new MenuItem("Clone Entire Row", new EventHandler(markNormalClonePopupMenu_Click));
            _markNormalClonePopupMenuItem.Enabled = false;
            markNormalContextMenu.MenuItems.Add(_markNormalClonePopupMenuItem);
            _markNormalDeletePopupMenuItem = new MenuItem("Delete Entire Row", new EventHandler(markNormalDeletePopupMenu_Click));
            _markNormalDeletePopupMenuItem.Enabled = false;
            markNormalContextMenu.MenuItems.Add(_markNormalDeletePopupMenuItem);
            gridControl3.ContextMenu = markNormalContextMenu;
        }

        /// <summary>
        /// Puts the selected alarm rows on the clipboard as the CSV text built by
        /// ProXiUtil.GetCSVFromSelectedGridRows.
        /// </summary>
        private void alarmCopyPopupMenu_Click(object sender, System.EventArgs e) {
            string csv = ProXiUtil.GetCSVFromSelectedGridRows(this.gridControl1);
            Clipboard.SetDataObject(csv);
        }

        #region Exclude Tab Context Menu

        /// <summary>
        /// Copy needs exactly one selected row. Otherwise it disables both copy items and keeps the
        /// earlier copy state. It records only the source, not the values, so Paste reads them
        /// later.
        /// </summary>
        private void excludeCopyPopupMenu_Click(object sender, System.EventArgs e) {
            if (gridControl2.SelectedRows.Count != 1) {
                _excludeCopyPopupMenuItem.Enabled = false;
                _excludeCopyRowPopupMenuItem.Enabled = false;
                return;
            }
            SetSelectedExcludeCell();
            ProXiUtil.Print("ManageAlarmsForm Exclude: Copy: _wholeRow? " + (_excludeWholeRowSelected ? "TRUE" : "false"));
            _excludeCopy = true;
            _excludePastePopupMenuItem.Enabled = true;
        }

        // sets _excludeWholeRowSelected and _excludeSelectedCell
        private void SetSelectedExcludeCell() {
            
            // With no single selected row, the copy becomes whole-row with no source cell, which
            // later makes Paste return without changes.
            if (gridControl2.SelectedRows.Count != 1) {
                _excludeWholeRowSelected = true;
                _excludeSelectedCell = null;
                return;
            }

            // A non-data row returns without touching the fields, so any earlier copy source is
            // kept.
            Row row = gridControl2.SelectedRows[0];
            if (!(row is DataRow)) return;
            DataRow dataRow = (DataRow)row;
            _excludeWholeRowSelected = true;
            _excludeSelectedCell = null;

            // Scans the cells left to right for current ones. With fixed index 5: only cell 8
            // current gives a partial copy of cell 8; cells 8 and 9 current ends at 9 as a
            // whole-row copy; a first current cell at index 3 is a whole-row copy at once. No
            // current cell means whole row with no source.
            for (int i = 0; i < dataRow.Cells.Count; i++) {
                DataCell cell = (DataCell)dataRow.Cells[i];
                if (!cell.IsCurrent) continue;
                if (_excludeSelectedCell == null) { // first one
                    if (i <= _excludeFixedColumnIndex) {        // started on fixed column so, it's whole row no matter what
                        _excludeWholeRowSelected = true;
                        _excludeSelectedCell = cell;
                        return;
                    }
                    else {                                      // not on fixed column, so could be partial
                        _excludeWholeRowSelected = false;
                        _excludeSelectedCell = cell;
                    }
                }
                else {  // not first Current cell, so must be whole row selected
                    _excludeWholeRowSelected = true;
                    _excludeSelectedCell = cell;
                    return; 
                }
            }
        }

        /// <summary>
        /// Runs the same checks as Copy, then forces a whole-row copy whatever cell was current. If
        /// no cell was current, the source stays null and Paste does nothing.
        /// </summary>
        private void excludeCopyRowPopupMenu_Click(object sender, EventArgs e) {
            if (gridControl2.SelectedRows.Count != 1) {
                _excludeCopyPopupMenuItem.Enabled = false;
                _excludeCopyRowPopupMenuItem.Enabled = false;
                return;
            }
            SetSelectedExcludeCell();
            _excludeWholeRowSelected = true;
            _excludeCopy = true;
            _excludePastePopupMenuItem.Enabled = true;
        }

        /// <summary>
        /// Writes into every selected data row. Whole-row mode copies only the template check
        /// cells, not the pattern fields, and skips the source row. Cell mode copies the source
        /// cell's value into the cell with the same field name in each other selected row.
        /// </summary>
        private void excludePastePopupMenu_Click(object sender, EventArgs e) {
            if (!_excludeCopy) {    // clipboard is empty; be sure that "Paste" is disabled
                _excludeCopyPopupMenuItem.Enabled = false;
                _excludeCopyRowPopupMenuItem.Enabled = false;
                return;
            }
            if (gridControl2.SelectedRows.Count < 1) {
                return;
                    
            }
            if (_excludeWholeRowSelected) {
                if (_excludeSelectedCell == null) return;
                DataRow sourceDataRow = (DataRow)_excludeSelectedCell.ParentRow;
                if (sourceDataRow == null) return;
                foreach (object o in gridControl2.SelectedRows) {
                    Row row = (Row)o;
                    if (!(row is DataRow)) continue;
                    DataRow dataRow = (DataRow)row;
                    if (dataRow == sourceDataRow) {         // paste into the same row? Skip
                        continue;
                    }
                    // copy whole row. 
                    for (int i = _excludeFixedColumnIndex + 1; i < gridControl2.Columns.Count - 1; i++) {
                        dataRow.Cells[i].Value = sourceDataRow.Cells[i].Value;
                    }
                }
            }
            else {
                // The cast expects a string or null; check cells only ever receive "True" or
                // "False" from this form.
                string value = (string)_excludeSelectedCell.Value;
                string fieldName = _excludeSelectedCell.FieldName;
                foreach (object o in gridControl2.SelectedRows) {
                    Row row = (Row)o;
                    if (!(row is DataRow)) continue;
                    DataRow dataRow = (DataRow)row;
                    if (dataRow.Cells[fieldName] == _excludeSelectedCell) {         // paste into the same cell? Skip
                        continue;
                    }
                    dataRow.Cells[fieldName].Value = value;
                }
            }
        }

        /// <summary>
        /// Sets every template check cell of each selected data row to "True" and leaves the
        /// pattern fields alone. Fill is then disabled until the next grid click enables it again.
        /// </summary>
        private void excludeFillPopupMenu_Click(object sender, EventArgs e) {
            if (gridControl2.SelectedRows.Count == 0) {
                _excludeFillPopupMenuItem.Enabled = false;
                _excludeClearPopupMenuItem.Enabled = false;
                _excludeClonePopupMenuItem.Enabled = false;
                _excludeDeletePopupMenuItem.Enabled = false;
                return;
            }
            SetSelectedExcludeCell();
            foreach (object o in gridControl2.SelectedRows) {
                Row row = (Row)o;
                if (!(row is DataRow)) continue;
                DataRow dataRow = (DataRow)row;
                for (int i = _excludeFixedColumnIndex + 1; i < gridControl2.Columns.Count - 1; i++) {
                    dataRow.Cells[i].Value = true.ToString();
                }
            }
            _excludeFillPopupMenuItem.Enabled = false;
        }

        /// <summary>
        /// Needs exactly one selected data row. Adds a new row, copies every column except the
        /// spacer (pattern fields included), then selects the copy and scrolls it to the top. The
        /// finally keeps BeginInit and EndInit paired if a copy step throws.
        /// </summary>
        private void excludeClonePopupMenu_Click(object sender, EventArgs e) {
            if (gridControl2.SelectedRows.Count != 1 || !(gridControl2.SelectedRows[0] is DataRow)) {
                _excludeClonePopupMenuItem.Enabled = false;
                return;
            }
            DataRow sourceDataRow = (DataRow)gridControl2.SelectedRows[0];
            gridControl2.BeginInit();
            DataRow dataRow;
            try {
                dataRow = gridControl2.DataRows.AddNew();
                for (int i = 0; i < gridControl2.Columns.Count - 1; i++) {
                    dataRow.Cells[i].Value = sourceDataRow.Cells[i].Value;
                }
                dataRow.EndEdit();
            }
            finally {
                gridControl2.EndInit();
            }
            gridControl2.SelectedRows.Clear();
            gridControl2.SelectedRows.Add(dataRow);
            gridControl2.FirstVisibleRow = dataRow;
            MessageBox.Show(this, "Exclude pattern cloned successfully.", "Success");
        }

        /// <summary>
        /// Asks for confirmation, then removes the selected data rows. Rows are collected first so
        /// the selection is not changed while it is enumerated. Only the grid changes; templates
        /// are rewritten from it when SaveForm runs.
        /// </summary>
        private void excludeDeletePopupMenu_Click(object sender, EventArgs e) {
            if (gridControl2.SelectedRows.Count < 1) {
                _excludeDeletePopupMenuItem.Enabled = false;
                return;
            }
            DialogResult result = MessageBox.Show(this, "Delete the selected exclude patterns?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK) {
                ArrayList toRemoveRows = new ArrayList();
                foreach (Row row in gridControl2.SelectedRows) {
                    if (row is DataRow)
                        toRemoveRows.Add(row);
                }
                foreach (DataRow dataRow in toRemoveRows) {
                    gridControl2.DataRows.Remove(dataRow);
                }
            }
        }
        #endregion
        #region Mark As Normal Context Menu

        /// <summary>
        /// Mirror of the Exclusions clone for the Marked as Normal grid. The copy also carries the
        /// hidden ID and SubsystemType cells, and it becomes blackouts only when SaveForm runs.
        /// </summary>
        private void markNormalClonePopupMenu_Click(object sender, EventArgs e) {
            if (gridControl3.SelectedRows.Count != 1 || !(gridControl3.SelectedRows[0] is DataRow)) {
                _markNormalClonePopupMenuItem.Enabled = false;
                return;
            }
            DataRow sourceDataRow = (DataRow)gridControl3.SelectedRows[0];
            gridControl3.BeginInit();
            DataRow dataRow;
            try {
                dataRow = gridControl3.DataRows.AddNew();
                for (int i = 0; i < gridControl3.Columns.Count - 1; i++) {
                    dataRow.Cells[i].Value = sourceDataRow.Cells[i].Value;
                }
                dataRow.EndEdit();
            }
            finally {
                gridControl3.EndInit();
            }
            gridControl3.SelectedRows.Clear();
            gridControl3.SelectedRows.Add(dataRow);
            gridControl3.FirstVisibleRow = dataRow;
            MessageBox.Show(this, "Mark Normal pattern cloned successfully.", "Success");
        }
        /// <summary>
        /// Removes the rows from the grid only. Their blackouts are removed on the next SaveForm,
        /// which deletes every loaded blackout that no checked cell matches.
        /// </summary>
        private void markNormalDeletePopupMenu_Click(object sender, EventArgs e) {
            if (gridControl3.SelectedRows.Count < 1) {
                _markNormalDeletePopupMenuItem.Enabled = false;
                return;
            }
            DialogResult result = MessageBox.Show(this, "Delete the selected Marked as Normal patterns?", "Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
            if (result == DialogResult.OK) {
                ArrayList toRemoveRows = new ArrayList();
                // As on the Exclusions tab, only DataRow selections are collected, so the cast in
                // the next loop is safe.
                foreach (Row row in gridControl3.SelectedRows) {
                    if (row is DataRow)
                        toRemoveRows.Add(row);
                }
                foreach (DataRow dataRow in toRemoveRows) {
                    gridControl3.DataRows.Remove(dataRow);
                }
            }

        }
        /// <summary>
        /// Sets every template check cell of the selected rows to "False". Afterwards Copy, Copy
        /// Entire Row, Clear and Paste are disabled and Fill is enabled, until the next grid click
        /// resets the items from the selection.
        /// </summary>
        private void excludeClearPopupMenu_Click(object sender, EventArgs e) {
            if (gridControl2.SelectedRows.Count == 0) {
                _excludeClearPopupMenuItem.Enabled = false;
                _excludeFillPopupMenuItem.Enabled = false;
                return;
            }
            SetSelectedExcludeCell();
            foreach (object o in gridControl2.SelectedRows) {
                Row row = (Row)o;
                if (!(row is DataRow)) continue;
                DataRow dataRow = (DataRow)row;
                for (int i = _excludeFixedColumnIndex + 1; i < gridControl2.Columns.Count - 1; i++) {
                    dataRow.Cells[i].Value = false.ToString();
                }
            }
            _excludeWholeRowSelected = true;
            _excludeCopyPopupMenuItem.Enabled = false;
            _excludeCopyRowPopupMenuItem.Enabled = false;
            _excludeClearPopupMenuItem.Enabled = false;
            _excludePastePopupMenuItem.Enabled = false;
            _excludeFillPopupMenuItem.Enabled = true;
        }
        #endregion
        #endregion
        #region Grids and hash table of templates
        /// <summary>
        /// Builds the run-time header rows of both pattern grids. Each grid's designer
        /// column-manager row is replaced with three rows: a slanted label row for template or
        /// client names, a merged-cell row for group captions, and a 15-pixel column-manager row.
        /// This method also installs the editors for the editable pattern columns.
        /// </summary>
        private void InitializeGrids() {
            #region Exclusions Tab
            gridControl1.Columns["Date"].CellViewer = gDateViewer;

            // Index 1 is columnManagerRow2, which InitializeComponent adds after groupByRow2.
            gridControl2.FixedHeaderRows.RemoveAt(1);

            SlantLabelRow slantRow2 = new Xceed.PeldaVo.SlantLabelRow();
            slantRow2.Angle = 46;
            slantRow2.Height = 150;
            slantRow2.Font = FONT_SLANTROW;
            _slantRow2 = slantRow2;
            gridControl2.FixedHeaderRows.Add(slantRow2);

            Xceed.PeldaVo.MergedCellRow mergedRow = new Xceed.PeldaVo.MergedCellRow();
            gridControl2.FixedHeaderRows.Add(mergedRow);
            _mergedCellRow2 = mergedRow;
            Xceed.Grid.ColumnManagerRow cmRow = new Xceed.Grid.ColumnManagerRow();
            cmRow.Height = 15;
            gridControl2.FixedHeaderRows.Add(cmRow);
            _cmRow2 = cmRow;

            // Columns 0 to 5 are the designer's Type, Object, Instance, Detail, Old and New. The
            // splitter at 6 keeps them fixed while the template columns scroll.
            _excludeFixedColumnIndex = 5;
            gridControl2.FixedColumnSplitter.Position = _excludeFixedColumnIndex + 1;
            // Each fixed column gets grey header cells, a blank merged cell with its own
            // one-column region, and the click handler on its data-row template cell, so clicking
            // a pattern field refreshes the menu items.
            for (int i = 0; i <= _excludeFixedColumnIndex; i++) {
                slantRow2.Cells[i].BackColor = System.Drawing.SystemColors.Control;
                cmRow.Cells[i].CellViewer = gStatusColHeaderHorizViewer;
                mergedRow.Cells[i].Value = "";
                mergedRow.Cells[i].ForeColor = System.Drawing.Color.Black;
                mergedRow.Cells[i].BackColor = System.Drawing.SystemColors.Control;
                mergedRow.Cells[i].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                _mergedCellRow2.MergeRegions.Add(new Xceed.PeldaVo.MergeRegion(mergedRow.Cells[i], 1));

                if (_gridControl2Click == null) _gridControl2Click = new System.EventHandler(gridControl2_Click);
                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[i]).Click -= _gridControl2Click;
                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[i]).Click += _gridControl2Click;
            }

            #endregion
            #region Marked as Normal Tab
            // The Marked as Normal grid gets the same three header rows as the Exclusions grid.
            gridControl3.FixedHeaderRows.RemoveAt(1);

            slantRow2 = new Xceed.PeldaVo.SlantLabelRow();
            slantRow2.Angle = 46;
            slantRow2.Height = 150;
            slantRow2.Font = FONT_SLANTROW;
            _slantRow3 = slantRow2;
            gridControl3.FixedHeaderRows.Add(slantRow2);

            mergedRow = new Xceed.PeldaVo.MergedCellRow();
            gridControl3.FixedHeaderRows.Add(mergedRow);
            _mergedCellRow3 = mergedRow;
            cmRow = new Xceed.Grid.ColumnManagerRow();
            cmRow.Height = 15;
            gridControl3.FixedHeaderRows.Add(cmRow);
            _cmRow3 = cmRow;


            // Set up condition template columns to use special editors
            DateTimePicker timePicker = new DateTimePicker();
            timePicker.Format = DateTimePickerFormat.Time;
            gridControl3.Columns["Reference Time"].CellEditorManager = new Xceed.Grid.Editors.CellEditorManager(timePicker, "Value", true, false);

            // Detail cells in both pattern grids are edited through a list of these five
            // SubsystemDetail names. SaveForm turns the cell text back into the enum with
            // Enum.Parse.
            ComboBox pt = new ComboBox();
            pt.DropDownStyle = ComboBoxStyle.DropDownList;
            pt.Items.Add(SubsystemDetail.ClientIPAddressChanged.ToString());
            pt.Items.Add(SubsystemDetail.ClientOperatingSystemChanged.ToString());
            pt.Items.Add(SubsystemDetail.ClientMachineHardwareChanged.ToString());
            pt.Items.Add(SubsystemDetail.ClientProcessorArchitectureChanged.ToString());
            pt.Items.Add(SubsystemDetail.ClientCommunicationsTypeChanged.ToString());
            gridControl3.Columns["Detail"].CellEditorManager = new Xceed.Grid.Editors.CellEditorManager(pt, "SelectedItem", true, false);
            gridControl2.Columns["Detail"].CellEditorManager = new Xceed.Grid.Editors.CellEditorManager(pt, "SelectedItem", true, false);

            // Repeats offers the five Period names, and SaveForm parses the chosen text back into
            // a Period.
            ComboBox pt2 = new ComboBox();
            pt2.DropDownStyle = ComboBoxStyle.DropDownList;
            pt2.Items.Add(Period.Hourly.ToString());
            pt2.Items.Add(Period.Daily.ToString());
            pt2.Items.Add(Period.Weekly.ToString());
            pt2.Items.Add(Period.Monthly.ToString());
            pt2.Items.Add(Period.Yearly.ToString());
            gridControl3.Columns["Repeats"].CellEditorManager = new Xceed.Grid.Editors.CellEditorManager(pt2, "SelectedItem", true, false);


            // The Type drop-down lists every label in _subSystemDescriptions, sorted and including
            // "*". Both grids are given this same list.
            ComboBox pt3 = new ComboBox();
            pt3.DropDownStyle = ComboBoxStyle.DropDownList;
            pt3.Sorted = true;
            foreach (string label in _subSystemDescriptions.Keys) {
                pt3.Items.Add(label);
            }
            gridControl3.Columns["Type"].CellEditorManager = new Xceed.Grid.Editors.CellEditorManager(pt3, "SelectedItem", true, false);
            gridControl3.Columns["Type"].ReadOnly = false;
            gridControl2.Columns["Type"].CellEditorManager = new Xceed.Grid.Editors.CellEditorManager(pt3, "SelectedItem", true, false);
            gridControl2.Columns["Type"].ReadOnly = false;


            // The Marked as Normal grid has 12 designer columns, indices 0 to 11: ID, Type,
            // Object, Reference Time, Before, After, Repeats, Instance, Detail, Old, New and
            // SubsystemType. Client columns therefore start at 12.
            _markNormalFixedColumnIndex = 11;
            gridControl3.FixedColumnSplitter.Position = _markNormalFixedColumnIndex;
            for (int i = 0; i <= _markNormalFixedColumnIndex; i++) {
                cmRow.Cells[i].CellViewer = gStatusColHeaderHorizViewer;
                slantRow2.Cells[i].BackColor = System.Drawing.SystemColors.Control;
                mergedRow.Cells[i].Value = "";
                mergedRow.Cells[i].ForeColor = System.Drawing.Color.Black;
                mergedRow.Cells[i].BackColor = System.Drawing.SystemColors.Control;
                mergedRow.Cells[i].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                _mergedCellRow3.MergeRegions.Add(new Xceed.PeldaVo.MergeRegion(mergedRow.Cells[i], 1));

                if (_gridControl3Click == null) _gridControl3Click = new System.EventHandler(gridControl3_Click);
                ((VisualGridElement)gridControl3.DataRowTemplate.Cells[i]).Click -= _gridControl3Click;
                ((VisualGridElement)gridControl3.DataRowTemplate.Cells[i]).Click += _gridControl3Click;
            }

            #endregion
            // The alarm Severity cells are shown by SeverityViewer from the severity string that
            // LoadAlarms stores.
            gridControl1.Columns["Severity"].CellViewer = gSeverityViewer;
        }
        #endregion
        
        private void combo3_SelectedIndexChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Reloads the alarm list: only current alarms when _activeOnly is set, otherwise alarms
        /// since _fromTime. Any exception shows an error dialog, and the cursor is reset in the
        /// finally in every case.
        /// </summary>
        private void LoadAlarms() {
            if (_devices == null) return;
            try {
                #region Get Conditions
                this.Cursor = Cursors.WaitCursor;
                Hashtable serverConnectivityTable = _pc.GetClientIdtoClientNameLookup();        // ClientId => ClientName
                AlarmData[] data;
                if(_activeOnly) {
                    data = _pc.GetAlarm(
                    _devices,
                    DbUtil.NOT_SET,     // irrelevant if current is true
                    true,               // current
                    DbUtil.NOT_SET,
                    DbUtil.NOT_SET,
                    false,
                    -1                  // group id
                );                    
                }
                else {
                    data = _pc.GetAlarm(
                    _devices,
                    _fromTime,
                    false,
                    DbUtil.NOT_SET,
                    DbUtil.NOT_SET
                );                
                }
                _expandedAlarms = null;
                _expandedAlarms = new AlarmRecordList(data, DateTime.Now, serverConnectivityTable, true);
                // These tables fill the Customer and Computer cells. A client missing from them
                // leaves its cell null.
                Hashtable id2CustomerTable = _pc.GetClientIdtoCustomerLookup();     // ClientId => Customer name
                Hashtable id2NameLookup = _pc.GetClientIdtoClientNameLookup();
                #endregion


                #region Start Grid
                try {
                    int i = 0;
                    // Rows are cleared first so the AlarmIDX values 0 to n-1 line up with the new
                    // _expandedAlarms.
                    gridControl1.DataRows.Clear();
                    foreach (AlarmRecord ar in _expandedAlarms) {
                        #region Add a Row
                        Xceed.Grid.DataRow dr = gridControl1.DataRows.AddNew();
                        // The creation time is shifted from server time to department time and
                        // stored as a UTC file-time string, which gDateViewer displays.
                        DateTime deptTime = _pc.ServerToDepartmentTime(ar.AlarmData.CreationTime);       // view server's time in department's time
                        dr.Cells["Date"].Value = deptTime.ToFileTimeUtc().ToString();
                        string computer = (string)id2NameLookup[ar.ClientId];
                        dr.Cells["Computer"].Value = computer;
                        dr.Cells["Customer"].Value = (string)id2CustomerTable[ar.ClientId];
                        dr.Cells["Message"].Value = ar.AlarmData.AlarmStringBody(computer, _pc.LocalToServerTimeOffset);
                        dr.Cells["Type"].Value = ProXiUtil.GetCommonColumnName(SubsystemData.GetGridColumnName(ar.Type));
                        dr.Cells["Object"].Value = "" + ar.Object;
                        dr.Cells["Instance"].Value = "" + ar.Instance;
                        dr.Cells["Detail"].Value = "" + ar.Detail;
                        dr.Cells["Old"].Value = "" + ar.OldValue;
                        dr.Cells["New"].Value = "" + ar.NewValue;
                        dr.Cells["AlarmID"].Value = "" + ar.AlarmData.AlarmId;
                        // Example: the third record in _expandedAlarms gets AlarmIDX "2". The
                        // Exclude and Mark Normal actions parse it to find the AlarmRecord again.
                        dr.Cells["AlarmIDX"].Value = "" + i;
                        // Double-clicking the Message cell toggles the row height (see
                        // dataRow_DoubleClick).
                        if (_dataRowDoubleClick == null) _dataRowDoubleClick = new System.EventHandler(dataRow_DoubleClick);
                        ((VisualGridElement)dr.Cells["Message"]).DoubleClick -= _dataRowDoubleClick;
                        ((VisualGridElement)dr.Cells["Message"]).DoubleClick += _dataRowDoubleClick;
                        #endregion
                        #region Add Severity and Color
                        // Blacked-out alarms get a light blue row and no severity value. Others
                        // show their historical severity string.
                        bool isBlackedout = ar.IsBlackedout;
                        if (isBlackedout) dr.BackColor = System.Drawing.Color.LightBlue;
                        else {
                            string value = ar.AlarmData.GetHistoricalSeverityString();
                            Cell cell = dr.Cells["Severity"];
                                cell.Value = value;
                        }
                        #endregion
                        dr.EndEdit();
                        i++;
                    }
                }
                finally {
                    gridControl1.EndInit();
                }
                #endregion Grid

            }
            catch (Exception exc) {
                ProXiUtil.ErrorDialog(this, "Error Loading Alarms", exc);
                return;
            }
            finally {
                this.Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Toggles the double-clicked row between its normal height, recorded on the first call,
        /// and _expandedRowHeight. Example: a 20-pixel row becomes 100 and the next double-click
        /// sets it back to 20. Any height other than the recorded one is reset to the recorded one.
        /// </summary>
        private void dataRow_DoubleClick(object sender, System.EventArgs e) {
            if (sender is DataCell) {
                DataCell dr = (DataCell)sender;
                if (_defaultRowHeight == -1) {
                    _defaultRowHeight = dr.ParentRow.Height;
                }
                if (dr.ParentRow.Height == _defaultRowHeight) {
                    dr.ParentRow.Height = _expandedRowHeight;
                }
                else {
                    dr.ParentRow.Height = _defaultRowHeight;
                }
            }
        }

        /// <summary>
        /// Builds the _excludeHash key by joining the six pattern fields with '|'; a null field
        /// becomes empty text. Example: ("Any", "disk", "C:", "ClientIPAddressChanged", "a", "b")
        /// gives "Any|disk|C:|ClientIPAddressChanged|a|b". A field that contains '|' splits into
        /// more than six parts, and LoadExcludesData skips that key.
        /// </summary>
        private string GetExcludeString(string type, string obj, string instance, string detail, string oldValue, string newValue) {
            string s = type + "|" + obj + "|" + instance + "|" + detail + "|" + oldValue + "|" + newValue;
            return s;
        }

        /// <summary>
        /// Adds a 22-pixel check column for each base template, then for each add-on template, each
        /// named after its template, then the 150-pixel "#SPACER" column, and finally fills the
        /// rows. In the slanted row base templates are light blue, add-ons light green, and the
        /// default exclusion template yellow.
        /// </summary>
        private void LoadExcludes() {

            // The two calls differ only in the last argument. The first list is shown under "Base
            // Templates" and the second under "Add-On".
            baseTemplates = _pc.GetConfigurationGroupNames(null, UserManager.GetCustomerID(), true, false);
            addonTemplates = _pc.GetConfigurationGroupNames(null, UserManager.GetCustomerID(), true, true);
            Array.Sort(baseTemplates);
            Array.Sort(addonTemplates);
            #region Containers and Entries
            // container headings
            foreach (string s in baseTemplates) {
                string templateName = s;
                Column column = new Column(s);
                column.Title = s;
                column.Width = 22;
                column.MinWidth = 22;
                column.MaxWidth = 22;
                column.CellViewer = gRedGreenViewer;
                gridControl2.Columns.Add(column);
                _slantRow2.Cells[templateName].BackColor = System.Drawing.Color.LightBlue;
                if (templateName.Equals(ClientConfiguration.DefaultExclusionTemplate)) _slantRow2.Cells[templateName].BackColor = System.Drawing.Color.Yellow;
                _cmRow2.Cells[templateName].BackColor = System.Drawing.SystemColors.Control;
                _cmRow2.Cells[templateName].CellViewer = gStatusColHeaderHorizViewer;

                if (_gridControl2DoubleClick == null) _gridControl2DoubleClick = new System.EventHandler(gridControl2_DoubleClick);
                if (_gridControl2Click == null) _gridControl2Click = new System.EventHandler(gridControl2_Click);
                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[templateName]).DoubleClick -= _gridControl2DoubleClick;
                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[templateName]).Click -= _gridControl2Click;

                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[templateName]).DoubleClick += _gridControl2DoubleClick;
                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[templateName]).Click += _gridControl2Click;
            }
            gridControl2.BeginInit();
            // Example: 3 base and 2 add-on templates give "Base Templates" over columns 6 to 8 and
            // "Add-On" over 9 and 10, with the spacer at 11. An empty list gets no caption.
            int startIndex = 6;
            int span = baseTemplates.Length;
            if (span > 0) {
                _mergedCellRow2.Cells[startIndex].Value = "Base Templates";
                _mergedCellRow2.Cells[startIndex].ForeColor = System.Drawing.Color.Black;
                _mergedCellRow2.Cells[startIndex].BackColor = System.Drawing.Color.LightBlue;
                _mergedCellRow2.Cells[startIndex].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                _mergedCellRow2.MergeRegions.Add(new Xceed.PeldaVo.MergeRegion(_mergedCellRow2.Cells[startIndex], span));
            }
            gridControl2.EndInit();

            foreach (string t in addonTemplates) {
                string templateName = t;
                Column column = new Column(t);
                column.Title = t;
                column.Width = 22;
                column.MinWidth = 22;
                column.MaxWidth = 22;
                gridControl2.Columns.Add(column);
                _slantRow2.Cells[templateName].BackColor = System.Drawing.Color.LightGreen;
                if (templateName.Equals(ClientConfiguration.DefaultExclusionTemplate)) _slantRow2.Cells[templateName].BackColor = System.Drawing.Color.Yellow;
                _cmRow2.Cells[templateName].BackColor = System.Drawing.SystemColors.Control;
                column.CellViewer = gRedGreenViewer;
                _cmRow2.Cells[templateName].CellViewer = gStatusColHeaderHorizViewer;

                if (_gridControl2DoubleClick == null) _gridControl2DoubleClick = new System.EventHandler(gridControl2_DoubleClick);
                if (_gridControl2Click == null) _gridControl2Click = new System.EventHandler(gridControl2_Click);
                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[templateName]).DoubleClick -= _gridControl2DoubleClick;
                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[templateName]).Click -= _gridControl2Click;
                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[templateName]).DoubleClick += _gridControl2DoubleClick;
                ((VisualGridElement)gridControl2.DataRowTemplate.Cells[templateName]).Click += _gridControl2Click;
            }
            gridControl2.BeginInit();
            startIndex = 6 + baseTemplates.Length;
            span = addonTemplates.Length;
            if (span > 0) {
                _mergedCellRow2.Cells[startIndex].Value = "Add-On";
                _mergedCellRow2.Cells[startIndex].ForeColor = System.Drawing.Color.Black;
                _mergedCellRow2.Cells[startIndex].BackColor = System.Drawing.Color.LightGreen;
                _mergedCellRow2.Cells[startIndex].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                _mergedCellRow2.MergeRegions.Add(new Xceed.PeldaVo.MergeRegion(_mergedCellRow2.Cells[startIndex], span));
            }
            gridControl2.EndInit();

            // The spacer is added last, so loops over check columns stop at Columns.Count - 1 to
            // leave it out.
            Column blankColumn = new Column("#SPACER");
            blankColumn.Title = "";
            blankColumn.Width = 150;
            blankColumn.MinWidth = 150;
            blankColumn.MaxWidth = 150;
            gridControl2.Columns.Add(blankColumn);
            #endregion
            #region Grid
            LoadExcludesData();
            ShowHideExclusionColumns();

            #endregion
        }

        /// <summary>
        /// Returns the form's working copy of a template's configuration. The first call seeds
        /// _configCache from the connector's cloned cache, or an empty table if there is none. A
        /// template not yet cached is fetched with GetConfigurationGroup and stored, so later calls
        /// for the same name return the same object and edits to it build up until saved.
        /// </summary>
        private ClientConfiguration GetClientConfiguration(string template) {
            if (_configCache == null) {
                _configCache = _pc.GetClonedClientConfigurationCache();
                if (_configCache == null) _configCache = new Hashtable();
            }
            if (_configCache.ContainsKey(template)) return (ClientConfiguration)_configCache[template];
            else {
                ClientConfiguration config = _pc.GetConfigurationGroup(template);
                _configCache[template] = config;
                return config;
            }
        }

        /// <summary>
        /// Rebuilds the Exclusions rows from the cached configurations. Each distinct pattern
        /// becomes one row, and each template that lists it gets "True" in its column. Example: the
        /// same pattern in templates A and B gives one row with True under A and B and nothing
        /// elsewhere.
        /// </summary>
        private void LoadExcludesData() {
            // Cleared so a reload after the Exclude action reflects the current cache and not rows
            // from an earlier load.
            _excludeHash.Clear();
            #region Populate Hash of Excludes => bool table for each template that has that exclude
            // for each CONTAINER
            foreach (string template in baseTemplates) {
                string templateName = template;
                ClientConfiguration config = GetClientConfiguration(templateName);
                ArrayList entries = config.ExcludedItemsNew;
                foreach (object o in entries) {
                    ExcludedEntryNew eei = (ExcludedEntryNew)o;
                    SubsystemType type = eei.Type;
                    string obj = eei.Object;
                    string instance = eei.Instance;
                    string detail = eei.Detail.ToString();
                    string oldValue = eei.OldValue;
                    string newValue = eei.NewValue;
                    // Both template loops build the same key, so a pattern listed in a base
                    // template and in an add-on template lands on one row.
                    string key = GetExcludeString(type.ToString(), obj, instance, detail, oldValue, newValue);
                    Hashtable containersHash = (Hashtable)_excludeHash[key];
                    if (containersHash == null) {
                        containersHash = new Hashtable();
                        _excludeHash[key] = containersHash;
                    }
                    containersHash[template] = true;
                }
            }
            foreach (string template in addonTemplates) {
                string templateName = template;
                ClientConfiguration config = GetClientConfiguration(templateName);
                ArrayList entries = config.ExcludedItemsNew;
                foreach (object o in entries) {
                    ExcludedEntryNew eei = (ExcludedEntryNew)o;
                    SubsystemType type = eei.Type;
                    string obj = eei.Object;
                    string instance = eei.Instance;
                    string detail = eei.Detail.ToString();
                    string oldValue = eei.OldValue;
                    string newValue = eei.NewValue;
                    string key = GetExcludeString(type.ToString(), obj, instance, detail, oldValue, newValue);
                    Hashtable containersHash = (Hashtable)_excludeHash[key];
                    if (containersHash == null) {
                        containersHash = new Hashtable();
                        _excludeHash[key] = containersHash;
                    }
                    containersHash[template] = true;
                }
            }

            try {
                gridControl2.BeginInit();
                gridControl2.DataRows.Clear();
                foreach (string exclude in _excludeHash.Keys) {
                    string[] parts = exclude.Split('|');
                    if (parts.Length != 6) continue;
                    string type = parts[0];
                    string obj = parts[1];
                    string instance = parts[2];
                    string detail = parts[3];
                    string oldValue = parts[4];
                    string newValue = parts[5];

                    DataRow dr = gridControl2.DataRows.AddNew();
                    // The stored type name is parsed back into SubsystemType so the Type cell
                    // shows its description label, the same text SaveForm maps back through
                    // _subSystemDescriptions.
                    SubsystemType subsystemType = (SubsystemType)(System.Enum.Parse(typeof(SubsystemType), type));
                    dr.Cells["Type"].Value = GetSubsystemDescription(subsystemType);
                    dr.Cells["Object"].Value = obj;
                    dr.Cells["Instance"].Value = instance;
                    dr.Cells["Detail"].Value = detail;
                    dr.Cells["Old"].Value = oldValue;
                    dr.Cells["New"].Value = newValue;

                    // If setting a template's cell fails, for example because that template has no
                    // column, the error is logged and the rest of the row is still filled.
                    foreach (string container in ((Hashtable)_excludeHash[exclude]).Keys) {
                        try {
                            dr.Cells[container].Value = true.ToString();
                        }
                        catch (Exception) {
                            ProXiUtil.Print("ManageAlarmsForm: templateName in Exclude does not Exist: " + container);
                        }
                    }

                    dr.EndEdit();
                }
            }
            finally {
                gridControl2.EndInit();
            }
            #endregion
        }

        /// <summary>
        /// Fills the customer filter once, with "&lt;All Customers&gt;" followed by the sorted
        /// distinct customer names of the allowed clients. A client without a customer adds an
        /// empty name. Example: clients under customers B, A and B plus one with none give "&lt;All
        /// Customers&gt;", "", "A", "B".
        /// </summary>
        private void LoadMarkedAsNormalCustomerList() {
            if (_markedNormalCustomerListLoaded) return;
            _id2NameLookup = _pc.GetClientIdtoClientNameLookup();
            _id2CustomerLookup = _pc.GetClientIdtoCustomerLookup();
            _allowedSystem = UserManager.GetAllowedSystemsList();
            // With no allowed-systems list, every client in the name lookup is allowed.
            if (_allowedSystem == null) {
                _allowedSystem = new ArrayList(_id2NameLookup.Keys);
            }

            Hashtable index = new Hashtable();
            string customer;
            foreach (string computer in _allowedSystem) {
                customer = "";
                if (_id2CustomerLookup.ContainsKey(computer)) customer = (string)_id2CustomerLookup[computer];
                index[customer] = 1;
            }
            string[] items = new string[index.Count];
            int i = 0;
            foreach (string name in index.Keys) {
                customer = name;
                items[i] = customer;
                i++;
            }
            Array.Sort(items);
            markNormalCustomerComboBoxTool.Items.Add("<All Customers>");
            markNormalCustomerComboBoxTool.Items.AddRange(items);
            // Index 0 means no customer filter. The loaded flag is set last, so the change handler
            // ignores the selection made here.
            markNormalCustomerComboBoxTool.SelectedItem = markNormalCustomerComboBoxTool.Items[0];
            _markedNormalCustomerListLoaded = true;
        }

        /// <summary>
        /// Rebuilds the client check columns of the Marked as Normal grid, then its rows. New
        /// columns follow the 12 fixed columns in _markNormalClientIDs order, with the spacer added
        /// back after them. _markNormalClientIDs must be set before LoadBlackoutData, which filters
        /// blackouts by it.
        /// </summary>
        private void LoadMarkedAsNormal() {
            LoadMarkedAsNormalCustomerList();
            // get the list of clients to which a condition can be marked normal,
            // with their IDs and display names, sorted by display name
            try {
                gridControl3.BeginInit();
                // remove any old client columns
                for (int i = 0; i < _markNormalClientIDs.Length; i++) {
                    int index = gridControl3.Columns.IndexOf(_markNormalClientIDs[i]);
                    if (index < 0) continue;
                    Column colToRemove = gridControl3.Columns[index];
                    gridControl3.Columns.Remove(colToRemove);
                }
                int spacerIndex = gridControl3.Columns.IndexOf("#SPACER");
                if (spacerIndex >= 0) {
                    Column colToRemove = gridControl3.Columns[spacerIndex];
                    gridControl3.Columns.Remove(colToRemove);
                }
                ArrayList clientIDs = new ArrayList();                   // ID
                ArrayList clientNames = new ArrayList();                 // display name
                string selectedCustomerName = null;
                if(markNormalCustomerComboBoxTool.SelectedItem.Index != 0) {
                    selectedCustomerName = markNormalCustomerComboBoxTool.SelectedItem.Text;
                }
                
                string customer;
                foreach (string clientId in _allowedSystem) {
                    customer = "";
                    if (_id2CustomerLookup.ContainsKey(clientId)) customer = (string)_id2CustomerLookup[clientId];
                    string clientName = clientId;
                    if (_id2NameLookup.ContainsKey(clientId)) clientName = (string)_id2NameLookup[clientId];
                    // The column label is "customer-name". The id stands in for the name when no
                    // name is known, and the customer is empty when none is set.
                    clientNames.Add(customer + "-" + clientName);
                    clientIDs.Add(clientId);
                }
                _markNormalClientIDs = new string[clientIDs.Count];
                _markNormalClientNames = new string[clientNames.Count];
                clientIDs.CopyTo(_markNormalClientIDs);
                clientNames.CopyTo(_markNormalClientNames);
                // Sorts the labels and moves the ids with them. Example: ids {c2, c1} with labels
                // {"A-web", "A-db"} become labels {"A-db", "A-web"} and ids {c1, c2}.
                Array.Sort(_markNormalClientNames, _markNormalClientIDs);

                int startIndex = 0;
                // generate headers and columns
                for (int i = 0; i < _markNormalClientIDs.Length; i++) {
                    string id = _markNormalClientIDs[i];
                    string name = _markNormalClientNames[i];
                    Column column = new Column(id);
                    column.Title = name;
                    column.Width = 22;
                    column.MinWidth = 22;
                    column.MaxWidth = 22;
                    column.CellViewer = gRedGreenViewer;
                    int x = gridControl3.Columns.Add(column);
                    // startIndex records where the first client column landed, which is where the
                    // merged caption starts.
                    if (i == 0) startIndex = x;
                    _slantRow3.Cells[id].BackColor = System.Drawing.Color.LightBlue;
                    _cmRow3.Cells[id].BackColor = System.Drawing.SystemColors.Control;
                    _cmRow3.Cells[id].CellViewer = gStatusColHeaderHorizViewer;

                    if (_gridControl3DoubleClick == null) _gridControl3DoubleClick = new System.EventHandler(gridControl3_DoubleClick);
                    if (_gridControl3Click == null) _gridControl3Click = new System.EventHandler(gridControl3_Click);
                    ((VisualGridElement)gridControl3.DataRowTemplate.Cells[id]).DoubleClick -= _gridControl3DoubleClick;
                    ((VisualGridElement)gridControl3.DataRowTemplate.Cells[id]).Click -= _gridControl3Click;
                    ((VisualGridElement)gridControl3.DataRowTemplate.Cells[id]).DoubleClick += _gridControl3DoubleClick;
                    ((VisualGridElement)gridControl3.DataRowTemplate.Cells[id]).Click += _gridControl3Click;
                }

                Column blankColumn = new Column("#SPACER");
                blankColumn.Title = "";
                blankColumn.Width = 150;
                blankColumn.MinWidth = 150;
                blankColumn.MaxWidth = 150;
                gridControl3.Columns.Add(blankColumn);
                int startIndex2 = startIndex;
                int span = _markNormalClientIDs.Length;
                if (span > 0) {
                    // remove the current client header, because it spans a different number of columns.
                    if (_mergedCellRow3Region != null) _mergedCellRow3.MergeRegions.Remove(_mergedCellRow3Region);
                    // Example: 4 clients after the 12 fixed columns give a caption over columns 12
                    // to 15.
                    _mergedCellRow3.Cells[startIndex2].Value = "Computers and Network Devices";
                    _mergedCellRow3.Cells[startIndex2].ForeColor = System.Drawing.Color.Black;
                    _mergedCellRow3.Cells[startIndex2].BackColor = System.Drawing.Color.LightBlue;
                    _mergedCellRow3.Cells[startIndex2].HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Left;
                    _mergedCellRow3Region = new Xceed.PeldaVo.MergeRegion(_mergedCellRow3.Cells[startIndex2], span);
                    _mergedCellRow3.MergeRegions.Add(_mergedCellRow3Region);
                }
            }
            finally {
                gridControl3.EndInit();
            }

            #region LoadBlackoutData
            LoadBlackoutData();
            #endregion

            ShowHideMarkedAsNormalColumns();
        }

        /// <summary>
        /// Returns the connector's blackouts whose client has a column in this grid, and, when the
        /// user's view is limited, only those the user may view. They keep the connector's order.
        /// </summary>
        private BlackoutData[] GetFilteredBlackouts() {
            BlackoutData[] blackouts = _pc.GetBlackouts();
            ArrayList bl = new ArrayList();
            foreach (BlackoutData bo in blackouts) {
                if (UserManager.ViewIsLimited() && !UserManager.CanViewSystem(bo.ClientId)) continue;
                if (Array.IndexOf(_markNormalClientIDs, bo.ClientId) < 0) continue;
                bl.Add(bo);
            }
            blackouts = new BlackoutData[bl.Count];
            int i = 0;
            foreach (object o in bl) {
                blackouts[i] = (BlackoutData)o;
                i++;
            }
            return blackouts;
        }

        /// <summary>
        /// Groups the filtered blackouts into rows, so blackouts that differ only in client share
        /// one row with a "True" in each of their client columns. The rows are rebuilt from
        /// scratch.
        /// </summary>
        private void LoadBlackoutData() {
            _blackouts = GetFilteredBlackouts();
            _boHash = new Hashtable();
            _refBO = new ArrayList();
            foreach (BlackoutData bo in _blackouts) {
                BlackoutData refBo = null; ;
                try {
                    // The object GetReferenceBo returns becomes the group's key in _boHash when no
                    // equal group exists yet.
                    refBo = GetReferenceBo(bo);
                    // Blackouts that match on department, type, object, instance, detail, values,
                    // time, day, before, after and period share one grid row.
                    Hashtable serverStates = FindBoEntryInHash(_boHash, refBo);
                    bool isnew = false;
                    if (serverStates == null) {
                        serverStates = new Hashtable();
                        isnew = true;
                    }
                    // Example: blackouts for clients c1 and c2 with the same pattern and timing
                    // give one key whose table is {c1: id1, c2: id2}.
                    serverStates[bo.ClientId] = bo.BlackoutId;
                    if (isnew) _boHash[refBo] = serverStates;
                }
                catch (Exception ex) {
                    ProXiUtil.Print("Problem getting reference BO. Possible corruption!!! Please investigate: ");
                    ProXiUtil.Print(ex);
                }
            }
            try {
                gridControl3.BeginInit();
                gridControl3.DataRows.Clear();
                int i = 0;
                // Hashtable key order decides the row order and the hidden ID numbers 0 to n-1;
                // _refBO is filled in the same order.
                foreach (object key in _boHash.Keys) {
                    BlackoutData refBo = (BlackoutData)key;
                    _refBO.Add(refBo);
                    Hashtable serverStates = (Hashtable)_boHash[refBo];
                    Xceed.Grid.DataRow dr = gridControl3.DataRows.AddNew();
                    dr.Cells["Reference Time"].Value = refBo.ReferenceTime;
                    dr.Cells["Before (min.)"].Value = refBo.Before;
                    dr.Cells["After (min.)"].Value = refBo.After;
                    dr.Cells["Repeats"].Value = GetPeriodString(refBo.Period);
                    dr.Cells["Type"].Value = GetSubsystemDescription(refBo.Type);
                    dr.Cells["SubsystemType"].Value = "" + refBo.Type;
                    dr.Cells["Object"].Value = refBo.Object;
                    dr.Cells["Instance"].Value = refBo.Instance;
                    dr.Cells["Detail"].Value = refBo.Detail.ToString();
                    dr.Cells["Old"].Value = refBo.OldValue;
                    dr.Cells["New"].Value = refBo.NewValue;
                    dr.Cells["ID"].Value = "" + i;
                    i++;
                    // conditions
                    foreach (string serverid in serverStates.Keys) {
                        try {
                            // A client id without a column is logged, and the other cells of the
                            // row are still set.
                            dr.Cells[serverid].Value = true.ToString();
                        }
                        catch (Exception) {
                            ProXiUtil.Print("ManageAlarmsForm: ClientID in Marked as Normal Does not Exist: " + serverid);
                        }
                    }
                    dr.EndEdit();
                }

            }
            finally {
                gridControl3.EndInit();
            }
        }

        private BlackoutData GetReferenceBo(BlackoutData bo) {

            BlackoutData clone = new BlackoutData(
                                "",
                                bo.DepartmentId,
                                bo.Type,
                                bo.Object,
                                bo.Instance,
                                bo.Detail,
                                bo.NewValue,
                                bo.OldValue,
                                false,
                                bo.ReferenceTime,
                                bo.DayOfWeek,
                                bo.Before,
                                bo.After,
                                bo.Period
                            );

            return bo;
        }

        /// <summary>
        /// Linear search over the keys with a full field comparison, so loading n blackouts into g
        /// groups costs up to n times g comparisons. ClientId and BlackoutId are not compared,
        /// which is what lets blackouts for different clients share a row. Instance, OldValue and
        /// NewValue use the static object.Equals, so two nulls match. Returns null when nothing
        /// matches.
        /// </summary>
        private System.Collections.Hashtable FindBoEntryInHash(System.Collections.Hashtable boHash, BlackoutData refBo) {

            foreach (BlackoutData bo in boHash.Keys) {
                if (bo.DepartmentId.Equals(refBo.DepartmentId)
                    && bo.Type.Equals(refBo.Type)
                    && bo.Object.Equals(refBo.Object)
                    && object.Equals(bo.Instance, refBo.Instance)
                    && bo.Detail.Equals(refBo.Detail)
                    && object.Equals(bo.OldValue, refBo.OldValue)
                    && object.Equals(bo.NewValue, refBo.NewValue)
                    && bo.ReferenceTime.Equals(refBo.ReferenceTime)
                    && bo.DayOfWeek.Equals(refBo.DayOfWeek)
                    && bo.Before.Equals(refBo.Before)
                    && bo.After.Equals(refBo.After)
                    && bo.Period.Equals(refBo.Period)
                )
                    return (System.Collections.Hashtable)boHash[bo];

            }
            return null;
        }
        #region Smart Menu events

        /// <summary>
        /// Each time-window tool turns off active-only mode and reloads alarms from now minus 3
        /// hours here, 24 hours in checkTool2 and 3 days in checkTool3.
        /// </summary>
        private void checkTool1_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            _fromTime = System.DateTime.Now.AddHours(-3);
            _activeOnly = false;
            LoadAlarms();
        }

        private void checkTool2_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            _fromTime = System.DateTime.Now.AddHours(-24);
            _activeOnly = false;
            LoadAlarms();
        }

        private void checkTool3_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            _fromTime = System.DateTime.Now.AddDays(-3);
            _activeOnly = false;
            LoadAlarms();
        }
        #endregion


        /// <summary>
        /// Returns the label of the first description found in the table's enumeration with the
        /// given type, or "&lt;not specified&gt;" when none matches.
        /// </summary>
        public string GetSubsystemDescription(SubsystemType subsystem) {
            foreach(string key in _subSystemDescriptions.Keys) {
                SubsystemDescription d = (SubsystemDescription)_subSystemDescriptions[key];
                if(d.Type == subsystem) return d.Label;
            }
            return "<not specified>";
        }

        /// <summary>
        /// Maps a Period to its display text. Any value other than the five named ones shows as
        /// "Hourly".
        /// </summary>
        public string GetPeriodString(Period period) {
            if (period.Equals(Period.Hourly)) return "Hourly";
            if (period.Equals(Period.Daily)) return "Daily";
            if (period.Equals(Period.Weekly)) return "Weekly";
            if (period.Equals(Period.Monthly)) return "Monthly";
            if (period.Equals(Period.Yearly)) return "Yearly";
            return "Hourly";
        }

        /// <summary>
        /// Cycles a check cell: empty becomes "True", "True" becomes "False", and anything else
        /// becomes "True". It is attached to each template cell's DoubleClick and to the grid's
        /// own, and it ignores any sender that is not a cell.
        /// </summary>
        private void gridControl2_DoubleClick(object sender, System.EventArgs e) {
            if (!(sender is DataCell)) return;
            DataCell cell = (DataCell)sender;
            if (cell.Value == null) cell.Value = true.ToString();
            else if (cell.Value.Equals(true.ToString())) cell.Value = false.ToString();
            else cell.Value = true.ToString();
        }

        /// <summary>
        /// Refreshes the Exclusions menu items from the selection. Copy, Copy Entire Row and Clone
        /// need exactly one row; Fill, Clear and Delete need at least one. Paste is only ever
        /// disabled here, because only Copy and Copy Entire Row turn it on.
        /// </summary>
        private void gridControl2_Click(object sender, System.EventArgs e) {
            // row
            if (gridControl2.SelectedRows.Count == 1) {
                _excludeCopyPopupMenuItem.Enabled = true;
                _excludeCopyRowPopupMenuItem.Enabled = true;
                _excludeClonePopupMenuItem.Enabled = true;
            }
            else {
                _excludeCopyPopupMenuItem.Enabled = false;
                _excludeCopyRowPopupMenuItem.Enabled = false;
                _excludeClonePopupMenuItem.Enabled = false;
            }
            // row fill and clear
            if (gridControl2.SelectedRows.Count == 0) {
                _excludeClearPopupMenuItem.Enabled = false;
                _excludeFillPopupMenuItem.Enabled = false;
                _excludeDeletePopupMenuItem.Enabled = false;
            }
            else {
                _excludeClearPopupMenuItem.Enabled = true;
                _excludeFillPopupMenuItem.Enabled = true;
                _excludeDeletePopupMenuItem.Enabled = true;
            }
            // paste
            if (gridControl2.SelectedRows.Count < 1) _excludePastePopupMenuItem.Enabled = false;
        }

        /// <summary>
        /// Adds exclusions for the selected alarms to a template chosen in SelectorDialog. Each
        /// alarm expands to entries through ExcludedEntryNew.GetExcludedEntry, and entries the
        /// template already contains are skipped. The template is written back once per alarm row,
        /// rows written this way are hidden, and the Exclusions grid is rebuilt from the cache at
        /// the end.
        /// </summary>
        private void alarmExcludePopupMenu_Click(object sender, EventArgs e) {
            string template = ClientConfiguration.DefaultExclusionTemplate;
            ArrayList templateNamesPlus = new ArrayList();
            string[] templateNames = _pc.GetConfigurationGroupNames(null, UserManager.GetCustomerID(), true, null);
            // Customers and view-limited users cannot choose the default exclusion template. Their
            // preselection becomes the first remaining name, or stays the default when no other
            // name exists.
            bool allowCreate = !UserManager.IsCustomer() && !UserManager.ViewIsLimited();
            foreach (string name in templateNames) {
                if (!allowCreate && name.Equals(ClientConfiguration.DefaultExclusionTemplate)) continue;
                templateNamesPlus.Add(name);
            }
            if (!allowCreate) {
                if(templateNamesPlus.Count > 0) template = (string)templateNamesPlus[0];
            }
            SelectorDialog selector = new SelectorDialog("Exclude...", "Add Exclusions to Template:", template, templateNamesPlus, true, false);
            if (selector.ShowDialog(this) == DialogResult.OK) {
                template = selector.GetResult();
            }
            else return;


            int addedEntriesCount = 0;
            foreach (Xceed.Grid.Row row in gridControl1.SelectedRows) {
                // only DataRow types have data, skip GroupByRow types
                if (!(row is Xceed.Grid.DataRow)) continue;

                DataRow dataRow = (DataRow)row;
                // LoadAlarms wrote AlarmIDX as the row's index into _expandedAlarms.
                int alarmIndex = int.Parse((string)dataRow.Cells["AlarmIDX"].Value);
                AlarmRecord ar = _expandedAlarms[alarmIndex];
                ExcludedEntryNew[] eeArray = ExcludedEntryNew.GetExcludedEntry(ar.AlarmData);
                ClientConfiguration config = GetClientConfiguration(template);
                int addedEntriesCountPer = 0;
                foreach (ExcludedEntryNew ee in eeArray) {
                    if (!config.ExcludedItemsNew.Contains(ee)) {
                        config.ExcludedItemsNew.Add(ee);
                        addedEntriesCount++;
                        addedEntriesCountPer++;
                    }
                }
                // Base templates other than the default exclusion template cannot be written. This
                // row's count is taken back and the row stays visible.
                if (config.IsBase && !ClientConfiguration.DefaultExclusionTemplate.Equals(template)) {
                    MessageBox.Show(this, "Cannot save exclude entries to a locked Monitoring Template: " + template);
                    addedEntriesCount -= addedEntriesCountPer;
                    continue;
                }
                // On a failed write this row's count is also taken back, so the reported total
                // covers only rows whose template was written.
                if (!_pc.UpdateConfigurationGroup(template, config)) {
                    MessageBox.Show(this, "Error saving exclude entries to Monitoring Template: " + template);
                    addedEntriesCount -= addedEntriesCountPer;
                    continue;
                }
                dataRow.Visible = false;
            }
            MessageBox.Show(this, "" + addedEntriesCount + " Exclude " + (addedEntriesCount == 1 ? "Entry" : "Entries") + " added to the '" + template + "' template.", "Exclude Entries Added");
            LoadExcludesData();
            ShowHideExclusionColumns();
        }

        /// <summary>
        /// Creates blackouts for the selected alarms and saves them right away through the
        /// connector, not on Ok. Each alarm gets a daily window from 30 minutes before to 30
        /// minutes after its creation time, for its own client. Event Log blackouts are refused
        /// with an error dialog. The grid reloads only when at least one SaveBlackout call was
        /// made.
        /// </summary>
        private void alarmMarkNormalPopupMenu_Click(object sender, EventArgs e) {
            if (gridControl1.SelectedRows.Count < 1) return;
            int addedBOs = 0;
            foreach (Xceed.Grid.Row row in gridControl1.SelectedRows) {
                // only DataRow types have data, skip GroupByRow types
                if (!(row is Xceed.Grid.DataRow)) continue;

                DataRow dataRow = (DataRow)row;
                int alarmIndex = int.Parse((string)dataRow.Cells["AlarmIDX"].Value);
                AlarmRecord ar = _expandedAlarms[alarmIndex];
                string clientId = ar.ClientId;
                string deptId = _pc.DepartmentId;
                SubsystemType type = ar.Type;
                string obj = ar.Name;
                DateTime referenceTime = (DateTime)ar.AlarmData.CreationTime;
                int before = 30;
                int after = 30;
                Period period = Period.Daily;
                DayOfWeek dayOfWeek = referenceTime.DayOfWeek;
                ArrayList list = new ArrayList();
                list.Add(clientId);
                BlackoutData[] bds = BlackoutData.GetBlackoutData(ar.AlarmData, before, after, period, list);
                foreach (BlackoutData bd in bds) {
                    bool isAlarmEventLogType = bd.Type == SubsystemType.AlarmEventLog;

                    if (isAlarmEventLogType) {
                        ProXiUtil.ErrorDialog(this, "Cannot Mark as Normal", "A Marked as Normal entry cannot be made for an Event Log entry. Skipping Alarm #" + ar.AlarmData.AlarmId);
                        continue;
                    }
                    _pc.SaveBlackout(bd);
                    addedBOs++;
                }
            }
            if (addedBOs > 0) {
                MessageBox.Show(this, "" + addedBOs + " Marked as Normal " + (addedBOs == 1 ? "entry" : "entries") + " added.", "Mark as Normal");
                LoadBlackoutData();
                ShowHideMarkedAsNormalColumns();
            }
            else {
                ProXiUtil.ErrorDialog(this, "Mark as Normal", "No entries added.");
            }
        }

        /// <summary>
        /// Removes the selected alarm rows from the grid only; nothing is sent to the server. The
        /// remaining rows' AlarmIDX values still index _expandedAlarms correctly.
        /// </summary>
        private void alarmHidePopupMenu_Click(object sender, EventArgs e) {
            ArrayList removeRows = new ArrayList();
            foreach (Xceed.Grid.Row row in gridControl1.SelectedRows) {
                // only DataRow types have data, skip GroupByRow types
                if (row is Xceed.Grid.DataRow) removeRows.Add(row);// do not change selection in the middle of iterating it.
            }
            foreach (Xceed.Grid.DataRow row in removeRows) {
                gridControl1.DataRows.Remove(row);
            }
        }

        #region mark as normal context menu events

        /// <summary>
        /// Mirror of the Exclusions Copy for the Marked as Normal grid. It needs exactly one row
        /// and enables Paste once a source is recorded.
        /// </summary>
        private void markNormalCopyPopupMenu_Click(object sender, System.EventArgs e) {
            if (gridControl3.SelectedRows.Count != 1) {
                _markNormalCopyPopupMenuItem.Enabled = false;
                _markNormalCopyRowPopupMenuItem.Enabled = false;
                return;
            }
            SetSelectedMarkNormalCell();
            ProXiUtil.Print("ManageAlarmsForm markNormal: Copy: _wholeRow? " + (_markNormalWholeRowSelected ? "TRUE" : "false"));
            _markNormalCopy = true;
            _markNormalPastePopupMenuItem.Enabled = true;
        }

        // sets _markNormalWholeRowSelected and _markNormalSelectedCell
        private void SetSelectedMarkNormalCell() {
            // Same rules as SetSelectedExcludeCell, with fixed index 11. A first current cell at
            // index 11 or below is a whole-row copy; a single current client cell, such as index
            // 13, is a partial copy of that cell.
            if (gridControl3.SelectedRows.Count != 1) {
                _markNormalWholeRowSelected = true;
                _markNormalSelectedCell = null;
                return;
            }

            Row row = gridControl3.SelectedRows[0];
            if (!(row is DataRow)) return;
            DataRow dataRow = (DataRow)row;
            _markNormalWholeRowSelected = true;
            _markNormalSelectedCell = null;

            for (int i = 0; i < dataRow.Cells.Count; i++) {
                DataCell cell = (DataCell)dataRow.Cells[i];
                if (!cell.IsCurrent) continue;
                if (_markNormalSelectedCell == null) { // first one
                    if (i <= _markNormalFixedColumnIndex) {        // started on fixed column so, it's whole row no matter what
                        _markNormalWholeRowSelected = true;
                        _markNormalSelectedCell = cell;
                        return;
                    }
                    else {                                      // not on fixed column, so could be partial
                        _markNormalWholeRowSelected = false;
                        _markNormalSelectedCell = cell;
                    }
                }
                else {  // not first Current cell, so must be whole row selected
                    _markNormalWholeRowSelected = true;
                    _markNormalSelectedCell = cell;
                    return;
                }
            }

        }

        /// <summary>
        /// Forces a whole-row copy of the single selected row, whatever cell was current.
        /// </summary>
        private void markNormalCopyRowPopupMenu_Click(object sender, EventArgs e) {
            if (gridControl3.SelectedRows.Count != 1) {
                _markNormalCopyPopupMenuItem.Enabled = false;
                _markNormalCopyRowPopupMenuItem.Enabled = false;
                return;
            }
            SetSelectedMarkNormalCell();
            _markNormalWholeRowSelected = true;
            _markNormalCopy = true;
            _markNormalPastePopupMenuItem.Enabled = true;
        }

        /// <summary>
        /// Whole-row paste copies only the client check cells, from index 12 up to the spacer. The
        /// pattern fields and timing of the target rows stay as they were.
        /// </summary>
        private void markNormalPastePopupMenu_Click(object sender, EventArgs e) {
            if (!_markNormalCopy) {    // clipboard is empty; be sure that "Paste" is disabled
                _markNormalCopyPopupMenuItem.Enabled = false;
                _markNormalCopyRowPopupMenuItem.Enabled = false;
                return;
            }
            if (gridControl3.SelectedRows.Count < 1) {
                return;

            }
            if (_markNormalWholeRowSelected) {
                if (_markNormalSelectedCell == null) return;
                DataRow sourceDataRow = (DataRow)_markNormalSelectedCell.ParentRow;
                if (sourceDataRow == null) return;
                foreach (object o in gridControl3.SelectedRows) {
                    Row row = (Row)o;
                    if (!(row is DataRow)) continue;
                    DataRow dataRow = (DataRow)row;
                    if (dataRow == sourceDataRow) {         // paste into the same row? Skip
                        continue;
                    }
                    // copy whole row. 
                    for (int i = _markNormalFixedColumnIndex + 1; i < gridControl3.Columns.Count - 1; i++) {
                        dataRow.Cells[i].Value = sourceDataRow.Cells[i].Value;
                    }
                }
            }
            else {
                string value = (string)_markNormalSelectedCell.Value;
                string fieldName = _markNormalSelectedCell.FieldName;
                foreach (object o in gridControl3.SelectedRows) {
                    Row row = (Row)o;
                    if (!(row is DataRow)) continue;
                    DataRow dataRow = (DataRow)row;
                    if (dataRow.Cells[fieldName] == _markNormalSelectedCell) {         // paste into the same cell? Skip
                        continue;
                    }
                    dataRow.Cells[fieldName].Value = value;
                }
            }
        }

        /// <summary>
        /// Sets every client cell of the selected rows to "True", including columns hidden by the
        /// filters. On save, each such row becomes a blackout for every client in the grid.
        /// </summary>
        private void markNormalFillPopupMenu_Click(object sender, EventArgs e) {
            if (gridControl3.SelectedRows.Count == 0) {
                _markNormalFillPopupMenuItem.Enabled = false;
                _markNormalClearPopupMenuItem.Enabled = false;
                return;
            }
            SetSelectedMarkNormalCell();
            foreach (object o in gridControl3.SelectedRows) {
                Row row = (Row)o;
                if (!(row is DataRow)) continue;
                DataRow dataRow = (DataRow)row;
                for (int i = _markNormalFixedColumnIndex + 1; i < gridControl3.Columns.Count - 1; i++) {
                    dataRow.Cells[i].Value = true.ToString();
                }
            }
            _markNormalFillPopupMenuItem.Enabled = false;
        }

        /// <summary>
        /// Sets every client cell to "False". On save, the blackouts those rows stood for are no
        /// longer matched and are removed.
        /// </summary>
        private void markNormalClearPopupMenu_Click(object sender, EventArgs e) {
            if (gridControl3.SelectedRows.Count == 0) {
                _markNormalClearPopupMenuItem.Enabled = false;
                _markNormalFillPopupMenuItem.Enabled = false;
                return;
            }
            SetSelectedMarkNormalCell();
            foreach (object o in gridControl3.SelectedRows) {
                Row row = (Row)o;
                if (!(row is DataRow)) continue;
                DataRow dataRow = (DataRow)row;
                for (int i = _markNormalFixedColumnIndex + 1; i < gridControl3.Columns.Count - 1; i++) {
                    dataRow.Cells[i].Value = false.ToString();
                }
            }
            _markNormalWholeRowSelected = true;
            _markNormalCopyPopupMenuItem.Enabled = false;
            _markNormalCopyRowPopupMenuItem.Enabled = false;
            _markNormalClearPopupMenuItem.Enabled = false;
            _markNormalPastePopupMenuItem.Enabled = false;
            _markNormalFillPopupMenuItem.Enabled = true;
        }
        #endregion
        // marked as normal tab
        private void gridControl3_DoubleClick(object sender, EventArgs e) {
            // Same three-way cycle as gridControl2_DoubleClick, for client cells.
            if (!(sender is DataCell)) return;
            DataCell cell = (DataCell)sender;
            if (cell.Value == null) cell.Value = true.ToString();
            else if (cell.Value.Equals(true.ToString())) cell.Value = false.ToString();
            else cell.Value = true.ToString();
        }

        /// <summary>
        /// Same enabling rules as gridControl2_Click, applied to the Marked as Normal items.
        /// </summary>
        private void gridControl3_Click(object sender, EventArgs e) {
            // row
            if (gridControl3.SelectedRows.Count == 1) {
                _markNormalCopyPopupMenuItem.Enabled = true;
                _markNormalCopyRowPopupMenuItem.Enabled = true;
                _markNormalClonePopupMenuItem.Enabled = true;
            }
            else {
                _markNormalCopyPopupMenuItem.Enabled = false;
                _markNormalCopyRowPopupMenuItem.Enabled = false;
                _markNormalClonePopupMenuItem.Enabled = false;
            }
            // row fill and clear
            if (gridControl3.SelectedRows.Count == 0) {
                _markNormalClearPopupMenuItem.Enabled = false;
                _markNormalFillPopupMenuItem.Enabled = false;
                _markNormalDeletePopupMenuItem.Enabled = false;
            }
            else {
                _markNormalClearPopupMenuItem.Enabled = true;
                _markNormalFillPopupMenuItem.Enabled = true;
                _markNormalDeletePopupMenuItem.Enabled = true;
            }
            // paste
            if (gridControl3.SelectedRows.Count < 1) {
                _markNormalPastePopupMenuItem.Enabled = false;
            }
        }

        /// <summary>
        /// The toolbar buttons reuse the alarm context-menu handlers with empty event arguments.
        /// </summary>
        private void excludeTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            alarmExcludePopupMenu_Click(sender, System.EventArgs.Empty);
        }

        private void markNormalTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            alarmMarkNormalPopupMenu_Click(sender, System.EventArgs.Empty);
        }

        private void hideTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            alarmHidePopupMenu_Click(sender, System.EventArgs.Empty);
        }

        /// <summary>
        /// Sets _forceclose so closing does not prompt to save. Grid edits since the last save are
        /// dropped, but exclusions and blackouts already saved by the alarm actions stay saved.
        /// </summary>
        private void button2_Click(object sender, EventArgs e) {
            _forceclose = true;
            this.Close();
        }

        /// <summary>
        /// Closes only when SaveForm reports success, so a failed template save keeps the form
        /// open.
        /// </summary>
        private void okButton_Click(object sender, EventArgs e) {
            if (SaveForm()) {
                _saved = true;
                this.Close();
            }
        }

        /// <summary>
        /// This saves the configuration template and the blackout parameters for the currently selected servers.
        /// </summary>
        private bool SaveForm() {
            // Saves in two passes. First, each template column's checked rows form its new exclude
            // list, which is written only when it differs from the cached one. Then every checked
            // client cell is matched against _blackouts: misses are saved as new, matches are
            // kept, and loaded blackouts matched by no cell are removed. Only exclude-template
            // failures make it return false.
            Cursor = Cursors.WaitCursor;
            bool result = true;
            // Save the list of exlude entries for each template.
			bool allowCreate = !UserManager.IsCustomer() && !UserManager.ViewIsLimited();
            // Template columns run from index 6 up to the one before the spacer.
            int startColumn = _excludeFixedColumnIndex + 1; 
            for (int col = startColumn; col < gridControl2.Columns.Count - 1; col++) {
                string templateName = gridControl2.Columns[col].FieldName;
                ClientConfiguration config = GetClientConfiguration(templateName);
                // Locked base templates are skipped. The default exclusion template is written
                // only for users who are neither customers nor view-limited.
                if (config.IsBase && !ClientConfiguration.DefaultExclusionTemplate.Equals(templateName)) {
                    continue;
                }
                if (!allowCreate && ClientConfiguration.DefaultExclusionTemplate.Equals(templateName)) {
                    continue;
                }
                ArrayList excludedEntriesNew = new ArrayList();
                bool entryFailed = false;
                foreach (object o in gridControl2.DataRows) {
                    Row row = (Row)o;
                    try {
                        if (!(row is Xceed.Grid.DataRow)) {
                            continue;
                        }
                        DataRow dataRow = (DataRow)row;
                        // Only the exact text "True" counts. Empty and "False" cells leave the
                        // pattern out of this template.
                        string include = (string)dataRow.Cells[col].Value;
                        if (include != null && include.Equals(true.ToString())) {
                            string guiType = (string)dataRow.Cells["Type"].Value;
                            // A Type label missing from _subSystemDescriptions gives null here,
                            // and the resulting exception is caught below like a failed Detail
                            // parse.
                            SubsystemType type = ((SubsystemDescription)_subSystemDescriptions[guiType]).Type;
                            string obj = (string)dataRow.Cells["Object"].Value;
                            string instance = (string)dataRow.Cells["Instance"].Value;
                            string detail = (string)dataRow.Cells["Detail"].Value;
                            string oldValue = (string)dataRow.Cells["Old"].Value;
                            string newValue = (string)dataRow.Cells["New"].Value;
                            // The Detail text must parse as a SubsystemDetail name. Otherwise the
                            // exception is caught below and this template is not rewritten.
                            SubsystemDetail ip = (SubsystemDetail)System.Enum.Parse(typeof(SubsystemDetail), detail);

                            ExcludedEntryNew excludedEntryNew = new ExcludedEntryNew(type, obj, instance, ip, newValue, oldValue, false);
                            excludedEntriesNew.Add(excludedEntryNew);
                        }
                    }
                    catch (Exception exc) {
                        ProXiUtil.Print(exc);
                        entryFailed = true;
                    }
                }
                // The list is dirty when a grid entry is missing from the cached list or the
                // counts differ. Example: cached {A, B} with grid {A, B} is clean; grid {A} has
                // count 1 against 2 and is dirty; grid {A, C} fails the containment test on C.
                bool dirty = false;
                foreach(ExcludedEntryNew ee1 in excludedEntriesNew) {
                    if(!config.ExcludedItemsNew.Contains(ee1)) dirty = true;
                }
                if(excludedEntriesNew.Count != config.ExcludedItemsNew.Count) dirty = true;
                // One unreadable row blocks the whole template, so a partial list never replaces
                // the cached one.
                if (entryFailed) {
                    MessageBox.Show(this, "Could not read all exclude entries for Monitoring Template: " + templateName + ". The template was not saved.");
                    result = false;
                }
                else if (dirty) {
                    ArrayList previousEntries = config.ExcludedItemsNew;
                    config.ExcludedItemsNew = excludedEntriesNew;
                    // A failed write has already been reported by the connector.
                    if (!_pc.UpdateConfigurationGroup(templateName, config)) {        // only write back changed template
                        // Restoring the previous list leaves the cached object as it was before
                        // this save.
                        config.ExcludedItemsNew = previousEntries;
                        result = false;
                    }
                }
                else {
                    Console.WriteLine("No change in excludes: " + templateName);
                }
            }

            // Save the counter blackout
            foreach (object o in gridControl3.DataRows) {
                // Each row rebuilds one BlackoutData from its cells. The casts expect the designer
                // column types: DateTime for Reference Time and int for Before and After. A cast
                // or parse failure in this loop is not caught here and leaves SaveForm by
                // exception.
                Xceed.Grid.Row row = (Xceed.Grid.Row)o;
                if (!(row is Xceed.Grid.DataRow)) {
                    continue;
                }
                Xceed.Grid.DataRow dataRow = (Xceed.Grid.DataRow)row;
                string guiType = (string)dataRow.Cells["Type"].Value;
                // An unknown Type label falls back to SubsystemType.Any.
                SubsystemType type = SubsystemType.Any;
                try {
                    type = ((SubsystemDescription)_subSystemDescriptions[guiType]).Type;
                }
                catch (Exception exc) {
                    Console.WriteLine("Subsystem Desc not found: " + guiType + "... using ANY.");
                    Console.WriteLine(exc);
                }
                string obj = (string)dataRow.Cells["Object"].Value;
                string instance = (string)dataRow.Cells["Instance"].Value;
                string oldValue = (string)dataRow.Cells["Old"].Value;
                string newValue = (string)dataRow.Cells["New"].Value;
                DateTime referenceTime = (DateTime)dataRow.Cells["Reference Time"].Value;
                // The day of week is taken from the reference time, so the stored DayOfWeek
                // follows the cell's date.
                DayOfWeek dayOfWeek = referenceTime.DayOfWeek;
                int before = (int)dataRow.Cells["Before (min.)"].Value;
                int after = (int)dataRow.Cells["After (min.)"].Value;
                string periodString = (string)dataRow.Cells["Repeats"].Value;
                Period period = (Period)System.Enum.Parse(typeof(Period), periodString);
                string detail = (string)dataRow.Cells["Detail"].Value;
                SubsystemDetail ip = (SubsystemDetail)System.Enum.Parse(typeof(SubsystemDetail), detail);
                BlackoutData bo = new BlackoutData("", _pc.DepartmentId, type, obj, instance, ip, newValue, oldValue, false, referenceTime, dayOfWeek, before, after, period);
                // loop through column headings which are client ids
                startColumn = _markNormalFixedColumnIndex + 1;      // computers come after the fixed columns
                // Maps columns to clients by position: column 12 is _markNormalClientIDs[0],
                // column 13 is [1], and so on. This holds because LoadMarkedAsNormal adds the
                // client columns in that order right after the fixed ones.
                for (int col = startColumn; col < gridControl3.Columns.Count - 1; col++) {
                    string clientId = _markNormalClientIDs[col - startColumn];
                    string enabled = (string)dataRow.Cells[col].Value;
                    if (enabled != null && enabled.Equals(true.ToString())) {
                        // The same BlackoutData object is reused for each checked client, with its
                        // ClientId changed before each lookup.
                        bo.ClientId = clientId;
                        BlackoutData foundBO = ProXiUtil.FindBlackout(_blackouts, bo);
                        // A null result from ProXiUtil.FindBlackout is treated as a new client and
                        // pattern, and it is saved.
                        if (foundBO == null) {
                            if (_pc.SaveBlackout(bo)) ProXiUtil.Print("Blackout ADDED for: " + clientId);
                            else ProXiUtil.Print("ERROR ADDING Blackout for: " + clientId);
                        }
                        else {
                            foundBO.ClientId = null;              // Use this as REMOVE Flag for below.
                        }
                    }
                }
            }
            // Every loaded blackout not matched above still has its ClientId and is removed. This
            // is how unchecked cells, cleared rows and deleted rows take effect. Example: loaded
            // blackouts for c1 and c2 with only c1 checked leave c1's ClientId null and remove
            // c2's.
            foreach (BlackoutData bo in _blackouts) {
                if (bo.ClientId != null) _pc.RemoveBlackout(bo);
            }
            // After the changes the rules are applied and the grid is reloaded, so _blackouts is
            // read again from the connector before any further save.
            _pc.ApplyBlackoutRules();
            LoadBlackoutData();
            ShowHideMarkedAsNormalColumns();
            this.Cursor = Cursors.Default;
            return result;
        }


        /// <summary>
        /// Lets a caller show the form with the Exclusions tab selected.
        /// </summary>
        public void SelectExcludeTab() {
            tabControl1.SelectedTab = tabPageExclude;
        }

        #region SmartTool StandardTool events

        /// <summary>
        /// Active mode asks only for current alarms. _fromTime is reset but is not used in that
        /// mode.
        /// </summary>
        private void checkToolActive_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            _fromTime = System.DateTime.Now.AddHours(0);
            _activeOnly = true;
            LoadAlarms();
        }

        private void smartToolBar1_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// Reapplies the customer filter to the client columns. It does nothing until the customer
        /// list has been loaded.
        /// </summary>
        private void markNormalCustomerComboBoxTool_SelectedItemChanged(object sender, EventArgs e) {
            if (_markedNormalCustomerListLoaded) {
                ShowHideMarkedAsNormalColumns();
            }
        }

        /// <summary>
        /// Shows or hides template columns that have no "True" cell, following the tool's checked
        /// state.
        /// </summary>
        private void hideTemplatesCheckTool_CheckedChanged(object sender, EventArgs e) {
            ShowHideExclusionColumns();
        }

        /// <summary>
        /// For each template column, searches the rows for a "True". A column without one is hidden
        /// when the Hide tool is checked and shown when it is not. Columns that do hold a "True"
        /// keep their current visibility.
        /// </summary>
        private void ShowHideExclusionColumns() {
            for (int i = _excludeFixedColumnIndex + 1; i < gridControl2.Columns.Count - 1; i++) {
                bool exists = false;
                foreach (object o in gridControl2.DataRows) {
                    Row row = (Row)o;
                    if (!(row is DataRow)) {
                        continue;
                    }
                    DataRow dataRow = (DataRow)row;
                    string value = (string)dataRow.Cells[i].Value;
                    if (value != null && value.Equals(true.ToString())) {
                        exists = true;
                        break;
                    }
                }
                if (!exists) {
                    gridControl2.Columns[i].Visible = !hideTemplatesCheckTool.Checked;
                }
            }
        }

        /// <summary>
        /// Applies two filters to the client columns. A client of another customer than the
        /// selected one is hidden; otherwise the column is shown unless it has no "True" and the
        /// Hide tool is checked. With "&lt;All Customers&gt;" at index 0, only the second filter
        /// applies, and clients without a customer count as the empty name.
        /// </summary>
        private void ShowHideMarkedAsNormalColumns() {
            try {
                gridControl3.BeginInit();
                string selectedCustomerName = null;
                if(markNormalCustomerComboBoxTool.SelectedItem.Index != 0) {
                    selectedCustomerName = markNormalCustomerComboBoxTool.SelectedItem.Text;
                }
                
                for (int i = _markNormalFixedColumnIndex + 1; i < gridControl3.Columns.Count - 1; i++) {
                    string clientId = gridControl3.Columns[i].FieldName;
                    string customer = "";
                    if (_id2CustomerLookup.ContainsKey(clientId)) customer = (string)_id2CustomerLookup[clientId];
                    if (selectedCustomerName != null && !selectedCustomerName.Equals(customer)) {
                        gridControl3.Columns[i].Visible = false;
                    }
                    else {
                        gridControl3.Columns[i].Visible = true;
                        bool exists = false;
                        foreach (object o in gridControl3.DataRows) {
                            Row row = (Row)o;
                            if (!(row is DataRow)) {
                                continue;
                            }
                            DataRow dataRow = (DataRow)row;
                            string value = (string)dataRow.Cells[i].Value;
                            if (value != null && value.Equals(true.ToString())) {
                                exists = true;
                                break;
                            }
                        }
                        if (!exists) {
                            gridControl3.Columns[i].Visible = !hideMaNcheckTool.Checked;
                        }
                    }

                }
            }
            finally {
                gridControl3.EndInit();
            }
        }

        /// <summary>
        /// Reapplies both column filters when the Hide tool is clicked.
        /// </summary>
        private void hideMaNcheckTool_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
            ShowHideMarkedAsNormalColumns();
        }

        /// <summary>
        /// Saves and keeps the form open; the result of SaveForm is not used here.
        /// </summary>
        private void applyButton_Click(object sender, EventArgs e) {
            SaveForm();
        }

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            // Each tab's Help link calls ShowHelp on the HelpForm.GetInstance result, passing the
            // page for that tab.
            HelpForm hp = HelpForm.GetInstance();
            hp.ShowHelp(this, "http://help.example/olhelp/Configuration/exclusions.html");
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            HelpForm hp = HelpForm.GetInstance();
            hp.ShowHelp(this, "http://help.example/olhelp/Configuration/managealarms.html");
        }

        private void linkLabel3_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e) {
            HelpForm hp = HelpForm.GetInstance();
            hp.ShowHelp(this, "http://help.example/olhelp/Configuration/markedasnormal.html");
        }

        /// <summary>
        /// Unless Ok saved or Cancel was pressed, asks whether to apply changes: OK saves and
        /// Cancel skips saving. The event is never cancelled, so the form closes either way, even
        /// when the save fails.
        /// </summary>
        private void ManageAlarmsForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (!_forceclose && !_saved) {
                if (MessageBox.Show(this, "Apply changes before closing Manage Alarms?", "Save Changes", MessageBoxButtons.OKCancel) == DialogResult.OK) {
                    SaveForm();
                }
            }
        }

        #endregion StandardToolEvents
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Disposes the designer's component container, which the three toolbars were created
            // with.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ManageAlarmsForm));
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.column1 = new Xceed.Grid.Column();
            this.column2 = new Xceed.Grid.Column();
            this.column3 = new Xceed.Grid.Column();
            this.column4 = new Xceed.Grid.Column();
            this.column14 = new Xceed.Grid.Column();
            this.column15 = new Xceed.Grid.Column();
            this.column16 = new Xceed.Grid.Column();
            this.column17 = new Xceed.Grid.Column();
            this.column18 = new Xceed.Grid.Column();
            this.column19 = new Xceed.Grid.Column();
            this.column24 = new Xceed.Grid.Column();
            this.column25 = new Xceed.Grid.Column();
            this.column30 = new Xceed.Grid.Column();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column14 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column15 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column16 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column17 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column18 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column19 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column24 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column25 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column30 = new Xceed.Grid.DataCell();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column14 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column15 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column16 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column17 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column18 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column19 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column24 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column25 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column30 = new Xceed.Grid.ColumnManagerCell();
            this.smartToolBar1 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
            this.checkToolActive = new Xceed.SmartUI.Controls.ToolBar.CheckTool("Active");
            this.checkTool1 = new Xceed.SmartUI.Controls.ToolBar.CheckTool("3-hour");
            this.checkTool2 = new Xceed.SmartUI.Controls.ToolBar.CheckTool("24-hours");
            this.checkTool3 = new Xceed.SmartUI.Controls.ToolBar.CheckTool("3-days");
            this.separatorTool1 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.excludeTool = new Xceed.SmartUI.Controls.ToolBar.Tool("Exclude");
            this.separatorTool2 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.markNormalTool = new Xceed.SmartUI.Controls.ToolBar.Tool("Mark Normal");
            this.separatorTool3 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.hideTool = new Xceed.SmartUI.Controls.ToolBar.Tool("Hide");
            this.separatorTool4 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.tool3 = new Xceed.SmartUI.Controls.ToolBar.Tool();
            this.labelTool2 = new Xceed.SmartUI.Controls.ToolBar.LabelTool("Alarms                                                      ");
            this.gridControl2 = new Xceed.Grid.GridControl();
            this.column12 = new Xceed.Grid.Column();
            this.column13 = new Xceed.Grid.Column();
            this.column20 = new Xceed.Grid.Column();
            this.column21 = new Xceed.Grid.Column();
            this.column22 = new Xceed.Grid.Column();
            this.column23 = new Xceed.Grid.Column();
            this.dataRowTemplate2 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate2column12 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column13 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column20 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column21 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column22 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column23 = new Xceed.Grid.DataCell();
            this.groupByRow2 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow2column12 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column13 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column20 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column21 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column22 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column23 = new Xceed.Grid.ColumnManagerCell();
            this.smartToolBar2 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
            this.hideTemplatesCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("Hide Templates w/ No Exclusions");
            this.labelTool1 = new Xceed.SmartUI.Controls.ToolBar.LabelTool("Exclude");
            this.gridControl3 = new Xceed.Grid.GridControl();
            this.column5 = new Xceed.Grid.Column();
            this.column6 = new Xceed.Grid.Column();
            this.column7 = new Xceed.Grid.Column();
            this.column8 = new Xceed.Grid.Column();
            this.textViewer1 = new Xceed.Grid.Viewers.TextViewer();
            this.column9 = new Xceed.Grid.Column();
            this.column10 = new Xceed.Grid.Column();
            this.column11 = new Xceed.Grid.Column();
            this.comboBoxEditor2 = new Xceed.Grid.Editors.ComboBoxEditor();
            this.column26 = new Xceed.Grid.Column();
            this.column27 = new Xceed.Grid.Column();
            this.comboBoxEditor1 = new Xceed.Grid.Editors.ComboBoxEditor();
            this.column28 = new Xceed.Grid.Column();
            this.column29 = new Xceed.Grid.Column();
            this.column31 = new Xceed.Grid.Column();
            this.dataRowTemplate3 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate3column5 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column6 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column7 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column8 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column9 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column10 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column11 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column26 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column27 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column28 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column29 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column31 = new Xceed.Grid.DataCell();
            this.groupByRow3 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow3 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow3column5 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column6 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column7 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column8 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column9 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column10 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column11 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column26 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column27 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column28 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column29 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column31 = new Xceed.Grid.ColumnManagerCell();
            this.smartToolBar3 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
            this.hideMaNcheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("Hide Systems w/ No Marked as Normal");
            this.separatorTool5 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.markNormalCustomerComboBoxTool = new Xceed.SmartUI.Controls.ToolBar.ComboBoxTool("Customer:");
            this.tool1 = new Xceed.SmartUI.Controls.ToolBar.Tool();
            this.labelTool3 = new Xceed.SmartUI.Controls.ToolBar.LabelTool("Marked as Normal");
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageAlarms = new System.Windows.Forms.TabPage();
            this.linkLabel2 = new System.Windows.Forms.LinkLabel();
            this.tabPageExclude = new System.Windows.Forms.TabPage();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.tabPageNormal = new System.Windows.Forms.TabPage();
            this.linkLabel3 = new System.Windows.Forms.LinkLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.applyButton = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.labelTool4 = new Xceed.SmartUI.Controls.ToolBar.LabelTool("Limit to Customer:");
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartToolBar2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditor2.TemplateControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditor2.TemplateControl.DropDownControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditor1.TemplateControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditor1.TemplateControl.DropDownControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartToolBar3)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.tabPageAlarms.SuspendLayout();
            this.tabPageExclude.SuspendLayout();
            this.tabPageNormal.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridControl1
            // 
            this.gridControl1.BackColor = System.Drawing.Color.FloralWhite;
            this.gridControl1.Columns.Add(this.column1);
            this.gridControl1.Columns.Add(this.column2);
            this.gridControl1.Columns.Add(this.column3);
            this.gridControl1.Columns.Add(this.column4);
            this.gridControl1.Columns.Add(this.column14);
            this.gridControl1.Columns.Add(this.column15);
            this.gridControl1.Columns.Add(this.column16);
            this.gridControl1.Columns.Add(this.column17);
            this.gridControl1.Columns.Add(this.column18);
            this.gridControl1.Columns.Add(this.column19);
            this.gridControl1.Columns.Add(this.column24);
            this.gridControl1.Columns.Add(this.column25);
            this.gridControl1.Columns.Add(this.column30);
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.FixedHeaderRows.Add(this.groupByRow1);
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.Location = new System.Drawing.Point(3, 29);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ReadOnly = true;
            this.gridControl1.Size = new System.Drawing.Size(978, 532);
            this.gridControl1.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column1});
            this.gridControl1.TabIndex = 0;
            // 
            // column1
            // 
            this.column1.SortDirection = Xceed.Grid.SortDirection.Descending;
            this.column1.VisibleIndex = 1;
            this.column1.Width = 126;
            this.column1.Initialize("Date", typeof(string));
            // 
            // column2
            // 
            this.column2.SortDirection = Xceed.Grid.SortDirection.None;
            this.column2.VisibleIndex = 4;
            this.column2.Width = 122;
            this.column2.Initialize("Computer", typeof(string));
            // 
            // column3
            // 
            this.column3.SortDirection = Xceed.Grid.SortDirection.None;
            this.column3.VisibleIndex = 6;
            this.column3.Width = 114;
            this.column3.Initialize("Type", typeof(string));
            // 
            // column4
            // 
            this.column4.SortDirection = Xceed.Grid.SortDirection.None;
            this.column4.Visible = false;
            this.column4.VisibleIndex = 12;
            this.column4.Initialize("AlarmIDX", typeof(string));
            // 
            // column14
            // 
            this.column14.VisibleIndex = 7;
            this.column14.Width = 109;
            this.column14.Initialize("Object", typeof(string));
            // 
            // column15
            // 
            this.column15.VisibleIndex = 2;
            this.column15.Width = 78;
            this.column15.Initialize("AlarmID", typeof(string));
            // 
            // column16
            // 
            this.column16.VisibleIndex = 8;
            this.column16.Initialize("Instance", typeof(string));
            // 
            // column17
            // 
            this.column17.VisibleIndex = 9;
            this.column17.Width = 48;
            this.column17.Initialize("Detail", typeof(string));
            // 
            // column18
            // 
            this.column18.VisibleIndex = 10;
            this.column18.Width = 86;
            this.column18.Initialize("Old", typeof(string));
            // 
            // column19
            // 
            this.column19.VisibleIndex = 11;
            this.column19.Width = 84;
            this.column19.Initialize("New", typeof(string));
            // 
            // column24
            // 
            this.column24.VisibleIndex = 5;
            this.column24.Width = 329;
            this.column24.Initialize("Message", typeof(string));
            // 
            // column25
            // 
            this.column25.Title = "";
            this.column25.VisibleIndex = 0;
            this.column25.Width = 24;
            this.column25.Initialize("Severity", typeof(string));
            // 
            // column30
            // 
            this.column30.VisibleIndex = 3;
            this.column30.Initialize("Customer", typeof(string));
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column14);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column15);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column16);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column17);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column18);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column19);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column24);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column25);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column30);
            // 
            // celldataRowTemplate1column1
            // 
            this.celldataRowTemplate1column1.Initialize("Date");
            // 
            // celldataRowTemplate1column2
            // 
            this.celldataRowTemplate1column2.Initialize("Computer");
            // 
            // celldataRowTemplate1column3
            // 
            this.celldataRowTemplate1column3.Initialize("Type");
            // 
            // celldataRowTemplate1column4
            // 
            this.celldataRowTemplate1column4.Initialize("AlarmIDX");
            // 
            // celldataRowTemplate1column14
            // 
            this.celldataRowTemplate1column14.Initialize("Object");
            // 
            // celldataRowTemplate1column15
            // 
            this.celldataRowTemplate1column15.Initialize("AlarmID");
            // 
            // celldataRowTemplate1column16
            // 
            this.celldataRowTemplate1column16.Initialize("Instance");
            // 
            // celldataRowTemplate1column17
            // 
            this.celldataRowTemplate1column17.Initialize("Detail");
            // 
            // celldataRowTemplate1column18
            // 
            this.celldataRowTemplate1column18.Initialize("Old");
            // 
            // celldataRowTemplate1column19
            // 
            this.celldataRowTemplate1column19.Initialize("New");
            // 
            // celldataRowTemplate1column24
            // 
            this.celldataRowTemplate1column24.Initialize("Message");
            // 
            // celldataRowTemplate1column25
            // 
            this.celldataRowTemplate1column25.Initialize("Severity");
            // 
            // celldataRowTemplate1column30
            // 
            this.celldataRowTemplate1column30.Initialize("Customer");
            // 
            // groupByRow1
            // 
            this.groupByRow1.Height = 44;
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column14);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column15);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column16);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column17);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column18);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column19);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column24);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column25);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column30);
            // 
            // cellcolumnManagerRow1column1
            // 
            this.cellcolumnManagerRow1column1.Initialize("Date");
            // 
            // cellcolumnManagerRow1column2
            // 
            this.cellcolumnManagerRow1column2.Initialize("Computer");
            // 
            // cellcolumnManagerRow1column3
            // 
            this.cellcolumnManagerRow1column3.Initialize("Type");
            // 
            // cellcolumnManagerRow1column4
            // 
            this.cellcolumnManagerRow1column4.Initialize("AlarmIDX");
            // 
            // cellcolumnManagerRow1column14
            // 
            this.cellcolumnManagerRow1column14.Initialize("Object");
            // 
            // cellcolumnManagerRow1column15
            // 
            this.cellcolumnManagerRow1column15.Initialize("AlarmID");
            // 
            // cellcolumnManagerRow1column16
            // 
            this.cellcolumnManagerRow1column16.Initialize("Instance");
            // 
            // cellcolumnManagerRow1column17
            // 
            this.cellcolumnManagerRow1column17.Initialize("Detail");
            // 
            // cellcolumnManagerRow1column18
            // 
            this.cellcolumnManagerRow1column18.Initialize("Old");
            // 
            // cellcolumnManagerRow1column19
            // 
            this.cellcolumnManagerRow1column19.Initialize("New");
            // 
            // cellcolumnManagerRow1column24
            // 
            this.cellcolumnManagerRow1column24.Initialize("Message");
            // 
            // cellcolumnManagerRow1column25
            // 
            this.cellcolumnManagerRow1column25.Initialize("Severity");
            // 
            // cellcolumnManagerRow1column30
            // 
            this.cellcolumnManagerRow1column30.Initialize("Customer");
            // 
            // smartToolBar1
            // 
            this.smartToolBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.checkToolActive,
            this.checkTool1,
            this.checkTool2,
            this.checkTool3,
            this.separatorTool1,
            this.excludeTool,
            this.separatorTool2,
            this.markNormalTool,
            this.separatorTool3,
            this.hideTool,
            this.separatorTool4});
            this.smartToolBar1.Location = new System.Drawing.Point(3, 3);
            this.smartToolBar1.Name = "smartToolBar1";
            this.smartToolBar1.Size = new System.Drawing.Size(978, 26);
            this.smartToolBar1.TabIndex = 0;
            this.smartToolBar1.Text = "smartToolBar1";
            this.smartToolBar1.UIStyle = (Xceed.SmartUI.UIStyle.UIStyle)1;
            this.smartToolBar1.Click += new System.EventHandler(this.smartToolBar1_Click);
            // 
            // checkToolActive
            // 
            this.checkToolActive.Checked = true;
            this.checkToolActive.Grouped = true;
            this.checkToolActive.Text = "Active";
            this.checkToolActive.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.checkToolActive_Click);
            // 
            // checkTool1
            // 
            this.checkTool1.Grouped = true;
            this.checkTool1.Text = "3-hour";
            this.checkTool1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.checkTool1_Click);
            // 
            // checkTool2
            // 
            this.checkTool2.Grouped = true;
            this.checkTool2.Text = "24-hours";
            this.checkTool2.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.checkTool2_Click);
            // 
            // checkTool3
            // 
            this.checkTool3.Grouped = true;
            this.checkTool3.Text = "3-days";
            this.checkTool3.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.checkTool3_Click);
            // 
            // excludeTool
            // 
            this.excludeTool.Text = "Exclude";
            this.excludeTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.excludeTool_Click);
            // 
            // markNormalTool
            // 
            this.markNormalTool.Text = "Mark Normal";
            this.markNormalTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.markNormalTool_Click);
            // 
            // hideTool
            // 
            this.hideTool.Text = "Hide";
            this.hideTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.hideTool_Click);
            // 
            // tool3
            // 
            this.tool3.Image = ((System.Drawing.Image)(resources.GetObject("tool3.Image")));
            // 
            // labelTool2
            // 
            this.labelTool2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTool2.Text = "Alarms                                                      ";
            this.labelTool2.Width = 200;
            // 
            // gridControl2
            // 
            this.gridControl2.BackColor = System.Drawing.Color.FloralWhite;
            this.gridControl2.Columns.Add(this.column12);
            this.gridControl2.Columns.Add(this.column13);
            this.gridControl2.Columns.Add(this.column20);
            this.gridControl2.Columns.Add(this.column21);
            this.gridControl2.Columns.Add(this.column22);
            this.gridControl2.Columns.Add(this.column23);
            this.gridControl2.DataRowTemplate = this.dataRowTemplate2;
            this.gridControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl2.FixedHeaderRows.Add(this.groupByRow2);
            this.gridControl2.FixedHeaderRows.Add(this.columnManagerRow2);
            this.gridControl2.Location = new System.Drawing.Point(3, 29);
            this.gridControl2.Name = "gridControl2";
            this.gridControl2.ReadOnly = true;
            this.gridControl2.Size = new System.Drawing.Size(978, 532);
            this.gridControl2.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column12});
            this.gridControl2.TabIndex = 0;
            this.gridControl2.Click += new System.EventHandler(this.gridControl2_Click);
            this.gridControl2.DoubleClick += new System.EventHandler(this.gridControl2_DoubleClick);
            // 
            // column12
            // 
            this.column12.ReadOnly = false;
            this.column12.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.column12.VisibleIndex = 0;
            this.column12.Width = 174;
            this.column12.Initialize("Type", typeof(string));
            // 
            // column13
            // 
            this.column13.ReadOnly = false;
            this.column13.SortDirection = Xceed.Grid.SortDirection.None;
            this.column13.VisibleIndex = 1;
            this.column13.Width = 165;
            this.column13.Initialize("Object", typeof(string));
            // 
            // column20
            // 
            this.column20.ReadOnly = false;
            this.column20.SortDirection = Xceed.Grid.SortDirection.None;
            this.column20.VisibleIndex = 2;
            this.column20.Width = 81;
            this.column20.Initialize("Instance", typeof(string));
            // 
            // column21
            // 
            this.column21.ReadOnly = false;
            this.column21.SortDirection = Xceed.Grid.SortDirection.None;
            this.column21.VisibleIndex = 3;
            this.column21.Width = 57;
            this.column21.Initialize("Detail", typeof(string));
            // 
            // column22
            // 
            this.column22.ReadOnly = false;
            this.column22.SortDirection = Xceed.Grid.SortDirection.None;
            this.column22.VisibleIndex = 4;
            this.column22.Width = 67;
            this.column22.Initialize("Old", typeof(string));
            // 
            // column23
            // 
            this.column23.ReadOnly = false;
            this.column23.SortDirection = Xceed.Grid.SortDirection.None;
            this.column23.VisibleIndex = 5;
            this.column23.Width = 66;
            this.column23.Initialize("New", typeof(string));
            // 
            // dataRowTemplate2
            // 
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column12);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column13);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column20);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column21);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column22);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column23);
            // 
            // celldataRowTemplate2column12
            // 
            this.celldataRowTemplate2column12.Initialize("Type");
            // 
            // celldataRowTemplate2column13
            // 
            this.celldataRowTemplate2column13.Initialize("Object");
            // 
            // celldataRowTemplate2column20
            // 
            this.celldataRowTemplate2column20.Initialize("Instance");
            // 
            // celldataRowTemplate2column21
            // 
            this.celldataRowTemplate2column21.Initialize("Detail");
            // 
            // celldataRowTemplate2column22
            // 
            this.celldataRowTemplate2column22.Initialize("Old");
            // 
            // celldataRowTemplate2column23
            // 
            this.celldataRowTemplate2column23.Initialize("New");
            // 
            // columnManagerRow2
            // 
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column12);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column13);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column20);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column21);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column22);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column23);
            // 
            // cellcolumnManagerRow2column12
            // 
            this.cellcolumnManagerRow2column12.Initialize("Type");
            // 
            // cellcolumnManagerRow2column13
            // 
            this.cellcolumnManagerRow2column13.Initialize("Object");
            // 
            // cellcolumnManagerRow2column20
            // 
            this.cellcolumnManagerRow2column20.Initialize("Instance");
            // 
            // cellcolumnManagerRow2column21
            // 
            this.cellcolumnManagerRow2column21.Initialize("Detail");
            // 
            // cellcolumnManagerRow2column22
            // 
            this.cellcolumnManagerRow2column22.Initialize("Old");
            // 
            // cellcolumnManagerRow2column23
            // 
            this.cellcolumnManagerRow2column23.Initialize("New");
            // 
            // smartToolBar2
            // 
            this.smartToolBar2.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.hideTemplatesCheckTool});
            this.smartToolBar2.Location = new System.Drawing.Point(3, 3);
            this.smartToolBar2.Name = "smartToolBar2";
            this.smartToolBar2.Size = new System.Drawing.Size(978, 26);
            this.smartToolBar2.TabIndex = 0;
            this.smartToolBar2.Text = "smartToolBar2";
            this.smartToolBar2.UIStyle = (Xceed.SmartUI.UIStyle.UIStyle)1;
            // 
            // hideTemplatesCheckTool
            // 
            this.hideTemplatesCheckTool.Checked = true;
            this.hideTemplatesCheckTool.Text = "Hide Templates w/ No Exclusions";
            this.hideTemplatesCheckTool.CheckedChanged += new System.EventHandler(this.hideTemplatesCheckTool_CheckedChanged);
            // 
            // labelTool1
            // 
            this.labelTool1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTool1.Text = "Exclude";
            // 
            // gridControl3
            // 
            this.gridControl3.BackColor = System.Drawing.Color.FloralWhite;
            this.gridControl3.Columns.Add(this.column5);
            this.gridControl3.Columns.Add(this.column6);
            this.gridControl3.Columns.Add(this.column7);
            this.gridControl3.Columns.Add(this.column8);
            this.gridControl3.Columns.Add(this.column9);
            this.gridControl3.Columns.Add(this.column10);
            this.gridControl3.Columns.Add(this.column11);
            this.gridControl3.Columns.Add(this.column26);
            this.gridControl3.Columns.Add(this.column27);
            this.gridControl3.Columns.Add(this.column28);
            this.gridControl3.Columns.Add(this.column29);
            this.gridControl3.Columns.Add(this.column31);
            this.gridControl3.DataRowTemplate = this.dataRowTemplate3;
            this.gridControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl3.FixedHeaderRows.Add(this.groupByRow3);
            this.gridControl3.FixedHeaderRows.Add(this.columnManagerRow3);
            this.gridControl3.Location = new System.Drawing.Point(0, 26);
            this.gridControl3.Name = "gridControl3";
            this.gridControl3.ReadOnly = true;
            this.gridControl3.Size = new System.Drawing.Size(984, 538);
            this.gridControl3.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column6});
            this.gridControl3.TabIndex = 0;
            this.gridControl3.Click += new System.EventHandler(this.gridControl3_Click);
            this.gridControl3.DoubleClick += new System.EventHandler(this.gridControl3_DoubleClick);
            // 
            // column5
            // 
            this.column5.SortDirection = Xceed.Grid.SortDirection.None;
            this.column5.Visible = false;
            this.column5.VisibleIndex = 0;
            this.column5.Width = 36;
            this.column5.Initialize("ID", typeof(string));
            // 
            // column6
            // 
            this.column6.ReadOnly = true;
            this.column6.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.column6.VisibleIndex = 2;
            this.column6.Width = 124;
            this.column6.Initialize("Type", typeof(string));
            // 
            // column7
            // 
            this.column7.ReadOnly = false;
            this.column7.SortDirection = Xceed.Grid.SortDirection.None;
            this.column7.VisibleIndex = 3;
            this.column7.Width = 71;
            this.column7.Initialize("Object", typeof(string));
            // 
            // column8
            // 
            this.column8.CellEditorDisplayConditions = (Xceed.Grid.CellEditorDisplayConditions)16;
            this.column8.CellEditorManager = null;
            this.column8.CellViewerManager = this.textViewer1;
            this.column8.ReadOnly = false;
            this.column8.SortDirection = Xceed.Grid.SortDirection.None;
            this.column8.VisibleIndex = 8;
            this.column8.Width = 133;
            this.column8.Initialize("Reference Time", typeof(System.DateTime));
            // 
            // column9
            // 
            this.column9.ReadOnly = false;
            this.column9.SortDirection = Xceed.Grid.SortDirection.None;
            this.column9.VisibleIndex = 9;
            this.column9.Width = 35;
            this.column9.Initialize("Before (min.)", typeof(int));
            // 
            // column10
            // 
            this.column10.ReadOnly = false;
            this.column10.SortDirection = Xceed.Grid.SortDirection.None;
            this.column10.VisibleIndex = 10;
            this.column10.Width = 33;
            this.column10.Initialize("After (min.)", typeof(int));
            // 
            // column11
            // 
            this.column11.CellEditorDisplayConditions = (Xceed.Grid.CellEditorDisplayConditions)16;
            this.column11.CellEditorManager = this.comboBoxEditor2;
            this.column11.ReadOnly = false;
            this.column11.SortDirection = Xceed.Grid.SortDirection.None;
            this.column11.VisibleIndex = 11;
            this.column11.Width = 68;
            this.column11.Initialize("Repeats", typeof(string));
            // 
            // comboBoxEditor2
            // 
            this.comboBoxEditor2.TemplateControl.AllowFreeText = false;
            this.comboBoxEditor2.TemplateControl.BorderStyle = ((Xceed.Editors.EnhancedBorderStyle)(0));
            this.comboBoxEditor2.TemplateControl.Controls.Add(this.comboBoxEditor2.TemplateControl.TextBoxArea);
            // 
            // this.comboBoxEditor2.TemplateControl.DropDownControl
            // 
            this.comboBoxEditor2.TemplateControl.DropDownControl.TabIndex = 0;
            this.comboBoxEditor2.TemplateControl.ImagePadding = new Xceed.Editors.Margins(0, 1, 0, 0);
            this.comboBoxEditor2.TemplateControl.Location = new System.Drawing.Point(0, 0);
            this.comboBoxEditor2.TemplateControl.Name = "";
            this.comboBoxEditor2.TemplateControl.TabIndex = 0;
            this.comboBoxEditor2.TemplateControl.TextPadding = new Xceed.Editors.Margins(2, 2, 0, 0);
            // 
            // column26
            // 
            this.column26.ReadOnly = false;
            this.column26.SortDirection = Xceed.Grid.SortDirection.None;
            this.column26.VisibleIndex = 4;
            this.column26.Width = 71;
            this.column26.Initialize("Instance", typeof(string));
            // 
            // column27
            // 
            this.column27.CellEditorDisplayConditions = (Xceed.Grid.CellEditorDisplayConditions)16;
            this.column27.CellEditorManager = this.comboBoxEditor1;
            this.column27.ReadOnly = false;
            this.column27.SortDirection = Xceed.Grid.SortDirection.None;
            this.column27.VisibleIndex = 5;
            this.column27.Width = 54;
            this.column27.Initialize("Detail", typeof(string));
            // 
            // comboBoxEditor1
            // 
            this.comboBoxEditor1.TemplateControl.AllowFreeText = false;
            this.comboBoxEditor1.TemplateControl.BorderStyle = ((Xceed.Editors.EnhancedBorderStyle)(0));
            this.comboBoxEditor1.TemplateControl.Controls.Add(this.comboBoxEditor1.TemplateControl.TextBoxArea);
            // 
            // this.comboBoxEditor1.TemplateControl.DropDownControl
            // 
            this.comboBoxEditor1.TemplateControl.DropDownControl.TabIndex = 0;
            this.comboBoxEditor1.TemplateControl.ImagePadding = new Xceed.Editors.Margins(0, 1, 0, 0);
            this.comboBoxEditor1.TemplateControl.Location = new System.Drawing.Point(0, 0);
            this.comboBoxEditor1.TemplateControl.Name = "";
            this.comboBoxEditor1.TemplateControl.TabIndex = 0;
            this.comboBoxEditor1.TemplateControl.TextPadding = new Xceed.Editors.Margins(2, 2, 0, 0);
            // 
            // column28
            // 
            this.column28.ReadOnly = false;
            this.column28.SortDirection = Xceed.Grid.SortDirection.None;
            this.column28.VisibleIndex = 6;
            this.column28.Width = 50;
            this.column28.Initialize("Old", typeof(string));
            // 
            // column29
            // 
            this.column29.ReadOnly = false;
            this.column29.SortDirection = Xceed.Grid.SortDirection.None;
            this.column29.VisibleIndex = 7;
            this.column29.Width = 47;
            this.column29.Initialize("New", typeof(string));
            // 
            // column31
            // 
            this.column31.Visible = false;
            this.column31.VisibleIndex = 1;
            this.column31.Initialize("SubsystemType", typeof(string));
            // 
            // dataRowTemplate3
            // 
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column5);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column6);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column7);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column8);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column9);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column10);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column11);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column26);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column27);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column28);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column29);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column31);
            // 
            // celldataRowTemplate3column5
            // 
            this.celldataRowTemplate3column5.Initialize("ID");
            // 
            // celldataRowTemplate3column6
            // 
            this.celldataRowTemplate3column6.Initialize("Type");
            // 
            // celldataRowTemplate3column7
            // 
            this.celldataRowTemplate3column7.Initialize("Object");
            // 
            // celldataRowTemplate3column8
            // 
            this.celldataRowTemplate3column8.Initialize("Reference Time");
            // 
            // celldataRowTemplate3column9
            // 
            this.celldataRowTemplate3column9.Initialize("Before (min.)");
            // 
            // celldataRowTemplate3column10
            // 
            this.celldataRowTemplate3column10.Initialize("After (min.)");
            // 
            // celldataRowTemplate3column11
            // 
            this.celldataRowTemplate3column11.Initialize("Repeats");
            // 
            // celldataRowTemplate3column26
            // 
            this.celldataRowTemplate3column26.Initialize("Instance");
            // 
            // celldataRowTemplate3column27
            // 
            this.celldataRowTemplate3column27.Initialize("Detail");
            // 
            // celldataRowTemplate3column28
            // 
            this.celldataRowTemplate3column28.Initialize("Old");
            // 
            // celldataRowTemplate3column29
            // 
            this.celldataRowTemplate3column29.Initialize("New");
            // 
            // celldataRowTemplate3column31
            // 
            this.celldataRowTemplate3column31.Initialize("SubsystemType");
            // 
            // columnManagerRow3
            // 
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column5);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column6);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column7);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column8);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column9);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column10);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column11);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column26);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column27);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column28);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column29);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column31);
            // 
            // cellcolumnManagerRow3column5
            // 
            this.cellcolumnManagerRow3column5.Initialize("ID");
            // 
            // cellcolumnManagerRow3column6
            // 
            this.cellcolumnManagerRow3column6.Initialize("Type");
            // 
            // cellcolumnManagerRow3column7
            // 
            this.cellcolumnManagerRow3column7.Initialize("Object");
            // 
            // cellcolumnManagerRow3column8
            // 
            this.cellcolumnManagerRow3column8.Initialize("Reference Time");
            // 
            // cellcolumnManagerRow3column9
            // 
            this.cellcolumnManagerRow3column9.Initialize("Before (min.)");
            // 
            // cellcolumnManagerRow3column10
            // 
            this.cellcolumnManagerRow3column10.Initialize("After (min.)");
            // 
            // cellcolumnManagerRow3column11
            // 
            this.cellcolumnManagerRow3column11.Initialize("Repeats");
            // 
            // cellcolumnManagerRow3column26
            // 
            this.cellcolumnManagerRow3column26.Initialize("Instance");
            // 
            // cellcolumnManagerRow3column27
            // 
            this.cellcolumnManagerRow3column27.Initialize("Detail");
            // 
            // cellcolumnManagerRow3column28
            // 
            this.cellcolumnManagerRow3column28.Initialize("Old");
            // 
            // cellcolumnManagerRow3column29
            // 
            this.cellcolumnManagerRow3column29.Initialize("New");
            // 
            // cellcolumnManagerRow3column31
            // 
            this.cellcolumnManagerRow3column31.Initialize("SubsystemType");
            // 
            // smartToolBar3
            // 
            this.smartToolBar3.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.hideMaNcheckTool,
            this.separatorTool5,
            this.markNormalCustomerComboBoxTool});
            this.smartToolBar3.Location = new System.Drawing.Point(0, 0);
            this.smartToolBar3.Name = "smartToolBar3";
            this.smartToolBar3.Size = new System.Drawing.Size(984, 26);
            this.smartToolBar3.TabIndex = 1;
            this.smartToolBar3.Text = "smartToolBar3";
            this.smartToolBar3.UIStyle = (Xceed.SmartUI.UIStyle.UIStyle)1;
            // 
            // hideMaNcheckTool
            // 
            this.hideMaNcheckTool.Checked = true;
            this.hideMaNcheckTool.Text = "Hide Systems w/ No Marked as Normal";
            this.hideMaNcheckTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.hideMaNcheckTool_Click);
            // 
            // markNormalCustomerComboBoxTool
            // 
            this.markNormalCustomerComboBoxTool.Text = "Customer:";
            this.markNormalCustomerComboBoxTool.Width = 250;
            this.markNormalCustomerComboBoxTool.SelectedItemChanged += new System.EventHandler(this.markNormalCustomerComboBoxTool_SelectedItemChanged);
            // 
            // tool1
            // 
            this.tool1.Image = ((System.Drawing.Image)(resources.GetObject("tool1.Image")));
            // 
            // labelTool3
            // 
            this.labelTool3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTool3.Text = "Marked as Normal";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageAlarms);
            this.tabControl1.Controls.Add(this.tabPageExclude);
            this.tabControl1.Controls.Add(this.tabPageNormal);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(992, 590);
            this.tabControl1.TabIndex = 2;
            // 
            // tabPageAlarms
            // 
            this.tabPageAlarms.Controls.Add(this.linkLabel2);
            this.tabPageAlarms.Controls.Add(this.gridControl1);
            this.tabPageAlarms.Controls.Add(this.smartToolBar1);
            this.tabPageAlarms.Location = new System.Drawing.Point(4, 22);
            this.tabPageAlarms.Name = "tabPageAlarms";
            this.tabPageAlarms.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageAlarms.Size = new System.Drawing.Size(984, 564);
            this.tabPageAlarms.TabIndex = 0;
            this.tabPageAlarms.Text = "Alarms";
            this.tabPageAlarms.UseVisualStyleBackColor = true;
            // 
            // linkLabel2
            // 
            this.linkLabel2.AutoSize = true;
            this.linkLabel2.Location = new System.Drawing.Point(939, 10);
            this.linkLabel2.Name = "linkLabel2";
            this.linkLabel2.Size = new System.Drawing.Size(29, 13);
            this.linkLabel2.TabIndex = 38;
            this.linkLabel2.TabStop = true;
            this.linkLabel2.Text = "Help";
            this.linkLabel2.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel2_LinkClicked);
            // 
            // tabPageExclude
            // 
            this.tabPageExclude.Controls.Add(this.linkLabel1);
            this.tabPageExclude.Controls.Add(this.gridControl2);
            this.tabPageExclude.Controls.Add(this.smartToolBar2);
            this.tabPageExclude.Location = new System.Drawing.Point(4, 22);
            this.tabPageExclude.Name = "tabPageExclude";
            this.tabPageExclude.Padding = new System.Windows.Forms.Padding(3);
            this.tabPageExclude.Size = new System.Drawing.Size(984, 564);
            this.tabPageExclude.TabIndex = 1;
            this.tabPageExclude.Text = "Exclusions";
            this.tabPageExclude.UseVisualStyleBackColor = true;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(939, 10);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(29, 13);
            this.linkLabel1.TabIndex = 38;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // tabPageNormal
            // 
            this.tabPageNormal.Controls.Add(this.linkLabel3);
            this.tabPageNormal.Controls.Add(this.gridControl3);
            this.tabPageNormal.Controls.Add(this.smartToolBar3);
            this.tabPageNormal.Location = new System.Drawing.Point(4, 22);
            this.tabPageNormal.Name = "tabPageNormal";
            this.tabPageNormal.Size = new System.Drawing.Size(984, 564);
            this.tabPageNormal.TabIndex = 2;
            this.tabPageNormal.Text = "Marked as Normal";
            this.tabPageNormal.UseVisualStyleBackColor = true;
            // 
            // linkLabel3
            // 
            this.linkLabel3.AutoSize = true;
            this.linkLabel3.Location = new System.Drawing.Point(939, 10);
            this.linkLabel3.Name = "linkLabel3";
            this.linkLabel3.Size = new System.Drawing.Size(29, 13);
            this.linkLabel3.TabIndex = 38;
            this.linkLabel3.TabStop = true;
            this.linkLabel3.Text = "Help";
            this.linkLabel3.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel3_LinkClicked);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.applyButton);
            this.panel1.Controls.Add(this.button2);
            this.panel1.Controls.Add(this.okButton);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 590);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(992, 33);
            this.panel1.TabIndex = 3;
            // 
            // applyButton
            // 
            this.applyButton.Location = new System.Drawing.Point(12, 5);
            this.applyButton.Name = "applyButton";
            this.applyButton.Size = new System.Drawing.Size(75, 23);
            this.applyButton.TabIndex = 2;
            this.applyButton.Text = "&Apply";
            this.applyButton.UseVisualStyleBackColor = true;
            this.applyButton.Click += new System.EventHandler(this.applyButton_Click);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(492, 5);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 23);
            this.button2.TabIndex = 1;
            this.button2.Text = "&Cancel";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // okButton
            // 
            this.okButton.Location = new System.Drawing.Point(411, 5);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = "&Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // labelTool4
            // 
            this.labelTool4.Text = "Limit to Customer:";
            // 
            // ManageAlarmsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(992, 623);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ManageAlarmsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Manage Alarms...";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ManageAlarmsForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartToolBar2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditor2.TemplateControl.DropDownControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditor2.TemplateControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditor1.TemplateControl.DropDownControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.comboBoxEditor1.TemplateControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartToolBar3)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.tabPageAlarms.ResumeLayout(false);
            this.tabPageAlarms.PerformLayout();
            this.tabPageExclude.ResumeLayout(false);
            this.tabPageExclude.PerformLayout();
            this.tabPageNormal.ResumeLayout(false);
            this.tabPageNormal.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
