/*
 * Review statuses; All shares 0 with NotSpecified, so the two compare equal.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public enum StatusType
	{
		NotSpecified = 0,
		NotReviewed = 1,
		Approved = 2,
		Declined = 3,
        Ignored = 4,
		All = NotSpecified
	}
}
