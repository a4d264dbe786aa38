/*
 * Lists one row per critical patch of the computers this user may see, including patches that are
 * not required. Required reads Yes or No, and Reboot is IsReboot turned into text.
 */
using System.Collections;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Reports.CriticalPatchesByComputer
{
	/// <summary>
	/// The critical patches each computer reports, grouped by computer.
	/// </summary>
	public class ReportForm : GridReportForm
	{
		public ReportForm(ProXiConnector pc)
			: base(pc, "Critical Patches by Computer", new string[] { "Computer", "Customer", "Patch", "Status", "Required", "Reboot" })
		{
		}

		protected override void LoadReport()
		{
			Hashtable names = _pc.GetClientIdtoClientNameLookup();
			foreach (WindowsUpdatePatchData patch in GetPatches(false))
			{
				if (patch.Severity != SeverityType.Critical) continue;
				AddRow(GetName(names, patch.ClientId), patch.Customer, patch.Title, ProXiUtil.GetPatchStatusString(patch.Status),
					patch.IsRequired ? "Yes" : "No", "" + patch.IsReboot);
			}
		}
	}
}
