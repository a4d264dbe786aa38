using System;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Widgets
{
    partial class GridBlock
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.expandCollapseWinButton = new Xceed.Editors.WinButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label1.Location = new System.Drawing.Point(26, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(110, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Network and Systems";
            //
            // expandCollapseWinButton
            // 
            this.expandCollapseWinButton.ButtonType = new Xceed.Editors.ButtonType(Xceed.Editors.ButtonBackgroundImageType.LBStandard, Xceed.Editors.ButtonImageType.UpArrow);
            this.expandCollapseWinButton.CanSelect = false;
            this.expandCollapseWinButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.expandCollapseWinButton.Location = new System.Drawing.Point(3, 2);
            this.expandCollapseWinButton.Name = "expandCollapseWinButton";
            this.expandCollapseWinButton.Size = new System.Drawing.Size(14, 16);
            this.expandCollapseWinButton.TabIndex = 1;
            this.expandCollapseWinButton.UIStyle = Xceed.UI.UIStyle.VS2005;
            this.expandCollapseWinButton.Click += new System.EventHandler(this.expandCollapseWinButton_Click);
            // 
            // GridBlock
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.expandCollapseWinButton);
            this.Controls.Add(this.label1);
            this.Name = "GridBlock";
            this.Size = new System.Drawing.Size(736, 20);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GridBlock_Paint);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Label label1;
        private Xceed.Editors.WinButton expandCollapseWinButton;
    }
}
