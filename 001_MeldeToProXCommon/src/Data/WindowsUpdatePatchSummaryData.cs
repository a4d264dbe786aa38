/*
 * Extends a patch record with per-status counts and the number of computers with failures, as
 * filled in by WindowsUpdateData.GetUpdateSummaryData. StatusCounts stays null until it is set.
 */
using System;
using System.Collections.Generic;
using System.Text;

using MeldeTo.ProX.Common.Communication;

namespace MeldeTo.ProX.Common.Data
{
    [Serializable]
	public class WindowsUpdatePatchSummaryData : WindowsUpdatePatchData
	{
		private Dictionary<StatusType, int> statusCounts;
        
        public int failedComputerCount;
        
        public WindowsUpdatePatchSummaryData()
		{
		}

		public Dictionary<StatusType, int> StatusCounts
		{
			get { return this.statusCounts; }
			set { this.statusCounts = value; }
		}

		public int FailedComputerCount
		{
			get { return this.failedComputerCount; }
			set { this.failedComputerCount = value; }
		}

		public override string ToString()
		{
			StringBuilder buf = new StringBuilder();
			// For Guid g1, client c1 and customer cust1 this yields "WindowsUpdatePatchSummaryData
			// g1 for c1/cust1/".
			buf.Append("WindowsUpdatePatchSummaryData ").Append(Guid);
			buf.Append(" for ").Append(ClientId).Append("/").Append(Customer).Append("/");

			return buf.ToString();
		}
	}
}
