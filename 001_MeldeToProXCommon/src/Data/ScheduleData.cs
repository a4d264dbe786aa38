using System;
using System.Collections;
using System.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A task scheduled for a department (a row of pxo_schedule with its pxo_schedule_param
	/// values): which task, when (cron text) and with which parameter values.
	/// </summary>
	[Serializable]
	public sealed class ScheduleData
	{
		/// <summary>
		/// Parameter naming the customer whose user made the schedule.
		/// </summary>
		public static readonly string OwnerCustomerParameter = "OwnerCustomerId";

		private int _scheduleId = -1;
		private string _taskId;
		private string _taskDepartment;
		private string _departmentId;
		private string _description;
		private string _schedule;
		private bool _enabled = true;
		private bool _offline;
		private Hashtable _parameters;

		public ScheduleData(string taskId, string taskDepartment, string departmentId, string description, string schedule, Hashtable parameters)
		{
			_taskId = taskId;
			_taskDepartment = taskDepartment;
			_departmentId = departmentId;
			_description = description;
			_schedule = schedule;
			_parameters = parameters;
		}

		public ScheduleData(TaskData task, string departmentId, string description, string schedule, Hashtable parameters, bool offline)
			: this(task.TaskId, task.DepartmentId, departmentId, description, schedule, parameters)
		{
			_offline = offline;
		}

		/// <summary>
		/// A row of the "schedule" table with its "ScheduleParam" child rows.
		/// </summary>
		private ScheduleData(DataRow row)
			: this(DbUtil.Parse(row["taskid"]), DbUtil.Parse(row["taskdepartment"]), DbUtil.Parse(row["departmentid"]),
			DbUtil.Parse(row["description"]), DbUtil.Parse(row["cron"]), new Hashtable())
		{
			_scheduleId = Convert.ToInt32(row["scheduleid"]);
			_enabled = DbUtil.ParseBool(row["enabled"]);
			_offline = DbUtil.ParseBool(row["offline"]);
			foreach (DataRow param in row.GetChildRows("ScheduleParam"))
				_parameters[DbUtil.Parse(param["pname"])] = DbUtil.Parse(param["pvalue"]);
		}

		/// <summary>
		/// -1 until the schedule is stored.
		/// </summary>
		public int ScheduleId { get { return _scheduleId; } set { _scheduleId = value; } }
		public string TaskId { get { return _taskId; } }
		public string TaskDepartment { get { return _taskDepartment; } }
		public string DepartmentId { get { return _departmentId; } }
		public string Description { get { return _description; } }

		/// <summary>
		/// Cron text.
		/// </summary>
		public string Schedule { get { return _schedule; } set { _schedule = value; } }
		public bool Enabled { get { return _enabled; } set { _enabled = value; } }
		public bool Offline { get { return _offline; } }
		public Hashtable Parameters { get { return _parameters; } set { _parameters = value; } }

		public static ScheduleData[] GetScheduleData(DataSet data)
		{
			if (!data.Tables.Contains("schedule"))
				return new ScheduleData[0];
			DataRowCollection rows = data.Tables["schedule"].Rows;
			ScheduleData[] result = new ScheduleData[rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new ScheduleData(rows[i]);
			return result;
		}
	}
}
