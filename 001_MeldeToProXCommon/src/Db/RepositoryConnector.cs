/*
 * Keeps a logged-in connection to a ProX server open on the inherited _stream and sends
 * alarm-clear and trend requests over it. The constructor logs in first, following redirects and
 * waiting out refusals. It then starts a thread that writes a heartbeat packet every hbRate
 * seconds. Cleanup, from Dispose or the finalizer, disposes the base under the instance lock and
 * interrupts the heartbeat thread.
 */
using System;
using System.Collections;
using System.Text;
using System.Threading;

using MeldeTo.Util.SyslogClient;
using MeldeTo.ProX.Common.Db.Alarm;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db
{
	public class RepositoryConnector : RemoteDataStorage
	{
		private DbConnector _conn = null;
		private bool _running = false;

		private Thread _hbThread;
		private int _hbRate;

		public ProXNetworkStream Stream {
			get { return _stream; }
		}

		public RepositoryConnector(DbConnector conn, ClientType cli, string host, int port, string login, string department, string password, string domain, int hbRate) : base(host, port) {
			_conn = conn;
			Login(cli, login, department, password, domain);
			_running = true;
			_hbRate = hbRate;
			_hbThread = new Thread(new ThreadStart(DoHb));
			_hbThread.Start();
		}

		/// <summary>
		/// Dispose suppresses this finalizer, so cleanup runs from here only when Dispose was never
		/// called.
		/// </summary>
		~RepositoryConnector() {
			DoCleanup();
		}

		public override void Dispose() {
			DoCleanup();
			GC.SuppressFinalize(this);
		}

		private void ShowLocker() {
			try {
				int n = Environment.StackTrace.IndexOf("ShowLocker");
			} catch (Exception) {
			}
		}

		/// <summary>
		/// Interrupt wakes DoHb out of Thread.Sleep; since _running is already false, that thread
		/// leaves its loop without logging.
		/// </summary>
		private void DoCleanup() {
			ShowLocker();
			lock(this) {
				try {
					base.Dispose();
					_running = false;
					if (_hbThread != null) {
						try {
							_hbThread.Interrupt();
							_hbThread = null;
						} catch (Exception) {
						}
					}
				} catch (Exception) {
				}
			}
		}

        /// <summary>
        /// This must be called on a connection created as CONFIG domain login, to relogin as user
        /// </summary>
		public void LoginSUDomain(string login, string department, string domain) {
			Login(ClientType.UserLDAP, login, department, "<unknown>", domain);
		}

		private void Login(ClientType cli, string login, string department, string password, string domain) {
			// Loops until the server answers with no response object. RedirectData parses
			// "host:port", replaces _stream with a stream to that address and retries there.
			// NackData sleeps for its Delay and retries, and any other response retries on the
			// same stream.
			while (true) {
				ILoginResponse resp = null;
				if (domain == null) {
					resp = _stream.Login(cli, login, department, password, ProXiVersion.VERSION);
				}
				else {
					resp = _stream.LdapLogin(login, department, password, domain, ProXiVersion.VERSION);
				}

				if (resp == null) {
					break;
				}
				else if (resp is RedirectData) {
					RedirectData rd = (RedirectData)resp;
					//Creating new stream
					string[] s = rd.GuiIP.Split(':');
					string host = s[0];
					int port = int.Parse(s[1]);
					_stream = new ProXNetworkStream(host, port);
				}
				else if (resp is NackData) {
					NackData nd = (NackData)resp;
					//wait a while and try again
					Thread.Sleep(nd.Delay);
				}
			}
		}

		/// <summary>
		/// Fields are NUL-separated: client, department, timestamp, local now, and now converted to
		/// server time. Each subsystem then adds one char holding its enum value followed by three
		/// NULs. The call blocks until the server acknowledges.
		/// </summary>
		public void ClearAlarm(string clientId, string department, string timeStamp, params SubsystemType[] type) {
			DateTime d = DateTime.Now;
			DateTime g = _conn.LocalToServerTime(d);
			StringBuilder sb = new StringBuilder();
			sb.Append(clientId).Append("\0");
			sb.Append(department).Append("\0");
			sb.Append(timeStamp).Append("\0");
			sb.Append(DbUtil.Encode(d)).Append("\0");
			sb.Append(DbUtil.Encode(g)).Append("\0");
			for (int i = 0; i < type.Length; i++) {
				sb.Append((char)(int)type[i]).Append("\0\0\0");
			}
			_stream.Write(new Packet('S', sb.ToString()));
			_stream.WaitACK();
		}
		public TrendedData GetOverallValue(SubsystemType subsystem, string subsystemId, ICollection clients, DateTime begin, DateTime end) {
			StringBuilder sb = new StringBuilder();
			sb.Append(subsystem.ToString()).Append("\0");
			sb.Append(subsystemId).Append("\0");
			sb.Append(_stream.DepartmentId).Append("\0");
			sb.Append(DbUtil.Encode(begin)).Append("\0");
			sb.Append(DbUtil.Encode(end));
			// If clients are given, each follows the end date after a NUL; with null only the five
			// fixed fields are sent.
			if (clients != null) {
				foreach (string client in clients) {
					sb.Append("\0").Append(client);
				}
			}
			Packet p = new Packet('o', sb.ToString());
			p.Deflate();
			_stream.Write(p);
			return new TrendedData(_stream.Read());
		}

		private void DoHb() {
			while (_running) {
				try {
					Thread.Sleep(_hbRate*1000);
					// TryEnter skips a beat instead of waiting while DoCleanup holds the lock, and
					// any exception ends the thread.
					if (Monitor.TryEnter(this)) {
						try {
							_stream.Write(Packet.HB);
						} finally {
							Monitor.Exit(this);
						}
					}
				} catch (Exception e) {
					if (_running) SyslogClient.LocalSyslog.Log(e);
					break;
				}
			}

		}
	}

}
