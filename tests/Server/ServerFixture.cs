using System;
using System.Collections;
using System.IO;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.Db.User;
using MeldeTo.ProX.ProXiViewer;
using ProXServer;

namespace Tests.Server
{
	/// <summary>
	/// The viewer's connector with its error box replaced by a list of the errors (no dialog
	/// blocks a test).
	/// </summary>
	public class TestConnector : ProXiConnector
	{
		public ArrayList Errors = new ArrayList();

		public TestConnector(string configurationPath) : base(null, new ProXiViewerConfiguration(configurationPath))
		{
		}

		public override void ShowError(string msg, Exception e)
		{
			Errors.Add(msg + (e == null ? "" : " " + e.Message));
		}

		public string ErrorText
		{
			get { return string.Join("; ", (string[])Errors.ToArray(typeof(string))); }
		}
	}

	/// <summary>
	/// The server stand-in on a free loopback port with a new database: departments D1 and D2, a
	/// super user "admin" (password "secret") and a regular user "bob" (password "pw") in D1.
	/// </summary>
	public class ServerFixture : IDisposable
	{
		public readonly string Dir = Path.Combine(Path.GetTempPath(), "proxserver-" + Guid.NewGuid().ToString("N"));
		public readonly SqliteDataStorage Db;
		public readonly ProXServer.Server Server;
		public readonly AgentLoader Loader;
		public readonly int Port;

		public ServerFixture()
		{
			Directory.CreateDirectory(Dir);
			Db = new SqliteDataStorage(Path.Combine(Dir, "prox.db"));
			foreach (string dept in new string[] { "D1", "D2" })
			{
				AddDepartment department = new AddDepartment();
				department.DepartmentId = dept;
				Db.ExecuteQuery(department);
			}
			AddUser user = new AddUser();
			user.UserData = new UserData("admin", "D1", "secret", UserRole.SuperUser, ClientType.UserGUI);
			Db.ExecuteQuery(user);
			user.UserData = new UserData("bob", "D1", "pw", UserRole.RegularUser, ClientType.UserGUI);
			Db.ExecuteQuery(user);
			Loader = new AgentLoader(Db);
			Server = new ProXServer.Server(Db, Path.Combine(Dir, "files"));
			Port = Server.Start(0);
		}

		public TestConnector Connect(string user, string password)
		{
			TestConnector connector = new TestConnector(Path.Combine(Dir, user + ".ini"));
			connector.Connect("127.0.0.1", Port, user, "D1", password);
			return connector;
		}

		/// <summary>
		/// Feeds one agent record, written as in a --load file.
		/// </summary>
		public void Load(string record)
		{
			Loader.Load(new Packet(record[0], record.Substring(2).Replace('|', '\0')));
		}

		public virtual void Dispose()
		{
			Server.Dispose();
			Db.Dispose();
			Directory.Delete(Dir, true);
		}
	}
}
