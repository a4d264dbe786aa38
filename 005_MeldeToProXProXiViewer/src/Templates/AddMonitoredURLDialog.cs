/*
 * Shows fields for one monitored URL, filled from an existing UrlEntry or from defaults, and
 * builds a new UrlEntry from them once Ok passes its check. The constructor fills the controls by
 * splitting the entry's text form, so the field order of UrlEntry.ToString must match the indexes
 * used here. Ok leaves the result in _entry for GetEntry to return, while Cancel closes with
 * DialogResult.Cancel and leaves _entry untouched.
 */
using System;
using System.Windows.Forms;

using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// Adds or edits one monitored URL: its name, address, check rate, timeframe and response
	/// threshold, and a text the page must contain and one it must not (each optionally a regular
	/// expression). Ok builds the entry GetEntry returns.
	/// </summary>
	public class AddMonitoredURLDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label nameLabel;
		private System.Windows.Forms.TextBox nameTextBox;
		private System.Windows.Forms.Label urlLabel;
		private System.Windows.Forms.TextBox urlTextBox;
		private System.Windows.Forms.Label rateLabel;
		private System.Windows.Forms.NumericUpDown rateNumericUpDown;
		private System.Windows.Forms.Label timeframeLabel;
		private System.Windows.Forms.NumericUpDown timeframeNumericUpDown;
		private System.Windows.Forms.Label thresholdLabel;
		private System.Windows.Forms.NumericUpDown thresholdNumericUpDown;
		private System.Windows.Forms.Label patternLabel;
		private System.Windows.Forms.TextBox patternTextBox;
		private System.Windows.Forms.CheckBox patternRegexCheckBox;
		private System.Windows.Forms.Label antiPatternLabel;
		private System.Windows.Forms.TextBox antiPatternTextBox;
		private System.Windows.Forms.CheckBox antiPatternRegexCheckBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;

		/// <summary>
		/// Stays null until Ok succeeds, so after Cancel or closing the window GetEntry returns
		/// null.
		/// </summary>
		private UrlEntry _entry;

		/// <summary>
		/// A null entry starts from the defaults of a new URL.
		/// </summary>
		public AddMonitoredURLDialog( UrlEntry entry )
		{
			// Must run first, because it creates the controls the rest of the constructor fills.
			InitializeComponent();

			// The entry's text form holds its nine fields in constructor order.
			string[] fields = ( entry == null ? new UrlEntry( "", "http://", 300, 10, 2000, "", false, "", false ) : entry ).ToString().Split( ClientConfiguration.FieldSeparator );
			nameTextBox.Text = fields[0];
			urlTextBox.Text = fields[1];
			// Each stored number goes through Clip with its control, because setting
			// NumericUpDown.Value outside Minimum to Maximum throws ArgumentOutOfRangeException.
			rateNumericUpDown.Value = ConfigureBlockForm.Clip( rateNumericUpDown, int.Parse( fields[2] ) );
			timeframeNumericUpDown.Value = ConfigureBlockForm.Clip( timeframeNumericUpDown, int.Parse( fields[3] ) );
			thresholdNumericUpDown.Value = ConfigureBlockForm.Clip( thresholdNumericUpDown, int.Parse( fields[4] ) );
			patternTextBox.Text = fields[5];
			// Only the text "1" checks the box; any other text leaves it unchecked.
			patternRegexCheckBox.Checked = fields[6].Equals( "1" );
			antiPatternTextBox.Text = fields[7];
			antiPatternRegexCheckBox.Checked = fields[8].Equals( "1" );
			if( entry != null ) this.Text = "Edit Monitored URL...";
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.nameLabel = new System.Windows.Forms.Label();
			this.nameTextBox = new System.Windows.Forms.TextBox();
			this.urlLabel = new System.Windows.Forms.Label();
			this.urlTextBox = new System.Windows.Forms.TextBox();
			this.rateLabel = new System.Windows.Forms.Label();
			this.rateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.timeframeLabel = new System.Windows.Forms.Label();
			this.timeframeNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.thresholdLabel = new System.Windows.Forms.Label();
			this.thresholdNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.patternLabel = new System.Windows.Forms.Label();
			this.patternTextBox = new System.Windows.Forms.TextBox();
			this.patternRegexCheckBox = new System.Windows.Forms.CheckBox();
			this.antiPatternLabel = new System.Windows.Forms.Label();
			this.antiPatternTextBox = new System.Windows.Forms.TextBox();
			this.antiPatternRegexCheckBox = new System.Windows.Forms.CheckBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.rateNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeframeNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.thresholdNumericUpDown)).BeginInit();
			this.SuspendLayout();
			this.nameLabel.AutoSize = true;
			this.nameLabel.Location = new System.Drawing.Point(12, 18);
			this.nameLabel.Name = "nameLabel";
			this.nameLabel.Size = new System.Drawing.Size(120, 13);
			this.nameLabel.Text = "Name";
			this.nameTextBox.Location = new System.Drawing.Point(138, 15);
			this.nameTextBox.Name = "nameTextBox";
			this.nameTextBox.Size = new System.Drawing.Size(300, 20);
			this.nameTextBox.TabIndex = 0;
			this.urlLabel.AutoSize = true;
			this.urlLabel.Location = new System.Drawing.Point(12, 44);
			this.urlLabel.Name = "urlLabel";
			this.urlLabel.Size = new System.Drawing.Size(120, 13);
			this.urlLabel.Text = "URL";
			this.urlTextBox.Location = new System.Drawing.Point(138, 41);
			this.urlTextBox.Name = "urlTextBox";
			this.urlTextBox.Size = new System.Drawing.Size(300, 20);
			this.urlTextBox.TabIndex = 1;
			this.rateLabel.AutoSize = true;
			this.rateLabel.Location = new System.Drawing.Point(12, 70);
			this.rateLabel.Name = "rateLabel";
			this.rateLabel.Size = new System.Drawing.Size(120, 13);
			this.rateLabel.Text = "Check rate (s)";
			this.rateNumericUpDown.Location = new System.Drawing.Point(138, 67);
			this.rateNumericUpDown.Maximum = new decimal(new int[] { 86400000, 0, 0, 0 });
			this.rateNumericUpDown.Name = "rateNumericUpDown";
			this.rateNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.rateNumericUpDown.TabIndex = 2;
			this.timeframeLabel.AutoSize = true;
			this.timeframeLabel.Location = new System.Drawing.Point(12, 96);
			this.timeframeLabel.Name = "timeframeLabel";
			this.timeframeLabel.Size = new System.Drawing.Size(120, 13);
			this.timeframeLabel.Text = "Timeframe (s)";
			this.timeframeNumericUpDown.Location = new System.Drawing.Point(138, 93);
			this.timeframeNumericUpDown.Maximum = new decimal(new int[] { 86400000, 0, 0, 0 });
			this.timeframeNumericUpDown.Name = "timeframeNumericUpDown";
			this.timeframeNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.timeframeNumericUpDown.TabIndex = 3;
			this.thresholdLabel.AutoSize = true;
			this.thresholdLabel.Location = new System.Drawing.Point(12, 122);
			this.thresholdLabel.Name = "thresholdLabel";
			this.thresholdLabel.Size = new System.Drawing.Size(120, 13);
			this.thresholdLabel.Text = "Threshold (ms)";
			this.thresholdNumericUpDown.Location = new System.Drawing.Point(138, 119);
			this.thresholdNumericUpDown.Maximum = new decimal(new int[] { 86400000, 0, 0, 0 });
			this.thresholdNumericUpDown.Name = "thresholdNumericUpDown";
			this.thresholdNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.thresholdNumericUpDown.TabIndex = 4;
			this.patternLabel.AutoSize = true;
			this.patternLabel.Location = new System.Drawing.Point(12, 148);
			this.patternLabel.Name = "patternLabel";
			this.patternLabel.Size = new System.Drawing.Size(120, 13);
			this.patternLabel.Text = "Page must contain";
			this.patternTextBox.Location = new System.Drawing.Point(138, 145);
			this.patternTextBox.Name = "patternTextBox";
			this.patternTextBox.Size = new System.Drawing.Size(220, 20);
			this.patternTextBox.TabIndex = 5;
			this.patternRegexCheckBox.AutoSize = true;
			this.patternRegexCheckBox.Location = new System.Drawing.Point(364, 146);
			this.patternRegexCheckBox.Name = "patternRegexCheckBox";
			this.patternRegexCheckBox.Size = new System.Drawing.Size(80, 18);
			this.patternRegexCheckBox.TabIndex = 6;
			this.patternRegexCheckBox.Text = "Regex";
			this.antiPatternLabel.AutoSize = true;
			this.antiPatternLabel.Location = new System.Drawing.Point(12, 174);
			this.antiPatternLabel.Name = "antiPatternLabel";
			this.antiPatternLabel.Size = new System.Drawing.Size(120, 13);
			this.antiPatternLabel.Text = "Page must not contain";
			this.antiPatternTextBox.Location = new System.Drawing.Point(138, 171);
			this.antiPatternTextBox.Name = "antiPatternTextBox";
			this.antiPatternTextBox.Size = new System.Drawing.Size(220, 20);
			this.antiPatternTextBox.TabIndex = 7;
			this.antiPatternRegexCheckBox.AutoSize = true;
			this.antiPatternRegexCheckBox.Location = new System.Drawing.Point(364, 172);
			this.antiPatternRegexCheckBox.Name = "antiPatternRegexCheckBox";
			this.antiPatternRegexCheckBox.Size = new System.Drawing.Size(80, 18);
			this.antiPatternRegexCheckBox.TabIndex = 8;
			this.antiPatternRegexCheckBox.Text = "Regex";
			this.okButton.Location = new System.Drawing.Point(148, 205);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 9;
			this.okButton.Text = "Ok";
			this.okButton.UseVisualStyleBackColor = true;
			this.okButton.Click += new System.EventHandler(this.okButton_Click);
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(229, 205);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 10;
			this.cancelButton.Text = "Cancel";
			this.cancelButton.UseVisualStyleBackColor = true;
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(452, 240);
			this.Controls.Add(this.nameLabel);
			this.Controls.Add(this.nameTextBox);
			this.Controls.Add(this.urlLabel);
			this.Controls.Add(this.urlTextBox);
			this.Controls.Add(this.rateLabel);
			this.Controls.Add(this.rateNumericUpDown);
			this.Controls.Add(this.timeframeLabel);
			this.Controls.Add(this.timeframeNumericUpDown);
			this.Controls.Add(this.thresholdLabel);
			this.Controls.Add(this.thresholdNumericUpDown);
			this.Controls.Add(this.patternLabel);
			this.Controls.Add(this.patternTextBox);
			this.Controls.Add(this.patternRegexCheckBox);
			this.Controls.Add(this.antiPatternLabel);
			this.Controls.Add(this.antiPatternTextBox);
			this.Controls.Add(this.antiPatternRegexCheckBox);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.cancelButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddMonitoredURLDialog";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Add Monitored URL...";
			((System.ComponentModel.ISupportInitialize)(this.rateNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeframeNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.thresholdNumericUpDown)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public UrlEntry GetEntry()
		{
			return _entry;
		}

		/// <summary>
		/// A URL needs a name and an address; the dialog stays open until it has both.
		/// </summary>
		private void okButton_Click( object sender, EventArgs e )
		{
			// Blank means empty after trimming, so a name of only spaces is rejected and the
			// dialog stays open.
			if( nameTextBox.Text.Trim().Length == 0 || urlTextBox.Text.Trim().Length == 0 )
			{
				ProXiUtil.ErrorDialog( this, "Invalid Entry", "Name and URL cannot be blank." );
				return;
			}
			// Name and URL are stored trimmed, but both patterns are stored as typed; the decimal
			// casts fit in an int because each spinner's maximum is 86400000.
			_entry = new UrlEntry( nameTextBox.Text.Trim(), urlTextBox.Text.Trim(), (int)rateNumericUpDown.Value, (int)timeframeNumericUpDown.Value,
				(int)thresholdNumericUpDown.Value, patternTextBox.Text, patternRegexCheckBox.Checked, antiPatternTextBox.Text, antiPatternRegexCheckBox.Checked );
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
