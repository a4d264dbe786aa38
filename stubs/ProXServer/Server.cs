// Stand-in for the monitoring server: accepts the console's connections on the loopback
// interface and answers them with the project's own protocol and query code.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ProXServer
{
	public class Server : IDisposable
	{
		private SqliteDataStorage _db;
		private string _filesDir;
		private TcpListener _listener;
		private ArrayList _sessions = new ArrayList();

		public Server(SqliteDataStorage db, string filesDir)
		{
			_db = db;
			_filesDir = filesDir;
		}

		public SqliteDataStorage Storage
		{
			get { return _db; }
		}

		public string FilesDirectory
		{
			get { return _filesDir; }
		}

		/// <summary>
		/// Listens on 127.0.0.1 (port 0 takes a free one) and returns the port.
		/// </summary>
		public int Start(int port)
		{
			_listener = new TcpListener(IPAddress.Loopback, port);
			_listener.Start();
			Thread t = new Thread(new ThreadStart(Accept));
			t.Name = "ProXServer accept";
			t.IsBackground = true;
			t.Start();
			return ((IPEndPoint)_listener.LocalEndpoint).Port;
		}

		private void Accept()
		{
			while (true)
			{
				Socket socket;
				try
				{
					socket = _listener.AcceptSocket();
				}
				catch (Exception)
				{
					return;
				}
				Session session = new Session(this, socket);
				lock (_sessions)
				{
					_sessions.Add(session);
				}
				Thread t = new Thread(new ThreadStart(session.Run));
				t.Name = "ProXServer session " + socket.RemoteEndPoint;
				t.IsBackground = true;
				t.Start();
			}
		}

		internal void Ended(Session session)
		{
			lock (_sessions)
			{
				_sessions.Remove(session);
			}
		}

		public void Dispose()
		{
			if (_listener != null) _listener.Stop();
			lock (_sessions)
			{
				foreach (Session session in _sessions.ToArray())
				{
					session.Close();
				}
			}
		}
	}
}
