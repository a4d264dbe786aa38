/*
 * A WinForms user control that edits a MaskedInterval through text boxes, combo boxes, check boxes
 * and radio buttons. The Interval getter reads every control and packs them into two masks, From
 * and To, plus a duration in seconds; the two masks share the same time and flags and differ only
 * in their date. The setter unpacks the dates of both masks, and the time and flags of the From
 * mask, back into the controls using the same fixed offsets. The Any check boxes and the
 * individual day or week boxes clear each other through CheckedChanged handlers. The Validating
 * handlers report bad input through one ErrorProvider and cancel the focus change.
 */
namespace MeldeTo.ProX.Controls
{
    using System;
    using System.Windows.Forms;
    public class MaskedIntervalControl : UserControl {
        /// <summary>
        /// Mask layout, 58 characters: 0-3 year, 4-5 month and 6-7 day, each '*' for any; 8-13
        /// hhmmss; 14-55 seven 6-character blocks for Mon through Sun, each marking 1st to 5th and
        /// last week with 'X' or '*'; 56 'E', 'O' or '*'; 57 'H', 'W' or '*'.
        /// </summary>
        public MeldeTo.ProX.Common.Util.MaskedInterval Interval
        {
            get
            {
                // Builds the six week-of-month flags once; the same pattern is then copied into
                // every selected day's block.
                System.Text.StringBuilder flags = new System.Text.StringBuilder();
                if (this._checkBoxAnyWeek.Checked)
                {
                    // Any week yields all six 'X', so the individual week boxes are ignored while
                    // it is checked.
                    flags.Append("XXXXXX");
                }
                else
                {
                    if (this._checkBox1st.Checked) flags.Append('X');
                    else flags.Append('*');
                    if (this._checkBox2nd.Checked) flags.Append('X');
                    else flags.Append('*');
                    if (this._checkBox3rd.Checked) flags.Append('X');
                    else flags.Append('*');
                    if (this._checkBox4th.Checked) flags.Append('X');
                    else flags.Append('*');
                    if (this._checkBox5th.Checked) flags.Append('X');
                    else flags.Append('*');
                    if (this._checkBoxLastWeek.Checked) flags.Append('X');
                    else flags.Append('*');
                }
                string weekFlags = flags.ToString();
        
                // The builder is reused for the 42 day/week characters, followed by the two flag
                // characters.
                flags = new System.Text.StringBuilder();
                // Each day gets either the week pattern or six '*'. Example: Mon and Fri checked
                // with 1st and Last gives Mon "X****X", Tue to Thu "******", Fri "X****X", Sat and
                // Sun "******".
                if (this._checkBoxAnyDay.Checked || this._checkBoxMon.Checked)
                {
                    flags.Append(weekFlags);
                }
                else
                {
                    flags.Append("******");
                }
                if (this._checkBoxAnyDay.Checked || this._checkBoxTue.Checked)
                {
                    flags.Append(weekFlags);
                }
                else
                {
                    flags.Append("******");
                }
                if (this._checkBoxAnyDay.Checked || this._checkBoxWed.Checked)
                {
                    flags.Append(weekFlags);
                }
                else
                {
                    flags.Append("******");
                }
                if (this._checkBoxAnyDay.Checked || this._checkBoxThr.Checked)
                {
                    flags.Append(weekFlags);
                }
                else
                {
                    flags.Append("******");
                }
                if (this._checkBoxAnyDay.Checked || this._checkBoxFri.Checked)
                {
                    flags.Append(weekFlags);
                }
                else
                {
                    flags.Append("******");
                }
                if (this._checkBoxAnyDay.Checked || this._checkBoxSat.Checked)
                {
                    flags.Append(weekFlags);
                }
                else
                {
                    flags.Append("******");
                }
                if (this._checkBoxAnyDay.Checked || this._checkBoxSun.Checked)
                {
                    flags.Append(weekFlags);
                }
                else
                {
                    flags.Append("******");
                }

                // Neither Even nor Odd checked, including the Both button, writes '*'.
                if (this._radioButtonEven.Checked)
                {
                    flags.Append('E');
                }
                else if (this._radioButtonOdd.Checked)
                {
                    flags.Append('O');
                }
                else
                {
                    flags.Append('*');
                }
                if (this._radioButtonHolidays.Checked)
                {
                    flags.Append('H');
                }
                else if (this._radioButtonNonHolydays.Checked)
                {
                    flags.Append('W');
                }
                else
                {
                    flags.Append('*');
                }

                
                // PadLeft only widens the text, so "7", "5", "0" become "070500". The text is not
                // parsed here and relies on the Validating handlers having accepted it.
                string time = this._textBoxHH.Text.PadLeft(2,'0') + this._textBoxMM.Text.PadLeft(2,'0') + this._textBoxSS.Text.PadLeft(2,'0');

                System.Text.StringBuilder fromFlags = new System.Text.StringBuilder();
                // Index 0 is "Any Year" and gives "****"; any other index n maps to year 2005 + n,
                // so index 3 writes 2008.
                if (this._comboBoxFromYY.SelectedIndex == 0)
                    fromFlags.Append("****");
                else
                    fromFlags.Append(this._comboBoxFromYY.SelectedIndex + 2005);

                // The month index equals the month number because item 0 is "Any Month"; index 3
                // writes "03". Days work the same way.
                if (this._comboBoxFromMM.SelectedIndex == 0)
                    fromFlags.Append("**");
                else
                {
                    string tmp = this._comboBoxFromMM.SelectedIndex.ToString();
                    fromFlags.Append(tmp.PadLeft(2,'0'));
                }

                if (this._comboBoxFromDD.SelectedIndex == 0)
                    fromFlags.Append("**");
                else
                {
                    string tmp = this._comboBoxFromDD.SelectedIndex.ToString();
                    fromFlags.Append(tmp.PadLeft(2,'0'));
                }
                string fromMask = fromFlags.ToString() + time + flags.ToString();

                System.Text.StringBuilder toFlags = new System.Text.StringBuilder();
                if (this._comboBoxToYY.SelectedIndex == 0)
                    toFlags.Append("****");
                else
                    toFlags.Append(this._comboBoxToYY.SelectedIndex + 2005);

                if (this._comboBoxToMM.SelectedIndex == 0)
                    toFlags.Append("**");
                else
                {
                    string tmp = this._comboBoxToMM.SelectedIndex.ToString();
                    toFlags.Append(tmp.PadLeft(2,'0'));
                }

                if (this._comboBoxToDD.SelectedIndex == 0)
                    toFlags.Append("**");
                else
                {
                    string tmp = this._comboBoxToDD.SelectedIndex.ToString();
                    toFlags.Append(tmp.PadLeft(2,'0'));
                }
                // The To mask reuses the time and flags of the From mask, so only the eight date
                // characters can differ between them.
                string toMask = toFlags.ToString() + time + flags.ToString();

                // Duration in seconds from the hours and minutes boxes: "01" and "30" give 3600 +
                // 1800 = 5400. Non-numeric text makes int.Parse throw out of the getter.
                int duration = int.Parse(this._textBoxDurationHH.Text, System.Globalization.NumberFormatInfo.InvariantInfo) * 3600 + int.Parse(this._textBoxDurationMM.Text, System.Globalization.NumberFormatInfo.InvariantInfo) * 60;

                return new MeldeTo.ProX.Common.Util.MaskedInterval(fromMask, toMask, duration);
            }
            set
            {
                // The setter reads characters up to index 57, so both masks must be at least 58
                // characters long. Only the From mask supplies the time of day.
                string time = value.From.Mask;
                
                this._textBoxHH.Text = time.Substring(8, 2);
                this._textBoxMM.Text = time.Substring(10, 2);
                this._textBoxSS.Text = time.Substring(12, 2);

                // A year of "****" fails to parse and falls to index 0. A year outside the list,
                // such as 2020 giving index 15, makes the SelectedIndex setter throw, and that
                // exception is caught as well.
                string year = time.Substring(0, 4);
                try
                {
                    this._comboBoxFromYY.SelectedIndex = int.Parse(year, System.Globalization.NumberFormatInfo.InvariantInfo) - 2005;
                }
                catch (Exception)
                {
                    this._comboBoxFromYY.SelectedIndex = 0;
                }
                string month = time.Substring(4, 2);
                try
                {
                    // "03" selects index 3 (March); "**" fails to parse and selects "Any Month".
                    this._comboBoxFromMM.SelectedIndex = int.Parse(month, System.Globalization.NumberFormatInfo.InvariantInfo);
                }
                catch (Exception)
                {
                    this._comboBoxFromMM.SelectedIndex = 0;
                }
                string day = time.Substring(6, 2);
                try
                {
                    this._comboBoxFromDD.SelectedIndex = int.Parse(day, System.Globalization.NumberFormatInfo.InvariantInfo);
                }
                catch (Exception)
                {
                    this._comboBoxFromDD.SelectedIndex = 0;
                }

                // Only the date of the To mask is read; its time and flags are ignored.
                time = value.To.Mask;
                string toYear = time.Substring(0, 4);
                try
                {
                    this._comboBoxToYY.SelectedIndex = int.Parse(toYear, System.Globalization.NumberFormatInfo.InvariantInfo) - 2005;
                }
                catch (Exception)
                {
                    this._comboBoxToYY.SelectedIndex = 0;
                }
                string toMonth = time.Substring(4, 2);
                try
                {
                    this._comboBoxToMM.SelectedIndex = int.Parse(toMonth, System.Globalization.NumberFormatInfo.InvariantInfo);
                }
                catch (Exception)
                {
                    this._comboBoxToMM.SelectedIndex = 0;
                }
                string toDay = time.Substring(6, 2);
                try
                {
                    this._comboBoxToDD.SelectedIndex = int.Parse(toDay, System.Globalization.NumberFormatInfo.InvariantInfo);
                }
                catch (Exception)
                {
                    this._comboBoxToDD.SelectedIndex = 0;
                }

                // Splits seconds into hours and minutes and drops any remaining seconds: 5400
                // gives "01" and "30", and 86400 gives "24" and "00".
                int hours = (int)(value.Duration / 3600);
                int minutes = (value.Duration - hours*3600)/60;
                this._textBoxDurationHH.Text = hours.ToString().PadLeft(2, '0');
                this._textBoxDurationMM.Text = minutes.ToString().PadLeft(2, '0');


                // A day is checked if its block has any 'X'. That block is kept in time, and later
                // days overwrite it, so the week boxes come from the last checked day in the Mon
                // to Sun order. Checking a day fires DayCheckedChanged, which clears Any day.
                if (value.From.Mask.Substring(6 + 8, 6).IndexOf('X') > -1)
                {
                    this._checkBoxMon.Checked = true;
                    time = value.From.Mask.Substring(6 + 8, 6);
                }
                else
                {
                    this._checkBoxMon.Checked = false;
                }

                if (value.From.Mask.Substring(6 + 14, 6).IndexOf('X') > -1)
                {
                    this._checkBoxTue.Checked = true;
                    time = value.From.Mask.Substring(6 + 14, 6);
                }
                else
                {
                    this._checkBoxTue.Checked = false;
                }

                if (value.From.Mask.Substring(6 + 20, 6).IndexOf('X') > -1)
                {
                    this._checkBoxWed.Checked = true;
                    time = value.From.Mask.Substring(6 + 20, 6);
                }
                else
                {
                    this._checkBoxWed.Checked = false;
                }

                if (value.From.Mask.Substring(6 + 26, 6).IndexOf('X') > -1)
                {
                    this._checkBoxThr.Checked = true;
                    time = value.From.Mask.Substring(6 + 26, 6);
                }
                else
                {
                    this._checkBoxThr.Checked = false;
                }

                if (value.From.Mask.Substring(6 + 32, 6).IndexOf('X') > -1)
                {
                    this._checkBoxFri.Checked = true;
                    time = value.From.Mask.Substring(6 + 32, 6);
                }
                else
                {
                    this._checkBoxFri.Checked = false;
                }

                if (value.From.Mask.Substring(6 + 38, 6).IndexOf('X') > -1)
                {
                    this._checkBoxSat.Checked = true;
                    time = value.From.Mask.Substring(6 + 38, 6);
                }
                else
                {
                    this._checkBoxSat.Checked = false;
                }

                if (value.From.Mask.Substring(6 + 44, 6).IndexOf('X') > -1)
                {
                    this._checkBoxSun.Checked = true;
                    time = value.From.Mask.Substring(6 + 44, 6);
                }
                else
                {
                    this._checkBoxSun.Checked = false;
                }

                // All seven days checked collapses to Any day. The getter produces the same mask
                // either way.
                this._checkBoxAnyDay.Checked = this._checkBoxMon.Checked && this._checkBoxTue.Checked 
                    && this._checkBoxWed.Checked && this._checkBoxThr.Checked
                    && this._checkBoxFri.Checked && this._checkBoxSat.Checked
                    && this._checkBoxSun.Checked;
                // CheckedChanged fires only when the value changes, so this explicit call clears
                // the day boxes even if Any day did not change state.
                if (this._checkBoxAnyDay.Checked)
                    SwitchDaysOff();

                // If no day block held an 'X', time still holds the To mask. Its first six
                // characters are date digits or '*', so every week box ends up unchecked.
                if (time[0] == 'X')
                {
                    this._checkBox1st.Checked = true;
                }
                else
                {
                    this._checkBox1st.Checked = false;
                }
                if (time[1] == 'X')
                {
                    this._checkBox2nd.Checked = true;
                }
                else
                {
                    this._checkBox2nd.Checked = false;
                }
                if (time[2] == 'X')
                {
                    this._checkBox3rd.Checked = true;
                }
                else
                {
                    this._checkBox3rd.Checked = false;
                }
                if (time[3] == 'X')
                {
                    this._checkBox4th.Checked = true;
                }
                else
                {
                    this._checkBox4th.Checked = false;
                }
                if (time[4] == 'X')
                {
                    this._checkBox5th.Checked = true;
                }
                else
                {
                    this._checkBox5th.Checked = false;
                }
                if (time[5] == 'X')
                {
                    this._checkBoxLastWeek.Checked = true;
                }
                else
                {
                    this._checkBoxLastWeek.Checked = false;
                }

                // All six weeks checked collapses to Any week, mirroring the day handling.
                this._checkBoxAnyWeek.Checked = this._checkBox1st.Checked && this._checkBox2nd.Checked 
                    && this._checkBox3rd.Checked && this._checkBox4th.Checked
                    && this._checkBox5th.Checked && this._checkBoxLastWeek.Checked;
                if (this._checkBoxAnyWeek.Checked)
                    SwitchWeeksOff();            

            // Character 56 holds the even/odd flag; '*' or any other character selects Both.
            switch (value.From.Mask[56]) {
                case 'E':
                    this._radioButtonEven.Checked = true;
                    break;
                case 'O':
                    this._radioButtonOdd.Checked = true;
                    break;
                default:
                    this._radioButtonEvenAndOdd.Checked = true;
                    break;
            }

            // Character 57 holds the holiday flag; '*' or any other character selects Both.
            switch (value.From.Mask[57]) {
                case 'W':
                    this._radioButtonNonHolydays.Checked = true;
                    break;
                case 'H':
                    this._radioButtonHolidays.Checked = true;
                    break;
                default:
                    this._radioButtonHolidaysBoth.Checked = true;
                    break;
            }
        }
    }

