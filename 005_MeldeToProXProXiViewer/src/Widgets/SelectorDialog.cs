using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Widgets
{
	/// <summary>
	/// Lets the user pick one of a list of choices (or type another unless read-only): the
	/// caption is the title, the label the prompt, and the box starts with the default. OK and
	/// Cancel close it; GetResult gives the choice, "" when none.
	/// </summary>
	public class SelectorDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label promptLabel;
		private System.Windows.Forms.ComboBox choiceComboBox;
		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.ComponentModel.IContainer components = null;

		private string _defaultValue;

		public SelectorDialog(string title, string label, string defaultValue, ArrayList choices)
		{
			InitializeComponent();
			this.Text = title;
			promptLabel.Text = label;
			foreach (object choice in choices)
				choiceComboBox.Items.Add(choice);
			choiceComboBox.Text = defaultValue;
			_defaultValue = defaultValue;
		}

		/// <summary>
		/// readOnly allows only the listed choices; sorted lists them in order.
		/// </summary>
		public SelectorDialog(string title, string label, string defaultValue, ArrayList choices, bool readOnly, bool sorted)
			: this(title, label, defaultValue, choices)
		{
			SetSortedList(sorted);
			if (readOnly)
				SetReadOnly();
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
			this.promptLabel = new System.Windows.Forms.Label();
			this.choiceComboBox = new System.Windows.Forms.ComboBox();
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// promptLabel
			// 
			this.promptLabel.Location = new System.Drawing.Point(12, 12);
			this.promptLabel.Name = "promptLabel";
			this.promptLabel.Size = new System.Drawing.Size(316, 16);
			this.promptLabel.TabIndex = 0;
			// 
			// choiceComboBox
			// 
			this.choiceComboBox.Location = new System.Drawing.Point(12, 32);
			this.choiceComboBox.Name = "choiceComboBox";
			this.choiceComboBox.Size = new System.Drawing.Size(316, 21);
			this.choiceComboBox.TabIndex = 1;
			// 
			// okButton
			// 
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(172, 64);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 2;
			this.okButton.Text = "OK";
			// 
			// cancelButton
			// 
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(253, 64);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 3;
			this.cancelButton.Text = "Cancel";
			// 
			// SelectorDialog
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(340, 99);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.Controls.Add(this.choiceComboBox);
			this.Controls.Add(this.promptLabel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "SelectorDialog";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public string GetResult()
		{
			if (choiceComboBox.DropDownStyle == ComboBoxStyle.DropDownList)
				return choiceComboBox.SelectedItem == null ? "" : choiceComboBox.SelectedItem.ToString();
			return choiceComboBox.Text;
		}

		/// <summary>
		/// Sorting keeps the default as the box's text.
		/// </summary>
		public void SetSortedList(bool sorted)
		{
			choiceComboBox.Sorted = sorted;
			choiceComboBox.Text = _defaultValue;
		}

		/// <summary>
		/// Only a listed choice can be taken; the default stays selected when it is one of them.
		/// </summary>
		public void SetReadOnly()
		{
			choiceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			choiceComboBox.SelectedIndex = choiceComboBox.Items.IndexOf(_defaultValue);
		}
	}
}
