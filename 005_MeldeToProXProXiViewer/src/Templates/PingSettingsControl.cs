/*
 * Lets a configure dialog read and write one ping group through plain properties over a group box,
 * a check box, a text box and three numeric boxes. The check box drives the enabled state of every
 * input through enabledCheckBox_CheckedChanged, which the Checked setter also calls directly. The
 * numeric setters pass values through ConfigureBlockForm.Clip before storing them, against the
 * ranges set in InitializeComponent: retries 0 to 100, timeout 0 to 600000 ms, rate 0 to 86400 s.
 */
using System;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Templates
{
	/// <summary>
	/// One group of ping settings of a connectivity alarm: the switch, the address to ping (blank
	/// pings the agent's own address), the rate, the retries and the timeout. The rate row shows only
	/// when ShowRate is set.
	/// </summary>
	public class PingSettingsControl : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox enabledCheckBox;
		private System.Windows.Forms.Label addressLabel;
		private System.Windows.Forms.TextBox addressTextBox;
		private System.Windows.Forms.Label retriesLabel;
		private System.Windows.Forms.NumericUpDown retriesNumericUpDown;
		private System.Windows.Forms.Label timeoutLabel;
		private System.Windows.Forms.NumericUpDown timeoutNumericUpDown;
		private System.Windows.Forms.Label rateLabel;
		private System.Windows.Forms.NumericUpDown rateNumericUpDown;

		public PingSettingsControl()
		{
			InitializeComponent();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.enabledCheckBox = new System.Windows.Forms.CheckBox();
			this.addressLabel = new System.Windows.Forms.Label();
			this.addressTextBox = new System.Windows.Forms.TextBox();
			this.retriesLabel = new System.Windows.Forms.Label();
			this.retriesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.timeoutLabel = new System.Windows.Forms.Label();
			this.timeoutNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.rateLabel = new System.Windows.Forms.Label();
			this.rateNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rateNumericUpDown)).BeginInit();
			this.SuspendLayout();
			this.groupBox1.Controls.Add(this.enabledCheckBox);
			this.groupBox1.Controls.Add(this.addressLabel);
			this.groupBox1.Controls.Add(this.addressTextBox);
			this.groupBox1.Controls.Add(this.retriesLabel);
			this.groupBox1.Controls.Add(this.retriesNumericUpDown);
			this.groupBox1.Controls.Add(this.timeoutLabel);
			this.groupBox1.Controls.Add(this.timeoutNumericUpDown);
			this.groupBox1.Controls.Add(this.rateLabel);
			this.groupBox1.Controls.Add(this.rateNumericUpDown);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(350, 148);
			this.groupBox1.TabStop = false;
			this.enabledCheckBox.AutoSize = true;
			this.enabledCheckBox.Location = new System.Drawing.Point(10, 18);
			this.enabledCheckBox.Name = "enabledCheckBox";
			this.enabledCheckBox.Size = new System.Drawing.Size(330, 18);
			this.enabledCheckBox.TabIndex = 0;
			this.enabledCheckBox.CheckedChanged += new System.EventHandler(this.enabledCheckBox_CheckedChanged);
			this.addressLabel.AutoSize = true;
			this.addressLabel.Location = new System.Drawing.Point(26, 44);
			this.addressLabel.Name = "addressLabel";
			this.addressLabel.Size = new System.Drawing.Size(170, 13);
			this.addressLabel.Text = "IP Address (blank: agent IP)";
			this.addressTextBox.Location = new System.Drawing.Point(200, 41);
			this.addressTextBox.Name = "addressTextBox";
			this.addressTextBox.Size = new System.Drawing.Size(140, 20);
			this.addressTextBox.TabIndex = 1;
			this.retriesLabel.AutoSize = true;
			this.retriesLabel.Location = new System.Drawing.Point(26, 70);
			this.retriesLabel.Name = "retriesLabel";
			this.retriesLabel.Size = new System.Drawing.Size(170, 13);
			this.retriesLabel.Text = "Retries";
			this.retriesNumericUpDown.Location = new System.Drawing.Point(200, 67);
			this.retriesNumericUpDown.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
			this.retriesNumericUpDown.Name = "retriesNumericUpDown";
			this.retriesNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.retriesNumericUpDown.TabIndex = 2;
			this.timeoutLabel.AutoSize = true;
			this.timeoutLabel.Location = new System.Drawing.Point(26, 96);
			this.timeoutLabel.Name = "timeoutLabel";
			this.timeoutLabel.Size = new System.Drawing.Size(170, 13);
			this.timeoutLabel.Text = "Timeout (ms)";
			this.timeoutNumericUpDown.Location = new System.Drawing.Point(200, 93);
			this.timeoutNumericUpDown.Maximum = new decimal(new int[] { 600000, 0, 0, 0 });
			this.timeoutNumericUpDown.Name = "timeoutNumericUpDown";
			this.timeoutNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.timeoutNumericUpDown.TabIndex = 3;
			this.rateLabel.AutoSize = true;
			this.rateLabel.Location = new System.Drawing.Point(26, 122);
			this.rateLabel.Name = "rateLabel";
			this.rateLabel.Size = new System.Drawing.Size(170, 13);
			this.rateLabel.Text = "Rate (s)";
			this.rateLabel.Visible = false;
			this.rateNumericUpDown.Location = new System.Drawing.Point(200, 119);
			this.rateNumericUpDown.Maximum = new decimal(new int[] { 86400, 0, 0, 0 });
			this.rateNumericUpDown.Name = "rateNumericUpDown";
			this.rateNumericUpDown.Size = new System.Drawing.Size(80, 20);
			this.rateNumericUpDown.TabIndex = 4;
			this.rateNumericUpDown.Visible = false;
			this.Controls.Add(this.groupBox1);
			this.Name = "PingSettingsControl";
			this.Size = new System.Drawing.Size(350, 148);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.retriesNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.timeoutNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rateNumericUpDown)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		public string Caption
		{
			get { return groupBox1.Text; }
			set { groupBox1.Text = value; }
		}

		/// <summary>
		/// The text of the switch.
		/// </summary>
		public string CheckText
		{
			get { return enabledCheckBox.Text; }
			set { enabledCheckBox.Text = value; }
		}

		public bool ShowRate
		{
			get { return rateNumericUpDown.Visible; }
			set { rateLabel.Visible = value; rateNumericUpDown.Visible = value; }
		}

		public bool Checked
		{
			get { return enabledCheckBox.Checked; }
			// The handler is called here because setting Checked to its current value raises no
			// CheckedChanged. The box starts unchecked with all inputs enabled, so setting false
			// would otherwise leave them enabled.
			set { enabledCheckBox.Checked = value; enabledCheckBox_CheckedChanged( this, EventArgs.Empty ); }
		}

		public string Address
		{
			get { return addressTextBox.Text.Trim(); }
			set { addressTextBox.Text = value; }
		}

		/// <summary>
		/// A value outside the box's range is clipped to it.
		/// </summary>
		public int Rate
		{
			// The boxes use whole numbers, so the cast from decimal loses nothing.
			get { return (int)rateNumericUpDown.Value; }
			set { rateNumericUpDown.Value = ConfigureBlockForm.Clip( rateNumericUpDown, value ); }
		}

		public int Retries
		{
			get { return (int)retriesNumericUpDown.Value; }
			set { retriesNumericUpDown.Value = ConfigureBlockForm.Clip( retriesNumericUpDown, value ); }
		}

		public int Timeout
		{
			get { return (int)timeoutNumericUpDown.Value; }
			set { timeoutNumericUpDown.Value = ConfigureBlockForm.Clip( timeoutNumericUpDown, value ); }
		}

		/// <summary>
		/// The settings of a switched-off group are kept but greyed out.
		/// </summary>
		private void enabledCheckBox_CheckedChanged( object sender, EventArgs e )
		{
			addressTextBox.Enabled = enabledCheckBox.Checked;
			retriesNumericUpDown.Enabled = enabledCheckBox.Checked;
			timeoutNumericUpDown.Enabled = enabledCheckBox.Checked;
			// The rate box follows the switch even while ShowRate hides it.
			rateNumericUpDown.Enabled = enabledCheckBox.Checked;
		}
	}
}
