// Stand-in for the monitoring server: one console connection. Answers each packet the client
// side of the project sends (login, queries, alarm clearing, trend statistics, mail, files,
// template removal, extension bundles) with the reply it waits for.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Alarm;
using MeldeTo.ProX.Common.Db.Template;
using MeldeTo.ProX.Common.Db.Trend;
using MeldeTo.ProX.Common.Db.User;

namespace ProXServer
{
	internal class Session
	{
		private static int _mailCount = 0;

		private Server _server;
		private SqliteDataStorage _db;
		private ProXNetworkStream _stream;
		private string _userId;
		private string _departmentId;
		private UserRole _role = UserRole.Unknown;

		public Session(Server server, Socket socket)
		{
			_server = server;
			_db = server.Storage;
			_stream = new ProXNetworkStream(socket);
		}

		public void Close()
		{
			_stream.Dispose();
		}

		public void Run()
		{
			try
			{
				while (true)
				{
					Packet p;
					try
					{
						p = _stream.Read();
					}
					catch (Exception)
					{
						return;
					}
					if (p.Command == 'X') return;
					try
					{
						if (p.Command != 'L' && p.Command != '.' && _userId == null)
							throw new ProXProtocolException("Not logged in");
						Answer(p);
					}
					catch (Exception e)
					{
						_stream.WriteError(e);
						if (_userId == null) return;
					}
				}
			}
			catch (Exception)
			{
				// the connection went away while answering
			}
			finally
			{
				_stream.Dispose();
				_server.Ended(this);
			}
		}

		private void Answer(Packet p)
		{
			switch (p.Command)
			{
				case '.':
					break;
				case 'L':
					Login(p);
					break;
				case 's':
					SwitchUserRole(p.GetStrings());
					break;
				case '$':
					SwitchUser(p.GetStrings());
					break;
				case 'q':
				case 'Y':
					Reply(_db.ExecuteQuery(p.GetQuery()));
					break;
				case 'y':
					Reply(_db.ExecuteCommand(p.GetQuery()));
					break;
				case 'S':
					// a user clearing an alarm does not make the client look alive
					UpdateAlarmStatus clear = new UpdateAlarmStatus();
					clear.StatusData = new StatusData(p);
					clear.TouchUpdateTime = false;
					_db.ExecuteQuery(clear);
					_stream.WriteACK();
					break;
				case 'o':
					p.Inflate();
					_stream.Write(OverallValue(p.GetStrings()).ToPacket());
					break;
				case '@':
					Mail(p.GetStrings());
					_stream.WriteACK();
					break;
				case '>':
					string path = FilePath(p.GetStrings());
					Packet content = _stream.Read();
					if (content.Command != 'B') throw new ProXProtocolException('B', content);
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllBytes(path, content.Data);
					_stream.WriteACK();
					break;
				case '<':
					path = FilePath(p.GetStrings());
					if (File.Exists(path)) _stream.Write(new Packet(File.ReadAllBytes(path)));
					else _stream.WriteACK();
					break;
				case '-':
					path = FilePath(p.GetStrings());
					if (File.Exists(path)) File.Delete(path);
					_stream.WriteACK();
					break;
				case 'e':
					string[] args = p.GetStrings();
					RemoveTemplate remove = new RemoveTemplate();
					remove.TemplateId = args[0];
					remove.DepartmentId = args[1];
					remove.NewTemplateId = args[2];
					_db.ExecuteQuery(remove);
					_stream.WriteACK();
					break;
				case '|':
					BundleData bundle = new BundleData(new MemoryStream(p.Data));
					path = Path.Combine(Path.Combine(_server.FilesDirectory, "_BUNDLES"), bundle.BundleType + ".zip");
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllBytes(path, p.Data);
					_stream.Write(new Packet('B', new string[] { bundle.BundleType, bundle.Version }));
					break;
				default:
					throw new ProXProtocolException("Unexpected packet: " + p.Command);
			}
		}

