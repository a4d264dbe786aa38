/*
 * Deletes one scheduler task, keyed by task id and department together. Its parameter definitions
 * are removed first, then the task row, in the caller's transaction. The method returns nothing.
 */
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Task
{
	/// <summary>
	/// Deletes a scheduler task of a department with its parameter definitions.
	/// </summary>
	public class RemoveTask : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string TaskId
		{
			get { return (string) GetParameter("taskid"); }
			set { SetParameter("taskid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@taskid"] = TaskId;
			// The department is matched exactly, so a task shared by all departments is removed
			// only when DepartmentId holds that shared value.
			args["@departmentid"] = DepartmentId;
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxo_task_def_param WHERE taskid=@taskid AND departmentid=@departmentid",
				DataSources.Local, transaction, "task", args);
			transaction.DataStorage.ExecuteQuery("DELETE FROM pxo_task WHERE taskid=@taskid AND departmentid=@departmentid",
				DataSources.Local, transaction, "task", args);
			return null;
		}
	}
}