        /// <summary>
        /// The setter writes to controls created by InitializeComponent, so it must run after it.
        /// The default has any date, time 000000, flags from MaskedDate.AnyFlag and a duration of
        /// 86400 seconds, which the control shows as 24:00.
        /// </summary>
        public MaskedIntervalControl()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            string mask = "********000000" + MeldeTo.ProX.Common.Util.MaskedDate.AnyFlag;
            this.Interval = new MeldeTo.ProX.Common.Util.MaskedInterval(mask, mask, 86400);
        }

        /// <summary>
        /// The setter dereferences value.From at once, so a null interval throws here.
        /// </summary>
        public MaskedIntervalControl(MeldeTo.ProX.Common.Util.MaskedInterval interval)
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
            this.Interval = interval;
        }
        
        private System.Windows.Forms.Label _label1;
		private System.Windows.Forms.TextBox _textBoxHH;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox _textBoxMM;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox _textBoxSS;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox _textBoxDurationHH;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox _textBoxDurationMM;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.ComboBox _comboBoxFromMM;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ComboBox _comboBoxFromDD;
		/// <summary>
		/// The year combos hold "Any Year" and then 2006 to 2015, so a selected index n stands for
		/// year 2005 + n.
		/// </summary>
		private System.Windows.Forms.ComboBox _comboBoxFromYY;
		private System.Windows.Forms.ComboBox _comboBoxToYY;
		private System.Windows.Forms.ComboBox _comboBoxToDD;
		private System.Windows.Forms.ComboBox _comboBoxToMM;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Panel _panelDOW;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.CheckBox _checkBoxAnyDay;
		private System.Windows.Forms.CheckBox _checkBoxSat;
		private System.Windows.Forms.CheckBox _checkBoxFri;
		private System.Windows.Forms.CheckBox _checkBoxThr;
		private System.Windows.Forms.CheckBox _checkBoxWed;
		private System.Windows.Forms.CheckBox _checkBoxTue;
		private System.Windows.Forms.CheckBox _checkBoxMon;
		private System.Windows.Forms.CheckBox _checkBoxSun;
		private System.Windows.Forms.Panel _panelWOM;
		private System.Windows.Forms.CheckBox _checkBoxLastWeek;
		private System.Windows.Forms.CheckBox _checkBox5th;
		private System.Windows.Forms.CheckBox _checkBox4th;
		private System.Windows.Forms.CheckBox _checkBox3rd;
		private System.Windows.Forms.CheckBox _checkBox2nd;
		private System.Windows.Forms.CheckBox _checkBox1st;
		private System.Windows.Forms.CheckBox _checkBoxAnyWeek;
		private System.Windows.Forms.Label label9;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton _radioButtonHolidays;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton _radioButtonNonHolydays;
        private System.Windows.Forms.RadioButton _radioButtonHolidaysBoth;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton _radioButtonEvenAndOdd;
        private System.Windows.Forms.RadioButton _radioButtonOdd;
        private System.Windows.Forms.RadioButton _radioButtonEven;
        /// <summary>
        /// A single ErrorProvider serves every Validating handler; each handler sets or clears the
        /// error for its own control.
        /// </summary>
        private ErrorProvider _errorProvider;
    	/// <summary> 
    	/// Required designer variable.
    	/// </summary>
    	private System.ComponentModel.IContainer components = null;
		
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components such as the ErrorProvider are disposed only on an explicit
			// Dispose, not from a finalizer.
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._label1 = new System.Windows.Forms.Label();
			this._textBoxHH = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this._textBoxMM = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this._textBoxSS = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this._textBoxDurationHH = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this._textBoxDurationMM = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel2 = new System.Windows.Forms.Panel();
			this._comboBoxToYY = new System.Windows.Forms.ComboBox();
			this._comboBoxToDD = new System.Windows.Forms.ComboBox();
			this._comboBoxToMM = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this._comboBoxFromYY = new System.Windows.Forms.ComboBox();
			this._comboBoxFromDD = new System.Windows.Forms.ComboBox();
			this._comboBoxFromMM = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this._panelDOW = new System.Windows.Forms.Panel();
			this._checkBoxSat = new System.Windows.Forms.CheckBox();
			this._checkBoxFri = new System.Windows.Forms.CheckBox();
			this._checkBoxThr = new System.Windows.Forms.CheckBox();
			this._checkBoxWed = new System.Windows.Forms.CheckBox();
			this._checkBoxTue = new System.Windows.Forms.CheckBox();
			this._checkBoxMon = new System.Windows.Forms.CheckBox();
			this._checkBoxSun = new System.Windows.Forms.CheckBox();
			this._checkBoxAnyDay = new System.Windows.Forms.CheckBox();
			this.label8 = new System.Windows.Forms.Label();
			this._panelWOM = new System.Windows.Forms.Panel();
			this._checkBoxLastWeek = new System.Windows.Forms.CheckBox();
			this._checkBox5th = new System.Windows.Forms.CheckBox();
			this._checkBox4th = new System.Windows.Forms.CheckBox();
			this._checkBox3rd = new System.Windows.Forms.CheckBox();
			this._checkBox2nd = new System.Windows.Forms.CheckBox();
			this._checkBox1st = new System.Windows.Forms.CheckBox();
			this._checkBoxAnyWeek = new System.Windows.Forms.CheckBox();
			this.label9 = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this._radioButtonHolidays = new System.Windows.Forms.RadioButton();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this._radioButtonHolidaysBoth = new System.Windows.Forms.RadioButton();
			this._radioButtonNonHolydays = new System.Windows.Forms.RadioButton();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this._radioButtonEvenAndOdd = new System.Windows.Forms.RadioButton();
			this._radioButtonOdd = new System.Windows.Forms.RadioButton();
			this._radioButtonEven = new System.Windows.Forms.RadioButton();
			this._errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.panel1.SuspendLayout();
			this.panel2.SuspendLayout();
			this._panelDOW.SuspendLayout();
			this._panelWOM.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// _label1
			// 
			this._label1.AutoSize = true;
			this._label1.Location = new System.Drawing.Point(7, 6);
			this._label1.Name = "_label1";
			this._label1.Size = new System.Drawing.Size(49, 13);
			this._label1.TabIndex = 0;
			this._label1.Text = "Starts at:";
			// 
			// _textBoxHH
			// 
			this._textBoxHH.Location = new System.Drawing.Point(62, 3);
			this._textBoxHH.Name = "_textBoxHH";
			this._textBoxHH.Size = new System.Drawing.Size(20, 20);
			this._textBoxHH.TabIndex = 1;
			this._textBoxHH.Text = "99";
			this._textBoxHH.Validating += new System.ComponentModel.CancelEventHandler(this._textBoxHH_Validating);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(88, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(10, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = ":";
			// 
			// _textBoxMM
			// 
			this._textBoxMM.Location = new System.Drawing.Point(104, 3);
			this._textBoxMM.Name = "_textBoxMM";
			this._textBoxMM.Size = new System.Drawing.Size(20, 20);
			this._textBoxMM.TabIndex = 3;
			this._textBoxMM.Text = "99";
			this._textBoxMM.Validating += new System.ComponentModel.CancelEventHandler(this._textBoxMM_Validating);
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(130, 10);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(10, 13);
			this.label2.TabIndex = 4;
			this.label2.Text = ":";
			// 
			// _textBoxSS
			// 
			this._textBoxSS.Location = new System.Drawing.Point(146, 3);
			this._textBoxSS.Name = "_textBoxSS";
			this._textBoxSS.Size = new System.Drawing.Size(20, 20);
			this._textBoxSS.TabIndex = 5;
			this._textBoxSS.Text = "99";
			this._textBoxSS.Validating += new System.ComponentModel.CancelEventHandler(this._textBoxMM_Validating);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(174, 6);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(71, 13);
			this.label3.TabIndex = 6;
			this.label3.Text = "and Lasts for:";
			// 
			// _textBoxDurationHH
			// 
			this._textBoxDurationHH.Location = new System.Drawing.Point(248, 3);
			this._textBoxDurationHH.Name = "_textBoxDurationHH";
			this._textBoxDurationHH.Size = new System.Drawing.Size(20, 20);
			this._textBoxDurationHH.TabIndex = 7;
			this._textBoxDurationHH.Text = "99";
			this._textBoxDurationHH.Validating += new System.ComponentModel.CancelEventHandler(this._textBoxDurationHH_Validating);
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(274, 10);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(10, 13);
			this.label4.TabIndex = 8;
			this.label4.Text = ":";
			// 
			// _textBoxDurationMM
			// 
			this._textBoxDurationMM.Location = new System.Drawing.Point(290, 3);
			this._textBoxDurationMM.Name = "_textBoxDurationMM";
			this._textBoxDurationMM.Size = new System.Drawing.Size(20, 20);
			this._textBoxDurationMM.TabIndex = 9;
			this._textBoxDurationMM.Text = "99";
			this._textBoxDurationMM.Validating += new System.ComponentModel.CancelEventHandler(this._textBoxMM_Validating);
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(316, 10);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(44, 13);
			this.label5.TabIndex = 10;
			this.label5.Text = "(hh:mm)";
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this._textBoxDurationMM);
			this.panel1.Controls.Add(this.label5);
			this.panel1.Controls.Add(this._label1);
			this.panel1.Controls.Add(this._textBoxHH);
			this.panel1.Controls.Add(this.label4);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this._textBoxDurationHH);
			this.panel1.Controls.Add(this._textBoxMM);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this._textBoxSS);
			this.panel1.Location = new System.Drawing.Point(13, 7);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(547, 28);
			this.panel1.TabIndex = 11;
			// 
			// panel2
			// 
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this._comboBoxToYY);
			this.panel2.Controls.Add(this._comboBoxToDD);
			this.panel2.Controls.Add(this._comboBoxToMM);
			this.panel2.Controls.Add(this.label7);
			this.panel2.Controls.Add(this._comboBoxFromYY);
			this.panel2.Controls.Add(this._comboBoxFromDD);
			this.panel2.Controls.Add(this._comboBoxFromMM);
			this.panel2.Controls.Add(this.label6);
			this.panel2.Location = new System.Drawing.Point(14, 41);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(546, 30);
			this.panel2.TabIndex = 12;
			// 
			// _comboBoxToYY
			// 
			this._comboBoxToYY.FormattingEnabled = true;
			this._comboBoxToYY.Items.AddRange(new object[] {
            "Any Year",
            "2006",
            "2007",
            "2008",
            "2009",
            "2010",
            "2011",
            "2012",
            "2013",
            "2014",
            "2015"});
			this._comboBoxToYY.Location = new System.Drawing.Point(461, 4);
			this._comboBoxToYY.Name = "_comboBoxToYY";
			this._comboBoxToYY.Size = new System.Drawing.Size(68, 21);
			this._comboBoxToYY.TabIndex = 8;
			// 
			// _comboBoxToDD
			// 
			this._comboBoxToDD.FormattingEnabled = true;
			this._comboBoxToDD.Items.AddRange(new object[] {
            "Any Day",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
			this._comboBoxToDD.Location = new System.Drawing.Point(389, 4);
			this._comboBoxToDD.Name = "_comboBoxToDD";
			this._comboBoxToDD.Size = new System.Drawing.Size(66, 21);
			this._comboBoxToDD.TabIndex = 7;
			// 
			// _comboBoxToMM
			// 
			this._comboBoxToMM.FormattingEnabled = true;
			this._comboBoxToMM.Items.AddRange(new object[] {
            "Any Month",
            "January",
            "February",
            "March",
            "April",
            "May",
            "June",
            "July",
            "August",
            "September",
            "October",
            "November",
            "December"});
			this._comboBoxToMM.Location = new System.Drawing.Point(306, 3);
			this._comboBoxToMM.Name = "_comboBoxToMM";
			this._comboBoxToMM.Size = new System.Drawing.Size(77, 21);
			this._comboBoxToMM.TabIndex = 6;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(277, 7);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(23, 13);
			this.label7.TabIndex = 5;
			this.label7.Text = "To:";
			// 
			// _comboBoxFromYY
			// 
			this._comboBoxFromYY.FormattingEnabled = true;
			this._comboBoxFromYY.Items.AddRange(new object[] {
            "Any Year",
            "2006",
            "2007",
            "2008",
            "2009",
            "2010",
            "2011",
            "2012",
            "2013",
            "2014",
            "2015"});
			this._comboBoxFromYY.Location = new System.Drawing.Point(201, 3);
			this._comboBoxFromYY.Name = "_comboBoxFromYY";
			this._comboBoxFromYY.Size = new System.Drawing.Size(68, 21);
			this._comboBoxFromYY.TabIndex = 4;
			// 
			// _comboBoxFromDD
			// 
			this._comboBoxFromDD.FormattingEnabled = true;
			this._comboBoxFromDD.Items.AddRange(new object[] {
            "Any Day",
            "1",
            "2",
            "3",
            "4",
            "5",
            "6",
            "7",
            "8",
            "9",
            "10",
            "11",
            "12",
            "13",
            "14",
            "15",
            "16",
            "17",
            "18",
            "19",
            "20",
            "21",
            "22",
            "23",
            "24",
            "25",
            "26",
            "27",
            "28",
            "29",
            "30",
            "31"});
			this._comboBoxFromDD.Location = new System.Drawing.Point(129, 3);
			this._comboBoxFromDD.Name = "_comboBoxFromDD";
			this._comboBoxFromDD.Size = new System.Drawing.Size(66, 21);
			this._comboBoxFromDD.TabIndex = 3;
			// 
			// _comboBoxFromMM
			// 
			this._comboBoxFromMM.FormattingEnabled = true;
			this._comboBoxFromMM.Items.AddRange(new object[] {
            "Any Month",
            "January",
            "February",
            "March",
            "April",
            "May",
            "June",
            "July",
            "August",
            "September",
            "October",
            "November",
            "December"});
			this._comboBoxFromMM.Location = new System.Drawing.Point(46, 3);
			this._comboBoxFromMM.Name = "_comboBoxFromMM";
			this._comboBoxFromMM.Size = new System.Drawing.Size(77, 21);
			this._comboBoxFromMM.TabIndex = 2;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(7, 7);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(33, 13);
			this.label6.TabIndex = 1;
			this.label6.Text = "From:";
			// 
			// _panelDOW
			// 
			this._panelDOW.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panelDOW.Controls.Add(this._checkBoxSat);
			this._panelDOW.Controls.Add(this._checkBoxFri);
			this._panelDOW.Controls.Add(this._checkBoxThr);
			this._panelDOW.Controls.Add(this._checkBoxWed);
			this._panelDOW.Controls.Add(this._checkBoxTue);
			this._panelDOW.Controls.Add(this._checkBoxMon);
			this._panelDOW.Controls.Add(this._checkBoxSun);
			this._panelDOW.Controls.Add(this._checkBoxAnyDay);
			this._panelDOW.Controls.Add(this.label8);
			this._panelDOW.Location = new System.Drawing.Point(14, 77);
			this._panelDOW.Name = "_panelDOW";
			this._panelDOW.Size = new System.Drawing.Size(546, 31);
			this._panelDOW.TabIndex = 13;
			this._panelDOW.Validating += new System.ComponentModel.CancelEventHandler(this._panelDOW_Validating);
			// 
			// _checkBoxSat
			// 
			this._checkBoxSat.AutoSize = true;
			this._checkBoxSat.Location = new System.Drawing.Point(450, 9);
			this._checkBoxSat.Name = "_checkBoxSat";
			this._checkBoxSat.Size = new System.Drawing.Size(42, 17);
			this._checkBoxSat.TabIndex = 10;
			this._checkBoxSat.Text = "Sat";
			this._checkBoxSat.UseVisualStyleBackColor = true;
			this._checkBoxSat.CheckedChanged += new System.EventHandler(this.DayCheckedChanged);
			// 
			// _checkBoxFri
			// 
			this._checkBoxFri.AutoSize = true;
			this._checkBoxFri.Location = new System.Drawing.Point(407, 9);
			this._checkBoxFri.Name = "_checkBoxFri";
			this._checkBoxFri.Size = new System.Drawing.Size(37, 17);
			this._checkBoxFri.TabIndex = 9;
			this._checkBoxFri.Text = "Fri";
			this._checkBoxFri.UseVisualStyleBackColor = true;
			this._checkBoxFri.CheckedChanged += new System.EventHandler(this.DayCheckedChanged);
			// 
			// _checkBoxThr
			// 
			this._checkBoxThr.AutoSize = true;
			this._checkBoxThr.Location = new System.Drawing.Point(359, 8);
			this._checkBoxThr.Name = "_checkBoxThr";
			this._checkBoxThr.Size = new System.Drawing.Size(42, 17);
			this._checkBoxThr.TabIndex = 8;
			this._checkBoxThr.Text = "Thr";
			this._checkBoxThr.UseVisualStyleBackColor = true;
			this._checkBoxThr.CheckedChanged += new System.EventHandler(this.DayCheckedChanged);
			// 
			// _checkBoxWed
			// 
			this._checkBoxWed.AutoSize = true;
			this._checkBoxWed.Location = new System.Drawing.Point(304, 8);
			this._checkBoxWed.Name = "_checkBoxWed";
			this._checkBoxWed.Size = new System.Drawing.Size(49, 17);
			this._checkBoxWed.TabIndex = 7;
			this._checkBoxWed.Text = "Wed";
			this._checkBoxWed.UseVisualStyleBackColor = true;
			this._checkBoxWed.CheckedChanged += new System.EventHandler(this.DayCheckedChanged);
			// 
			// _checkBoxTue
			// 
			this._checkBoxTue.AutoSize = true;
			this._checkBoxTue.Location = new System.Drawing.Point(253, 8);
			this._checkBoxTue.Name = "_checkBoxTue";
			this._checkBoxTue.Size = new System.Drawing.Size(45, 17);
			this._checkBoxTue.TabIndex = 6;
			this._checkBoxTue.Text = "Tue";
			this._checkBoxTue.UseVisualStyleBackColor = true;
			this._checkBoxTue.CheckedChanged += new System.EventHandler(this.DayCheckedChanged);
			// 
			// _checkBoxMon
			// 
			this._checkBoxMon.AutoSize = true;
			this._checkBoxMon.Location = new System.Drawing.Point(200, 9);
			this._checkBoxMon.Name = "_checkBoxMon";
			this._checkBoxMon.Size = new System.Drawing.Size(47, 17);
			this._checkBoxMon.TabIndex = 5;
			this._checkBoxMon.Text = "Mon";
			this._checkBoxMon.UseVisualStyleBackColor = true;
			this._checkBoxMon.CheckedChanged += new System.EventHandler(this.DayCheckedChanged);
			// 
			// _checkBoxSun
			// 
			this._checkBoxSun.AutoSize = true;
			this._checkBoxSun.Location = new System.Drawing.Point(149, 8);
			this._checkBoxSun.Name = "_checkBoxSun";
			this._checkBoxSun.Size = new System.Drawing.Size(45, 17);
			this._checkBoxSun.TabIndex = 4;
			this._checkBoxSun.Text = "Sun";
			this._checkBoxSun.UseVisualStyleBackColor = true;
			this._checkBoxSun.CheckedChanged += new System.EventHandler(this.DayCheckedChanged);
			// 
			// _checkBoxAnyDay
			// 
			this._checkBoxAnyDay.AutoSize = true;
			this._checkBoxAnyDay.Location = new System.Drawing.Point(98, 8);
			this._checkBoxAnyDay.Name = "_checkBoxAnyDay";
			this._checkBoxAnyDay.Size = new System.Drawing.Size(44, 17);
			this._checkBoxAnyDay.TabIndex = 3;
			this._checkBoxAnyDay.Text = "Any";
			this._checkBoxAnyDay.UseVisualStyleBackColor = true;
			this._checkBoxAnyDay.CheckedChanged += new System.EventHandler(this._checkBoxAnyDay_CheckedChanged);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(7, 9);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(73, 13);
			this.label8.TabIndex = 2;
			this.label8.Text = "Day of Week:";
			// 
			// _panelWOM
			// 
			this._panelWOM.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._panelWOM.Controls.Add(this._checkBoxLastWeek);
			this._panelWOM.Controls.Add(this._checkBox5th);
			this._panelWOM.Controls.Add(this._checkBox4th);
			this._panelWOM.Controls.Add(this._checkBox3rd);
			this._panelWOM.Controls.Add(this._checkBox2nd);
			this._panelWOM.Controls.Add(this._checkBox1st);
			this._panelWOM.Controls.Add(this._checkBoxAnyWeek);
			this._panelWOM.Controls.Add(this.label9);
			this._panelWOM.Location = new System.Drawing.Point(13, 114);
			this._panelWOM.Name = "_panelWOM";
			this._panelWOM.Size = new System.Drawing.Size(547, 36);
			this._panelWOM.TabIndex = 14;
			this._panelWOM.Validating += new System.ComponentModel.CancelEventHandler(this._panelWOM_Validating);
			// 
			// _checkBoxLastWeek
			// 
			this._checkBoxLastWeek.AutoSize = true;
			this._checkBoxLastWeek.Location = new System.Drawing.Point(408, 10);
			this._checkBoxLastWeek.Name = "_checkBoxLastWeek";
			this._checkBoxLastWeek.Size = new System.Drawing.Size(46, 17);
			this._checkBoxLastWeek.TabIndex = 10;
			this._checkBoxLastWeek.Text = "Last";
			this._checkBoxLastWeek.UseVisualStyleBackColor = true;
			this._checkBoxLastWeek.CheckedChanged += new System.EventHandler(this.WeekCheckedChanged);
			// 
			// _checkBox5th
			// 
			this._checkBox5th.AutoSize = true;
			this._checkBox5th.Location = new System.Drawing.Point(360, 10);
			this._checkBox5th.Name = "_checkBox5th";
			this._checkBox5th.Size = new System.Drawing.Size(41, 17);
			this._checkBox5th.TabIndex = 9;
			this._checkBox5th.Text = "5th";
			this._checkBox5th.UseVisualStyleBackColor = true;
			this._checkBox5th.CheckedChanged += new System.EventHandler(this.WeekCheckedChanged);
			// 
			// _checkBox4th
			// 
			this._checkBox4th.AutoSize = true;
			this._checkBox4th.Location = new System.Drawing.Point(305, 9);
			this._checkBox4th.Name = "_checkBox4th";
			this._checkBox4th.Size = new System.Drawing.Size(41, 17);
			this._checkBox4th.TabIndex = 8;
			this._checkBox4th.Text = "4th";
			this._checkBox4th.UseVisualStyleBackColor = true;
			this._checkBox4th.CheckedChanged += new System.EventHandler(this.WeekCheckedChanged);
			// 
			// _checkBox3rd
			// 
			this._checkBox3rd.AutoSize = true;
			this._checkBox3rd.Location = new System.Drawing.Point(254, 9);
			this._checkBox3rd.Name = "_checkBox3rd";
			this._checkBox3rd.Size = new System.Drawing.Size(41, 17);
			this._checkBox3rd.TabIndex = 6;
			this._checkBox3rd.Text = "3rd";
			this._checkBox3rd.UseVisualStyleBackColor = true;
			this._checkBox3rd.CheckedChanged += new System.EventHandler(this.WeekCheckedChanged);
			// 
			// _checkBox2nd
			// 
			this._checkBox2nd.AutoSize = true;
			this._checkBox2nd.Location = new System.Drawing.Point(200, 9);
			this._checkBox2nd.Name = "_checkBox2nd";
			this._checkBox2nd.Size = new System.Drawing.Size(44, 17);
			this._checkBox2nd.TabIndex = 5;
			this._checkBox2nd.Text = "2nd";
			this._checkBox2nd.UseVisualStyleBackColor = true;
			this._checkBox2nd.CheckedChanged += new System.EventHandler(this.WeekCheckedChanged);
			// 
			// _checkBox1st
			// 
			this._checkBox1st.AutoSize = true;
			this._checkBox1st.Location = new System.Drawing.Point(149, 8);
			this._checkBox1st.Name = "_checkBox1st";
			this._checkBox1st.Size = new System.Drawing.Size(40, 17);
			this._checkBox1st.TabIndex = 4;
			this._checkBox1st.Text = "1st";
			this._checkBox1st.UseVisualStyleBackColor = true;
			this._checkBox1st.CheckedChanged += new System.EventHandler(this.WeekCheckedChanged);
			// 
			// _checkBoxAnyWeek
			// 
			this._checkBoxAnyWeek.AutoSize = true;
			this._checkBoxAnyWeek.Location = new System.Drawing.Point(99, 8);
			this._checkBoxAnyWeek.Name = "_checkBoxAnyWeek";
			this._checkBoxAnyWeek.Size = new System.Drawing.Size(44, 17);
			this._checkBoxAnyWeek.TabIndex = 3;
			this._checkBoxAnyWeek.Text = "Any";
			this._checkBoxAnyWeek.UseVisualStyleBackColor = true;
			this._checkBoxAnyWeek.CheckedChanged += new System.EventHandler(this._checkBoxAnyWeek_CheckedChanged);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(7, 9);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(84, 13);
			this.label9.TabIndex = 2;
			this.label9.Text = "Week of Month:";
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Location = new System.Drawing.Point(-16, -16);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(85, 17);
			this.radioButton1.TabIndex = 15;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "radioButton1";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// _radioButtonHolidays
			// 
			this._radioButtonHolidays.AutoSize = true;
			this._radioButtonHolidays.Location = new System.Drawing.Point(11, 19);
			this._radioButtonHolidays.Name = "_radioButtonHolidays";
			this._radioButtonHolidays.Size = new System.Drawing.Size(89, 17);
			this._radioButtonHolidays.TabIndex = 12;
			this._radioButtonHolidays.TabStop = true;
			this._radioButtonHolidays.Text = "Holidays Only";
			this._radioButtonHolidays.UseVisualStyleBackColor = true;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this._radioButtonHolidaysBoth);
			this.groupBox1.Controls.Add(this._radioButtonNonHolydays);
			this.groupBox1.Controls.Add(this._radioButtonHolidays);
			this.groupBox1.Location = new System.Drawing.Point(14, 156);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(301, 44);
			this.groupBox1.TabIndex = 15;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Holidays";
			// 
			// _radioButtonHolidaysBoth
			// 
			this._radioButtonHolidaysBoth.AutoSize = true;
			this._radioButtonHolidaysBoth.Location = new System.Drawing.Point(198, 19);
			this._radioButtonHolidaysBoth.Name = "_radioButtonHolidaysBoth";
			this._radioButtonHolidaysBoth.Size = new System.Drawing.Size(47, 17);
			this._radioButtonHolidaysBoth.TabIndex = 14;
			this._radioButtonHolidaysBoth.TabStop = true;
			this._radioButtonHolidaysBoth.Text = "Both";
			this._radioButtonHolidaysBoth.UseVisualStyleBackColor = true;
			// 
			// _radioButtonNonHolydays
			// 
			this._radioButtonNonHolydays.AutoSize = true;
			this._radioButtonNonHolydays.Location = new System.Drawing.Point(104, 19);
			this._radioButtonNonHolydays.Name = "_radioButtonNonHolydays";
			this._radioButtonNonHolydays.Size = new System.Drawing.Size(92, 17);
			this._radioButtonNonHolydays.TabIndex = 13;
			this._radioButtonNonHolydays.TabStop = true;
			this._radioButtonNonHolydays.Text = "Working Days";
			this._radioButtonNonHolydays.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this._radioButtonEvenAndOdd);
			this.groupBox2.Controls.Add(this._radioButtonOdd);
			this.groupBox2.Controls.Add(this._radioButtonEven);
			this.groupBox2.Location = new System.Drawing.Point(321, 156);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(239, 44);
			this.groupBox2.TabIndex = 16;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Misc";
			// 
			// _radioButtonEvenAndOdd
			// 
			this._radioButtonEvenAndOdd.AutoSize = true;
			this._radioButtonEvenAndOdd.Location = new System.Drawing.Point(172, 19);
			this._radioButtonEvenAndOdd.Name = "_radioButtonEvenAndOdd";
			this._radioButtonEvenAndOdd.Size = new System.Drawing.Size(47, 17);
			this._radioButtonEvenAndOdd.TabIndex = 18;
			this._radioButtonEvenAndOdd.TabStop = true;
			this._radioButtonEvenAndOdd.Text = "Both";
			this._radioButtonEvenAndOdd.UseVisualStyleBackColor = true;
			// 
			// _radioButtonOdd
			// 
			this._radioButtonOdd.AutoSize = true;
			this._radioButtonOdd.Location = new System.Drawing.Point(94, 19);
			this._radioButtonOdd.Name = "_radioButtonOdd";
			this._radioButtonOdd.Size = new System.Drawing.Size(72, 17);
			this._radioButtonOdd.TabIndex = 17;
			this._radioButtonOdd.TabStop = true;
			this._radioButtonOdd.Text = "Odd Days";
			this._radioButtonOdd.UseVisualStyleBackColor = true;
			// 
			// _radioButtonEven
			// 
			this._radioButtonEven.AutoSize = true;
			this._radioButtonEven.Location = new System.Drawing.Point(11, 19);
			this._radioButtonEven.Name = "_radioButtonEven";
			this._radioButtonEven.Size = new System.Drawing.Size(77, 17);
			this._radioButtonEven.TabIndex = 16;
			this._radioButtonEven.TabStop = true;
			this._radioButtonEven.Text = "Even Days";
			this._radioButtonEven.UseVisualStyleBackColor = true;
			// 
			// _errorProvider
			// 
			this._errorProvider.ContainerControl = this;
			// 
			// MaskedIntervalControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this._panelWOM);
			this.Controls.Add(this._panelDOW);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Name = "MaskedIntervalControl";
			this.Size = new System.Drawing.Size(577, 208);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			this._panelDOW.ResumeLayout(false);
			this._panelDOW.PerformLayout();
			this._panelWOM.ResumeLayout(false);
			this._panelWOM.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._errorProvider)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
		#endregion

		/// <summary>
		/// Accepts hours 0-23. Setting e.Cancel keeps focus in the box until the value is fixed,
		/// and an empty error string removes the icon.
		/// </summary>
		private void _textBoxHH_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			int hh = 0;
			try
			{
				hh = int.Parse(this._textBoxHH.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			catch(Exception )
			{
				this._errorProvider.SetError(this._textBoxHH, "Insert a number 0-23");
				e.Cancel = true;
				return;
			}

			if (hh < 0 || hh > 23)
			{
				this._errorProvider.SetError(this._textBoxHH, "Insert a number 0-23");
				e.Cancel = true;
				return;
			}
			this._errorProvider.SetError(this._textBoxHH, "");
		}

		/// <summary>
		/// Wired to the minutes, seconds and duration-minutes boxes, so it works on the sender
		/// rather than on a fixed field. It accepts 0-59.
		/// </summary>
		private void _textBoxMM_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TextBox textBoxMM = (TextBox)sender;
			int mm = 0;
			try
			{
				mm = int.Parse(textBoxMM.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			catch(Exception )
			{
				this._errorProvider.SetError(textBoxMM, "Insert a number 0-59");
				e.Cancel = true;
				return;
			}

			if (mm < 0 || mm > 59)
			{
				this._errorProvider.SetError(textBoxMM, "Insert a number 0-59");
				e.Cancel = true;
				return;
			}
			this._errorProvider.SetError(textBoxMM, "");
		}

		/// <summary>
		/// Only checks that the text parses as an integer and applies no range, so "-3" or "100"
		/// passes.
		/// </summary>
		private void _textBoxDurationHH_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			TextBox textBoxHH = (TextBox) sender;
			int hh = 0;
			try
			{
				hh = int.Parse(textBoxHH.Text, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
			}
			catch(Exception)
			{
				this._errorProvider.SetError(textBoxHH, "Insert a positive number");
				e.Cancel = true;
				return;
			}
			this._errorProvider.SetError(textBoxHH, "");
		}

		/// <summary>
		/// Shared by all seven day boxes. Only checking a day clears Any day; unchecking a day
		/// leaves Any unchanged.
		/// </summary>
		private void DayCheckedChanged(object sender, System.EventArgs e)
		{
			if (((CheckBox) sender).Checked)
			{
				this._checkBoxAnyDay.Checked = false;
			}
		}

		/// <summary>
		/// Checking Any day unchecks the individual days; unchecking Any leaves the days as they
		/// are.
		/// </summary>
		private void _checkBoxAnyDay_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this._checkBoxAnyDay.Checked)
			{
				SwitchDaysOff();
			}
		}

		/// <summary>
		/// Each assignment can fire DayCheckedChanged, but with Checked false that handler does
		/// nothing, so the handlers do not loop.
		/// </summary>
		private void SwitchDaysOff()
		{
			this._checkBoxMon.Checked = false;
			this._checkBoxTue.Checked = false;
			this._checkBoxWed.Checked = false;
			this._checkBoxThr.Checked = false;
			this._checkBoxFri.Checked = false;
			this._checkBoxSat.Checked = false;
			this._checkBoxSun.Checked = false;
		}

		/// <summary>
		/// Shared by the six week boxes and works the same way as DayCheckedChanged.
		/// </summary>
		private void WeekCheckedChanged(object sender, System.EventArgs e)
		{
			if (((CheckBox) sender).Checked)
			{
				this._checkBoxAnyWeek.Checked = false;
			}
		}

		private void _checkBoxAnyWeek_CheckedChanged(object sender, System.EventArgs e)
		{
			if (this._checkBoxAnyWeek.Checked)
			{
				SwitchWeeksOff();
			}
		}

		private void SwitchWeeksOff()
		{
			this._checkBox1st.Checked = false;
			this._checkBox2nd.Checked = false;
			this._checkBox3rd.Checked = false;
			this._checkBox4th.Checked = false;
			this._checkBox5th.Checked = false;
			this._checkBoxLastWeek.Checked = false;
		}

		/// <summary>
		/// Fails unless Any or at least one day is checked. Otherwise the getter would write only
		/// '*' into every day block.
		/// </summary>
		private void _panelDOW_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this._checkBoxAnyDay.Checked || this._checkBoxMon.Checked || this._checkBoxTue.Checked || this._checkBoxWed.Checked
				|| this._checkBoxThr.Checked || this._checkBoxFri.Checked || this._checkBoxSat.Checked || this._checkBoxSun.Checked)
			{
				this._errorProvider.SetError(this._panelDOW, "");
			}
			else
			{
				this._errorProvider.SetError(this._panelDOW, "Must check at least one day of week");
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Fails unless Any or at least one week is checked, which is the same rule applied to the
		/// week-of-month boxes.
		/// </summary>
		private void _panelWOM_Validating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (this._checkBoxAnyWeek.Checked || this._checkBox1st.Checked || this._checkBox2nd.Checked || this._checkBox3rd.Checked
				|| this._checkBox4th.Checked || this._checkBox5th.Checked || this._checkBoxLastWeek.Checked)
			{
				this._errorProvider.SetError(this._panelWOM, "");
			}
			else
			{
				this._errorProvider.SetError(this._panelWOM, "Must check at least one week in the month");
				e.Cancel = true;
			}
		}
	}
}
