/*
 * Dialog that defers a batch of alarms to a time computed as now plus user-entered hours and
 * minutes, with a free-text reason. The constructor stores three things: the alarm array, the
 * connector that performs the deferral, and the main form to refresh. Clicking Defer validates
 * both number fields and sends one deferral per alarm subsystem. It then assigns each alarm to the
 * connector's user, reloads the main alarm list and closes with OK.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using MeldeTo.ProX.Common.Data;


namespace MeldeTo.ProX.ProXiViewer
{
	public class MassDeferForm : System.Windows.Forms.Form
	{
		private AlarmData[] _alarms;
		private ProXiConnector _pc;
		private System.Windows.Forms.Button deferButton;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.TextBox deferMinTextBox;
		private System.Windows.Forms.TextBox deferHrTextBox;
		private System.Windows.Forms.Label deferLabel2;
		private System.Windows.Forms.Label deferLabel1;
		private System.Windows.Forms.Button cancelButton;
		private MainUIForm _mainUIForm = null;
		private System.Windows.Forms.TextBox deferReasonTextBox;
		private Xceed.Editors.WinButton _helpButton;
		private System.ComponentModel.Container components = null;

		public MassDeferForm(MainUIForm mainUIForm, ProXiConnector pc, AlarmData[] alarms)
		{
			InitializeComponent();
			_alarms = alarms;
			_mainUIForm = mainUIForm;
			_pc = pc;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MassDeferForm));
			this.deferButton = new System.Windows.Forms.Button();
			this.label4 = new System.Windows.Forms.Label();
			this.deferMinTextBox = new System.Windows.Forms.TextBox();
			this.deferHrTextBox = new System.Windows.Forms.TextBox();
			this.deferLabel2 = new System.Windows.Forms.Label();
			this.deferLabel1 = new System.Windows.Forms.Label();
			this.cancelButton = new System.Windows.Forms.Button();
			this.deferReasonTextBox = new System.Windows.Forms.TextBox();
			this._helpButton = new Xceed.Editors.WinButton();
			this.SuspendLayout();
			// 
			// deferButton
			// 
			this.deferButton.Location = new System.Drawing.Point(98, 104);
			this.deferButton.Name = "deferButton";
			this.deferButton.Size = new System.Drawing.Size(75, 23);
			this.deferButton.TabIndex = 6;
			this.deferButton.Text = "&Defer";
			this.deferButton.Click += new System.EventHandler(this.deferButton_Click);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 32);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 23);
			this.label4.TabIndex = 4;
			this.label4.Text = "Reason:";
			this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// deferMinTextBox
			// 
			this.deferMinTextBox.Location = new System.Drawing.Point(168, 8);
			this.deferMinTextBox.Name = "deferMinTextBox";
			this.deferMinTextBox.Size = new System.Drawing.Size(48, 20);
			this.deferMinTextBox.TabIndex = 3;
			this.deferMinTextBox.Text = "0";
			// 
			// deferHrTextBox
			// 
			this.deferHrTextBox.Location = new System.Drawing.Point(64, 8);
			this.deferHrTextBox.Name = "deferHrTextBox";
			this.deferHrTextBox.Size = new System.Drawing.Size(48, 20);
			this.deferHrTextBox.TabIndex = 2;
			this.deferHrTextBox.Text = "1";
			// 
			// deferLabel2
			// 
			this.deferLabel2.Location = new System.Drawing.Point(128, 8);
			this.deferLabel2.Name = "deferLabel2";
			this.deferLabel2.Size = new System.Drawing.Size(40, 23);
			this.deferLabel2.TabIndex = 1;
			this.deferLabel2.Text = "Mins:";
			this.deferLabel2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// deferLabel1
			// 
			this.deferLabel1.Location = new System.Drawing.Point(8, 8);
			this.deferLabel1.Name = "deferLabel1";
			this.deferLabel1.Size = new System.Drawing.Size(40, 23);
			this.deferLabel1.TabIndex = 0;
			this.deferLabel1.Text = "Hours:";
			this.deferLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cancelButton
			// 
			this.cancelButton.Location = new System.Drawing.Point(179, 104);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 7;
			this.cancelButton.Text = "&Cancel";
			this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
			// 
			// deferReasonTextBox
			// 
			this.deferReasonTextBox.Location = new System.Drawing.Point(64, 32);
			this.deferReasonTextBox.Multiline = true;
			this.deferReasonTextBox.Name = "deferReasonTextBox";
			this.deferReasonTextBox.Size = new System.Drawing.Size(280, 56);
			this.deferReasonTextBox.TabIndex = 8;
			// 
			// _helpButton
			// 
			this._helpButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.Normal, Xceed.Editors.ButtonImageType.Help);
			this._helpButton.Location = new System.Drawing.Point(11, 104);
			this._helpButton.Name = "helpButton";
			this._helpButton.Size = new System.Drawing.Size(25, 23);
			this._helpButton.TabIndex = 11;
			this._helpButton.Click += new System.EventHandler(this._helpButton_Click);
			// 
			// MassDeferForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(352, 133);
			this.Controls.Add(this._helpButton);
			this.Controls.Add(this.deferReasonTextBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.deferLabel2);
			this.Controls.Add(this.deferLabel1);
			this.Controls.Add(this.deferButton);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.deferMinTextBox);
			this.Controls.Add(this.deferHrTextBox);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "MassDeferForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Defer Alarms...";
			this.Load += new System.EventHandler(this.MassDeferForm_Load);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		private void MassDeferForm_Load(object sender, System.EventArgs e) {
		}

		private void deferButton_Click(object sender, System.EventArgs e) {
			
			// Each field is parsed on its own so the error dialog can name the bad box and return
			// focus to it; nothing reaches the connector until both parse.
			int addHours = 0;
			try {
				addHours = int.Parse(deferHrTextBox.Text);
			} catch (Exception ex) {
				ProXiUtil.ErrorDialog(this, "Invalid Entry", "The hour text box must contain a whole number.");
				deferHrTextBox.Focus();
				return;
			}
			
			int addMins = 0;
			try {
				addMins = int.Parse(deferMinTextBox.Text);
			} catch (Exception ex) {
				ProXiUtil.ErrorDialog(this, "Invalid Entry", "The minutes text box must contain a whole number.");
				deferMinTextBox.Focus();
				return;
			}
			
			string reason = deferReasonTextBox.Text;
						
			// The offset is added to local time, e.g. the defaults of 1 hour and 0 minutes defer
			// until one hour from now; every alarm gets the same deferTime and reason.
			DateTime deferTime = DateTime.Now;
			deferTime = deferTime.AddHours(addHours);
			deferTime = deferTime.AddMinutes(addMins);
			
			
			ProXiUtil.Print("Defer ToTime=" + deferTime + " ....#alarms=" + _alarms.Length);
			foreach(AlarmData alarm in _alarms) {
				
				string clientId = alarm.ClientId;
				
				ProXiUtil.Print("    defering alarms for: "+clientId);

				SubsystemData[] subsystemData = alarm.SubsystemData;
				// One deferral call per subsystem of the alarm, keyed by the alarm's client id and
				// that subsystem's type.
				for(int i=0; i<subsystemData.Length; i++) {
					SubsystemType type = subsystemData[i].Type;
					_pc.DeferAlarm(clientId, type, deferTime, reason);
				}
				
				_pc.AssignAlarm(_pc.UserId, alarm);
			}
			
			// The list is reloaded only after every deferral and assignment, and the OK result
			// lets the caller tell that a deferral happened.
			_mainUIForm.loadAlarmListTab(true);
			DialogResult = DialogResult.OK;
			Close();
		}

		private void cancelButton_Click(object sender, System.EventArgs e) {
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void _helpButton_Click(object sender, System.EventArgs e)		{
			HelpViewerForm helpViewer = HelpViewerForm.GetInstance();
			helpViewer.ShowHelp("help\\deferalarms.txt");		
		}

 
	}
}
