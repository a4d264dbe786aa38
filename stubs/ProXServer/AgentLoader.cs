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
	/// subsystem records, then after an empty field the diagnostics' subsystem records), 'S'
	/// status, 'T' trend, 'G' event log, 'F' profile, 'U' Windows updates, each in the form its
	/// data class parses; 'K' update package (component, OS, type, file id, notes; it replaces the
	/// earlier package of the same component, OS and type) and 'V'
	/// component version (client, department, customer, component, OS, type, version, file id,
	/// updated 0/1).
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
				case 'K':
					string[] patch = p.GetStrings();
					ReplacePatch package = new ReplacePatch();
					package.Patch = new PatchFileData(patch[3], 0, patch[0], patch[1], patch[2], null, patch[4]);
					_db.ExecuteQuery(package);
					break;
				case 'V':
					PutComponentUpdate version = new PutComponentUpdate();
					version.Record = p.GetStrings();
					_db.ExecuteQuery(version);
					break;
				default:
					throw new ArgumentException("Not an agent record: " + p.Command);
			}
		}

		/// <summary>
		/// Stores a new alarm (pxl_alarm_N, its subsystems' packet text in pxl_alarm_param_N, one
		/// alarming pxl_alarm_time_N row per subsystem, its diagnostics' packet text in
		/// pxl_alarm_diag_N) and raises the client's status with it.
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
				// The empty type field that ends the subsystems; the diagnostics follow it.
				int diag = 4;
				while (diag < args.Length && args[diag].Length > 0)
				{
					for (diag += 2; args[diag].Length > 0; diag++)
						if (args[diag][0] == PacketData.CustomField) diag++;
					diag++;
				}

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

				foreach (SubsystemData sub in subsystems)
				{
					values["@subsystem"] = ((char)sub.Type).ToString();
					values["@subsystemid"] = sub.Name;
					transaction.DataStorage.ExecuteQuery("INSERT INTO pxl_alarm_time_" + code + " (alarmid, subsystem, subsystemid, alroff, blackedout) " +
						"VALUES (@alarmid, @subsystem, @subsystemid, @alroff, 0)", DataSources.Live, transaction, "alarm_time", values);
				}
				PutText("pxl_alarm_param_" + code, subsystems, values, transaction);
				if (diag + 1 < args.Length)
					PutText("pxl_alarm_diag_" + code, PacketData.ParseSubsystems(string.Join("\0", args, diag + 1, args.Length - diag - 1)), values, transaction);

				GetAlarm get = new GetAlarm();
				get.DepartmentId = args[1];
				get.AlarmId = (int)values["@alarmid"];
				UpdateClientStatus status = new UpdateClientStatus();
				status.AlarmData = AlarmData.GetAlarmData(transaction.DataStorage.ExecuteQuery(get, transaction))[0];
				transaction.DataStorage.ExecuteQuery(status, transaction);
				return null;
			}

			/// <summary>
			/// The subsystems' packet text as (alarmid, ppos, pvalue) rows of the table.
			/// </summary>
			private static void PutText(string table, SubsystemData[] subsystems, Hashtable values, StorageTransaction transaction)
			{
				StringBuilder text = new StringBuilder();
				foreach (SubsystemData sub in subsystems)
					text.Append(sub.ToPacketString());
				string[] pieces = DbUtil.Split(text.ToString(), PacketData.FieldSize);
				for (int i = 0; i < pieces.Length; i++)
				{
					values["@ppos"] = i;
					values["@pvalue"] = pieces[i];
					transaction.DataStorage.ExecuteQuery("INSERT INTO " + table + " (alarmid, ppos, pvalue) VALUES (@alarmid, @ppos, @pvalue)",
						DataSources.Live, transaction, "text", values);
				}
			}
		}

		/// <summary>
		/// Replaces the earlier package of the same component, OS and agent type, then adds the new
		/// one through AddPatch: pxc_last_patch holds the latest package of each.
		/// </summary>
		private class ReplacePatch : Query
		{
			public PatchData Patch
			{
				get { return (PatchData)GetParameter("patch"); }
				set { SetParameter("patch", value); }
			}

			public override DataSet Execute(StorageTransaction transaction)
			{
				Hashtable values = new Hashtable();
				values["@componentid"] = Patch.ComponentId;
				values["@ostype"] = Patch.ComponentOs;
				values["@agttype"] = Patch.ComponentType;
				transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_last_patch WHERE componentid=@componentid AND ostype=@ostype AND agttype=@agttype",
					DataSources.Configuration, transaction, "update", values);
				AddPatch add = new AddPatch();
				add.Patch = Patch;
				return add.Execute(transaction);
			}
		}

		/// <summary>
		/// Stores the version a client reports of a component, replacing its earlier row of
		/// pxc_component_update (what GetAgentUpdate reads).
		/// </summary>
		private class PutComponentUpdate : Query
		{
			public string[] Record
			{
				get { return (string[])GetParameter("record"); }
				set { SetParameter("record", value); }
			}

			public override DataSet Execute(StorageTransaction transaction)
			{
				string[] names = { "@clientid", "@departmentid", "@customerid", "@componentid", "@componentos", "@componenttype", "@xversion", "@lastfileid" };
				Hashtable values = new Hashtable();
				for (int i = 0; i < names.Length; i++)
					values[names[i]] = Record[i];
				values["@updated"] = DbUtil.ParseBool(Record[8]);
				transaction.DataStorage.ExecuteQuery("DELETE FROM pxc_component_update WHERE componentid=@componentid AND clientid=@clientid AND departmentid=@departmentid",
					DataSources.Configuration, transaction, "update", values);
				transaction.DataStorage.ExecuteQuery("INSERT INTO pxc_component_update (componentid, clientid, departmentid, componenttype, componentos, xversion, customerid, lastfileid, updated) " +
					"VALUES (@componentid, @clientid, @departmentid, @componenttype, @componentos, @xversion, @customerid, @lastfileid, @updated)",
					DataSources.Configuration, transaction, "update", values);
				return null;
			}
		}
	}
}
