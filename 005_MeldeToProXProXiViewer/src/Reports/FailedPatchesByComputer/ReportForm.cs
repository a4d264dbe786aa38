using System.Collections;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.ProXiViewer.Reports.FailedPatchesByComputer
{
	/// <summary>
	/// The patches that failed to install on each computer, with how often, grouped by computer.
	/// </summary>
	public class ReportForm : GridReportForm
	{
		public ReportForm(ProXiConnector pc)
			: base(pc, "Failed Patches by Computer", new string[] { "Computer", "Customer", "Patch", "Severity", "Failures", "Status" })
		{
		}

		protected override void LoadReport()
		{
			Hashtable names = _pc.GetClientIdtoClientNameLookup();
			foreach (WindowsUpdatePatchData patch in GetPatches(false))
			{
				if (patch.Failures <= 0) continue;
				AddRow(GetName(names, patch.ClientId), patch.Customer, patch.Title, ProXiUtil.GetPatchSeverityString(patch.Severity),
					"" + patch.Failures, ProXiUtil.GetPatchStatusString(patch.Status));
			}
		}
	}
}
