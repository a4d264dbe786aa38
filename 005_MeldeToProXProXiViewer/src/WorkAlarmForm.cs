/*
 * A window for working a single alarm. The constructor takes a connector and an alarm, then fills
 * the alarm text, diagnostics summary and break/fix policy text from that connector. The Load
 * event fetches the client's profile to fill the profile and application grids and shows who the
 * alarm is assigned to. When a defer reason is passed in, the defer panel switches to a read-only
 * mode and the defer button turns deferral off instead of on. The remaining buttons and links
 * assign, defer, clear, mark normal, copy, submit a ticket or open other forms; many of them ask
 * the main form, if one was set through SetMainUIForm, to reload its alarm list.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Xceed.Grid;
using System.Text;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;


namespace MeldeTo.ProX.ProXiViewer
{
	public class WorkAlarmForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The alarm being worked; every action handler reads its ClientId, AlarmId or
		/// SubsystemData.
		/// </summary>
		private MeldeTo.ProX.Common.Data.AlarmData _alarm = null;
        /// <summary>
        /// Diagnostics fetched in LoadAlarmDetail and kept so the clipboard link can include them
        /// without asking the connector again.
        /// </summary>
        private DiagnosticData _diag = null;
        /// <summary>
        /// Filled in the Load handler; only the first element is shown in the grids.
        /// </summary>
        private MeldeTo.ProX.Common.Data.ProfileData[] _profileData = null;
        private String _clientName = "";
        private ProXiConnector _pc;
        /// <summary>
        /// A non-null reason marks the alarm as already deferred and puts the defer panel into its
        /// enable mode.
        /// </summary>
        private String _reason = null;
        /// <summary>
        /// Only shown as part of the "Deferred until" text, and only when a reason was given.
        /// </summary>
        private String _deferred = null;
        /// <summary>
        /// Chooses the branch in deferButton_Click: false sets a new deferral, true turns the
        /// existing one off for each subsystem.
        /// </summary>
        private bool _isDeferred = false;
        /// <summary>
        /// Stays null unless SetMainUIForm is called; while null, actions skip reloading the main
        /// form's alarm list.
        /// </summary>
        private MainUIForm _mainUIForm = null;
        private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button workOnButton;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button deferButton;
        private System.Windows.Forms.Button closeButton;
		private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TabPage tabPage5;
        private System.Windows.Forms.TextBox alarmDiagSumTextBox;
        private System.Windows.Forms.RichTextBox alarmTextBox;
        private System.Windows.Forms.LinkLabel alarmHistoryLinkLabel;
        private Xceed.Grid.GridControl appGridControl;
        private Xceed.Grid.Column column10;
        private Xceed.Grid.Column column11;
        private Xceed.Grid.ColumnManagerRow columnManagerRow2;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column10;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow2column11;
        private Xceed.Grid.GridControl profileGridControl;
        private Xceed.Grid.Column column12;
        private Xceed.Grid.Column column13;
        private Xceed.Grid.ColumnManagerRow columnManagerRow3;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column12;
        private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow3column13;
        private System.Windows.Forms.TextBox deferReasonTextBox;
        private System.Windows.Forms.TextBox deferMinTextBox;
        private System.Windows.Forms.TextBox deferHrTextBox;
        private System.Windows.Forms.Label deferLabel2;
        private System.Windows.Forms.Label deferLabel1;
		private System.Windows.Forms.Label assignedLinkLabel;
        private System.Windows.Forms.LinkLabel emailAlarmLinkLabel;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.LinkLabel clearAlarmLinkLabel;
        private System.Windows.Forms.LinkLabel markNormalLinkLabel;
		private System.Windows.Forms.LinkLabel linkLabel1;
        private System.Windows.Forms.TabPage tabPageBreakFix;
        private System.Windows.Forms.RichTextBox richTextBoxBreakFix;
        private System.Windows.Forms.LinkLabel createTicketLinkLabel;
        private System.Windows.Forms.LinkLabel remoteCommandLinkLabel;
        private System.Windows.Forms.LinkLabel manageComputerLinkLabel;
	
		private System.ComponentModel.Container components = null;

		public WorkAlarmForm(ProXiConnector pc, MeldeTo.ProX.Common.Data.AlarmData alarm, String reason, String deferred)
		{
			// Must run before the lines below, which set properties on controls that are created
			// here.
			InitializeComponent();

            _pc = pc;
			_alarm = alarm;
            _reason = reason;
            _deferred = deferred;
            // The hours and minutes inputs are hidden, and the hours label is reused as a status
            // line; its width is raised to 300 so the longer text fits.
            if (reason != null)
            {
                _isDeferred = true;
                deferReasonTextBox.Text = _reason;
                deferReasonTextBox.Enabled = false;
                deferHrTextBox.Visible = false;
                deferMinTextBox.Visible = false;
                deferLabel2.Visible = false;
                deferLabel1.Text = "Deferred until " + _deferred;
                deferLabel1.Width = 300;
                deferButton.Text = "Enable";
            }

            // The client name is fetched before LoadAlarmDetail because the alarm text and the
            // title both use _clientName.
            _clientName = _pc.GetClientName(alarm.ClientId);
            this.Text = "Work Alarm #" + alarm.AlarmId + ": " + _clientName;
            LoadAlarmDetail(_alarm);
            LoadBreakFixPolicy(_alarm);

			ProXiUtil.ModifyFormTitle(this, pc);
        }

        /// <summary>
        /// Builds one block per alarm subsystem in the form "Column:\nsuggestion\n\n". The policy
        /// lookup falls back from the client to the customer to the global policy. For example, if
        /// the client policy is empty and the customer policy is "Reboot", the block reads "Reboot"
        /// and the global policy is never asked for. An alarm with no subsystems leaves the box
        /// empty.
        /// </summary>
        private void LoadBreakFixPolicy(AlarmData alarm)
        {
            StringBuilder suggestionText = new StringBuilder();
            AlarmSubsystemData[] alarmSubsystems = alarm.SubsystemData;
            foreach (AlarmSubsystemData alarmSubsystem in alarmSubsystems)
            {
                SubsystemType gridDataType = alarmSubsystem.Type;
                String gridColumn = SubsystemData.GetGridColumnName(gridDataType);
                String suggestion = "";
                
                suggestion = _pc.GetResponsePolicyForClient(gridColumn, alarm.ClientId);
                // Null and empty strings both count as having no policy, so the lookup moves on to
                // the customer level.
                if (String.IsNullOrEmpty(suggestion))
                {
                    String customerName = _pc.GetCustomerName(alarm.ClientId);                    
                    suggestion = _pc.GetResponsePolicyforCustomer(gridColumn, customerName);
                }
                if (String.IsNullOrEmpty(suggestion))
                {
                    suggestion = _pc.GetResponsePolicy(gridColumn);
                }
                                
                // The heading uses the common display name for the grid column, while the lookups
                // above use the raw column name.
                suggestionText.Append(ProXiUtil.GetCommonColumnName(gridColumn));
                suggestionText.Append(":\n");
                suggestionText.Append(suggestion).Append("\n\n");
            }
            richTextBoxBreakFix.Text = suggestionText.ToString();
        }

        public void SetMainUIForm(MainUIForm frm)
        {
            _mainUIForm = frm;
        }

        protected void LoadAlarmDetail(AlarmData alarm)
        {
            // Depends on _clientName, which the constructor sets before calling this method.
            alarmTextBox.Text = alarm.ToString(_clientName, _pc.DepartmentToServerTimeOffset);

            DiagnosticData diag = _pc.GetDiagnostic(alarm.AlarmId);
            // The diagnostics object is stored before it is displayed; the clipboard link reads it
            // later.
            _diag = diag;
            LoadAlarmDiagnostics(diag);
		}

        protected void LoadAlarmDiagnostics(DiagnosticData diag)
        {
			// A multiline TextBox only breaks lines on "\r\n", so bare "\n" separators are widened
			// first.
			string text = diag.ToString().Replace("\n", "\r\n");
			alarmDiagSumTextBox.Text = text;
        }

        /// <summary>
        /// Replaces the grid's rows with one attribute/value row for each entry of the extended
        /// profile table. Hashtable order is not fixed, but the designer sets the attribute column
        /// to sort ascending. The cell keys "attrib" and "value" must match the names passed to
        /// Initialize in InitializeComponent.
        /// </summary>
        protected void LoadDeviceProfile(ProfileData pdata)
        {
            Hashtable profileAttrs = ProXiUtil.GetExtendedProfileData(pdata);
            System.Collections.IEnumerator keys = profileAttrs.Keys.GetEnumerator();

            profileGridControl.DataRows.Clear();
            // BeginInit and EndInit are paired in try/finally, so the grid leaves batch mode even
            // if adding a row throws.
            try
            {
                    profileGridControl.BeginInit();
                    while (keys.MoveNext())
                    {
                            string attr = (string)keys.Current;
                            string val = (string)profileAttrs[attr];

                            DataRow row = profileGridControl.DataRows.AddNew();
                            row.Cells["attrib"].Value = attr;
                            row.Cells["value"].Value = val;
                            row.EndEdit();
                    }
            }
            finally
            {
                profileGridControl.EndInit();
            }
        }

        /// <summary>
        /// Only the keys of the applications table are used, as names; each version comes from a
        /// separate lookup on the profile. Rows are cleared first, so a second call replaces the
        /// list instead of appending to it. The grid sorts by the Name column.
        /// </summary>
        protected void LoadApplicationList(ProfileData pdata)
        {
            Hashtable applications = pdata.GetApplications();
            appGridControl.DataRows.Clear();

            try
            {
				appGridControl.BeginInit();
				foreach (String name in applications.Keys)
				{
					String version = pdata.GetApplicationVersion(name);
					DataRow row = appGridControl.DataRows.AddNew();
					row.Cells["Name"].Value = name;
					row.Cells["Version"].Value = version;
					row.EndEdit();
				}
            }
            finally
            {
                appGridControl.EndInit();
            }
        }
		#region Windows Form Designer generated code
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null ) 
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WorkAlarmForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.alarmTextBox = new System.Windows.Forms.RichTextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPageBreakFix = new System.Windows.Forms.TabPage();
            this.richTextBoxBreakFix = new System.Windows.Forms.RichTextBox();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.alarmDiagSumTextBox = new System.Windows.Forms.TextBox();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.profileGridControl = new Xceed.Grid.GridControl();
            this.column12 = new Xceed.Grid.Column();
            this.column13 = new Xceed.Grid.Column();
            this.columnManagerRow3 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow3column12 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow3column13 = new Xceed.Grid.ColumnManagerCell();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.appGridControl = new Xceed.Grid.GridControl();
            this.column10 = new Xceed.Grid.Column();
            this.column11 = new Xceed.Grid.Column();
            this.columnManagerRow2 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow2column10 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow2column11 = new Xceed.Grid.ColumnManagerCell();
            this.label1 = new System.Windows.Forms.Label();
            this.workOnButton = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.deferButton = new System.Windows.Forms.Button();
            this.deferReasonTextBox = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.deferMinTextBox = new System.Windows.Forms.TextBox();
            this.deferHrTextBox = new System.Windows.Forms.TextBox();
            this.deferLabel2 = new System.Windows.Forms.Label();
            this.deferLabel1 = new System.Windows.Forms.Label();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.remoteCommandLinkLabel = new System.Windows.Forms.LinkLabel();
            this.manageComputerLinkLabel = new System.Windows.Forms.LinkLabel();
            this.emailAlarmLinkLabel = new System.Windows.Forms.LinkLabel();
            this.alarmHistoryLinkLabel = new System.Windows.Forms.LinkLabel();
            this.closeButton = new System.Windows.Forms.Button();
            this.assignedLinkLabel = new System.Windows.Forms.Label();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.createTicketLinkLabel = new System.Windows.Forms.LinkLabel();
            this.clearAlarmLinkLabel = new System.Windows.Forms.LinkLabel();
            this.markNormalLinkLabel = new System.Windows.Forms.LinkLabel();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPageBreakFix.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.profileGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow3)).BeginInit();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.appGridControl)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.alarmTextBox);
            this.groupBox1.Location = new System.Drawing.Point(8, 8);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(336, 200);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alarm";
            // 
            // alarmTextBox
            // 
            this.alarmTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alarmTextBox.Location = new System.Drawing.Point(3, 16);
            this.alarmTextBox.Name = "alarmTextBox";
            this.alarmTextBox.Size = new System.Drawing.Size(330, 181);
            this.alarmTextBox.TabIndex = 0;
            this.alarmTextBox.Text = "richTextBox1";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.tabControl1);
            this.groupBox2.Location = new System.Drawing.Point(352, 8);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(360, 499);
            this.groupBox2.TabIndex = 1;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Diagnostics";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPageBreakFix);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Controls.Add(this.tabPage5);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(3, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(354, 480);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPageBreakFix
            // 
            this.tabPageBreakFix.Controls.Add(this.richTextBoxBreakFix);
            this.tabPageBreakFix.Location = new System.Drawing.Point(4, 22);
            this.tabPageBreakFix.Name = "tabPageBreakFix";
            this.tabPageBreakFix.Size = new System.Drawing.Size(346, 454);
            this.tabPageBreakFix.TabIndex = 5;
            this.tabPageBreakFix.Text = "Break/Fix Policy";
            this.tabPageBreakFix.UseVisualStyleBackColor = true;
            // 
            // richTextBoxBreakFix
            // 
            this.richTextBoxBreakFix.Dock = System.Windows.Forms.DockStyle.Fill;
            this.richTextBoxBreakFix.Location = new System.Drawing.Point(0, 0);
            this.richTextBoxBreakFix.Name = "richTextBoxBreakFix";
            this.richTextBoxBreakFix.Size = new System.Drawing.Size(346, 454);
            this.richTextBoxBreakFix.TabIndex = 0;
            this.richTextBoxBreakFix.Text = "";
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.alarmDiagSumTextBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(346, 454);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Summary";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // alarmDiagSumTextBox
            // 
            this.alarmDiagSumTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.alarmDiagSumTextBox.Location = new System.Drawing.Point(0, 0);
            this.alarmDiagSumTextBox.Multiline = true;
            this.alarmDiagSumTextBox.Name = "alarmDiagSumTextBox";
            this.alarmDiagSumTextBox.Size = new System.Drawing.Size(346, 454);
            this.alarmDiagSumTextBox.TabIndex = 0;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.profileGridControl);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(346, 454);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Profile";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // profileGridControl
            // 
            this.profileGridControl.Columns.Add(this.column12);
            this.profileGridControl.Columns.Add(this.column13);
            this.profileGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileGridControl.FixedHeaderRows.Add(this.columnManagerRow3);
            this.profileGridControl.Location = new System.Drawing.Point(0, 0);
            this.profileGridControl.Name = "profileGridControl";
            this.profileGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column12});
            this.profileGridControl.Size = new System.Drawing.Size(346, 454);
            this.profileGridControl.TabIndex = 1;
            // 
            // column12
            // 
            this.column12.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.column12.Title = "Attribute";
            this.column12.VisibleIndex = 0;
            this.column12.Width = 150;
            this.column12.Initialize("attrib", typeof(string));
            // 
            // column13
            // 
            this.column13.SortDirection = Xceed.Grid.SortDirection.None;
            this.column13.Title = "Value";
            this.column13.VisibleIndex = 1;
            this.column13.Width = 454;
            this.column13.Initialize("value", typeof(string));
            // 
            // columnManagerRow3
            // 
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column12);
            this.columnManagerRow3.Cells.Add(this.cellcolumnManagerRow3column13);
            // 
            // cellcolumnManagerRow3column12
            // 
            this.cellcolumnManagerRow3column12.Initialize("attrib");
            // 
            // cellcolumnManagerRow3column13
            // 
            this.cellcolumnManagerRow3column13.Initialize("value");
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.appGridControl);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(346, 454);
            this.tabPage5.TabIndex = 4;
            this.tabPage5.Text = "Application";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // appGridControl
            // 
            this.appGridControl.Columns.Add(this.column10);
            this.appGridControl.Columns.Add(this.column11);
            this.appGridControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.appGridControl.FixedHeaderRows.Add(this.columnManagerRow2);
            this.appGridControl.Location = new System.Drawing.Point(0, 0);
            this.appGridControl.Name = "appGridControl";
            this.appGridControl.RowSelectorPane.Visible = false;
            this.appGridControl.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column10});
            this.appGridControl.Size = new System.Drawing.Size(346, 454);
            this.appGridControl.TabIndex = 1;
            // 
            // column10
            // 
            this.column10.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.column10.VisibleIndex = 0;
            this.column10.Width = 175;
            this.column10.Initialize("Name", typeof(string));
            // 
            // column11
            // 
            this.column11.SortDirection = Xceed.Grid.SortDirection.None;
            this.column11.VisibleIndex = 1;
            this.column11.Width = 459;
            this.column11.Initialize("Version", typeof(string));
            // 
            // columnManagerRow2
            // 
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column10);
            this.columnManagerRow2.Cells.Add(this.cellcolumnManagerRow2column11);
            // 
            // cellcolumnManagerRow2column10
            // 
            this.cellcolumnManagerRow2column10.Initialize("Name");
            // 
            // cellcolumnManagerRow2column11
            // 
            this.cellcolumnManagerRow2column11.Initialize("Version");
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(16, 224);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(87, 23);
            this.label1.TabIndex = 2;
            this.label1.Text = "Assigned to:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // workOnButton
            // 
            this.workOnButton.Location = new System.Drawing.Point(264, 224);
            this.workOnButton.Name = "workOnButton";
            this.workOnButton.Size = new System.Drawing.Size(75, 23);
            this.workOnButton.TabIndex = 4;
            this.workOnButton.Text = "Assign";
            this.workOnButton.Click += new System.EventHandler(this.workOnButton_Click);
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.deferButton);
            this.groupBox3.Controls.Add(this.deferReasonTextBox);
            this.groupBox3.Controls.Add(this.label4);
            this.groupBox3.Controls.Add(this.deferMinTextBox);
            this.groupBox3.Controls.Add(this.deferHrTextBox);
            this.groupBox3.Controls.Add(this.deferLabel2);
            this.groupBox3.Controls.Add(this.deferLabel1);
            this.groupBox3.Location = new System.Drawing.Point(8, 256);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(336, 96);
            this.groupBox3.TabIndex = 5;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Defer Alarm";
            // 
            // deferButton
            // 
            this.deferButton.Location = new System.Drawing.Point(256, 64);
            this.deferButton.Name = "deferButton";
            this.deferButton.Size = new System.Drawing.Size(75, 23);
            this.deferButton.TabIndex = 6;
            this.deferButton.Text = "Defer";
            this.deferButton.Click += new System.EventHandler(this.deferButton_Click);
            // 
            // deferReasonTextBox
            // 
            this.deferReasonTextBox.Location = new System.Drawing.Point(64, 40);
            this.deferReasonTextBox.Multiline = true;
            this.deferReasonTextBox.Name = "deferReasonTextBox";
            this.deferReasonTextBox.Size = new System.Drawing.Size(184, 48);
            this.deferReasonTextBox.TabIndex = 5;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(8, 40);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(56, 23);
            this.label4.TabIndex = 4;
            this.label4.Text = "Reason:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deferMinTextBox
            // 
            this.deferMinTextBox.Location = new System.Drawing.Point(168, 16);
            this.deferMinTextBox.Name = "deferMinTextBox";
            this.deferMinTextBox.Size = new System.Drawing.Size(48, 20);
            this.deferMinTextBox.TabIndex = 3;
            this.deferMinTextBox.Text = "0";
            // 
            // deferHrTextBox
            // 
            this.deferHrTextBox.Location = new System.Drawing.Point(64, 16);
            this.deferHrTextBox.Name = "deferHrTextBox";
            this.deferHrTextBox.Size = new System.Drawing.Size(48, 20);
            this.deferHrTextBox.TabIndex = 2;
            this.deferHrTextBox.Text = "1";
            // 
            // deferLabel2
            // 
            this.deferLabel2.Location = new System.Drawing.Point(128, 16);
            this.deferLabel2.Name = "deferLabel2";
            this.deferLabel2.Size = new System.Drawing.Size(40, 23);
            this.deferLabel2.TabIndex = 1;
            this.deferLabel2.Text = "Mins:";
            this.deferLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // deferLabel1
            // 
            this.deferLabel1.Location = new System.Drawing.Point(8, 16);
            this.deferLabel1.Name = "deferLabel1";
            this.deferLabel1.Size = new System.Drawing.Size(40, 23);
            this.deferLabel1.TabIndex = 0;
            this.deferLabel1.Text = "Hours:";
            this.deferLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.remoteCommandLinkLabel);
            this.groupBox4.Controls.Add(this.manageComputerLinkLabel);
            this.groupBox4.Controls.Add(this.emailAlarmLinkLabel);
            this.groupBox4.Controls.Add(this.alarmHistoryLinkLabel);
            this.groupBox4.Location = new System.Drawing.Point(8, 442);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(336, 65);
            this.groupBox4.TabIndex = 6;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Tools";
            // 
            // remoteCommandLinkLabel
            // 
            this.remoteCommandLinkLabel.Location = new System.Drawing.Point(165, 37);
            this.remoteCommandLinkLabel.Name = "remoteCommandLinkLabel";
            this.remoteCommandLinkLabel.Size = new System.Drawing.Size(100, 23);
            this.remoteCommandLinkLabel.TabIndex = 5;
            this.remoteCommandLinkLabel.TabStop = true;
            this.remoteCommandLinkLabel.Text = "Remote Command";
            this.remoteCommandLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.remoteCommandLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.remoteCommandLinkLabel_LinkClicked);
            // 
            // manageComputerLinkLabel
            // 
            this.manageComputerLinkLabel.Location = new System.Drawing.Point(165, 16);
            this.manageComputerLinkLabel.Name = "manageComputerLinkLabel";
            this.manageComputerLinkLabel.Size = new System.Drawing.Size(100, 23);
            this.manageComputerLinkLabel.TabIndex = 4;
            this.manageComputerLinkLabel.TabStop = true;
            this.manageComputerLinkLabel.Text = "Manage Computer";
            this.manageComputerLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.manageComputerLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.manageComputerLinkLabel_LinkClicked);
            // 
            // emailAlarmLinkLabel
            // 
            this.emailAlarmLinkLabel.AutoSize = true;
            this.emailAlarmLinkLabel.Location = new System.Drawing.Point(7, 42);
            this.emailAlarmLinkLabel.Name = "emailAlarmLinkLabel";
            this.emailAlarmLinkLabel.Size = new System.Drawing.Size(90, 13);
            this.emailAlarmLinkLabel.TabIndex = 2;
            this.emailAlarmLinkLabel.TabStop = true;
            this.emailAlarmLinkLabel.Text = "Copy to Clipboard";
            this.emailAlarmLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.emailAlarmLinkLabel_LinkClicked);
            // 
            // alarmHistoryLinkLabel
            // 
            this.alarmHistoryLinkLabel.Location = new System.Drawing.Point(8, 16);
            this.alarmHistoryLinkLabel.Name = "alarmHistoryLinkLabel";
            this.alarmHistoryLinkLabel.Size = new System.Drawing.Size(100, 23);
            this.alarmHistoryLinkLabel.TabIndex = 0;
            this.alarmHistoryLinkLabel.TabStop = true;
            this.alarmHistoryLinkLabel.Text = "Alarm History";
            this.alarmHistoryLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.alarmHistoryLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.alarmHistoryLinkLabel_LinkClicked);
            // 
            // closeButton
            // 
            this.closeButton.Location = new System.Drawing.Point(322, 513);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(75, 23);
            this.closeButton.TabIndex = 7;
            this.closeButton.Text = "&Close";
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // assignedLinkLabel
            // 
            this.assignedLinkLabel.AutoSize = true;
            this.assignedLinkLabel.Location = new System.Drawing.Point(85, 229);
            this.assignedLinkLabel.Name = "assignedLinkLabel";
            this.assignedLinkLabel.Size = new System.Drawing.Size(61, 13);
            this.assignedLinkLabel.TabIndex = 8;
            this.assignedLinkLabel.Text = "unassigned";
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.createTicketLinkLabel);
            this.groupBox5.Controls.Add(this.clearAlarmLinkLabel);
            this.groupBox5.Controls.Add(this.markNormalLinkLabel);
            this.groupBox5.Location = new System.Drawing.Point(9, 358);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(332, 78);
            this.groupBox5.TabIndex = 9;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Actions";
            // 
            // createTicketLinkLabel
            // 
            this.createTicketLinkLabel.Location = new System.Drawing.Point(164, 16);
            this.createTicketLinkLabel.Name = "createTicketLinkLabel";
            this.createTicketLinkLabel.Size = new System.Drawing.Size(143, 23);
            this.createTicketLinkLabel.TabIndex = 3;
            this.createTicketLinkLabel.TabStop = true;
            this.createTicketLinkLabel.Text = "Create AutoTask Ticket";
            this.createTicketLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.createTicketLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.createTicketLinkLabel_LinkClicked);
            // 
            // clearAlarmLinkLabel
            // 
            this.clearAlarmLinkLabel.Location = new System.Drawing.Point(7, 39);
            this.clearAlarmLinkLabel.Name = "clearAlarmLinkLabel";
            this.clearAlarmLinkLabel.Size = new System.Drawing.Size(100, 23);
            this.clearAlarmLinkLabel.TabIndex = 2;
            this.clearAlarmLinkLabel.TabStop = true;
            this.clearAlarmLinkLabel.Text = "Clear Alarm";
            this.clearAlarmLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearAlarmLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.clearAlarmLinkLabel_LinkClicked);
            // 
            // markNormalLinkLabel
            // 
            this.markNormalLinkLabel.Location = new System.Drawing.Point(7, 16);
            this.markNormalLinkLabel.Name = "markNormalLinkLabel";
            this.markNormalLinkLabel.Size = new System.Drawing.Size(100, 23);
            this.markNormalLinkLabel.TabIndex = 1;
            this.markNormalLinkLabel.TabStop = true;
            this.markNormalLinkLabel.Text = "Mark as Normal";
            this.markNormalLinkLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.markNormalLinkLabel.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.markNormalLinkLabel_LinkClicked);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(676, 518);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(29, 13);
            this.linkLabel1.TabIndex = 38;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // WorkAlarmForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(720, 542);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.assignedLinkLabel);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.workOnButton);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "WorkAlarmForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Work Alarm";
            this.Load += new System.EventHandler(this.WorkAlarmForm_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPageBreakFix.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.profileGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow3)).EndInit();
            this.tabPage5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.appGridControl)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow2)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion


        private void closeButton_Click(object sender, System.EventArgs e)
        {
	        this.Close();
        }

        /// <summary>
        /// Opens a non-modal alarms form for a one-item list that holds only this alarm's client.
        /// </summary>
        private void alarmHistoryLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            ArrayList clientIdList = new ArrayList();
            clientIdList.Add(_alarm.ClientId);
            AlarmsForm frm = new AlarmsForm(_pc, clientIdList, 0);
            frm.Show();
        }

        /// <summary>
        /// The profile is loaded here rather than in the constructor. If GetProfile returns an
        /// empty array, both grids keep the rows they already had.
        /// </summary>
        private void WorkAlarmForm_Load(object sender, System.EventArgs e)
        {
            ArrayList clientIdList = new ArrayList();
            clientIdList.Add(_alarm.ClientId);
            _profileData = _pc.GetProfile(clientIdList);
            if (_profileData.Length > 0)
            {
                LoadDeviceProfile(_profileData[0]);
                LoadApplicationList(_profileData[0]);
            }

            String assignedTo = _alarm.AssignedUserId;
            // Null, empty and whitespace-only assignee ids are all shown as "Unassigned".
            if (assignedTo == null || string.Empty.Equals(assignedTo.Trim()))
		        assignedTo = "Unassigned";
            assignedLinkLabel.Text = assignedTo;
	        // The button is relabelled only when the assignee equals the connector's current user
	        // id exactly.
	        if (assignedTo.Equals(_pc.UserId))  
	        {
                workOnButton.Text = "Unassign";
	        }
        }

        /// <summary>
        /// In defer mode the hour and minute fields are parsed and added to the local time. For
        /// example, "1" and "30" at 10:00 give 11:30. Each alarm subsystem is then deferred to that
        /// time with the typed reason. In enable mode deferral is turned off for each subsystem
        /// instead. Either way the alarm is then assigned to the current user and the form closes.
        /// </summary>
        private void deferButton_Click(object sender, System.EventArgs e)
        {
            if (!_isDeferred)
            {
                int hrs = 0;
                try
                {
                    hrs = int.Parse(deferHrTextBox.Text);
                }
                catch (Exception ex)
                {
                    // A failed parse stops the handler before anything is deferred, and focus goes
                    // to the field that needs fixing.
                    ProXiUtil.ErrorDialog(this,"Invalid Entry","The hour text box must contain a whole number.");
                    deferHrTextBox.Focus();
                    return;
                }

                int mins = 0;
                try
                {
                    mins = int.Parse(deferMinTextBox.Text);
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Invalid Entry", "The minutes text box must contain a whole number.");
                    deferMinTextBox.Focus();
                    return;
                }

                string reason = deferReasonTextBox.Text;

                DateTime dt1 = System.DateTime.Now;
                dt1 = dt1.AddHours(hrs);
                dt1 = dt1.AddMinutes(mins);
                ProXiUtil.Print("Defer ToTime=" + dt1);

                string clientId = _alarm.ClientId;
                AlarmSubsystemData[] subSystems = _alarm.SubsystemData;
                foreach (AlarmSubsystemData subSystem in subSystems)
                {
                    SubsystemType subsystemType = subSystem.Type;
                    _pc.DeferAlarm(clientId, subsystemType, dt1, reason);
                }
            }
            else
            {
                string clientId = _alarm.ClientId;
                AlarmSubsystemData[] subSystems = _alarm.SubsystemData;
                foreach (AlarmSubsystemData subSystem in subSystems)
                {
                    SubsystemType subsystemType = subSystem.Type;
                    _pc.DeferAlarmOff(clientId, subsystemType);
                }
            }
            
            // AssignAlarm reloads the main list again after assigning, so with a main form set the
            // list is reloaded twice.
            if (_mainUIForm != null)
                _mainUIForm.loadAlarmListTab(true);
            AssignAlarm();
            this.Close();
        }

        /// <summary>
        /// Assigns the alarm to the connector's current user and updates the label.
        /// </summary>
        protected void AssignAlarm()
        {
            _pc.AssignAlarm(_pc.UserId, _alarm);
            assignedLinkLabel.Text = _pc.UserId;
            if (_mainUIForm != null)
                _mainUIForm.loadAlarmListTab(true);
        }

        protected void UnassignAlarm()
        {
            // An empty user id is what the connector receives for "no assignee", here and in
            // workOnButton_Click.
            _pc.AssignAlarm("", _alarm);
            assignedLinkLabel.Text = "unassigned";
            if (_mainUIForm != null)
                _mainUIForm.loadAlarmListTab(true);
        }

        /// <summary>
        /// Offers a sentinel entry followed by every assignable user id, with the current user
        /// passed to the dialog as its initial value. Cancelling changes nothing. Choosing the
        /// sentinel unassigns the alarm; any other choice assigns it to that id.
        /// </summary>
        private void workOnButton_Click(object sender, System.EventArgs e)
        {
            string userId = _pc.UserId;

            ArrayList userNames = new ArrayList();
            
            userNames.Add("<unassigned>");
            
            UserData[] users = _pc.GetAssignableUsers();
            foreach (UserData user in users)
            {
                userNames.Add(user.UserId);
            }

            SelectorDialog dialog = new SelectorDialog("Assign Alarm", "Assign To:", userId, userNames,true,false);
            DialogResult result = dialog.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                userId = dialog.GetResult();
                // The sentinel string is compared exactly, so it must match the entry added to the
                // list above.
                if (userId.Equals("<unassigned>"))
                {

                    _pc.AssignAlarm("", _alarm);
                    assignedLinkLabel.Text = "unassigned";
                }
                else
                {
                    _pc.AssignAlarm(userId, _alarm);
                    assignedLinkLabel.Text = userId;
                }
                if (_mainUIForm != null)
                    _mainUIForm.loadAlarmListTab(true);
            }
        }

        /// <summary>
        /// Copies the alarm text and the stored diagnostics to the clipboard as two sections,
        /// "[Alarm]" and "[Diagnostics]", separated by a blank line.
        /// </summary>
        private void emailAlarmLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            string subject = "ProactiveWatch Alarm";

            StringBuilder sb = new StringBuilder();
            sb.Append("[Alarm]\n");
            sb.Append(_alarm.ToString(_clientName, _pc.DepartmentToServerTimeOffset));
            sb.Append("\n\n");
            sb.Append("[Diagnostics]\n");
            sb.Append(_diag.ToString());
            String clipboardData = sb.ToString();

            Clipboard.SetDataObject(clipboardData);
        }

        private void markNormalLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // MarkNormalForm takes an array, so the single alarm is wrapped in one; the dialog is
            // shown modally over this form.
            AlarmData[] alarms = new AlarmData[1];
            alarms[0] = _alarm;
            MarkNormalForm frm = new MarkNormalForm(_mainUIForm, _pc, alarms);
            frm.ShowDialog(this);
        }

        private void clearAlarmLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Button2 makes Cancel the default button, so pressing Enter does not clear the alarm.
            // The form closes only after the alarm has been cleared.
            DialogResult result = MessageBox.Show(this, "Clearing an alarm while it is still occurring may give a false impression that the alarm has been resolved. Do you still want to continue?", "Confirm", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result.Equals(DialogResult.OK))
            {
                _pc.ClearAlarm(_alarm);
                Close();
            }
		}

        private void helpButton_Click(object sender, System.EventArgs e)
        {
            HelpViewerForm frm = HelpViewerForm.GetInstance();
            frm.ShowHelp("help\\workalarms.txt");
        }

        private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Uses the shared help form instance to open this form's help page.
            HelpForm frm = HelpForm.GetInstance();
            frm.ShowHelp(this, "http://www.helpsite.example/olhelp/Configuration/workalarms.html");
        }

        private void manageComputerLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Opens a non-modal computer management form for this alarm's client only.
            ArrayList clientIdList = new ArrayList();
            clientIdList.Add(_alarm.ClientId);
            ManageServerForm frm = new ManageServerForm(_pc,clientIdList);
            frm.Show();
        }

        private void remoteCommandLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            String clientId = _alarm.ClientId;
            string description = _clientName;
            // The remote command form needs an id read from the client's grid data. A null, empty
            // or blank value shows an error instead of opening the form.
            String robotId = _pc.GetGridData(clientId, MeldeTo.ProX.Common.Db.DbConnector.FmitRobotIDColumn);
            if (robotId != null && !robotId.Trim().Equals(String.Empty))
            {
                RemoteCommandForm frm = new RemoteCommandForm(description, robotId);
                frm.Show();
            }
            else
            {
                ProXiUtil.ErrorDialog(this, "Remote Command Not Configured", "Remote Command is not configured for this computer.");
            }
            
        }

        private void createTicketLinkLabel_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                // The ticket carries this single alarm's id, as a string.
                System.Collections.Generic.List<string> alarmIds = new System.Collections.Generic.List<string>();
                alarmIds.Add("" + _alarm.AlarmId);

                // Diagnostics are fetched again here rather than taken from _diag.
                DiagnosticData diagnostic = _pc.GetDiagnostic(_alarm.AlarmId);
                string detail = _alarm.ToString(_clientName, _pc.DepartmentToServerTimeOffset) + "\n\n" + diagnostic.ToString();

                // Newlines in the alarm body become spaces so the issue title stays on one line.
                string alarmString = _alarm.AlarmStringBody(_clientName, _pc.DepartmentToServerTimeOffset).Replace('\n', ' ');

                string customerName = _pc.GetCustomerName(_alarm.ClientId);

                string issue = "PW Alarm #" + _alarm.AlarmId + " " + _clientName + ": " + alarmString;
                // Limits the title to 150 characters. For example, a 200-character title keeps its
                // first 150, while an 80-character title is left as it is.
                issue = issue.Substring(0, issue.Length < 150 ? issue.Length : 150);
                System.Console.WriteLine(issue);

                _pc.SubmitAutotaskTicket(_alarm.ClientId, customerName, issue, detail, alarmIds);

                // Success is also reported through the ErrorDialog helper.
                ProXiUtil.ErrorDialog(this, "Ticket Submitted", "Ticket submitted to AutoTask.");
            }
            catch (Exception)
            {
                ProXiUtil.ErrorDialog(this, "Unable to Create Ticket", "AutoTask is not properly configured for ticket creation in ProactiveWatch.");
            }
        }
    }
}
