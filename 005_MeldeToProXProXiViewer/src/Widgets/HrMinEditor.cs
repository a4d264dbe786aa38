/*
 * Two numeric boxes hold hours (0 to 9999) and minutes (0 to 59), and the Time property converts
 * between them and a text value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Widgets
{
	/// <summary>
	/// Edits a time in hours and minutes; Time is "H:MM" (e.g. "2:05"). A value that is not of
	/// that form reads as 0:00.
	/// </summary>
	public class HrMinEditor : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.NumericUpDown hoursNumericUpDown;
		private System.Windows.Forms.Label hoursLabel;
		private System.Windows.Forms.NumericUpDown minutesNumericUpDown;
		private System.Windows.Forms.Label minutesLabel;
		private System.ComponentModel.IContainer components = null;

		public HrMinEditor()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private void InitializeComponent()
		{
			this.hoursNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.hoursLabel = new System.Windows.Forms.Label();
			this.minutesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.minutesLabel = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.hoursNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.minutesNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// hoursNumericUpDown
			// 
			this.hoursNumericUpDown.Location = new System.Drawing.Point(3, 3);
			this.hoursNumericUpDown.Maximum = new decimal(new int[] {
			9999,
			0,
			0,
			0});
			this.hoursNumericUpDown.Name = "hoursNumericUpDown";
			this.hoursNumericUpDown.Size = new System.Drawing.Size(55, 20);
			this.hoursNumericUpDown.TabIndex = 0;
			// 
			// hoursLabel
			// 
			this.hoursLabel.Location = new System.Drawing.Point(60, 5);
			this.hoursLabel.Name = "hoursLabel";
			this.hoursLabel.Size = new System.Drawing.Size(25, 16);
			this.hoursLabel.TabIndex = 1;
			this.hoursLabel.Text = "hr";
			// 
			// minutesNumericUpDown
			// 
			this.minutesNumericUpDown.Location = new System.Drawing.Point(88, 3);
			this.minutesNumericUpDown.Maximum = new decimal(new int[] {
			59,
			0,
			0,
			0});
			this.minutesNumericUpDown.Name = "minutesNumericUpDown";
			this.minutesNumericUpDown.Size = new System.Drawing.Size(45, 20);
			this.minutesNumericUpDown.TabIndex = 2;
			// 
			// minutesLabel
			// 
			this.minutesLabel.Location = new System.Drawing.Point(135, 5);
			this.minutesLabel.Name = "minutesLabel";
			this.minutesLabel.Size = new System.Drawing.Size(30, 16);
			this.minutesLabel.TabIndex = 3;
			this.minutesLabel.Text = "min";
			// 
			// HrMinEditor
			// 
			this.Controls.Add(this.minutesLabel);
			this.Controls.Add(this.minutesNumericUpDown);
			this.Controls.Add(this.hoursLabel);
			this.Controls.Add(this.hoursNumericUpDown);
			this.Name = "HrMinEditor";
			this.Size = new System.Drawing.Size(168, 26);
			((System.ComponentModel.ISupportInitialize)(this.hoursNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.minutesNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public string Time
		{
			get
			{
				// Hours are not padded and minutes always take two digits: 12 h 5 min gives
				// "12:05".
				return "" + (int)hoursNumericUpDown.Value + ":" + ((int)minutesNumericUpDown.Value).ToString("00");
			}
			set
			{
				int hours = 0;
				int minutes = 0;
				// int.TryParse accepts surrounding spaces, so " 2: 05" still sets 2 h 5 min.
				string[] parts = (value == null) ? new string[0] : value.Split(':');
				// Every value is range-checked here because the boxes' Value setter would throw
				// outside their bounds; "1:75", "-1:00", "10000:00", "2" and null all end as 0:00.
				if (parts.Length != 2 || !int.TryParse(parts[0], out hours) || !int.TryParse(parts[1], out minutes)
					|| hours < 0 || hours > (int)hoursNumericUpDown.Maximum || minutes < 0 || minutes > 59)
				{
					hours = 0;
					minutes = 0;
				}
				hoursNumericUpDown.Value = hours;
				minutesNumericUpDown.Value = minutes;
			}
		}
	}
}
