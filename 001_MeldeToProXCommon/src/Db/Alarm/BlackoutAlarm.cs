/*
 * Looks up the numeric code of the alarm's department, then runs one UPDATE per subsystem of the
 * alarm on that department's alarm time table, matching rows by alarm id, subsystem letter and
 * subsystem name; it returns no data.
 */
using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;

namespace MeldeTo.ProX.Common.Db.Alarm
{
	/// <summary>
	/// Stores the blacked-out flag of every subsystem of an alarm in pxl_alarm_time_N.
	/// </summary>
	public class BlackoutAlarm : Query
	{
		public AlarmData AlarmData
		{
			get { return (AlarmData) GetParameter("alarm"); }
			set { SetParameter("alarm", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			// A code of -1 is treated as an unknown department, and the code is part of the table
			// name, so the update cannot run without it.
			int deptCode = GetDepartmentCode.GetCode(AlarmData.DepartmentId, transaction);
			if (deptCode == -1) throw new ArgumentException("Missing VAR: " + AlarmData.DepartmentId);

			Hashtable args = new Hashtable();
			args["@alarmid"] = AlarmData.AlarmId;
			// The args table is reused: each pass overwrites the three subsystem values, while
			// @alarmid stays the same.
			foreach (AlarmSubsystemData subsystem in AlarmData.SubsystemData)
			{
				args["@blackedout"] = subsystem.IsBlackedOut;
				args["@subsystem"] = ((char) subsystem.Type).ToString();
				args["@subsystemid"] = subsystem.Name;
				transaction.DataStorage.ExecuteQuery("UPDATE pxl_alarm_time_" + deptCode + " SET blackedout=@blackedout " +
					"WHERE alarmid=@alarmid AND subsystem=@subsystem AND subsystemid=@subsystemid",
					DataSources.Live, transaction, "alarm_time", args);
			}
			return null;
		}
	}
}
