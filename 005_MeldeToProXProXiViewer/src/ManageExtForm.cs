/*
 * A dialog for listing, registering, removing and uploading extensions through the connector.
 * LoadForm fetches the available extensions and splits them between two grids. For a non-super
 * user, extensions for all departments go to the system tab and the rest go to the user-defined
 * tab; for a super user, every extension goes to the user-defined tab. Add registers a definition
 * file and then enables it, and Remove unregisters the selected user-defined rows; both reload the
 * grids after success. Upload validates a zip bundle before sending it and does not reload. All
 * three share one file dialog, whose name and filter each handler resets.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data.Extension;

namespace MeldeTo.ProX.ProXiViewer
{
    public class ManageExtForm : Form
    {
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private Button closeButton;
        private DataGridView systemExtDataGridView;
        private DataGridViewTextBoxColumn ExtensionID;
        private DataGridViewTextBoxColumn ExtDescription;
        private DataGridView userExtDataGridView;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private Button removeExtButton;
        private Button addExtButton;
        private OpenFileDialog openFileDialog1;
        private Button uploadExtButton;
        private IContainer components = null;

        private ProXiConnector _pc;
        /// <summary>
        /// This holds the list from the last LoadForm and is replaced on every reload.
        /// </summary>
        private ExtensionData[] _extensions;

        public ManageExtForm(ProXiConnector pc)
        {
            InitializeComponent();
            _pc = pc;
            // LoadForm uses _pc, so it has to follow the assignment.
            LoadForm();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ManageExtForm));
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.systemExtDataGridView = new DataGridView();
            this.ExtensionID = new DataGridViewTextBoxColumn();
            this.ExtDescription = new DataGridViewTextBoxColumn();
            this.tabPage2 = new TabPage();
            this.removeExtButton = new Button();
            this.addExtButton = new Button();
            this.userExtDataGridView = new DataGridView();
            this.dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
            this.closeButton = new Button();
            this.openFileDialog1 = new OpenFileDialog();
            this.uploadExtButton = new Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)(this.systemExtDataGridView)).BeginInit();
            this.tabPage2.SuspendLayout();
            ((ISupportInitialize)(this.userExtDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = DockStyle.Top;
            this.tabControl1.Location = new Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(494, 324);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.systemExtDataGridView);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(486, 298);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "System Extensions";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // systemExtDataGridView
            // 
            this.systemExtDataGridView.AllowUserToAddRows = false;
            this.systemExtDataGridView.AllowUserToDeleteRows = false;
            this.systemExtDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.systemExtDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.ExtensionID,
                this.ExtDescription});
            this.systemExtDataGridView.Dock = DockStyle.Left;
            this.systemExtDataGridView.Location = new Point(3, 3);
            this.systemExtDataGridView.Name = "systemExtDataGridView";
            this.systemExtDataGridView.ReadOnly = true;
            this.systemExtDataGridView.Size = new Size(345, 292);
            this.systemExtDataGridView.TabIndex = 0;
            // 
            // ExtensionID
            // 
            this.ExtensionID.HeaderText = "Extension ID";
            this.ExtensionID.Name = "ExtensionID";
            this.ExtensionID.ReadOnly = true;
            // 
            // ExtDescription
            // 
            this.ExtDescription.HeaderText = "Description";
            this.ExtDescription.Name = "ExtDescription";
            this.ExtDescription.ReadOnly = true;
            this.ExtDescription.Width = 200;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.uploadExtButton);
            this.tabPage2.Controls.Add(this.removeExtButton);
            this.tabPage2.Controls.Add(this.addExtButton);
            this.tabPage2.Controls.Add(this.userExtDataGridView);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(486, 298);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "User Defined Extensions";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // removeExtButton
            // 
            this.removeExtButton.Location = new Point(354, 86);
            this.removeExtButton.Name = "removeExtButton";
            this.removeExtButton.Size = new Size(124, 23);
            this.removeExtButton.TabIndex = 3;
            this.removeExtButton.Text = "Remove Extension";
            this.removeExtButton.UseVisualStyleBackColor = true;
            this.removeExtButton.Click += new EventHandler(this.removeExtButton_Click);
            // 
            // addExtButton
            // 
            this.addExtButton.Location = new Point(354, 28);
            this.addExtButton.Name = "addExtButton";
            this.addExtButton.Size = new Size(124, 23);
            this.addExtButton.TabIndex = 2;
            this.addExtButton.Text = "Add Extension";
            this.addExtButton.UseVisualStyleBackColor = true;
            this.addExtButton.Click += new EventHandler(this.addExtButton_Click);
            // 
            // userExtDataGridView
            // 
            this.userExtDataGridView.AllowUserToAddRows = false;
            this.userExtDataGridView.AllowUserToDeleteRows = false;
            this.userExtDataGridView.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.userExtDataGridView.Columns.AddRange(new DataGridViewColumn[] {
                this.dataGridViewTextBoxColumn1,
                this.dataGridViewTextBoxColumn2});
            this.userExtDataGridView.Dock = DockStyle.Left;
            this.userExtDataGridView.Location = new Point(3, 3);
            this.userExtDataGridView.Name = "userExtDataGridView";
            this.userExtDataGridView.ReadOnly = true;
            this.userExtDataGridView.Size = new Size(345, 292);
            this.userExtDataGridView.TabIndex = 1;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Extension ID";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.HeaderText = "Description";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Width = 200;
            // 
            // closeButton
            // 
            this.closeButton.Location = new Point(210, 330);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new Size(75, 23);
            this.closeButton.TabIndex = 1;
            this.closeButton.Text = "&Close";
            this.closeButton.UseVisualStyleBackColor = true;
            this.closeButton.Click += new EventHandler(this.closeButton_Click);
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // uploadExtButton
            // 
            this.uploadExtButton.Location = new Point(354, 57);
            this.uploadExtButton.Name = "uploadExtButton";
            this.uploadExtButton.Size = new Size(124, 23);
            this.uploadExtButton.TabIndex = 4;
            this.uploadExtButton.Text = "Upload Extension";
            this.uploadExtButton.UseVisualStyleBackColor = true;
            this.uploadExtButton.Click += new EventHandler(this.uploadExtButton_Click);
            // 
            // ManageExtForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(494, 358);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ManageExtForm";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Manage Extensions...";
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            ((ISupportInitialize)(this.systemExtDataGridView)).EndInit();
            this.tabPage2.ResumeLayout(false);
            ((ISupportInitialize)(this.userExtDataGridView)).EndInit();
            this.ResumeLayout(false);
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void LoadForm()
        {
            // Both grids are cleared first so that a reload after add or remove does not duplicate
            // rows.
            userExtDataGridView.Rows.Clear();
            systemExtDataGridView.Rows.Clear();

            _extensions = _pc.GetAvailableExtensions();
            bool isSuper = UserManager.IsSuperUser();

            foreach (ExtensionData ext in _extensions)
            {
                // A non-super user sees an all-departments extension under System, where it cannot
                // be removed. A super user sees the same extension under User Defined.
                if (!isSuper && ext.DepartmentId.Equals(ExtensionData.AllDepartments))
                    systemExtDataGridView.Rows.Add(ext.ExtensionId, ext.Description);
                else
                    userExtDataGridView.Rows.Add(ext.ExtensionId, ext.Description);
            }
        }

        private void addExtButton_Click(object sender, EventArgs e)
        {
            // The dialog is shared with upload, so the name and filter are reset before each use.
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "Extension Definition File (*.ext)|*.ext|All Files|*.*";
            DialogResult dr = openFileDialog1.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                String filename = openFileDialog1.FileName;
                try
                {
                    ExtensionDefinition defn = _pc.RegisterExtensionFromFile(filename);
                    // Because of short-circuiting, EnableExtension runs only when registration
                    // returned a definition. Either failure shows the same format error.
                    if (defn == null || !_pc.EnableExtension(defn.Extension.ExtensionId))
                    {
                        // something bad happened
                        ProXiUtil.ErrorDialog(this, "Error Registering Extension", "The extension cannot be registered. Please check format of extension definition file.");
                    }
                    else
                    {
                        MessageBox.Show(this, "Extension registered successfully. Please upload the extension bundle when ready.", "Success");
                    }
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error Registering Extension", ex);
                    // Returning here skips the reload, while the null or failed-enable path above
                    // still reloads.
                    return;
                }
                
                LoadForm();
            }
        }

        private void removeExtButton_Click(object sender, EventArgs e)
        {
            List<String> removeList = new List<String>();

            foreach (DataGridViewRow row in this.userExtDataGridView.SelectedRows)
            {
                // SelectedRows holds only rows that are selected whole, which is why the error
                // asks for the entire row. Cell 0 is the Extension ID column.
                removeList.Add((String)row.Cells[0].Value);
            }

            // An empty selection stops here, before any confirmation is asked.
            if (removeList.Count == 0)
            {
                ProXiUtil.ErrorDialog(this, "No Extension Selected", "No user-defined extensions selected to remove. Please select the entire row.");
                return;
            }
            if (MessageBox.Show(this, "Remove selected extensions? This will also remove any associated data that was collected.", "Confirm", MessageBoxButtons.OKCancel) == DialogResult.OK)
            {
                foreach (String id in removeList)
                {
                    try
                    {
                        // Ids are removed one at a time. On the first failure the loop stops, so
                        // earlier ids stay unregistered and the grid is not reloaded.
                        _pc.UnregisterExtension(id);
                    }
                    catch (Exception ex)
                    {
                        ProXiUtil.ErrorDialog(this, "Error Removing Extension: " + id, ex);
                        return;
                    }
                }
                LoadForm();
            }
        }

        private void uploadExtButton_Click(object sender, EventArgs e)
        {
            openFileDialog1.FileName = "";
            openFileDialog1.Filter = "Extension Bundle (*.zip)|*.zip";
            DialogResult dr = openFileDialog1.ShowDialog(this);
            if (dr == DialogResult.OK)
            {
                String filename = openFileDialog1.FileName;

                ProXiUtil.Print("Ext bundle default path: " + filename);

                try
                {
                    // ValidateBundle reports an invalid bundle by throwing, so an upload is
                    // attempted only after it returns normally.
                    _pc.ValidateBundle(filename);
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Invalid ProactiveWatch Extension Bundle", ex);
                    return;
                }

                try
                {
                    // Upload the file
                    if (_pc.UploadExtensionBundle(filename) == null)
                    {
                        // A null result from UploadExtensionBundle is treated as a failed upload
                        // even without an exception.
                        ProXiUtil.ErrorDialog(this, "Error Uploading Extension", "Upload Failed.");
                        return;
                    }
                }
                catch (Exception ex)
                {
                    ProXiUtil.ErrorDialog(this, "Error Uploading Extension", ex);
                    return;
                }
                // The grids are not reloaded here, unlike after add or remove.
                MessageBox.Show(this, "Extension uploaded successfully.", "Success");
            }
        }
    }
}
