/*
 * Edits weekly e-mailed report schedules in a grid with one row per customer and one Yes/No column
 * per report type. The constructor loads the existing schedules, either all of them or, for a user
 * bound to a customer id, only that customer's, and builds the columns and the right-click menu
 * from the report types. The Load handler then fills one row per customer from those schedules.
 * The menu writes one value into a column of every selected row. On Ok, saveForm adds a schedule
 * per enabled cell, removes the old ones and stores the CC/BCC text on the user.
 */
using Xceed.Grid;
using System;
using System.ComponentModel;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid.Editors;
using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer
{
	public class SchedReportForm : Form
	{
		private System.Windows.Forms.Label label1;
		private Xceed.Grid.GridControl gridControl1;
		private Xceed.Grid.DataRow dataRowTemplate1;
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
		private System.Windows.Forms.Label labelCC;
		private System.Windows.Forms.Label labelBCC;
		private System.Windows.Forms.TextBox ccTextBox;
		private System.Windows.Forms.TextBox bccTextBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		private ProXiConnector _pc;
		/// <summary>
		/// Loaded once in the constructor; read to fill the rows and later passed one by one to
		/// RemoveSchedule on save.
		/// </summary>
		private ScheduleData[] _scheduledReports;
		/// <summary>
		/// Report type ids from BuildGrid; each id is also the key of its grid column and cell, so
		/// every lookup by id in AddRow, saveForm and the menu handlers depends on BuildGrid having
		/// run.
		/// </summary>
		private string[] _reportIds;
		/// <summary>
		/// Keys of the user properties that hold the CC and BCC text between sessions.
		/// </summary>
		public static string BCC_KEY = "report.bcc";
		public static string CC_KEY = "report.cc";
        public static string FROMADDRESS = ProXiVersion.DefaultFromAddress;
        /// <summary>
        /// Cron notation: minute 0, hour 5, day-of-week 1 (Monday); given to every schedule
        /// saveForm adds.
        /// </summary>
        public static string CRON = "0 5 * * 1";
		/// <summary>
		/// True only when the rows are limited to the single customer in _customerID.
		/// </summary>
		private bool _isCustomer = false;
		private string _customerID = "";
		private Xceed.Grid.Column column4;
		private Xceed.Grid.DataCell celldataRowTemplate1column4;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column4;
		private LinkLabel linkLabel1;
		private System.ComponentModel.IContainer components = null;

		public SchedReportForm(ProXiConnector pc)
		{
			InitializeComponent();

			_pc = pc;
			// Users who are not department managers cannot see or edit CC/BCC and are bound to
			// their own customer id.
			if(!UserManager.IsDepartmentManager())
			{
				ccTextBox.Visible = false;
				bccTextBox.Visible = false;
				labelCC.Visible = false;
				labelBCC.Visible = false;

				_customerID = _pc.GetUser().CustomerId;
			}

			// An empty or null id loads every customer's schedules, so a non-manager without a
			// customer id also lands here.
			if((_customerID == null) || _customerID.Equals(""))
			{
				_scheduledReports = _pc.GetCustomerReportSchedules();
				_isCustomer = false;
			}
			else
			{
				_scheduledReports = _pc.GetCustomerReportSchedulesForCustomer(_customerID);
				_isCustomer = true;
			}

			// BuildGrid must run first, because the menu is built from the _reportIds it sets.
			BuildGrid();
			BuildPopupMenu();
		}

		private void BuildGrid()
		{
			_reportIds = _pc.GetReportTypes();

			// Drops the designer's fixed columns, including "Weekly", so the grid has only the
			// columns built below.
			gridControl1.Columns.Clear();

			string key = "Customer ID";
			gridControl1.Columns.Add(new Column(key));
			gridControl1.Columns[key].Title = "Customer ID";
			gridControl1.Columns[key].Width = 190;
			gridControl1.Columns[key].MinWidth = 0;
			gridControl1.Columns[key].MaxWidth = -1;

			// Each report type gets a column keyed by its id, titled with its description, edited
			// through a Yes/No combo.
			foreach(string reportid in _reportIds)
			{
                
				key = reportid;
				gridControl1.Columns.Add(new Column(key));
				gridControl1.Columns[key].Title = _pc.GetReportTypeDescription(reportid);
				gridControl1.Columns[key].Width = 100;
				gridControl1.Columns[key].MinWidth = 0;
				gridControl1.Columns[key].MaxWidth = -1;

				GridComboBox combo = new GridComboBox();
				combo.Items.Add("Yes");
				combo.Items.Add("No");
				gridControl1.Columns[key].CellEditor = combo;
			}

			key = "Email";
			gridControl1.Columns.Add(new Column(key));
			gridControl1.Columns[key].Title = "Email";
			gridControl1.Columns[key].Width = 260;
			gridControl1.Columns[key].MinWidth = 0;
			gridControl1.Columns[key].MaxWidth = -1;

			key = "Subject";
			gridControl1.Columns.Add(new Column(key));
			gridControl1.Columns[key].Title = "Subject";
			gridControl1.Columns[key].Width = 260;
			gridControl1.Columns[key].MinWidth = 0;
			gridControl1.Columns[key].MaxWidth = -1;

		}

		private void BuildPopupMenu()
		{
			ContextMenu contextMenu1 = new ContextMenu();
 
			// Each item here acts on all selected rows at once through fillCells.
			contextMenu1.MenuItems.Add("Set Email Address...", new EventHandler(setEmailAddress));
			contextMenu1.MenuItems.Add("Set Subject...", new EventHandler(setSubject));
			contextMenu1.MenuItems.Add("-");

			MenuItem mi = new MenuItem("Enable Report");
			foreach(string reportid in _reportIds)
			{
				// Submenu items carry only the description; enableReport and disableReport map
				// that text back to an id.
				mi.MenuItems.Add(_pc.GetReportTypeDescription(reportid), new EventHandler(enableReport));
			}
			contextMenu1.MenuItems.Add(mi);

			mi = new MenuItem("Disable Report");
			foreach(string reportid in _reportIds)
			{
				mi.MenuItems.Add(_pc.GetReportTypeDescription(reportid), new EventHandler(disableReport));
			}
			contextMenu1.MenuItems.Add(mi);

			this.gridControl1.ContextMenu = contextMenu1;
		}

		void setEmailAddress(Object sender, EventArgs e) 
		{
			MenuItem mi = (MenuItem)sender;
			string reportType = mi.Text;

			InputDialog dlg = new InputDialog("Set Email Address", "Send Reports To:", "");
			DialogResult dr = dlg.ShowDialog(this);
			if(dr == DialogResult.OK)
			{
				// On Cancel in the dialog the cells keep their values.
				fillCells("Email", dlg.GetResult());
			}
		}

		/// <summary>
		/// Writes the value into the given column of each selected row; selected rows that are not
		/// cell rows are skipped. Despite its name, address is also used for subjects and Yes/No
		/// values.
		/// </summary>
		private void fillCells(string columnID, string address)
		{
			foreach(Row r in this.gridControl1.SelectedRows)
			{
				if(r is CellRow)
				{
					CellRow cr = (CellRow)r;
					Cell c = cr.Cells[columnID];
					c.Value = address;
				}
			}
		}

		void setSubject(Object sender, EventArgs e) 
		{
			MenuItem mi = (MenuItem)sender;
			string reportType = mi.Text;

			InputDialog dlg = new InputDialog("Set Email Subject", "Email Subject:", "");
			DialogResult dr = dlg.ShowDialog(this);
			if(dr == DialogResult.OK)
			{
				fillCells("Subject", dlg.GetResult());
			}
		}

		void enableReport(Object sender, EventArgs e) 
		{
			MenuItem mi = (MenuItem)sender;
			string reportType = mi.Text;
			// Looks up the ids matching the clicked description; only the first one is used, and
			// with none found no cell changes.
			string[] reportTypes = _pc.GetReportTypes(reportType);
			if(reportTypes.Length > 0)
			{
				string reportid = reportTypes[0];
				fillCells(reportid, ReportEngine.YES);
			}
		}

		void disableReport(Object sender, EventArgs e) 
		{
			MenuItem mi = (MenuItem)sender;
			string reportType = mi.Text;
			string[] reportTypes = _pc.GetReportTypes(reportType);
			if(reportTypes.Length > 0)
			{
				string reportid = reportTypes[0];
				fillCells(reportid, ReportEngine.NO);
			}
		}

		private void SchedReportForm_Load(object sender, System.EventArgs e)
		{			
			ccTextBox.Text = getCC();
			bccTextBox.Text = getBCC();
			// A customer-bound user sees just their own row; otherwise the rows come from the "By
			// Customer" group.
			string[] customerList = _isCustomer?
				new string[]{_customerID} : getCustomerList();

			// Batches the row changes; the finally block makes sure EndInit runs even if loading
			// throws.
			gridControl1.BeginInit();
			try
			{

				gridControl1.DataRows.Clear();

				foreach(string customer in customerList)
				{
					ScheduleData sched = null;
					ArrayList reportTypes = new ArrayList();
					// Each schedule of this customer sets its type to YES; the first one gives the
					// address and subject.
					foreach(ScheduleData data in _scheduledReports)
					{
						string s_cus = (string)data.Parameters[ReportEngine.CUSTOMERID];
						if(customer.Equals(s_cus))
						{
							if(sched == null)
								sched = data;
							if(data.Parameters.ContainsKey(ReportEngine.REPORTTYPE))
								reportTypes.Add(data.Parameters[ReportEngine.REPORTTYPE]);
						}
					}

					// Defaults for a customer without schedules: no address and the standard
					// subject.
					string email = "";
					string subj = "ProactiveWatch Report";

					if(sched != null)
					{
						email = (string)sched.Parameters["To"];
						subj = (string)sched.Parameters["Subj"];
					}

					// A row that fails is only logged to the console, so the remaining customers
					// still get their rows.
					try
					{
						AddRow(customer, reportTypes, email, subj);
					}
					catch(Exception e2)
					{
						Console.WriteLine("Error adding row: {0}", e2);
					}
				} /* end foreach customer */

			}
			catch(Exception ex)
			{
				ProXiUtil.Print(ex);
			}
			finally
			{
				gridControl1.EndInit();
			}

		}

		private void AddRow(string customer, ArrayList reportTypes, string email, string subj)
		{
			// Customer ID is read-only because saveForm uses it to address each new schedule.
			DataRow dr = gridControl1.DataRows.AddNew();
			dr.Cells["Customer ID"].Value = customer;
			dr.Cells["Customer ID"].ReadOnly = true;

			// Every report column starts as NO. Only the types found in the schedules are switched
			// to YES, which gives saveForm a value to compare in each cell.
			foreach(string reportid in _reportIds)
			{
				dr.Cells[reportid].Value = ReportEngine.NO;
			}

			// A stored type that is no report column any more is left to its schedule.
			foreach(string reportType in reportTypes)
				if(Array.IndexOf(_reportIds, reportType) >= 0)
					dr.Cells[reportType].Value = ReportEngine.YES;
			// For example, a customer with schedules of types A and B gets YES in those two
			// columns and NO in the rest, with the address and subject of the first schedule.
			dr.Cells["Email"].Value = email;
			dr.Cells["Subject"].Value = subj;
		}

		/// <summary>
		/// Returns the stored CC or an empty string when none is stored, so the text box never
		/// receives null.
		/// </summary>
		private string getCC()
		{
			string cc;
			UserData u = _pc.GetUser();
			cc = u[CC_KEY];
			if(cc == null)
				cc = "";
			return cc;
		}

		private string getBCC()
		{
			string bcc;
			UserData u = _pc.GetUser();
			bcc = u[BCC_KEY];
			if(bcc == null)
				bcc = "";
			return bcc;
		}

		private string[] getCustomerList()
		{
			string[] customers;
			// Each sub-item of the "By Customer" group becomes one customer row.
			customers = _pc.GetGroupSubItems("By Customer");
			return customers;
		}

		/// <summary>
		/// Every row gets one new schedule per report type set to YES, so a row with two types
		/// enabled produces two schedules. The old schedules in _scheduledReports of a type with a
		/// column are removed only after all the new ones are added, and removal stops at the first
		/// one RemoveSchedule reports as not removed.
		/// </summary>
		private void saveForm()
		{
			foreach(Row r in gridControl1.DataRows)
			{
				if(r is CellRow)
				{
					CellRow cr = (CellRow)r;

					Hashtable ht = new Hashtable();

					foreach(string reportid in _reportIds)
					{
						// The same Hashtable is reused for every enabled type of the row, with
						// REPORTTYPE overwritten before each call.
						if(cr.Cells[reportid].Value.Equals(ReportEngine.YES))
						{
							string reporttype = reportid;
							ht[ReportEngine.REPORTTYPE] = reporttype;
							ScheduleData data = _pc.AddCustomerReportSchedule(
								(string)cr.Cells["Customer ID"].Value,
								FROMADDRESS,
								(string)cr.Cells["Email"].Value,
								ccTextBox.Text,
								bccTextBox.Text,
								(string)cr.Cells["Subject"].Value,
								CRON,
								ht);
						}
					}
				}
			}

			foreach(ScheduleData data in _scheduledReports)
			{
				if(Array.IndexOf(_reportIds, data.Parameters[ReportEngine.REPORTTYPE]) < 0)
					continue;
				if(!_pc.RemoveSchedule(data))
					break;
			}

			// Stored on the user so getCC and getBCC show the same text the next time the form
			// opens.
			UserData u = _pc.GetUser();
			u[CC_KEY] = ccTextBox.Text;
			u[BCC_KEY] = bccTextBox.Text;
			_pc.UpdateUser(u);
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			// Saving runs before the form closes; Cancel closes without saving anything.
			saveForm();
			this.Close();
		}

		private void helpButton_Click(object sender, System.EventArgs e)
		{
			HelpViewerForm.GetInstance().ShowHelp("help\\schedreports.txt");
		}

		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			HelpForm.GetInstance().ShowHelp(this, "http://www.help-docs.example/olhelp/Configuration/schedreports.html");
		}

		/// <summary>
		/// Disposes the designer's component container before the base form.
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
		/// Designer layout; its four fixed columns are replaced at run time by BuildGrid.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SchedReportForm));
			this.label1 = new System.Windows.Forms.Label();
			this.gridControl1 = new Xceed.Grid.GridControl();
			this.column1 = new Xceed.Grid.Column();
			this.column2 = new Xceed.Grid.Column();
			this.column3 = new Xceed.Grid.Column();
			this.column4 = new Xceed.Grid.Column();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
			this.celldataRowTemplate1column4 = new Xceed.Grid.DataCell();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
			this.cellcolumnManagerRow1column4 = new Xceed.Grid.ColumnManagerCell();
			this.labelCC = new System.Windows.Forms.Label();
			this.labelBCC = new System.Windows.Forms.Label();
			this.ccTextBox = new System.Windows.Forms.TextBox();
			this.bccTextBox = new System.Windows.Forms.TextBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.linkLabel1 = new System.Windows.Forms.LinkLabel();

			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(578, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "NOTE: Reports are generated in RTF format and emailed every Monday. Right-click t" +
				"o mass configure scheduled reports.";
			// 
			// gridControl1
			// 
			this.gridControl1.Columns.Add(this.column1);
			this.gridControl1.Columns.Add(this.column2);
			this.gridControl1.Columns.Add(this.column3);
			this.gridControl1.Columns.Add(this.column4);
			this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
			this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
			this.gridControl1.Location = new System.Drawing.Point(16, 45);
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.RowSelectorPane.HotTracking = true;
			this.gridControl1.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.gridControl1.SingleClickEdit = true;
			this.gridControl1.Size = new System.Drawing.Size(848, 247);
			this.gridControl1.TabIndex = 1;
			// 
			// column1
			// 
			this.column1.VisibleIndex = 0;
			this.column1.Width = 186;
			this.column1.Initialize("Customer ID", typeof(System.String));
			// 
			// column2
			// 
			this.column2.VisibleIndex = 1;
			this.column2.Initialize("Weekly", typeof(System.String));
			// 
			// column3
			// 
			this.column3.VisibleIndex = 2;
			this.column3.Width = 261;
			this.column3.Initialize("Email", typeof(System.String));
			// 
			// column4
			// 
			this.column4.VisibleIndex = 3;
			this.column4.Width = 266;
			this.column4.Initialize("Subject", typeof(System.String));
			// 
			// dataRowTemplate1
			// 
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
			this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column4);
			this.celldataRowTemplate1column1.Initialize("Customer ID");
			this.celldataRowTemplate1column2.Initialize("Weekly");
			this.celldataRowTemplate1column3.Initialize("Email");
			this.celldataRowTemplate1column4.Initialize("Subject");
			// 
			// columnManagerRow1
			// 
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
			this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column4);
			this.cellcolumnManagerRow1column1.Initialize("Customer ID");
			this.cellcolumnManagerRow1column2.Initialize("Weekly");
			this.cellcolumnManagerRow1column3.Initialize("Email");
			this.cellcolumnManagerRow1column4.Initialize("Subject");
			// 
			// labelCC
			// 
			this.labelCC.AutoSize = true;
			this.labelCC.Location = new System.Drawing.Point(13, 305);
			this.labelCC.Name = "labelCC";
			this.labelCC.Size = new System.Drawing.Size(24, 13);
			this.labelCC.TabIndex = 2;
			this.labelCC.Text = "CC:";
			this.labelCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// labelBCC
			// 
			this.labelBCC.AutoSize = true;
			this.labelBCC.Location = new System.Drawing.Point(13, 327);
			this.labelBCC.Name = "labelBCC";
			this.labelBCC.Size = new System.Drawing.Size(31, 13);
			this.labelBCC.TabIndex = 3;
			this.labelBCC.Text = "BCC:";
			this.labelBCC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// ccTextBox
			// 
			this.ccTextBox.Location = new System.Drawing.Point(58, 298);
			this.ccTextBox.Name = "ccTextBox";
			this.ccTextBox.Size = new System.Drawing.Size(806, 20);
			this.ccTextBox.TabIndex = 4;
			// 
			// bccTextBox
			// 
			this.bccTextBox.Location = new System.Drawing.Point(58, 324);
			this.bccTextBox.Name = "bccTextBox";
			this.bccTextBox.Size = new System.Drawing.Size(806, 20);
			this.bccTextBox.TabIndex = 5;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(360, 359);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 6;
			this.okButton.Text = "&Ok";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(442, 358);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// linkLabel1
			// 
			this.linkLabel1.AutoSize = true;
			this.linkLabel1.Location = new System.Drawing.Point(808, 13);
			this.linkLabel1.Name = "linkLabel1";
			this.linkLabel1.Size = new System.Drawing.Size(29, 13);
			this.linkLabel1.TabIndex = 38;
			this.linkLabel1.TabStop = true;
			this.linkLabel1.Text = "Help";
			this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
			//
			// SchedReportForm
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(876, 389);
			this.Controls.Add(this.linkLabel1);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.bccTextBox);
			this.Controls.Add(this.ccTextBox);
			this.Controls.Add(this.labelBCC);
			this.Controls.Add(this.labelCC);
			this.Controls.Add(this.gridControl1);
			this.Controls.Add(this.label1);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "SchedReportForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Schedule Reports...";
			this.Load += new System.EventHandler(this.SchedReportForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}
}
