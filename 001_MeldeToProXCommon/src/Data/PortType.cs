/*
 * Transport protocol selector, with TCP as 0 and therefore the default value.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public enum PortType
	{
		TCP = 0,
		UDP = 1
	}
}
