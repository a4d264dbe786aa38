// Stand-in for BKSystem.Net (trace route component), written from its callers in MeldeTo.Util.
// It traces with System.Net.NetworkInformation.Ping and a rising time-to-live.
using System;
using System.Diagnostics;
using System.Net;
using System.Net.NetworkInformation;

namespace BKSystem.Net
{
	/// <summary>
	/// Address of the host that answered for a hop; empty when none did.
	/// </summary>
	public class HopEventArgs : EventArgs
	{
		private string _endPointIP;

		public HopEventArgs(string endPointIP)
		{
			_endPointIP = endPointIP;
		}

		public string EndPointIP
		{
			get { return _endPointIP; }
		}
	}

	/// <summary>
	/// Round trip of one ping in milliseconds (the time waited for one that timed out or failed).
	/// </summary>
	public class PingEventArgs : EventArgs
	{
		private double _duration;

		public PingEventArgs(double duration)
		{
			_duration = duration;
		}

		public double Duration
		{
			get { return _duration; }
		}
	}

	/// <summary>
	/// Pings the host with time-to-live 1, 2, 3... so that each router on the way answers in turn,
	/// until the host itself answers or MaxHops is reached. Each hop gets Pings pings.
	/// </summary>
	public class TraceRoute
	{
		public delegate void HopStartedEventHandler(object sender, HopEventArgs e);
		public delegate void HopCompletedEventHandler(object sender, HopEventArgs e);
		public delegate void PingCompletedEventHandler(object sender, PingEventArgs e);
		public delegate void PingTimedOutEventHandler(object sender, PingEventArgs e);
		public delegate void PingErrorEventHandler(object sender, PingEventArgs e);

		public event HopStartedEventHandler HopStarted;
		public event HopCompletedEventHandler HopCompleted;
		public event PingCompletedEventHandler PingCompleted;
		public event PingTimedOutEventHandler PingTimedOut;
		public event PingErrorEventHandler PingError;

		private const int MaxHops = 30;
		private const int Timeout = 1000;

		private string _host;
		private int _pings = 3;

		public TraceRoute(string host)
		{
			_host = host;
		}

		public int Pings
		{
			get { return _pings; }
			set { _pings = value; }
		}

		/// <summary>
		/// Runs the trace and returns the number of hops traced. Throws when the host name
		/// does not resolve.
		/// </summary>
		public byte Run()
		{
			IPAddress target = Dns.GetHostAddresses(_host)[0];
			byte[] buffer = new byte[32];
			bool reached = false;
			byte hop = 0;
			using(Ping ping = new Ping())
			{
				while(!reached && hop < MaxHops)
				{
					hop++;
					if(HopStarted != null) HopStarted(this, new HopEventArgs(string.Empty));
					string endPoint = string.Empty;
					for(int i = 0; i < _pings; i++)
					{
						Stopwatch watch = Stopwatch.StartNew();
						PingReply reply = null;
						try
						{
							reply = ping.Send(target, Timeout, buffer, new PingOptions(hop, true));
						}
						catch(PingException)
						{
						}
						double duration = watch.Elapsed.TotalMilliseconds;
						if(reply != null && (reply.Status == IPStatus.Success || reply.Status == IPStatus.TtlExpired))
						{
							endPoint = reply.Address.ToString();
							reached |= reply.Status == IPStatus.Success;
							if(PingCompleted != null) PingCompleted(this, new PingEventArgs(duration));
						}
						else if(reply != null && reply.Status == IPStatus.TimedOut)
						{
							if(PingTimedOut != null) PingTimedOut(this, new PingEventArgs(duration));
						}
						else
						{
							if(PingError != null) PingError(this, new PingEventArgs(duration));
						}
					}
					if(HopCompleted != null) HopCompleted(this, new HopEventArgs(endPoint));
				}
			}
			return hop;
		}
	}
}
