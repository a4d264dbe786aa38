/*
 * Wraps a checked list whose items are fixed by the constructor, and maps its check marks to and
 * from one comma-separated string.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MeldeTo.ProX.ProXiViewer.Widgets
{
	/// <summary>
	/// Edits a multiple-choice value: each allowed value is a check box, and Selection is the
	/// checked values joined by commas in list order (e.g. "a,c").
	/// </summary>
	public class MultiList : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.CheckedListBox valuesCheckedListBox;
		private System.ComponentModel.IContainer components = null;

		public MultiList(string[] values)
		{
			InitializeComponent();
			valuesCheckedListBox.Items.AddRange(values);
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
			this.valuesCheckedListBox = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// valuesCheckedListBox
			// 
			this.valuesCheckedListBox.CheckOnClick = true;
			this.valuesCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.valuesCheckedListBox.Location = new System.Drawing.Point(0, 0);
			this.valuesCheckedListBox.Name = "valuesCheckedListBox";
			this.valuesCheckedListBox.Size = new System.Drawing.Size(200, 94);
			this.valuesCheckedListBox.TabIndex = 0;
			// 
			// MultiList
			// 
			this.Controls.Add(this.valuesCheckedListBox);
			this.Name = "MultiList";
			this.Size = new System.Drawing.Size(200, 94);
			this.ResumeLayout(false);
		}
		#endregion

		public string Selection
		{
			get
			{
				ArrayList selected = new ArrayList();
				foreach (object item in valuesCheckedListBox.CheckedItems)
					selected.Add(item.ToString());
				// With nothing checked the join gives an empty string.
				return String.Join(",", (string[])selected.ToArray(typeof(string)));
			}
			set
			{
				// Parts are trimmed and matched exactly, case included, against each item's text:
				// with items a, b, c the value "a, c" checks a and c and unchecks b; parts
				// matching no item are ignored, and null unchecks all.
				ArrayList selected = new ArrayList();
				if (value != null)
				{
					foreach (string item in value.Split(','))
						selected.Add(item.Trim());
				}
				for (int i = 0; i < valuesCheckedListBox.Items.Count; i++)
					valuesCheckedListBox.SetItemChecked(i, selected.Contains(valuesCheckedListBox.Items[i].ToString()));
			}
		}
	}
}
