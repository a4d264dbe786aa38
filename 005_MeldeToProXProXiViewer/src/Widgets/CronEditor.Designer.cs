using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace MeldeTo.ProX.ProXiViewer.Widgets
{
	/// <summary>
	/// Summary description for CronEditor.
	/// </summary>
	public class CronEditor : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.ComboBox comboBox1;
		private System.Windows.Forms.TextBox textBox1;
		private string _cronTime = null;
		
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private void InitializeComponent()
		{
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// radioButton1
			// 
			this.radioButton1.AutoSize = true;
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(3, 15);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(130, 17);
			this.radioButton1.TabIndex = 0;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Pre-defined Schedule:";
			this.radioButton1.UseVisualStyleBackColor = true;
			// 
			// radioButton2
			// 
			this.radioButton2.AutoSize = true;
			this.radioButton2.Location = new System.Drawing.Point(3, 52);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(97, 17);
			this.radioButton2.TabIndex = 1;
			this.radioButton2.TabStop = true;
			this.radioButton2.Text = "Custom CRON:";
			this.radioButton2.UseVisualStyleBackColor = true;
			// 
			// comboBox1
			// 
			this.comboBox1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.Location = new System.Drawing.Point(136, 14);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(341, 21);
			this.comboBox1.Sorted = true;
			this.comboBox1.TabIndex = 2;
			this.comboBox1.SelectedIndexChanged += new System.EventHandler(this.comboBox1_SelectedIndexChanged);
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(136, 49);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(339, 20);
			this.textBox1.TabIndex = 3;
			this.textBox1.TextChanged += new System.EventHandler(this.textBox1_TextChanged);
			// 
			// CronEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.comboBox1);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Name = "CronEditor";
			this.Size = new System.Drawing.Size(478, 93);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
		
		public string CronTime {
			get {
				if (radioButton1.Checked) {
					if (_predefinedCronHash.ContainsKey(comboBox1.Text))
						_cronTime = (string) _predefinedCronHash[comboBox1.Text];
				}
				else if (radioButton2.Checked) {
					_cronTime = textBox1.Text;
				}
				
				return _cronTime;
			}
			set {
				_cronTime = value;
				
				if (_predefinedCronHash.ContainsValue(_cronTime)) {
					radioButton1.Checked = true;
					foreach(string key in _predefinedCronHash.Keys) {
						string ct = (string) _predefinedCronHash[key];
						if (ct.Equals(_cronTime)) {
							comboBox1.Text = key;
							break;
						}
					}
				}
				else {
					radioButton2.Checked = true;
				}
				
				textBox1.Text = _cronTime;
			}
		}
		
		
		private Hashtable _predefinedCronHash = new Hashtable();
		private bool _inEvent = false;
		
		public CronEditor()
		{
			InitializeComponent();
			LoadPredefinedCronTimes();
		}
		
		private void LoadPredefinedCronTimes() {
			
			_predefinedCronHash["Every Minute"] = "* * * * *";
			_predefinedCronHash["Every  5 Minutes"] = "0,5,10,15,20,25,30,35,40,45,50,55 * * * *";
			_predefinedCronHash["Every 10 Minutes"] = "0,10,20,30,40,50 * * * *";
			_predefinedCronHash["Every 15 Minutes"] = "0,15,30,45 * * * *";
			_predefinedCronHash["Every 30 Minutes"] = "0,30 * * * *";
			_predefinedCronHash["Every Hour"] = "0 * * * *";
			_predefinedCronHash["Every Day (at Midnight)"] = "0 0 * * *";
			_predefinedCronHash["Every Day (at Noon)"] = "0 12 * * *";

			foreach (string name in _predefinedCronHash.Keys) {
				comboBox1.Items.Add(name);
			}
		}

		private void comboBox1_SelectedIndexChanged(object sender, System.EventArgs e) {
			radioButton1.Checked = true;
			_inEvent = true;
			textBox1.Text = (string) _predefinedCronHash[comboBox1.Text];
			_inEvent = false;
		}

		private void textBox1_TextChanged(object sender, System.EventArgs e) {
			if (!_inEvent) {
				radioButton2.Checked = true;
			}
		}
	}
}
