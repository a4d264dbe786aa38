using System;

namespace MeldeTo.ProX.Common.Communication
{
	/// <summary>
	/// The other end broke the protocol: a closed socket, a bad length or an unexpected packet.
	/// </summary>
	[Serializable]
	public class ProXProtocolException : Exception
	{
		public ProXProtocolException(string message) : base(message)
		{
		}

		public ProXProtocolException(char expected, Packet got)
			: base("Expected packet '" + expected + "', received:\n" + got.ToString())
		{
		}
	}
}
