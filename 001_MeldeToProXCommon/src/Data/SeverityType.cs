/*
 * Severity ranks rise from 0 to 4, so Critical > Low; uppercase names are aliases.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public enum SeverityType
	{
		NotRated = 0,
		Low = 1,
		Moderate = 2,
		Important = 3,
		Critical = 4,
		LOW = Low,
		MODERATE = Moderate,
		IMPORTANT = Important,
		CRITICAL = Critical
	}
}
