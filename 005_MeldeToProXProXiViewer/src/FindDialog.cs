using System;
using MeldeTo.ProX.ProXiViewer.Widgets;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Asks for the text to find in the systems grid.
	/// </summary>
	public class FindDialog : InputDialog
	{
		public FindDialog() : base("Find...", "Find what:", "")
		{
		}

		public string GetText()
		{
			return GetResult();
		}
	}
}
