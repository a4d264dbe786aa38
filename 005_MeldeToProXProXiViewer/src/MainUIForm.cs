/*
 * Holds the declared state of the main window class, a WinForms Form that also implements
 * IAlarmConsumer. The state is Xceed SmartUI menu, toolbar, tab strip and status bar items, Xceed
 * grid and chart controls, and WinForms panels, tab pages, browsers, dialogs and timers. It also
 * holds references to separate tool forms, three integer constants and one flag. Every field is an
 * instance member, so any member of the class can read or replace it, and the partial modifier
 * lets the class body be spread over several declarations. No method is declared here, so this
 * code fixes no call order, and each field stays null, or at its initializer, until something
 * assigns it.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Chart;
using Xceed.Chart.Core;
using Xceed.Chart.Utilities;
using System.Data;
using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.MenuBar;
using Xceed.SmartUI.Controls.ToolBar;
using Xceed.SmartUI.Controls.StatusBar;
using System.Threading;
using Microsoft.Win32;
using MeldeTo.ProX;
using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Db;
using Xceed.SmartUI.Controls.TabStrip;
using Xceed.SmartUI.Controls.TreeView;
using System.Drawing.Drawing2D;
using MeldeTo.ProX.ProXiViewer.Tools;
using Xceed.Editors;
using MeldeTo.ProX.ProXiViewer.Widgets;
using Xceed.SmartUI.Controls.OutlookShortcutBar;
using System.Timers;

namespace MeldeTo.ProX.ProXiViewer
{
	public partial class MainUIForm : System.Windows.Forms.Form, IAlarmConsumer
	{
		#region form setup

		/// <summary>
		/// Compile-time constant of 300; being const, it cannot be changed at run time, and every
		/// use in this class is replaced by the literal value.
		/// </summary>
		private const int MAX_TOOLTIP_SIZE = 300;
		/// <summary>
		/// Constant 1, private and const like its neighbours, so changing it needs a rebuild rather
		/// than a settings change.
		/// </summary>
		private const int RECONNECT_DELAY = 1;
        /// <summary>
        /// Constant 3, declared beside the reconnect value; its uses are not in this declaration
        /// block.
        /// </summary>
        private const int SUMMARYRELOAD_DELAY = 3;

		/// <summary>
		/// WinForms NotifyIcon, which puts an icon in the Windows notification area while it is
		/// visible; it owns an OS icon handle and should be disposed with the form.
		/// </summary>
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		/// <summary>
		/// Written as System.Windows.Forms.ContextMenu and MenuItem because
		/// Xceed.SmartUI.Controls.MenuBar is also imported and also has a MenuItem type, so the
		/// short name MenuItem would be ambiguous.
		/// </summary>
		private System.Windows.Forms.ContextMenu contextMenu1;
		private System.Windows.Forms.MenuItem ctxtMenuItem1;
		/// <summary>
		/// System.Drawing.Icon wraps an unmanaged icon handle and implements IDisposable, so each
		/// of the two icon fields holds a resource that lasts until it is disposed.
		/// </summary>
		private System.Drawing.Icon stdicon;
		private System.Drawing.Icon neweventicon;
		private OSColumnViewer gOSColumnViewer;
		private AlarmColumnViewer	gAlarmColumnViewer;
        private RemoteControlColumnViewer gRemoteControlColumnViewer;
		private IconSeverityViewer		gIconSeverityViewer;
		private ProXiConnector _pc;
		private Xceed.SmartUI.Controls.MenuBar.SmartMenuBar smartMenuBar1;
		private Xceed.SmartUI.Controls.ToolBar.SmartToolBar smartToolBar1;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool1;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool2;
		/// <summary>
		/// Qualified as Xceed.SmartUI.Controls.StatusBar.Panel because System.Windows.Forms.Panel
		/// is also in scope; the status bar panels and the layout panels further down are unrelated
		/// types with the same short name.
		/// </summary>
		private Xceed.SmartUI.Controls.StatusBar.Panel panel1;
		private Xceed.SmartUI.Controls.StatusBar.Panel panel2;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItem6;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem fileMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem importMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem connectMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem exitMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem exportMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem publishMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem insertMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem deleteMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem3;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem showMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem propertiesMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem allDevicesMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem4;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem filterNoneMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem filterByDeviceMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem filterByAlarmTimeMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem filterByAlarmTypeMenuItem;
		private Xceed.SmartUI.Controls.ToolBar.MenuTool menuTool1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem helpContentsMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem indexMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem helpSearchMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem6;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem helpPITMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem helpSupportMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem6;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem7;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem aboutMenuItem;
		/// <summary>
		/// SmartUI toolbar combo box tools, such as this one and the view and filter-limit tools
		/// below, hold the nine ComboBoxItem fields declared further on as their selectable entries
		/// once they are added.
		/// </summary>
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxTool filterComboBoxTool;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem filterMainMenuItemOBSOLETE;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem popupMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem8;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem selectColumnsMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem2;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem3;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem4;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem5;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem7;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem8;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem9;
		/// <summary>
		/// Nine toolbar ComboBoxItem fields, from comboBoxItem1 to comboBoxItem9, declared one
		/// after another; their text and their owning combo box are set wherever they are built.
		/// </summary>
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxItem comboBoxItem1;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxItem comboBoxItem2;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxItem comboBoxItem3;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxItem comboBoxItem4;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxItem comboBoxItem5;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxItem comboBoxItem6;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxItem comboBoxItem7;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxItem comboBoxItem8;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxItem comboBoxItem9;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxTool viewComboBoxTool;
		private Xceed.SmartUI.Controls.ToolBar.ComboBoxTool filterLimitComboBoxTool;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool findButton;
		private Xceed.SmartUI.Controls.ToolBar.TextBoxTool findTextBoxTool;
		private Xceed.SmartUI.Controls.ToolBar.Tool tool1;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool3;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool resetTool;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem viewMainMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem reportMainMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem editMainMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem saveMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem saveAsMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem9;
		/// <summary>
		/// WinForms SaveFileDialog; ShowDialog blocks until the user closes it, and its FileName is
		/// only meaningful when the result is OK.
		/// </summary>
		private System.Windows.Forms.SaveFileDialog saveFileDialog1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem refreshMenuItem;
		/// <summary>
		/// System.Timers.Timer raises Elapsed on a thread-pool thread unless its
		/// SynchronizingObject is set, so a handler that touches controls must marshal to the UI
		/// thread. The type is written in full because System.Timers, System.Threading and
		/// System.Windows.Forms are all imported and each has a Timer.
		/// </summary>
		private System.Timers.Timer timer1;
		private Xceed.SmartUI.Controls.StatusBar.SmartStatusBar smartStatusBar;
		private Xceed.SmartUI.Controls.StatusBar.Panel panel3;
		private Xceed.SmartUI.Controls.StatusBar.Panel panel4;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool4;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool clearCheckTool;
		/// <summary>
		/// WinForms TabControl; TabPage fields such as alarmListTabPage and patchingTabPage only
		/// show once they are added to some TabControl's TabPages collection.
		/// </summary>
		private System.Windows.Forms.TabControl tabControl1;
		/// <summary>
		/// Xceed grid control together with its group-by row, column manager row and data row
		/// fields; the rows and cells only take effect once they are attached to a grid.
		/// </summary>
		private Xceed.Grid.GridControl gridControl1;
		private Xceed.Grid.GroupByRow groupByRow1;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		/// <summary>
		/// Written as Xceed.Grid.DataRow because System.Data is also imported and has its own
		/// DataRow, so the short name would be ambiguous; the same applies to dataRow1 and
		/// dataRowTemplate3.
		/// </summary>
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem toolsMainMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem viewTrendMenuItem;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem systemCompareMenuItem;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem appCompareMenuItem;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool pauseCheckTool;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem17;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem18;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem10;
		private Xceed.Grid.GroupByRow groupByRow2;
		private Xceed.Grid.ColumnManagerRow columnManagerRow2;
		private Xceed.Grid.DataRow dataRowTemplate2;
		/// <summary>
		/// Separate Xceed grid control; each GridControl keeps its own rows, columns and template,
		/// so alarmGridControl, deferGridControl, gridControl1 and patchingGridControl do not share
		/// column fields.
		/// </summary>
		private Xceed.Grid.GridControl alarmGridControl;
		/// <summary>
		/// Column, ColumnManagerCell and DataCell fields in this run belong to a grid's column
		/// manager row and data row template; a cell field only affects the grid whose row it was
		/// added to.
		/// </summary>
		private Xceed.Grid.Column clientIDColumn;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column11;
		private Xceed.Grid.DataCell celldataRowTemplate2column11;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column12;
		private Xceed.Grid.DataCell celldataRowTemplate2column12;
		private Xceed.Grid.Column column4;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column4;
		private Xceed.Grid.DataCell celldataRowTemplate2column4;
		private Xceed.Grid.Column column6;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column6;
		private Xceed.Grid.DataCell celldataRowTemplate2column6;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem19;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem11;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem editMonTemplMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem groupClientsMenuItem;
		/// <summary>
		/// WinForms Panel, unlike the SmartUI status bar Panel fields above; the names panel1 to
		/// panel4 are status bar panels and panel5 onward are layout panels.
		/// </summary>
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel activeAlarmPanel;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Panel deferredAlarmPanel;
		private Xceed.Grid.GroupByRow groupByRow3;
		private Xceed.Grid.ColumnManagerRow columnManagerRow3;
		private Xceed.Grid.Column alarmAssignedColumn;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column2;
		private Xceed.Grid.DataCell celldataRowTemplate2column2;
		private Xceed.Grid.DataCell cellDataRowcolumn2;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column3;
		private Xceed.Grid.DataCell cellDataRowcolumn3;
		private Xceed.Grid.Column column5;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column5;
		private Xceed.Grid.DataCell cellDataRowcolumn5;
		private Xceed.Grid.Column column7;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column7;
		private Xceed.Grid.DataCell cellDataRowcolumn7;
		private Xceed.Grid.Column column8;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column8;
		private Xceed.Grid.DataCell cellDataRowcolumn8;
		private Xceed.Grid.Column column9;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column9;
		private Xceed.Grid.DataCell cellDataRowcolumn9;
		private Xceed.Grid.Column column10;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column10;
		private Xceed.Grid.DataCell cellDataRowcolumn10;
		private Xceed.Grid.Column SeverityCol;
		private Xceed.Grid.Column column3;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column31;
		private Xceed.Grid.DataCell cellDataRowcolumn31;
		private Xceed.Grid.GridControl deferGridControl;
		private System.Windows.Forms.TabPage alarmListTabPage;
		private System.Windows.Forms.Label numDeferredAlarmLabel;
		private System.Windows.Forms.Label numActiveAlarmLabel;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem12;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem configurePopupMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem schedulerMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem optionsMenuItem1;
		private System.Windows.Forms.TabPage sysGridTabPage;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem enableDeptAdminMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem13;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem14;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem setPwdMenuItem1;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem viewLogMenuItem;
		private System.Windows.Forms.Panel panel7;
		private System.Windows.Forms.Panel panel8;
		private System.Windows.Forms.Panel panel9;
		private System.Windows.Forms.Panel panel10;
		/// <summary>
		/// Layout container; WinForms docking lays out child controls in reverse z-order, so the
		/// order in which the spacer and content panels are added decides their placement.
		/// </summary>
		private System.Windows.Forms.Panel mainPanel;
		private Xceed.Grid.DataRow dataRow1;
		private System.Windows.Forms.Panel topSpacerPanel;
		private System.Windows.Forms.Panel leftSpacerPanel;
		/// <summary>
		/// SmartUI tab strip whose Tab fields (graphicalViewTab, gridViewTab, hierarchyViewTab,
		/// mapViewTab, summaryTab) are items of the strip, not WinForms TabPage controls; switching
		/// between them does not swap pages by itself.
		/// </summary>
		private Xceed.SmartUI.Controls.TabStrip.SmartTabStrip systemsTabStrip;
		private System.Windows.Forms.Panel graphicalViewPanel;
		private Xceed.SmartUI.Controls.TabStrip.Tab graphicalViewTab;
		private Xceed.SmartUI.Controls.TabStrip.Tab gridViewTab;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem15;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem dashBoardMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem21;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem22;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem groupLatMenuItem;
		private System.Windows.Forms.Panel systemInsetPanel;
		private System.Windows.Forms.Panel treeSelPanel;
		/// <summary>
		/// Typed as System.Windows.Forms.Panel despite its name, so code that uses it gets Panel
		/// members, not menu item members.
		/// </summary>
		private System.Windows.Forms.Panel refreshMenuItem1;
		/// <summary>
		/// Xceed.Editors buttons and the combo box below come from a different Xceed assembly than
		/// the SmartUI toolbar tools; they are ordinary controls placed in panels.
		/// </summary>
		private Xceed.Editors.WinButton treeSelExpWinButton;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcut1;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcut2;
		private Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut shortcut3;
		private Xceed.Editors.WinButton winButton1;
		private System.Windows.Forms.Panel panel12;
		private System.Windows.Forms.Panel panel13;
		private Xceed.Editors.WinButton winButton2;
		private System.Windows.Forms.Panel diagramViewPanel;
		private Xceed.SmartUI.Controls.TabStrip.Tab hierarchyViewTab;
		private Xceed.Editors.WinButton templateButton;
		private System.Windows.Forms.Panel panel14;
		private Xceed.Editors.WinComboBox diagramFilterWinComboBox;
		private Xceed.Editors.WinButton dropDownButton1;
		private System.Windows.Forms.Panel diagramFramePanel;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem perfAnalysisMenuItem;
		private Xceed.Grid.Column column2;
		private Xceed.Grid.DataCell celldataRowTemplate2column21;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column21;
		private Xceed.Grid.Column column11;
		private Xceed.Grid.DataCell celldataRow1column11;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column11;
		/// <summary>
		/// WinForms scroll bars are standalone controls; their Value stays between Minimum and
		/// Maximum minus LargeChange plus one when changed by the user, and their Scroll or
		/// ValueChanged events fire independently of any panel's own scrolling.
		/// </summary>
		private System.Windows.Forms.VScrollBar diagramVScrollBar;
		private System.Windows.Forms.HScrollBar diagramHScrollBar;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem popupMenuItem5;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem multiMetricGraphMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem procImpactGraphMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem16;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem multiUserImpactMenuItem1;
		private Xceed.Editors.WinButton treeSelCollapseWinButton;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool5;
		/// <summary>
		/// SmartUI CheckTool keeps a checked state on the toolbar, so it acts as a toggle rather
		/// than a one-shot button.
		/// </summary>
		private Xceed.SmartUI.Controls.ToolBar.CheckTool defaultViewCheckTool;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem markedAsNormalMenuItem;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem markedNormalListMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem notificationsMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem18;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem notificationRulesMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem20;
		private Xceed.SmartUI.Controls.ToolBar.Tool varLogoTool;
		private Xceed.SmartUI.Controls.ToolBar.MixedTool mixedTool1;
		private Xceed.SmartUI.Controls.ToolBar.Tool logoTool;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool checkTool1;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool6;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem onlineHelpMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem schedRepMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem19;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem manageUpdatesMenuItem1;
		/// <summary>
		/// WinForms CheckBox; setting Checked in code raises CheckedChanged just as a user click
		/// does.
		/// </summary>
		private System.Windows.Forms.CheckBox hideMarkedNormalCheckBox;
		/// <summary>
		/// Two separate WinForms ToolTip components, toolTip1 and toolTip2, each with its own delay
		/// and text settings per control.
		/// </summary>
		private System.Windows.Forms.ToolTip toolTip1;
		/// <summary>
		/// System.Windows.Forms.Timer raises Tick on the UI thread through the message loop, so its
		/// handlers can touch controls directly; the same holds for dashboardTimer, onLoadTimer and
		/// reconnectTimer.
		/// </summary>
		private System.Windows.Forms.Timer interfaceInitializeTimer;
		private Xceed.SmartUI.Controls.ToolBar.LabelTool labelTool1;
		/// <summary>
		/// Declared as a SmartUI status bar Panel, not a toolbar Tool, even though its name follows
		/// logoTool.
		/// </summary>
		private Xceed.SmartUI.Controls.StatusBar.Panel logoTool2;
		private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool7;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool topCheckTool;
		private System.Windows.Forms.ToolTip toolTip2;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem pubAppCompareMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem20;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem notPolicyMenuItem1;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem21;
		private Xceed.SmartUI.Controls.MenuBar.MainMenuItem settingsMainMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem23;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem gridMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem logicalMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem diagramMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem22;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem selectColumnsMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem editMonTemplMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem notPolicyMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem schedRepMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem23;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem accountsMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem manageUpdatesMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem24;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem24;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem showMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem markedNormalListMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem setPwdMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem25;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem optionsMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem procImpactGraphMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem multiUserImpactMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem multiMetricGraphMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem25;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem17;
		private System.Windows.Forms.Panel systemsPanel;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem defineAppMonMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem defineAppSeparatorMenuItem;
		private Xceed.SmartUI.Controls.TabStrip.Tab mapViewTab;
		private System.Windows.Forms.Panel mapViewPanel;
		private System.Windows.Forms.Panel mapViewInnerPanel;
		/// <summary>
		/// WinForms WebBrowser control; it loads pages asynchronously, so the document is only
		/// usable after DocumentCompleted fires.
		/// </summary>
		private System.Windows.Forms.WebBrowser mapWebBrowser;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem26;
		private System.Windows.Forms.Button mapRefreshButton;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem viewAppMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem defExtensionMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem26;
		private System.Windows.Forms.OpenFileDialog openFileDialog1;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem regExtMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem unregExtMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem extensionSeparatorMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem2;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem createGoldenServerMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem manageGoldenServerMenuItem;
		private Xceed.SmartUI.Controls.TabStrip.Tab summaryTab;
		/// <summary>
		/// FlowLayoutPanel arranges its child controls in order, wrapping by default, so the order
		/// in which elements are added sets their on-screen order.
		/// </summary>
		private System.Windows.Forms.FlowLayoutPanel summaryViewDashElemPanel;
		private System.Windows.Forms.Timer dashboardTimer;
		private System.Windows.Forms.Panel summaryViewPanel;
		private System.Windows.Forms.CheckBox lockDashBoardCheckBox;
		private System.Windows.Forms.Panel dashBoardTopPanel;
		private System.Windows.Forms.Label dashboardViewLabel;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem addNetworkDeviceMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem28;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem configAppFlowMenuItem;
		/// <summary>
		/// SmartTreeView resolves through the Xceed.SmartUI.Controls.TreeView using directive; the
		/// field name is used with its spelling as written.
		/// </summary>
		private SmartTreeView logicialViewSmartTreeView;
		/// <summary>
		/// WinForms SplitContainer has two fixed child panels, Panel1 and Panel2, and
		/// SplitterDistance must stay within the container's size minus the panel minimums.
		/// </summary>
		private System.Windows.Forms.SplitContainer logicalViewSplitContainer1;
		private System.Windows.Forms.Panel logicalViewDetailPanel;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem viewDashboardMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem bulkAssignMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem monTemplPopupMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem27;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem manageAlarmsMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemMonTemplates;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem28;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem29;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem27;
		/// <summary>
		/// The only public field in this block, so code outside the class can read or replace this
		/// image list.
		/// </summary>
		public ImageList imageList16;
		/// <summary>
		/// WinForms ImageList; the images are indexed by position or key, and all images share the
		/// list's ImageSize and color depth.
		/// </summary>
		private ImageList imageListSev;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemCopyCell;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemCopyRows;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem32;
		private ImageList imageList1212;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool activeAlarmsOnlyCheckTool;
		private Xceed.Grid.Column column12;
		private Xceed.Grid.DataCell celldataRowTemplate2column121;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column121;
		private Xceed.Grid.Column column13;
		private Xceed.Grid.DataCell celldataRow1column13;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column13;
		private Xceed.SmartUI.Controls.ToolBar.CheckTool groupByCustomerCheckTool;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem manageExtMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem networkConsoleSeparatorMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem networkConsoleMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem manageLegacyUpdatesMenuItem;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemRemoteCommand;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemConfigureRemoteCommand;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemManageBreakFix;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem5;
        private TabPage patchingTabPage;
        private System.Windows.Forms.Panel panel11;
        private TabPage remoteCmdTabPage;
        private WebBrowser webBrowser2;
        /// <summary>
        /// WinForms ToolStrip and its button and separator, a separate toolbar system from the
        /// SmartUI toolbar used elsewhere in the form.
        /// </summary>
        private ToolStrip toolStrip2;
        private ToolStripButton toolStripButtonRemoteCommandLogin;
        private ToolStripSeparator toolStripSeparator2;
        private Xceed.SmartUI.Controls.ToolBar.SeparatorTool separatorTool8;
        private Xceed.SmartUI.Controls.ToolBar.Tool expandAllTool;
        private Xceed.SmartUI.Controls.ToolBar.Tool collapseAllTool;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem30;
        private Xceed.SmartUI.Controls.MenuBar.MainMenuItem mainMenuItem1;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem31;
        private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem33;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem29;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem34;
		private System.Windows.Forms.Timer onLoadTimer;
		private System.Windows.Forms.Panel panelPatchingUpper;
		private Button patchesRefreshButton;
		private TextBox patchingFilterTextBox;
		private Label label1;
		private CheckBox patchesIgnoredCheckBox;
		private CheckBox patchesDeclinedCheckBox;
		private CheckBox patchesApprovedCheckBox;
		private CheckBox patchesNotReviewedCheckBox;
		private ComboBox patchingCustomerComboBox;
		private Label label2;
		private Button patchesClearButton;
		/// <summary>
		/// GridControl, DataCell, Column, GroupByRow and ColumnManagerRow appear here without
		/// qualification because Xceed.Grid is imported; only DataRow still needs its namespace.
		/// </summary>
		private GridControl patchingGridControl;
		private Xceed.Grid.DataRow dataRowTemplate3;
		private GroupByRow groupByRow4;
		private ColumnManagerRow columnManagerRow4;
		private Column column14;
		private DataCell celldataRowTemplate3column14;
		private ColumnManagerCell cellcolumnManagerRow4column14;
		private Column column15;
		private Column column16;
		private Column column17;
		private Column column18;
		private Column column19;
		private Column column20;
		private Column column21;
		private DataCell celldataRowTemplate3column15;
		private DataCell celldataRowTemplate3column16;
		private DataCell celldataRowTemplate3column17;
		private DataCell celldataRowTemplate3column18;
		private DataCell celldataRowTemplate3column19;
		private DataCell celldataRowTemplate3column20;
		private DataCell celldataRowTemplate3column21;
		private ColumnManagerCell cellcolumnManagerRow4column15;
		private ColumnManagerCell cellcolumnManagerRow4column16;
		private ColumnManagerCell cellcolumnManagerRow4column17;
		private ColumnManagerCell cellcolumnManagerRow4column18;
		private ColumnManagerCell cellcolumnManagerRow4column19;
		private ColumnManagerCell cellcolumnManagerRow4column20;
		private ColumnManagerCell cellcolumnManagerRow4column21;
		private GroupBox groupBox1;
		private Column column22;
		private DataCell celldataRowTemplate3column22;
		private ColumnManagerCell cellcolumnManagerRow4column22;
		private CheckBox patchingRequiredNoCheckBox;
		private CheckBox patchingRequiredYesCheckBox;
		/// <summary>
		/// Xceed chart control, written in full; it sits beside the patching grid and its filter
		/// check boxes.
		/// </summary>
		private Xceed.Chart.ChartControl patchingDetailChartControl;
		private Label patchingStatusLabel;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem popupMenuItem2;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemPendingRequiredPatchesByComputer;
		private CheckBox patchingKBArticlesCheckBox;
		private Button patchDeclineButton;
		private Button patchApproveButton;
		private Button patchIgnoreButton;
		private Column column23;
		private Column column24;
		private DataCell celldataRowTemplate3column23;
		private DataCell celldataRowTemplate3column24;
		private ColumnManagerCell cellcolumnManagerRow4column23;
		private ColumnManagerCell cellcolumnManagerRow4column24;
		private CheckBox patchingCriticalCheckBox;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem10;
		private Column column25;
		private DataCell celldataRowTemplate3column25;
		private ColumnManagerCell cellcolumnManagerRow4column25;
		private CheckBox patchingFailedCheckBox;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem11;
		private Xceed.SmartUI.Controls.ToolBar.TextBoxTool filterMainGridTextBoxTool;
		private Xceed.SmartUI.Controls.MenuBar.PopupMenuItem popupMenuItem3;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem12;
		private Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem separatorMenuItem30;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem managedScheduledReportMenuItem;
		private System.Windows.Forms.Timer reconnectTimer;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemCleanAndRefresh;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItem13;
		private Xceed.SmartUI.Controls.MenuBar.MenuItem menuItemRemoteControlQuickConnect;

		#region globals

		/// <summary>
		/// IContainer that holds non-visual components; disposing the container disposes each
		/// component added to it.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// References to separately shown tool forms; the explicit null initializers equal the
		/// default for reference fields, so each starts with no instance.
		/// </summary>
		private DashboardForm _dashboardTool = null;
		private GroupLatencyForm _groupLatTool = null;
		private IssueTickerForm _issuesTickerTool = null;
		private RadarForm _radarTool = null;
		private DeviceGraph _deviceGraph = null;
		/// <summary>
		/// A second TabControl reference, kept apart from tabControl1; two fields may point to the
		/// same control or to different ones depending on assignment.
		/// </summary>
		private TabControl _viewTabs;
		/// <summary>
		/// Column manager row reference held apart from the ones named columnManagerRow1 to
		/// columnManagerRow4.
		/// </summary>
		private ColumnManagerRow _columnManager;
		/// <summary>
		/// Xceed.PeldaVo is not among the imported namespaces, so these row types are written
		/// with their full names.
		/// </summary>
		private Xceed.PeldaVo.SlantLabelRow _slantRow;
        private Xceed.PeldaVo.MergedCellRow _mergedCellRow;
		/// <summary>
		/// Status bar panels created in code rather than listed with the earlier panel fields;
		/// ProgressPanel shows a progress value, and SpringPanel is the SmartUI panel type that
		/// stretches over the free width.
		/// </summary>
		private Xceed.SmartUI.Controls.StatusBar.ProgressPanel impactPanel;
		private Xceed.SmartUI.Controls.StatusBar.SpringPanel msgPanel;
		private Xceed.SmartUI.Controls.StatusBar.Panel datePanel;
		private Xceed.SmartUI.Controls.StatusBar.Panel impactMsgPanel;
		private Xceed.SmartUI.Controls.StatusBar.ProgressPanel progressPanel;
		private Xceed.SmartUI.Controls.StatusBar.Panel connectPanel;

		#endregion globals
		#endregion form setup
		#region Variables

	/// <summary>
	/// Flag that starts false, the same as the default for a bool field; it is a plain field with
	/// no volatile modifier or lock in this declaration.
	/// </summary>
	private bool _transferingData = false;

		#endregion Variables
	}
}
