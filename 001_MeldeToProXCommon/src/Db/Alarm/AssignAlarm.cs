/*
 * Assigns an alarm to a user and department by updating its row in a per-department alarm table,
 * then copies the assignment onto the AlarmData object. UserId, DepartmentId and AlarmData must be
 * set before Execute runs. The alarm's own DepartmentId picks the table, while the DepartmentId
 * property is the assignee.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Alarm
{
    public class AssignAlarm : Query
    {
        public string UserId
        {
            get
            {
                return (string)GetParameter("userid");
            }
            set
            {
                SetParameter("userid", value);
            }
        }

        public string DepartmentId
        {
            get
            {
                return (string)GetParameter("departmentid");
            }
            set
            {
                SetParameter("departmentid", value);
            }
        }

        public AlarmData AlarmData
        {
            get
            {
                return (AlarmData)GetParameter("alarmdata");
            }
            set
            {
                SetParameter("alarmdata", value);
            }
        }

        public override DataSet Execute(StorageTransaction transaction)

        {
            // check if alarm id is valid
            if (AlarmData.AlarmId == -1)
            {
                throw new ArgumentException("Cannot update alarms with no valid alarm ID");
            }
            int dept = -1;
            // Maps the alarm's department to the code that suffixes the table name, e.g. code 7
            // gives pxl_alarm_7.
            dept = GetDepartmentCode.GetCode(AlarmData.DepartmentId, transaction.DataStorage);

            // With -1 no table can be chosen, so no SQL is run.
            if (dept == -1)
            {
                throw new ArgumentException("Missing VAR: "+ AlarmData.DepartmentId);
            }

            StringBuilder sb = new StringBuilder();
            sb.Append("UPDATE pxl_alarm_").Append(dept).Append(" SET ");
            sb.Append("assignedusr='").Append(DbUtil.Encode(UserId)).Append("', ");
            sb.Append("assigneddep='").Append(DbUtil.Encode(DepartmentId)).Append("' ");
            sb.Append("WHERE alarmid=").Append(AlarmData.AlarmId);

            // Uses the caller's transaction on the live data source.
            transaction.DataStorage.ExecuteQuery(sb.ToString(), DataSources.Live, transaction);

            // Updated only after the statement returns, so an exception leaves the object
            // unchanged.
            AlarmData.AssignedUserId=UserId;
            AlarmData.AssignedDepartmentId = DepartmentId;
            // An update yields no result set.
            return null;
        }
    }
}
