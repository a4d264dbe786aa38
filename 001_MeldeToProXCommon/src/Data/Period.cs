/*
 * Time periods; Hourly is 4 despite being shortest, and DAILY aliases Daily.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
    [Serializable]
    public enum Period
    {
        Daily = 0,
        Weekly = 1,
        Monthly = 2,
        Yearly = 3,
        Hourly = 4,
        DAILY = Daily
    }
}
