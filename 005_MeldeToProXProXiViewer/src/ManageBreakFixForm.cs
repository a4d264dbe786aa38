/*
 * Lets the user pick a level (all computers, one customer or one computer), a target at that level
 * and a subsystem column, then shows and edits the response text stored for that combination
 * through the connector. Changing the level refills the target list and the `_targets` array that
 * runs parallel to it. Any change of level, target or subsystem calls `LoadPolicy`, which reads
 * the stored text into `_policy` and the text box. Saving checks the trimmed text and `_policy` to
 * choose between a remove, add or update call, then reloads on success so `_policy` matches the
 * store again.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Break/fix policies: the response text a worked alarm shows for a subsystem, kept for all
	/// computers of the department, for a customer or for one computer (the most specific wins).
	/// An empty text removes the policy.
	/// </summary>
	public class ManageBreakFixForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// These values match the item order of `levelComboBox`, so `SelectedIndex` is compared
		/// with them directly.
		/// </summary>
		private const int ALL = 0, CUSTOMER = 1, COMPUTER = 2;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ComboBox levelComboBox;
		private System.Windows.Forms.ComboBox targetComboBox;
		private System.Windows.Forms.ListBox subsystemListBox;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox actionTextBox;
		private System.Windows.Forms.Button saveButton;
		private System.Windows.Forms.Button closeButton;
		private System.ComponentModel.IContainer components = null;

		private ProXiConnector _pc;
		/// <summary>
		/// The alarm indicator columns the policies are kept under, in list order.
		/// </summary>
		private ArrayList _columns = new ArrayList();
		/// <summary>
		/// Customer names or client ids of the target list, in list order.
		/// </summary>
		private string[] _targets = new string[0];
		/// <summary>
		/// The stored text of the policy shown; null when there is none.
		/// </summary>
		private string _policy;

		public ManageBreakFixForm(ProXiConnector pc)
		{
			InitializeComponent();
			_pc = pc;
			ProXiUtil.ModifyFormTitle(this, pc);
			foreach (AlarmType t in AlarmData.AlarmTypes)
			{
				string col = SubsystemData.GetGridColumnName(t.Column);
				// Alarm types that map to no column (an empty name) are skipped, and those sharing
				// a column are listed once, so `_columns` and `subsystemListBox.Items` stay
				// aligned by index.
				if (col.Length > 0 && !_columns.Contains(col))
				{
					_columns.Add(col);
					subsystemListBox.Items.Add(DbConnector.GetColumnDisplayName(col));
				}
			}
			// Selecting the level fills the targets while no subsystem is selected yet, so editing
			// stays disabled; selecting the first subsystem next loads its policy.
			levelComboBox.SelectedIndex = ALL;
			subsystemListBox.SelectedIndex = 0;
		}

		private void LoadPolicy()
		{
			int level = levelComboBox.SelectedIndex;
			string target = targetComboBox.SelectedIndex < 0 ? null : _targets[targetComboBox.SelectedIndex];
			// A policy can be read only when a subsystem is chosen and, at customer or computer
			// level, a target too; otherwise the text box and Save are disabled.
			bool ready = subsystemListBox.SelectedIndex >= 0 && (level == ALL || target != null);
			// Reset before reading so a value left from the previous selection never decides
			// between add and update in `SavePolicy`.
			_policy = null;
			if (ready)
			{
				string col = (string)_columns[subsystemListBox.SelectedIndex];
				if (level == CUSTOMER)
					_policy = _pc.GetResponsePolicyforCustomer(col, target);
				else if (level == COMPUTER)
					_policy = _pc.GetResponsePolicyForClient(col, target);
				else
					_policy = _pc.GetResponsePolicy(col);
			}
			actionTextBox.Text = _policy == null ? "" : _policy;
			actionTextBox.Enabled = saveButton.Enabled = ready;
		}

		/// <summary>
		/// Whether a policy exists is taken from `_policy` as `LoadPolicy` left it, so it must
		/// belong to the current selection. For example, empty text with `_policy` null returns
		/// true without a call, and "restart" with `_policy` "reboot" updates.
		/// </summary>
		private bool SavePolicy(string col, string target, string action)
		{
			int level = levelComboBox.SelectedIndex;
			if (action.Length == 0)
			{
				if (_policy == null)
					return true;
				if (level == CUSTOMER)
					return _pc.RemoveResponsePolicyForCustomer(col, target);
				if (level == COMPUTER)
					return _pc.RemoveResponsePolicyForClient(col, target);
				return _pc.RemoveResponsePolicy(col);
			}
			if (_policy == null)
			{
				if (level == CUSTOMER)
					return _pc.AddResponsePolicyForCustomer(col, target, action);
				if (level == COMPUTER)
					return _pc.AddResponsePolicyForClient(col, target, action);
				return _pc.AddResponsePolicy(col, action);
			}
			if (level == CUSTOMER)
				return _pc.UpdateResponsePolicyForCustomer(col, target, action);
			if (level == COMPUTER)
				return _pc.UpdateResponsePolicyForClient(col, target, action);
			return _pc.UpdateResponsePolicy(col, action);
		}

		private void levelComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Both start empty, so the All level leaves the target list empty and `_targets`
			// aligned with it.
			string[] names = new string[0];
			_targets = new string[0];
			if (levelComboBox.SelectedIndex == CUSTOMER)
				names = _targets = ProXiUtil.GetAllowedCustomerList(_pc);
			else if (levelComboBox.SelectedIndex == COMPUTER)
				AppFlow.Builtin.CitrixWebAccessEditor.LoadClients(_pc, out _targets, out names);
			targetComboBox.Items.Clear();
			targetComboBox.Items.AddRange(names);
			targetComboBox.Enabled = levelComboBox.SelectedIndex != ALL;
			LoadPolicy();
		}

		private void selection_Changed(object sender, EventArgs e)
		{
			LoadPolicy();
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			// Trimming makes whitespace-only text count as empty, which removes the policy.
			string action = actionTextBox.Text.Trim();
			string target = targetComboBox.SelectedIndex < 0 ? null : _targets[targetComboBox.SelectedIndex];
			// Reloads only on success; on failure `_policy` keeps its old value and the user's
			// edit stays in the box.
			if (SavePolicy((string)_columns[subsystemListBox.SelectedIndex], target, action))
				LoadPolicy();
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
			this.label1 = new System.Windows.Forms.Label();
			this.levelComboBox = new System.Windows.Forms.ComboBox();
			this.targetComboBox = new System.Windows.Forms.ComboBox();
			this.subsystemListBox = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.actionTextBox = new System.Windows.Forms.TextBox();
			this.saveButton = new System.Windows.Forms.Button();
			this.closeButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 11);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(70, 20);
			this.label1.Text = "Applies to:";
			// 
			// levelComboBox
			// 
			this.levelComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.levelComboBox.Items.AddRange(new object[] { "All Computers", "Customer", "Computer" });
			this.levelComboBox.Location = new System.Drawing.Point(80, 8);
			this.levelComboBox.Name = "levelComboBox";
			this.levelComboBox.Size = new System.Drawing.Size(130, 21);
			this.levelComboBox.SelectedIndexChanged += new System.EventHandler(this.levelComboBox_SelectedIndexChanged);
			// 
			// targetComboBox
			// 
			this.targetComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.targetComboBox.Location = new System.Drawing.Point(216, 8);
			this.targetComboBox.Name = "targetComboBox";
			this.targetComboBox.Size = new System.Drawing.Size(260, 21);
			this.targetComboBox.SelectedIndexChanged += new System.EventHandler(this.selection_Changed);
			// 
			// subsystemListBox
			// 
			this.subsystemListBox.Location = new System.Drawing.Point(8, 38);
			this.subsystemListBox.Name = "subsystemListBox";
			this.subsystemListBox.Size = new System.Drawing.Size(180, 264);
			this.subsystemListBox.SelectedIndexChanged += new System.EventHandler(this.selection_Changed);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(196, 38);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(280, 16);
			this.label2.Text = "Response (empty removes the policy):";
			// 
			// actionTextBox
			// 
			this.actionTextBox.AcceptsReturn = true;
			this.actionTextBox.Location = new System.Drawing.Point(196, 56);
			this.actionTextBox.Multiline = true;
			this.actionTextBox.Name = "actionTextBox";
			this.actionTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.actionTextBox.Size = new System.Drawing.Size(280, 246);
			// 
			// saveButton
			// 
			this.saveButton.Location = new System.Drawing.Point(320, 310);
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(75, 23);
			this.saveButton.Text = "&Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// closeButton
			// 
			this.closeButton.Location = new System.Drawing.Point(401, 310);
			this.closeButton.Name = "closeButton";
			this.closeButton.Size = new System.Drawing.Size(75, 23);
			this.closeButton.Text = "&Close";
			this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
			// 
			// ManageBreakFixForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 341);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.levelComboBox);
			this.Controls.Add(this.targetComboBox);
			this.Controls.Add(this.subsystemListBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.actionTextBox);
			this.Controls.Add(this.saveButton);
			this.Controls.Add(this.closeButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ManageBreakFixForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Break/Fix Policy";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
