using System;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Tells which subsystems of a client's alarm are no longer alarming. The 'S' packet carries
	/// client\0department\0alarm time stamp\0local time\0server time\0 and then one subsystem
	/// record per subsystem that went off: Any means all of them, an empty name all of its type.
	/// </summary>
	[Serializable]
	public sealed class StatusData : PacketData
	{
		private string _timeStamp;
		private DateTime _serverTime;

		/// <summary>
		/// The time stamp of the alarm the status applies to.
		/// </summary>
		public string TimeStamp
		{
			get { return _timeStamp; }
		}

		public DateTime ServerTime
		{
			get { return _serverTime; }
		}

		public StatusData(Packet pkt)
		{
			try
			{
				if (pkt.Command != 'S') throw new ArgumentException("Status packet expected but " + pkt.Command + " found", "pkt");
				string[] strings = pkt.GetStrings();
				_clientId = strings[0];
				_departmentId = strings[1];
				_timeStamp = strings[2];
				// Index 3 holds the sender's local time, which is not needed.
				_serverTime = DbUtil.ParseDate(strings[4]);
				ParseSubsystems(strings, 5);
			}
			catch (Exception e)
			{
				throw new MalformedPacketException(pkt, e);
			}
		}
	}
}
