/*
 * Edits one extension block of a client configuration in two grids. The upper Xceed grid lists
 * name/value properties, and each row gets an editor chosen from the property's hint. The lower
 * DataGridView holds alarm rules, parsed from a free-form text of pipe-separated lines. The
 * constructor builds the controls, stores the extension and block names, and then calls LoadForm
 * to fill both grids from _cfg. OK runs BuildConfig, which validates the rows, writes both blocks
 * back into _cfg, and closes the dialog with DialogResult.OK only when it succeeds. A base
 * configuration is shown read-only, and BuildConfig writes nothing back for it.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using Xceed.Grid;
using Xceed.Grid.Editors;
using MeldeTo.ProX.Common;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	public class ConfigureAdvancedSNMPForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonOk;
		private System.Windows.Forms.GroupBox groupBox2;
		private Xceed.Grid.GridControl gridControl1;
		private Xceed.Grid.Column column1;
		private Xceed.Grid.Column column2;
		private Xceed.Grid.Column column3;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.DataCell celldataRowTemplate1column1;
		private Xceed.Grid.DataCell celldataRowTemplate1column2;
		private Xceed.Grid.DataCell celldataRowTemplate1column3;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column1;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column2;
		private Xceed.Grid.ColumnManagerCell cellcolumnManagerRow1column3;
		protected System.Windows.Forms.GroupBox groupBox1;
		protected System.Windows.Forms.DataGridView dataGridView1;
		private System.Windows.Forms.DataGridViewComboBoxColumn ColumnAction;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOID;
		private System.Windows.Forms.DataGridViewComboBoxColumn ColumnComparator;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnThreshold;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnMessage;
		/// <summary>
		/// Read by LoadForm and written by BuildConfig; LoadForm runs only from the constructor, so
		/// replacing this through ClientConfig later does not reload the grids.
		/// </summary>
		private ClientConfiguration _cfg;
		private ProXiConnector _pc;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Set by the constructor only when the current user is not a department manager.
        /// </summary>
        private bool _isCustomer = false;
        private string _customerID = "";
        private string _extName = "";
        private string _blockName = "";

        /// <summary>
        /// The property table as loaded; BuildConfig looks up each grid row's key here to recover
        /// that property's hint, which works because every row was created from one of these keys.
        /// </summary>
        private Hashtable _origProp = null;

        #region [Disposer]
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region [Width Designer Code ]
		#region Constructor
		/// <summary>
		/// InitializeComponent must run first, and the names must be stored before LoadForm,
		/// because LoadForm fills the controls and reads _extName and _blockName.
		/// </summary>
		public ConfigureAdvancedSNMPForm(ProXiConnector pc, ClientConfiguration cfg, string extName, string blockName)
		{
			InitializeComponent();

            SetupDataGridDropDowns();

			_cfg = cfg;
			_pc = pc;
            _extName = extName;
            _blockName = blockName;

            // For non-managers the connector's current user is read, so pc must be usable at this
            // point.
            if (!UserManager.IsDepartmentManager())
            {
                _isCustomer = true;
                _customerID = _pc.GetUser().CustomerId;
            }

			LoadForm();
		}
		#endregion

        private void SetupDataGridDropDowns()
        {
        }

		#region Buttons

		/// <summary>
		/// When BuildConfig returns false the dialog stays open, so the user can correct the cell
		/// it marked with an error.
		/// </summary>
		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			if (BuildConfig())
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Closes without calling BuildConfig, so this click writes nothing to _cfg.
		/// </summary>
		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			Close();
		}
		#endregion
        #endregion

		#region Initialization
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigureAdvancedSNMPForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.gridControl1 = new Xceed.Grid.GridControl();
            this.column1 = new Xceed.Grid.Column();
            this.column2 = new Xceed.Grid.Column();
            this.column3 = new Xceed.Grid.Column();
            this.dataRowTemplate1 = new Xceed.Grid.DataRow();
            this.celldataRowTemplate1column1 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column2 = new Xceed.Grid.DataCell();
            this.celldataRowTemplate1column3 = new Xceed.Grid.DataCell();
            this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
            this.cellcolumnManagerRow1column1 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column2 = new Xceed.Grid.ColumnManagerCell();
            this.cellcolumnManagerRow1column3 = new Xceed.Grid.ColumnManagerCell();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.ColumnAction = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnOID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnComparator = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnThreshold = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMessage = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Controls.Add(this.buttonOk);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 480);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(809, 36);
            this.panel1.TabIndex = 0;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Location = new System.Drawing.Point(407, 7);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "&Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Location = new System.Drawing.Point(326, 7);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "&Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gridControl1);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(809, 228);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Properties";
            // 
            // gridControl1
            // 
            this.gridControl1.Columns.Add(this.column1);
            this.gridControl1.Columns.Add(this.column2);
            this.gridControl1.Columns.Add(this.column3);
            this.gridControl1.DataRowTemplate = this.dataRowTemplate1;
            this.gridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridControl1.FixedHeaderRows.Add(this.columnManagerRow1);
            this.gridControl1.Location = new System.Drawing.Point(3, 16);
            this.gridControl1.Name = "gridControl1";
            this.gridControl1.SortedColumns.AddRange(new Xceed.Grid.Column[] {
            this.column1});
            this.gridControl1.Size = new System.Drawing.Size(803, 209);
            this.gridControl1.TabIndex = 0;
            // 
            // column1
            // 
            this.column1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
            this.column1.ReadOnly = true;
            this.column1.SortDirection = Xceed.Grid.SortDirection.Ascending;
            this.column1.VisibleIndex = 0;
            this.column1.Width = 185;
            this.column1.Initialize("Property", typeof(string));
            // 
            // column2
            // 
            this.column2.SortDirection = Xceed.Grid.SortDirection.None;
            this.column2.VisibleIndex = 1;
            this.column2.Width = 360;
            this.column2.Initialize("Value", typeof(string));
            // 
            // column3
            // 
            this.column3.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
            this.column3.ReadOnly = true;
            this.column3.SortDirection = Xceed.Grid.SortDirection.None;
            this.column3.VisibleIndex = 2;
            this.column3.Width = 802;
            this.column3.Initialize("Comment", typeof(string));
            // 
            // dataRowTemplate1
            // 
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column1);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column2);
            this.dataRowTemplate1.Cells.Add(this.celldataRowTemplate1column3);
            this.celldataRowTemplate1column1.Initialize("Property");
            this.celldataRowTemplate1column2.Initialize("Value");
            this.celldataRowTemplate1column3.Initialize("Comment");
            // 
            // columnManagerRow1
            // 
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column1);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column2);
            this.columnManagerRow1.Cells.Add(this.cellcolumnManagerRow1column3);
            this.cellcolumnManagerRow1column1.Initialize("Property");
            this.cellcolumnManagerRow1column2.Initialize("Value");
            this.cellcolumnManagerRow1column3.Initialize("Comment");
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.dataGridView1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 228);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(809, 252);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Alarms";
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnAction,
            this.ColumnOID,
            this.ColumnComparator,
            this.ColumnThreshold,
            this.ColumnMessage});
            this.dataGridView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridView1.Location = new System.Drawing.Point(3, 16);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(803, 233);
            this.dataGridView1.TabIndex = 0;
            // 
            // ColumnAction
            // 
            this.ColumnAction.HeaderText = "Action";
            this.ColumnAction.Items.AddRange(new object[] {
            "ALARM"});
            this.ColumnAction.Name = "ColumnAction";
            // 
            // ColumnOID
            // 
            this.ColumnOID.HeaderText = "OID";
            this.ColumnOID.Name = "ColumnOID";
            this.ColumnOID.Width = 150;
            // 
            // ColumnComparator
            // 
            this.ColumnComparator.HeaderText = "Compare";
            this.ColumnComparator.Items.AddRange(new object[] {
            "=",
            ">=",
            "<",
            ">",
            "<=",
            "!=",
            "eq",
            "eqi",
            "ne",
            "nei",
            "re",
            "rei",
            "<>",
            "><",
            ">=<=",
            "<=>="});
            this.ColumnComparator.Name = "ColumnComparator";
            // 
            // ColumnThreshold
            // 
            this.ColumnThreshold.HeaderText = "Threshold";
            this.ColumnThreshold.Name = "ColumnThreshold";
            this.ColumnThreshold.Width = 150;
            // 
            // ColumnMessage
            // 
            this.ColumnMessage.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColumnMessage.HeaderText = "Message";
            this.ColumnMessage.Name = "ColumnMessage";
            // 
            // ConfigureAdvancedSNMPForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(809, 516);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConfigureAdvancedSNMPForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configure SNMP Monitoring...";
            this.panel1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

		}

		#endregion

		#region Internal

		public ClientConfiguration ClientConfig
		{
			get { return _cfg; }
			set { _cfg = value; }
		}

		private void LoadForm()
		{
            // For a base configuration the alarm grid is locked; property cells are locked per row
            // further down.
            if (_cfg.IsBase) dataGridView1.ReadOnly = true;

            string alarmText = _cfg.GetExtensionConfigurationFreeForm(_extName, _blockName);
            // Lines are split on '\n' only. For example, "ALARM|x|>|90|High load" fills Action,
            // OID, Compare, Threshold and Message in that order.
            string[] alarmSplit = alarmText.Split('\n');
            foreach (string s in alarmSplit)
            {
                // Comment lines are skipped, as are lines without exactly five fields, including
                // blank lines. BuildConfig rebuilds the text from the grid alone, so none of these
                // lines are written back.
                if (s.Trim().StartsWith("#")) { continue; }
                string[] sp = s.Split('|');
                if (sp.Length != 5) { continue; }
                // The string array is passed as the row's cell values and fills the five columns
                // in order.
                dataGridView1.Rows.Add(sp);
            }
            
            Hashtable props = _cfg.GetExtensionConfigurationNameValues(_extName, _blockName);
            _origProp = props;
			// The matching EndInit sits in finally, so the grid leaves init mode even if a hint
			// cast below throws.
			gridControl1.BeginInit();
			try
			{
				foreach (string key in props.Keys)
				{
					// One row per key; although Hashtable order is unspecified, the Property
					// column is sorted ascending, so rows appear ordered by name.
					Xceed.Grid.DataRow row = gridControl1.DataRows.AddNew();
					row.Cells["Property"].Value = key;
					row.Cells["Property"].ReadOnly = true;
					row.Cells["Property"].BackColor = System.Drawing.Color.LightGray;
					row.Height = 20;
					
                    // This row is hidden but still in DataRows, so BuildConfig writes its value
                    // back unchanged.
                    if (key != null && key.Equals("ALARM_COLUMN")) row.Visible = false;

					// Every value in the table is expected to be a NameValuePairWithHint; any
					// other type throws here.
					NameValuePairWithHint pair = (NameValuePairWithHint) props[key];

					if (pair.Hint != null)
					{
						row.Cells["Comment"].Value = pair.Hint.Comment;
                        // The SCHEDULE property of the WINUPD extension is hidden in the same way
                        // and is still saved.
                        if (_extName.Equals("WINUPD") && pair.Name.Equals("SCHEDULE")) row.Visible = false;

						// The editor depends on the hint keyword. FLOAT, unknown keywords, STRING
						// with no positive MaxLength, and a null hint all keep the grid's default
						// text editor.
						switch (pair.Hint.Keyword)
						{
							case "CHOICE":
								ChoiceHint choice = (ChoiceHint) pair.Hint;
								ComboBox cb = new ComboBox();
								cb.DropDownStyle = ComboBoxStyle.DropDownList;
								foreach (string cs in choice.Values)
								{
									cb.Items.Add(cs);
								}
								// The editor manager binds the cell to the named control property,
								// here the combo's selected item; the drop-down list style
								// restricts input to the hint's values.
								row.Cells["Value"].CellEditorManager = new CellEditorManager(cb, "SelectedItem", true, false);
								break;
							case "INT":
								IntHint itt = (IntHint) pair.Hint;
								NumericUpDown nud = new NumericUpDown();
								nud.Minimum = itt.Min;
								nud.Maximum = itt.Max;
								row.Cells["Value"].CellEditorManager = new CellEditorManager(nud, "Value", true, false);
								break;
							case "FLOAT":
								break;
							case "STRING":
								StringHint st = (StringHint) pair.Hint;
								if (st.MaxLength > 0)
								{
									TextBox tbx = new TextBox();
									tbx.MaxLength = st.MaxLength;
									row.Cells["Value"].CellEditorManager = new CellEditorManager(tbx, "Text", true, false);
								}
								break;
							case "CRON":
								CronEditor cron = new CronEditor();
								// This editor and the multi-list below are preloaded with the
								// current value before being bound to the cell.
								cron.CronTime = pair.Value;
								row.Cells["Value"].CellEditorManager = new CellEditorManager(cron, "CronTime", false, false);
								break;
							case "PASSWORD":
								PasswordHint ph = (PasswordHint) pair.Hint;
								TextBox ps = new TextBox();
								ps.PasswordChar = '*';
								if (ph.MaxLength > 0)
								{
									ps.MaxLength = ph.MaxLength;
								}
								row.Cells["Value"].CellEditorManager = new CellEditorManager(ps, "Text", true, false);
								break;
							case "READONLY":
								row.Cells["Value"].ReadOnly = true;
								break;
							case "MULTICHOICE":
								MultichoiceHint mc = (MultichoiceHint) pair.Hint;
								MultiList mcMultiList = new MultiList(mc.Values);
								mcMultiList.Selection = pair.Value;

								row.Cells["Value"].CellEditorManager = new CellEditorManager(mcMultiList, "Selection", false, false);
								break;
							
							case "DURATION":
								DurationHint durationOfHint = (DurationHint) pair.Hint;
								HrMinEditor durationTimeEditor = new HrMinEditor();
								row.Cells["Value"].CellEditorManager = new CellEditorManager(durationTimeEditor, "Time", true, false);
								break;
							case "HRMIN":
								HrMinHint hrMinHint = (HrMinHint) pair.Hint;
								HrMinEditor hrMinTimeEditor = new HrMinEditor();
								row.Cells["Value"].CellEditorManager = new CellEditorManager(hrMinTimeEditor, "Time", true, false);
								break;
							default:
								break;
						}
					}
					// In a base configuration the value cell is locked regardless of which editor
					// the hint chose.
					if (_cfg.IsBase)
					{
						row.Cells["Value"].ReadOnly = true;
					}

					// The value is set after the editor is attached, and EndEdit commits the new
					// row.
					row.Cells["Value"].Value = pair.Value;
					row.EndEdit();
				}
			}
			finally
			{
				gridControl1.EndInit();
			}
		}

		/// <summary>
		/// Returns false at the first invalid entry after showing a message; returns true once
		/// everything is stored, or at once for a base configuration. Exceptions are shown in a
		/// dialog and reported as false.
		/// </summary>
		private bool BuildConfig()
		{
			
			try
			{
				if (!_cfg.IsBase)
				{
                    string alarmText = "";
                    // Cancels any in-progress cell edit, so text still being typed in the current
                    // cell is discarded, not saved.
                    dataGridView1.CancelEdit();
                    foreach (DataGridViewRow r in dataGridView1.Rows)
                    {
                        // Rows with an empty Action or Compare are skipped; a null cell becomes ""
                        // here, which also drops the grid's blank new-row line.
                        if (String.IsNullOrEmpty("" + r.Cells[0].Value) || String.IsNullOrEmpty("" + r.Cells[2].Value)) continue;
                        string action = "" + r.Cells[0].Value;
                        string oId = "" + r.Cells[1].Value;
                        string compare = "" + r.Cells[2].Value;
                        string thresh = "" + r.Cells[3].Value;
                        string message = "" + r.Cells[4].Value;

                        // Checks run in this order (message, threshold, OID), and only the first
                        // failure is reported.
                        if (String.IsNullOrEmpty(message.Trim()))
                        {
                            MessageBox.Show(this, "Empty messages are not allowed.", "Invalid Entry");
                            r.Cells[4].ErrorText = "Empty messages are not allowed.";
                            return false;
                        }
                        if (message.IndexOf('|') >= 0)
                        {
                            MessageBox.Show(this, "Messages cannot contain the '|' character.", "Invalid Entry");
                            r.Cells[4].ErrorText = "Messages cannot contain the '|' character.";
                            return false;
                        }
                        if (String.IsNullOrEmpty(thresh.Trim()))
                        {
                            MessageBox.Show(this, "Threshold values cannot be blank.", "Invalid Entry");
                            r.Cells[3].ErrorText = "Threshold values cannot be blank.";
                            return false;
                        }
                        if (String.IsNullOrEmpty(oId.Trim()))
                        {
                            MessageBox.Show(this, "OID cannot be blank.", "Invalid Entry");
                            r.Cells[1].ErrorText = "OID cannot be blank.";
                            return false;
                        }
                        // Numeric comparators need a threshold that double.TryParse accepts in the
                        // current culture: "90" passes and "abc" fails. The text comparators eq,
                        // eqi, ne, nei, re and rei accept any non-blank threshold.
                        if (compare.Equals("=") || compare.Equals(">=") || compare.Equals("<=") ||
                            compare.Equals(">") || compare.Equals("<") || compare.Equals("!="))
                        {
                            double thresholdValue;
                            if (!double.TryParse(thresh, out thresholdValue))
                            {
                                MessageBox.Show(this, "Threshold must be a number when using " + compare + ".", "Invalid Entry");
                                r.Cells[3].ErrorText = "Threshold must be a number when using " + compare + ".";
                                return false;
                            }
                        }

                        // Range comparators need exactly two numbers separated by a comma. "1,5"
                        // splits into "1" and "5" and passes; "5" has no comma, and "1,5,9" gives
                        // three parts, so both fail.
                        if (compare.Equals("<>") || compare.Equals("><") ||
                            compare.Equals(">=<=") || compare.Equals("<=>="))
                        {
                            int idx = thresh.IndexOf(',');
                            if (idx < 0)
                            {
                                MessageBox.Show(this, "Threshold must be specified in #,# (i.e., \"1,5\") when using " + compare + ".", "Invalid Entry");
                                r.Cells[3].ErrorText = "Threshold must be specified in #,# (i.e., \"1,5\") when using " + compare + ".";
                                return false;
                            }

                            string[] range = thresh.Split(',');
                            if (range.Length != 2)
                            {
                                MessageBox.Show(this, "Threshold must be specified in #,# (i.e., \"1,5\") when using " + compare + ".", "Invalid Entry");
                                r.Cells[3].ErrorText = "Threshold must be specified in #,# (i.e., \"1,5\") when using " + compare + ".";
                                return false;
                            }
                            double temp;
                            if (!double.TryParse(range[0], out temp))
                            {
                                MessageBox.Show(this, "Threshold must be specified in #,# (i.e., \"1,5\") when using " + compare + ".", "Invalid Entry");
                                r.Cells[3].ErrorText = "Threshold must be specified in #,# (i.e., \"1,5\") when using " + compare + ".";
                                return false;
                            }
                            if (!double.TryParse(range[1], out temp))
                            {
                                MessageBox.Show(this, "Threshold must be specified in #,# (i.e., \"1,5\") when using " + compare + ".", "Invalid Entry");
                                r.Cells[3].ErrorText = "Threshold must be specified in #,# (i.e., \"1,5\") when using " + compare + ".";
                                return false;
                            }
                        }
                        // Clearing the markers on a valid row removes errors left from an earlier
                        // failed OK.
                        r.Cells[0].ErrorText = null;
                        r.Cells[1].ErrorText = null;
                        r.Cells[2].ErrorText = null;
                        r.Cells[3].ErrorText = null;
                        r.Cells[4].ErrorText = null;

                        // Each rule is written back as five fields joined by '|' and ended by
                        // '\n', the same layout LoadForm parses; messages containing '|' are
                        // rejected above, so each rule keeps exactly five fields.
                        alarmText += "" + r.Cells[0].Value + "|" + r.Cells[1].Value + "|" + r.Cells[2].Value + "|" + r.Cells[3].Value + "|" + r.Cells[4].Value + "\n";
                    }
                    // The alarm text is stored before the property rows are checked, so a later
                    // CRON failure returns false with this text already in _cfg.
                    _cfg.SetExtensionConfigurationFreeForm(_extName, _blockName, alarmText);


                    // The table is rebuilt from every grid row, including hidden ones, so no
                    // property from the loaded set is dropped.
                    Hashtable props = new Hashtable();

					foreach (Xceed.Grid.DataRow row in gridControl1.DataRows)
					{
						string key = (string) row.Cells["Property"].Value;
						string value = (string) row.Cells["Value"].Value;
						// The hint is taken from the loaded table, not from the grid, and may be
						// null.
						Hint hint = ((NameValuePairWithHint) _origProp[key]).Hint;
						props[key] = new NameValuePairWithHint(key, value, hint);

						// Only CRON-hinted values are checked here; other values are stored as the
						// grid holds them.
						if (hint is CronHint)
						{
							if (!MeldeTo.Util.CronUtil.IsValidCronTime(value))
							{
								ProXiUtil.ErrorDialog(this, "Invalid CRON Time", "You entered a custom CRON string which is not a valid. Please use a Pre-defined time if you are uncertain of the format.");
								return false;
							}
						}
					}
					// Written only after every row has passed the CRON check.
					_cfg.SetExtensionConfigurationNameValues(_extName, _blockName, props);
				}

				return true;
			}
			catch (Exception e)
			{
				ProXiUtil.ErrorDialog(this, "Error saving configuration", e);
				return false;
			}
		}
		#endregion
	}
}
