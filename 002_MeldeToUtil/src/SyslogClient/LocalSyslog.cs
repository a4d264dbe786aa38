using System;
using System.Diagnostics;
using System.Net.Sockets;
using System.Text;

namespace MeldeTo.Util.SyslogClient
{
	/// <summary>
	/// Sends log lines to the syslog daemon of this machine (UDP 514 on the loopback address),
	/// facility user. Logging never throws.
	/// </summary>
	public class LocalSyslog
	{
		protected LocalSyslog() {}

		private const int SyslogPort = 514;
		private const int UserFacility = 1;

		public static void Log(string message)
		{
			Send(SyslogLevel.Info, message);
		}

		public static void Log(Exception e)
		{
			Send(SyslogLevel.Error, e.ToString());
		}

		private static void Send(SyslogLevel level, string message)
		{
			try
			{
				string line = "<" + (UserFacility * 8 + (int) level) + ">"
					+ Process.GetCurrentProcess().ProcessName + ": " + message;
				byte[] data = Encoding.UTF8.GetBytes(line);
				using(UdpClient udp = new UdpClient())
				{
					udp.Send(data, data.Length, "127.0.0.1", SyslogPort);
				}
			}
			catch(Exception)
			{
			}
		}
	}

	/// <summary>
	/// Lets code outside MeldeTo.Util that imports this namespace write SyslogClient.LocalSyslog.
	/// </summary>
	public class SyslogClient
	{
		private SyslogClient() {}

		public class LocalSyslog : global::MeldeTo.Util.SyslogClient.LocalSyslog
		{
			private LocalSyslog() {}
		}
	}
}
