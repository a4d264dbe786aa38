using System;
using System.Collections;
using System.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// A task the scheduler can run (a row of pxo_task): the class that does the work, a suggested
	/// cron schedule and the parameters it takes, each with a description (pxo_task_def_param).
	/// </summary>
	[Serializable]
	public sealed class TaskData
	{
		/// <summary>
		/// Department of the tasks every department may schedule.
		/// </summary>
		public static readonly string AllDepartments = "*";

		private string _taskId;
		private string _departmentId;
		private string _className;
		private string _description = string.Empty;
		private string _preferredSchedule = string.Empty;
		private Hashtable _parameters = new Hashtable();

		public TaskData(string taskId, string departmentId, string className)
		{
			_taskId = taskId;
			_departmentId = departmentId;
			_className = className;
		}

		/// <summary>
		/// A row of the first table; parameters come from its "TaskParam" child rows (pname,
		/// description) when the data set has that relation.
		/// </summary>
		private TaskData(DataRow row) : this(DbUtil.Parse(row["taskid"]), DbUtil.Parse(row["departmentid"]), DbUtil.Parse(row["classname"]))
		{
			_description = DbUtil.Parse(row["description"]);
			_preferredSchedule = DbUtil.Parse(row["cron"]);
			if (row.Table.DataSet.Relations.Contains("TaskParam"))
			{
				foreach (DataRow param in row.GetChildRows("TaskParam"))
					_parameters[DbUtil.Parse(param["pname"])] = DbUtil.Parse(param["description"]);
			}
		}

		public string TaskId { get { return _taskId; } }
		public string DepartmentId { get { return _departmentId; } }
		public string ClassName { get { return _className; } }
		public string Description { get { return _description; } set { _description = value; } }

		/// <summary>
		/// Cron text.
		/// </summary>
		public string PreferredSchedule { get { return _preferredSchedule; } set { _preferredSchedule = value; } }

		/// <summary>
		/// Parameter name to its description.
		/// </summary>
		public Hashtable Parameters { get { return _parameters; } }

		public static TaskData[] GetTaskData(DataSet data)
		{
			if (data.Tables.Count == 0)
				return new TaskData[0];
			DataRowCollection rows = data.Tables[0].Rows;
			TaskData[] result = new TaskData[rows.Count];
			for (int i = 0; i < result.Length; i++)
				result[i] = new TaskData(rows[i]);
			return result;
		}
	}
}
