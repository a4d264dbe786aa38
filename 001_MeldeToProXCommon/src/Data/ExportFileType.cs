/*
 * Export formats numbered from 1, so default(ExportFileType), which is 0, matches no member.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
    [Serializable]
    public enum ExportFileType : int
    {
        TabDelimited    = 1,
        CommaDelimited  = 2,
        QuoteCommaDelimited = 3
    }
}
