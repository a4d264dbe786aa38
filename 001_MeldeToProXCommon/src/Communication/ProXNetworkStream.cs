/*
 * Wraps a TCP socket in a framed packet protocol. Each packet travels as one or more chunks, each
 * a 3-byte header (command byte and a big-endian length of at most 4095) followed by a payload
 * passed through Authenticator.EncodePacket. Read and Write serialize access through a private
 * lock object. Poll starts an asynchronous read of the next header, and its callback OnReceived
 * records how many header bytes arrived and wakes waiting readers. The login and switch methods
 * build NUL-separated request payloads, send them, interpret the reply, and store user,
 * department, role and server clock offset.
 */
#region Using directives

using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

using MeldeTo.Util;

#endregion

namespace MeldeTo.ProX.Common.Communication
{
	public class ProXNetworkStream : IDisposable
	{
		/// <summary>
		/// When true, Read and Write print every packet except '.' to the console; for 'B', 'Y' and
		/// 'i' only the command is printed, not the payload.
		/// </summary>
		public static readonly bool LogTraffic = false;
		internal static readonly byte[] _cypher = Encoding.UTF8.GetBytes("CYPHER_KEY_PLACEHOLDER");

		/// <summary>
		/// Guards the stream, the pending header read and the activity fields; OnReceived pulses it
		/// so Read can wait on it.
		/// </summary>
		private object _semaphore = new object();
		protected NetworkStream _networkStream = null;

		private Socket _skt = null;
		/// <summary>
		/// Starts true so an instance without a socket counts as closed until SetSocket runs;
		/// DoCleanup sets it back.
		/// </summary>
		private bool _closed = true;

		private IPAddress _remoteEndPoint;
		private int _remotePort;
		private IPAddress _localEndPoint;
		private int _localPort;

		protected DateTime _lastActivityTime;
		protected DateTime _lastReadTime;
		protected DateTime _lastWriteTime;

		private Packet _lastReadPacket = null;
		protected Packet _lastWrittenPacket = null;

		/// <summary>
		/// Server clock minus local clock, measured at login.
		/// </summary>
		private TimeSpan _serverTimeLag = new TimeSpan(0);
		private string _userId;
		private string _department = null;
		private UserRole _role = UserRole.Unknown;

		public int ReadTimeout
		{
			get
			{
				return _networkStream.ReadTimeout;
			}
			set
			{
				_networkStream.ReadTimeout = value;
			}
		}

		public int WriteTimeout
		{
			get
			{
				return _networkStream.WriteTimeout;
			}
			set
			{
				_networkStream.WriteTimeout = value;
			}
		}

		public IPAddress RemoteEndPoint
		{
			get
			{
				return _remoteEndPoint;
			}
		}

		public int RemotePort
		{
			get
			{
				return _remotePort;
			}
		}

		public IPAddress LocalEndPoint
		{
			get
			{
				return _localEndPoint;
			}
		}

		public int LocalPort
		{
			get
			{
				return _localPort;
			}
		}
		
		/// <summary>
		/// False when closed; otherwise Poll serves only as a check, so any exception (closed
		/// socket or failed header read) yields false, while a pending header read still counts as
		/// connected.
		/// </summary>
		public bool Connected {
			get {
				if (_closed) return false;
				try
				{
					Poll();
					return true;
				}
				catch(Exception) {
					return false;
				}
			}
		}
		/// <summary>
		/// Receives the first bytes of the next header from Poll's asynchronous read; _headerLength
		/// is 0 before any completed read, the bytes read so far (1 to 3) after one, and -1 after a
		/// failed read or end of stream.
		/// </summary>
		private byte[] _header = new byte[3];
		private int _headerLength = 0;

		#region Constructors

		public ProXNetworkStream()
		{
			_lastWriteTime = _lastReadTime = _lastActivityTime = DateTime.Now;
		}

