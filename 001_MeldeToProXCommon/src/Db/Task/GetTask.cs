using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Task
{
	/// <summary>
	/// Reads scheduler tasks ("task") with their parameter definitions ("task_param", related by
	/// "TaskParam"), filtered by whichever of department and task id were set.
	/// </summary>
	public class GetTask : Query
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
			ArrayList conditions = new ArrayList();
			if (HasParameter("departmentid"))
			{
				// A department also sees the tasks shared by all departments.
				conditions.Add("(departmentid=@departmentid OR departmentid=@alldepartments)");
				args["@departmentid"] = DepartmentId;
				args["@alldepartments"] = Data.TaskData.AllDepartments;
			}
			if (HasParameter("taskid"))
			{
				conditions.Add("(taskid=@taskid)");
				args["@taskid"] = TaskId;
			}
			string where = GetWhereClause(conditions);

			DataSet ds = transaction.DataStorage.ExecuteQuery("SELECT * FROM pxo_task " + where,
				DataSources.Local, transaction, "task", args);
			ds.Merge(transaction.DataStorage.ExecuteQuery("SELECT * FROM pxo_task_def_param " + where,
				DataSources.Local, transaction, "task_param", args));

			QueryArgs.Relate(ds, "TaskParam", "task", "task_param", "taskid", "departmentid");
			return ds;
		}
	}
}
