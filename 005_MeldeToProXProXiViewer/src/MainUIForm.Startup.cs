/*
 * Builds the main monitoring window at startup and applies the user's saved preferences to it. The
 * constructor initializes the control licenses, the designer components, the column viewers and
 * the UI. It then enables the timer and calls ApplyUserDefaults, and clears _GUILoading last.
 * ApplyUserDefaults reads the configuration held by _pc to choose tabs, filters, column widths and
 * flags, and loads custom menu links from an ini file. When a connection is up, it also rebuilds
 * the tab strip from department parameters and the user's role. mi_Click uses the _linkHash filled
 * there to open or run a link, and Dispose stops the timer before releasing components.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.IO;
using System.IO.IsolatedStorage;
using System.Resources;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Web;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.ProXiViewer.Tools;
using Xceed.Chart;
using Xceed.Editors;
using Xceed.Grid;
using Xceed.SmartUI;
using Xceed.SmartUI.Controls.StatusBar;
using Xceed.SmartUI.Controls.TabStrip;
using Xceed.SmartUI.Controls.ToolBar;

namespace MeldeTo.ProX.ProXiViewer {
	public partial class MainUIForm : System.Windows.Forms.Form, IAlarmConsumer {
		/// <summary>
		/// Overwritten in ApplyUserDefaults: any saved BeepOnChange value other than "true" turns
		/// it off, and a missing value turns it on.
		/// </summary>
		public bool BEEP_ON_CHANGE = false;
		/// <summary>
		/// Set the same way from the HotTracking preference, so any value except "true" disables
		/// hot tracking.
		/// </summary>
		private bool ENABLE_HOTTRACKING = true;
		private int FLASH_MINUTES = 5;
		/// <summary>
		/// Replaced by the department's HelpURL parameter when one is present at connect time.
		/// </summary>
		private string _helpURL = "http://www.support.example";
		/// <summary>
		/// Stays true for the whole constructor and becomes false only after ApplyUserDefaults has
		/// run.
		/// </summary>
		private bool _GUILoading = true;
		private DateTime _hoverStartTime = DateTime.Now;
		private bool _reconnectNow = false;
		/*
		 * This is a Hashtable containing column names as the key and the
		 * preferred width in pixels as the value.
		 */
		private Hashtable _preferredColWidth = new Hashtable();
		private bool _dashboardInitialized = false;
		private bool refreshGridNow = false;
		private bool newEvent = false;
		private string newEventStr = "No New Events";

		/// <summary>
		/// Maps each custom link's menu text to its target string; mi_Click looks targets up by the
		/// clicked item's text.
		/// </summary>
		private Hashtable _linkHash = new Hashtable();
		/// <summary>
		/// Set before the ini file is read, so a failed read is not tried again on later calls.
		/// </summary>
		private bool _linksLoaded = false;

        private ConnectForm _connectForm = null;
		public bool _pause = false;

		private StatusViewer gStatusViewer = new StatusViewer();
        private BlankCellViewer gStatusColHeaderViewer = new BlankCellViewer();
        private BlankCellViewer gStatusColHeaderHorizViewer = new BlankCellViewer();
        /// <summary>
        /// Replaced by the GroupBy preference, which falls back to "Customer".
        /// </summary>
        private string _defaultGroupBy = "Customer";  // Default to viewing status by Customer grouping
        private int _IDColumnIndex = 1;  // The index number of the ID column in the template
        private string[] _selectedColumns = null;
        private string[] _availableColumns = null;
        private bool _manuallyPaused = false;
		private string _saveFileName = null;
		private int _saveFileType = -1;

		private Font AAIFONT = new Font("Microsoft Sans Serif", 8.25f,
			System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
			((System.Byte) (0)));

		//  the sum of all alarms in the last 24 hours
		private int _viewMinutesBack = 1440;

		/// <summary>
		/// Used as the fallback when the DefaultLogicalView preference is missing, then replaced by
		/// the stored value.
		/// </summary>
		private string DEFAULT_LOGICAL_TEMPLATE = "Customer->Location->Computer";

		private string _defaultTitle    = "";

		//  Handles check off and perform action when tool tip about to show
		private PopupEventHandler _toolTip1Popup	= null;
        private Font FONT_SLANTROW_BOLD = new System.Drawing.Font("Verdana", 8.0f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
        private Font FONT_SLANTROW      = new System.Drawing.Font("Verdana", 8.0f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        private MenuItem _fillCellsPopupMenuItem       = null;
		private MenuItem _setMonTemplPopupMenuItem     = null;
		private MenuItem _setGoldenServerPopupMenuItem = null;
		private MenuItem _createGoldenServerPopupMenuItem = null;
		private MenuItem _manageServerPopupMenuItem = null;
		private MenuItem _alarmWorkAlarm	           = null;
		private MenuItem _remoteCommandMI              = null;
		private MenuItem _remoteControlQuickConnectMI  = null;
		private MenuItem _remoteControlMI              = null;

		private Hashtable gCellPrevColorHash = new Hashtable();

		private System.EventHandler _HotTrackingEnter	= null;
		private System.EventHandler _HotTrackingLeave	= null;

		string[][] _prevGridData = null;

		Hashtable _customerLookup = null;
		private System.EventHandler _gridCellDoubleClick = null;
		private System.EventHandler _gridCellClick = null;
		private Hashtable _prevFlashedRows = new Hashtable();
		private Hashtable _currFlashedRows = new Hashtable();

		private	AlarmData[]				_oneshot				= new AlarmData[] {};
		private	AlarmData[]				_endedAlarms			= new AlarmData[] {};
		private	DateTime				_lastOneShotSnapShotTaken	= DateTime.MinValue;
		private int						ONESHOT_MINTHRESH			= 60;
		private ArrayList				_oneshotAlarmList			= new ArrayList();
		private ReadAlarmJob			_oneshotReadJob				= null;

		int _total = 0;
		int _alarming = 0;

		private Hashtable _prevState = new Hashtable();
		private Font _cellFont = new Font("Microsoft Sans Serif", 0.1f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte) (0)));

		private int lastFoundRow = 0;
		private bool _startup = true;

		// Added for reconecting after failure + number ranges for timer events
		private int _reconnectCountDown = 1;
		private int _sumReloadCountDown = 1;
		private bool _connecting = false;

		private DateTime lastBeepTime = DateTime.MinValue;		// last time we played our beep

		System.Media.SoundPlayer myPlayer = new System.Media.SoundPlayer();

		private Font LABELFONT = new Font("Microsoft San Serif", 8, FontStyle.Regular, GraphicsUnit.Point);
		private Font VALUEFONT = new Font("Microsoft San Serif", 14, FontStyle.Bold, GraphicsUnit.Point);

		private string _selectedView = null;
        private DateViewer gDateViewer = new DateViewer();
		private SeverityViewer gSeverityViewer = new SeverityViewer();
		private bool _alarmListDirty = true;
		private MeldeTo.ProX.Common.Data.AlarmData[] _alarmList = new AlarmData[]{};
		private System.EventHandler _alarmGridDoubleClick = null;
		private System.EventHandler _deferGridDoubleClick = null;
		private ArrayList _newAlarms = new ArrayList();
		private ArrayList _deferredAlarms = new ArrayList();

		private Hashtable group_online = new Hashtable();
		private Hashtable group_offline = new Hashtable();
		private Hashtable group_notrebooted = new Hashtable();
		private Hashtable group_rebooted = new Hashtable();
		private Hashtable group_latencyok = new Hashtable();
		private Hashtable group_latencyalarm = new Hashtable();
		private Hashtable group_rtok = new Hashtable();
		private Hashtable group_rtalarm = new Hashtable();
		private Hashtable group_envok = new Hashtable();
		private Hashtable group_envalarm = new Hashtable();
		private Hashtable groups = new Hashtable();
		protected ArrayList _treeHierarchy = new ArrayList();
		private int _treeSelComboWidth = 125;
		private int _treeSelComboTop = 6;
		private int _treeSelComboSpacer = 25;
		private bool _loadingDiagramFilterList = false;
		private Font GRAPHLABELFONT = new Font("Microsoft San Serif", 7.5F, FontStyle.Regular, GraphicsUnit.Point);

		private Xceed.Grid.Cell _currentCell = null;
        private object _initializeLock = new object();
		private bool _initializeInterface = false;
        private bool _reloadMap = false;
        private string FMITRCPWD_FILENAME = "ProactiveWatchRC.pwd";
        private bool _fmitpwdFileChanged = true;
        private Hashtable _fmitpwdCache = new Hashtable();
		private String REMOTE_COMMAND_COLUMN = DbConnector.FmitRobotIDColumn;
		private ArrayList _alarmSummaryUserControlPool = new ArrayList();
		private ArrayList _alarmDeviceLimiter = new ArrayList();
		private int _onLoadnTimerEntry = 0;  // Used to avoid multiple onLoad and Timer1 events
		private Hashtable _patchHash = new Hashtable();
		private bool _patchingCustomerChanged = false;
		private System.EventHandler _patchGridCellDoubleClick = null;

		public MainUIForm() {
			// SmartUI license key
			Xceed.SmartUI.Licenser.LicenseKey = "<SMARTUI-LICENSE-KEY>";
			// XceedGrid license key
			Xceed.Grid.Licenser.LicenseKey = "<GRID-LICENSE-KEY>";
			// XceedEditors license key
			Xceed.Editors.Licenser.LicenseKey = "<EDITORS-LICENSE-KEY>";
			// XceedChart license key
			Xceed.Chart.Licenser.LicenseKey = "<CHART-LICENSE-KEY>";


		    // WriteAllText overwrites startup.txt on each call, so after a hang or crash the file
		    // names only the last step reached. Any write error is swallowed so this tracing
		    // cannot stop startup. The path is relative, so the file lands in the current working
		    // directory.
		    try { System.IO.File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + "Keys set. Entering constructor."); } catch (Exception) { }
			try { System.IO.File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + "BEFORE InitializeComponent()"); } catch (Exception) { }

			InitializeComponent();

			try { System.IO.File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + "AFTER InitializeComponent()"); } catch (Exception) { }

            // These viewers need the image lists that InitializeComponent creates, so they must be
            // built after it.
            gOSColumnViewer = new OSColumnViewer(imageList1212);
			gAlarmColumnViewer = new AlarmColumnViewer(imageList1212);
			gRemoteControlColumnViewer = new RemoteControlColumnViewer(imageList1212);
			gIconSeverityViewer = new IconSeverityViewer(imageListSev);


			SetImageList(imageList16);

			try { System.IO.File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + "Globals Set"); } catch (Exception) { }

			FixGUIElements();

			try { System.IO.File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + "Fixed GUI Elements"); } catch (Exception) { }

			InitializeProXiUI();

			try { System.IO.File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + "AFTER InitializeProXiUI()"); } catch (Exception) { }

			CreateToolObjects();

			try { System.IO.File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + "AFTER CreateToolObjects()"); } catch (Exception) { }

			// The timer starts before the saved defaults are applied.
			timer1.Enabled = true;
			try { System.IO.File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + "Timer1 enabled"); } catch (Exception) { }

			// The tab control is enabled only while ApplyUserDefaults selects tabs, and it is
			// disabled again when that call returns.
			tabControl1.Enabled = true;

			ApplyUserDefaults();
			tabControl1.Enabled = false;
			try { System.IO.File.WriteAllText("startup.txt", "" + DateTime.Now + ": " + "AFTER ApplyUserDefaults()"); } catch (Exception) { }

		   _GUILoading = false;
		}

		private void ApplyUserDefaults() {
			// The outer handler reports any failure in a dialog and abandons the remaining steps.
			// The column-width and link sections have their own handlers that only print the error
			// and let the method go on.
			try {
			ProXiViewerConfiguration pConfig = _pc.Configuration;

			// Element 0 picks the main tab: the alarm-list name selects the alarm list, and any
			// other value selects the systems grid. Element 1 then picks the logical or grid
			// sub-view. An empty array leaves the tabs unchanged.
			string[] tabInfo = pConfig.PreferredTab;

			if (tabInfo.Length > 0) {
				if (tabInfo[0].Equals(DbConnector.AlarmListTab))
					tabControl1.SelectedTab = alarmListTabPage;
				else {
					tabControl1.SelectedTab = sysGridTabPage;

					if (tabInfo.Length > 1) {
						if (tabInfo[1].Equals(DbConnector.LogicalViewTab))
							systemsTabStrip.SelectedItem = hierarchyViewTab;
					   else if (tabInfo[1].Equals(DbConnector.GridViewTab))
							systemsTabStrip.SelectedItem = gridViewTab;
					}
				}
			}

			DEFAULT_LOGICAL_TEMPLATE = pConfig.GetValue("ExplorerPref", "DefaultLogicalView", DEFAULT_LOGICAL_TEMPLATE);

			// Only the exact string "false" unchecks the box; any other stored value checks it.
			if (pConfig.GetValue("ExplorerPref", "HideNormal", "false").Equals("false")) {
				hideMarkedNormalCheckBox.Checked = false;
			} else {
				hideMarkedNormalCheckBox.Checked = true;
			}

            try {
                // The value is a tab-separated list of name/width pairs. For example,
                // "ID\t40\tName\t120" stores ID→40 and Name→120. An empty value splits into one
                // element, so reading index 1 throws and is caught. A trailing unpaired name
                // throws the same way, but the pairs parsed before it are kept.
                string[] columnNames = pConfig.GetValue("ExplorerPref", "ColumnWidths", "").Split('\t');
                for (int i = 0; i < columnNames.Length; i += 2) {
                    int columnWidth = Int32.Parse(columnNames[i+1]);
                    _preferredColWidth[columnNames[i]] = columnWidth;
                }
            } catch(Exception ex) { ProXiUtil.Print(ex); }

			if (!_linksLoaded) {
				_linksLoaded = true;
				// get proactive watch client custom ini
				try {
					// The ini file is read from the user's roaming application-data folder. If the
					// file is absent, no links are added.
					string fileName = Path.Combine(
						Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) ,
					  "ProactiveWatchExplorerCustom.ini");
					if (File.Exists(fileName)) {
						IniFile iniFile = new IniFile(fileName);
						IEnumerable itemOrder = iniFile.GetValueNames("Links");
						bool first = true;
						Xceed.SmartUI.Controls.MenuBar.MenuItem aMenuItem;
						// Each value under [Links] becomes a Tools menu item captioned with its
						// key. The separator goes in once, before the first item that has a value,
						// so no separator appears if no value is found.
						foreach (string it in itemOrder) {
							string val = iniFile.GetValue("Links", it, null);
							if (val != null) {
								_linkHash[it] = val;
								if (first) {
									this.toolsMainMenuItem.Items.Add(new Xceed.SmartUI.Controls.MenuBar.SeparatorMenuItem());
									first = false;
								}
								aMenuItem = new Xceed.SmartUI.Controls.MenuBar.MenuItem(it);
								aMenuItem.Click += new Xceed.SmartUI.SmartItemClickEventHandler(mi_Click);
								this.toolsMainMenuItem.Items.Add(aMenuItem);
							}
						}
					}
				} catch (Exception ex) { ProXiUtil.Print(ex); }
			}


			if(pConfig.GetValue("ExplorerPref", "HotTracking", "true").Equals("true"))
				this.ENABLE_HOTTRACKING = true;
			else
				this.ENABLE_HOTTRACKING = false;

			if(pConfig.GetValue("ExplorerPref", "BeepOnChange", "true").Equals("true"))
				this.BEEP_ON_CHANGE = true;
			else
				this.BEEP_ON_CHANGE = false;

			string filterBy = pConfig.GetValue("ExplorerPref", "FilterBy", "");
			string filter = pConfig.GetValue("ExplorerPref", "Filter", "");

			// The saved filter texts are matched exactly against the combo items. When no item
			// matches, the current selection stays as it is.
			for (int i = 0; i < this.filterComboBoxTool.Items.Count; i++) {
				if (filterBy.Equals(this.filterComboBoxTool.Items[i].Text)) {
					this.filterComboBoxTool.SelectedItem = this.filterComboBoxTool.Items[i];
					break;
				}
			}
			for (int i = 0; i < this.filterLimitComboBoxTool.Items.Count; i++) {
				if (filter.Equals(this.filterLimitComboBoxTool.Items[i].Text)) {
					this.filterLimitComboBoxTool.SelectedItem = this.filterLimitComboBoxTool.Items[i];
					break;
				}
			}

			_defaultGroupBy = pConfig.GetValue("ExplorerPref", "GroupBy", "Customer");

			// The department-dependent setup and the tab rebuild run only with a live connection
			// that is not in the middle of connecting. Otherwise the tab pages keep their designer
			// state.
			if (!_connecting && _pc.Connected) {
                // Check if HTTP Hyperlink base has been set
                Hashtable departmentParams = _pc.GetDepartmentParameters();
                if (departmentParams.ContainsKey("HelpName")) {
                    // The help menu caption becomes the department's help name followed by "...".
                    this.helpPITMenuItem.Text = (string)departmentParams["HelpName"] + "...";
                }
                if (departmentParams.ContainsKey("HelpURL")) {
                    this._helpURL = (string)departmentParams["HelpURL"];
                }

                this.SelectView(pConfig.GetValue("ExplorerPref", "EventTimeFrame", "Only Active Alarms"));

                // Handle UserTabs (Web tab and monitor then command tabs)
                tabControl1.TabPages.Clear();
                tabControl1.TabPages.Add(sysGridTabPage);
                tabControl1.TabPages.Add(alarmListTabPage);

                // Users restricted to a customer get only the two base tabs. Patching, remote
                // commands and web tabs are skipped for them.
                if(!UserManager.RestrictToCustomer()) {
                    // only add patching tab if allowed
                    if(true && (UserManager.IsAdmin() || UserManager.IsMaster() || UserManager.IsSuperUser())) {
					    tabControl1.TabPages.Add(this.patchingTabPage);
					}
					
					// add Remote Command tab if enabled
					bool enableRemoteCommand = false;	// disable by default
					// The remote-command tab is added when the parameter is absent. When it is
					// present, only the value "1" adds the tab.
					if(departmentParams.ContainsKey("WebTabEnableRemoteCommand")) {
						string enableRemoteCommandStr = (String)departmentParams["WebTabEnableRemoteCommand"];
						if(enableRemoteCommandStr.Equals("1"))
							enableRemoteCommand = true;
					}
					else {
						// allow by default
						enableRemoteCommand = true;
					}
					if(enableRemoteCommand) {
						// Add remote Commands
						tabControl1.TabPages.Add(this.remoteCmdTabPage);
					}

                    // Web tabs are numbered from 1: WebTab1, WebTab2 and so on. The loop stops at
                    // the first missing number or the first null or empty name, so a gap ends the
                    // sequence. Each tab's URL comes from the key "WebTabN|URL".
                    int tabIndex = 1;
                    while(departmentParams.ContainsKey("WebTab" + tabIndex)) {
                            string tabName = (String)departmentParams["WebTab" + tabIndex];
                            if(tabName == null || tabName.Equals(""))
                                break;
                            string tabUrl  = (String)departmentParams["WebTab" + tabIndex + "|URL"];

                            TabPage tp = new TabPage();
                            tp.Text = tabName;
                            tp.BorderStyle = BorderStyle.Fixed3D;
                            WebBrowser wb = new System.Windows.Forms.WebBrowser();
                            // A missing or malformed URL makes the Uri constructor throw. The
                            // error dialog is shown, but the tab is still added with an empty
                            // browser.
                            try {
                                wb.Url = new System.Uri(tabUrl);
                            } catch (Exception) {
                                ProXiUtil.ErrorDialog(this, "Error Creating Web Tab", "Invalid Web Tab URL: " + tabUrl);
                            }
                            wb.Dock = System.Windows.Forms.DockStyle.Fill;
                            tp.Controls.Add(wb);

                            this.tabControl1.TabPages.Add(tp);
                            tabIndex++;
                    }
                }
			}
			} catch (Exception ex) {
				ProXiUtil.ErrorDialog(this, "Error Applying User Defaults", ex);
			}
		}

		/// <summary>
		/// Handles clicks on the custom link items added from the ini file. A caption with no entry
		/// in _linkHash is ignored.
		/// </summary>
		private void mi_Click(object sender, Xceed.SmartUI.SmartItemClickEventArgs e) {
			if (sender is Xceed.SmartUI.Controls.MenuBar.MenuItem) {
				string linkName = ((Xceed.SmartUI.Controls.MenuBar.MenuItem)sender).Text;
				string link = (string)_linkHash[linkName];
				if (link == null)
					return;
				// Targets with an http or https prefix open in a new search form. Anything else is
				// passed to ProXiUtil.ExecuteCommand.
				if (link.StartsWith("http://") || link.StartsWith("https://")) {
					WebSearchForm searchForm = new WebSearchForm(_pc);
					searchForm.GotoURL(link);
					searchForm.Show();
				} else {
					ProXiUtil.ExecuteCommand(link);
				}
			}
		}

		/// <summary>
		/// Clears the dashboard and group-latency tool references. The constructor calls it after
		/// the UI is initialized.
		/// </summary>
		protected void CreateToolObjects() {
		    _dashboardTool = null;
		    _groupLatTool = null;
		}
		#region Disposal
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if(components != null) {
					// The timer is stopped before the components are disposed, so no further Tick
					// events are raised during disposal.
					timer1.Enabled = false;
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
