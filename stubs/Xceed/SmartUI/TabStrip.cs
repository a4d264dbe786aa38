// Stand-in for Xceed.SmartUI tab strip (component library), written from its callers in 005: a Windows
// Forms ToolStrip of buttons, the selected tab's button shown pressed; clicking a tab selects it
// (raising SelectedItemChanged) and raises its Click.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.TabStrip
{
	public class SmartTabStrip : SmartControl
	{
		private Tab _selectedItem;

		public event EventHandler SelectedItemChanged;

		public SmartTabStrip()
		{
			ToolStrip strip = new ToolStrip();
			strip.GripStyle = ToolStripGripStyle.Hidden;
			SetView(strip, true);
		}

		public SmartTabStrip(IContainer container) : this()
		{
			container.Add(this);
		}

		public Tab SelectedItem
		{
			get { return _selectedItem; }
			set
			{
				if (value == _selectedItem)
					return;
				_selectedItem = value;
				foreach (Tab tab in Items)
					tab.Changed();
				if (SelectedItemChanged != null)
					SelectedItemChanged(this, EventArgs.Empty);
			}
		}

		/// <summary>The first tab added is selected; removing the selected tab leaves none selected.</summary>
		internal override void ItemsChanged()
		{
			base.ItemsChanged();
			if (_selectedItem != null && _selectedItem.ParentControl != this)
				SelectedItem = null;
			else if (_selectedItem == null && Items.Count > 0)
				SelectedItem = (Tab)Items[0];
		}

		internal override SmartItem CreateItem(string text)
		{
			return new Tab(text);
		}
	}

	public class Tab : SmartItem
	{
		public Tab(string text) : base(text)
		{
		}

		internal SmartTabStrip ParentControl
		{
			get { return _collection == null ? null : _collection.OwnerControl as SmartTabStrip; }
		}

		internal override void Changed()
		{
			base.Changed();
			ToolStripButton button = _stripItem as ToolStripButton;
			if (button != null)
				button.Checked = ParentControl != null && ParentControl.SelectedItem == this;
		}

		internal override void OnStripClick()
		{
			if (ParentControl != null)
				ParentControl.SelectedItem = this;
			RaiseClick();
		}
	}
}
