/*
 * Holds the rows of a report of pending required patches per computer: a container wraps a list of
 * entries, and each entry carries a client ID, a patch title and a status string, all readable and
 * writable.
 */
using System.Collections.Generic;

namespace MeldeTo.ProX.ProXiViewer.Reports
{
	public class PendingRequiredPatchByComputerReportData
	{
		private List<PendingRequiredPatchByComputerEntry> _entries;

		public PendingRequiredPatchByComputerReportData()
		{
			_entries = new List<PendingRequiredPatchByComputerEntry>();
		}

		public void SetEntries(List<PendingRequiredPatchByComputerEntry> entries)
		{
			// Stores the caller's list reference itself, so later changes the caller makes to that
			// list show through GetEntries; a null argument replaces the empty list made by the
			// constructor.
			this._entries = entries;
		}

		public List<PendingRequiredPatchByComputerEntry> GetEntries()
		{
			return _entries;
		}
	}

	public class PendingRequiredPatchByComputerEntry
	{
		private string _clientID;
		private string _patchTitle;
		private string _status;

		public PendingRequiredPatchByComputerEntry(string clientID, string patchTitle, string status)
		{
			this._clientID = clientID;
			this._patchTitle = patchTitle;
			this._status = status;
		}

		public string ClientID
		{
			get { return _clientID; }
			set { _clientID = value; }
		}

		public string PatchTitle
		{
			get { return _patchTitle; }
			set { _patchTitle = value; }
		}

		public string PatchStatus
		{
			get { return _status; }
			set { _status = value; }
		}
	}
}
