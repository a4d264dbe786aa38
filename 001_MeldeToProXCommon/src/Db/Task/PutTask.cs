using System;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Task
{    
    public class PutTask : Query
    {
        private static readonly string _dataSource = DataSources.Local;


		#region Public Properties
        
		public TaskData TaskData
        {
            get { return (TaskData)GetParameter("task"); }
            set { SetParameter("task", value); }
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Inserts the task, if it doesn't exist, or updates it, if it exists.
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public override DataSet Execute(StorageTransaction transaction)
        {
            StringBuilder buf = new StringBuilder();

            // If the task doesn't exist, insert it
            GetTask qry = new GetTask();
            // The existence check keys on task and department together, as does the update below.
            qry.TaskId = TaskData.TaskId;
            qry.DepartmentId = TaskData.DepartmentId;
            DataSet ds = transaction.DataStorage.ExecuteQuery(qry, transaction);
            // Tables[0] is assumed to exist even when nothing matches. GetTask also returns the
            // tasks shared by all departments, so only a row of this department means update.
            bool exists = false;
            foreach (DataRow row in ds.Tables[0].Rows)
                if (object.Equals(row["departmentid"], TaskData.DepartmentId)) exists = true;
            if (!exists)
            {
                buf = new StringBuilder();
                buf.Append("INSERT INTO pxo_task (taskid, departmentid, description, classname, cron) VALUES (");
                buf.Append("'").Append(DbUtil.Encode(TaskData.TaskId)).Append("', ");
                buf.Append("'").Append(DbUtil.Encode(TaskData.DepartmentId)).Append("', ");
                buf.Append("'").Append(DbUtil.Encode(TaskData.Description)).Append("', ");
                buf.Append("'").Append(DbUtil.Encode(TaskData.ClassName)).Append("', ");
                buf.Append("'").Append(DbUtil.Encode(TaskData.PreferredSchedule)).Append("')");

                transaction.DataStorage.ExecuteQuery(buf.ToString(), _dataSource, transaction);
            }
            // If the task does exist, update it, and remove all its parameters
            else
            {
                buf = new StringBuilder();
                buf.Append("UPDATE pxo_task SET ");
                buf.Append("departmentid='").Append(DbUtil.Encode(TaskData.DepartmentId)).Append("', ");
                buf.Append("description='").Append(DbUtil.Encode(TaskData.Description)).Append("', ");
                buf.Append("classname='").Append(DbUtil.Encode(TaskData.ClassName)).Append("', ");
                buf.Append("cron='").Append(DbUtil.Encode(TaskData.PreferredSchedule)).Append("' ");
                buf.Append("WHERE taskid='").Append(DbUtil.Encode(TaskData.TaskId)).Append("' ");
                buf.Append("AND departmentid='").Append(DbUtil.Encode(TaskData.DepartmentId)).Append("'");
                
                transaction.DataStorage.ExecuteQuery(buf.ToString(), _dataSource, transaction);

                // Old parameters are dropped before the loop re-adds them, so a parameter removed
                // from TaskData disappears from storage; a new task has none to drop.
                buf = new StringBuilder();
                buf.Append("DELETE FROM pxo_task_def_param ");
                buf.Append("WHERE taskid='").Append(DbUtil.Encode(TaskData.TaskId)).Append("' ");
                buf.Append("AND departmentid='").Append(DbUtil.Encode(TaskData.DepartmentId)).Append("'");

                transaction.DataStorage.ExecuteQuery(buf.ToString(), _dataSource, transaction);                
            }            

			// Store the parameters of the task
            foreach (String key in TaskData.Parameters.Keys)
            {
                buf = new StringBuilder();
                buf.Append("INSERT INTO pxo_task_def_param (taskid, departmentid, pname, description) VALUES (");
                buf.Append("'").Append(DbUtil.Encode(TaskData.TaskId)).Append("', ");
                buf.Append("'").Append(DbUtil.Encode(TaskData.DepartmentId)).Append("', ");
                buf.Append("'").Append(DbUtil.Encode(key)).Append("', ");
                buf.Append("'").Append(DbUtil.Encode((string)TaskData.Parameters[key])).Append("')");
                
                transaction.DataStorage.ExecuteQuery(buf.ToString(), _dataSource, transaction);
            }

            return null;
        }

		#endregion
	}
}
