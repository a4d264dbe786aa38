/*
 * Edits scheduled tasks in a dialog: with a null schedule it creates one, otherwise it changes
 * that one. The constructor fills the task list from the connector. When editing, it locks the
 * task and description and loads the schedule's cron time, enabled flag and parameter values.
 * Choosing a task (add mode only) resets the description, cron time and parameter grid from that
 * task. Ok checks the task and cron time, collects the non-blank values, saves through the
 * connector, then asks the owner to reload its schedules before closing with OK.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Xceed.Grid;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Adds a scheduled task when the schedule is null, otherwise edits that schedule: which task
	/// (new schedules only), its description, when it runs (cron), its parameter values and
	/// whether it is enabled. Ok saves it and reloads the owner's list.
	/// </summary>
	public class SchedTaskForm : System.Windows.Forms.Form
	{
		private ProXiConnector _pc;
		private ScheduleData _schedule;
		private ScheduledTaskForm _owner;
		/// <summary>
		/// Combo items are added in the same order, so taskComboBox.SelectedIndex indexes this
		/// array.
		/// </summary>
		private TaskData[] _tasks;
		private System.Windows.Forms.Label taskLabel;
		private System.Windows.Forms.ComboBox taskComboBox;
		private System.Windows.Forms.Label descriptionLabel;
		private System.Windows.Forms.TextBox descriptionTextBox;
		private System.Windows.Forms.Label scheduleLabel;
		private MeldeTo.ProX.ProXiViewer.Widgets.CronEditor cronEditor;
		private System.Windows.Forms.CheckBox enabledCheckBox;
		private Xceed.Grid.GridControl parameterGridControl;
		private Xceed.Grid.ColumnManagerRow columnManagerRow1;
		private Xceed.Grid.DataRow dataRowTemplate1;
		private Xceed.Grid.Column nameColumn;
		private Xceed.Grid.Column valueColumn;
		private Xceed.Grid.Column hintColumn;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		public SchedTaskForm(ProXiConnector pc, ScheduleData schedule, ScheduledTaskForm owner)
		{
			InitializeComponent();
			_pc = pc;
			_schedule = schedule;
			_owner = owner;
			_tasks = _pc.GetTasks();
			foreach (TaskData task in _tasks)
				taskComboBox.Items.Add(task.TaskId);

			if (_schedule == null)
			{
				// Setting index 0 raises SelectedIndexChanged, which fills the description, cron
				// time and parameters from the first task; with no tasks the fields stay empty.
				if (_tasks.Length > 0) taskComboBox.SelectedIndex = 0;
				return;
			}
			this.Text = "Edit Scheduled Task";
			taskComboBox.Enabled = false;
			// IndexOf gives -1 when the stored task id is not listed; SelectedTask then returns
			// null and the grid shows only the stored values.
			taskComboBox.SelectedIndex = taskComboBox.Items.IndexOf(_schedule.TaskId);
			// The description is shown but not editable, and okButton_Click never writes it back.
			descriptionTextBox.ReadOnly = true;
			descriptionTextBox.Text = _schedule.Description;
			cronEditor.CronTime = _schedule.Schedule;
			enabledCheckBox.Checked = _schedule.Enabled;
			// Must follow the task selection, because LoadParameters reads the task's parameter
			// list through SelectedTask.
			LoadParameters(_schedule.Parameters);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.taskLabel = new System.Windows.Forms.Label();
			this.taskComboBox = new System.Windows.Forms.ComboBox();
			this.descriptionLabel = new System.Windows.Forms.Label();
			this.descriptionTextBox = new System.Windows.Forms.TextBox();
			this.scheduleLabel = new System.Windows.Forms.Label();
			this.cronEditor = new MeldeTo.ProX.ProXiViewer.Widgets.CronEditor();
			this.enabledCheckBox = new System.Windows.Forms.CheckBox();
			this.parameterGridControl = new Xceed.Grid.GridControl();
			this.columnManagerRow1 = new Xceed.Grid.ColumnManagerRow();
			this.dataRowTemplate1 = new Xceed.Grid.DataRow();
			this.nameColumn = new Xceed.Grid.Column();
			this.valueColumn = new Xceed.Grid.Column();
			this.hintColumn = new Xceed.Grid.Column();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.parameterGridControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).BeginInit();
			this.SuspendLayout();
			// 
			// taskLabel
			// 
			this.taskLabel.AutoSize = true;
			this.taskLabel.Location = new System.Drawing.Point(12, 15);
			this.taskLabel.Name = "taskLabel";
			this.taskLabel.Size = new System.Drawing.Size(34, 13);
			this.taskLabel.TabIndex = 0;
			this.taskLabel.Text = "Task:";
			// 
			// taskComboBox
			// 
			this.taskComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.taskComboBox.Location = new System.Drawing.Point(90, 12);
			this.taskComboBox.Name = "taskComboBox";
			this.taskComboBox.Size = new System.Drawing.Size(400, 21);
			this.taskComboBox.TabIndex = 1;
			this.taskComboBox.SelectedIndexChanged += new System.EventHandler(this.taskComboBox_SelectedIndexChanged);
			// 
			// descriptionLabel
			// 
			this.descriptionLabel.AutoSize = true;
			this.descriptionLabel.Location = new System.Drawing.Point(12, 42);
			this.descriptionLabel.Name = "descriptionLabel";
			this.descriptionLabel.Size = new System.Drawing.Size(63, 13);
			this.descriptionLabel.TabIndex = 2;
			this.descriptionLabel.Text = "Description:";
			// 
			// descriptionTextBox
			// 
			this.descriptionTextBox.Location = new System.Drawing.Point(90, 39);
			this.descriptionTextBox.Name = "descriptionTextBox";
			this.descriptionTextBox.Size = new System.Drawing.Size(400, 20);
			this.descriptionTextBox.TabIndex = 3;
			// 
			// scheduleLabel
			// 
			this.scheduleLabel.AutoSize = true;
			this.scheduleLabel.Location = new System.Drawing.Point(12, 68);
			this.scheduleLabel.Name = "scheduleLabel";
			this.scheduleLabel.Size = new System.Drawing.Size(55, 13);
			this.scheduleLabel.TabIndex = 4;
			this.scheduleLabel.Text = "Schedule:";
			// 
			// cronEditor
			// 
			this.cronEditor.Location = new System.Drawing.Point(12, 86);
			this.cronEditor.Name = "cronEditor";
			this.cronEditor.Size = new System.Drawing.Size(478, 93);
			this.cronEditor.TabIndex = 5;
			// 
			// enabledCheckBox
			// 
			this.enabledCheckBox.AutoSize = true;
			this.enabledCheckBox.Checked = true;
			this.enabledCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
			this.enabledCheckBox.Location = new System.Drawing.Point(12, 187);
			this.enabledCheckBox.Name = "enabledCheckBox";
			this.enabledCheckBox.Size = new System.Drawing.Size(65, 17);
			this.enabledCheckBox.TabIndex = 6;
			this.enabledCheckBox.Text = "Enabled";
			// 
			// parameterGridControl
			// 
			this.parameterGridControl.Columns.Add(this.nameColumn);
			this.parameterGridControl.Columns.Add(this.valueColumn);
			this.parameterGridControl.Columns.Add(this.hintColumn);
			this.parameterGridControl.DataRowTemplate = this.dataRowTemplate1;
			this.parameterGridControl.FixedHeaderRows.Add(this.columnManagerRow1);
			this.parameterGridControl.Location = new System.Drawing.Point(12, 212);
			this.parameterGridControl.Name = "parameterGridControl";
			this.parameterGridControl.Size = new System.Drawing.Size(478, 160);
			this.parameterGridControl.TabIndex = 7;
			// 
			// nameColumn
			// 
			this.nameColumn.ReadOnly = true;
			this.nameColumn.VisibleIndex = 0;
			this.nameColumn.Width = 120;
			this.nameColumn.Initialize("Parameter", typeof(string));
			// 
			// valueColumn
			// 
			this.valueColumn.VisibleIndex = 1;
			this.valueColumn.Width = 200;
			this.valueColumn.Initialize("Value", typeof(string));
			// 
			// hintColumn
			// 
			this.hintColumn.ReadOnly = true;
			this.hintColumn.VisibleIndex = 2;
			this.hintColumn.Width = 150;
			this.hintColumn.Initialize("Description", typeof(string));
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(334, 382);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 8;
			this.okButton.Text = "&Ok";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(415, 382);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 9;
			this.cancelButton.Text = "&Cancel";
			// 
			// SchedTaskForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(502, 417);
			this.Controls.Add(this.taskLabel);
			this.Controls.Add(this.taskComboBox);
			this.Controls.Add(this.descriptionLabel);
			this.Controls.Add(this.descriptionTextBox);
			this.Controls.Add(this.scheduleLabel);
			this.Controls.Add(this.cronEditor);
			this.Controls.Add(this.enabledCheckBox);
			this.Controls.Add(this.parameterGridControl);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SchedTaskForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Scheduled Task";
			((System.ComponentModel.ISupportInitialize)(this.parameterGridControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.columnManagerRow1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dataRowTemplate1)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private TaskData SelectedTask()
		{
			int index = taskComboBox.SelectedIndex;
			// -1 (nothing selected) maps to null.
			return (index < 0) ? null : _tasks[index];
		}

		/// <summary>
		/// One row per parameter the task takes (with its description) and per value the schedule
		/// already has.
		/// </summary>
		private void LoadParameters(Hashtable values)
		{
			// Keeps every stored value, even for names the task does not declare, and adds each
			// declared name. Example: values {a=1} with task parameters {a, b} give rows a=1 and b
			// blank.
			Hashtable names = new Hashtable(values);
			TaskData task = SelectedTask();
			if (task != null)
			{
				foreach (string name in task.Parameters.Keys)
					names[name] = values[name];
			}
			parameterGridControl.BeginInit();
			try
			{
				parameterGridControl.DataRows.Clear();
				foreach (string name in names.Keys)
				{
					DataRow row = parameterGridControl.DataRows.AddNew();
					row.Cells["Parameter"].Value = name;
					row.Cells["Value"].Value = (string)names[name];
					// Names the task does not declare get no description.
					row.Cells["Description"].Value = (task == null) ? "" : (string)task.Parameters[name];
					row.EndEdit();
				}
			}
			finally
			{
				parameterGridControl.EndInit();
			}
		}

		/// <summary>
		/// A new schedule starts from the task's description and preferred schedule.
		/// </summary>
		private void taskComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Only a new schedule takes its defaults from the chosen task.
			if (_schedule != null) return;
			TaskData task = SelectedTask();
			descriptionTextBox.Text = task.Description;
			cronEditor.CronTime = task.PreferredSchedule;
			// An empty table shows just the task's parameters, all blank.
			LoadParameters(new Hashtable());
		}

		private void okButton_Click(object sender, EventArgs e)
		{
			TaskData task = SelectedTask();
			// When editing, a null task is allowed because the existing schedule is updated rather
			// than created.
			if (task == null && _schedule == null)
			{
				ProXiUtil.ErrorDialog(this, "No Task", "Please choose the task to schedule.");
				return;
			}
			string cron = cronEditor.CronTime;
			if (cron == null || !CronUtil.IsValidCronTime(cron))
			{
				ProXiUtil.ErrorDialog(this, "Invalid Schedule", "The schedule needs to be either a pre-defined schedule or in CRON format.");
				return;
			}
			// Parameters left blank are not set.
			Hashtable parameters = new Hashtable();
			foreach (DataRow row in parameterGridControl.DataRows)
			{
				string value = (string)row.Cells["Value"].Value;
				// Blank values are left out. Parameters is replaced whole when editing, so
				// clearing a value removes it from the schedule.
				if (value != null && value.Length > 0)
					parameters[(string)row.Cells["Parameter"].Value] = value;
			}

			ScheduleData schedule = _schedule;
			if (schedule == null)
			{
				schedule = _pc.ScheduleTask(task, descriptionTextBox.Text, cron, parameters);
				// The connector has already shown why it failed.
				if (schedule == null) return;
				// ScheduleTask takes no enabled flag, so a new disabled schedule is turned off
				// with a second save whose result is not checked.
				if (!enabledCheckBox.Checked)
				{
					schedule.Enabled = false;
					_pc.SaveSchedule(schedule);
				}
			}
			else
			{
				// The description is not copied, since it cannot be edited here.
				schedule.Schedule = cron;
				schedule.Parameters = parameters;
				schedule.Enabled = enabledCheckBox.Checked;
				// If the save fails the dialog stays open with the edits in place.
				if (!_pc.SaveSchedule(schedule)) return;
			}

			// The owner's list is reloaded before closing so it shows the change.
			if (_owner != null) _owner.LoadSchedules();
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