		private void Reply(DataSet ds)
		{
			_stream.Write(new Packet(ds == null ? new DataSet() : ds));
		}

		#region Identity
		/// <summary>
		/// 'L': version, client type, then name, department, customer, version, group and the
		/// encoded password, or for an LDAP ('D') login name, department, version, domain and the
		/// password. An LDAP login without a password is the re-login of a session already logged
		/// in.
		/// </summary>
		private void Login(Packet p)
		{
			bool ldap = p.Data[1] == (byte)ClientType.UserLDAP;
			string[] args = Encoding.UTF8.GetString(p.Data, 2, p.Data.Length - 2).Split('\0');
			string password = args[ldap ? 4 : 5];
			UserData user = GetUser(args[0], args[1]);
			bool relogin = ldap && _userId != null && password.Equals(Authenticator.EncodePassword("<unknown>"));
			if (user == null || !user.Enabled || !(relogin || password.Equals(Authenticator.EncodePassword(user.Password))))
				throw new UnauthorizedAccessException("Login refused for " + args[0] + " in " + args[1]);

			_userId = user.UserId;
			_departmentId = user.Department;
			_role = user.Role;
			_stream.Write(new Packet('B', new string[] { DbUtil.Encode(DateTime.Now), _role.ToString() }));
		}

		/// <summary>
		/// 's': the administrator roles take the password set for them (SetSuperUserPassword,
		/// SetDepartmentPassword), any other role the user's own.
		/// </summary>
		private void SwitchUserRole(string[] args)
		{
			UserRole role = (UserRole)Enum.Parse(typeof(UserRole), args[0]);
			string stored;
			if (role == UserRole.SuperUser)
				stored = AdminPassword("SELECT pwd FROM pxc_su_pwd", null);
			else if (role == UserRole.DepartmentManager)
				stored = AdminPassword("SELECT pwd FROM pxc_su_dept_pwd WHERE departmentid=@departmentid", _departmentId);
			else
				stored = GetUser(_userId, _departmentId).Password;
			if (stored == null || !args[1].Equals(Authenticator.EncodePassword(stored)))
				throw new UnauthorizedAccessException("Wrong password for role " + role);
			_role = role;
			_stream.WriteACK();
		}

		/// <summary>
		/// '$': a super user becomes any user, a department manager any user of the department.
		/// </summary>
		private void SwitchUser(string[] args)
		{
			UserData user = GetUser(args[0], args[1]);
			if (user == null)
				throw new ArgumentException("Unknown user " + args[0] + " in " + args[1]);
			if (_role != UserRole.SuperUser && !(_role == UserRole.DepartmentManager && _departmentId.Equals(user.Department)))
				throw new UnauthorizedAccessException("You do not have the necessary access rights to perform this operation.");
			_userId = user.UserId;
			_departmentId = user.Department;
			_role = user.Role;
			_stream.Write(new Packet('B', _role.ToString()));
		}

		private UserData GetUser(string userId, string departmentId)
		{
			GetUser query = new GetUser();
			query.UserId = userId;
			query.DepartmentId = departmentId;
			UserData[] users = UserData.GetUserData(_db.ExecuteQuery(query));
			return users.Length == 0 ? null : users[0];
		}

		/// <summary>
		/// The password kept in a record that ProXLicense.Encode wrote: Base64 of the encoded
		/// "name\0value\0..." entries, the password under "pwd" as DbUtil.Encode gave it.
		/// </summary>
		private string AdminPassword(string sql, string departmentId)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = departmentId;
			DataTable rows;
			StorageTransaction transaction = _db.BeginTransaction();
			try
			{
				rows = _db.ExecuteQuery(sql, DataSources.Configuration, transaction, "pwd", args).Tables[0];
				_db.Commit(transaction);
			}
			catch
			{
				_db.Rollback(transaction);
				throw;
			}
			if (rows.Rows.Count == 0) return null;
			byte[] data = Convert.FromBase64String(DbUtil.Parse(rows.Rows[0]["pwd"]));
			Authenticator.EncodePacket(data, 0, data.Length);
			string[] entries = Encoding.UTF8.GetString(data).Split('\0');
			for (int i = 0; i + 1 < entries.Length; i += 2)
			{
				if (entries[i].Equals("pwd")) return entries[i + 1].Replace("''", "'");
			}
			return null;
		}
		#endregion

