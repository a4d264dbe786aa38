/*
 * Lists the required patches still waiting on the visible computers. GetPatches(true) asks only
 * for required ones. A patch is kept when its status is NotReviewed or Approved and
 * ProXiUtil.IsKBPatch accepts its title. Kept patches go through
 * PendingRequiredPatchByComputerReportData, and rows come back from it with the client id turned
 * into a name.
 */
using System.Collections;
using System.Collections.Generic;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Reports
{
	/// <summary>
	/// The required KB-article patches still waiting on each computer (not reviewed yet, or
	/// approved and not installed), grouped by computer.
	/// </summary>
	public class PendingRequiredPatchByComputerReportForm : GridReportForm
	{
		private PendingRequiredPatchByComputerReportData _data = new PendingRequiredPatchByComputerReportData();

		public PendingRequiredPatchByComputerReportForm(ProXiConnector pc)
			: base(pc, "Pending KB Article Patches by Computer", new string[] { "Computer", "Patch", "Status" })
		{
		}

		protected override void LoadReport()
		{
			List<PendingRequiredPatchByComputerEntry> entries = new List<PendingRequiredPatchByComputerEntry>();
			foreach (WindowsUpdatePatchData patch in GetPatches(true))
			{
				if (patch.Status != StatusType.NotReviewed && patch.Status != StatusType.Approved) continue;
				if (!ProXiUtil.IsKBPatch(patch.Title)) continue;
				entries.Add(new PendingRequiredPatchByComputerEntry(patch.ClientId, patch.Title, ProXiUtil.GetPatchStatusString(patch.Status)));
			}
			_data.SetEntries(entries);

			// The name lookup is read once after filtering; ids missing from it are shown as they
			// are.
			Hashtable names = _pc.GetClientIdtoClientNameLookup();
			foreach (PendingRequiredPatchByComputerEntry entry in _data.GetEntries())
				AddRow(GetName(names, entry.ClientID), entry.PatchTitle, entry.PatchStatus);
		}
	}
}
