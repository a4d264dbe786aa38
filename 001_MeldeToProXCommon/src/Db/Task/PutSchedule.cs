using System;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Task
{ 
    public class PutSchedule : Query
    {
        private static readonly string _dataSource = DataSources.Local;


		#region Public Properties
        
		public ScheduleData ScheduleData
        {
            get { return (ScheduleData)GetParameter("schedule"); }
            set { SetParameter("schedule", value); }
        }
        #endregion
        #region Public Methods

        /// <summary>
        /// Inserts the schedule.
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public override DataSet Execute(StorageTransaction transaction)
        {
            // If the schedule exists, use that schedule id; if not, create a new schedule id.
            int scheduleId = ScheduleData.ScheduleId;
            // -1 marks a schedule not yet stored; a new id is drawn from the pxo_schedule counter
            // in the configuration source.
            if (scheduleId == -1)
                scheduleId = transaction.DataStorage.IdFactory.GetIndex(DataSources.Configuration, "pxo_schedule");
            // If schedule does exist, remove the old schedule
            else
            {
                // The old row is removed and reinserted under the same id instead of updated, so
                // the parameters are rebuilt from scratch too.
                RemoveSchedule qry = new RemoveSchedule();
                qry.ScheduleId = ScheduleData.ScheduleId;
                transaction.DataStorage.ExecuteQuery(qry, transaction);
            }
            
            // Insert the schedule into the database
            StringBuilder buf = new StringBuilder();
            buf.Append("INSERT INTO pxo_schedule (scheduleid, taskid, taskdepartment, departmentid, description, cron, enabled, offline) VALUES (");
            buf.Append(scheduleId).Append(", ");
            buf.Append("'").Append(DbUtil.Encode(ScheduleData.TaskId)).Append("', ");
            buf.Append("'").Append(DbUtil.Encode(ScheduleData.TaskDepartment)).Append("', ");
            buf.Append("'").Append(DbUtil.Encode(ScheduleData.DepartmentId)).Append("', ");
            buf.Append("'").Append(DbUtil.Encode(ScheduleData.Description)).Append("', ");
            buf.Append("'").Append(DbUtil.Encode(ScheduleData.Schedule)).Append("', ");
            // Enabled and Offline are written unquoted, so their encoded form must be a bare SQL
            // literal.
            buf.Append(DbUtil.Encode(ScheduleData.Enabled)).Append(", ");
            buf.Append(DbUtil.Encode(ScheduleData.Offline)).Append(")");

            transaction.DataStorage.ExecuteQuery(buf.ToString(), _dataSource, transaction);

            // Insert the parameters of the schedule into the database
            foreach (String key in ScheduleData.Parameters.Keys)
            {
                buf = new StringBuilder();
                buf.Append("INSERT INTO pxo_schedule_param (scheduleid, pname, pvalue) VALUES (");
                buf.Append(scheduleId).Append(", ");
                buf.Append("'").Append(DbUtil.Encode(key)).Append("', ");
                buf.Append("'").Append(DbUtil.Encode(ScheduleData.Parameters[key].ToString())).Append("')");

                DataSet ds = transaction.DataStorage.ExecuteQuery(buf.ToString(), _dataSource, transaction);
            }
            // The id is written back only after all inserts succeed, so a failure leaves a new
            // schedule still at -1.
            ScheduleData.ScheduleId = scheduleId;
            
            return CreateDataSet("schedule", "scheduleid", scheduleId);
        }
        #endregion
    }
}
