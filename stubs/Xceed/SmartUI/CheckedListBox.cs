// Stand-in for Xceed.SmartUI checked list (component library), written from its callers in 005: a
// Windows Forms CheckedListBox showing CheckedListBoxItem items and their check marks.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.CheckedListBox
{
	public class SmartCheckedListBox : SmartControl
	{
		private System.Windows.Forms.CheckedListBox _listBox = new System.Windows.Forms.CheckedListBox();
		private bool _filling;

		public SmartCheckedListBox()
		{
			_listBox.CheckOnClick = true;
			_listBox.ItemCheck += new ItemCheckEventHandler(listBox_ItemCheck);
			SetView(_listBox, true);
		}

		public SmartCheckedListBox(IContainer container) : this()
		{
			container.Add(this);
		}

		public SmartItem SelectedItem
		{
			get { return (SmartItem)_listBox.SelectedItem; }
		}

		private void listBox_ItemCheck(object sender, ItemCheckEventArgs e)
		{
			if (!_filling)
				((CheckedListBoxItem)Items[e.Index]).SetChecked(e.NewValue == CheckState.Checked);
		}

		internal override void Rebuild()
		{
			_filling = true;
			object selected = _listBox.SelectedItem;
			_listBox.Items.Clear();
			foreach (CheckedListBoxItem item in Items)
				_listBox.Items.Add(item, item.Checked);
			_listBox.SelectedItem = selected;
			_filling = false;
		}

		internal override SmartItem CreateItem(string text)
		{
			return new CheckedListBoxItem(text);
		}
	}

	public class CheckedListBoxItem : SmartItem
	{
		private bool _checked;

		public CheckedListBoxItem(string text) : base(text)
		{
		}

		public bool Checked
		{
			get { return _checked; }
			set { _checked = value; Changed(); }
		}

		internal void SetChecked(bool value)
		{
			_checked = value;
		}

		internal override void Changed()
		{
			SmartCheckedListBox listBox = _collection == null ? null : _collection.OwnerControl as SmartCheckedListBox;
			if (listBox != null)
				listBox.ItemsChanged();
		}
	}
}
