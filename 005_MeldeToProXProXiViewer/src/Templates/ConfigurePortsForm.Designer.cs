namespace MeldeTo.ProX.ProXiViewer.Templates
{
    partial class ConfigurePortsForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigurePortsForm));
            this.detectNotAllowedListeningPortsCheckBox = new System.Windows.Forms.CheckBox();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.clearAllowedListeningPortButton = new System.Windows.Forms.Button();
            this.removeAllowedListeningPortButton = new System.Windows.Forms.Button();
            this.addAllowedListeningPortButton = new System.Windows.Forms.Button();
            this.allowedListeningListBox = new System.Windows.Forms.ListBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.clerListeningPortButton = new System.Windows.Forms.Button();
            this.removeListeningPortButton = new System.Windows.Forms.Button();
            this.addListeningPortButton = new System.Windows.Forms.Button();
            this.listeningPortListBox = new System.Windows.Forms.ListBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.clearNotListeningPortButton = new System.Windows.Forms.Button();
            this.removeNotListeningPortButton = new System.Windows.Forms.Button();
            this.addNotListeningPortButton = new System.Windows.Forms.Button();
            this.notListeningPortListBox = new System.Windows.Forms.ListBox();
            this.cancelButton = new System.Windows.Forms.Button();
            this.okButton = new System.Windows.Forms.Button();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            this.groupBox10.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // detectNotAllowedListeningPortsCheckBox
            // 
            this.detectNotAllowedListeningPortsCheckBox.AutoSize = true;
            this.detectNotAllowedListeningPortsCheckBox.Location = new System.Drawing.Point(12, 12);
            this.detectNotAllowedListeningPortsCheckBox.Name = "detectNotAllowedListeningPortsCheckBox";
            this.detectNotAllowedListeningPortsCheckBox.Size = new System.Drawing.Size(202, 17);
            this.detectNotAllowedListeningPortsCheckBox.TabIndex = 25;
            this.detectNotAllowedListeningPortsCheckBox.Text = "Detect any not allowed Listening Port";
            this.detectNotAllowedListeningPortsCheckBox.UseVisualStyleBackColor = true;
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.clearAllowedListeningPortButton);
            this.groupBox10.Controls.Add(this.removeAllowedListeningPortButton);
            this.groupBox10.Controls.Add(this.addAllowedListeningPortButton);
            this.groupBox10.Controls.Add(this.allowedListeningListBox);
            this.groupBox10.Location = new System.Drawing.Point(5, 312);
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.Size = new System.Drawing.Size(448, 134);
            this.groupBox10.TabIndex = 24;
            this.groupBox10.TabStop = false;
            this.groupBox10.Text = "Allowed Ports";
            // 
            // clearAllowedListeningPortButton
            // 
            this.clearAllowedListeningPortButton.Location = new System.Drawing.Point(343, 78);
            this.clearAllowedListeningPortButton.Name = "clearAllowedListeningPortButton";
            this.clearAllowedListeningPortButton.Size = new System.Drawing.Size(75, 23);
            this.clearAllowedListeningPortButton.TabIndex = 11;
            this.clearAllowedListeningPortButton.Text = "Clear";
            this.clearAllowedListeningPortButton.UseVisualStyleBackColor = true;
            this.clearAllowedListeningPortButton.Click += new System.EventHandler(this.clearAllowedListeningPortButton_Click);
            // 
            // removeAllowedListeningPortButton
            // 
            this.removeAllowedListeningPortButton.Location = new System.Drawing.Point(343, 49);
            this.removeAllowedListeningPortButton.Name = "removeAllowedListeningPortButton";
            this.removeAllowedListeningPortButton.Size = new System.Drawing.Size(75, 23);
            this.removeAllowedListeningPortButton.TabIndex = 10;
            this.removeAllowedListeningPortButton.Text = "Remove";
            this.removeAllowedListeningPortButton.Click += new System.EventHandler(this.removeAllowedListeningPortButton_Click);
            // 
            // addAllowedListeningPortButton
            // 
            this.addAllowedListeningPortButton.Location = new System.Drawing.Point(343, 20);
            this.addAllowedListeningPortButton.Name = "addAllowedListeningPortButton";
            this.addAllowedListeningPortButton.Size = new System.Drawing.Size(75, 23);
            this.addAllowedListeningPortButton.TabIndex = 9;
            this.addAllowedListeningPortButton.Text = "Add";
            this.addAllowedListeningPortButton.Click += new System.EventHandler(this.addAllowedListeningPortButton_Click);
            // 
            // allowedListeningListBox
            // 
            this.allowedListeningListBox.FormattingEnabled = true;
            this.allowedListeningListBox.Location = new System.Drawing.Point(6, 19);
            this.allowedListeningListBox.Name = "allowedListeningListBox";
            this.allowedListeningListBox.Size = new System.Drawing.Size(331, 108);
            this.allowedListeningListBox.TabIndex = 8;
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.clerListeningPortButton);
            this.groupBox6.Controls.Add(this.removeListeningPortButton);
            this.groupBox6.Controls.Add(this.addListeningPortButton);
            this.groupBox6.Controls.Add(this.listeningPortListBox);
            this.groupBox6.Location = new System.Drawing.Point(5, 35);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(448, 142);
            this.groupBox6.TabIndex = 20;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Desired Listening";
            // 
            // clerListeningPortButton
            // 
            this.clerListeningPortButton.Location = new System.Drawing.Point(344, 78);
            this.clerListeningPortButton.Name = "clerListeningPortButton";
            this.clerListeningPortButton.Size = new System.Drawing.Size(75, 23);
            this.clerListeningPortButton.TabIndex = 8;
            this.clerListeningPortButton.Text = "Clear";
            this.clerListeningPortButton.UseVisualStyleBackColor = true;
            this.clerListeningPortButton.Click += new System.EventHandler(this.clerListeningPortButton_Click);
            // 
            // removeListeningPortButton
            // 
            this.removeListeningPortButton.Location = new System.Drawing.Point(344, 49);
            this.removeListeningPortButton.Name = "removeListeningPortButton";
            this.removeListeningPortButton.Size = new System.Drawing.Size(75, 23);
            this.removeListeningPortButton.TabIndex = 7;
            this.removeListeningPortButton.Text = "Remove";
            this.removeListeningPortButton.Click += new System.EventHandler(this.removeListeningPortButton_Click);
            // 
            // addListeningPortButton
            // 
            this.addListeningPortButton.Location = new System.Drawing.Point(344, 20);
            this.addListeningPortButton.Name = "addListeningPortButton";
            this.addListeningPortButton.Size = new System.Drawing.Size(75, 23);
            this.addListeningPortButton.TabIndex = 6;
            this.addListeningPortButton.Text = "Add";
            this.addListeningPortButton.Click += new System.EventHandler(this.addListeningPortButton_Click);
            // 
            // listeningPortListBox
            // 
            this.listeningPortListBox.FormattingEnabled = true;
            this.listeningPortListBox.Location = new System.Drawing.Point(7, 20);
            this.listeningPortListBox.Name = "listeningPortListBox";
            this.listeningPortListBox.Size = new System.Drawing.Size(330, 108);
            this.listeningPortListBox.TabIndex = 0;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.clearNotListeningPortButton);
            this.groupBox7.Controls.Add(this.removeNotListeningPortButton);
            this.groupBox7.Controls.Add(this.addNotListeningPortButton);
            this.groupBox7.Controls.Add(this.notListeningPortListBox);
            this.groupBox7.Location = new System.Drawing.Point(5, 177);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(448, 134);
            this.groupBox7.TabIndex = 21;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Banned Ports";
            // 
            // clearNotListeningPortButton
            // 
            this.clearNotListeningPortButton.Location = new System.Drawing.Point(343, 78);
            this.clearNotListeningPortButton.Name = "clearNotListeningPortButton";
            this.clearNotListeningPortButton.Size = new System.Drawing.Size(75, 23);
            this.clearNotListeningPortButton.TabIndex = 11;
            this.clearNotListeningPortButton.Text = "Clear";
            this.clearNotListeningPortButton.UseVisualStyleBackColor = true;
            this.clearNotListeningPortButton.Click += new System.EventHandler(this.clearNotListeningPortButton_Click);
            // 
            // removeNotListeningPortButton
            // 
            this.removeNotListeningPortButton.Location = new System.Drawing.Point(343, 49);
            this.removeNotListeningPortButton.Name = "removeNotListeningPortButton";
            this.removeNotListeningPortButton.Size = new System.Drawing.Size(75, 23);
            this.removeNotListeningPortButton.TabIndex = 10;
            this.removeNotListeningPortButton.Text = "Remove";
            this.removeNotListeningPortButton.Click += new System.EventHandler(this.removeNotListeningPortButton_Click);
            // 
            // addNotListeningPortButton
            // 
            this.addNotListeningPortButton.Location = new System.Drawing.Point(343, 20);
            this.addNotListeningPortButton.Name = "addNotListeningPortButton";
            this.addNotListeningPortButton.Size = new System.Drawing.Size(75, 23);
            this.addNotListeningPortButton.TabIndex = 9;
            this.addNotListeningPortButton.Text = "Add";
            this.addNotListeningPortButton.Click += new System.EventHandler(this.addNotListeningPortButton_Click);
            // 
            // notListeningPortListBox
            // 
            this.notListeningPortListBox.FormattingEnabled = true;
            this.notListeningPortListBox.Location = new System.Drawing.Point(6, 19);
            this.notListeningPortListBox.Name = "notListeningPortListBox";
            this.notListeningPortListBox.Size = new System.Drawing.Size(331, 108);
            this.notListeningPortListBox.TabIndex = 8;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(233, 452);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 35;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // okButton
            // 
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.okButton.Location = new System.Drawing.Point(152, 452);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 34;
            this.okButton.Text = "Ok";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.okButton_Click);
            // 
            // linkLabel1
            // 
            this.linkLabel1.AutoSize = true;
            this.linkLabel1.Location = new System.Drawing.Point(394, 457);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(29, 13);
            this.linkLabel1.TabIndex = 39;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Help";
            this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
            // 
            // ConfigurePortsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(460, 481);
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.detectNotAllowedListeningPortsCheckBox);
            this.Controls.Add(this.groupBox10);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox7);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "ConfigurePortsForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Configure - Listening Ports Monitoring...";
            this.groupBox10.ResumeLayout(false);
            this.groupBox6.ResumeLayout(false);
            this.groupBox7.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox detectNotAllowedListeningPortsCheckBox;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.Button clearAllowedListeningPortButton;
        private System.Windows.Forms.Button removeAllowedListeningPortButton;
        private System.Windows.Forms.Button addAllowedListeningPortButton;
        private System.Windows.Forms.ListBox allowedListeningListBox;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.Button clerListeningPortButton;
        private System.Windows.Forms.Button removeListeningPortButton;
        private System.Windows.Forms.Button addListeningPortButton;
        private System.Windows.Forms.ListBox listeningPortListBox;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button clearNotListeningPortButton;
        private System.Windows.Forms.Button removeNotListeningPortButton;
        private System.Windows.Forms.Button addNotListeningPortButton;
        private System.Windows.Forms.ListBox notListeningPortListBox;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.LinkLabel linkLabel1;
    }
}
