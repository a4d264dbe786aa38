/*
 * Loads the system and department parameter tables from the connector into three tabs and writes
 * back only the tabs the user's role enables. LoadForm keeps the loaded tables and UTC offsets in
 * fields, and okButton_Click compares against them: PutValue writes a key only when it has a value
 * or already exists, and an offset is set only when it changed. The system tab is saved before the
 * department tab. If a save returns false the handler returns and the form stays open, but
 * anything saved before that point stays saved. Parameters are flat string keys, such as numbered
 * web tab keys and per-customer mapping keys built from a prefix plus the customer name.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// The system parameters (super users) and department parameters (department managers) that
	/// the program reads: web search prefix, mail sender, time zones, help menu, web tabs and the
	/// Autotask account.
	/// </summary>
	public class OptionsForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage systemTabPage;
		private System.Windows.Forms.TabPage departmentTabPage;
		private System.Windows.Forms.TabPage autotaskTabPage;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox searchPrefixTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox smtpFromTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown serverUtcOffsetNumericUpDown;
		private System.Windows.Forms.TextBox serverTimeZoneTextBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox helpNameTextBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox helpUrlTextBox;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.NumericUpDown deptUtcOffsetNumericUpDown;
		private System.Windows.Forms.TextBox deptTimeZoneTextBox;
		private System.Windows.Forms.CheckBox remoteCommandCheckBox;
		private System.Windows.Forms.DataGridView webTabsDataGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn webTabNameColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn webTabUrlColumn;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox autotaskIdTextBox;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox autotaskPwdTextBox;
		private System.Windows.Forms.DataGridView autotaskMapDataGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn atCustomerColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn atCustomerIdColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn atCustomerEmailColumn;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Prefixes of the per-customer mapping keys; the customer name follows directly, so
		/// customer C1 has its id under AT_CUSTOMER_ID + "C1".
		/// </summary>
		private static readonly string AT_CUSTOMER_ID = "AutoTaskMap|CustomerID|";
		private static readonly string AT_CUSTOMER_EMAIL = "AutoTaskMap|CustomerEmail|";

		private ProXiConnector _pc;
		/// <summary>
		/// Parameter tables as loaded; OK uses them to decide which keys already exist and must be
		/// cleared rather than left out.
		/// </summary>
		private Hashtable _sys;
		private Hashtable _dept;
		/// <summary>
		/// Offsets in hours as loaded, so OK sets an offset only when the control's value differs
		/// from these.
		/// </summary>
		private decimal _serverOffset;
		private decimal _deptOffset;

		public OptionsForm(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			ProXiUtil.ModifyFormTitle(this, pc);
			LoadForm();
		}

		private void LoadForm()
		{
			_sys = _pc.GetSystemParameters(true);
			_dept = _pc.GetDepartmentParameters(true);
			// These Enabled flags also decide, in okButton_Click, which tabs are saved at all.
			systemTabPage.Enabled = UserManager.IsSuperUser();
			departmentTabPage.Enabled = autotaskTabPage.Enabled = UserManager.IsDepartmentManager();

			searchPrefixTextBox.Text = (string)_sys["SearchPrefix"];
			smtpFromTextBox.Text = (string)_sys["SmtpFrom"];
			_serverOffset = (decimal)_pc.GetServerUtcOffset().TotalHours;
			// The control's range is -14 to 14, set in InitializeComponent, and NumericUpDown
			// throws when Value is set outside it.
			serverUtcOffsetNumericUpDown.Value = _serverOffset;
			serverTimeZoneTextBox.Text = _pc.GetServerTimeZoneDescription();

			helpNameTextBox.Text = (string)_dept["HelpName"];
			helpUrlTextBox.Text = (string)_dept["HelpURL"];
			_deptOffset = (decimal)_pc.GetDepartmentUtcOffset().TotalHours;
			deptUtcOffsetNumericUpDown.Value = _deptOffset;
			deptTimeZoneTextBox.Text = _pc.GetDepartmentTimeZoneDescription();
			// The main window shows the remote command tab unless the setting is there and not "1".
			remoteCommandCheckBox.Checked = !_dept.ContainsKey("WebTabEnableRemoteCommand") || "1".Equals(_dept["WebTabEnableRemoteCommand"]);
			// Reads WebTab1, WebTab2 and so on until the first missing or empty name; with WebTab1
			// and WebTab2 set and WebTab3 absent, two rows load and a WebTab4 after the gap is
			// never shown.
			for (int i = 1; !String.IsNullOrEmpty((string)_dept["WebTab" + i]); i++)
			{
				webTabsDataGridView.Rows.Add(_dept["WebTab" + i], _dept["WebTab" + i + "|URL"]);
			}

			autotaskIdTextBox.Text = (string)_dept["AutoTaskProviderID"];
			autotaskPwdTextBox.Text = (string)_dept["AutoTaskProviderPwd"];
			// Sorted keys put the mapping rows in customer order; only customers with a non-empty
			// id get a row.
			foreach (string key in ProXiUtil.SortKeys(_dept.Keys))
			{
				if (key.StartsWith(AT_CUSTOMER_ID) && ((string)_dept[key]).Length > 0)
				{
					string customer = key.Substring(AT_CUSTOMER_ID.Length);
					autotaskMapDataGridView.Rows.Add(customer, _dept[key], _dept[AT_CUSTOMER_EMAIL + customer]);
				}
			}
		}

		/// <summary>
		/// Takes a value that is set or was stored before; parameters can't be removed, so a stored
		/// one is cleared with an empty value and an empty field adds none.
		/// </summary>
		private static void PutValue(Hashtable stored, Hashtable values, string key, object value)
		{
			// With no stored key and a blank field nothing is added; with a stored key and a blank
			// field an empty string is written, clearing it.
			string s = value == null ? "" : value.ToString().Trim();
			if (s.Length > 0 || stored.ContainsKey(key))
				values[key] = s;
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			if (systemTabPage.Enabled)
			{
				Hashtable sys = new Hashtable();
				PutValue(_sys, sys, "SearchPrefix", searchPrefixTextBox.Text);
				PutValue(_sys, sys, "SmtpFrom", smtpFromTextBox.Text);
				if (sys.Count > 0 && !_pc.SaveSystemParameters(sys))
					return;
				if (serverUtcOffsetNumericUpDown.Value != _serverOffset)
					_pc.SetServerUtcOffset(TimeSpan.FromHours((double)serverUtcOffsetNumericUpDown.Value));
				if (!serverTimeZoneTextBox.Text.Equals(_pc.GetServerTimeZoneDescription()))
					_pc.SetServerTimeZoneDescription(serverTimeZoneTextBox.Text);
			}
			if (departmentTabPage.Enabled)
			{
				Hashtable dept = new Hashtable();
				PutValue(_dept, dept, "HelpName", helpNameTextBox.Text);
				PutValue(_dept, dept, "HelpURL", helpUrlTextBox.Text);
				// Written every time, as "1" or "0", so unchecking is stored explicitly; a missing
				// key loads as checked.
				dept["WebTabEnableRemoteCommand"] = remoteCommandCheckBox.Checked ? "1" : "0";
				int tab = 1;
				// Rows with a blank name are skipped and the rest renumbered from 1, so rows A,
				// blank, C save as WebTab1 = A and WebTab2 = C.
				foreach (DataGridViewRow row in webTabsDataGridView.Rows)
				{
					if (!row.IsNewRow && row.Cells[0].Value != null && row.Cells[0].Value.ToString().Trim().Length > 0)
					{
						dept["WebTab" + tab] = row.Cells[0].Value.ToString().Trim();
						PutValue(_dept, dept, "WebTab" + tab + "|URL", row.Cells[1].Value);
						tab++;
					}
				}
				// The main window stops at the first empty tab name.
				PutValue(_dept, dept, "WebTab" + tab, "");
				PutValue(_dept, dept, "AutoTaskProviderID", autotaskIdTextBox.Text);
				PutValue(_dept, dept, "AutoTaskProviderPwd", autotaskPwdTextBox.Text);
				// Every stored mapping key is first set to empty and the grid rows then put their
				// values back; a customer deleted from the grid keeps empty values, which LoadForm
				// skips next time.
				foreach (string key in _dept.Keys)
				{
					if (key.StartsWith("AutoTaskMap|"))
						dept[key] = "";
				}
				foreach (DataGridViewRow row in autotaskMapDataGridView.Rows)
				{
					if (!row.IsNewRow && row.Cells[0].Value != null)
					{
						// The customer cell value is used as the key suffix without trimming; an
						// empty id or e-mail cell stores an empty string.
						PutValue(_dept, dept, AT_CUSTOMER_ID + row.Cells[0].Value, row.Cells[1].Value);
						PutValue(_dept, dept, AT_CUSTOMER_EMAIL + row.Cells[0].Value, row.Cells[2].Value);
					}
				}
				// Always called, because the table holds at least the remote command setting; on
				// failure the offset and time zone are left unchanged.
				if (!_pc.SaveDepartmentParameters(dept))
					return;
				if (deptUtcOffsetNumericUpDown.Value != _deptOffset)
					_pc.SetDepartmentUtcOffset(TimeSpan.FromHours((double)deptUtcOffsetNumericUpDown.Value));
				if (!deptTimeZoneTextBox.Text.Equals(_pc.GetDepartmentTimeZoneDescription()))
					_pc.SetDepartmentTimeZoneDescription(deptTimeZoneTextBox.Text);
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.systemTabPage = new System.Windows.Forms.TabPage();
			this.departmentTabPage = new System.Windows.Forms.TabPage();
			this.autotaskTabPage = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.searchPrefixTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.smtpFromTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.serverUtcOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.serverTimeZoneTextBox = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.helpNameTextBox = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.helpUrlTextBox = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.deptUtcOffsetNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.deptTimeZoneTextBox = new System.Windows.Forms.TextBox();
			this.remoteCommandCheckBox = new System.Windows.Forms.CheckBox();
			this.webTabsDataGridView = new System.Windows.Forms.DataGridView();
			this.webTabNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.webTabUrlColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.label7 = new System.Windows.Forms.Label();
			this.autotaskIdTextBox = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.autotaskPwdTextBox = new System.Windows.Forms.TextBox();
			this.autotaskMapDataGridView = new System.Windows.Forms.DataGridView();
			this.atCustomerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.atCustomerIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.atCustomerEmailColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.tabControl1.SuspendLayout();
			this.systemTabPage.SuspendLayout();
			this.departmentTabPage.SuspendLayout();
			this.autotaskTabPage.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.serverUtcOffsetNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.deptUtcOffsetNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.webTabsDataGridView)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.autotaskMapDataGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.systemTabPage);
			this.tabControl1.Controls.Add(this.departmentTabPage);
			this.tabControl1.Controls.Add(this.autotaskTabPage);
			this.tabControl1.Location = new System.Drawing.Point(4, 4);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.Size = new System.Drawing.Size(492, 300);
			// 
			// systemTabPage
			// 
			this.systemTabPage.Controls.Add(this.label1);
			this.systemTabPage.Controls.Add(this.searchPrefixTextBox);
			this.systemTabPage.Controls.Add(this.label2);
			this.systemTabPage.Controls.Add(this.smtpFromTextBox);
			this.systemTabPage.Controls.Add(this.label3);
			this.systemTabPage.Controls.Add(this.serverUtcOffsetNumericUpDown);
			this.systemTabPage.Controls.Add(this.serverTimeZoneTextBox);
			this.systemTabPage.Name = "systemTabPage";
			this.systemTabPage.Text = "System";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 15);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 20);
			this.label1.Text = "Web Search Prefix:";
			// 
			// searchPrefixTextBox
			// 
			this.searchPrefixTextBox.Location = new System.Drawing.Point(140, 12);
			this.searchPrefixTextBox.Name = "searchPrefixTextBox";
			this.searchPrefixTextBox.Size = new System.Drawing.Size(330, 20);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 45);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(130, 20);
			this.label2.Text = "Mail Sender (From):";
			// 
			// smtpFromTextBox
			// 
			this.smtpFromTextBox.Location = new System.Drawing.Point(140, 42);
			this.smtpFromTextBox.Name = "smtpFromTextBox";
			this.smtpFromTextBox.Size = new System.Drawing.Size(330, 20);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 75);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(130, 20);
			this.label3.Text = "Server UTC Offset (h):";
			// 
			// serverUtcOffsetNumericUpDown
			// 
			this.serverUtcOffsetNumericUpDown.DecimalPlaces = 2;
			this.serverUtcOffsetNumericUpDown.Increment = new decimal(new int[] { 25, 0, 0, 131072 });
			this.serverUtcOffsetNumericUpDown.Location = new System.Drawing.Point(140, 72);
			this.serverUtcOffsetNumericUpDown.Maximum = new decimal(new int[] { 14, 0, 0, 0 });
			this.serverUtcOffsetNumericUpDown.Minimum = new decimal(new int[] { 14, 0, 0, -2147483648 });
			this.serverUtcOffsetNumericUpDown.Name = "serverUtcOffsetNumericUpDown";
			this.serverUtcOffsetNumericUpDown.Size = new System.Drawing.Size(60, 20);
			// 
			// serverTimeZoneTextBox
			// 
			this.serverTimeZoneTextBox.Location = new System.Drawing.Point(210, 72);
			this.serverTimeZoneTextBox.Name = "serverTimeZoneTextBox";
			this.serverTimeZoneTextBox.Size = new System.Drawing.Size(260, 20);
			// 
			// departmentTabPage
			// 
			this.departmentTabPage.Controls.Add(this.label4);
			this.departmentTabPage.Controls.Add(this.helpNameTextBox);
			this.departmentTabPage.Controls.Add(this.label5);
			this.departmentTabPage.Controls.Add(this.helpUrlTextBox);
			this.departmentTabPage.Controls.Add(this.label6);
			this.departmentTabPage.Controls.Add(this.deptUtcOffsetNumericUpDown);
			this.departmentTabPage.Controls.Add(this.deptTimeZoneTextBox);
			this.departmentTabPage.Controls.Add(this.remoteCommandCheckBox);
			this.departmentTabPage.Controls.Add(this.webTabsDataGridView);
			this.departmentTabPage.Name = "departmentTabPage";
			this.departmentTabPage.Text = "Department";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 15);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(130, 20);
			this.label4.Text = "Help Menu Name:";
			// 
			// helpNameTextBox
			// 
			this.helpNameTextBox.Location = new System.Drawing.Point(140, 12);
			this.helpNameTextBox.Name = "helpNameTextBox";
			this.helpNameTextBox.Size = new System.Drawing.Size(330, 20);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 45);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(130, 20);
			this.label5.Text = "Help URL:";
			// 
			// helpUrlTextBox
			// 
			this.helpUrlTextBox.Location = new System.Drawing.Point(140, 42);
			this.helpUrlTextBox.Name = "helpUrlTextBox";
			this.helpUrlTextBox.Size = new System.Drawing.Size(330, 20);
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 75);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(130, 20);
			this.label6.Text = "UTC Offset (h):";
			// 
			// deptUtcOffsetNumericUpDown
			// 
			this.deptUtcOffsetNumericUpDown.DecimalPlaces = 2;
			this.deptUtcOffsetNumericUpDown.Increment = new decimal(new int[] { 25, 0, 0, 131072 });
			this.deptUtcOffsetNumericUpDown.Location = new System.Drawing.Point(140, 72);
			this.deptUtcOffsetNumericUpDown.Maximum = new decimal(new int[] { 14, 0, 0, 0 });
			this.deptUtcOffsetNumericUpDown.Minimum = new decimal(new int[] { 14, 0, 0, -2147483648 });
			this.deptUtcOffsetNumericUpDown.Name = "deptUtcOffsetNumericUpDown";
			this.deptUtcOffsetNumericUpDown.Size = new System.Drawing.Size(60, 20);
			// 
			// deptTimeZoneTextBox
			// 
			this.deptTimeZoneTextBox.Location = new System.Drawing.Point(210, 72);
			this.deptTimeZoneTextBox.Name = "deptTimeZoneTextBox";
			this.deptTimeZoneTextBox.Size = new System.Drawing.Size(260, 20);
			// 
			// remoteCommandCheckBox
			// 
			this.remoteCommandCheckBox.Location = new System.Drawing.Point(140, 100);
			this.remoteCommandCheckBox.Name = "remoteCommandCheckBox";
			this.remoteCommandCheckBox.Size = new System.Drawing.Size(330, 20);
			this.remoteCommandCheckBox.Text = "Show the Remote Command tab";
			// 
			// webTabsDataGridView
			// 
			this.webTabsDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.webTabNameColumn,
				this.webTabUrlColumn});
			this.webTabsDataGridView.Location = new System.Drawing.Point(8, 128);
			this.webTabsDataGridView.Name = "webTabsDataGridView";
			this.webTabsDataGridView.Size = new System.Drawing.Size(462, 138);
			// 
			// webTabNameColumn, webTabUrlColumn
			// 
			this.webTabNameColumn.HeaderText = "Web Tab";
			this.webTabNameColumn.Name = "webTabNameColumn";
			this.webTabNameColumn.Width = 120;
			this.webTabUrlColumn.HeaderText = "URL";
			this.webTabUrlColumn.Name = "webTabUrlColumn";
			this.webTabUrlColumn.Width = 290;
			// 
			// autotaskTabPage
			// 
			this.autotaskTabPage.Controls.Add(this.label7);
			this.autotaskTabPage.Controls.Add(this.autotaskIdTextBox);
			this.autotaskTabPage.Controls.Add(this.label8);
			this.autotaskTabPage.Controls.Add(this.autotaskPwdTextBox);
			this.autotaskTabPage.Controls.Add(this.autotaskMapDataGridView);
			this.autotaskTabPage.Name = "autotaskTabPage";
			this.autotaskTabPage.Text = "Autotask";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(8, 15);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(130, 20);
			this.label7.Text = "Provider ID:";
			// 
			// autotaskIdTextBox
			// 
			this.autotaskIdTextBox.Location = new System.Drawing.Point(140, 12);
			this.autotaskIdTextBox.Name = "autotaskIdTextBox";
			this.autotaskIdTextBox.Size = new System.Drawing.Size(330, 20);
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(8, 45);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(130, 20);
			this.label8.Text = "Provider Password:";
			// 
			// autotaskPwdTextBox
			// 
			this.autotaskPwdTextBox.Location = new System.Drawing.Point(140, 42);
			this.autotaskPwdTextBox.Name = "autotaskPwdTextBox";
			this.autotaskPwdTextBox.Size = new System.Drawing.Size(330, 20);
			this.autotaskPwdTextBox.UseSystemPasswordChar = true;
			// 
			// autotaskMapDataGridView
			// 
			this.autotaskMapDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.atCustomerColumn,
				this.atCustomerIdColumn,
				this.atCustomerEmailColumn});
			this.autotaskMapDataGridView.Location = new System.Drawing.Point(8, 72);
			this.autotaskMapDataGridView.Name = "autotaskMapDataGridView";
			this.autotaskMapDataGridView.Size = new System.Drawing.Size(462, 194);
			// 
			// atCustomerColumn, atCustomerIdColumn, atCustomerEmailColumn
			// 
			this.atCustomerColumn.HeaderText = "Customer";
			this.atCustomerColumn.Name = "atCustomerColumn";
			this.atCustomerColumn.Width = 130;
			this.atCustomerIdColumn.HeaderText = "Autotask Customer ID";
			this.atCustomerIdColumn.Name = "atCustomerIdColumn";
			this.atCustomerIdColumn.Width = 130;
			this.atCustomerEmailColumn.HeaderText = "Customer E-Mail";
			this.atCustomerEmailColumn.Name = "atCustomerEmailColumn";
			this.atCustomerEmailColumn.Width = 150;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(340, 312);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(421, 312);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.Text = "Cancel";
			// 
			// OptionsForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(500, 343);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "OptionsForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Options";
			this.tabControl1.ResumeLayout(false);
			this.systemTabPage.ResumeLayout(false);
			this.systemTabPage.PerformLayout();
			this.departmentTabPage.ResumeLayout(false);
			this.departmentTabPage.PerformLayout();
			this.autotaskTabPage.ResumeLayout(false);
			this.autotaskTabPage.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.serverUtcOffsetNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.deptUtcOffsetNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.webTabsDataGridView)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.autotaskMapDataGridView)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
