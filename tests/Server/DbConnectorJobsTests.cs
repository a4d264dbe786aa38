/*
 * Runs the DbConnector jobs end to end through TestConnector sessions opened on a shared
 * ServerFixture. Each test logs in as the administrator or a regular user and checks each job's
 * return value and what a later read gives back. Records are seeded with ServerFixture.Load as
 * pipe-separated lines before a session opens. xUnit gives the class one fixture for all its
 * tests, so users, passwords, parameters and loaded data persist between tests, and each test
 * seeds client ids no other test here uses. Boolean jobs are asserted with ErrorText as the
 * failure message, and most tests end by checking that ErrorText is empty.
 */
using System;
using System.Collections;
using System.IO;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db;
using Xunit;

namespace Tests.Server
{
	/// <summary>
	/// The DbConnector jobs against the server stand-in, each asserting on what came back.
	/// </summary>
	public class DbConnectorJobsTests : IClassFixture<ServerFixture>
	{
		/// <summary>
		/// One fixture instance for the whole class, passed in by xUnit; every test connects
		/// through it.
		/// </summary>
		private ServerFixture _server;

		public DbConnectorJobsTests(ServerFixture server)
		{
			_server = server;
		}

		[Fact]
		public void LoginGivesRoleAndAWrongPasswordIsRefused()
		{
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				Assert.True(admin.Connected);
				Assert.Equal(UserRole.SuperUser, admin.Role);
				Assert.Equal("D1", admin.DepartmentId);
			}
			// A bad password makes Connect throw; any exception type is accepted.
			Assert.ThrowsAny<Exception>(delegate { _server.Connect("admin", "wrong"); });

			using (TestConnector bob = _server.Connect("bob", "pw"))
			{
				Assert.Equal(UserRole.RegularUser, bob.Role);
				// The switch is refused while department D1 has no department password yet.
				Assert.False(bob.SwitchUserRole(UserRole.DepartmentManager, "deptpw"));
				// A second session opens alongside the first, so the administrator sets the
				// password while the regular user stays logged in.
				using (TestConnector admin = _server.Connect("admin", "secret"))
				{
					Assert.True(admin.SetDepartmentPassword("D1", "deptpw"), admin.ErrorText);
				}
				// Once it is set, only the matching department password grants the manager role,
				// and Role changes within the same session.
				Assert.False(bob.SwitchUserRole(UserRole.DepartmentManager, "other"));
				Assert.True(bob.SwitchUserRole(UserRole.DepartmentManager, "deptpw"), bob.ErrorText);
				Assert.Equal(UserRole.DepartmentManager, bob.Role);
			}
		}

