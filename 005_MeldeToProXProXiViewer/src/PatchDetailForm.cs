/*
 * Lists one patch, picked by the GUID given at construction, with a row for each computer that
 * reports it. LoadReport asks the connector for that patch's records in the current department and
 * customer, skips computers the user may not view, and adds a row of status, computer, customer
 * and patch details.
 */
using System.Collections;
using System.Collections.Generic;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.ProXiViewer.Reports;

namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// One patch (by its GUID) on every computer that reports it, grouped by its status there.
	/// </summary>
	public class PatchDetailForm : GridReportForm
	{
		private string _guid;

		public PatchDetailForm(ProXiConnector pc, string guid, string title)
			: base(pc, title, new string[] { "Status", "Computer", "Customer", "Severity", "Category", "Required", "Reboot", "Failures" })
		{
			_guid = guid;
		}

		protected override void LoadReport()
		{
			List<WindowsUpdatePatchData> patches = _pc.GetWindowsUpdatePatchesByGuid(_pc.DepartmentId, UserManager.GetCustomerID(), _guid);
			// A null result leaves the grid with no rows.
			if (patches == null) return;
			Hashtable names = _pc.GetClientIdtoClientNameLookup();
			foreach (WindowsUpdatePatchData patch in patches)
			{
				if (!UserManager.CanViewSystem(patch.ClientId)) continue;
				// Required shows "Yes" or "No", while Reboot and Failures are shown through string
				// concatenation.
				AddRow(ProXiUtil.GetPatchStatusString(patch.Status), GetName(names, patch.ClientId), patch.Customer,
					ProXiUtil.GetPatchSeverityString(patch.Severity), patch.Category, patch.IsRequired ? "Yes" : "No",
					"" + patch.IsReboot, "" + patch.Failures);
			}
		}
	}
}
