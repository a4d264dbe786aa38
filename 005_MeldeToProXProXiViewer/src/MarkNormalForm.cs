using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Util;
using MeldeTo.ProX.Controls;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Creates the marked-as-normal entries for alarms, or edits one entry, through the window in
	/// which the alarm counts as normal. The window is edited as a masked interval: its start
	/// time, its duration and the day it repeats on.
	/// </summary>
	public class MarkNormalForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ListBox entriesListBox;
		private System.Windows.Forms.Label label2;
		private MeldeTo.ProX.Controls.MaskedIntervalControl maskedIntervalControl;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.Container components = null;

		private ProXiConnector _pc;
		private MainUIForm _mainUIForm = null;
		private MarkNormalListForm _listForm = null;
		private AlarmData[] _alarms = null;

		/// <summary>
		/// The entries saved on OK; all share one window.
		/// </summary>
		private BlackoutData[] _rules;

		/// <summary>
		/// Start of the window of the first entry as loaded; the saved window keeps its date where
		/// the period leaves the date free.
		/// </summary>
		private DateTime _start;

		public MarkNormalForm(MainUIForm mainUIForm, ProXiConnector pc, AlarmData[] alarms)
		{
			InitializeComponent();
			_pc = pc;
			_mainUIForm = mainUIForm;
			_alarms = alarms;

			ArrayList rules = new ArrayList();
			foreach (AlarmData alarm in alarms)
			{
				// New entries default to a window of 30 minutes before and 30 minutes after the
				// alarm time, repeating daily.
				foreach (BlackoutData rule in BlackoutData.GetBlackoutData(alarm, 30, 30, Period.Daily, new string[] { alarm.ClientId }))
				{
					// Event Log alarms cannot be marked normal.
					if (rule.Type != SubsystemType.AlarmEventLog) rules.Add(rule);
				}
			}
			LoadRules((BlackoutData[])rules.ToArray(typeof(BlackoutData)));
		}

		public MarkNormalForm(MarkNormalListForm listForm, ProXiConnector pc, BlackoutData blackout)
		{
			InitializeComponent();
			_pc = pc;
			_listForm = listForm;
			LoadRules(new BlackoutData[] { blackout });
		}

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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.entriesListBox = new System.Windows.Forms.ListBox();
			this.label2 = new System.Windows.Forms.Label();
			this.maskedIntervalControl = new MeldeTo.ProX.Controls.MaskedIntervalControl();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 9);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(400, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Alarm entries to mark as normal:";
			// 
			// entriesListBox
			// 
			this.entriesListBox.Location = new System.Drawing.Point(12, 28);
			this.entriesListBox.Name = "entriesListBox";
			this.entriesListBox.SelectionMode = System.Windows.Forms.SelectionMode.None;
			this.entriesListBox.Size = new System.Drawing.Size(577, 69);
			this.entriesListBox.TabIndex = 1;
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 106);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(400, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Normal during:";
			// 
			// maskedIntervalControl
			// 
			this.maskedIntervalControl.Location = new System.Drawing.Point(12, 125);
			this.maskedIntervalControl.Name = "maskedIntervalControl";
			this.maskedIntervalControl.TabIndex = 3;
			// 
			// okButton
			// 
			this.okButton.Location = new System.Drawing.Point(433, 343);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 4;
			this.okButton.Text = "OK";
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			// 
			// cancelButton
			// 
			this.cancelButton.CausesValidation = false;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(514, 343);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 5;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// MarkNormalForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(601, 376);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.entriesListBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.maskedIntervalControl);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MarkNormalForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Mark as Normal";
			this.ResumeLayout(false);

		}
		#endregion

		private void LoadRules(BlackoutData[] rules)
		{
			_rules = rules;
			Hashtable clientLookup = _pc.GetClientIdtoClientNameLookup();
			foreach (BlackoutData rule in rules)
			{
				string name = (string)clientLookup[rule.ClientId];
				if (name == null) name = rule.ClientId;
				entriesListBox.Items.Add(name + ": " + ProXiUtil.GetCommonColumnName(SubsystemData.GetGridColumnName(rule.Type)) + " " + rule.Name);
			}
			okButton.Enabled = rules.Length > 0;
			if (rules.Length > 0)
			{
				// A maintenance-mode entry keeps DateTime.MinValue, which has no earlier minutes.
				_start = rules[0].ReferenceTime.Year > 1 ? rules[0].ReferenceTime.AddMinutes(-rules[0].Before) : rules[0].ReferenceTime;
				maskedIntervalControl.Interval = GetInterval(rules[0].Period, _start, rules[0].Before + rules[0].After);
			}
			ProXiUtil.ModifyFormTitle(this, _pc);
		}

		/// <summary>
		/// The window from start for the given minutes, repeating by period: a weekly window sets
		/// only its day of week, a monthly one its day and a yearly one its month and day. An
		/// hourly window shows as a daily one.
		/// </summary>
		private static MaskedInterval GetInterval(Period period, DateTime start, int minutes)
		{
			string date = "********";
			if (period == Period.Monthly) date = "******" + start.ToString("dd", CultureInfo.InvariantCulture);
			else if (period == Period.Yearly) date = "****" + start.ToString("MMdd", CultureInfo.InvariantCulture);
			StringBuilder mask = new StringBuilder(date + start.ToString("HHmmss", CultureInfo.InvariantCulture));
			// Seven blocks of the six weeks of the month, Mon to Sun; DayOfWeek counts from Sunday.
			for (int day = 1; day <= 7; day++)
			{
				mask.Append(period != Period.Weekly || (int)start.DayOfWeek == day % 7 ? "XXXXXX" : "******");
			}
			mask.Append("**");
			return new MaskedInterval(mask.ToString(), mask.ToString(), minutes * 60);
		}

		/// <summary>
		/// The start of the window the interval gives, with its period. Where the period leaves the
		/// date free it comes from reference. A window repeats every day, on one day of every week,
		/// on one day of every month or on one date of every year; any other interval throws.
		/// </summary>
		private static DateTime GetStart(MaskedInterval interval, DateTime reference, out Period period)
		{
			string mask = interval.From.Mask;
			string date = mask.Substring(0, 8);
			string days = mask.Substring(14, 42);
			int day = days.IndexOf('X') / 6;
			bool everyDay = days.IndexOf('*') < 0;
			bool oneDay = days.Replace("*", "").Length == 6 && days.Substring(day * 6, 6) == "XXXXXX";
			if (!date.Equals(interval.To.Mask.Substring(0, 8)) || !date.StartsWith("****") || !mask.EndsWith("**")
				|| (date.EndsWith("**") && date != "********") || !(everyDay || (oneDay && date == "********")))
			{
				throw new ArgumentException("A Marked as Normal entry repeats every day, on one day of every week, on one day of every month or on one date of every year.");
			}
			TimeSpan time = new TimeSpan(int.Parse(mask.Substring(8, 2)), int.Parse(mask.Substring(10, 2)), int.Parse(mask.Substring(12, 2)));
			if (date == "********")
			{
				period = everyDay ? Period.Daily : Period.Weekly;
				return everyDay ? reference.Date.Add(time) : reference.Date.AddDays((day + 1) % 7 - (int)reference.DayOfWeek).Add(time);
			}
			if (date.StartsWith("******"))
			{
				period = Period.Monthly;
				return new DateTime(reference.Year, 1, int.Parse(date.Substring(6, 2))).Add(time);
			}
			period = Period.Yearly;
			return new DateTime(reference.Year, int.Parse(date.Substring(4, 2)), int.Parse(date.Substring(6, 2))).Add(time);
		}

		private void okButton_Click(object sender, System.EventArgs e)
		{
			MaskedInterval interval = maskedIntervalControl.Interval;
			Period period;
			DateTime start;
			try
			{
				start = GetStart(interval, _start, out period);
			}
			catch (ArgumentException ex)
			{
				ProXiUtil.ErrorDialog(this, "Invalid Entry", ex.Message);
				return;
			}
			// The form cannot show an hourly window, so an unchanged daily one keeps it hourly.
			if (period == Period.Daily && _rules[0].Period == Period.Hourly) period = Period.Hourly;

			// The reference time keeps the entry's minutes before it where the window is long
			// enough; the rest of the window lies after it.
			int minutes = interval.Duration / 60;
			int before = Math.Min(_rules[0].Before, minutes);
			DateTime referenceTime = start.AddMinutes(before);
			foreach (BlackoutData rule in _rules)
			{
				BlackoutData blackout = new BlackoutData(rule.ClientId, rule.DepartmentId, rule.Type, rule.Object, rule.Instance, rule.Detail,
					rule.NewValue, rule.OldValue, false, referenceTime, referenceTime.DayOfWeek, before, minutes - before, period);
				blackout.BlackoutId = rule.BlackoutId;
				_pc.SaveBlackout(blackout);
			}
			if (_alarms != null)
			{
				foreach (AlarmData alarm in _alarms)
				{
					_pc.SetBlackedOut(alarm, true);
				}
			}

			if (_mainUIForm != null)
				_mainUIForm.loadAlarmListTab(true);
			if (_listForm != null)
				_listForm.LoadBlackouts();
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e)
		{
			Close();
		}
	}
}
