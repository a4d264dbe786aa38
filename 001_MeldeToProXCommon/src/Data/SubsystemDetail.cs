/*
 * Change kinds: generic ones numbered 0 to 4, then client changes numbered 5 to 9.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public enum SubsystemDetail
	{
		Any = 0,
		Added = 1,
		Removed = 2,
		Changed = 3,
		Other = 4,
		ClientIPAddressChanged = 5,
		ClientOperatingSystemChanged = 6,
		ClientMachineHardwareChanged = 7,
		ClientProcessorArchitectureChanged = 8,
		ClientCommunicationsTypeChanged = 9,
		/// <summary>
		/// SUMMARY equals Any, which is 0, the default value.
		/// </summary>
		SUMMARY = Any
	}
}
