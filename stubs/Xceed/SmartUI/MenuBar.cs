// Stand-in for Xceed.SmartUI menu bar (component library), written from its callers in 005: the bar is
// a Windows Forms MenuStrip, each menu item a ToolStripMenuItem (separators ToolStripSeparator) whose
// Click raises the item's Click; Shortcut becomes the menu item's shortcut keys.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Xceed.SmartUI.Controls.MenuBar
{
	public class SmartMenuBar : SmartControl
	{
		public SmartMenuBar()
		{
			Dock = DockStyle.Top;
			SetView(new MenuStrip(), true);
		}

		public SmartMenuBar(IContainer container) : this()
		{
			container.Add(this);
		}

		internal override SmartItem CreateItem(string text)
		{
			return new MainMenuItem(text);
		}
	}

	public class MenuItem : SmartItem
	{
		private System.Windows.Forms.Shortcut _shortcut = System.Windows.Forms.Shortcut.None;

		public MenuItem(string text) : base(text)
		{
		}

		public System.Windows.Forms.Shortcut Shortcut
		{
			get { return _shortcut; }
			set { _shortcut = value; Changed(); }
		}

		internal override ToolStripItem CreateStripItem()
		{
			return new ToolStripMenuItem();
		}

		internal override void Changed()
		{
			base.Changed();
			ToolStripMenuItem menuItem = _stripItem as ToolStripMenuItem;
			if (menuItem != null)
				menuItem.ShortcutKeys = (Keys)_shortcut;
		}

		internal override SmartItem CreateItem(string text)
		{
			return new MenuItem(text);
		}
	}

	public class MainMenuItem : MenuItem
	{
		public MainMenuItem(string text) : base(text)
		{
		}
	}

	public class PopupMenuItem : MenuItem
	{
		public PopupMenuItem(string text) : base(text)
		{
		}
	}

	public class SeparatorMenuItem : MenuItem
	{
		public SeparatorMenuItem() : base("")
		{
		}

		internal override ToolStripItem CreateStripItem()
		{
			return new ToolStripSeparator();
		}
	}
}
