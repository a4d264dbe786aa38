/*
 * Reboot requirement with four distinct values numbered 0 to 3.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public enum RebootType
	{
        NotRequired,
        Required,
        PossiblyRequired,
        NoInformation,
        /// <summary>
        /// Aliases reuse the distinct values, so Always and REQUIRE both equal Required, which is
        /// 1.
        /// </summary>
        Never = NotRequired,
        NEVER = NotRequired,
        RequestOrNot = PossiblyRequired,
        CAN_REQUEST = PossiblyRequired,
        Always = Required,
        REQUIRE = Required
	}
}
