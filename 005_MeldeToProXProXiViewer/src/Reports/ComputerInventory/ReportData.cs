/*
 * Holds the inventory report's computer entries; it starts empty, and SetEntries stores the
 * caller's list itself, not a copy.
 */
namespace MeldeTo.ProX.ProXiViewer.Reports.ComputerInventory
{
	public class ReportData
	{
		System.Collections.Generic.List<ComputerEntry> _entries;
		public ReportData()
		{
			_entries = new System.Collections.Generic.List<ComputerEntry>();
		}

		public void SetEntries(System.Collections.Generic.List<ComputerEntry> entries)
		{
			_entries = entries;
		}

		public System.Collections.Generic.List<ComputerEntry> GetEntries()
		{
			return _entries;
		}
	}
}
