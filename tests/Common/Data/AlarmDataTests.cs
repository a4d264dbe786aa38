/*
 * Builds an in-memory data set shaped like the alarm query results and checks how AlarmData reads
 * it. The alarm's param text is split into two pieces stored out of order. Subsystem states come
 * from alarm_time rows, and diagnostics come back in an array aligned with the alarms.
 * BlackoutDataTests reuses AlarmSet for its alarm.
 */
using System;
using System.Collections;
using System.Data;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;
using Xunit;

namespace Tests.Common.Data
{
	public class AlarmDataTests
	{
		// A GetAlarm-shaped data set: alarm rows with their param text (cut in two pieces stored
		// out of order), subsystem states and diagnostic text, related as the queries relate them.
		internal static DataSet AlarmSet()
		{
			DataSet ds = new DataSet();
			DataTable alarm = ds.Tables.Add("alarm");
			// The creationtime values are year-to-second digit strings. The test expects
			// "20240101100000" to be read back as a DateTime at 10:00:00.
			foreach (string c in new string[] { "clientid", "departmentid", "creationtime", "tmstmp", "assignedusr", "assigneddep" })
				alarm.Columns.Add(c, typeof(string));
			alarm.Columns.Add("alarmid", typeof(int));
			alarm.Columns.Add("environmental", typeof(bool));
			DataTable param = ds.Tables.Add("alarm_param");
			DataTable diag = ds.Tables.Add("diagnostic");
			// alarm_param and diagnostic share one layout: alarmid, ppos (the piece's position)
			// and pvalue (the text).
			foreach (DataTable t in new DataTable[] { param, diag })
			{
				t.Columns.Add("alarmid", typeof(int));
				t.Columns.Add("ppos", typeof(int));
				t.Columns.Add("pvalue", typeof(string));
			}
			DataTable time = ds.Tables.Add("alarm_time");
			time.Columns.Add("alarmid", typeof(int));
			foreach (string c in new string[] { "subsystem", "subsystemid", "alroff" })
				time.Columns.Add(c, typeof(string));
			time.Columns.Add("blackedout", typeof(bool));

			// Alarm 9, assigned to bob, gets no param, time or diagnostic rows, so it is expected
			// to have no subsystems and to count as cleared.
			alarm.Rows.Add("pc1", "d1", "20240101100000", "ts1", "", "", 7, false);
			alarm.Rows.Add("pc2", "d1", "20240101110000", "ts2", "bob", "d1", 9, true);
			Hashtable cpu = new Hashtable();
			cpu[SubsystemField.CpuUtilization] = "97";
			Hashtable disk = new Hashtable();
			disk[SubsystemField.DiskPercent] = "99";
			// The param text is two subsystem packet strings joined together: overall CPU at 97
			// and disk C: at 99.
			string text = new SubsystemData(null, SubsystemType.CPU, SubsystemName.OverallCpu, cpu).ToPacketString()
				+ new SubsystemData(null, SubsystemType.Disk, "C:", disk).ToPacketString();
			// The text is cut at character 5 and the tail is added before the head, so reading
			// must order the pieces by ppos and not by row order.
			param.Rows.Add(7, 1, text.Substring(5));
			param.Rows.Add(7, 0, text.Substring(0, 5));
			// The subsystem column holds the SubsystemType as one character. The CPU row has an
			// empty alroff and is blacked out. The disk row's alroff is 10:30, 30 minutes after
			// the 10:00 creation time, which gives the expected Duration of 30 minutes.
			time.Rows.Add(7, "" + (char)SubsystemType.CPU, SubsystemName.OverallCpu, "", true);
			time.Rows.Add(7, "" + (char)SubsystemType.Disk, "C:", "20240101103000", false);
			Hashtable top = new Hashtable();
			top["app.exe"] = "88";
			diag.Rows.Add(7, 0, new SubsystemData(null, SubsystemType.Process, SubsystemName.TopCpu, top).ToPacketString());

			// The false argument creates no constraints, so alarmid needs no unique key in alarm
			// and an alarm with no child rows is allowed.
			ds.Relations.Add("AlarmParam", alarm.Columns["alarmid"], param.Columns["alarmid"], false);
			ds.Relations.Add("AlarmTime", alarm.Columns["alarmid"], time.Columns["alarmid"], false);
			ds.Relations.Add("AlarmDiag", alarm.Columns["alarmid"], diag.Columns["alarmid"], false);
			return ds;
		}

		[Fact]
		public void AlarmsAndDiagnosticsAreReadWithTheirSubsystems()
		{
			object[] read = AlarmData.GetAlarmAndDiagnosticData(AlarmSet(), true);
			// Slot 0 holds the alarms and slot 1 the diagnostics, index for index.
			AlarmData[] alarms = (AlarmData[])read[0];
			DiagnosticData[] diags = (DiagnosticData[])read[1];

			// Newest id first, and the diagnostics stay lined up with their alarms.
			Assert.Equal(new int[] { 9, 7 }, new int[] { alarms[0].AlarmId, alarms[1].AlarmId });
			Assert.Equal(7, diags[1].AlarmId);
			Assert.Equal("88", diags[1].GetTopCpu()["app.exe"]);
			// Alarm 9 has no diagnostic row, yet it still gets an entry with an empty GetTopCpu,
			// which keeps the two arrays aligned.
			Assert.Empty(diags[0].GetTopCpu());

			AlarmData alarm = alarms[1];
			Assert.Equal("pc1", alarm.ClientId);
			Assert.Equal(new DateTime(2024, 1, 1, 10, 0, 0), alarm.CreationTime);
			Assert.Equal(2, alarm.SubsystemData.Length);
			AlarmSubsystemData cpu = alarm.GetSubsystem(SubsystemType.CPU, SubsystemName.OverallCpu);
			Assert.Equal("97", alarm.GetCpuUtilization());
			Assert.True(cpu.IsAlarming);
			// Both flags come from the CPU subsystem's alarm_time row: an empty alroff is expected
			// to mean alarming, and blackedout is true.
			Assert.True(cpu.IsBlackedOut);
			AlarmSubsystemData disk = alarm.GetSubsystem(SubsystemType.Disk, "C:");
			Assert.False(disk.IsAlarming);
			Assert.Equal(TimeSpan.FromMinutes(30), disk.Duration);
			Assert.Equal("99", alarm.GetDiskPercent("C:"));
			Assert.False(alarm.IsCleared);
			Assert.False(alarm.IsBlackedOut);
			// The CPU subsystem is expected to make IsCpuAlarm true. With no memory subsystem,
			// IsMemoryAlarm is false.
			Assert.True(alarm.IsCpuAlarm);
			Assert.False(alarm.IsMemoryAlarm);

			// Splitting gives one alarm per subsystem with the ids of the original.
			AlarmData[] split = alarm.SplitBySubsystem();
			// Each split alarm carries one subsystem and keeps AlarmId 7.
			Assert.Equal(2, split.Length);
			Assert.Equal(7, split[1].AlarmId);
			Assert.Single(split[1].SubsystemData);

			// The alarm without param text has no subsystems and counts as cleared.
			Assert.True(alarms[0].IsCleared);
			Assert.Equal("bob", alarms[0].AssignedUserId);
		}
	}
}
