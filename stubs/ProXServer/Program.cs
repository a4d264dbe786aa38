// Stand-in for the monitoring server: command line of the stand-in.
using System;
using System.IO;
using System.Threading;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.Db.User;

namespace ProXServer
{
	public class Program
	{
		private const string Usage = "usage: ProXServer --db FILE [--files DIR] [--add-department ID] [--add-user ID DEPT PASSWORD ROLE] " +
			"[--load FILE] [--port N] [--http-port N] [--autotask FILE]";

		/// <summary>
		/// Prepares the database in the order of the options, then serves when a port is given.
		/// </summary>
		public static int Main(string[] args)
		{
			string db = null, files = "files";
			int port = -1, httpPort = -1;
			for (int i = 0; i < args.Length; i++)
			{
				if (args[i] == "--db") db = args[++i];
				else if (args[i] == "--files") files = args[++i];
			}
			if (db == null)
			{
				Console.Error.WriteLine(Usage);
				return 2;
			}

			SqliteDataStorage storage = new SqliteDataStorage(db);
			try
			{
				for (int i = 0; i < args.Length; i++)
				{
					switch (args[i])
					{
						case "--db":
						case "--files":
							i++;
							break;
						case "--port":
							port = int.Parse(args[++i]);
							break;
						case "--http-port":
							httpPort = int.Parse(args[++i]);
							break;
						case "--add-department":
							AddDepartment department = new AddDepartment();
							department.DepartmentId = args[++i];
							storage.ExecuteQuery(department);
							break;
						case "--add-user":
							AddUser user = new AddUser();
							user.UserData = new UserData(args[i + 1], args[i + 2], args[i + 3],
								(UserRole)Enum.Parse(typeof(UserRole), args[i + 4], true), ClientType.UserGUI);
							storage.ExecuteQuery(user);
							i += 4;
							break;
						case "--autotask":
							AutotaskService.DataFile = args[++i];
							break;
						case "--load":
							new AgentLoader(storage).LoadFile(args[++i]);
							break;
						default:
							Console.Error.WriteLine(Usage);
							return 2;
					}
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e.Message);
				return 1;
			}
			if (port < 0 && httpPort < 0) return 0;

			Directory.CreateDirectory(files);
			if (port >= 0) Console.WriteLine("listening on 127.0.0.1:" + new Server(storage, files).Start(port));
			if (httpPort >= 0)
			{
				new HttpHost(httpPort);
				Console.WriteLine("web services on http://127.0.0.1:" + httpPort + "/");
			}
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
