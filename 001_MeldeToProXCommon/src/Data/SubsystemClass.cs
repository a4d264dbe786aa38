/*
 * Subsystem categories 0 to 3; Graphable aliases Trended, so both equal 2.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public enum SubsystemClass
	{
		Descriptive = 0,
		Numeric = 1,
		Trended = 2,
		Hardware = 3,
		Graphable = Trended,
	}
}
