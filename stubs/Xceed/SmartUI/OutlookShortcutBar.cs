// Stand-in for Xceed.SmartUI shortcut bar items (component library), written from its callers in 005,
// which only make shortcuts with a text.
using System;

namespace Xceed.SmartUI.Controls.OutlookShortcutBar
{
	public class Shortcut : SmartItem
	{
		public Shortcut(string text) : base(text)
		{
		}
	}
}
