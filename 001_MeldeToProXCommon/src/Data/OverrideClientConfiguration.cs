/*
 * Wraps an existing ClientConfiguration as an override, passing it unchanged to the base class
 * constructor.
 */
using System;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public class OverrideClientConfiguration : ClientConfiguration
	{
		
		public OverrideClientConfiguration(ClientConfiguration originalConfiguration) : base(originalConfiguration)
		{
		}

	}
}