		public ProXNetworkStream(Socket socket) : this()
		{
			SetSocket(socket);
		}

		public ProXNetworkStream(string host, int port) : this()
		{
			Connect(host, port);
		}

		/// <summary>
		/// The finalizer cleans up with force, so it never takes the lock.
		/// </summary>
		~ProXNetworkStream()
		{
			DoCleanup(true);
		}
		#endregion

		private void SetSocket(Socket socket)
		{
			_skt = socket;
			// Linger off makes Close return at once; the stream owns the socket, so closing the
			// stream also closes the socket.
			socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, 1);
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.Linger, new LingerOption(false, 0));
			socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, 1);
			_networkStream = new NetworkStream(socket, FileAccess.ReadWrite, true);
			// Reads time out after one second and writes after thirty, which bounds each ReadBytes
			// and Write call.
			_networkStream.ReadTimeout = 1000;
			_networkStream.WriteTimeout = 30000;

			IPEndPoint remote = (IPEndPoint)socket.RemoteEndPoint;
			_remoteEndPoint = remote.Address;
			_remotePort = remote.Port;

			IPEndPoint local = (IPEndPoint)socket.LocalEndPoint;
			_localEndPoint = local.Address;
			_localPort = local.Port;

			// The instance counts as open only once socket, stream and endpoints are all set.
			_closed = false;
		}

		//
		// Client operations
		//
		public void Connect(string host, int port)
		{
			lock(_semaphore)
			{
				// Any earlier connection is closed first, so Connect can be called again to
				// reconnect.
				Dispose();

				Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
				IPHostEntry dns = Dns.GetHostEntry(host);
				// The socket is IPv4, so the first IPv4 address is taken where the name has one.
				IPAddress address = dns.AddressList[0];
				foreach (IPAddress a in dns.AddressList)
					if (a.AddressFamily == AddressFamily.InterNetwork) { address = a; break; }
				IPEndPoint remoteEndPoint = new IPEndPoint(address, port);
				socket.Connect(remoteEndPoint);

				SetSocket(socket);
			}
		}
		
		public virtual void Dispose()
		{
			Dispose(true);
		}
		/// <summary>
		/// force true closes without taking the lock, false waits for it first; both paths then
		/// suppress finalization.
		/// </summary>
		public virtual void Dispose(bool force)
		{
			DoCleanup(force);
			GC.SuppressFinalize(this);
		}

		private void DoCleanup(bool force)
		{
			if (! force) Monitor.Enter(_semaphore);
			try
			{
				if (! _closed) {
					try
					{
						if (_networkStream != null)
							_networkStream.Close();
					}catch{}
					try
					{
						if (_skt != null)
							_skt.Close();
					}
					catch{}
				}
			}
			finally
			{
				// These are cleared in finally so the object ends up closed even if closing
				// throws.
				_networkStream = null;
				_skt = null;
				_closed = true;
				if (! force) Monitor.Exit(_semaphore);
			}
		}

		/// <summary>
		/// Returns true when header bytes are already buffered. When none are, it starts one
		/// asynchronous header read and returns false, and it keeps returning false while that read
		/// is pending. Throws when closed or after a failed read.
		/// </summary>
		public bool Poll() {
			lock(_semaphore) {
				if (_closed) {
					throw new ProXProtocolException("Socket closed.");
				}
				if (_pollPending) return false;

				switch (_headerLength) {
					case -1:
						throw new ProXProtocolException("I/O error reading data, maybe socket closed.");
					case 0:
						_pollPending = true;
						_networkStream.BeginRead(_header, 0, _header.Length, new AsyncCallback(OnReceived), null);
						break;
					default:
						return true;
				}
				// Normally false here; it is true only if BeginRead completed synchronously and
				// the callback already ran on this thread, which the reentrant lock allows.
				return ! _pollPending;
			}
		}
		private bool _pollPending = false;
		/// <summary>
		/// Runs when the header read completes: stores the byte count, or -1 on an exception or a
		/// zero-byte read (end of stream), then wakes threads waiting in Read.
		/// </summary>
		private void OnReceived(IAsyncResult ar) {
			lock(_semaphore)
			{
				try
				{
					_headerLength = _networkStream.EndRead(ar);
				} catch(Exception)
				{
					_headerLength = -1;
				}
				if (_headerLength == 0) {
					// source is closed socket
					_headerLength = -1;
				}
				_pollPending = false;
				Monitor.PulseAll(_semaphore);
			}

		}


		/// <summary>
		/// Waits for Poll to report header bytes, then reads chunks until one is shorter than 4095
		/// bytes, joining their payloads into one packet.
		/// </summary>
		public Packet Read()
		{
			lock(_semaphore)
			{
				int waitCount = 0;
				while (! Poll())
				{
					// The counter throws on the third failed Poll, so Read waits at most twice.
					if (waitCount++ > 1)
						throw new Exception("Tight loop in reading");
					Monitor.Wait(_semaphore);
				}

				byte[] data = null;
				bool last = false;
				byte command = (byte)'E';

		
				while (! last)
				{
					// read header
					ReadBytes(_header, _headerLength, _header.Length - _headerLength);
					_headerLength = 0; // reset 
	
					command = _header[0];
					int hi = _header[1];
					int lo = _header[2];
					// Header bytes 0x0F and 0xFF give 15*256+255 = 4095, the largest allowed
					// length; anything higher closes the stream and throws.
					int length = (hi << 8) + lo;
					if (length < 0 || length > 4095)
					{
						Dispose(true);
						throw new ProXProtocolException("Bad packet length: " + length);
					}
				
					int offset = 0;
					// Each further chunk grows the buffer and appends, so chunks of 4095 and 905
					// bytes give one 5000-byte payload.
					if (data != null)
					{
						byte[] tmp = new byte[data.Length + length];
						data.CopyTo(tmp, 0);
						offset = data.Length;
						data = tmp;
					}
					else
					{
						data = new byte[length];
					}

					ReadBytes(data, offset, length);
					// Each chunk is passed through EncodePacket in place right after it is read,
					// the same call Write applies before sending.
					Authenticator.EncodePacket(data, offset, length);

					// A full 4095-byte chunk means more follows, so a payload whose length is a
					// multiple of 4095 ends with an empty chunk.
					last = (length != 4095);
				}


				// The packet takes the command byte of the last chunk.
				Packet p = new Packet(command, data);

				_lastActivityTime = _lastReadTime = DateTime.Now;
				_lastReadPacket = p;

				if (LogTraffic && p.Command != (byte)'.')
				{
					if (p.Command == (byte)'B' || p.Command == (byte)'Y' || p.Command == (byte)'i')
						Console.WriteLine("["+this.GetHashCode()+" "+Thread.CurrentThread.Name+"] received "+p.Command);
					else
						Console.WriteLine("["+this.GetHashCode()+" "+Thread.CurrentThread.Name+"] received "+p.ToString());
				}

				// Error replies 'E' and 'f' become exceptions only after the packet is recorded as
				// last read.
				if (p.Command == (byte)'E' || p.Command == (byte)'f')
					throw BuildException(p);

				return p;
			}
		}

		private void ReadBytes(byte[] buffer)
		{
			ReadBytes(buffer, 0, buffer.Length);
		}
		/// <summary>
		/// Loops because NetworkStream.Read may return fewer bytes than asked; zero means the peer
		/// closed the connection.
		/// </summary>
		private void ReadBytes(byte[] buffer, int offset, int length)
		{
			while(length > 0)
			{
				int nRead = _networkStream.Read(buffer, offset, length);
				if (nRead == 0)
				{
					throw new ProXProtocolException("Socket closed");
				}
				offset += nRead;
				length -= nRead;
			}
		}

		/// <summary>
		/// Sends the packet as chunks of at most 4095 bytes, each with its own header carrying the
		/// same command.
		/// </summary>
		public void Write(Packet pkt)
		{

			if (LogTraffic && pkt.Command != (byte)'.')
			{
				if (pkt.Command == (byte)'B' || pkt.Command == (byte)'Y' || pkt.Command == (byte)'i')
					Console.WriteLine("["+this.GetHashCode()+" "+Thread.CurrentThread.Name+"] sending " + pkt.Command);
				else
					Console.WriteLine("["+this.GetHashCode()+" "+Thread.CurrentThread.Name+"] sending " + pkt.ToString());
			}

			lock(_semaphore)
			{

				// The payload is copied, so encoding in place leaves the caller's packet
				// unchanged.
				byte[] data = new byte[pkt.Data.Length];
				pkt.Data.CopyTo(data, 0);
				int offset = 0;
				int length = 0;
				do {
					byte[] buffer = new byte[3];
					length = Math.Min(pkt.Length - offset, 4095);
					buffer[0] = (byte)pkt.Command;
					buffer[1] = (byte)(length >> 8);
					buffer[2] = (byte)(length % 256);

					_networkStream.Write(buffer, 0, buffer.Length);

					Authenticator.EncodePacket(data, offset, length);
					
					_networkStream.Write(data, offset, length);

					offset += length;
				} while (offset < pkt.Length || length == 4095);

				_networkStream.Flush();

				_lastActivityTime = _lastWriteTime = DateTime.Now;
				_lastWrittenPacket = pkt;
			}

			if (LogTraffic)
				Console.WriteLine("["+this.GetHashCode()+" "+Thread.CurrentThread.Name+"] written " + pkt.ToString());

			
		}

		public void WriteACK()
		{
			Write(Packet.ACK);
		}

		/// <summary>
		/// Throws unless the next packet is 'O'; 'E' and 'f' replies already throw inside Read.
		/// </summary>
		public void WaitACK()
		{
			Packet p = Read();
			if (p.Command != 'O') throw new ProXProtocolException('O', p);
		}

		public void WriteError(Exception e)
		{
			WriteError(null, e);
		}

		public void WriteError(String message, Exception e)
		{
			Write(new Packet(message, e));
		}

		public void WriteDisconnect()
		{
			Write(Packet.DSC);
		}

		public void WriteNack(int millis)
		{
			// The delay is sent as an invariant-culture decimal string.
			Write(new Packet('*', millis.ToString(NumberFormatInfo.InvariantInfo)));
		}


		/// <summary>
		/// Uses empty department, customer and group, and as password the name followed by
		/// StringUtil.Reverse of the name.
		/// </summary>
		public virtual ILoginResponse Login(ClientType type, string name, string version)
		{
			return Login(type, name, "", "", name+StringUtil.Reverse(name), version, "");
		}
		public virtual ILoginResponse Login(ClientType type, string name, string department, string password, string version)
		{
			return Login(type, name, department, "", password, version, "");
		}

		/// <summary>
		/// The payload is the protocol version byte, the client type byte, then UTF-8 name,
		/// department, customer, version, group and encoded password, separated by NUL. Replies
		/// '^', '*', 'J' and 'j' return redirect, nack or shutdown objects, 'B' returns null after
		/// storing the session, and any other reply throws.
		/// </summary>
		public virtual ILoginResponse Login(ClientType type, string name, string department, string customer, string password, string version, string group)
		{
			// lock(this) keeps each request paired with its reply among callers that also lock
			// this object; Read and Write take _semaphore separately.
			lock(this)
			{
				StringBuilder sb = new StringBuilder(name);
				sb.Append('\0').Append(department);
				sb.Append('\0').Append(customer);
				sb.Append('\0').Append(version);
				sb.Append('\0').Append(group);
				sb.Append('\0').Append(Authenticator.EncodePassword(password));
				byte[] ids = Encoding.UTF8.GetBytes(sb.ToString());
					
				byte[] data = new byte[ids.Length + 2];
				data[0] = Packet.ProtocolVersion;
				data[1] = (byte)type;
				ids.CopyTo(data, 2);
	
				Packet req = new Packet('L', data);
				Write(req);
		
				Packet resp = Read();
				string[] args = resp.GetStrings();
				if (resp.Command == '^') 
				{
					return new RedirectData(args[0], args[1], args[2], args[3]);
				}
				else if (resp.Command == '*')
				{
					return new NackData(args[0]);
				}
				else if (resp.Command == 'J')
				{
					return new ShutdownData(true);
				}
				else if (resp.Command == 'j')
				{
					return new ShutdownData(false);
				}
				else if (resp.Command != 'B') throw new ProXProtocolException('B', resp);

				DateTime serverTime = DbUtil.ParseDate(args[0]);
				// Positive when the server clock is ahead: server 10:00:05 against local 10:00:00
				// gives +5 seconds.
				_serverTimeLag = serverTime.Subtract(DateTime.Now);
				_department = department;
				_userId = name;
				// The role changes only when the reply carries a second string, which must name a
				// UserRole member or Enum.Parse throws.
				if (args.Length > 1) {
					_role = (UserRole)Enum.Parse(typeof(UserRole), args[1]);
				}
				return null;
			}
		}

		/// <summary>
		/// Same exchange as Login, with client type 'D' and fields name, department, version,
		/// domain and password, without customer or group.
		/// </summary>
		public virtual ILoginResponse LdapLogin(string name, string department, string password, string domain, string version)
		{
			lock(this)
			{
				StringBuilder sb = new StringBuilder(name);
				sb.Append('\0').Append(department);
				sb.Append('\0').Append(version);
				sb.Append('\0').Append(domain);
				sb.Append('\0').Append(Authenticator.EncodePassword(password));
				byte[] ids = Encoding.UTF8.GetBytes(sb.ToString());
					
				byte[] data = new byte[ids.Length + 2];
				data[0] = Packet.ProtocolVersion;
				data[1] = (byte)'D';
				ids.CopyTo(data, 2);
	
				Packet req = new Packet('L', data);
				Write(req);
		
				Packet resp = Read();
				string[] args = resp.GetStrings();
				if (resp.Command == '^') 
				{
					return new RedirectData(args[0], args[1], args[2], args[3]);
				}
				else if (resp.Command == '*')
				{
					return new NackData(args[0]);
				}
				else if (resp.Command == 'J')
				{
					return new ShutdownData(true);
				}
				else if (resp.Command == 'j')
				{
					return new ShutdownData(false);
				}
				else if (resp.Command != 'B') throw new ProXProtocolException('B', resp);

				DateTime serverTime = DbUtil.ParseDate(args[0]);
				_serverTimeLag = serverTime.Subtract(DateTime.Now);
				_department = department;
				_userId = name;
				if (args.Length > 1) {
					_role = (UserRole)Enum.Parse(typeof(UserRole), args[1]);
				}
				return null;
			}
		}

		public virtual void SwitchUserRole(UserRole newRole, string password)
		{
			lock(this)
			{
				byte[] type = Encoding.UTF8.GetBytes(newRole.ToString());
				byte[] pwd = Encoding.UTF8.GetBytes(Authenticator.EncodePassword(password));
				// The payload is the role name, a NUL byte, then the encoded password.
				byte[] data = new byte[type.Length + pwd.Length + 1];
				type.CopyTo(data, 0);
				data[type.Length] = 0;
				pwd.CopyTo(data, type.Length + 1);
				Write(new Packet('s', data));
				WaitACK();
				// The role changes locally only after the server acknowledges.
				_role = newRole;
			}
		}

		/// <summary>
		/// Sends user, NUL, department with command '$'; the first string of the 'B' reply becomes
		/// the new role.
		/// </summary>
		public virtual void SwitchUser(string newUser, string newDepartment)
		{
			lock(this)
			{
				byte[] userId = Encoding.UTF8.GetBytes(newUser);
				byte[] dept = Encoding.UTF8.GetBytes(newDepartment);
				byte[] data = new byte[userId.Length + dept.Length + 1];
				userId.CopyTo(data, 0);
				data[userId.Length] = 0;
				dept.CopyTo(data, userId.Length + 1);

				Write(new Packet('$', data));
				Packet p = Read();
				if (p.Command != 'B') throw new ProXProtocolException('B', p);

				_userId = newUser;
				_department = newDepartment;
				_role = (UserRole)Enum.Parse(typeof(UserRole), p.GetStrings()[0]);
			}
		}

		public string UserId
		{
			get { return _userId; }
		}
		public string DepartmentId
		{
			get { return _department; }
		}
		public UserRole Role
		{
			get { return _role; }
		}

		/// <summary>
		/// The lock is taken only if it is free at once, so callers never block behind a Read or
		/// Write; when it is busy, the current time is returned.
		/// </summary>
		public DateTime LastActivityTime
		{
			get
			{
				if (Monitor.TryEnter(_semaphore))
				{
					DateTime ret = _lastActivityTime;
					Monitor.Exit(_semaphore);
					return ret;
				}
				return DateTime.Now;
			}
		}
		/// <summary>
		/// Returns null when the lock is busy; the other Last* properties do the same.
		/// </summary>
		public DateTime? LastReadTime
		{
			get
			{
				if (Monitor.TryEnter(_semaphore))
				{
					DateTime ret = _lastReadTime;
					Monitor.Exit(_semaphore);
					return ret;
				}
				return null;
			}
		}
		public Packet LastReadPacket
		{
			get
			{
				if (Monitor.TryEnter(_semaphore))
				{
					Packet p=_lastReadPacket;
					Monitor.Exit(_semaphore);
					return p;
				}
				return null;
			}
		}

		public DateTime? LastWriteTime
		{
			get
			{
				if (Monitor.TryEnter(_semaphore))
				{
					DateTime ret = _lastWriteTime;
					Monitor.Exit(_semaphore);
					return ret;
				}
				return null;
			}
		}
		public Packet LastWrittenPacket
		{
			get
			{
				if (Monitor.TryEnter(_semaphore))
				{
					Packet p=_lastWrittenPacket;
					Monitor.Exit(_semaphore);
					return p;
				}
				return null;
			}
		}


		public TimeSpan ServerTimeLag
		{
			get
			{
				return _serverTimeLag;
			}
		}

		/// <summary>
		/// The reply holds a message, an exception type name and a third text, all copied into the
		/// message. A name resolving to a concrete Exception subtype is created through its string
		/// constructor; otherwise, or when that constructor is missing (ci is null and Invoke
		/// throws), a plain Exception is used.
		/// </summary>
		private Exception BuildException(Packet p)
		{
			string[] args = p.GetStrings();
			StringBuilder sb = new StringBuilder(args[0]);
			sb.Append("\n\n[Original Exception Begin]\n\n");
			sb.Append(args[1]);
			sb.Append("\n\n");
			sb.Append(args[2]);
			sb.Append("\n\n[Original Exception End]\n\n");

			Exception ex;
			try
			{
				Type type = Type.GetType(args[1]);
				if (type == null || type.IsAbstract || !typeof(Exception).IsAssignableFrom(type))
				{
					ex = new Exception(sb.ToString());
				}
				else
				{
					ConstructorInfo ci = type.GetConstructor(new Type[]{typeof(string)});
					ex = (Exception)ci.Invoke(new Object[]{sb.ToString()});
				}
			}
			catch(Exception)
			{
				ex = new Exception(sb.ToString());
			}
			return ex;
		}

	} // End of class

} // End of namespace
