using System;
using MeldeTo.ProX.Common.Communication;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// An incoming packet could not be read. Sent back to the other end as an 'f' packet.
	/// </summary>
	[Serializable]
	public class MalformedPacketException : Exception
	{
		public MalformedPacketException(string message) : base(message)
		{
		}

		public MalformedPacketException(Packet packet, Exception cause)
			: base("Malformed packet:\n" + packet.ToString(), cause)
		{
		}
	}
}
