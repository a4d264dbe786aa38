/*
 * Provides a dialog that creates or edits an e-mail notification schedule: sender, recipients,
 * subject, format, which alarm types to report, an optional metadata filter and a frequency in
 * CRON form. The constructor stores the connector, the schedule being edited (null for a new rule)
 * and the parent list form, and loads the CRON lookup. The Load handler fills the filter and
 * alarm-type lists and, when editing, copies the saved parameters into the controls. The OK
 * handler validates input, then either creates a schedule through the connector or rewrites the
 * existing one's parameters, saves it, asks the parent to reload and closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.ProXiViewer.Widgets;
using MeldeTo.ProX.Common;
using MeldeTo.Util;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Dialog for adding or editing one notification rule; the same form serves both cases, chosen
	/// by whether a schedule was passed in.
	/// </summary>
	public class NotifyRuleAddForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox filterByComboBox;
		private System.Windows.Forms.ComboBox filterComboBox;
		private System.Windows.Forms.ComboBox frequencyComboBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.TextBox fromTextBox;
		private System.Windows.Forms.TextBox toTextBox;
		private System.Windows.Forms.TextBox subjTextBox;
		private System.Windows.Forms.RadioButton allActiveAlarmsRadioButton;
		private System.Windows.Forms.RadioButton newAlarmsOnlyRadioButton;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.ListBox alarmTypesListBox;
		private System.Windows.Forms.Button testButton;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.ListBox availTypesListBox;
		private Xceed.Editors.WinButton addButton;
		private Xceed.Editors.WinButton removeButton;
		private System.Windows.Forms.LinkLabel linkLabel1;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox emailFormatComboBox;
		private Xceed.Editors.WinButton addAllButton;
		private Xceed.Editors.WinButton removeAllButton;
		private System.Windows.Forms.CheckBox resolvedAlarmsCheckBox;
		private System.Windows.Forms.CheckBox includeBreakFixCheckBox;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Schedule being edited; null means the dialog is creating a new rule, and okButton_Click
		/// assigns the newly created schedule here.
		/// </summary>
		private MeldeTo.ProX.Common.Data.ScheduleData _sched = null;
		private ProXiConnector _pc = null;
		private NotificationRuleListForm _parentForm = null;
		/// <summary>
		/// Maps common frequency names to CRON expressions; used in both directions, name to CRON
		/// on save and CRON back to name on load.
		/// </summary>
		private Hashtable _cronLU = null;
		/// <summary>
		/// Maps each display name shown in the two alarm-type lists to its SubsystemType; filled by
		/// BuildSubsystemCheckList and read back by BuildSelectedSubsystemsList, so every list
		/// entry must have a key here.
		/// </summary>
		private Hashtable _subDescriptionToTypeLookup = new Hashtable();	// track what we've added

		/// <summary>
		/// Dispose.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Designer layout; the Click handlers wired here decide which arrow button moves items in
		/// which direction.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NotifyRuleAddForm));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.resolvedAlarmsCheckBox = new System.Windows.Forms.CheckBox();
			this.allActiveAlarmsRadioButton = new System.Windows.Forms.RadioButton();
			this.newAlarmsOnlyRadioButton = new System.Windows.Forms.RadioButton();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.filterByComboBox = new System.Windows.Forms.ComboBox();
			this.filterComboBox = new System.Windows.Forms.ComboBox();
			this.frequencyComboBox = new System.Windows.Forms.ComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.fromTextBox = new System.Windows.Forms.TextBox();
			this.toTextBox = new System.Windows.Forms.TextBox();
			this.subjTextBox = new System.Windows.Forms.TextBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.alarmTypesListBox = new System.Windows.Forms.ListBox();
			this.testButton = new System.Windows.Forms.Button();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.availTypesListBox = new System.Windows.Forms.ListBox();
			this.addButton = new Xceed.Editors.WinButton();
			this.removeButton = new Xceed.Editors.WinButton();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();
			this.label6 = new System.Windows.Forms.Label();
			this.emailFormatComboBox = new System.Windows.Forms.ComboBox();
			this.addAllButton = new Xceed.Editors.WinButton();
			this.removeAllButton = new Xceed.Editors.WinButton();
			this.includeBreakFixCheckBox = new System.Windows.Forms.CheckBox();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(0, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(33, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "From:";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(0, 34);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(23, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "To:";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(3, 60);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(46, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "Subject:";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.resolvedAlarmsCheckBox);
			this.groupBox1.Controls.Add(this.allActiveAlarmsRadioButton);
			this.groupBox1.Controls.Add(this.newAlarmsOnlyRadioButton);
			this.groupBox1.Location = new System.Drawing.Point(6, 143);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(503, 99);
			this.groupBox1.TabIndex = 3;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Notification Type";
			// 
			// resolvedAlarmsCheckBox
			// 
			this.resolvedAlarmsCheckBox.AutoSize = true;
			this.resolvedAlarmsCheckBox.Location = new System.Drawing.Point(44, 46);
			this.resolvedAlarmsCheckBox.Name = "resolvedAlarmsCheckBox";
			this.resolvedAlarmsCheckBox.Size = new System.Drawing.Size(188, 17);
			this.resolvedAlarmsCheckBox.TabIndex = 3;
			this.resolvedAlarmsCheckBox.Text = "Include Newly RESOLVED Alarms";
			this.resolvedAlarmsCheckBox.UseVisualStyleBackColor = true;
			// 
			// allActiveAlarmsRadioButton
			// 
			this.allActiveAlarmsRadioButton.AutoSize = true;
			this.allActiveAlarmsRadioButton.Location = new System.Drawing.Point(6, 69);
			this.allActiveAlarmsRadioButton.Name = "allActiveAlarmsRadioButton";
			this.allActiveAlarmsRadioButton.Size = new System.Drawing.Size(157, 17);
			this.allActiveAlarmsRadioButton.TabIndex = 1;
			this.allActiveAlarmsRadioButton.TabStop = true;
			this.allActiveAlarmsRadioButton.Text = "Currently Active Alarms Only";
			this.allActiveAlarmsRadioButton.UseVisualStyleBackColor = true;
			// 
			// newAlarmsOnlyRadioButton
			// 
			this.newAlarmsOnlyRadioButton.AutoSize = true;
			this.newAlarmsOnlyRadioButton.Location = new System.Drawing.Point(6, 22);
			this.newAlarmsOnlyRadioButton.Name = "newAlarmsOnlyRadioButton";
			this.newAlarmsOnlyRadioButton.Size = new System.Drawing.Size(234, 17);
			this.newAlarmsOnlyRadioButton.TabIndex = 0;
			this.newAlarmsOnlyRadioButton.TabStop = true;
			this.newAlarmsOnlyRadioButton.Text = "All Alarms and Events since Last Notification";
			this.newAlarmsOnlyRadioButton.UseVisualStyleBackColor = true;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(12, 467);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(47, 13);
			this.label4.TabIndex = 4;
			this.label4.Text = "Filter By:";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(12, 495);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(60, 13);
			this.label5.TabIndex = 5;
			this.label5.Text = "Frequency:";
			// 
			// filterByComboBox
			// 
			this.filterByComboBox.FormattingEnabled = true;
			this.filterByComboBox.Location = new System.Drawing.Point(80, 464);
			this.filterByComboBox.Name = "filterByComboBox";
			this.filterByComboBox.Size = new System.Drawing.Size(184, 21);
			this.filterByComboBox.TabIndex = 6;
			this.filterByComboBox.SelectedIndexChanged += new System.EventHandler(this.filterByComboBox_SelectedIndexChanged);
			// 
			// filterComboBox
			// 
			this.filterComboBox.FormattingEnabled = true;
			this.filterComboBox.Location = new System.Drawing.Point(270, 464);
			this.filterComboBox.Name = "filterComboBox";
			this.filterComboBox.Size = new System.Drawing.Size(239, 21);
			this.filterComboBox.TabIndex = 7;
			// 
			// frequencyComboBox
			// 
			this.frequencyComboBox.FormattingEnabled = true;
			this.frequencyComboBox.Location = new System.Drawing.Point(80, 492);
			this.frequencyComboBox.Name = "frequencyComboBox";
			this.frequencyComboBox.Size = new System.Drawing.Size(429, 21);
			this.frequencyComboBox.TabIndex = 8;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(184, 533);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 9;
			this.okButton.Text = "&Ok";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(266, 533);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 10;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// fromTextBox
			// 
			this.fromTextBox.Location = new System.Drawing.Point(50, 6);
			this.fromTextBox.Name = "fromTextBox";
			this.fromTextBox.Size = new System.Drawing.Size(455, 20);
			this.fromTextBox.TabIndex = 11;
			this.fromTextBox.Text = "notify@alerts.example";
			// 
			// toTextBox
			// 
			this.toTextBox.Location = new System.Drawing.Point(50, 31);
			this.toTextBox.Name = "toTextBox";
			this.toTextBox.Size = new System.Drawing.Size(455, 20);
			this.toTextBox.TabIndex = 12;
			// 
			// subjTextBox
			// 
			this.subjTextBox.Location = new System.Drawing.Point(50, 57);
			this.subjTextBox.Name = "subjTextBox";
			this.subjTextBox.Size = new System.Drawing.Size(455, 20);
			this.subjTextBox.TabIndex = 13;
			this.subjTextBox.Text = "RenraRen Notification";
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.alarmTypesListBox);
			this.groupBox2.Location = new System.Drawing.Point(270, 251);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(239, 202);
			this.groupBox2.TabIndex = 14;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Selected";
			// 
			// alarmTypesListBox
			// 
			this.alarmTypesListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.alarmTypesListBox.FormattingEnabled = true;
			this.alarmTypesListBox.Location = new System.Drawing.Point(3, 16);
			this.alarmTypesListBox.Name = "alarmTypesListBox";
			this.alarmTypesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.alarmTypesListBox.Size = new System.Drawing.Size(233, 173);
			this.alarmTypesListBox.Sorted = true;
			this.alarmTypesListBox.TabIndex = 0;
			// 
			// testButton
			// 
			this.testButton.Location = new System.Drawing.Point(434, 533);
			this.testButton.Name = "testButton";
			this.testButton.Size = new System.Drawing.Size(75, 23);
			this.testButton.TabIndex = 15;
			this.testButton.Text = "&Test";
			this.testButton.UseVisualStyleBackColor = true;
			this.testButton.Click += new System.EventHandler(this.testButton_Click);
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.availTypesListBox);
			this.groupBox3.Location = new System.Drawing.Point(6, 251);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(228, 202);
			this.groupBox3.TabIndex = 16;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "Available";
			// 
			// availTypesListBox
			// 
			this.availTypesListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.availTypesListBox.FormattingEnabled = true;
			this.availTypesListBox.Location = new System.Drawing.Point(3, 16);
			this.availTypesListBox.Name = "availTypesListBox";
			this.availTypesListBox.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.availTypesListBox.Size = new System.Drawing.Size(222, 173);
			this.availTypesListBox.Sorted = true;
			this.availTypesListBox.TabIndex = 0;
			// 
			// addButton
			// 
			this.addButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.LooksLikeButtonUp, Xceed.Editors.ButtonImageType.MoveRight);
			this.addButton.Location = new System.Drawing.Point(240, 317);
			this.addButton.Name = "addButton";
			this.addButton.Size = new System.Drawing.Size(24, 16);
			this.addButton.TabIndex = 32;
			this.addButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.LooksLikeButtonUp, Xceed.Editors.ButtonImageType.MoveLeft);
			this.removeButton.Location = new System.Drawing.Point(240, 341);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(24, 16);
			this.removeButton.TabIndex = 33;
			this.removeButton.Click += new System.EventHandler(this.addButton_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(12, 538);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 38;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(3, 86);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(42, 13);
			this.label6.TabIndex = 39;
			this.label6.Text = "Format:";
			// 
			// emailFormatComboBox
			// 
			this.emailFormatComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.emailFormatComboBox.FormattingEnabled = true;
			this.emailFormatComboBox.Items.AddRange(new object[] {
            "Default",
            "Compact",
            "Autotask"});
			this.emailFormatComboBox.Location = new System.Drawing.Point(51, 83);
			this.emailFormatComboBox.Name = "emailFormatComboBox";
			this.emailFormatComboBox.Size = new System.Drawing.Size(183, 21);
			this.emailFormatComboBox.TabIndex = 40;
			this.emailFormatComboBox.SelectedIndexChanged += new System.EventHandler(this.emailFormatComboBox_SelectedIndexChanged);
			// 
			// addAllButton
			// 
			this.addAllButton.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.addAllButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(97)))), ((int)(((byte)(133)))));
			this.addAllButton.Location = new System.Drawing.Point(240, 363);
			this.addAllButton.Name = "addAllButton";
			this.addAllButton.Size = new System.Drawing.Size(24, 16);
			this.addAllButton.TabIndex = 41;
			this.addAllButton.Text = "<<";
			this.addAllButton.Click += new System.EventHandler(this.addAllButton_Click);
			// 
			// removeAllButton
			// 
			this.removeAllButton.Font = new System.Drawing.Font("Arial Black", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.removeAllButton.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(97)))), ((int)(((byte)(133)))));
			this.removeAllButton.Location = new System.Drawing.Point(240, 295);
			this.removeAllButton.Name = "removeAllButton";
			this.removeAllButton.Size = new System.Drawing.Size(24, 16);
			this.removeAllButton.TabIndex = 42;
			this.removeAllButton.Text = ">>";
			this.removeAllButton.Click += new System.EventHandler(this.removeAllButton_Click);
			// 
			// includeBreakFixCheckBox
			// 
			this.includeBreakFixCheckBox.AutoSize = true;
			this.includeBreakFixCheckBox.Location = new System.Drawing.Point(50, 110);
			this.includeBreakFixCheckBox.Name = "includeBreakFixCheckBox";
			this.includeBreakFixCheckBox.Size = new System.Drawing.Size(110, 17);
			this.includeBreakFixCheckBox.TabIndex = 43;
			this.includeBreakFixCheckBox.Text = "Include Break/Fix";
			this.includeBreakFixCheckBox.UseVisualStyleBackColor = true;
			// 
			// NotifyRuleAddForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(517, 567);
			this.Controls.Add(this.includeBreakFixCheckBox);
			this.Controls.Add(this.removeAllButton);
			this.Controls.Add(this.addAllButton);
			this.Controls.Add(this.emailFormatComboBox);
			this.Controls.Add(this.label6);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.addButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.testButton);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.subjTextBox);
			this.Controls.Add(this.toTextBox);
			this.Controls.Add(this.fromTextBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.frequencyComboBox);
			this.Controls.Add(this.filterComboBox);
			this.Controls.Add(this.filterByComboBox);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "NotifyRuleAddForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Add Notification Rule...";
			this.Load += new System.EventHandler(this.SchedTaskForm_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		/// <summary>
		/// Callers pass null for sched to create a rule, or an existing schedule to edit it;
		/// parentForm may be null, in which case no reload happens after saving.
		/// </summary>
		public NotifyRuleAddForm(ProXiConnector pc, MeldeTo.ProX.Common.Data.ScheduleData sched, NotificationRuleListForm parentForm)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			_pc = pc;
			_sched = sched;
			_parentForm = parentForm;
			// The lookup must be loaded before the Load event, since both loading and saving read
			// it.
			_cronLU = ProXiUtil.GetCRONtoCommonNameLookup();
			ArrayList cronNames = ProXiUtil.GetCRONCommonNames();
			// Only common names are offered, but the combo stays editable so a raw CRON expression
			// can also be typed in.
			foreach (string item in cronNames)
			{
				this.frequencyComboBox.Items.Add(item);
			}
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void SchedTaskForm_Load(object sender, System.EventArgs e)
		{
			Hashtable subSystems = new Hashtable();
			// Default frequency for a new rule; an edited rule overwrites it further down.
			frequencyComboBox.Text = "Every 5 minutes";
			//
			// when the form loads we need to initialize the 'Filter By:' item
			// and contents of the subsystems
			//

			// Set the ComboBox lists for Filter By column choice drop down
			string[] columns = _pc.GetPopulatedMetadataColumns(UserManager.GetAllowedSystemsList(), true);
			// The "By " prefix is display-only; filterByComboBox_SelectedIndexChanged strips it
			// again before querying values.
			for (int i = 0; i < columns.Length; i++) columns[i] = "By " + columns[i];

			filterByComboBox.Items.Clear();

			// add default items
			filterByComboBox.Items.Add("");
			// The blank first entry lets the user choose no filter.
			filterByComboBox.Items.AddRange(columns);

			// if we're not editing a schedule, set the format combo always to default on form load
			if (_sched == null)
			{
				emailFormatComboBox.SelectedIndex = 0;
			}
			else
			{
				//
				// if we are editing a schedule we need to pull in the data here
				//
				Hashtable parameters = _sched.Parameters;
				string from = (string) parameters["From"];
				string to = (string) parameters["To"];
				string subj = (string) parameters["Subj"];
				string newAlarmsOnly = (string) parameters["NewAlarmsOnly"];
				string filterBy = (string) parameters["FilterBy"];
				string filterValue = (string) parameters["FilterValue"];
				string resolvedAlarms = (string) parameters["ResolvedAlarms"];
				// A missing ResolvedAlarms or IncludeFix parameter becomes an empty string, which
				// matches neither "true" nor "True" and so reads as false.
				if (resolvedAlarms == null) resolvedAlarms = "";
				string includeFix = (string) parameters["IncludeFix"];
				if (includeFix == null) includeFix = "";

				// try to set the format combo with the previously saved setting
				string format = (string) parameters["Format"];
				// A missing format, or one not among the combo items, falls back to index 0,
				// "Default".
				if (format == null) emailFormatComboBox.SelectedIndex = 0;
				else
				{
					int index = emailFormatComboBox.Items.IndexOf(format);
					if (index >= 0) emailFormatComboBox.SelectedIndex = index;
					else emailFormatComboBox.SelectedIndex = 0;
				}

				bool newAlarms = false;
				// Both spellings are accepted because bool.ToString() on save writes
				// "True"/"False".
				if (newAlarmsOnly.Equals("true") || newAlarmsOnly.Equals("True"))
				{
					newAlarms = true;
				}
				bool resolvedAlarmsBoolean = false;
				if (resolvedAlarms.Equals("true") || resolvedAlarms.Equals("True"))
				{
					resolvedAlarmsBoolean = true;
				}
				bool fix = false;
				if (includeFix.Equals("true") || includeFix.Equals("True"))
				{
					fix = true;
				}
				includeBreakFixCheckBox.Checked = fix;
				fromTextBox.Text = from;
				// When the version forces a sender address, the saved From value is replaced and
				// the box is locked.
				if(ProXiVersion.FORCE_FROM_ADDRESS)
				{
					fromTextBox.Enabled = false;
					fromTextBox.Text = ProXiVersion.DefaultFromAddress;
				}
				
				toTextBox.Text = to;
				subjTextBox.Text = subj;
				if(resolvedAlarmsBoolean)
				{
					resolvedAlarmsCheckBox.Checked = true;
				}
				if (newAlarms) {
					newAlarmsOnlyRadioButton.Checked = true;
				} else {
					allActiveAlarmsRadioButton.Checked = true;
				}
				// Setting Text on filterByComboBox does not change the selected index, so the
				// value list for filterComboBox is not reloaded here; only the saved value is
				// shown.
				filterByComboBox.Text = filterBy;
				filterComboBox.Text = filterValue;
				bool foundText = false;
				// Reverse lookup: finds the common name whose CRON value equals the saved
				// schedule; if none matches, the raw CRON string is shown and okButton_Click
				// accepts it as long as it validates.
				foreach (string key in _cronLU.Keys) {
					string value = (string) _cronLU[key];
					if (value.Equals(_sched.Schedule)) {
						frequencyComboBox.Text = key;
						foundText = true;
						break;
					}
				}
				if (!foundText) frequencyComboBox.Text = _sched.Schedule;

				// now pull in the subsystems list and check their values
				// and use the selected subsystem types to get the selected common
				// names and select those
				string encodedAlarmTypes = "";
				if(_sched.Parameters.ContainsKey("AlarmTypes")) encodedAlarmTypes = (string) _sched.Parameters["AlarmTypes"];
				// The saved AlarmTypes string is decoded into types; each becomes a key in
				// subSystems, and only key presence matters to BuildSubsystemCheckList.
				SubsystemType [] subTypes = DbConnector.GetSubsystems(encodedAlarmTypes);
				foreach(SubsystemType subType in subTypes)
				{
					subSystems[subType] = 1;		// put in something
				}
			}

			BuildSubsystemCheckList(subSystems);
		}

		/// <summary>
		/// Rebuilds both lists from scratch: every alarm subsystem, plus every alarm column of
		/// every extension block, goes into Selected if its type is in selectedSubSystems and
		/// otherwise into Available.
		/// </summary>
		private void BuildSubsystemCheckList(Hashtable selectedSubSystems)
		{
			this.alarmTypesListBox.Items.Clear();
			this.availTypesListBox.Items.Clear();

			SubsystemDescription[] subs = MeldeTo.ProX.Common.Data.SubsystemName.GetSubsystemDescriptions();
			SubsystemType type;
			string myName;
			// Get the standard column names
			foreach(SubsystemDescription s in subs)
			{
				// Only alarm subsystems are offered; other descriptions are skipped.
				if(!s.IsAlarm)
				{
					continue;
				}
				type = s.Type;
				myName = ProXiUtil.GetCommonColumnName(SubsystemData.GetGridColumnName(type));
				// Keyed by display name, so a later entry with the same name replaces an earlier
				// one; several names may map to the same type.
				this._subDescriptionToTypeLookup[myName] = type;
			}

			// Get the extensions columns
			BlockData[] blocks = _pc.GetExtensionBlocks();
			foreach(BlockData block in blocks)
			{
		
				ColumnData[] cols = _pc.GetExtensionColumns(block.ExtensionId, block.BlockId);
				foreach(ColumnData col in cols)
				{
					if(!col.IsAlarm)
					{
						continue;
					}
					type = col.Subsystem;
					// The "[EXT] " prefix keeps extension column labels apart from standard
					// subsystem names in the shared lookup.
					myName = "[EXT] " + col.Label;
					this._subDescriptionToTypeLookup[myName] = type;
				}
			}

			foreach(string key in this._subDescriptionToTypeLookup.Keys)
			{
				type = (SubsystemType) this._subDescriptionToTypeLookup[key];
				// An empty selection puts every type into Selected, so a new rule starts with all
				// alarm types chosen.
				if((selectedSubSystems.Keys.Count == 0) || selectedSubSystems.ContainsKey(type))
				{
					this.alarmTypesListBox.Items.Add(key);
				}
				else
				{
					this.availTypesListBox.Items.Add(key);
				}
			}

		}

		/// <summary>
		/// Based on selected listbox items, build the list of selected subsystem types for save purposes
		/// </summary>
		private SubsystemType [] BuildSelectedSubsystemsList()
		{
			// One slot per entry in the Selected list, filled in the list's sorted order; if two
			// names share a type, that type appears twice.
			SubsystemType [] selectedSubsystems = new SubsystemType[this.alarmTypesListBox.Items.Count];
			int i = 0;
			SubsystemType type;
			foreach (string key in this.alarmTypesListBox.Items)
			{
				type = (SubsystemType) this._subDescriptionToTypeLookup[key];
				selectedSubsystems[i] = type;
				i++;
			}
			return selectedSubsystems;
		}

		/// <summary>
		/// Checks run in order To, From, frequency; the first failure shows an error and leaves the
		/// dialog open with nothing saved.
		/// </summary>
		private void okButton_Click(object sender, System.EventArgs e)
		{
			string from = fromTextBox.Text;
			string to = toTextBox.Text;
			string subj = subjTextBox.Text;

			// now do validation for email address name

			if (to.Trim().Equals(string.Empty)) {
				ProXiUtil.ErrorDialog(this, "Invalid Email Address", "Blank TO addresses are not allowed.");
				return;
			} 

			if (from.Trim().Equals(string.Empty)) {
				ProXiUtil.ErrorDialog(this, "Invalid Email Address", "Blank FROM addresses are not allowed.");
				return;
			} 

			bool resolvedAlarms = this.resolvedAlarmsCheckBox.Checked;
			bool newAlarmsOnly = true;
			if (!this.newAlarmsOnlyRadioButton.Checked) {
				newAlarmsOnly = false;
			}
			string filterBy = this.filterByComboBox.Text;
			string filterValue = this.filterComboBox.Text;

			string icronExpression = this.frequencyComboBox.Text;
			// A common name such as the default shown at load is translated to its CRON value; any
			// other text must itself be valid CRON.
			string cronTime = (string) this._cronLU[icronExpression];
			if (cronTime == null) {
				cronTime = this.frequencyComboBox.Text;
				bool valid = CronUtil.IsValidCronTime(cronTime);
				if (!valid) {
					ProXiUtil.ErrorDialog(this, "Invalid Frequency", "The frequency needs to be either a preset timeframe or in CRON format.");
					return;
				}
			}

			/// this condition surrounds a new schedule vs editing ///
			if (this._sched == null) {
				try {
					SubsystemType[] selectedSubsystems = this.BuildSelectedSubsystemsList();
					// AddNotificationSchedule takes no resolved-alarms flag, so it is set on the
					// returned schedule's parameters and the schedule is saved a second time.
					this._sched = this._pc.AddNotificationSchedule(from, to, subj, newAlarmsOnly, filterBy, filterValue, selectedSubsystems, cronTime, this.emailFormatComboBox.Text, this.includeBreakFixCheckBox.Checked);
					Hashtable params2 = this._sched.Parameters;
					params2["ResolvedAlarms"] = resolvedAlarms.ToString();
					_pc.SaveSchedule(this._sched);
				}
				catch (Exception ee) {
					// On failure the dialog stays open so the user can retry or cancel.
					ProXiUtil.ErrorDialog(this, "Error Scheduling New Task", "Error encountered while scheduling new task. Exception: " + ee);
					return;
				}
			} else {
				try {
					Hashtable parameters = this._sched.Parameters;
					parameters["From"] = from;
					parameters["To"] = to;
					parameters["Subj"] = subj;
					// Editing always resets the alarm count limit to "100".
					parameters["MaxAlarmCount"] = "100";
					parameters["NewAlarmsOnly"] = newAlarmsOnly.ToString();
					parameters["ResolvedAlarms"] = resolvedAlarms.ToString();
					parameters["IncludeFix"] = this.includeBreakFixCheckBox.Checked.ToString();
					parameters["FilterBy"] = filterBy;
					parameters["FilterValue"] = filterValue;
					this._sched.Parameters["Format"] = this.emailFormatComboBox.Text;
					string custId = UserManager.GetCustomerID();
					// The owner customer parameter is only written when a customer ID is
					// available; otherwise any existing value is kept.
					if(custId != null) parameters[ScheduleData.OwnerCustomerParameter] = custId;

					// update parameters
					SubsystemType[] allActive = this.BuildSelectedSubsystemsList();
					// The Selected list is encoded back into the same AlarmTypes string that
					// SchedTaskForm_Load decodes with DbConnector.GetSubsystems.
					string encodedSubSystemTypes = DbConnector.GetEncodedParameter(allActive);
					parameters["AlarmTypes"] = encodedSubSystemTypes;
					this._sched.Schedule = cronTime;
					this._sched.Parameters = parameters;
					this._pc.SaveSchedule(this._sched);
				}
				catch (Exception ex) {
					ProXiUtil.ErrorDialog(this, "Error Editing Task", "Error encountered while editing a scheduled task. Exception: " + ex);
					return;
				}
			}

			///------------------------------------///
			/// update the parent with a reload operation
			if (_parentForm != null) {
				// The parent list is reloaded only after a successful save, so it shows the new or
				// changed rule.
				_parentForm.LoadSchedules();
			}
			Close();
		}

		/// <summary>
		/// Refills the value list for the chosen metadata column; picking the blank entry passes an
		/// empty column name, and a null or empty result leaves the list empty.
		/// </summary>
		private void filterByComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// change the filter contents based on the choice
			string metaCol = this.filterByComboBox.Text;
			// For example "By Site" becomes "Site", undoing the prefix added at load.
			if ((metaCol != null) && metaCol.StartsWith("By ")) metaCol = metaCol.Substring(3);
			string[] metaVals = _pc.GetMetadataColumnValues(metaCol, UserManager.GetAllowedSystemsList());
			filterComboBox.Items.Clear();
			if (metaVals == null) return;
			if (metaVals.Length == 0) return;
			filterComboBox.Items.AddRange(metaVals);
		}

		/// <summary>
		/// Sends one test message using the From and To boxes as they stand, without the validation
		/// that OK applies.
		/// </summary>
		private void testButton_Click(object sender, System.EventArgs e)
		{
			string from = fromTextBox.Text;
			string to = toTextBox.Text;
			try {
				if (_pc.SendTestEmail(from, to)) {
					MessageBox.Show (this, "Test email sent successfully. Please check for receipt.", "Test Email");
				} else {
					MessageBox.Show (this, "Test email was not sent successfully. Please verify TO and FROM addresses.", "Test Email");
				}
			}
			catch (Exception ex) {
				ProXiUtil.ErrorDialog(this, "Error", "Error sending test email: " + ex.Message);
			}
		}

		/// <summary>
		/// Moves the selected entries from Available to Selected; entries already in Selected are
		/// neither added again nor removed from Available.
		/// </summary>
		private void removeButton_Click(object sender, System.EventArgs e)
		{
			IEnumerator ie = this.availTypesListBox.SelectedItems.GetEnumerator();
			ArrayList clearEm = new ArrayList();
			while(ie.MoveNext())
			{
				string key = (string) ie.Current;
				if(!this.alarmTypesListBox.Items.Contains(key))
				{
					this.alarmTypesListBox.Items.Add(key);
					clearEm.Add(key);
				}
			}
			// Removal runs after the loop, because changing Available's items while enumerating
			// its selection would invalidate the enumerator.
			foreach(object clear in clearEm)
			{
				string key = (string) clear;
				this.availTypesListBox.Items.Remove(key);
			}
		}

		/// <summary>
		/// Moves the selected entries from Selected back to Available, with the same duplicate
		/// check and deferred removal as removeButton_Click.
		/// </summary>
		private void addButton_Click(object sender, System.EventArgs e)
		{
			IEnumerator ie = this.alarmTypesListBox.SelectedItems.GetEnumerator();
			ArrayList clearEm = new ArrayList();
			while(ie.MoveNext())
			{
				string key = (string) ie.Current;
				if(!this.availTypesListBox.Items.Contains(key))
				{
					this.availTypesListBox.Items.Add(key);
					clearEm.Add(key);
				}
			}
			foreach(object clear in clearEm)
			{
				string key = (string) clear;
				this.alarmTypesListBox.Items.Remove(key);
			}		
		}

		private void linkLabel1_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
		{
			HelpForm form = HelpForm.GetInstance();
			form.ShowHelp(this, "http://help.example/olhelp/Configuration/nrules2.html");
		}

		/// <summary>
		/// Default and Compact send to the typed address; any other format name is written into To
		/// and locks it, so it is stored as the recipient.
		/// </summary>
		private void emailFormatComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			string choice = (string) emailFormatComboBox.Items[emailFormatComboBox.SelectedIndex];
			if (string.IsNullOrEmpty(choice)) return;
			if (choice.Equals("Default") || choice.Equals("Compact"))
			{
				toTextBox.ReadOnly = false;
				// Clears To only when it still holds a format name left over from an earlier
				// choice, so a typed address survives switching between Default and Compact.
				if (emailFormatComboBox.Items.Contains(toTextBox.Text)) toTextBox.Text = "";
			}
			else
			{
				// other format choice, put the format string as the TO address
				toTextBox.Text = choice;
				toTextBox.ReadOnly = true;
			}
		}

		/// <summary>
		/// Moves every entry, selected or not, from Selected to Available, deferring removal until
		/// enumeration ends.
		/// </summary>
		private void addAllButton_Click(object sender, System.EventArgs e)
		{
			IEnumerator ie = this.alarmTypesListBox.Items.GetEnumerator();
			ArrayList clearEm = new ArrayList();
			while(ie.MoveNext())
			{
				string key = (string) ie.Current;
				if(!this.availTypesListBox.Items.Contains(key))
				{
					this.availTypesListBox.Items.Add(key);
					clearEm.Add(key);
				}
			}
			foreach(object clear in clearEm)
			{
				string key = (string) clear;
				this.alarmTypesListBox.Items.Remove(key);
			}
		}

		/// <summary>
		/// Moves every entry from Available to Selected; an empty Selected list saved this way
		/// would reload with all types selected, per BuildSubsystemCheckList.
		/// </summary>
		private void removeAllButton_Click(object sender, System.EventArgs e)
		{
			IEnumerator ie = this.availTypesListBox.Items.GetEnumerator();
			ArrayList clearEm = new ArrayList();
			while(ie.MoveNext())
			{
				string key = (string) ie.Current;
				if(!this.alarmTypesListBox.Items.Contains(key))
				{
					this.alarmTypesListBox.Items.Add(key);
					clearEm.Add(key);
				}
			}
			foreach(object clear in clearEm)
			{
				string key = (string) clear;
				this.availTypesListBox.Items.Remove(key);
			}
		}

	}
}
