// Stand-in for the monitoring server's agent side: no agents report here, so records of what
// they would send are fed through the server-side queries the server runs on receiving them.
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Alarm;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.Db.Log;
using MeldeTo.ProX.Common.Db.Meta;
using MeldeTo.ProX.Common.Db.Patch;
using MeldeTo.ProX.Common.Db.Profile;
using MeldeTo.ProX.Common.Db.Trend;

namespace ProXServer
{
	/// <summary>
	/// Takes agent packets: 'C' client (client, department, configuration group, then
	/// "Label=value" metadata), 'A' alarm (client, department, time stamp, environmental 0/1,
	/// subsystem records), 'S' status, 'T' trend, 'G' event log, 'F' profile, 'U' Windows
	/// updates, each in the form its data class parses.
	/// </summary>
	public class AgentLoader
	{
		private DataStorage _db;

		public AgentLoader(DataStorage db)
		{
			_db = db;
		}

		/// <summary>
		/// One packet a line: its command, '|', then its text with '|' for each '\0'. Empty lines
		/// and lines starting with '#' are skipped.
		/// </summary>
		public void LoadFile(string fileName)
		{
			foreach (string line in File.ReadAllLines(fileName))
			{
				if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
				Load(new Packet(line[0], line.Substring(2).Replace('|', '\0')));
			}
		}

		public void Load(Packet p)
		{
			switch (p.Command)
			{
				case 'C':
					string[] args = p.GetStrings();
					PutClient client = new PutClient();
					client.ClientId = args[0];
					client.DepartmentId = args[1];
					if (args[2].Length > 0) client.Group = args[2];
					client.Overwrite = true;
					_db.ExecuteQuery(client);
					Hashtable fields = new Hashtable();
					for (int i = 3; i < args.Length; i++)
					{
						int eq = args[i].IndexOf('=');
						if (eq > 0) fields[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
					}
					if (fields.Count == 0) break;
					UpdateClientMetadata meta = new UpdateClientMetadata();
					meta.ClientId = args[0];
					meta.DepartmentId = args[1];
					meta.Fields = fields;
					meta.OverwriteCustomerId = true;
					_db.ExecuteQuery(meta);
					break;
				case 'A':
					PutAlarm alarm = new PutAlarm();
					alarm.Packet = p;
					_db.ExecuteQuery(alarm);
					break;
				case 'S':
					UpdateAlarmStatus status = new UpdateAlarmStatus();
					status.StatusData = new StatusData(p);
					_db.ExecuteQuery(status);
					break;
				case 'T':
					AddTrend trend = new AddTrend();
					trend.TrendData = new TrendData(p);
					_db.ExecuteQuery(trend);
					break;
				case 'G':
					PutLog log = new PutLog();
					log.LogData = new LogData(p);
					_db.ExecuteQuery(log);
					break;
				case 'F':
					PutProfile profile = new PutProfile();
					profile.ProfileData = new ProfileData(p);
					_db.ExecuteQuery(profile);
					break;
				case 'U':
					AddWindowsUpdate updates = new AddWindowsUpdate();
					updates.WindowsUpdate = new WindowsUpdateData(p);
					_db.ExecuteQuery(updates);
					break;
				default:
					throw new ArgumentException("Not an agent record: " + p.Command);
			}
		}

		/// <summary>
		/// Stores a new alarm (pxl_alarm_N, its subsystems' packet text in pxl_alarm_param_N, one
		/// alarming pxl_alarm_time_N row per subsystem) and raises the client's status with it.
		/// </summary>
		private class PutAlarm : Query
		{
			public Packet Packet
			{
				get { return (Packet)GetParameter("packet"); }
				set { SetParameter("packet", value); }
			}

			public override DataSet Execute(StorageTransaction transaction)
			{
				string[] args = Packet.GetStrings();
				int code = GetDepartmentCode.GetCode(args[1], transaction);
				if (code == -1) throw new ArgumentException("Unknown department: " + args[1]);
				SubsystemData[] subsystems = PacketData.ParseSubsystems(string.Join("\0", args, 4, args.Length - 4));

				Hashtable values = new Hashtable();
				values["@alarmid"] = transaction.DataStorage.IdFactory.GetIndex(DataSources.Live, "pxl_alarm");
				values["@clientid"] = args[0];
				values["@departmentid"] = args[1];
				values["@now"] = DbUtil.Encode(DateTime.Now);
				values["@tmstmp"] = args[2];
				values["@environmental"] = DbUtil.ParseBool(args[3]);
				values["@alroff"] = DbUtil.Encode(DbUtil.NOT_SET);
				transaction.DataStorage.ExecuteQuery("INSERT INTO pxl_alarm_" + code + " (alarmid, clientid, departmentid, updtime, creationtime, tmstmp, " +
					"cleared, assignedusr, assigneddep, environmental) VALUES (@alarmid, @clientid, @departmentid, @now, @now, @tmstmp, 0, '', '', @environmental)",
					DataSources.Live, transaction, "alarm", values);

				StringBuilder text = new StringBuilder();
				foreach (SubsystemData sub in subsystems)
				{
					text.Append(sub.ToPacketString());
					values["@subsystem"] = ((char)sub.Type).ToString();
					values["@subsystemid"] = sub.Name;
					transaction.DataStorage.ExecuteQuery("INSERT INTO pxl_alarm_time_" + code + " (alarmid, subsystem, subsystemid, alroff, blackedout) " +
						"VALUES (@alarmid, @subsystem, @subsystemid, @alroff, 0)", DataSources.Live, transaction, "alarm_time", values);
				}
				string[] pieces = DbUtil.Split(text.ToString(), PacketData.FieldSize);
				for (int i = 0; i < pieces.Length; i++)
				{
					values["@ppos"] = i;
					values["@pvalue"] = pieces[i];
					transaction.DataStorage.ExecuteQuery("INSERT INTO pxl_alarm_param_" + code + " (alarmid, ppos, pvalue) VALUES (@alarmid, @ppos, @pvalue)",
						DataSources.Live, transaction, "alarm_param", values);
				}

				GetAlarm get = new GetAlarm();
				get.DepartmentId = args[1];
				get.AlarmId = (int)values["@alarmid"];
				UpdateClientStatus status = new UpdateClientStatus();
				status.AlarmData = AlarmData.GetAlarmData(transaction.DataStorage.ExecuteQuery(get, transaction))[0];
				transaction.DataStorage.ExecuteQuery(status, transaction);
				return null;
			}
		}
	}
}
