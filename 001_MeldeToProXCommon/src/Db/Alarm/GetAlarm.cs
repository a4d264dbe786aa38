using System;
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Alarm
{
	/// <summary>
	/// Reads alarms with their parameters, subsystem times and optionally diagnostics as related
	/// tables, filtered by whichever parameters were set and paged by alarm id (newest first).
	/// Without a department, the alarms of every department are read.
	/// </summary>
	public class GetAlarm : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string ClientId
		{
			get { return (string) GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		public int AlarmId
		{
			get { return (int) GetParameter("alarmid"); }
			set { SetParameter("alarmid", value); }
		}

		public bool Cleared
		{
			get { return (bool) GetParameter("cleared"); }
			set { SetParameter("cleared", value); }
		}

		public bool Environmental
		{
			get { return (bool) GetParameter("environmental"); }
			set { SetParameter("environmental", value); }
		}

		// Unset dates read back as DbUtil.NOT_SET, which disables that bound.
		public DateTime CreationBeginDate
		{
			get { return (DateTime) GetParameter("creationbegindate", DbUtil.NOT_SET); }
			set { SetParameter("creationbegindate", value); }
		}

		public DateTime CreationEndDate
		{
			get { return (DateTime) GetParameter("creationenddate", DbUtil.NOT_SET); }
			set { SetParameter("creationenddate", value); }
		}

		/// <summary>
		/// Keeps alarms still active at or after this time: uncleared ones, and cleared ones with
		/// a subsystem that went off at or after it.
		/// </summary>
		public DateTime ActiveBeginDate
		{
			get { return (DateTime) GetParameter("activebegindate", DbUtil.NOT_SET); }
			set { SetParameter("activebegindate", value); }
		}

		/// <summary>
		/// Keeps alarms created at or before this time.
		/// </summary>
		public DateTime ActiveEndDate
		{
			get { return (DateTime) GetParameter("activeenddate", DbUtil.NOT_SET); }
			set { SetParameter("activeenddate", value); }
		}

		public string TimeStamp
		{
			get { return (string) GetParameter("tmstmp"); }
			set { SetParameter("tmstmp", value); }
		}

		/// <summary>
		/// Lowest alarm id returned.
		/// </summary>
		public int FirstAlarmId
		{
			get { return (int) GetParameter("firstalarmid"); }
			set { SetParameter("firstalarmid", value); }
		}

		/// <summary>
		/// Paging cursor: only alarms older than this id are returned.
		/// </summary>
		public int LastAlarmId
		{
			get { return (int) GetParameter("lastalarmid"); }
			set { SetParameter("lastalarmid", value); }
		}

		public int PageSize
		{
			get { return (int) GetParameter("pagesize"); }
			set { SetParameter("pagesize", value); }
		}

		public bool AddDiagnostics
		{
			get { return (bool) GetParameter("adddiag", false); }
			set { SetParameter("adddiag", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			ArrayList codes = new ArrayList();
			if (HasParameter("departmentid"))
			{
				int code = GetDepartmentCode.GetCode(DepartmentId, transaction);
				if (code != -1) codes.Add(code);
			}
			else
			{
				DataSet departments = transaction.DataStorage.ExecuteQuery("SELECT deptcode FROM pxc_department",
					DataSources.Configuration, transaction, "department", new Hashtable());
				foreach (DataRow row in departments.Tables[0].Rows)
				{
					codes.Add(Convert.ToInt32(row["deptcode"]));
				}
			}
			if (codes.Count == 0) return CreateDataSet("alarm");

			DataSet data = new DataSet();
			foreach (int code in codes)
			{
				Read(transaction, code, data);
			}

			QueryArgs.Relate(data, "AlarmParam", "alarm", "alarm_param", "alarmid");
			QueryArgs.Relate(data, "AlarmTime", "alarm", "alarm_time", "alarmid");
			if (AddDiagnostics)
			{
				QueryArgs.Relate(data, "AlarmDiag", "alarm", "diagnostic", "alarmid");
			}
			return data;
		}

		/// <summary>
		/// Adds the matching alarms of one department, and the child rows of those alarms only.
		/// </summary>
		private void Read(StorageTransaction transaction, int deptCode, DataSet data)
		{
			Hashtable args = new Hashtable();
			ArrayList clauses = new ArrayList();
			AddClause(clauses, args, "alarmid", "(alarmid=@alarmid)");
			AddClause(clauses, args, "lastalarmid", "(alarmid<@lastalarmid)");
			AddClause(clauses, args, "firstalarmid", "(alarmid>=@firstalarmid)");
			AddClause(clauses, args, "clientid", "(clientid=@clientid)");
			AddClause(clauses, args, "cleared", "(cleared=@cleared)");
			AddClause(clauses, args, "environmental", "(environmental=@environmental)");
			AddClause(clauses, args, "tmstmp", "(tmstmp=@tmstmp)");
			AddClause(clauses, args, "creationbegindate", "(creationtime>=@creationbegindate)");
			AddClause(clauses, args, "creationenddate", "(creationtime<=@creationenddate)");
			AddClause(clauses, args, "activeenddate", "(creationtime<=@activeenddate)");
			AddClause(clauses, args, "activebegindate", "((cleared=0) OR (alarmid IN (SELECT alarmid FROM pxl_alarm_time_" + deptCode +
				" WHERE alroff>=@activebegindate)))");

			string top = HasParameter("pagesize") ? " TOP " + PageSize : "";
			string order = HasParameter("pagesize") ? " ORDER BY alarmid DESC" : "";
			string from = " FROM pxl_alarm_" + deptCode + " " + GetWhereClause(clauses) + order;

			data.Merge(transaction.DataStorage.ExecuteQuery("SELECT" + top + " alarmid, clientid, departmentid, updtime, creationtime, tmstmp, " +
				"cleared, assignedusr, assigneddep, environmental" + from, DataSources.Live, transaction, "alarm", args));

			string where = " WHERE alarmid IN (SELECT" + top + " alarmid" + from + ")";
			data.Merge(transaction.DataStorage.ExecuteQuery("SELECT alarmid, ppos, pvalue FROM pxl_alarm_param_" + deptCode + where + " ORDER BY alarmid, ppos",
				DataSources.Live, transaction, "alarm_param", args));
			data.Merge(transaction.DataStorage.ExecuteQuery("SELECT alarmid, subsystem, subsystemid, alroff, blackedout FROM pxl_alarm_time_" + deptCode + where,
				DataSources.Live, transaction, "alarm_time", args));
			if (AddDiagnostics)
			{
				data.Merge(transaction.DataStorage.ExecuteQuery("SELECT * FROM pxl_alarm_diag_" + deptCode + where + " ORDER BY alarmid, ppos",
					DataSources.Live, transaction, "diagnostic", args));
			}
		}

		/// <summary>
		/// Adds the clause when the parameter was set, binding its value (dates as stored text).
		/// </summary>
		private void AddClause(ArrayList clauses, Hashtable args, string name, string clause)
		{
			if (!HasParameter(name)) return;
			object value = GetParameter(name);
			if (value is DateTime)
			{
				if (value.Equals(DbUtil.NOT_SET)) return;
				value = DbUtil.Encode((DateTime) value);
			}
			if (DbUtil.NOT_SET_STRING.Equals(value)) return;	// a time stamp not set matches any alarm
			clauses.Add(clause);
			args["@" + name] = value;
		}
	}
}
