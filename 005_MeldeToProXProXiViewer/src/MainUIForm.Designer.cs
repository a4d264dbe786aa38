namespace MeldeTo.ProX.ProXiViewer
{
	using Xceed.Chart;
	using Xceed.Grid;
	using Xceed.SmartUI.Controls.MenuBar;
	using Xceed.SmartUI.Controls.ToolBar;
	using Xceed.SmartUI.Controls.StatusBar;
	using Xceed.SmartUI.Controls.TabStrip;
	using Xceed.SmartUI.Controls.TreeView;
	using Xceed.SmartUI.Controls.OutlookShortcutBar;
    using System;
    using System.Drawing;
    using System.Timers;
    using System.Diagnostics;
    using System.Windows.Forms;
    using System.ComponentModel;
    using MeldeTo.ProX.ProXiViewer;

    using Xceed.Grid.Editors;
    using Xceed.Chart.Core;
    using System.IO;
    using System.Collections.Generic;

	public partial class MainUIForm : System.Windows.Forms.Form, MeldeTo.ProX.Common.Db.IAlarmConsumer
	{
        private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainUIForm));
            this.smartMenuBar1 = new Xceed.SmartUI.Controls.MenuBar.SmartMenuBar(this.components);
            this.fileMenuItem = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&File");
            this.connectMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Connect...");
            this.separatorMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.importMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Import...");
            this.saveMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Save");
            this.saveAsMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Save &As...");
            this.separatorMenuItem9 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.publishMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Pu&blish...");
            this.separatorMenuItem26 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.exitMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("E&xit");
            this.editMainMenuItem = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Edit");
            this.deleteMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Delete");
            this.separatorMenuItem3 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.groupClientsMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Fill Cells...");
            this.menuItemCopyCell = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Copy Cell to Clipboard");
            this.menuItemCopyRows = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Copy Selected Rows to Clipboard");
            this.separatorMenuItem11 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.propertiesMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Properties...");
            this.settingsMainMenuItem = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Settings");
            this.selectColumnsMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Manage Columns...");
            this.bulkAssignMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Mass Configure Monitoring...");
            this.menuItemMonTemplates = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Monitoring Templates...");
            this.separatorMenuItem17 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.addNetworkDeviceMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Add Network Device...");
            this.configAppFlowMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Configure Application Flow Monitoring...");
            this.separatorMenuItem28 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.manageAlarmsMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Manage Alarms...");
            this.notPolicyMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Notification Policies...");
            this.menuItem25 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Notification Rules...");
            this.schedRepMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Schedule Reports...");
            this.separatorMenuItem23 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.menuItem28 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Create Profile Snapshot...");
            this.menuItem29 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Manage Profile Snapshot...");
            this.separatorMenuItem27 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.defineAppMonMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Configure &Application Monitoring...");
            this.defineAppSeparatorMenuItem = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.accountsMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Accounts...");
            this.manageUpdatesMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Manage Updates...");
            this.manageLegacyUpdatesMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Manage Legacy (Pre 1.6) Updates...");
            this.setPwdMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Change My Password...");
            this.separatorMenuItem25 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.regExtMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Register Extension...");
            this.unregExtMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Unregister Extension...");
            this.manageExtMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Manage Extensions...");
            this.extensionSeparatorMenuItem = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.menuItemManageBreakFix = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Break/Fix Policy...");
            this.separatorMenuItem5 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.optionsMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Options...");
            this.viewMainMenuItem = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&View");
            this.gridMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Grid");
            this.logicalMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Logical");
            this.diagramMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Diagram");
            this.viewDashboardMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Dashboard");
            this.separatorMenuItem8 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.showMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Alarm &History...");
            this.markedNormalListMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Marked as Normal...");
            this.separatorMenuItem22 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.allDevicesMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&All Devices");
            this.popupMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Events");
            this.menuItem2 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Only Active Alarms");
            this.menuItem3 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Last 15 minutes");
            this.menuItem4 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Last 30 minutes");
            this.menuItem5 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Last hour");
            this.menuItem7 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Last 6 hours");
            this.menuItem8 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Last 12 hours");
            this.menuItem9 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Last 24 hours");
            this.separatorMenuItem24 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.menuItem23 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Refresh");
            this.menuItemCleanAndRefresh = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Clean and Refresh");
            this.toolsMainMenuItem = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Tools");
            this.menuItem24 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Show Issues...");
            this.menuItem26 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("View Metrics...");
            this.viewAppMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("View Application...");
            this.separatorMenuItem10 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.systemCompareMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("System Compare...");
            this.appCompareMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Application Compare...");
            this.pubAppCompareMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Published Application Compare...");
            this.viewLogMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Event Log Viewer...");
            this.separatorMenuItem20 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.viewTrendMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Trend Graph...");
            this.groupLatMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Distribution Graph...");
            this.separatorMenuItem16 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.procImpactGraphMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Process Impact Analysis...");
            this.multiUserImpactMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Multi-User Impact Analysis...");
            this.multiMetricGraphMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Multi-Metric Analysis...");
            this.menuItem17 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Baseline Compare...");
            this.menuItem18 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("System Deviation Chart...");
            this.dashBoardMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Overview Console...");
            this.menuItem21 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Issues Ticker...");
            this.menuItem22 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Alarm Radar...");
            this.configurePopupMenuItem = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Configure");
            this.enableDeptAdminMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Enable Admin...");
            this.separatorMenuItem13 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.schedulerMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Scheduled Tasks...");
            this.notificationRulesMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Notification Rules...");
            this.separatorMenuItem19 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.separatorMenuItem2 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.createGoldenServerMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Create Golden Server...");
            this.manageGoldenServerMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Manage Golden Servers...");
            this.menuItemRemoteControlQuickConnect = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Remote Control (Quick Connect)");
            this.menuItemRemoteCommand = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Remote Command...");
            this.menuItemConfigureRemoteCommand = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Configure Remote Command...");
            this.networkConsoleSeparatorMenuItem = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.networkConsoleMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Launch Network Console...");
            this.reportMainMenuItem = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Report");
            this.popupMenuItem2 = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Patching");
            this.menuItem10 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Critical Patches by Computer");
            this.menuItemPendingRequiredPatchesByComputer = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Pending KB Article Patches by Computer");
            this.menuItem11 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Failed Patches by Computer");
            this.popupMenuItem3 = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Inventory");
            this.menuItem12 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Computer Inventory");
            this.separatorMenuItem30 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.managedScheduledReportMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Manage Scheduled Reports...");
            this.mainMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Download");
            this.menuItem31 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Download Gateway Installer...");
            this.menuItem33 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Download Agent Installer...");
            this.separatorMenuItem29 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.menuItem34 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Download Explorer...");
            this.mainMenuItem6 = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Help");
            this.helpContentsMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Contents...");
            this.indexMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Index...");
            this.helpSearchMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Search...");
            this.onlineHelpMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Online Help...");
            this.separatorMenuItem6 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.menuItem13 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("ProactiveWatch User Forum");
            this.helpSupportMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("ProactiveWatch &Support...");
            this.helpPITMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&ProactiveWatch Website...");
            this.separatorMenuItem7 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.aboutMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&About ProactiveWatch Explorer");
            this.filterMainMenuItemOBSOLETE = new Xceed.SmartUI.Controls.MenuBar.MainMenuItem("&Filter");
            this.editMonTemplMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Monitoring Templates...");
            this.monTemplPopupMenuItem = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Monitoring Templates");
            this.refreshMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Refresh");
            this.insertMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Insert...");
            this.menuItem19 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Show Issues...");
            this.showMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Show Alarms...");
            this.editMonTemplMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Monitoring Templates...");
            this.markedNormalListMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Marked as Normal...");
            this.separatorMenuItem21 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.notPolicyMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Notification Policies...");
            this.separatorMenuItem18 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.selectColumnsMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Manage Columns...");
            this.separatorMenuItem15 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.popupMenuItem5 = new Xceed.SmartUI.Controls.MenuBar.PopupMenuItem("Analysis Tools");
            this.procImpactGraphMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Process Impact Analysis..");
            this.multiUserImpactMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Multi-User Impact Analysis...");
            this.multiMetricGraphMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Multi-Metric Analysis...");
            this.separatorMenuItem12 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.setPwdMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Change Password...");
            this.separatorMenuItem14 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.manageUpdatesMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Manage Updates...");
            this.optionsMenuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Options...");
            this.markedAsNormalMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Marked as Normal...");
            this.perfAnalysisMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Multi-Metric Analysis Graph...");
            this.exportMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&Export...");
            this.filterNoneMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("&None");
            this.filterByDeviceMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("By Device");
            this.filterByAlarmTimeMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("By Alarm Time");
            this.filterByAlarmTypeMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("By Alarm Type");
            this.smartToolBar1 = new Xceed.SmartUI.Controls.ToolBar.SmartToolBar(this.components);
            this.logoTool2 = new Xceed.SmartUI.Controls.StatusBar.Panel();
            this.separatorTool6 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.viewComboBoxTool = new Xceed.SmartUI.Controls.ToolBar.ComboBoxTool("Events");
            this.comboBoxItem3 = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("Only Active Alarms");
            this.comboBoxItem4 = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("Last 15 minutes");
            this.comboBoxItem5 = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("Last 30 minutes");
            this.comboBoxItem6 = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("Last hour");
            this.comboBoxItem7 = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("Last 6 hours");
            this.comboBoxItem8 = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("Last 12 hours");
            this.comboBoxItem9 = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("Last 24 hours");
            this.separatorTool1 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.filterComboBoxTool = new Xceed.SmartUI.Controls.ToolBar.ComboBoxTool("Filter");
            this.filterLimitComboBoxTool = new Xceed.SmartUI.Controls.ToolBar.ComboBoxTool();
            this.separatorTool2 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.findButton = new Xceed.SmartUI.Controls.ToolBar.CheckTool();
            this.filterMainGridTextBoxTool = new Xceed.SmartUI.Controls.ToolBar.TextBoxTool();
            this.separatorTool3 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.resetTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool();
            this.separatorTool4 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.pauseCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool();
            this.clearCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool("Clear");
            this.topCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool();
            this.activeAlarmsOnlyCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool();
            this.separatorTool5 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.groupByCustomerCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool();
            this.defaultViewCheckTool = new Xceed.SmartUI.Controls.ToolBar.CheckTool();
            this.separatorTool8 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.expandAllTool = new Xceed.SmartUI.Controls.ToolBar.Tool();
            this.collapseAllTool = new Xceed.SmartUI.Controls.ToolBar.Tool();
            this.separatorTool7 = new Xceed.SmartUI.Controls.ToolBar.SeparatorTool();
            this.comboBoxItem1 = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("All Devices");
            this.logoTool = new Xceed.SmartUI.Controls.ToolBar.Tool();
            this.findTextBoxTool = new Xceed.SmartUI.Controls.ToolBar.TextBoxTool("Find");
            this.panel1 = new Xceed.SmartUI.Controls.StatusBar.Panel();
            this.smartStatusBar = new Xceed.SmartUI.Controls.StatusBar.SmartStatusBar(this.components);
            this.panel2 = new Xceed.SmartUI.Controls.StatusBar.Panel();
            this.separatorMenuItem4 = new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem();
            this.menuTool1 = new Xceed.SmartUI.Controls.ToolBar.MenuTool("menuTool1");
            this.menuItem1 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("menuItem1");
            this.menuItem6 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("menuItem6");
            this.comboBoxItem2 = new Xceed.SmartUI.Controls.ToolBar.ComboBoxItem("comboBoxItem2");
            this.tool1 = new Xceed.SmartUI.Controls.ToolBar.Tool("tool1");
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.timer1 = new System.Timers.Timer();
            this.panel3 = new Xceed.SmartUI.Controls.StatusBar.Panel();
            this.panel4 = new Xceed.SmartUI.Controls.StatusBar.Panel("panel4");
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.sysGridTabPage = new System.Windows.Forms.TabPage();
            this.systemInsetPanel = new System.Windows.Forms.Panel();
            this.graphicalViewPanel = new System.Windows.Forms.Panel();
            this.refreshMenuItem1 = new System.Windows.Forms.Panel();
            this.logicalViewSplitContainer1 = new System.Windows.Forms.SplitContainer();
            this.logicialViewSmartTreeView = new Xceed.SmartUI.Controls.TreeView.SmartTreeView(this.components);
            this.logicalViewDetailPanel = new System.Windows.Forms.Panel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.panel13 = new System.Windows.Forms.Panel();
            this.templateButton = new Xceed.Editors.WinButton();
            this.winButton2 = new Xceed.Editors.WinButton();
            this.winButton1 = new Xceed.Editors.WinButton();
            this.treeSelPanel = new System.Windows.Forms.Panel();
            this.treeSelExpWinButton = new Xceed.Editors.WinButton();
            this.treeSelCollapseWinButton = new Xceed.Editors.WinButton();
            this.summaryViewPanel = new System.Windows.Forms.Panel();
            this.summaryViewDashElemPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.dashBoardTopPanel = new System.Windows.Forms.Panel();
            this.dashboardViewLabel = new System.Windows.Forms.Label();
            this.lockDashBoardCheckBox = new System.Windows.Forms.CheckBox();
            this.mapViewPanel = new System.Windows.Forms.Panel();
            this.mapViewInnerPanel = new System.Windows.Forms.Panel();
            this.mapRefreshButton = new System.Windows.Forms.Button();
            this.mapWebBrowser = new System.Windows.Forms.WebBrowser();
            this.systemsPanel = new System.Windows.Forms.Panel();
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.groupByRow1 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.diagramViewPanel = new System.Windows.Forms.Panel();
            this.diagramFramePanel = new System.Windows.Forms.Panel();
            this.diagramVScrollBar = new System.Windows.Forms.VScrollBar();
            this.diagramHScrollBar = new System.Windows.Forms.HScrollBar();
            this.panel14 = new System.Windows.Forms.Panel();
            this.diagramFilterWinComboBox = new Xceed.Editors.WinComboBox();
            this.dropDownButton1 = new Xceed.Editors.WinButton();
            this.systemsTabStrip = new Xceed.SmartUI.Controls.TabStrip.SmartTabStrip(this.components);
            this.hierarchyViewTab = new Xceed.SmartUI.Controls.TabStrip.Tab("Logical");
            this.graphicalViewTab = new Xceed.SmartUI.Controls.TabStrip.Tab("Diagram");
            this.gridViewTab = new Xceed.SmartUI.Controls.TabStrip.Tab("Grid");
            this.mapViewTab = new Xceed.SmartUI.Controls.TabStrip.Tab("Map");
            this.summaryTab = new Xceed.SmartUI.Controls.TabStrip.Tab("Dashboard");
            this.alarmListTabPage = new System.Windows.Forms.TabPage();
            this.deferredAlarmPanel = new System.Windows.Forms.Panel();
            this.deferGridControl = new Xceed.Grid.GridControl();
            this.SeverityCol = new Xceed.Grid.Column();
            this.column5 = new Xceed.Grid.Column();
            this.column7 = new Xceed.Grid.Column();
            this.column8 = new Xceed.Grid.Column();
            this.column9 = new Xceed.Grid.Column();
            this.column10 = new Xceed.Grid.Column();
            this.column3 = new Xceed.Grid.Column();
            this.column11 = new Xceed.Grid.Column();
            this.column13 = new Xceed.Grid.Column();
            this.dataRow1 = new Xceed.Grid.DataRow();
            this.celldataRow1column11 = new Xceed.Grid.DataCell();
            this.celldataRow1column13 = new Xceed.Grid.DataCell();
            this.groupByRow3 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow3 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow3column3 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column5 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column7 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column8 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column9 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column10 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column31 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column11 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column13 = new Xceed.Grid.ColumnManagerCell();
            this.panel6 = new System.Windows.Forms.Panel();
            this.numDeferredAlarmLabel = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.activeAlarmPanel = new System.Windows.Forms.Panel();
            this.alarmGridControl = new Xceed.Grid.GridControl();
            this.clientIDColumn = new Xceed.Grid.Column();
            this.column1 = new Xceed.Grid.Column();
            this.column4 = new Xceed.Grid.Column();
            this.column6 = new Xceed.Grid.Column();
            this.alarmAssignedColumn = new Xceed.Grid.Column();
            this.column2 = new Xceed.Grid.Column();
            this.column12 = new Xceed.Grid.Column();
            this.dataRowTemplate2 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate2column11 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column12 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column4 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column6 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column2 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column21 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate2column121 = new Xceed.Grid.DataCell();
            this.groupByRow2 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow2column11 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column12 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column4 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column6 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column2 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column21 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column121 = new Xceed.Grid.ColumnManagerCell();
            this.panel5 = new System.Windows.Forms.Panel();
            this.hideMarkedNormalCheckBox = new System.Windows.Forms.CheckBox();
            this.numActiveAlarmLabel = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.patchingTabPage = new System.Windows.Forms.TabPage();
            this.panel11 = new System.Windows.Forms.Panel();
            this.patchIgnoreButton = new System.Windows.Forms.Button();
            this.patchDeclineButton = new System.Windows.Forms.Button();
            this.patchApproveButton = new System.Windows.Forms.Button();
            this.patchingGridControl = new Xceed.Grid.GridControl();
            this.column14 = new Xceed.Grid.Column();
            this.column15 = new Xceed.Grid.Column();
            this.column16 = new Xceed.Grid.Column();
            this.column17 = new Xceed.Grid.Column();
            this.column18 = new Xceed.Grid.Column();
            this.column19 = new Xceed.Grid.Column();
            this.column20 = new Xceed.Grid.Column();
            this.column21 = new Xceed.Grid.Column();
            this.column22 = new Xceed.Grid.Column();
            this.column23 = new Xceed.Grid.Column();
            this.column24 = new Xceed.Grid.Column();
            this.column25 = new Xceed.Grid.Column();
            this.dataRowTemplate3 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate3column14 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column15 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column16 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column17 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column18 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column19 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column20 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column21 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column22 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column23 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column24 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate3column25 = new Xceed.Grid.DataCell();
            this.groupByRow4 = new Xceed.Grid.GroupByRow();
            this.columnManagerRow4 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow4column14 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column15 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column16 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column17 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column18 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column19 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column20 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column21 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column22 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column23 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column24 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow4column25 = new Xceed.Grid.ColumnManagerCell();
            this.panelPatchingUpper = new System.Windows.Forms.Panel();
            this.patchingDetailChartControl = new Xceed.Chart.ChartControl();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.patchingFailedCheckBox = new System.Windows.Forms.CheckBox();
            this.patchingCriticalCheckBox = new System.Windows.Forms.CheckBox();
            this.patchingKBArticlesCheckBox = new System.Windows.Forms.CheckBox();
            this.patchingStatusLabel = new System.Windows.Forms.Label();
            this.patchingRequiredNoCheckBox = new System.Windows.Forms.CheckBox();
            this.patchingRequiredYesCheckBox = new System.Windows.Forms.CheckBox();
            this.patchesRefreshButton = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.patchesIgnoredCheckBox = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.patchesDeclinedCheckBox = new System.Windows.Forms.CheckBox();
            this.patchingFilterTextBox = new System.Windows.Forms.TextBox();
            this.patchesApprovedCheckBox = new System.Windows.Forms.CheckBox();
            this.patchesNotReviewedCheckBox = new System.Windows.Forms.CheckBox();
            this.patchesClearButton = new System.Windows.Forms.Button();
            this.patchingCustomerComboBox = new System.Windows.Forms.ComboBox();
            this.remoteCmdTabPage = new System.Windows.Forms.TabPage();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.webBrowser2 = new System.Windows.Forms.WebBrowser();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonRemoteCommandLogin = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.cellDataRowcolumn2 = new Xceed.Grid.DataCell();
            this.cellDataRowcolumn3 = new Xceed.Grid.DataCell();
            this.cellDataRowcolumn5 = new Xceed.Grid.DataCell();
            this.cellDataRowcolumn7 = new Xceed.Grid.DataCell();
            this.cellDataRowcolumn8 = new Xceed.Grid.DataCell();
            this.cellDataRowcolumn9 = new Xceed.Grid.DataCell();
            this.cellDataRowcolumn10 = new Xceed.Grid.DataCell();
            this.cellDataRowcolumn31 = new Xceed.Grid.DataCell();
            this.panel7 = new System.Windows.Forms.Panel();
            this.leftSpacerPanel = new System.Windows.Forms.Panel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.topSpacerPanel = new System.Windows.Forms.Panel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.mainPanel = new System.Windows.Forms.Panel();
            this.shortcut1 = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Trend Graph");
            this.shortcut2 = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("System Compare");
            this.shortcut3 = new Xceed.SmartUI.Controls.OutlookShortcutBar.Shortcut("Application Compare");
            this.notificationsMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Notification Rules...");
            this.menuItem20 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("ProactiveWatch");
            this.mixedTool1 = new Xceed.SmartUI.Controls.ToolBar.MixedTool("mixedTool1");
            this.varLogoTool = new Xceed.SmartUI.Controls.ToolBar.Tool();
            this.checkTool1 = new Xceed.SmartUI.Controls.ToolBar.CheckTool("checkTool1");
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.interfaceInitializeTimer = new System.Windows.Forms.Timer(this.components);
            this.labelTool1 = new Xceed.SmartUI.Controls.ToolBar.LabelTool("labelTool1");
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.defExtensionMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Configure Extension...");
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.dashboardTimer = new System.Windows.Forms.Timer(this.components);
            this.menuItem27 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Monitoring Templates");
            this.imageList16 = new System.Windows.Forms.ImageList(this.components);
            this.imageListSev = new System.Windows.Forms.ImageList(this.components);
            this.menuItem32 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Copy ");
            this.imageList1212 = new System.Windows.Forms.ImageList(this.components);
            this.menuItem30 = new Xceed.SmartUI.Controls.MenuBar.MenuItem("Refresh All");
            this.onLoadTimer = new System.Windows.Forms.Timer(this.components);
            this.reconnectTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.smartMenuBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartStatusBar)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer1)).BeginInit();
            this.tabControl1.SuspendLayout();
            this.sysGridTabPage.SuspendLayout();
            this.systemInsetPanel.SuspendLayout();
            this.graphicalViewPanel.SuspendLayout();
            this.refreshMenuItem1.SuspendLayout();
            this.logicalViewSplitContainer1.Panel1.SuspendLayout();
            this.logicalViewSplitContainer1.Panel2.SuspendLayout();
            this.logicalViewSplitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.logicialViewSmartTreeView)).BeginInit();
            this.panel12.SuspendLayout();
            this.panel13.SuspendLayout();
            this.treeSelPanel.SuspendLayout();
            this.summaryViewPanel.SuspendLayout();
            this.dashBoardTopPanel.SuspendLayout();
            this.mapViewPanel.SuspendLayout();
            this.mapViewInnerPanel.SuspendLayout();
            this.systemsPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.diagramViewPanel.SuspendLayout();
            this.diagramFramePanel.SuspendLayout();
            this.panel14.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.diagramFilterWinComboBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.diagramFilterWinComboBox.DropDownControl)).BeginInit();
            this.diagramFilterWinComboBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.systemsTabStrip)).BeginInit();
            this.alarmListTabPage.SuspendLayout();
            this.deferredAlarmPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.deferGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow3)).BeginInit();
            this.panel6.SuspendLayout();
            this.activeAlarmPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.alarmGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).BeginInit();
            this.panel5.SuspendLayout();
            this.patchingTabPage.SuspendLayout();
            this.panel11.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.patchingGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow4)).BeginInit();
            this.panelPatchingUpper.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.remoteCmdTabPage.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel8.SuspendLayout();
            this.mainPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // smartMenuBar1
            // 
            this.smartMenuBar1.Cursor = System.Windows.Forms.Cursors.Default;
            this.smartMenuBar1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.smartMenuBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.fileMenuItem,
            this.editMainMenuItem,
            this.settingsMainMenuItem,
            this.viewMainMenuItem,
            this.toolsMainMenuItem,
            this.reportMainMenuItem,
            this.mainMenuItem1,
            this.mainMenuItem6});
            this.smartMenuBar1.Location = new System.Drawing.Point(0, 0);
            this.smartMenuBar1.Name = "smartMenuBar1";
            this.smartMenuBar1.Size = new System.Drawing.Size(1213, 26);
            this.smartMenuBar1.TabIndex = 0;
            this.smartMenuBar1.Text = "smartMenuBar1";
            this.smartMenuBar1.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2007;
            // 
            // fileMenuItem
            // 
            this.fileMenuItem.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.connectMenuItem,
            this.separatorMenuItem1,
            this.importMenuItem,
            this.saveMenuItem,
            this.saveAsMenuItem,
            this.separatorMenuItem9,
            this.publishMenuItem,
            this.separatorMenuItem26,
            this.exitMenuItem});
            this.fileMenuItem.Text = "&File";
            this.fileMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.fileMenuItem_Click);
            // 
            // connectMenuItem
            // 
            this.connectMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("connectMenuItem.Image")));
            this.connectMenuItem.Text = "&Connect...";
            this.connectMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.connectMenuItem_Click);
            // 
            // importMenuItem
            // 
            this.importMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("importMenuItem.Image")));
            this.importMenuItem.Text = "&Import...";
            this.importMenuItem.Visible = false;
            this.importMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.importMenuItem_Click);
            // 
            // saveMenuItem
            // 
            this.saveMenuItem.Enabled = false;
            this.saveMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.saveMenuItem.Text = "&Save";
            this.saveMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.saveMenuItem_Click);
            // 
            // saveAsMenuItem
            // 
            this.saveAsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("saveAsMenuItem.Image")));
            this.saveAsMenuItem.Text = "Save &As...";
            this.saveAsMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.saveAsMenuItem_Click);
            // 
            // publishMenuItem
            // 
            this.publishMenuItem.Text = "Pu&blish...";
            this.publishMenuItem.Visible = false;
            this.publishMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.publishMenuItem_Click);
            // 
            // separatorMenuItem26
            // 
            this.separatorMenuItem26.Visible = false;
            // 
            // exitMenuItem
            // 
            this.exitMenuItem.Text = "E&xit";
            this.exitMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.exitMenuItem_Click);
            // 
            // editMainMenuItem
            // 
            this.editMainMenuItem.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.deleteMenuItem,
            this.separatorMenuItem3,
            this.groupClientsMenuItem,
            this.menuItemCopyCell,
            this.menuItemCopyRows,
            this.separatorMenuItem11,
            this.propertiesMenuItem});
            this.editMainMenuItem.Text = "&Edit";
            // 
            // deleteMenuItem
            // 
            this.deleteMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("deleteMenuItem.Image")));
            this.deleteMenuItem.Shortcut = System.Windows.Forms.Shortcut.CtrlDel;
            this.deleteMenuItem.Text = "&Delete";
            this.deleteMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.deleteMenuItem_Click);
            // 
            // groupClientsMenuItem
            // 
            this.groupClientsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("groupClientsMenuItem.Image")));
            this.groupClientsMenuItem.Text = "Fill Cells...";
            this.groupClientsMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.groupClientsMenuItem_Click);
            // 
            // menuItemCopyCell
            // 
            this.menuItemCopyCell.Shortcut = System.Windows.Forms.Shortcut.CtrlC;
            this.menuItemCopyCell.Text = "Copy Cell to Clipboard";
            this.menuItemCopyCell.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCopyCell_Click);
            // 
            // menuItemCopyRows
            // 
            this.menuItemCopyRows.Text = "Copy Selected Rows to Clipboard";
            this.menuItemCopyRows.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCopyRows_Click);
            // 
            // propertiesMenuItem
            // 
            this.propertiesMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("propertiesMenuItem.Image")));
            this.propertiesMenuItem.Shortcut = System.Windows.Forms.Shortcut.F2;
            this.propertiesMenuItem.Text = "&Properties...";
            this.propertiesMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.propertiesMenuItem_Click);
            // 
            // settingsMainMenuItem
            // 
            this.settingsMainMenuItem.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.selectColumnsMenuItem,
            this.bulkAssignMenuItem,
            this.menuItemMonTemplates,
            this.separatorMenuItem17,
            this.addNetworkDeviceMenuItem,
            this.configAppFlowMenuItem,
            this.separatorMenuItem28,
            this.manageAlarmsMenuItem,
            this.notPolicyMenuItem,
            this.menuItem25,
            this.schedRepMenuItem,
            this.separatorMenuItem23,
            this.menuItem28,
            this.menuItem29,
            this.separatorMenuItem27,
            this.defineAppMonMenuItem,
            this.defineAppSeparatorMenuItem,
            this.accountsMenuItem,
            this.manageUpdatesMenuItem,
            this.manageLegacyUpdatesMenuItem,
            this.setPwdMenuItem,
            this.separatorMenuItem25,
            this.regExtMenuItem,
            this.unregExtMenuItem,
            this.manageExtMenuItem,
            this.extensionSeparatorMenuItem,
            this.menuItemManageBreakFix,
            this.separatorMenuItem5,
            this.optionsMenuItem});
            this.settingsMainMenuItem.Text = "&Settings";
            this.settingsMainMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.settingsMainMenuItem_Click);
            // 
            // selectColumnsMenuItem
            // 
            this.selectColumnsMenuItem.Text = "Manage Columns...";
            this.selectColumnsMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.selectColumnsMenuItem_Click);
            // 
            // bulkAssignMenuItem
            // 
            this.bulkAssignMenuItem.Text = "Mass Configure Monitoring...";
            this.bulkAssignMenuItem.Visible = false;
            this.bulkAssignMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.bulkAssignMenuItem_Click);
            // 
            // menuItemMonTemplates
            // 
            this.menuItemMonTemplates.Text = "Monitoring Templates...";
            this.menuItemMonTemplates.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemMonTemplates_Click);
            // 
            // addNetworkDeviceMenuItem
            // 
            this.addNetworkDeviceMenuItem.Text = "Add Network Device...";
            this.addNetworkDeviceMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.addNetworkDeviceMenuItem_Click);
            // 
            // configAppFlowMenuItem
            // 
            this.configAppFlowMenuItem.Text = "Configure Application Flow Monitoring...";
            this.configAppFlowMenuItem.Visible = false;
            this.configAppFlowMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.configAppFlowMenuItem_Click);
            // 
            // manageAlarmsMenuItem
            // 
            this.manageAlarmsMenuItem.Text = "&Manage Alarms...";
            this.manageAlarmsMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.manageAlarmsMenuItem_Click);
            // 
            // notPolicyMenuItem
            // 
            this.notPolicyMenuItem.Enabled = false;
            this.notPolicyMenuItem.Text = "&Notification Policies...";
            this.notPolicyMenuItem.Visible = false;
            // 
            // menuItem25
            // 
            this.menuItem25.Image = ((System.Drawing.Image)(resources.GetObject("menuItem25.Image")));
            this.menuItem25.Text = "Notification Rules...";
            this.menuItem25.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.notificationRulesMenuItem_Click);
            // 
            // schedRepMenuItem
            // 
            this.schedRepMenuItem.Enabled = false;
            this.schedRepMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("schedRepMenuItem.Image")));
            this.schedRepMenuItem.Text = "Schedule Reports...";
            this.schedRepMenuItem.Visible = false;
            this.schedRepMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.schedRepMenuItem_Click);
            // 
            // menuItem28
            // 
            this.menuItem28.Text = "Create Profile Snapshot...";
            this.menuItem28.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.createGoldenServerMenuItem_Click);
            // 
            // menuItem29
            // 
            this.menuItem29.Text = "Manage Profile Snapshot...";
            this.menuItem29.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.manageGoldenServerMenuItem_Click);
            // 
            // defineAppMonMenuItem
            // 
            this.defineAppMonMenuItem.Text = "Configure &Application Monitoring...";
            this.defineAppMonMenuItem.Visible = false;
            this.defineAppMonMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.defineAppMonMenuItem_Click);
            // 
            // defineAppSeparatorMenuItem
            // 
            this.defineAppSeparatorMenuItem.Visible = false;
            // 
            // accountsMenuItem
            // 
            this.accountsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("accountsMenuItem.Image")));
            this.accountsMenuItem.Text = "Accounts...";
            this.accountsMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.accountsMenuItem_Click);
            // 
            // manageUpdatesMenuItem
            // 
            this.manageUpdatesMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("manageUpdatesMenuItem.Image")));
            this.manageUpdatesMenuItem.Text = "Manage Updates...";
            this.manageUpdatesMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.manageUpdatesMenuItem_Click);
            // 
            // manageLegacyUpdatesMenuItem
            // 
            this.manageLegacyUpdatesMenuItem.ForeColor = System.Drawing.Color.DimGray;
            this.manageLegacyUpdatesMenuItem.Text = "Manage Legacy (Pre 1.6) Updates...";
            this.manageLegacyUpdatesMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.manageLegacyUpdatesMenuItem_Click);
            // 
            // setPwdMenuItem
            // 
            this.setPwdMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("setPwdMenuItem.Image")));
            this.setPwdMenuItem.Text = "Change My Password...";
            this.setPwdMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.setPwdMenuItem_Click);
            // 
            // regExtMenuItem
            // 
            this.regExtMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("regExtMenuItem.Image")));
            this.regExtMenuItem.Text = "Register Extension...";
            this.regExtMenuItem.Visible = false;
            this.regExtMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.registerExtensionMenuItem_Click);
            // 
            // unregExtMenuItem
            // 
            this.unregExtMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("unregExtMenuItem.Image")));
            this.unregExtMenuItem.Text = "Unregister Extension...";
            this.unregExtMenuItem.Visible = false;
            this.unregExtMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.unregExtensionMenuItem_Click);
            // 
            // manageExtMenuItem
            // 
            this.manageExtMenuItem.Text = "Manage Extensions...";
            this.manageExtMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.manageExtMenuItem_Click);
            // 
            // menuItemManageBreakFix
            // 
            this.menuItemManageBreakFix.Image = ((System.Drawing.Image)(resources.GetObject("menuItemManageBreakFix.Image")));
            this.menuItemManageBreakFix.Text = "Break/Fix Policy...";
            this.menuItemManageBreakFix.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemManageBreakFix_Click);
            // 
            // optionsMenuItem
            // 
            this.optionsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("optionsMenuItem.Image")));
            this.optionsMenuItem.Text = "Options...";
            this.optionsMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.optionsMenuItem_Click);
            // 
            // viewMainMenuItem
            // 
            this.viewMainMenuItem.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.gridMenuItem,
            this.logicalMenuItem,
            this.diagramMenuItem,
            this.viewDashboardMenuItem,
            this.separatorMenuItem8,
            this.showMenuItem,
            this.markedNormalListMenuItem,
            this.separatorMenuItem22,
            this.allDevicesMenuItem,
            this.popupMenuItem1,
            this.separatorMenuItem24,
            this.menuItem23,
            this.menuItemCleanAndRefresh});
            this.viewMainMenuItem.Text = "&View";
            // 
            // gridMenuItem
            // 
            this.gridMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("gridMenuItem.Image")));
            this.gridMenuItem.Text = "&Grid";
            this.gridMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.gridMenuItem_Click);
            // 
            // logicalMenuItem
            // 
            this.logicalMenuItem.Text = "&Logical";
            this.logicalMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.logicalMenuItem_Click);
            // 
            // diagramMenuItem
            // 
            this.diagramMenuItem.Text = "&Diagram";
            this.diagramMenuItem.Visible = false;
            this.diagramMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.diagramMenuItem_Click);
            // 
            // viewDashboardMenuItem
            // 
            this.viewDashboardMenuItem.Text = "&Dashboard";
            this.viewDashboardMenuItem.Visible = false;
            this.viewDashboardMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.viewDashboardMenuItem_Click);
            // 
            // showMenuItem
            // 
            this.showMenuItem.Shortcut = System.Windows.Forms.Shortcut.F8;
            this.showMenuItem.Text = "Alarm &History...";
            this.showMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.showMenuItem_Click);
            // 
            // markedNormalListMenuItem
            // 
            this.markedNormalListMenuItem.Text = "Marked as Normal...";
            this.markedNormalListMenuItem.Visible = false;
            this.markedNormalListMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.markedAsNormalMenuItem_Click);
            // 
            // allDevicesMenuItem
            // 
            this.allDevicesMenuItem.Enabled = false;
            this.allDevicesMenuItem.Text = "&All Devices";
            this.allDevicesMenuItem.Visible = false;
            this.allDevicesMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.allDevicesMenuItem_Click);
            // 
            // popupMenuItem1
            // 
            this.popupMenuItem1.Image = ((System.Drawing.Image)(resources.GetObject("popupMenuItem1.Image")));
            this.popupMenuItem1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.menuItem2,
            this.menuItem3,
            this.menuItem4,
            this.menuItem5,
            this.menuItem7,
            this.menuItem8,
            this.menuItem9});
            this.popupMenuItem1.Text = "Events";
            // 
            // menuItem2
            // 
            this.menuItem2.Text = "Only Active Alarms";
            this.menuItem2.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem2_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Text = "Last 15 minutes";
            this.menuItem3.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem3_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Text = "Last 30 minutes";
            this.menuItem4.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem4_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Text = "Last hour";
            this.menuItem5.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem5_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Text = "Last 6 hours";
            this.menuItem7.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem7_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Text = "Last 12 hours";
            this.menuItem8.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem8_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Text = "Last 24 hours";
            this.menuItem9.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem9_Click);
            // 
            // menuItem23
            // 
            this.menuItem23.Image = ((System.Drawing.Image)(resources.GetObject("menuItem23.Image")));
            this.menuItem23.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.menuItem23.Text = "&Refresh";
            this.menuItem23.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.refreshMenuItem_Click);
            // 
            // menuItemCleanAndRefresh
            // 
            this.menuItemCleanAndRefresh.Shortcut = System.Windows.Forms.Shortcut.CtrlF5;
            this.menuItemCleanAndRefresh.Text = "Clean and Refresh";
            this.menuItemCleanAndRefresh.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemCleanAndRefresh_Click);
            // 
            // toolsMainMenuItem
            // 
            this.toolsMainMenuItem.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.menuItem24,
            this.menuItem26,
            this.viewAppMenuItem,
            this.separatorMenuItem10,
            this.systemCompareMenuItem,
            this.appCompareMenuItem,
            this.pubAppCompareMenuItem,
            this.viewLogMenuItem,
            this.separatorMenuItem20,
            this.viewTrendMenuItem,
            this.groupLatMenuItem,
            this.separatorMenuItem16,
            this.procImpactGraphMenuItem,
            this.multiUserImpactMenuItem,
            this.multiMetricGraphMenuItem,
            this.menuItem17,
            this.menuItem18,
            this.dashBoardMenuItem,
            this.menuItem21,
            this.menuItem22,
            this.configurePopupMenuItem,
            this.separatorMenuItem2,
            this.createGoldenServerMenuItem,
            this.manageGoldenServerMenuItem,
            this.menuItemRemoteControlQuickConnect,
            this.menuItemRemoteCommand,
            this.menuItemConfigureRemoteCommand,
            this.networkConsoleSeparatorMenuItem,
            this.networkConsoleMenuItem});
            this.toolsMainMenuItem.Text = "&Tools";
            // 
            // menuItem24
            // 
            this.menuItem24.Shortcut = System.Windows.Forms.Shortcut.F7;
            this.menuItem24.Text = "Show Issues...";
            this.menuItem24.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem19_Click);
            // 
            // menuItem26
            // 
            this.menuItem26.Shortcut = System.Windows.Forms.Shortcut.F12;
            this.menuItem26.Text = "View Metrics...";
            this.menuItem26.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem26_Click);
            // 
            // viewAppMenuItem
            // 
            this.viewAppMenuItem.Text = "View Application...";
            this.viewAppMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.viewAppMenuItem_Click);
            // 
            // systemCompareMenuItem
            // 
            this.systemCompareMenuItem.Shortcut = System.Windows.Forms.Shortcut.F10;
            this.systemCompareMenuItem.Text = "System Compare...";
            this.systemCompareMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.systemCompareMenuItem_Click);
            // 
            // appCompareMenuItem
            // 
            this.appCompareMenuItem.Shortcut = System.Windows.Forms.Shortcut.F11;
            this.appCompareMenuItem.Text = "Application Compare...";
            this.appCompareMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.appCompareMenuItem_Click);
            // 
            // pubAppCompareMenuItem
            // 
            this.pubAppCompareMenuItem.Text = "Published Application Compare...";
            this.pubAppCompareMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.pubAppCompareMenuItem_Click);
            // 
            // viewLogMenuItem
            // 
            this.viewLogMenuItem.Text = "Event Log Viewer...";
            this.viewLogMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.viewLogMenuItem_Click);
            // 
            // viewTrendMenuItem
            // 
            this.viewTrendMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("viewTrendMenuItem.Image")));
            this.viewTrendMenuItem.Shortcut = System.Windows.Forms.Shortcut.F9;
            this.viewTrendMenuItem.Text = "Trend Graph...";
            this.viewTrendMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.viewTrendMenuItem_Click);
            // 
            // groupLatMenuItem
            // 
            this.groupLatMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("groupLatMenuItem.Image")));
            this.groupLatMenuItem.Text = "Distribution Graph...";
            this.groupLatMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem23_Click);
            // 
            // procImpactGraphMenuItem
            // 
            this.procImpactGraphMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("procImpactGraphMenuItem.Image")));
            this.procImpactGraphMenuItem.Text = "Process Impact Analysis...";
            this.procImpactGraphMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.procImpactGraphMenuItem_Click);
            // 
            // multiUserImpactMenuItem
            // 
            this.multiUserImpactMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("multiUserImpactMenuItem.Image")));
            this.multiUserImpactMenuItem.Text = "Multi-User Impact Analysis...";
            this.multiUserImpactMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.multiUserImpactMenuItem_Click);
            // 
            // multiMetricGraphMenuItem
            // 
            this.multiMetricGraphMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("multiMetricGraphMenuItem.Image")));
            this.multiMetricGraphMenuItem.Text = "Multi-Metric Analysis...";
            this.multiMetricGraphMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.perfAnalysisMenuItem_Click);
            // 
            // menuItem17
            // 
            this.menuItem17.Text = "Baseline Compare...";
            this.menuItem17.Visible = false;
            // 
            // menuItem18
            // 
            this.menuItem18.Text = "System Deviation Chart...";
            this.menuItem18.Visible = false;
            // 
            // dashBoardMenuItem
            // 
            this.dashBoardMenuItem.Text = "Overview Console...";
            this.dashBoardMenuItem.Visible = false;
            this.dashBoardMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem20_Click);
            // 
            // menuItem21
            // 
            this.menuItem21.Text = "Issues Ticker...";
            this.menuItem21.Visible = false;
            this.menuItem21.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem21_Click);
            // 
            // menuItem22
            // 
            this.menuItem22.Text = "Alarm Radar...";
            this.menuItem22.Visible = false;
            this.menuItem22.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem22_Click);
            // 
            // configurePopupMenuItem
            // 
            this.configurePopupMenuItem.Enabled = false;
            this.configurePopupMenuItem.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.enableDeptAdminMenuItem,
            this.separatorMenuItem13,
            this.schedulerMenuItem,
            this.notificationRulesMenuItem,
            this.separatorMenuItem19});
            this.configurePopupMenuItem.Text = "Configure";
            this.configurePopupMenuItem.Visible = false;
            // 
            // enableDeptAdminMenuItem
            // 
            this.enableDeptAdminMenuItem.Text = "Enable Admin...";
            this.enableDeptAdminMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.enableDeptAdminMenuItem_Click);
            // 
            // schedulerMenuItem
            // 
            this.schedulerMenuItem.Enabled = false;
            this.schedulerMenuItem.Text = "Scheduled Tasks...";
            this.schedulerMenuItem.Visible = false;
            this.schedulerMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.schedulerMenuItem_Click);
            // 
            // notificationRulesMenuItem
            // 
            this.notificationRulesMenuItem.Enabled = false;
            this.notificationRulesMenuItem.Text = "Notification Rules...";
            this.notificationRulesMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.notificationRulesMenuItem_Click);
            // 
            // createGoldenServerMenuItem
            // 
            this.createGoldenServerMenuItem.Text = "Create Golden Server...";
            this.createGoldenServerMenuItem.Visible = false;
            this.createGoldenServerMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.createGoldenServerMenuItem_Click);
            // 
            // manageGoldenServerMenuItem
            // 
            this.manageGoldenServerMenuItem.Text = "Manage Golden Servers...";
            this.manageGoldenServerMenuItem.Visible = false;
            this.manageGoldenServerMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.manageGoldenServerMenuItem_Click);
            // 
            // menuItemRemoteControlQuickConnect
            // 
            this.menuItemRemoteControlQuickConnect.Shortcut = System.Windows.Forms.Shortcut.F6;
            this.menuItemRemoteControlQuickConnect.Text = "Remote Control (Quick Connect)";
            this.menuItemRemoteControlQuickConnect.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRemoteControlQuickConnect_Click);
            // 
            // menuItemRemoteCommand
            // 
            this.menuItemRemoteCommand.Shortcut = System.Windows.Forms.Shortcut.F3;
            this.menuItemRemoteCommand.Text = "Remote Command...";
            this.menuItemRemoteCommand.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemRemoteCommand_Click);
            // 
            // menuItemConfigureRemoteCommand
            // 
            this.menuItemConfigureRemoteCommand.Shortcut = System.Windows.Forms.Shortcut.F4;
            this.menuItemConfigureRemoteCommand.Text = "Configure Remote Command...";
            this.menuItemConfigureRemoteCommand.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemConfigureRemoteCommand_Click);
            // 
            // networkConsoleSeparatorMenuItem
            // 
            this.networkConsoleSeparatorMenuItem.Visible = false;
            // 
            // networkConsoleMenuItem
            // 
            this.networkConsoleMenuItem.Text = "Launch Network Console...";
            this.networkConsoleMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.networkConsoleMenuItem_Click);
            // 
            // reportMainMenuItem
            // 
            this.reportMainMenuItem.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.popupMenuItem2,
            this.popupMenuItem3,
            this.separatorMenuItem30,
            this.managedScheduledReportMenuItem});
            this.reportMainMenuItem.Text = "&Report";
            // 
            // popupMenuItem2
            // 
            this.popupMenuItem2.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.menuItem10,
            this.menuItemPendingRequiredPatchesByComputer,
            this.menuItem11});
            this.popupMenuItem2.Text = "Patching";
            // 
            // menuItem10
            // 
            this.menuItem10.Text = "Critical Patches by Computer";
            this.menuItem10.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem10_Click);
            // 
            // menuItemPendingRequiredPatchesByComputer
            // 
            this.menuItemPendingRequiredPatchesByComputer.Text = "Pending KB Article Patches by Computer";
            this.menuItemPendingRequiredPatchesByComputer.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItemPendingRequiredPatchesByComputer_Click);
            // 
            // menuItem11
            // 
            this.menuItem11.Text = "Failed Patches by Computer";
            this.menuItem11.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem11_Click);
            // 
            // popupMenuItem3
            // 
            this.popupMenuItem3.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.menuItem12});
            this.popupMenuItem3.Text = "Inventory";
            // 
            // menuItem12
            // 
            this.menuItem12.Text = "Computer Inventory";
            this.menuItem12.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem12_Click);
            // 
            // managedScheduledReportMenuItem
            // 
            this.managedScheduledReportMenuItem.Text = "Manage Scheduled Reports...";
            this.managedScheduledReportMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.managedScheduledReportMenuItem_Click);
            // 
            // mainMenuItem1
            // 
            this.mainMenuItem1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.menuItem31,
            this.menuItem33,
            this.separatorMenuItem29,
            this.menuItem34});
            this.mainMenuItem1.Text = "&Download";
            // 
            // menuItem31
            // 
            this.menuItem31.Text = "Download Gateway Installer...";
            this.menuItem31.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem31_Click);
            // 
            // menuItem33
            // 
            this.menuItem33.Text = "Download Agent Installer...";
            this.menuItem33.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem33_Click);
            // 
            // menuItem34
            // 
            this.menuItem34.Text = "Download Explorer...";
            this.menuItem34.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem34_Click);
            // 
            // mainMenuItem6
            // 
            this.mainMenuItem6.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.helpContentsMenuItem,
            this.indexMenuItem,
            this.helpSearchMenuItem,
            this.onlineHelpMenuItem,
            this.separatorMenuItem6,
            this.menuItem13,
            this.helpSupportMenuItem,
            this.helpPITMenuItem,
            this.separatorMenuItem7,
            this.aboutMenuItem});
            this.mainMenuItem6.Text = "&Help";
            // 
            // helpContentsMenuItem
            // 
            this.helpContentsMenuItem.Enabled = false;
            this.helpContentsMenuItem.Shortcut = System.Windows.Forms.Shortcut.F1;
            this.helpContentsMenuItem.Text = "&Contents...";
            this.helpContentsMenuItem.Visible = false;
            // 
            // indexMenuItem
            // 
            this.indexMenuItem.Enabled = false;
            this.indexMenuItem.Text = "&Index...";
            this.indexMenuItem.Visible = false;
            // 
            // helpSearchMenuItem
            // 
            this.helpSearchMenuItem.Enabled = false;
            this.helpSearchMenuItem.Text = "&Search...";
            this.helpSearchMenuItem.Visible = false;
            // 
            // onlineHelpMenuItem
            // 
            this.onlineHelpMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("onlineHelpMenuItem.Image")));
            this.onlineHelpMenuItem.Text = "&Online Help...";
            this.onlineHelpMenuItem.Visible = false;
            this.onlineHelpMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.onlineHelpMenuItem_Click);
            // 
            // separatorMenuItem6
            // 
            this.separatorMenuItem6.Visible = false;
            // 
            // menuItem13
            // 
            this.menuItem13.Text = "ProactiveWatch User Forum";
            this.menuItem13.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem13_Click);
            // 
            // helpSupportMenuItem
            // 
            this.helpSupportMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpSupportMenuItem.Image")));
            this.helpSupportMenuItem.Text = "ProactiveWatch &Support...";
            this.helpSupportMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.helpSupportMenuItem_Click);
            // 
            // helpPITMenuItem
            // 
            this.helpPITMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("helpPITMenuItem.Image")));
            this.helpPITMenuItem.Text = "&ProactiveWatch Website...";
            this.helpPITMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.helpPITMenuItem_Click);
            // 
            // aboutMenuItem
            // 
            this.aboutMenuItem.Text = "&About ProactiveWatch Explorer";
            this.aboutMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.aboutMenuItem_Click);
            // 
            // filterMainMenuItemOBSOLETE
            // 
            this.filterMainMenuItemOBSOLETE.Text = "&Filter";
            this.filterMainMenuItemOBSOLETE.Visible = false;
            // 
            // editMonTemplMenuItem
            // 
            this.editMonTemplMenuItem.Text = "Monitoring Templates...";
            // 
            // monTemplPopupMenuItem
            // 
            this.monTemplPopupMenuItem.Text = "Monitoring Templates";
            // 
            // refreshMenuItem
            // 
            this.refreshMenuItem.Shortcut = System.Windows.Forms.Shortcut.F5;
            this.refreshMenuItem.Text = "&Refresh";
            this.refreshMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.refreshMenuItem_Click);
            // 
            // insertMenuItem
            // 
            this.insertMenuItem.Enabled = false;
            this.insertMenuItem.Shortcut = System.Windows.Forms.Shortcut.Ins;
            this.insertMenuItem.Text = "&Insert...";
            this.insertMenuItem.Visible = false;
            this.insertMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.insertMenuItem_Click);
            // 
            // menuItem19
            // 
            this.menuItem19.Shortcut = System.Windows.Forms.Shortcut.F7;
            this.menuItem19.Text = "Show Issues...";
            this.menuItem19.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem19_Click);
            // 
            // showMenuItem1
            // 
            this.showMenuItem1.Shortcut = System.Windows.Forms.Shortcut.F8;
            this.showMenuItem1.Text = "&Show Alarms...";
            this.showMenuItem1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.showMenuItem_Click);
            // 
            // editMonTemplMenuItem1
            // 
            this.editMonTemplMenuItem1.Text = "Monitoring Templates...";
            // 
            // markedNormalListMenuItem1
            // 
            this.markedNormalListMenuItem1.Text = "Marked as Normal...";
            this.markedNormalListMenuItem1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.markedAsNormalMenuItem_Click);
            // 
            // notPolicyMenuItem1
            // 
            this.notPolicyMenuItem1.Text = "&Notification Policies...";
            // 
            // selectColumnsMenuItem1
            // 
            this.selectColumnsMenuItem1.Text = "Manage Columns...";
            this.selectColumnsMenuItem1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.selectColumnsMenuItem_Click);
            // 
            // popupMenuItem5
            // 
            this.popupMenuItem5.Text = "Analysis Tools";
            // 
            // procImpactGraphMenuItem1
            // 
            this.procImpactGraphMenuItem1.Text = "Process Impact Analysis..";
            this.procImpactGraphMenuItem1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.procImpactGraphMenuItem_Click);
            // 
            // multiUserImpactMenuItem1
            // 
            this.multiUserImpactMenuItem1.Text = "Multi-User Impact Analysis...";
            this.multiUserImpactMenuItem1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.multiUserImpactMenuItem_Click);
            // 
            // multiMetricGraphMenuItem1
            // 
            this.multiMetricGraphMenuItem1.Text = "Multi-Metric Analysis...";
            this.multiMetricGraphMenuItem1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.perfAnalysisMenuItem_Click);
            // 
            // setPwdMenuItem1
            // 
            this.setPwdMenuItem1.Text = "Change Password...";
            this.setPwdMenuItem1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.setPwdMenuItem_Click);
            // 
            // manageUpdatesMenuItem1
            // 
            this.manageUpdatesMenuItem1.Enabled = false;
            this.manageUpdatesMenuItem1.Text = "Manage Updates...";
            this.manageUpdatesMenuItem1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.manageUpdatesMenuItem_Click);
            // 
            // optionsMenuItem1
            // 
            this.optionsMenuItem1.Text = "Options...";
            this.optionsMenuItem1.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.optionsMenuItem_Click);
            // 
            // markedAsNormalMenuItem
            // 
            this.markedAsNormalMenuItem.Text = "Marked as Normal...";
            // 
            // perfAnalysisMenuItem
            // 
            this.perfAnalysisMenuItem.Text = "Multi-Metric Analysis Graph...";
            this.perfAnalysisMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.perfAnalysisMenuItem_Click);
            // 
            // exportMenuItem
            // 
            this.exportMenuItem.Text = "&Export...";
            this.exportMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.exportMenuItem_Click);
            // 
            // filterNoneMenuItem
            // 
            this.filterNoneMenuItem.Text = "&None";
            // 
            // filterByDeviceMenuItem
            // 
            this.filterByDeviceMenuItem.Text = "By Device";
            // 
            // filterByAlarmTimeMenuItem
            // 
            this.filterByAlarmTimeMenuItem.Text = "By Alarm Time";
            // 
            // filterByAlarmTypeMenuItem
            // 
            this.filterByAlarmTypeMenuItem.Text = "By Alarm Type";
            // 
            // smartToolBar1
            // 
            this.smartToolBar1.BackColor = System.Drawing.SystemColors.Control;
            this.smartToolBar1.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.logoTool2,
            this.separatorTool6,
            this.viewComboBoxTool,
            this.separatorTool1,
            this.filterComboBoxTool,
            this.filterLimitComboBoxTool,
            this.separatorTool2,
            this.findButton,
            this.filterMainGridTextBoxTool,
            this.separatorTool3,
            this.resetTool,
            this.separatorTool4,
            this.pauseCheckTool,
            this.clearCheckTool,
            this.topCheckTool,
            this.activeAlarmsOnlyCheckTool,
            this.separatorTool5,
            this.groupByCustomerCheckTool,
            this.defaultViewCheckTool,
            this.separatorTool8,
            this.expandAllTool,
            this.collapseAllTool});
            this.smartToolBar1.Location = new System.Drawing.Point(0, 26);
            this.smartToolBar1.Name = "smartToolBar1";
            this.smartToolBar1.Size = new System.Drawing.Size(1213, 31);
            this.smartToolBar1.TabIndex = 2;
            this.smartToolBar1.Text = "smartToolBar1";
            this.smartToolBar1.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2007;
            this.smartToolBar1.Paint += new System.Windows.Forms.PaintEventHandler(this.smartToolBar1_Paint);
            // 
            // logoTool2
            // 
            this.logoTool2.BackColor = System.Drawing.Color.White;
            this.logoTool2.BorderColor = System.Drawing.Color.White;
            this.logoTool2.FitHeightToLayout = false;
            this.logoTool2.Image = ((System.Drawing.Image)(resources.GetObject("logoTool2.Image")));
            // 
            // viewComboBoxTool
            // 
            this.viewComboBoxTool.Image = ((System.Drawing.Image)(resources.GetObject("viewComboBoxTool.Image")));
            this.viewComboBoxTool.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.comboBoxItem3,
            this.comboBoxItem4,
            this.comboBoxItem5,
            this.comboBoxItem6,
            this.comboBoxItem7,
            this.comboBoxItem8,
            this.comboBoxItem9});
            this.viewComboBoxTool.Text = "Events";
            this.viewComboBoxTool.Width = 175;
            this.viewComboBoxTool.SelectedItemChanged += new System.EventHandler(this.viewComboBoxTool_SelectedItemChanged);
            // 
            // comboBoxItem3
            // 
            this.comboBoxItem3.Text = "Only Active Alarms";
            // 
            // comboBoxItem4
            // 
            this.comboBoxItem4.Text = "Last 15 minutes";
            // 
            // comboBoxItem5
            // 
            this.comboBoxItem5.Text = "Last 30 minutes";
            // 
            // comboBoxItem6
            // 
            this.comboBoxItem6.Text = "Last hour";
            // 
            // comboBoxItem7
            // 
            this.comboBoxItem7.Text = "Last 6 hours";
            // 
            // comboBoxItem8
            // 
            this.comboBoxItem8.Text = "Last 12 hours";
            // 
            // comboBoxItem9
            // 
            this.comboBoxItem9.Text = "Last 24 hours";
            // 
            // filterComboBoxTool
            // 
            this.filterComboBoxTool.Text = "Filter";
            this.filterComboBoxTool.Width = 170;
            this.filterComboBoxTool.SelectedItemChanged += new System.EventHandler(this.filterComboBoxTool_SelectedItemChanged);
            // 
            // filterLimitComboBoxTool
            // 
            this.filterLimitComboBoxTool.Width = 130;
            this.filterLimitComboBoxTool.SelectedItemChanged += new System.EventHandler(this.filterLimitComboBoxTool_SelectedItemChanged);
            // 
            // findButton
            // 
            this.findButton.Image = ((System.Drawing.Image)(resources.GetObject("findButton.Image")));
            this.findButton.ToolTipText = "Find";
            this.findButton.CheckedChanged += new System.EventHandler(this.findButton_CheckedChanged);
            this.findButton.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.findButton_Click);
            // 
            // filterMainGridTextBoxTool
            // 
            this.filterMainGridTextBoxTool.ToolTipText = "Find Computer";
            // 
            // resetTool
            // 
            this.resetTool.Image = ((System.Drawing.Image)(resources.GetObject("resetTool.Image")));
            this.resetTool.CheckedChanged += new System.EventHandler(this.resetTool_CheckedChanged);
            this.resetTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.resetTool_Click);
            // 
            // pauseCheckTool
            // 
            this.pauseCheckTool.Image = ((System.Drawing.Image)(resources.GetObject("pauseCheckTool.Image")));
            this.pauseCheckTool.CheckedChanged += new System.EventHandler(this.pauseCheckTool_CheckedChanged);
            this.pauseCheckTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.pauseCheckTool_Click);
            // 
            // clearCheckTool
            // 
            this.clearCheckTool.Text = "Clear";
            this.clearCheckTool.Visible = false;
            this.clearCheckTool.CheckedChanged += new System.EventHandler(this.clearCheckTool_CheckedChanged);
            this.clearCheckTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.clearCheckTool_Click);
            // 
            // topCheckTool
            // 
            this.topCheckTool.Image = global::MeldeTo.ProX.ProXiViewer.Resource1.Arrow__3_;
            this.topCheckTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.topCheckTool_Click);
            // 
            // activeAlarmsOnlyCheckTool
            // 
            this.activeAlarmsOnlyCheckTool.Image = global::MeldeTo.ProX.ProXiViewer.Resource1.InformationIcon;
            this.activeAlarmsOnlyCheckTool.CheckedChanged += new System.EventHandler(this.activeAlarmsOnlyCheckTool_CheckedChanged);
            // 
            // groupByCustomerCheckTool
            // 
            this.groupByCustomerCheckTool.Checked = true;
            this.groupByCustomerCheckTool.Image = ((System.Drawing.Image)(resources.GetObject("groupByCustomerCheckTool.Image")));
            this.groupByCustomerCheckTool.ToolTipText = "Group By Customer";
            this.groupByCustomerCheckTool.CheckedChanged += new System.EventHandler(this.groupByCustomerCheckTool_CheckedChanged);
            // 
            // defaultViewCheckTool
            // 
            this.defaultViewCheckTool.Image = ((System.Drawing.Image)(resources.GetObject("defaultViewCheckTool.Image")));
            this.defaultViewCheckTool.CheckedChanged += new System.EventHandler(this.defaultViewCheckTool_CheckedChanged);
            this.defaultViewCheckTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.defaultViewCheckTool_Click);
            // 
            // expandAllTool
            // 
            this.expandAllTool.Image = ((System.Drawing.Image)(resources.GetObject("expandAllTool.Image")));
            this.expandAllTool.ToolTipText = "Expand All";
            this.expandAllTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.expandAllTool_Click);
            // 
            // collapseAllTool
            // 
            this.collapseAllTool.Image = ((System.Drawing.Image)(resources.GetObject("collapseAllTool.Image")));
            this.collapseAllTool.ToolTipText = "Collapse All";
            this.collapseAllTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.collapseAllTool_Click);
            // 
            // comboBoxItem1
            // 
            this.comboBoxItem1.Text = "All Devices";
            // 
            // logoTool
            // 
            this.logoTool.Image = ((System.Drawing.Image)(resources.GetObject("logoTool.Image")));
            this.logoTool.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.tool2_Click);
            // 
            // findTextBoxTool
            // 
            this.findTextBoxTool.Text = "Find";
            // 
            // smartStatusBar
            // 
            this.smartStatusBar.Location = new System.Drawing.Point(0, 700);
            this.smartStatusBar.Name = "smartStatusBar";
            this.smartStatusBar.Size = new System.Drawing.Size(1213, 23);
            this.smartStatusBar.TabIndex = 4;
            this.smartStatusBar.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Office2007;
            // 
            // menuTool1
            // 
            this.menuTool1.Text = "menuTool1";
            // 
            // menuItem1
            // 
            this.menuItem1.Text = "menuItem1";
            // 
            // menuItem6
            // 
            this.menuItem6.Text = "menuItem6";
            // 
            // comboBoxItem2
            // 
            this.comboBoxItem2.Text = "comboBoxItem2";
            // 
            // tool1
            // 
            this.tool1.Text = "tool1";
            // 
            // timer1
            // 
            this.timer1.Interval = 5000;
            this.timer1.SynchronizingObject = this;
            this.timer1.Elapsed += new System.Timers.ElapsedEventHandler(this.timer1_Elapsed);
            // 
            // panel3
            // 
            this.panel3.FitWidthToLayout = true;
            // 
            // panel4
            // 
            this.panel4.Text = "panel4";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.sysGridTabPage);
            this.tabControl1.Controls.Add(this.alarmListTabPage);
            this.tabControl1.Controls.Add(this.patchingTabPage);
            this.tabControl1.Controls.Add(this.remoteCmdTabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Enabled = false;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(1197, 625);
            this.tabControl1.TabIndex = 5;
            this.tabControl1.Resize += new System.EventHandler(this.tabControl1_Resize);
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // sysGridTabPage
            // 
            this.sysGridTabPage.Controls.Add(this.systemInsetPanel);
            this.sysGridTabPage.Controls.Add(this.systemsTabStrip);
            this.sysGridTabPage.Location = new System.Drawing.Point(4, 22);
            this.sysGridTabPage.Name = "sysGridTabPage";
            this.sysGridTabPage.Size = new System.Drawing.Size(1189, 599);
            this.sysGridTabPage.TabIndex = 1;
            this.sysGridTabPage.Text = "Views";
            this.sysGridTabPage.UseVisualStyleBackColor = true;
            // 
            // systemInsetPanel
            // 
            this.systemInsetPanel.Controls.Add(this.graphicalViewPanel);
            this.systemInsetPanel.Controls.Add(this.summaryViewPanel);
            this.systemInsetPanel.Controls.Add(this.mapViewPanel);
            this.systemInsetPanel.Controls.Add(this.systemsPanel);
            this.systemInsetPanel.Controls.Add(this.diagramViewPanel);
            this.systemInsetPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.systemInsetPanel.Location = new System.Drawing.Point(0, 0);
            this.systemInsetPanel.Name = "systemInsetPanel";
            this.systemInsetPanel.Size = new System.Drawing.Size(1189, 578);
            this.systemInsetPanel.TabIndex = 3;
            // 
            // graphicalViewPanel
            // 
            this.graphicalViewPanel.BackColor = System.Drawing.SystemColors.Control;
            this.graphicalViewPanel.Controls.Add(this.refreshMenuItem1);
            this.graphicalViewPanel.Controls.Add(this.panel12);
            this.graphicalViewPanel.Location = new System.Drawing.Point(88, 32);
            this.graphicalViewPanel.Name = "graphicalViewPanel";
            this.graphicalViewPanel.Size = new System.Drawing.Size(608, 336);
            this.graphicalViewPanel.TabIndex = 2;
            this.graphicalViewPanel.Visible = false;
            // 
            // refreshMenuItem1
            // 
            this.refreshMenuItem1.BackColor = System.Drawing.Color.FloralWhite;
            this.refreshMenuItem1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.refreshMenuItem1.Controls.Add(this.logicalViewSplitContainer1);
            this.refreshMenuItem1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.refreshMenuItem1.Location = new System.Drawing.Point(0, 32);
            this.refreshMenuItem1.Name = "refreshMenuItem1";
            this.refreshMenuItem1.Size = new System.Drawing.Size(608, 304);
            this.refreshMenuItem1.TabIndex = 1;
            this.refreshMenuItem1.Paint += new System.Windows.Forms.PaintEventHandler(this.diagramPanel_Paint);
            this.refreshMenuItem1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.diagramPanel_MouseClick);
            // 
            // logicalViewSplitContainer1
            // 
            this.logicalViewSplitContainer1.BackColor = System.Drawing.SystemColors.Control;
            this.logicalViewSplitContainer1.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.logicalViewSplitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logicalViewSplitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.logicalViewSplitContainer1.Location = new System.Drawing.Point(0, 0);
            this.logicalViewSplitContainer1.Name = "logicalViewSplitContainer1";
            // 
            // logicalViewSplitContainer1.Panel1
            // 
            this.logicalViewSplitContainer1.Panel1.Controls.Add(this.logicialViewSmartTreeView);
            this.logicalViewSplitContainer1.Panel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            // 
            // logicalViewSplitContainer1.Panel2
            // 
            this.logicalViewSplitContainer1.Panel2.Controls.Add(this.logicalViewDetailPanel);
            this.logicalViewSplitContainer1.Panel2.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.logicalViewSplitContainer1.Size = new System.Drawing.Size(606, 302);
            this.logicalViewSplitContainer1.SplitterDistance = 250;
            this.logicalViewSplitContainer1.TabIndex = 1;
            // 
            // logicialViewSmartTreeView
            // 
            this.logicialViewSmartTreeView.BackColor = System.Drawing.Color.FloralWhite;
            this.logicialViewSmartTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logicialViewSmartTreeView.Location = new System.Drawing.Point(0, 0);
            this.logicialViewSmartTreeView.Name = "logicialViewSmartTreeView";
            this.logicialViewSmartTreeView.Size = new System.Drawing.Size(246, 298);
            this.logicialViewSmartTreeView.TabIndex = 0;
            this.logicialViewSmartTreeView.Text = "logicialViewSmartTreeView";
            this.logicialViewSmartTreeView.UIStyle = Xceed.SmartUI.UIStyle.UIStyle.Table;
            this.logicialViewSmartTreeView.Click += new System.EventHandler(this.logicialViewSmartTreeView_Click);
            // 
            // logicalViewDetailPanel
            // 
            this.logicalViewDetailPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logicalViewDetailPanel.Location = new System.Drawing.Point(0, 0);
            this.logicalViewDetailPanel.Name = "logicalViewDetailPanel";
            this.logicalViewDetailPanel.Size = new System.Drawing.Size(348, 298);
            this.logicalViewDetailPanel.TabIndex = 0;
            // 
            // panel12
            // 
            this.panel12.Controls.Add(this.panel13);
            this.panel12.Controls.Add(this.treeSelPanel);
            this.panel12.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel12.Location = new System.Drawing.Point(0, 0);
            this.panel12.Name = "panel12";
            this.panel12.Size = new System.Drawing.Size(608, 32);
            this.panel12.TabIndex = 2;
            // 
            // panel13
            // 
            this.panel13.Controls.Add(this.templateButton);
            this.panel13.Controls.Add(this.winButton2);
            this.panel13.Controls.Add(this.winButton1);
            this.panel13.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel13.Location = new System.Drawing.Point(365, 0);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(243, 32);
            this.panel13.TabIndex = 0;
            // 
            // templateButton
            // 
            this.templateButton.Location = new System.Drawing.Point(157, 8);
            this.templateButton.Name = "templateButton";
            this.templateButton.Size = new System.Drawing.Size(71, 16);
            this.templateButton.TabIndex = 3;
            this.templateButton.Text = "Templates...";
            this.templateButton.Click += new System.EventHandler(this.templateButton_Click);
            // 
            // winButton2
            // 
            this.winButton2.Location = new System.Drawing.Point(15, 8);
            this.winButton2.Name = "winButton2";
            this.winButton2.Size = new System.Drawing.Size(56, 16);
            this.winButton2.TabIndex = 2;
            this.winButton2.Text = "Refresh";
            this.winButton2.Click += new System.EventHandler(this.winButton2_Click);
            // 
            // winButton1
            // 
            this.winButton1.BackgroundImageAlignment = System.Drawing.ContentAlignment.MiddleLeft;
            this.winButton1.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.Rectangle, Xceed.Editors.ButtonImageType.Clear);
            this.winButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.winButton1.Location = new System.Drawing.Point(82, 8);
            this.winButton1.Name = "winButton1";
            this.winButton1.Size = new System.Drawing.Size(64, 16);
            this.winButton1.TabIndex = 1;
            this.winButton1.Text = "Clear";
            this.winButton1.Click += new System.EventHandler(this.winButton1_Click);
            // 
            // treeSelPanel
            // 
            this.treeSelPanel.Controls.Add(this.treeSelExpWinButton);
            this.treeSelPanel.Controls.Add(this.treeSelCollapseWinButton);
            this.treeSelPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeSelPanel.Location = new System.Drawing.Point(0, 0);
            this.treeSelPanel.Name = "treeSelPanel";
            this.treeSelPanel.Size = new System.Drawing.Size(608, 32);
            this.treeSelPanel.TabIndex = 0;
            // 
            // treeSelExpWinButton
            // 
            this.treeSelExpWinButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.Rectangle, Xceed.Editors.ButtonImageType.ExpandAll);
            this.treeSelExpWinButton.Location = new System.Drawing.Point(24, 8);
            this.treeSelExpWinButton.Name = "treeSelExpWinButton";
            this.treeSelExpWinButton.Size = new System.Drawing.Size(16, 16);
            this.treeSelExpWinButton.TabIndex = 0;
            this.treeSelExpWinButton.Click += new System.EventHandler(this.treeSelExpWinButton_Click);
            // 
            // treeSelCollapseWinButton
            // 
            this.treeSelCollapseWinButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.Rectangle, Xceed.Editors.ButtonImageType.CollapseAll);
            this.treeSelCollapseWinButton.Location = new System.Drawing.Point(8, 8);
            this.treeSelCollapseWinButton.Name = "treeSelCollapseWinButton";
            this.treeSelCollapseWinButton.Size = new System.Drawing.Size(16, 16);
            this.treeSelCollapseWinButton.TabIndex = 1;
            this.treeSelCollapseWinButton.Click += new System.EventHandler(this.treeSelCollapseWinButton_Click);
            // 
            // summaryViewPanel
            // 
            this.summaryViewPanel.Controls.Add(this.summaryViewDashElemPanel);
            this.summaryViewPanel.Controls.Add(this.dashBoardTopPanel);
            this.summaryViewPanel.Location = new System.Drawing.Point(560, 405);
            this.summaryViewPanel.Name = "summaryViewPanel";
            this.summaryViewPanel.Size = new System.Drawing.Size(200, 100);
            this.summaryViewPanel.TabIndex = 7;
            // 
            // summaryViewDashElemPanel
            // 
            this.summaryViewDashElemPanel.AutoScroll = true;
            this.summaryViewDashElemPanel.BackColor = System.Drawing.Color.Black;
            this.summaryViewDashElemPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryViewDashElemPanel.Location = new System.Drawing.Point(0, 23);
            this.summaryViewDashElemPanel.Name = "summaryViewDashElemPanel";
            this.summaryViewDashElemPanel.Size = new System.Drawing.Size(200, 77);
            this.summaryViewDashElemPanel.TabIndex = 6;
            // 
            // dashBoardTopPanel
            // 
            this.dashBoardTopPanel.Controls.Add(this.dashboardViewLabel);
            this.dashBoardTopPanel.Controls.Add(this.lockDashBoardCheckBox);
            this.dashBoardTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.dashBoardTopPanel.Location = new System.Drawing.Point(0, 0);
            this.dashBoardTopPanel.Name = "dashBoardTopPanel";
            this.dashBoardTopPanel.Size = new System.Drawing.Size(200, 23);
            this.dashBoardTopPanel.TabIndex = 8;
            // 
            // dashboardViewLabel
            // 
            this.dashboardViewLabel.AutoSize = true;
            this.dashboardViewLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.dashboardViewLabel.Location = new System.Drawing.Point(146, 5);
            this.dashboardViewLabel.Name = "dashboardViewLabel";
            this.dashboardViewLabel.Size = new System.Drawing.Size(41, 13);
            this.dashboardViewLabel.TabIndex = 8;
            this.dashboardViewLabel.Text = "label1";
            // 
            // lockDashBoardCheckBox
            // 
            this.lockDashBoardCheckBox.AutoSize = true;
            this.lockDashBoardCheckBox.Location = new System.Drawing.Point(3, 3);
            this.lockDashBoardCheckBox.Name = "lockDashBoardCheckBox";
            this.lockDashBoardCheckBox.Size = new System.Drawing.Size(146, 17);
            this.lockDashBoardCheckBox.TabIndex = 7;
            this.lockDashBoardCheckBox.Text = "Lock Dashboard to View:";
            this.lockDashBoardCheckBox.UseVisualStyleBackColor = true;
            // 
            // mapViewPanel
            // 
            this.mapViewPanel.Controls.Add(this.mapViewInnerPanel);
            this.mapViewPanel.Location = new System.Drawing.Point(112, 405);
            this.mapViewPanel.Name = "mapViewPanel";
            this.mapViewPanel.Size = new System.Drawing.Size(365, 148);
            this.mapViewPanel.TabIndex = 5;
            // 
            // mapViewInnerPanel
            // 
            this.mapViewInnerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.mapViewInnerPanel.Controls.Add(this.mapRefreshButton);
            this.mapViewInnerPanel.Controls.Add(this.mapWebBrowser);
            this.mapViewInnerPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapViewInnerPanel.Location = new System.Drawing.Point(0, 0);
            this.mapViewInnerPanel.Name = "mapViewInnerPanel";
            this.mapViewInnerPanel.Size = new System.Drawing.Size(365, 148);
            this.mapViewInnerPanel.TabIndex = 0;
            // 
            // mapRefreshButton
            // 
            this.mapRefreshButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.mapRefreshButton.Location = new System.Drawing.Point(0, 0);
            this.mapRefreshButton.Name = "mapRefreshButton";
            this.mapRefreshButton.Size = new System.Drawing.Size(361, 23);
            this.mapRefreshButton.TabIndex = 1;
            this.mapRefreshButton.Text = "Refresh";
            this.mapRefreshButton.UseVisualStyleBackColor = true;
            this.mapRefreshButton.Click += new System.EventHandler(this.mapRefreshButton_Click);
            // 
            // mapWebBrowser
            // 
            this.mapWebBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mapWebBrowser.Location = new System.Drawing.Point(0, 0);
            this.mapWebBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.mapWebBrowser.Name = "mapWebBrowser";
            this.mapWebBrowser.Size = new System.Drawing.Size(361, 144);
            this.mapWebBrowser.TabIndex = 0;
            // 
            // systemsPanel
            // 
            this.systemsPanel.Controls.Add(this.gridControl1);
            this.systemsPanel.Location = new System.Drawing.Point(28, 91);
            this.systemsPanel.Name = "systemsPanel";
            this.systemsPanel.Size = new System.Drawing.Size(552, 228);
            this.systemsPanel.TabIndex = 4;
            // 
            // gridControl1
            // 
            this.gridControl1.BackColor = System.Drawing.Color.FloralWhite;
            this.gridControl1.BackgroundImageStyle = Xceed.Grid.ImageStyle.Centered;
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl1.FixedHeaderRows.Add(this.groupByRow1);
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.gridControl1.Location = new System.Drawing.Point(-59, -72);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.ReadOnly = true;
            this.gridControl1.Size = new System.Drawing.Size(712, 392);
            this.gridControl1.TabIndex = 0;
            this.gridControl1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridControl1_KeyDown);
            this.gridControl1.SelectedRowsChanged += new System.EventHandler(this.gridControl1_SelectedRowsChanged);
            this.gridControl1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.gridControl1_KeyPress);
            // 
            // diagramViewPanel
            // 
            this.diagramViewPanel.BackColor = System.Drawing.Color.White;
            this.diagramViewPanel.Controls.Add(this.diagramFramePanel);
            this.diagramViewPanel.Controls.Add(this.panel14);
            this.diagramViewPanel.Location = new System.Drawing.Point(185, 8);
            this.diagramViewPanel.Name = "diagramViewPanel";
            this.diagramViewPanel.Size = new System.Drawing.Size(575, 382);
            this.diagramViewPanel.TabIndex = 3;
            this.diagramViewPanel.Resize += new System.EventHandler(this.diagramViewPanel_Resize);
            // 
            // diagramFramePanel
            // 
            this.diagramFramePanel.BackColor = System.Drawing.Color.FloralWhite;
            this.diagramFramePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.diagramFramePanel.Controls.Add(this.diagramVScrollBar);
            this.diagramFramePanel.Controls.Add(this.diagramHScrollBar);
            this.diagramFramePanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diagramFramePanel.Location = new System.Drawing.Point(0, 32);
            this.diagramFramePanel.Name = "diagramFramePanel";
            this.diagramFramePanel.Size = new System.Drawing.Size(575, 350);
            this.diagramFramePanel.TabIndex = 1;
            // 
            // diagramVScrollBar
            // 
            this.diagramVScrollBar.Dock = System.Windows.Forms.DockStyle.Right;
            this.diagramVScrollBar.Location = new System.Drawing.Point(557, 0);
            this.diagramVScrollBar.Name = "diagramVScrollBar";
            this.diagramVScrollBar.Size = new System.Drawing.Size(16, 332);
            this.diagramVScrollBar.TabIndex = 1;
            this.diagramVScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.diagramVScrollBar_Scroll);
            // 
            // diagramHScrollBar
            // 
            this.diagramHScrollBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.diagramHScrollBar.Location = new System.Drawing.Point(0, 332);
            this.diagramHScrollBar.Name = "diagramHScrollBar";
            this.diagramHScrollBar.Size = new System.Drawing.Size(573, 16);
            this.diagramHScrollBar.TabIndex = 0;
            this.diagramHScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.diagramHScrollBar_Scroll);
            // 
            // panel14
            // 
            this.panel14.BackColor = System.Drawing.SystemColors.Control;
            this.panel14.Controls.Add(this.diagramFilterWinComboBox);
            this.panel14.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel14.Location = new System.Drawing.Point(0, 0);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(575, 32);
            this.panel14.TabIndex = 0;
            // 
            // diagramFilterWinComboBox
            // 
            this.diagramFilterWinComboBox.BackColor = System.Drawing.Color.White;
            this.diagramFilterWinComboBox.Columns.AddRange(new Xceed.Editors.ColumnInfo[] {
            new Xceed.Editors.ColumnInfo("Column1", typeof(string), 100, -1, Xceed.Editors.ColumnSortDirection.None, true)});
            this.diagramFilterWinComboBox.Controls.Add(this.dropDownButton1);
            this.diagramFilterWinComboBox.DropDownButton = this.dropDownButton1;
            this.diagramFilterWinComboBox.DropDownControl.TabIndex = 0;
            this.diagramFilterWinComboBox.Location = new System.Drawing.Point(12, 6);
            this.diagramFilterWinComboBox.Name = "diagramFilterWinComboBox";
            this.diagramFilterWinComboBox.Size = new System.Drawing.Size(219, 20);
            this.diagramFilterWinComboBox.TabIndex = 1;
            this.diagramFilterWinComboBox.TextBoxArea.Name = "";
            this.diagramFilterWinComboBox.TextBoxArea.ReadOnly = true;
            this.diagramFilterWinComboBox.TextBoxArea.TabIndex = 0;
            this.diagramFilterWinComboBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.diagramFilterWinComboBox_MouseClick);
            this.diagramFilterWinComboBox.SelectedValueChanged += new System.EventHandler(this.diagramFilterWinComboBox_SelectedValueChanged);
            this.diagramFilterWinComboBox.SelectedIndexChanged += new System.EventHandler(this.diagramFilterWinComboBox_SelectedIndexChanged);
            // 
            // dropDownButton1
            // 
            this.dropDownButton1.BackColor = System.Drawing.SystemColors.Control;
            this.dropDownButton1.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.WindowsStyle, Xceed.Editors.ButtonImageType.ComboDropDown);
            this.dropDownButton1.CanSelect = false;
            this.dropDownButton1.CausesValidation = false;
            this.dropDownButton1.Dock = System.Windows.Forms.DockStyle.Right;
            this.dropDownButton1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.dropDownButton1.Location = new System.Drawing.Point(200, 0);
            this.dropDownButton1.Name = "dropDownButton1";
            this.dropDownButton1.Size = new System.Drawing.Size(17, 18);
            this.dropDownButton1.TabIndex = 1;
            // 
            // systemsTabStrip
            // 
            this.systemsTabStrip.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.systemsTabStrip.Items.AddRange(new Xceed.SmartUI.SmartItem[] {
            this.hierarchyViewTab,
            this.graphicalViewTab,
            this.gridViewTab,
            this.mapViewTab,
            this.summaryTab});
            this.systemsTabStrip.Location = new System.Drawing.Point(0, 578);
            this.systemsTabStrip.Name = "systemsTabStrip";
            this.systemsTabStrip.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.systemsTabStrip.Size = new System.Drawing.Size(1189, 21);
            this.systemsTabStrip.TabIndex = 1;
            this.systemsTabStrip.Text = "systemsTabStrip";
            this.systemsTabStrip.SelectedItemChanged += new System.EventHandler(this.systemsTabStrip_SelectedItemChanged);
            this.systemsTabStrip.TabIndexChanged += new System.EventHandler(this.systemsTabStrip_TabIndexChanged);
            // 
            // hierarchyViewTab
            // 
            this.hierarchyViewTab.Text = "Logical";
            // 
            // graphicalViewTab
            // 
            this.graphicalViewTab.Text = "Diagram";
            this.graphicalViewTab.Visible = false;
            // 
            // gridViewTab
            // 
            this.gridViewTab.Text = "Grid";
            // 
            // mapViewTab
            // 
            this.mapViewTab.Text = "Map";
            // 
            // summaryTab
            // 
            this.summaryTab.Text = "Dashboard";
            this.summaryTab.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.summaryTab_Click);
            // 
            // alarmListTabPage
            // 
            this.alarmListTabPage.Controls.Add(this.deferredAlarmPanel);
            this.alarmListTabPage.Controls.Add(this.panel6);
            this.alarmListTabPage.Controls.Add(this.activeAlarmPanel);
            this.alarmListTabPage.Controls.Add(this.panel5);
            this.alarmListTabPage.Location = new System.Drawing.Point(4, 22);
            this.alarmListTabPage.Name = "alarmListTabPage";
            this.alarmListTabPage.Size = new System.Drawing.Size(1189, 599);
            this.alarmListTabPage.TabIndex = 5;
            this.alarmListTabPage.Text = "Alarms";
            this.alarmListTabPage.UseVisualStyleBackColor = true;
            // 
            // deferredAlarmPanel
            // 
            this.deferredAlarmPanel.Controls.Add(this.deferGridControl);
            this.deferredAlarmPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deferredAlarmPanel.Location = new System.Drawing.Point(0, 344);
            this.deferredAlarmPanel.Name = "deferredAlarmPanel";
            this.deferredAlarmPanel.Size = new System.Drawing.Size(1189, 255);
            this.deferredAlarmPanel.TabIndex = 4;
            // 
            // deferGridControl
            // 
            this.deferGridControl.BackColor = System.Drawing.Color.FloralWhite;
            this.deferGridControl.Columns.Add(this.SeverityCol);
            this.deferGridControl.Columns.Add(this.column5);
            this.deferGridControl.Columns.Add(this.column7);
            this.deferGridControl.Columns.Add(this.column8);
            this.deferGridControl.Columns.Add(this.column9);
            this.deferGridControl.Columns.Add(this.column10);
            this.deferGridControl.Columns.Add(this.column3);
            this.deferGridControl.Columns.Add(this.column11);
            this.deferGridControl.Columns.Add(this.column13);
            this.deferGridControl.DataRowTemplate = this.dataRow1;
            this.deferGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.deferGridControl.FixedHeaderRows.Add(this.groupByRow3);
            this.deferGridControl.FixedHeaderRows.Add(this.columnManagerRow3);
            this.deferGridControl.Location = new System.Drawing.Point(0, 0);
            this.deferGridControl.Name = "deferGridControl";
            this.deferGridControl.ReadOnly = true;
            this.deferGridControl.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.deferGridControl.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.deferGridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.deferGridControl.ShowFocusRectangle = true;
            this.deferGridControl.Size = new System.Drawing.Size(1189, 255);
            this.deferGridControl.TabIndex = 0;
            // 
            // SeverityCol
            // 
            this.SeverityCol.MaxWidth = 20;
            this.SeverityCol.MinWidth = 20;
            this.SeverityCol.SortDirection = Xceed.Grid.SortDirection.None;
            this.SeverityCol.Title = "";
            this.SeverityCol.VisibleIndex = 0;
            this.SeverityCol.Width = 20;
            this.SeverityCol.Initialize("Severity", typeof(string));
            // 
            // column5
            // 
            this.column5.SortDirection = Xceed.Grid.SortDirection.None;
            this.column5.VisibleIndex = 1;
            this.column5.Width = 153;
            this.column5.Initialize("Date", typeof(string));
            // 
            // column7
            // 
            this.column7.SortDirection = Xceed.Grid.SortDirection.None;
            this.column7.VisibleIndex = 3;
            this.column7.Width = 107;
            this.column7.Initialize("Computer", typeof(string));
            // 
            // column8
            // 
            this.column8.SortDirection = Xceed.Grid.SortDirection.None;
            this.column8.VisibleIndex = 4;
            this.column8.Width = 261;
            this.column8.Initialize("Alarm", typeof(string));
            // 
            // column9
            // 
            this.column9.SortDirection = Xceed.Grid.SortDirection.None;
            this.column9.VisibleIndex = 5;
            this.column9.Width = 133;
            this.column9.Initialize("Deferred", typeof(string));
            // 
            // column10
            // 
            this.column10.SortDirection = Xceed.Grid.SortDirection.None;
            this.column10.VisibleIndex = 7;
            this.column10.Initialize("Assigned", typeof(string));
            // 
            // column3
            // 
            this.column3.SortDirection = Xceed.Grid.SortDirection.None;
            this.column3.VisibleIndex = 6;
            this.column3.Width = 144;
            this.column3.Initialize("Reason", typeof(string));
            // 
            // column11
            // 
            this.column11.Visible = false;
            this.column11.VisibleIndex = 8;
            this.column11.Initialize("Client ID", typeof(string));
            // 
            // column13
            // 
            this.column13.VisibleIndex = 2;
            this.column13.Initialize("Customer", typeof(string));
            // 
            // dataRow1
            // 
            this.dataRow1.Cells.Add(this.celldataRow1column11);
            this.dataRow1.Cells.Add(this.celldataRow1column13);
            // 
            // celldataRow1column11
            // 
            this.celldataRow1column11.Initialize("Client ID");
            // 
            // celldataRow1column13
            // 
            this.celldataRow1column13.Initialize("Customer");
            // 
            // columnManagerRow3
            // 
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column3);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column5);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column7);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column8);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column9);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column10);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column31);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column11);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column13);
            // 
            // cellcolumnManagerRow3column3
            // 
            this.cellcolumnManagerRow3column3.Initialize("Severity");
            // 
            // cellcolumnManagerRow3column5
            // 
            this.cellcolumnManagerRow3column5.Initialize("Date");
            // 
            // cellcolumnManagerRow3column7
            // 
            this.cellcolumnManagerRow3column7.Initialize("Computer");
            // 
            // cellcolumnManagerRow3column8
            // 
            this.cellcolumnManagerRow3column8.Initialize("Alarm");
            // 
            // cellcolumnManagerRow3column9
            // 
            this.cellcolumnManagerRow3column9.Initialize("Deferred");
            // 
            // cellcolumnManagerRow3column10
            // 
            this.cellcolumnManagerRow3column10.Initialize("Assigned");
            // 
            // cellcolumnManagerRow3column31
            // 
            this.cellcolumnManagerRow3column31.Initialize("Reason");
            // 
            // cellcolumnManagerRow3column11
            // 
            this.cellcolumnManagerRow3column11.Initialize("Client ID");
            // 
            // cellcolumnManagerRow3column13
            // 
            this.cellcolumnManagerRow3column13.Initialize("Customer");
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.numDeferredAlarmLabel);
            this.panel6.Controls.Add(this.label10);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 312);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1189, 32);
            this.panel6.TabIndex = 3;
            // 
            // numDeferredAlarmLabel
            // 
            this.numDeferredAlarmLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numDeferredAlarmLabel.Location = new System.Drawing.Point(104, 8);
            this.numDeferredAlarmLabel.Name = "numDeferredAlarmLabel";
            this.numDeferredAlarmLabel.Size = new System.Drawing.Size(444, 23);
            this.numDeferredAlarmLabel.TabIndex = 1;
            this.numDeferredAlarmLabel.Text = "0";
            this.numDeferredAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(8, 8);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(96, 23);
            this.label10.TabIndex = 0;
            this.label10.Text = "Deferred Alarms:";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // activeAlarmPanel
            // 
            this.activeAlarmPanel.Controls.Add(this.alarmGridControl);
            this.activeAlarmPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.activeAlarmPanel.Location = new System.Drawing.Point(0, 32);
            this.activeAlarmPanel.Name = "activeAlarmPanel";
            this.activeAlarmPanel.Size = new System.Drawing.Size(1189, 280);
            this.activeAlarmPanel.TabIndex = 2;
            // 
            // alarmGridControl
            // 
            this.alarmGridControl.BackColor = System.Drawing.Color.FloralWhite;
            this.alarmGridControl.Columns.Add(this.clientIDColumn);
            this.alarmGridControl.Columns.Add(this.column1);
            this.alarmGridControl.Columns.Add(this.column4);
            this.alarmGridControl.Columns.Add(this.column6);
            this.alarmGridControl.Columns.Add(this.alarmAssignedColumn);
            this.alarmGridControl.Columns.Add(this.column2);
            this.alarmGridControl.Columns.Add(this.column12);
            this.alarmGridControl.DataRowTemplate = this.dataRowTemplate2;
            this.alarmGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alarmGridControl.FixedHeaderRows.Add(this.groupByRow2);
            this.alarmGridControl.FixedHeaderRows.Add(this.columnManagerRow2);
            this.alarmGridControl.Location = new System.Drawing.Point(0, 0);
            this.alarmGridControl.Name = "alarmGridControl";
            this.alarmGridControl.ReadOnly = true;
            this.alarmGridControl.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            this.alarmGridControl.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.alarmGridControl.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.alarmGridControl.ShowFocusRectangle = true;
            this.alarmGridControl.Size = new System.Drawing.Size(1189, 280);
            this.alarmGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column4});
            this.alarmGridControl.TabIndex = 0;
            this.alarmGridControl.SelectedRowsChanged += new System.EventHandler(this.alarmGridControl_SelectedRowsChanged);
            // 
            // clientIDColumn
            // 
            this.clientIDColumn.SortDirection = Xceed.Grid.SortDirection.None;
            this.clientIDColumn.VisibleIndex = 3;
            this.clientIDColumn.Width = 105;
            this.clientIDColumn.Initialize("Computer", typeof(string));
            // 
            // column1
            // 
            this.column1.SortDirection = Xceed.Grid.SortDirection.None;
            this.column1.VisibleIndex = 4;
            this.column1.Width = 453;
            this.column1.Initialize("Alarm", typeof(string));
            // 
            // column4
            // 
            this.column4.SortDirection = Xceed.Grid.SortDirection.Descending;
            this.column4.VisibleIndex = 1;
            this.column4.Width = 153;
            this.column4.Initialize("Date", typeof(string));
            // 
            // column6
            // 
            this.column6.MaxWidth = 20;
            this.column6.MinWidth = 20;
            this.column6.SortDirection = Xceed.Grid.SortDirection.None;
            this.column6.Title = "";
            this.column6.VisibleIndex = 0;
            this.column6.Width = 20;
            this.column6.Initialize("Severity", typeof(string));
            // 
            // alarmAssignedColumn
            // 
            this.alarmAssignedColumn.VisibleIndex = 5;
            this.alarmAssignedColumn.Width = 102;
            this.alarmAssignedColumn.Initialize("Assigned", typeof(string));
            // 
            // column2
            // 
            this.column2.Visible = false;
            this.column2.VisibleIndex = 6;
            this.column2.Initialize("Client ID", typeof(string));
            // 
            // column12
            // 
            this.column12.VisibleIndex = 2;
            this.column12.Width = 107;
            this.column12.Initialize("Customer", typeof(string));
            // 
            // dataRowTemplate2
            // 
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column11);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column12);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column4);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column6);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column2);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column21);
            this.dataRowTemplate2.Cells.Add(this.celldataRowTemplate2column121);
            // 
            // celldataRowTemplate2column11
            // 
            this.celldataRowTemplate2column11.Initialize("Computer");
            // 
            // celldataRowTemplate2column12
            // 
            this.celldataRowTemplate2column12.Initialize("Alarm");
            // 
            // celldataRowTemplate2column4
            // 
            this.celldataRowTemplate2column4.Initialize("Date");
            // 
            // celldataRowTemplate2column6
            // 
            this.celldataRowTemplate2column6.Initialize("Severity");
            // 
            // celldataRowTemplate2column2
            // 
            this.celldataRowTemplate2column2.Initialize("Assigned");
            // 
            // celldataRowTemplate2column21
            // 
            this.celldataRowTemplate2column21.Initialize("Client ID");
            // 
            // celldataRowTemplate2column121
            // 
            this.celldataRowTemplate2column121.Initialize("Customer");
            // 
            // columnManagerRow2
            // 
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column11);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column12);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column4);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column6);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column2);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column21);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column121);
            // 
            // cellcolumnManagerRow2column11
            // 
            this.cellcolumnManagerRow2column11.Initialize("Computer");
            // 
            // cellcolumnManagerRow2column12
            // 
            this.cellcolumnManagerRow2column12.Initialize("Alarm");
            // 
            // cellcolumnManagerRow2column4
            // 
            this.cellcolumnManagerRow2column4.Initialize("Date");
            // 
            // cellcolumnManagerRow2column6
            // 
            this.cellcolumnManagerRow2column6.Initialize("Severity");
            // 
            // cellcolumnManagerRow2column2
            // 
            this.cellcolumnManagerRow2column2.Initialize("Assigned");
            // 
            // cellcolumnManagerRow2column21
            // 
            this.cellcolumnManagerRow2column21.Initialize("Client ID");
            // 
            // cellcolumnManagerRow2column121
            // 
            this.cellcolumnManagerRow2column121.Initialize("Customer");
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.hideMarkedNormalCheckBox);
            this.panel5.Controls.Add(this.numActiveAlarmLabel);
            this.panel5.Controls.Add(this.label5);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1189, 32);
            this.panel5.TabIndex = 1;
            // 
            // hideMarkedNormalCheckBox
            // 
            this.hideMarkedNormalCheckBox.AutoSize = true;
            this.hideMarkedNormalCheckBox.Location = new System.Drawing.Point(818, 12);
            this.hideMarkedNormalCheckBox.Name = "hideMarkedNormalCheckBox";
            this.hideMarkedNormalCheckBox.Size = new System.Drawing.Size(171, 17);
            this.hideMarkedNormalCheckBox.TabIndex = 2;
            this.hideMarkedNormalCheckBox.Text = "Hide Marked as Normal Alarms";
            this.hideMarkedNormalCheckBox.UseVisualStyleBackColor = true;
            this.hideMarkedNormalCheckBox.CheckedChanged += new System.EventHandler(this.hideMarkedNormalCheckBox_CheckedChanged);
            // 
            // numActiveAlarmLabel
            // 
            this.numActiveAlarmLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.numActiveAlarmLabel.Location = new System.Drawing.Point(88, 8);
            this.numActiveAlarmLabel.Name = "numActiveAlarmLabel";
            this.numActiveAlarmLabel.Size = new System.Drawing.Size(360, 23);
            this.numActiveAlarmLabel.TabIndex = 1;
            this.numActiveAlarmLabel.Text = "0";
            this.numActiveAlarmLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(8, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 23);
            this.label5.TabIndex = 0;
            this.label5.Text = "Active Alarms:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // patchingTabPage
            // 
            this.patchingTabPage.Controls.Add(this.panel11);
            this.patchingTabPage.Location = new System.Drawing.Point(4, 22);
            this.patchingTabPage.Name = "patchingTabPage";
            this.patchingTabPage.Size = new System.Drawing.Size(1189, 599);
            this.patchingTabPage.TabIndex = 6;
            this.patchingTabPage.Text = "Patching";
            this.patchingTabPage.UseVisualStyleBackColor = true;
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.SystemColors.Control;
            this.panel11.Controls.Add(this.patchIgnoreButton);
            this.panel11.Controls.Add(this.patchDeclineButton);
            this.panel11.Controls.Add(this.patchApproveButton);
            this.panel11.Controls.Add(this.patchingGridControl);
            this.panel11.Controls.Add(this.panelPatchingUpper);
            this.panel11.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel11.Location = new System.Drawing.Point(0, 0);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(1189, 599);
            this.panel11.TabIndex = 1;
            // 
            // patchIgnoreButton
            // 
            this.patchIgnoreButton.Location = new System.Drawing.Point(790, 210);
            this.patchIgnoreButton.Name = "patchIgnoreButton";
            this.patchIgnoreButton.Size = new System.Drawing.Size(75, 21);
            this.patchIgnoreButton.TabIndex = 4;
            this.patchIgnoreButton.Text = "Ignore";
            this.patchIgnoreButton.UseVisualStyleBackColor = true;
            this.patchIgnoreButton.Click += new System.EventHandler(this.patchIgnoreButton_Click);
            // 
            // patchDeclineButton
            // 
            this.patchDeclineButton.Location = new System.Drawing.Point(709, 210);
            this.patchDeclineButton.Name = "patchDeclineButton";
            this.patchDeclineButton.Size = new System.Drawing.Size(75, 21);
            this.patchDeclineButton.TabIndex = 3;
            this.patchDeclineButton.Text = "Decline";
            this.patchDeclineButton.UseVisualStyleBackColor = true;
            this.patchDeclineButton.Click += new System.EventHandler(this.patchDeclineButton_Click);
            // 
            // patchApproveButton
            // 
            this.patchApproveButton.Location = new System.Drawing.Point(628, 210);
            this.patchApproveButton.Name = "patchApproveButton";
            this.patchApproveButton.Size = new System.Drawing.Size(75, 21);
            this.patchApproveButton.TabIndex = 2;
            this.patchApproveButton.Text = "Approve";
            this.patchApproveButton.UseVisualStyleBackColor = true;
            this.patchApproveButton.Click += new System.EventHandler(this.patchApproveButton_Click);
            // 
            // patchingGridControl
            // 
            this.patchingGridControl.BackColor = System.Drawing.Color.FloralWhite;
            this.patchingGridControl.Columns.Add(this.column14);
            this.patchingGridControl.Columns.Add(this.column15);
            this.patchingGridControl.Columns.Add(this.column16);
            this.patchingGridControl.Columns.Add(this.column17);
            this.patchingGridControl.Columns.Add(this.column18);
            this.patchingGridControl.Columns.Add(this.column19);
            this.patchingGridControl.Columns.Add(this.column20);
            this.patchingGridControl.Columns.Add(this.column21);
            this.patchingGridControl.Columns.Add(this.column22);
            this.patchingGridControl.Columns.Add(this.column23);
            this.patchingGridControl.Columns.Add(this.column24);
            this.patchingGridControl.Columns.Add(this.column25);
            this.patchingGridControl.DataRowTemplate = this.dataRowTemplate3;
            this.patchingGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.patchingGridControl.FixedHeaderRows.Add(this.groupByRow4);
            this.patchingGridControl.FixedHeaderRows.Add(this.columnManagerRow4);
            this.patchingGridControl.Location = new System.Drawing.Point(0, 204);
            this.patchingGridControl.Name = "patchingGridControl";
            this.patchingGridControl.Size = new System.Drawing.Size(1189, 395);
            this.patchingGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column14});
            this.patchingGridControl.TabIndex = 1;
            // 
            // column14
            // 
            this.column14.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.column14.VisibleIndex = 0;
            this.column14.Width = 87;
            this.column14.Initialize("Status", typeof(string));
            // 
            // column15
            // 
            this.column15.Title = "Title";
            this.column15.VisibleIndex = 1;
            this.column15.Width = 436;
            this.column15.Initialize("Title", typeof(string));
            // 
            // column16
            // 
            this.column16.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            this.column16.Title = "Mandatory";
            this.column16.VisibleIndex = 4;
            this.column16.Width = 63;
            this.column16.Initialize("Required", typeof(string));
            // 
            // column17
            // 
            this.column17.Title = "Reboot";
            this.column17.VisibleIndex = 5;
            this.column17.Width = 103;
            this.column17.Initialize("Reboot", typeof(string));
            // 
            // column18
            // 
            this.column18.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Right;
            this.column18.Title = "Exclusive";
            this.column18.VisibleIndex = 6;
            this.column18.Width = 64;
            this.column18.Initialize("Exclusive", typeof(string));
            // 
            // column19
            // 
            this.column19.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.column19.Title = "# Approved";
            this.column19.VisibleIndex = 8;
            this.column19.Width = 65;
            this.column19.Initialize("NumApproved", typeof(string));
            // 
            // column20
            // 
            this.column20.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.column20.Title = "# Ignored";
            this.column20.VisibleIndex = 9;
            this.column20.Width = 58;
            this.column20.Initialize("NumIgnored", typeof(string));
            // 
            // column21
            // 
            this.column21.HorizontalAlignment = Xceed.Grid.HorizontalAlignment.Center;
            this.column21.Title = "# Declined";
            this.column21.VisibleIndex = 10;
            this.column21.Width = 60;
            this.column21.Initialize("NumDeclined", typeof(string));
            // 
            // column22
            // 
            this.column22.Visible = false;
            this.column22.VisibleIndex = 11;
            this.column22.Initialize("GUID", typeof(string));
            // 
            // column23
            // 
            this.column23.VisibleIndex = 2;
            this.column23.Initialize("Severity", typeof(string));
            // 
            // column24
            // 
            this.column24.VisibleIndex = 3;
            this.column24.Width = 150;
            this.column24.Initialize("Category", typeof(string));
            // 
            // column25
            // 
            this.column25.Title = "# Failed";
            this.column25.VisibleIndex = 7;
            this.column25.Width = 47;
            this.column25.Initialize("NumFailed", typeof(string));
            // 
            // dataRowTemplate3
            // 
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column14);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column15);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column16);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column17);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column18);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column19);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column20);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column21);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column22);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column23);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column24);
            this.dataRowTemplate3.Cells.Add(this.celldataRowTemplate3column25);
            // 
            // celldataRowTemplate3column14
            // 
            this.celldataRowTemplate3column14.Initialize("Status");
            // 
            // celldataRowTemplate3column15
            // 
            this.celldataRowTemplate3column15.Initialize("Title");
            // 
            // celldataRowTemplate3column16
            // 
            this.celldataRowTemplate3column16.Initialize("Required");
            // 
            // celldataRowTemplate3column17
            // 
            this.celldataRowTemplate3column17.Initialize("Reboot");
            // 
            // celldataRowTemplate3column18
            // 
            this.celldataRowTemplate3column18.Initialize("Exclusive");
            // 
            // celldataRowTemplate3column19
            // 
            this.celldataRowTemplate3column19.Initialize("NumApproved");
            // 
            // celldataRowTemplate3column20
            // 
            this.celldataRowTemplate3column20.Initialize("NumIgnored");
            // 
            // celldataRowTemplate3column21
            // 
            this.celldataRowTemplate3column21.Initialize("NumDeclined");
            // 
            // celldataRowTemplate3column22
            // 
            this.celldataRowTemplate3column22.Initialize("GUID");
            // 
            // celldataRowTemplate3column23
            // 
            this.celldataRowTemplate3column23.Initialize("Severity");
            // 
            // celldataRowTemplate3column24
            // 
            this.celldataRowTemplate3column24.Initialize("Category");
            // 
            // celldataRowTemplate3column25
            // 
            this.celldataRowTemplate3column25.Initialize("NumFailed");
            // 
            // columnManagerRow4
            // 
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column14);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column15);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column16);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column17);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column18);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column19);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column20);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column21);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column22);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column23);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column24);
            this.columnManagerRow4.Cells.Add(this.cellcolumnManagerRow4column25);
            // 
            // cellcolumnManagerRow4column14
            // 
            this.cellcolumnManagerRow4column14.Initialize("Status");
            // 
            // cellcolumnManagerRow4column15
            // 
            this.cellcolumnManagerRow4column15.Initialize("Title");
            // 
            // cellcolumnManagerRow4column16
            // 
            this.cellcolumnManagerRow4column16.Initialize("Required");
            // 
            // cellcolumnManagerRow4column17
            // 
            this.cellcolumnManagerRow4column17.Initialize("Reboot");
            // 
            // cellcolumnManagerRow4column18
            // 
            this.cellcolumnManagerRow4column18.Initialize("Exclusive");
            // 
            // cellcolumnManagerRow4column19
            // 
            this.cellcolumnManagerRow4column19.Initialize("NumApproved");
            // 
            // cellcolumnManagerRow4column20
            // 
            this.cellcolumnManagerRow4column20.Initialize("NumIgnored");
            // 
            // cellcolumnManagerRow4column21
            // 
            this.cellcolumnManagerRow4column21.Initialize("NumDeclined");
            // 
            // cellcolumnManagerRow4column22
            // 
            this.cellcolumnManagerRow4column22.Initialize("GUID");
            // 
            // cellcolumnManagerRow4column23
            // 
            this.cellcolumnManagerRow4column23.Initialize("Severity");
            // 
            // cellcolumnManagerRow4column24
            // 
            this.cellcolumnManagerRow4column24.Initialize("Category");
            // 
            // cellcolumnManagerRow4column25
            // 
            this.cellcolumnManagerRow4column25.Initialize("NumFailed");
            // 
            // panelPatchingUpper
            // 
            this.panelPatchingUpper.Controls.Add(this.patchingDetailChartControl);
            this.panelPatchingUpper.Controls.Add(this.groupBox1);
            this.panelPatchingUpper.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelPatchingUpper.Location = new System.Drawing.Point(0, 0);
            this.panelPatchingUpper.Name = "panelPatchingUpper";
            this.panelPatchingUpper.Size = new System.Drawing.Size(1189, 204);
            this.panelPatchingUpper.TabIndex = 0;
            // 
            // patchingDetailChartControl
            // 
            this.patchingDetailChartControl.BackColor = System.Drawing.SystemColors.Control;
            this.patchingDetailChartControl.Background = ((Xceed.Chart.Standard.Background)(resources.GetObject("patchingDetailChartControl.Background")));
            this.patchingDetailChartControl.Charts = ((Xceed.Chart.Core.ChartCollection)(resources.GetObject("patchingDetailChartControl.Charts")));
            this.patchingDetailChartControl.InteractivityOperations = ((Xceed.Chart.Core.InteractivityOperationsCollection)(resources.GetObject("patchingDetailChartControl.InteractivityOperations")));
            this.patchingDetailChartControl.Labels = ((Xceed.Chart.Standard.ChartLabelCollection)(resources.GetObject("patchingDetailChartControl.Labels")));
            this.patchingDetailChartControl.Legends = ((Xceed.Chart.Core.LegendCollection)(resources.GetObject("patchingDetailChartControl.Legends")));
            this.patchingDetailChartControl.Location = new System.Drawing.Point(412, 15);
            this.patchingDetailChartControl.Name = "patchingDetailChartControl";
            this.patchingDetailChartControl.Settings = ((Xceed.Chart.Core.Settings)(resources.GetObject("patchingDetailChartControl.Settings")));
            this.patchingDetailChartControl.Size = new System.Drawing.Size(453, 183);
            this.patchingDetailChartControl.TabIndex = 15;
            this.patchingDetailChartControl.Text = "chartControl2";
            this.patchingDetailChartControl.Visible = false;
            this.patchingDetailChartControl.Watermarks = ((Xceed.Chart.Standard.WatermarkCollection)(resources.GetObject("patchingDetailChartControl.Watermarks")));
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.patchingFailedCheckBox);
            this.groupBox1.Controls.Add(this.patchingCriticalCheckBox);
            this.groupBox1.Controls.Add(this.patchingKBArticlesCheckBox);
            this.groupBox1.Controls.Add(this.patchingStatusLabel);
            this.groupBox1.Controls.Add(this.patchingRequiredNoCheckBox);
            this.groupBox1.Controls.Add(this.patchingRequiredYesCheckBox);
            this.groupBox1.Controls.Add(this.patchesRefreshButton);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.patchesIgnoredCheckBox);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.patchesDeclinedCheckBox);
            this.groupBox1.Controls.Add(this.patchingFilterTextBox);
            this.groupBox1.Controls.Add(this.patchesApprovedCheckBox);
            this.groupBox1.Controls.Add(this.patchesNotReviewedCheckBox);
            this.groupBox1.Controls.Add(this.patchesClearButton);
            this.groupBox1.Controls.Add(this.patchingCustomerComboBox);
            this.groupBox1.Location = new System.Drawing.Point(3, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(403, 192);
            this.groupBox1.TabIndex = 11;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filter";
            // 
            // patchingFailedCheckBox
            // 
            this.patchingFailedCheckBox.AutoSize = true;
            this.patchingFailedCheckBox.Checked = true;
            this.patchingFailedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.patchingFailedCheckBox.Location = new System.Drawing.Point(327, 108);
            this.patchingFailedCheckBox.Name = "patchingFailedCheckBox";
            this.patchingFailedCheckBox.Size = new System.Drawing.Size(54, 17);
            this.patchingFailedCheckBox.TabIndex = 20;
            this.patchingFailedCheckBox.Text = "Failed";
            this.patchingFailedCheckBox.UseVisualStyleBackColor = true;
            this.patchingFailedCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
            // 
            // patchingCriticalCheckBox
            // 
            this.patchingCriticalCheckBox.AutoSize = true;
            this.patchingCriticalCheckBox.Checked = true;
            this.patchingCriticalCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.patchingCriticalCheckBox.Location = new System.Drawing.Point(75, 131);
            this.patchingCriticalCheckBox.Name = "patchingCriticalCheckBox";
            this.patchingCriticalCheckBox.Size = new System.Drawing.Size(81, 17);
            this.patchingCriticalCheckBox.TabIndex = 19;
            this.patchingCriticalCheckBox.Text = "Critical Only";
            this.patchingCriticalCheckBox.UseVisualStyleBackColor = true;
            this.patchingCriticalCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
            // 
            // patchingKBArticlesCheckBox
            // 
            this.patchingKBArticlesCheckBox.AutoSize = true;
            this.patchingKBArticlesCheckBox.Location = new System.Drawing.Point(175, 131);
            this.patchingKBArticlesCheckBox.Name = "patchingKBArticlesCheckBox";
            this.patchingKBArticlesCheckBox.Size = new System.Drawing.Size(101, 17);
            this.patchingKBArticlesCheckBox.TabIndex = 18;
            this.patchingKBArticlesCheckBox.Text = "KB Articles Only";
            this.patchingKBArticlesCheckBox.UseVisualStyleBackColor = true;
            this.patchingKBArticlesCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
            // 
            // patchingStatusLabel
            // 
            this.patchingStatusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.patchingStatusLabel.Location = new System.Drawing.Point(147, 168);
            this.patchingStatusLabel.Name = "patchingStatusLabel";
            this.patchingStatusLabel.Size = new System.Drawing.Size(243, 13);
            this.patchingStatusLabel.TabIndex = 17;
            this.patchingStatusLabel.Text = "                ";
            this.patchingStatusLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // patchingRequiredNoCheckBox
            // 
            this.patchingRequiredNoCheckBox.AutoSize = true;
            this.patchingRequiredNoCheckBox.Checked = true;
            this.patchingRequiredNoCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.patchingRequiredNoCheckBox.Location = new System.Drawing.Point(175, 108);
            this.patchingRequiredNoCheckBox.Name = "patchingRequiredNoCheckBox";
            this.patchingRequiredNoCheckBox.Size = new System.Drawing.Size(65, 17);
            this.patchingRequiredNoCheckBox.TabIndex = 14;
            this.patchingRequiredNoCheckBox.Text = "Optional";
            this.patchingRequiredNoCheckBox.UseVisualStyleBackColor = true;
            this.patchingRequiredNoCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
            // 
            // patchingRequiredYesCheckBox
            // 
            this.patchingRequiredYesCheckBox.AutoSize = true;
            this.patchingRequiredYesCheckBox.Checked = true;
            this.patchingRequiredYesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.patchingRequiredYesCheckBox.Location = new System.Drawing.Point(75, 108);
            this.patchingRequiredYesCheckBox.Name = "patchingRequiredYesCheckBox";
            this.patchingRequiredYesCheckBox.Size = new System.Drawing.Size(76, 17);
            this.patchingRequiredYesCheckBox.TabIndex = 13;
            this.patchingRequiredYesCheckBox.Text = "Mandatory";
            this.patchingRequiredYesCheckBox.UseVisualStyleBackColor = true;
            this.patchingRequiredYesCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
            // 
            // patchesRefreshButton
            // 
            this.patchesRefreshButton.Location = new System.Drawing.Point(18, 160);
            this.patchesRefreshButton.Name = "patchesRefreshButton";
            this.patchesRefreshButton.Size = new System.Drawing.Size(75, 23);
            this.patchesRefreshButton.TabIndex = 2;
            this.patchesRefreshButton.Text = "Refresh";
            this.patchesRefreshButton.UseVisualStyleBackColor = true;
            this.patchesRefreshButton.Click += new System.EventHandler(this.patchesRefreshButton_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Customer:";
            // 
            // patchesIgnoredCheckBox
            // 
            this.patchesIgnoredCheckBox.AutoSize = true;
            this.patchesIgnoredCheckBox.Location = new System.Drawing.Point(327, 85);
            this.patchesIgnoredCheckBox.Name = "patchesIgnoredCheckBox";
            this.patchesIgnoredCheckBox.Size = new System.Drawing.Size(62, 17);
            this.patchesIgnoredCheckBox.TabIndex = 10;
            this.patchesIgnoredCheckBox.Text = "Ignored";
            this.patchesIgnoredCheckBox.UseVisualStyleBackColor = true;
            this.patchesIgnoredCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(15, 55);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(55, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Title Filter:";
            // 
            // patchesDeclinedCheckBox
            // 
            this.patchesDeclinedCheckBox.AutoSize = true;
            this.patchesDeclinedCheckBox.Location = new System.Drawing.Point(253, 85);
            this.patchesDeclinedCheckBox.Name = "patchesDeclinedCheckBox";
            this.patchesDeclinedCheckBox.Size = new System.Drawing.Size(68, 17);
            this.patchesDeclinedCheckBox.TabIndex = 9;
            this.patchesDeclinedCheckBox.Text = "Declined";
            this.patchesDeclinedCheckBox.UseVisualStyleBackColor = true;
            this.patchesDeclinedCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
            // 
            // patchingFilterTextBox
            // 
            this.patchingFilterTextBox.Location = new System.Drawing.Point(75, 52);
            this.patchingFilterTextBox.Name = "patchingFilterTextBox";
            this.patchingFilterTextBox.Size = new System.Drawing.Size(233, 20);
            this.patchingFilterTextBox.TabIndex = 1;
            this.patchingFilterTextBox.TextChanged += new System.EventHandler(this.patchingFilterButton_Click);
            // 
            // patchesApprovedCheckBox
            // 
            this.patchesApprovedCheckBox.AutoSize = true;
            this.patchesApprovedCheckBox.Checked = true;
            this.patchesApprovedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.patchesApprovedCheckBox.Location = new System.Drawing.Point(175, 85);
            this.patchesApprovedCheckBox.Name = "patchesApprovedCheckBox";
            this.patchesApprovedCheckBox.Size = new System.Drawing.Size(72, 17);
            this.patchesApprovedCheckBox.TabIndex = 8;
            this.patchesApprovedCheckBox.Text = "Approved";
            this.patchesApprovedCheckBox.UseVisualStyleBackColor = true;
            this.patchesApprovedCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
            // 
            // patchesNotReviewedCheckBox
            // 
            this.patchesNotReviewedCheckBox.AutoSize = true;
            this.patchesNotReviewedCheckBox.Checked = true;
            this.patchesNotReviewedCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.patchesNotReviewedCheckBox.Location = new System.Drawing.Point(75, 85);
            this.patchesNotReviewedCheckBox.Name = "patchesNotReviewedCheckBox";
            this.patchesNotReviewedCheckBox.Size = new System.Drawing.Size(94, 17);
            this.patchesNotReviewedCheckBox.TabIndex = 7;
            this.patchesNotReviewedCheckBox.Text = "Not Reviewed";
            this.patchesNotReviewedCheckBox.UseVisualStyleBackColor = true;
            this.patchesNotReviewedCheckBox.CheckedChanged += new System.EventHandler(this.patchesCheckBox_CheckedChanged);
            // 
            // patchesClearButton
            // 
            this.patchesClearButton.Location = new System.Drawing.Point(314, 49);
            this.patchesClearButton.Name = "patchesClearButton";
            this.patchesClearButton.Size = new System.Drawing.Size(75, 23);
            this.patchesClearButton.TabIndex = 3;
            this.patchesClearButton.Text = "Clear Filter";
            this.patchesClearButton.UseVisualStyleBackColor = true;
            this.patchesClearButton.Click += new System.EventHandler(this.patchesClearButton_Click);
            // 
            // patchingCustomerComboBox
            // 
            this.patchingCustomerComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.patchingCustomerComboBox.FormattingEnabled = true;
            this.patchingCustomerComboBox.Location = new System.Drawing.Point(75, 23);
            this.patchingCustomerComboBox.Name = "patchingCustomerComboBox";
            this.patchingCustomerComboBox.Size = new System.Drawing.Size(314, 21);
            this.patchingCustomerComboBox.TabIndex = 5;
            this.patchingCustomerComboBox.SelectedIndexChanged += new System.EventHandler(this.patchingCustomerComboBox_SelectedIndexChanged);
            // 
            // remoteCmdTabPage
            // 
            this.remoteCmdTabPage.Controls.Add(this.linkLabel1);
            this.remoteCmdTabPage.Controls.Add(this.webBrowser2);
            this.remoteCmdTabPage.Controls.Add(this.toolStrip2);
            this.remoteCmdTabPage.Location = new System.Drawing.Point(4, 22);
            this.remoteCmdTabPage.Name = "remoteCmdTabPage";
            this.remoteCmdTabPage.Size = new System.Drawing.Size(1189, 599);
            this.remoteCmdTabPage.TabIndex = 7;
            this.remoteCmdTabPage.Text = "ScriptCentral";
            this.remoteCmdTabPage.UseVisualStyleBackColor = true;
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
            this.linkLabel1.Location = new System.Drawing.Point(853, 5);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(29, 13);
            this.linkLabel1.TabIndex = 38;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // webBrowser2
            // 
            this.webBrowser2.AllowWebBrowserDrop = false;
            this.webBrowser2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser2.Location = new System.Drawing.Point(0, 25);
            this.webBrowser2.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser2.Name = "webBrowser2";
            this.webBrowser2.ScriptErrorsSuppressed = true;
            this.webBrowser2.Size = new System.Drawing.Size(1189, 574);
            this.webBrowser2.TabIndex = 3;
            this.webBrowser2.Url = new System.Uri("https://go.scriptportal.example/config/LoginPage.aspx?CSS=PW", System.UriKind.Absolute);
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonRemoteCommandLogin,
            this.toolStripSeparator2});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(1189, 25);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // toolStripButtonRemoteCommandLogin
            // 
            this.toolStripButtonRemoteCommandLogin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButtonRemoteCommandLogin.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButtonRemoteCommandLogin.Image")));
            this.toolStripButtonRemoteCommandLogin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButtonRemoteCommandLogin.Name = "toolStripButtonRemoteCommandLogin";
            this.toolStripButtonRemoteCommandLogin.Size = new System.Drawing.Size(41, 22);
            this.toolStripButtonRemoteCommandLogin.Text = "Login";
            this.toolStripButtonRemoteCommandLogin.Click += new System.EventHandler(this.toolStripButtonRemoteCommandLogin_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // panel7
            // 
            this.panel7.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel7.Controls.Add(this.leftSpacerPanel);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel7.Location = new System.Drawing.Point(0, 57);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(8, 643);
            this.panel7.TabIndex = 6;
            // 
            // leftSpacerPanel
            // 
            this.leftSpacerPanel.BackColor = System.Drawing.Color.Black;
            this.leftSpacerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.leftSpacerPanel.Location = new System.Drawing.Point(0, 0);
            this.leftSpacerPanel.Name = "leftSpacerPanel";
            this.leftSpacerPanel.Size = new System.Drawing.Size(8, 2);
            this.leftSpacerPanel.TabIndex = 0;
            // 
            // panel8
            // 
            this.panel8.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel8.Controls.Add(this.topSpacerPanel);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel8.Location = new System.Drawing.Point(8, 57);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(1205, 10);
            this.panel8.TabIndex = 7;
            // 
            // topSpacerPanel
            // 
            this.topSpacerPanel.BackColor = System.Drawing.Color.Black;
            this.topSpacerPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.topSpacerPanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.topSpacerPanel.Location = new System.Drawing.Point(0, 0);
            this.topSpacerPanel.Name = "topSpacerPanel";
            this.topSpacerPanel.Size = new System.Drawing.Size(1205, 2);
            this.topSpacerPanel.TabIndex = 0;
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel9.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel9.Location = new System.Drawing.Point(8, 692);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(1205, 8);
            this.panel9.TabIndex = 8;
            // 
            // panel10
            // 
            this.panel10.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panel10.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel10.Location = new System.Drawing.Point(1205, 67);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(8, 625);
            this.panel10.TabIndex = 9;
            // 
            // mainPanel
            // 
            this.mainPanel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mainPanel.Controls.Add(this.tabControl1);
            this.mainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainPanel.Location = new System.Drawing.Point(8, 67);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new System.Drawing.Size(1197, 625);
            this.mainPanel.TabIndex = 10;
            // 
            // shortcut1
            // 
            this.shortcut1.Text = "Trend Graph";
            // 
            // shortcut2
            // 
            this.shortcut2.Text = "System Compare";
            // 
            // shortcut3
            // 
            this.shortcut3.Text = "Application Compare";
            // 
            // notificationsMenuItem
            // 
            this.notificationsMenuItem.Text = "Notification Rules...";
            // 
            // menuItem20
            // 
            this.menuItem20.Text = "ProactiveWatch";
            // 
            // mixedTool1
            // 
            this.mixedTool1.Text = "mixedTool1";
            // 
            // varLogoTool
            // 
            this.varLogoTool.Image = ((System.Drawing.Image)(resources.GetObject("varLogoTool.Image")));
            // 
            // checkTool1
            // 
            this.checkTool1.Image = ((System.Drawing.Image)(resources.GetObject("checkTool1.Image")));
            this.checkTool1.Text = "checkTool1";
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 5000;
            this.toolTip1.InitialDelay = 100;
            this.toolTip1.ReshowDelay = 100;
            this.toolTip1.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTip1_Popup_1);
            // 
            // interfaceInitializeTimer
            // 
            this.interfaceInitializeTimer.Enabled = true;
            this.interfaceInitializeTimer.Tick += new System.EventHandler(this.interfaceInitializeTimer_Tick);
            // 
            // labelTool1
            // 
            this.labelTool1.Text = "labelTool1";
            // 
            // defExtensionMenuItem
            // 
            this.defExtensionMenuItem.Text = "Configure Extension...";
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // dashboardTimer
            // 
            this.dashboardTimer.Interval = 30000;
            this.dashboardTimer.Tick += new System.EventHandler(this.dashboardTimer_Tick);
            // 
            // menuItem27
            // 
            this.menuItem27.Text = "Monitoring Templates";
            // 
            // imageList16
            // 
            this.imageList16.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList16.ImageStream")));
            this.imageList16.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList16.Images.SetKeyName(0, "LOCK");
            // 
            // imageListSev
            // 
            this.imageListSev.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSev.ImageStream")));
            this.imageListSev.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListSev.Images.SetKeyName(0, "RED");
            this.imageListSev.Images.SetKeyName(1, "BLUE");
            this.imageListSev.Images.SetKeyName(2, "YELLOW");
            this.imageListSev.Images.SetKeyName(3, "GREEN");
            // 
            // menuItem32
            // 
            this.menuItem32.Text = "Copy ";
            // 
            // imageList1212
            // 
            this.imageList1212.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1212.ImageStream")));
            this.imageList1212.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1212.Images.SetKeyName(0, "win1212.jpg");
            this.imageList1212.Images.SetKeyName(1, "sun1212.jpg");
            this.imageList1212.Images.SetKeyName(2, "suse1212.jpg");
            this.imageList1212.Images.SetKeyName(3, "redhat1212.jpg");
            this.imageList1212.Images.SetKeyName(4, "hp1212.jpg");
            this.imageList1212.Images.SetKeyName(5, "debian1212.jpg");
            this.imageList1212.Images.SetKeyName(6, "linux1212.jpg");
            this.imageList1212.Images.SetKeyName(7, "rdp1212.jpg");
            this.imageList1212.Images.SetKeyName(8, "red-status.gif");
            // 
            // menuItem30
            // 
            this.menuItem30.Shortcut = System.Windows.Forms.Shortcut.CtrlF5;
            this.menuItem30.Text = "Refresh All";
            this.menuItem30.Click += new Xceed.SmartUI.SmartItemClickEventHandler(this.menuItem30_Click);
            // 
            // onLoadTimer
            // 
            this.onLoadTimer.Interval = 15;
            this.onLoadTimer.Tick += new System.EventHandler(this.onLoadTimer_Tick);
            // 
            // reconnectTimer
            // 
            this.reconnectTimer.Enabled = true;
            this.reconnectTimer.Interval = 1000;
            this.reconnectTimer.Tick += new System.EventHandler(this.reconnectTimer_Tick);
            // 
            // MainUIForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.LightBlue;
            this.ClientSize = new System.Drawing.Size(1213, 723);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.panel10);
            this.Controls.Add(this.panel9);
            this.Controls.Add(this.panel8);
            this.Controls.Add(this.panel7);
            this.Controls.Add(this.smartToolBar1);
            this.Controls.Add(this.smartMenuBar1);
            this.Controls.Add(this.smartStatusBar);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainUIForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ProactiveWatch Explorer - v2.0";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.MainUIForm_Load);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.Resize += new System.EventHandler(this.MainUIForm_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.smartMenuBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartToolBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.smartStatusBar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timer1)).EndInit();
            this.tabControl1.ResumeLayout(false);
            this.sysGridTabPage.ResumeLayout(false);
            this.systemInsetPanel.ResumeLayout(false);
            this.graphicalViewPanel.ResumeLayout(false);
            this.refreshMenuItem1.ResumeLayout(false);
            this.logicalViewSplitContainer1.Panel1.ResumeLayout(false);
            this.logicalViewSplitContainer1.Panel2.ResumeLayout(false);
            this.logicalViewSplitContainer1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.logicialViewSmartTreeView)).EndInit();
            this.panel12.ResumeLayout(false);
            this.panel13.ResumeLayout(false);
            this.treeSelPanel.ResumeLayout(false);
            this.summaryViewPanel.ResumeLayout(false);
            this.dashBoardTopPanel.ResumeLayout(false);
            this.dashBoardTopPanel.PerformLayout();
            this.mapViewPanel.ResumeLayout(false);
            this.mapViewInnerPanel.ResumeLayout(false);
            this.systemsPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.diagramViewPanel.ResumeLayout(false);
            this.diagramFramePanel.ResumeLayout(false);
            this.panel14.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.diagramFilterWinComboBox.DropDownControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.diagramFilterWinComboBox)).EndInit();
            this.diagramFilterWinComboBox.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.systemsTabStrip)).EndInit();
            this.alarmListTabPage.ResumeLayout(false);
            this.deferredAlarmPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.deferGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRow1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow3)).EndInit();
            this.panel6.ResumeLayout(false);
            this.activeAlarmPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.alarmGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).EndInit();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.patchingTabPage.ResumeLayout(false);
            this.panel11.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.patchingGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow4)).EndInit();
            this.panelPatchingUpper.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.remoteCmdTabPage.ResumeLayout(false);
            this.remoteCmdTabPage.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.panel7.ResumeLayout(false);
            this.panel8.ResumeLayout(false);
            this.mainPanel.ResumeLayout(false);
            this.ResumeLayout(false);

		}
    }
}
