/*
 * Reconciles a client's open alarms with a reported status. For each uncleared, non-environmental
 * alarm of the client, the subsystems named in the status that are still alarming get an off time.
 * Each changed alarm then has its subsystem off times rewritten in the department's alarm time
 * table, followed by its update time and cleared flag. Afterwards UpdateClientStatus runs with the
 * same transaction, and the returned DataSet lists the id and department of every alarm that
 * changed.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;


namespace MeldeTo.ProX.Common.Db.Alarm
{
	/// <summary>
	/// This corrects the client's status.
	/// </summary>
	public class UpdateAlarmStatus : Query
	{
		/// <summary>
		/// The client status.
		/// </summary>
		public StatusData StatusData
		{
			get { return (StatusData) GetParameter("statusdata"); }
			set { SetParameter("statusdata", value); }
		}

		/// <summary>
		/// If <c>true</c> then the client's update time is touched, thus
		/// re-instating they as an active client.
		/// </summary>
		public bool TouchUpdateTime
		{
			// Defaults to true when unset, and is passed through to UpdateClientStatus.
			get { return (bool) GetParameter("upd", true); }
			set { SetParameter("upd", value); }
		}


		public override DataSet Execute(StorageTransaction transaction)
		{
			int departmentCode = -1;
			departmentCode = Department.GetDepartmentCode.GetCode(StatusData.DepartmentId, transaction.DataStorage);
			if (departmentCode == -1)
			{
				// Unlike the read queries, an unknown department is an error here, because the
				// updates need the department's tables.
				throw new ArgumentException("Missing VAR: "+ StatusData.DepartmentId);
			}

			DataSet correctedAlarms = new DataSet();
			correctedAlarms.Tables.Add("alarmid");
			correctedAlarms.Tables["alarmid"].Columns.Add("alarmid", typeof(int));
			correctedAlarms.Tables["alarmid"].Columns.Add("departmentid", typeof(string));

			// Get all active alarms.
			GetAlarm query = new GetAlarm();
			query.ClientId = StatusData.ClientId;
			query.DepartmentId = StatusData.DepartmentId;
			query.TimeStamp = StatusData.TimeStamp;
			query.Cleared = false;
			query.Environmental = false;
			AlarmData[] alarms = AlarmData.GetAlarmData(transaction.DataStorage.ExecuteQuery(query));

			DateTime now = DateTime.Now;
			// The off time is the server time from the status, capped at the current local time so
			// nothing is switched off in the future; for example, a server time one minute ahead
			// of now gives now.
			DateTime offTime = (StatusData.ServerTime.CompareTo(now) <= 0) ? StatusData.ServerTime : now;
			foreach (AlarmData alarm in alarms)
			{
				bool somethingChanged = false;
				// Turn off all subsystems that are not there.
				foreach(SubsystemData subsystem in StatusData.SubsystemData)
				{
					// A status entry of type Any closes every alarming subsystem of the alarm, an
					// entry with an empty name closes all subsystems of its type, and any other
					// entry closes only the subsystem matching both type and name.
					if (subsystem.Type.Equals(SubsystemType.Any))
					{
						// Update the values known locally
						foreach (AlarmSubsystemData alarmSubsystem in alarm.SubsystemData)
						{
							if (alarmSubsystem.IsAlarming)
							{
								alarmSubsystem.OffTime = offTime;
								somethingChanged = true;
							}
						}
					}
					else if (subsystem.Name.Equals(String.Empty))
					{
						// Update the values known locally
						foreach (AlarmSubsystemData alarmSubsystem in alarm.GetSubsystems(subsystem.Type))
						{
							if (alarmSubsystem.IsAlarming)
							{
								alarmSubsystem.OffTime = offTime;
								somethingChanged = true;
							}
						}
					}
					else
					{
						AlarmSubsystemData alarmSubsystem = alarm.GetSubsystem(subsystem.Type, subsystem.Name);
						// The null check covers alarms that lack this subsystem.
						if (alarmSubsystem != null && alarmSubsystem.IsAlarming)
						{
							alarmSubsystem.OffTime = offTime;
							somethingChanged = true;
						}
					}
				}
				
				// Alarms where nothing was newly switched off are neither written nor reported.
				if (!somethingChanged)
				{
					continue;
				}

				// Update the off time of all subsystems
				foreach (AlarmSubsystemData alarmSubsystem in alarm.SubsystemData)
				{
					StringBuilder sql;
					sql = new StringBuilder();
					// Every subsystem row of the alarm is rewritten, not only the changed ones,
					// keyed by alarm id, subsystem character and subsystem name.
					sql.Append("UPDATE pxl_alarm_time_").Append(departmentCode).Append(" SET ");
					sql.Append("alroff='").Append(DbUtil.Encode(alarmSubsystem.OffTime)).Append("' ");
					sql.Append(" WHERE (alarmid=").Append(alarm.AlarmId).Append(") ");
					sql.Append(" AND (subsystem='").Append(DbUtil.Encode((char) alarmSubsystem.Type)).Append("') ");
					sql.Append(" AND (subsystemid='").Append(DbUtil.Encode(alarmSubsystem.Name)).Append("')");
					transaction.DataStorage.ExecuteQuery(sql.ToString(), DataSources.Live, transaction);
				}

				//Update the alarm.
				StringBuilder stmt = new StringBuilder();
				stmt.Append("UPDATE pxl_alarm_").Append(departmentCode).Append(" SET ");
				// The alarm's update time is the current time, not the capped off time.
				stmt.Append("updtime='").Append(DbUtil.Encode(now)).Append("', ");
				// The cleared flag is read from the alarm after its off times were changed above.
				stmt.Append("cleared=").Append(DbUtil.Encode(alarm.IsCleared));
				stmt.Append(" WHERE alarmid=").Append(alarm.AlarmId);
				transaction.DataStorage.ExecuteQuery(stmt.ToString(), DataSources.Live, transaction);

				// Values follow the columns built at the start: alarm id, then department id.
				correctedAlarms.Tables["alarmid"].Rows.Add(new object[]{alarm.AlarmId, alarm.DepartmentId});
			}


			// Correct the status.
			Client.UpdateClientStatus updateClientStatus = new Client.UpdateClientStatus();
			// The client status is updated even when no alarm changed.
			updateClientStatus.StatusData = StatusData;
			updateClientStatus.TouchUpdateTime = TouchUpdateTime;
			transaction.DataStorage.ExecuteQuery(
				updateClientStatus,
				transaction
				);

			return correctedAlarms;
		}
	}
}
