/*
 * Lists the department's users from the connector in a single-selection grid and edits one of them
 * in the fields below. Each row keeps its user object in its Tag. Selecting a row shows that user,
 * and New clears the fields. Save adds a new user when nothing is shown, or updates the shown one.
 * The shown user lives in _user, which both Save and Remove read. Every successful add, update or
 * remove reloads the grid and resets the fields to a blank new user.
 */
using System;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Accounts of the department: lists its users and adds, edits and removes them.
	/// </summary>
	public class UserAdminForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Parallel to ROLE_NAMES and to the role list's items, so position i in each means the
		/// same role.
		/// </summary>
		private static readonly UserRole[] ROLES = { UserRole.RegularUser, UserRole.DepartmentManager, UserRole.Customer, UserRole.CustomerAdmin };
		private static readonly string[] ROLE_NAMES = { "User", "Department Manager", "Customer", "Customer Admin" };

		private System.Windows.Forms.DataGridView usersDataGridView;
		private System.Windows.Forms.DataGridViewTextBoxColumn userIdColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn roleColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn customerColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn enabledColumn;
		private System.Windows.Forms.DataGridViewTextBoxColumn lastLoginColumn;
		private System.Windows.Forms.GroupBox userGroupBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox userIdTextBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox passwordTextBox;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.ComboBox roleComboBox;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.ComboBox customerComboBox;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.ComboBox filterByComboBox;
		private System.Windows.Forms.ComboBox filterComboBox;
		private System.Windows.Forms.CheckBox enabledCheckBox;
		private System.Windows.Forms.Button newButton;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button removeButton;
		private System.Windows.Forms.Button closeButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;
		/// <summary>
		/// The user shown in the fields; null while a new user is entered.
		/// </summary>
		private UserData _user;

		public UserAdminForm(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			// The role list is filled before LoadForm because ShowUser selects its first item. _pc
			// is set first because ShowUser sets the filter text, which raises the TextChanged
			// handler that uses it.
			roleComboBox.Items.AddRange(ROLE_NAMES);
			customerComboBox.Items.AddRange(ProXiUtil.GetAllowedCustomerList(pc));
			ProXiUtil.SeedFilterByDropDown(pc, filterByComboBox);
			ProXiUtil.ModifyFormTitle(this, pc);
			LoadForm();
		}

		private void LoadForm()
		{
			usersDataGridView.Rows.Clear();
			foreach (UserData user in _pc.GetUsers())
			{
				// A role outside ROLES gives -1 and is shown by its enum name instead.
				int i = Array.IndexOf(ROLES, user.Role);
				// A last login equal to DbUtil.NOT_SET shows as an empty cell.
				int row = usersDataGridView.Rows.Add(user.UserId, i < 0 ? user.Role.ToString() : ROLE_NAMES[i], user.CustomerId,
					user.Enabled ? "Yes" : "No", user.LastLoginTime.Equals(DbUtil.NOT_SET) ? "" : user.LastLoginTime.ToString());
				usersDataGridView.Rows[row].Tag = user;
			}
			// With no row selected, the selection handler does nothing, so the fields are reset
			// here to a blank new user.
			usersDataGridView.ClearSelection();
			ShowUser(null);
		}

		private void ShowUser(UserData user)
		{
			_user = user;
			// An existing user's id cannot be edited. A role not in ROLES gives index -1, which
			// leaves the role list blank.
			userIdTextBox.ReadOnly = user != null;
			userIdTextBox.Text = user == null ? "" : user.UserId;
			// The password field always starts empty, so Save keeps the old password unless one is
			// typed.
			passwordTextBox.Text = "";
			roleComboBox.SelectedIndex = user == null ? 0 : Array.IndexOf(ROLES, user.Role);
			customerComboBox.Text = user == null ? "" : user.CustomerId;
			filterByComboBox.Text = user == null ? "" : user.FilterBy;
			filterComboBox.Text = user == null ? "" : user.FilterValue;
			enabledCheckBox.Checked = user == null || user.Enabled;
			removeButton.Enabled = user != null;
		}

		private void usersDataGridView_SelectionChanged(object sender, EventArgs e)
		{
			// Acts only when exactly one row is selected, so clearing the selection leaves the
			// fields as they are.
			if (usersDataGridView.SelectedRows.Count == 1)
				ShowUser((UserData)usersDataGridView.SelectedRows[0].Tag);
		}

		private void filterByComboBox_TextChanged(object sender, EventArgs e)
		{
			ProXiUtil.SeedFilterDropDown(_pc, filterByComboBox.Text, filterComboBox);
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			usersDataGridView.ClearSelection();
			ShowUser(null);
			userIdTextBox.Focus();
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			UserData user = _user;
			if (user == null)
			{
				// A new user needs a non-blank id and a non-empty password. The id is trimmed and
				// the password is not.
				if (userIdTextBox.Text.Trim().Length == 0 || passwordTextBox.Text.Length == 0)
				{
					ProXiUtil.ErrorDialog(this, "Incomplete User", "Please enter a user id and a password.");
					return;
				}
				user = new UserData(userIdTextBox.Text.Trim(), _pc.DepartmentId, passwordTextBox.Text, UserRole.RegularUser, ClientType.UserGUI);
			}
			else if (passwordTextBox.Text.Length > 0)
			{
				user.Password = passwordTextBox.Text;
			}
			// A role the list does not offer (a super user's) stays as it is.
			if (roleComboBox.SelectedIndex >= 0)
				user.Role = ROLES[roleComboBox.SelectedIndex];
			user.CustomerId = customerComboBox.Text;
			// An empty filter field clears both filter parts. For example, filter field "" gives
			// SetFilter(null, null) whatever the value box holds.
			string filterBy = filterByComboBox.Text.Length > 0 ? filterByComboBox.Text : null;
			user.SetFilter(filterBy, filterBy == null ? null : filterComboBox.Text);
			user.Enabled = enabledCheckBox.Checked;
			// _user, not user, decides between add and update, because user was just created when
			// _user is null.
			if (_user == null ? _pc.AddUser(user) : _pc.UpdateUser(user))
				LoadForm();
		}

		private void removeButton_Click(object sender, EventArgs e)
		{
			// Remove is enabled only while a user is shown, so _user is set here. The grid reloads
			// only if the user confirms and the connector reports success.
			if (MessageBox.Show(this, "Remove user " + _user.UserId + "?", "Confirm", MessageBoxButtons.OKCancel) == DialogResult.OK
				&& _pc.RemoveUser(_user.UserId, _user.Department))
				LoadForm();
		}

		private void closeButton_Click(object sender, EventArgs e)
		{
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
			this.usersDataGridView = new System.Windows.Forms.DataGridView();
			this.userIdColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.roleColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.customerColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.enabledColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.lastLoginColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.userGroupBox = new System.Windows.Forms.GroupBox();
			this.label1 = new System.Windows.Forms.Label();
			this.userIdTextBox = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.passwordTextBox = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.roleComboBox = new System.Windows.Forms.ComboBox();
			this.label4 = new System.Windows.Forms.Label();
			this.customerComboBox = new System.Windows.Forms.ComboBox();
			this.label5 = new System.Windows.Forms.Label();
			this.filterByComboBox = new System.Windows.Forms.ComboBox();
			this.filterComboBox = new System.Windows.Forms.ComboBox();
			this.enabledCheckBox = new System.Windows.Forms.CheckBox();
			this.newButton = new System.Windows.Forms.Button();
			this.saveButton = new System.Windows.Forms.Button();
			this.removeButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.usersDataGridView)).BeginInit();
			this.userGroupBox.SuspendLayout();
			this.SuspendLayout();
			// 
			// usersDataGridView
			// 
			this.usersDataGridView.AllowUserToAddRows = false;
			this.usersDataGridView.AllowUserToDeleteRows = false;
			this.usersDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
				this.userIdColumn,
				this.roleColumn,
				this.customerColumn,
				this.enabledColumn,
				this.lastLoginColumn});
			this.usersDataGridView.Location = new System.Drawing.Point(8, 8);
			this.usersDataGridView.MultiSelect = false;
			this.usersDataGridView.Name = "usersDataGridView";
			this.usersDataGridView.ReadOnly = true;
			this.usersDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.usersDataGridView.Size = new System.Drawing.Size(560, 200);
			this.usersDataGridView.SelectionChanged += new System.EventHandler(this.usersDataGridView_SelectionChanged);
			// 
			// userIdColumn, roleColumn, customerColumn, enabledColumn, lastLoginColumn
			// 
			this.userIdColumn.HeaderText = "User ID";
			this.userIdColumn.Name = "userIdColumn";
			this.roleColumn.HeaderText = "Role";
			this.roleColumn.Name = "roleColumn";
			this.roleColumn.Width = 120;
			this.customerColumn.HeaderText = "Customer";
			this.customerColumn.Name = "customerColumn";
			this.enabledColumn.HeaderText = "Enabled";
			this.enabledColumn.Name = "enabledColumn";
			this.enabledColumn.Width = 60;
			this.lastLoginColumn.HeaderText = "Last Login";
			this.lastLoginColumn.Name = "lastLoginColumn";
			this.lastLoginColumn.Width = 130;
			// 
			// userGroupBox
			// 
			this.userGroupBox.Controls.Add(this.label1);
			this.userGroupBox.Controls.Add(this.userIdTextBox);
			this.userGroupBox.Controls.Add(this.label2);
			this.userGroupBox.Controls.Add(this.passwordTextBox);
			this.userGroupBox.Controls.Add(this.label3);
			this.userGroupBox.Controls.Add(this.roleComboBox);
			this.userGroupBox.Controls.Add(this.label4);
			this.userGroupBox.Controls.Add(this.customerComboBox);
			this.userGroupBox.Controls.Add(this.label5);
			this.userGroupBox.Controls.Add(this.filterByComboBox);
			this.userGroupBox.Controls.Add(this.filterComboBox);
			this.userGroupBox.Controls.Add(this.enabledCheckBox);
			this.userGroupBox.Location = new System.Drawing.Point(8, 214);
			this.userGroupBox.Name = "userGroupBox";
			this.userGroupBox.Size = new System.Drawing.Size(560, 130);
			this.userGroupBox.Text = "User";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 22);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(80, 20);
			this.label1.Text = "User ID:";
			// 
			// userIdTextBox
			// 
			this.userIdTextBox.Location = new System.Drawing.Point(90, 19);
			this.userIdTextBox.Name = "userIdTextBox";
			this.userIdTextBox.Size = new System.Drawing.Size(170, 20);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(280, 22);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(90, 20);
			this.label2.Text = "Password:";
			// 
			// passwordTextBox
			// 
			this.passwordTextBox.Location = new System.Drawing.Point(372, 19);
			this.passwordTextBox.Name = "passwordTextBox";
			this.passwordTextBox.Size = new System.Drawing.Size(170, 20);
			this.passwordTextBox.UseSystemPasswordChar = true;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 52);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(80, 20);
			this.label3.Text = "Role:";
			// 
			// roleComboBox
			// 
			this.roleComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.roleComboBox.Location = new System.Drawing.Point(90, 49);
			this.roleComboBox.Name = "roleComboBox";
			this.roleComboBox.Size = new System.Drawing.Size(170, 21);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(280, 52);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(90, 20);
			this.label4.Text = "Only Customer:";
			// 
			// customerComboBox
			// 
			this.customerComboBox.Location = new System.Drawing.Point(372, 49);
			this.customerComboBox.Name = "customerComboBox";
			this.customerComboBox.Size = new System.Drawing.Size(170, 21);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 82);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(80, 20);
			this.label5.Text = "Only Where:";
			// 
			// filterByComboBox
			// 
			this.filterByComboBox.Location = new System.Drawing.Point(90, 79);
			this.filterByComboBox.Name = "filterByComboBox";
			this.filterByComboBox.Size = new System.Drawing.Size(170, 21);
			this.filterByComboBox.TextChanged += new System.EventHandler(this.filterByComboBox_TextChanged);
			// 
			// filterComboBox
			// 
			this.filterComboBox.Location = new System.Drawing.Point(280, 79);
			this.filterComboBox.Name = "filterComboBox";
			this.filterComboBox.Size = new System.Drawing.Size(262, 21);
			// 
			// enabledCheckBox
			// 
			this.enabledCheckBox.Location = new System.Drawing.Point(90, 104);
			this.enabledCheckBox.Name = "enabledCheckBox";
			this.enabledCheckBox.Size = new System.Drawing.Size(170, 20);
			this.enabledCheckBox.Text = "Enabled";
			// 
			// newButton
			// 
			this.newButton.Location = new System.Drawing.Point(8, 352);
			this.newButton.Name = "newButton";
			this.newButton.Size = new System.Drawing.Size(75, 23);
			this.newButton.Text = "&New";
			this.newButton.Click += new System.EventHandler(this.newButton_Click);
			// 
			// saveButton
			// 
			this.saveButton.Location = new System.Drawing.Point(89, 352);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.Text = "&Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// removeButton
			// 
			this.removeButton.Location = new System.Drawing.Point(170, 352);
			this.removeButton.Name = "removeButton";
			this.removeButton.Size = new System.Drawing.Size(75, 23);
			this.removeButton.Text = "&Remove";
			this.removeButton.Click += new System.EventHandler(this.removeButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.closeButton.Location = new System.Drawing.Point(493, 352);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// UserAdminForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.closeButton;
			this.ClientSize = new System.Drawing.Size(576, 383);
			this.Controls.Add(this.usersDataGridView);
			this.Controls.Add(this.userGroupBox);
			this.Controls.Add(this.newButton);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.removeButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserAdminForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Accounts";
			((System.ComponentModel.ISupportInitialize)(this.usersDataGridView)).EndInit();
			this.userGroupBox.ResumeLayout(false);
			this.userGroupBox.PerformLayout();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
