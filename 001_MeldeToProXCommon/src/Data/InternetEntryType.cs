/*
 * Kinds of internet check, with DNS as the zero default value.
 */
using System;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public enum InternetEntryType
	{
		DNS = 0,
		Ping = 1,
		Url = 2
	}
}