		/// <summary>
		/// 'o': subsystem type name, subsystem name, department, begin, end and the clients (none
		/// for all). The statistics join the average of each stored historical sample, weighted by
		/// its count, with the extremes of their minimum and maximum.
		/// </summary>
		private TrendedData OverallValue(string[] args)
		{
			SubsystemType type = (SubsystemType)Enum.Parse(typeof(SubsystemType), args[0]);
			GetHistoricalTrend query = new GetHistoricalTrend();
			query.DepartmentId = args[2];
			query.BeginTime = DbUtil.ParseDate(args[3]);
			DateTime end = DbUtil.ParseDate(args[4]);
			query.EndTime = end.Equals(DbUtil.NOT_SET) ? DateTime.MaxValue : end;
			if (args.Length > 5)
			{
				string[] clients = new string[args.Length - 5];
				Array.Copy(args, 5, clients, 0, clients.Length);
				query.ClientIds = clients;
			}
			TrendedData result = new TrendedData();
			foreach (TrendData trend in TrendData.GetHistoricalTrendData(_db.ExecuteQuery(query)))
			{
				try
				{
					double min = double.Parse(trend.GetCustomMin(type, args[1]), System.Globalization.NumberFormatInfo.InvariantInfo);
					double max = double.Parse(trend.GetCustomMax(type, args[1]), System.Globalization.NumberFormatInfo.InvariantInfo);
					result.AddSample(double.Parse(trend.GetCustomAverage(type, args[1]), System.Globalization.NumberFormatInfo.InvariantInfo),
						int.Parse(trend.GetCustomCount(type, args[1]), System.Globalization.NumberFormatInfo.InvariantInfo));
					if (result.Max < max) result.Max = max;
					if (result.Min > min) result.Min = min;
				}
				catch (Exception)
				{
					// no such subsystem, or a sample without statistics
				}
			}
			return result;
		}

		/// <summary>
		/// '@': from, to, cc, bcc, subject, body, html; kept as a message file under mail.
		/// </summary>
		private void Mail(string[] args)
		{
			string dir = Path.Combine(_server.FilesDirectory, "mail");
			Directory.CreateDirectory(dir);
			StringBuilder sb = new StringBuilder();
			sb.Append("From: ").Append(args[0]).Append("\r\n");
			sb.Append("To: ").Append(args[1]).Append("\r\n");
			if (args[2].Length > 0) sb.Append("Cc: ").Append(args[2]).Append("\r\n");
			if (args[3].Length > 0) sb.Append("Bcc: ").Append(args[3]).Append("\r\n");
			sb.Append("Subject: ").Append(args[4]).Append("\r\n");
			sb.Append("Date: ").Append(DateTime.Now.ToString("r")).Append("\r\n");
			sb.Append("Content-Type: ").Append(DbUtil.ParseBool(args[6]) ? "text/html" : "text/plain").Append("; charset=utf-8\r\n\r\n");
			sb.Append(args[5]);
			string name = DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + Interlocked.Increment(ref _mailCount) + ".eml";
			File.WriteAllText(Path.Combine(dir, name), sb.ToString());
		}

		/// <summary>
		/// The file of a "department\0name" key (names use '\' between folders), kept inside the
		/// department's folder.
		/// </summary>
		private string FilePath(string[] key)
		{
			string root = Path.GetFullPath(Path.Combine(_server.FilesDirectory, key[0]));
			string path = Path.GetFullPath(Path.Combine(root, key[1].Replace('\\', '/').TrimStart('/')));
			if (!path.StartsWith(root + Path.DirectorySeparatorChar))
				throw new ArgumentException("Bad file name: " + key[1]);
			return path;
		}
	}
}