		[Fact]
		public void UsersAreAddedChangedAndRemoved()
		{
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				Assert.True(admin.AddUser(new UserData("carol", "D1", "one", UserRole.RegularUser, ClientType.UserGUI)), admin.ErrorText);
				// Ids returns an ArrayList; ToArray gives object[], and Contains compares with
				// Equals, which matches strings by value.
				Assert.Contains("carol", Ids(admin.GetUsers()).ToArray());
				using (TestConnector carol = _server.Connect("carol", "one"))
				{
					Assert.True(carol.ChangePassword("two"), carol.ErrorText);
				}
				// Connect throws on a wrong password, so this login proves the change took; the
				// session is closed at once.
				_server.Connect("carol", "two").Dispose();
				Assert.True(admin.RemoveUser("carol", "D1"), admin.ErrorText);
				Assert.DoesNotContain("carol", Ids(admin.GetUsers()).ToArray());
				Assert.Equal("", admin.ErrorText);
			}
		}

		private static ArrayList Ids(UserData[] users)
		{
			ArrayList ids = new ArrayList();
			foreach (UserData user in users) ids.Add(user.UserId);
			return ids;
		}

		[Fact]
		public void SystemAndDepartmentParametersAreStored()
		{
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				admin.SetServerUtcOffset(TimeSpan.FromHours(2));
				admin.SetDepartmentUtcOffset(TimeSpan.FromHours(-5));
			}
			// A fresh session as a different user reads the offsets, so they were stored by the
			// server rather than kept in the administrator's session.
			using (TestConnector bob = _server.Connect("bob", "pw"))
			{
				Assert.Equal(TimeSpan.FromHours(2), bob.GetServerUtcOffset());
				Assert.Equal(TimeSpan.FromHours(-5), bob.GetDepartmentUtcOffset());
				// Server offset minus department offset: 2 - (-5) = 7 hours.
				Assert.Equal(TimeSpan.FromHours(7), bob.DepartmentToServerTimeOffset);
			}
		}

		[Fact]
		public void GridShowsLoadedClientsAndTheirAlarms()
		{
			// Two clients of D1, and only the first is given an alarm record.
			_server.Load("C|grid1|D1||Customer=Acme|Computer=PC-1");
			_server.Load("C|grid2|D1||Customer=Beta");
			_server.Load("A|grid1|D1|T1|0|C|cpu0|u97||");
			using (TestConnector bob = _server.Connect("bob", "pw"))
			{
				// Rows come back as string arrays in the order of the requested columns, so index
				// 0 is the client id used as the key.
				string[][] rows = bob.GetGridData(new string[] { DbConnector.ClientIdColumn, DbConnector.CustomerColumn, DbConnector.CpuAlarmIndicatorColumn });
				Hashtable byId = new Hashtable();
				foreach (string[] row in rows) byId[row[0]] = row;
				Assert.Equal("Acme", ((string[])byId["grid1"])[1]);
				Assert.Equal("Beta", ((string[])byId["grid2"])[1]);
				// The alarm indicator must differ between the client with an alarm and the one
				// without; neither value is pinned down.
				Assert.NotEqual(((string[])byId["grid2"])[2], ((string[])byId["grid1"])[2]);
				Assert.True(bob.GetNumClientsWithAlarms() >= 1);
				Assert.Equal("", bob.ErrorText);
			}
		}

		[Fact]
		public void AlarmsAreReadAssignedDeferredAndCleared()
		{
			_server.Load("C|alarm1|D1|");
			_server.Load("A|alarm1|D1|T7|0|C|cpu0|u99||M|mem||");
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				// Find picks this test's client out of whatever the call returns, or null if it is
				// absent.
				AlarmData alarm = Find(admin.GetAlarm(DbUtil.NOT_SET, true, null, null), "alarm1");
				// The loaded alarm record carries two subsystem entries, and both come back.
				Assert.Equal(2, alarm.SubsystemData.Length);
				Assert.False(alarm.IsCleared);

				Assert.True(admin.AssignAlarm("bob", alarm), admin.ErrorText);
				// Re-reading by AlarmId shows the assignment was stored, not just set on the local
				// object.
				Assert.Equal("bob", admin.GetAlarm(alarm.AlarmId).AssignedUserId);

				Assert.True(admin.DeferAlarm("alarm1", DateTime.Now.AddHours(1), "maintenance"), admin.ErrorText);
				bool deferred = false;
				foreach (DeferredAlarm d in admin.GetDeferredAlarms()) deferred |= d.ClientId == "alarm1" && d.Reason == "maintenance";
				Assert.True(deferred);

				Assert.True(admin.ClearAlarm(alarm), admin.ErrorText);
				admin.FlushCaches();
				// After clearing and flushing the caches, the alarm read by id reports cleared and
				// no longer appears in the list below.
				Assert.True(admin.GetAlarm(alarm.AlarmId).IsCleared);
				Assert.Null(Find(admin.GetAlarm(DbUtil.NOT_SET, true, null, null), "alarm1"));
				Assert.Equal("", admin.ErrorText);
			}
		}

		[Fact]
		public void ClearingByDeviceEndsEveryAlarmOfTheClient()
		{
			_server.Load("C|clear1|D1|");
			_server.Load("A|clear1|D1|T1|0|C|cpu0||");
			_server.Load("A|clear1|D1|T2|0|D|c:||");
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				// SubsystemType.Any selects all of the client's alarms, here two on different
				// subsystems, so none is listed afterwards.
				Assert.True(admin.ClearSelectedAlarmsByDevice(new string[] { "clear1" }, new SubsystemType[] { SubsystemType.Any }), admin.ErrorText);
				admin.FlushCaches();
				Assert.Null(Find(admin.GetAlarm(DbUtil.NOT_SET, true, null, null), "clear1"));
			}
		}

		[Fact]
		public void BlackoutsAreSavedAppliedAndRemoved()
		{
			_server.Load("C|black1|D1|");
			_server.Load("A|black1|D1|T1|0|C|cpu0||");
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				BlackoutData rule = new BlackoutData("black1", "D1", SubsystemType.CPU, "cpu0", "", SubsystemDetail.Any, "", "", false,
					DateTime.Now, DateTime.Now.DayOfWeek, 600, 600, Period.Daily);
				Assert.True(admin.SaveBlackout(rule), admin.ErrorText);
				BlackoutData stored = null;
				// The last stored rule for this client wins; if none is found, stored stays null
				// and the next line throws.
				foreach (BlackoutData b in admin.GetBlackouts()) if (b.ClientId == "black1") stored = b;
				Assert.Equal("cpu0", stored.Object);
				Assert.Equal(600, stored.Before);

				AlarmData alarm = Find(admin.GetAlarm(DbUtil.NOT_SET, true, null, null), "black1");
				// Marks the loaded alarm itself as blacked out, apart from saving the rule.
				Assert.True(admin.SetBlackedOut(alarm, true), admin.ErrorText);
				Assert.True(admin.GetAlarm(alarm.AlarmId).IsBlackedOut);

				Assert.True(admin.RemoveBlackout(stored), admin.ErrorText);
				foreach (BlackoutData b in admin.GetBlackouts()) Assert.NotEqual("black1", b.ClientId);
				Assert.Equal("", admin.ErrorText);
			}
		}

		[Fact]
		public void ExtensionsAreRegisteredEnabledAndUnregistered()
		{
			// The definition goes into the fixture's directory and declares extension DSK with
			// block q and one column, len, labelled Queue length.
			string def = Path.Combine(_server.Dir, "disk.ini");
			File.WriteAllText(def, "[Extension]\r\nID=DSK\r\nDescription=Disk queue\r\nVersion=2\r\nBlocks=q\r\n" +
				"[Block q]\r\nDescription=Queue\r\nColumns=len\r\n[Column q.len]\r\nLabel=Queue length\r\nAlarm=1\r\nTrend=1\r\nMetadata=0\r\nFilter=0\r\n");
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				// Registering only makes DSK available; enabling is a separate step, and the
				// column labels come from the file's Column section.
				admin.RegisterExtensionFromFile(def);
				Assert.Contains("DSK", ExtensionIds(admin.GetAvailableExtensions()));
				Assert.True(admin.EnableExtension("DSK"), admin.ErrorText);
				Assert.Contains("DSK", ExtensionIds(admin.GetEnabledExtensions()));
				ColumnData[] columns = admin.GetExtensionColumns("DSK");
				Assert.Equal("Queue length", columns[0].Label);

				// Disabling removes it from the enabled list, but it stays available until it is
				// unregistered.
				Assert.True(admin.DisableExtension("DSK"), admin.ErrorText);
				Assert.DoesNotContain("DSK", ExtensionIds(admin.GetEnabledExtensions()));
				Assert.True(admin.UnregisterExtension("DSK"), admin.ErrorText);
				Assert.DoesNotContain("DSK", ExtensionIds(admin.GetAvailableExtensions()));
				Assert.Equal("", admin.ErrorText);
			}
		}

		private static string[] ExtensionIds(ExtensionData[] extensions)
		{
			string[] ids = new string[extensions.Length];
			for (int i = 0; i < ids.Length; i++) ids[i] = extensions[i].ExtensionId;
			return ids;
		}

		[Fact]
		public void ResponsePoliciesKeepTheirScopes()
		{
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				// One policy for the CPU subsystem at large, and one for client pc9 that is then
				// updated; the two are stored apart.
				Assert.True(admin.AddResponsePolicy("CPU", "Check the processes"), admin.ErrorText);
				Assert.True(admin.AddResponsePolicyForClient("CPU", "pc9", "Reboot pc9"), admin.ErrorText);
				Assert.True(admin.UpdateResponsePolicyForClient("CPU", "pc9", "Call the owner"), admin.ErrorText);
				Assert.Equal("Check the processes", admin.GetResponsePolicy("CPU"));
				Assert.Equal("Call the owner", admin.GetResponsePolicyForClient("CPU", "pc9"));
				// Removing the general policy leaves the client policy in place.
				Assert.True(admin.RemoveResponsePolicy("CPU"), admin.ErrorText);
				Assert.Equal("Call the owner", admin.GetResponsePolicyForClient("CPU", "pc9"));
				Assert.Equal("", admin.ErrorText);
			}
		}

		[Fact]
		public void TrendsLogsAndOverallValuesComeFromLoadedSamples()
		{
			_server.Load("C|trend1|D1|");
			// Both trend samples fall within the last minute, inside every window queried below.
			string now = DbUtil.Encode(DateTime.Now.AddMinutes(-1));
			_server.Load("T|trend1|D1|" + now + "|C|cpu0|04|210|390|450||");
			_server.Load("T|trend1|D1|" + DbUtil.Encode(DateTime.Now) + "|C|cpu0|04|220|370|430||");
			_server.Load("G|trend1|D1|" + now + "|l|System|?Event|disk full||");
			using (TestConnector bob = _server.Connect("bob", "pw"))
			{
				TrendData live = bob.GetTrend(new string[] { "trend1" })[0];
				Assert.NotNull(live.GetSubsystem(SubsystemType.CPU, "cpu0"));
				Assert.Equal(2, bob.GetHistoricalTrend(DateTime.Now.AddHours(-1), DateTime.Now.AddMinutes(1), "trend1").Count);

				TrendedData overall = bob.GetOverallValue(SubsystemType.CPU, "cpu0", new string[] { "trend1" }, DateTime.Now.AddHours(-1), DbUtil.NOT_SET);
				// The overall value gathers eight readings from the two samples; the expected
				// count, average, minimum and maximum are set by the loaded values.
				Assert.Equal(8, overall.Count);
				Assert.Equal(40, overall.Average, 3);
				Assert.Equal(10, overall.Min);
				Assert.Equal(90, overall.Max);

				LogData[] logs = bob.GetLogData("trend1", "System", DateTime.Now.AddHours(-1), DateTime.Now.AddMinutes(1));
				// The log subsystem is looked up by casting the character 'l' to SubsystemType,
				// the same letter the log record was loaded with.
				Assert.Equal("disk full", logs[0].GetData((SubsystemType)'l', "System", "Event"));
				Assert.Equal("", bob.ErrorText);
			}
		}

		[Fact]
		public void ProfilesBecomeGoldenServers()
		{
			_server.Load("C|prof1|D1|");
			_server.Load("F|prof1|D1||" + DbUtil.Encode(DateTime.Now) + "|A|Editor|v1.0||");
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				ProfileData profile = admin.GetProfile(new string[] { "prof1" })[0];
				Assert.NotNull(profile.GetSubsystem(SubsystemType.Application, "Editor"));

				// The golden server Gold is built from the prof1 profile and keeps both its source
				// client and the profile's Editor subsystem.
				Assert.True(admin.CreateGoldenServerData("prof1", "Gold", null), admin.ErrorText);
				Assert.Contains("Gold", admin.GetGoldenServerIds(null));
				GoldenServerData gold = admin.GetGoldenServerData("Gold");
				Assert.Equal("prof1", gold.CreatedFrom);
				Assert.NotNull(gold.GetSubsystem(SubsystemType.Application, "Editor"));
				Assert.True(admin.RemoveGoldenServerData("Gold"), admin.ErrorText);
				Assert.DoesNotContain("Gold", admin.GetGoldenServerIds(null));
				Assert.Equal("", admin.ErrorText);
			}
		}

		[Fact]
		public void WindowsUpdatePatchesAreListedAndApproved()
		{
			_server.Load("C|patch1|D1|");
			// Two tab-separated patches, KB1 and KB2, follow the client's fields.
			_server.Load("U|patch1|D1|Acme|||KB1\tSecurity fix\t1\t1\t4\tSecurity\t0|KB2\tDriver\t0\t0\t1\tDrivers\t2");
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				Assert.Equal(2, admin.GetWindowsUpdatePatches("D1", "Acme", "patch1", StatusType.All, false).Count);
				Assert.Equal("Security fix", admin.GetWindowsUpdatePatches("D1", "Acme", "patch1", StatusType.All, true)[0].Title);

				// After KB1 is approved, filtering by Approved lists it first, while the summary
				// still has two entries.
				admin.UpdateWindowsUpdatePatchStatus("D1", "Acme", "patch1", "KB1", StatusType.Approved);
				Assert.Equal("KB1", admin.GetWindowsUpdatePatches("D1", "Acme", "patch1", StatusType.Approved, false)[0].Guid);
				Assert.Equal(2, admin.GetWindowsUpdatePatchesSummary("D1", "Acme", "patch1").Count);
				Assert.Equal("", admin.ErrorText);
			}
		}

		[Fact]
		public void FilesAndLogoAreKeptPerDepartment()
		{
			using (TestConnector admin = _server.Connect("admin", "secret"))
			{
				// Files are keyed by backslash paths: bytes come back as stored, and a removed
				// file reads as null.
				admin.PutFile("\\reports\\a.txt", new byte[] { 1, 2, 3 });
				Assert.Equal(new byte[] { 1, 2, 3 }, admin.GetFile("\\reports\\a.txt"));
				admin.RemoveFile("\\reports\\a.txt");
				Assert.Null(admin.GetFile("\\reports\\a.txt"));

				// The logo comes back as an image of the same width; after ClearLogo none is
				// returned.
				admin.PutLogo(new System.Drawing.Bitmap(4, 3));
				Assert.Equal(4, admin.GetLogo().Width);
				admin.ClearLogo();
				Assert.Null(admin.GetLogo());
				Assert.Equal("", admin.ErrorText);
			}
		}

		/// <summary>
		/// The client's first alarm in list order, or null, which some tests assert to show the
		/// client has no listed alarm.
		/// </summary>
		private static AlarmData Find(AlarmData[] alarms, string clientId)
		{
			foreach (AlarmData alarm in alarms)
			{
				if (alarm.ClientId == clientId) return alarm;
			}
			return null;
		}
	}
}
