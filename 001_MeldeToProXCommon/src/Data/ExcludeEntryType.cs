/*
 * Obsolete exclusion kinds valued by consecutive character codes; references to the type are
 * flagged with the attribute's message.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Obsolete("Not supported any longer")]
	public enum ExcludeEntryType
	{
		/// <summary>
		/// Codes run without gaps, so ProcessCpu is 97 and SeverityLogEntry is 109.
		/// </summary>
		ProcessCpu = 'a',
		DiskCapacity = 'b',
		ProcessHandles = 'c',
		ProcessThreads = 'd',
		RegistryChanges = 'e',
		AutoStartedServices = 'f',
		ServiceStateChange = 'g',
		ProfileChange = 'h',
		AppChange = 'i',
		ProcessMemory = 'j',
        SourceLogEntry = 'k',
		SourceEventLogEntry = 'l',
		SeverityLogEntry = 'm'
	}
}
