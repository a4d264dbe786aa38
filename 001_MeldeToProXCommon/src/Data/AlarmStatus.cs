/*
 * Serializable alarm state, with None as the zero default value.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public enum AlarmStatus
	{
		None = 0,
		Active = 1,
		BlackedOut = 2
	}
}
