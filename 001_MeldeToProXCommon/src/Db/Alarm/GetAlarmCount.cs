/*
 * Counts the alarms of one department, optionally narrowed by client, creation and activity time
 * windows, cleared and environmental flags, and subsystem. Each filter property stores a named
 * query parameter; Execute turns the parameters that are set into where-clause conditions,
 * resolves the department's numeric code to pick its per-department alarm tables, and returns an
 * "alarm" table with a single "alarms" count. An unknown department yields an empty "alarm" table
 * rather than a count.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;


namespace MeldeTo.ProX.Common.Db.Alarm
{
	/// <summary>
	/// Use this query to get the active alarm count of a department's client or a list of the clients.
	/// </summary>
	public class GetAlarmCount : Query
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

		/// <summary>
		/// The date filters default to DbUtil.NOT_SET when unset, which Execute treats as no bound.
		/// </summary>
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

		public DateTime ActiveBeginDate
		{
			get { return (DateTime) GetParameter("activebegindate", DbUtil.NOT_SET); }
			set { SetParameter("activebegindate", value); }
		}

		public DateTime ActiveEndDate
		{
			get { return (DateTime) GetParameter("activeenddate", DbUtil.NOT_SET); }
			set { SetParameter("activeenddate", value); }
		}

		public bool Cleared
		{
			get { return (bool) GetParameter("cleared"); }
			set { SetParameter("cleared",value); }
		}

		public bool Environmental
		{
			get { return (bool) GetParameter("environmental"); }
			set { SetParameter("environmental",value); }
		}

		public SubsystemType SubsystemType
		{
			get { return (SubsystemType) GetParameter("type"); }
			set { SetParameter("type", value); }
		}
	
		public string SubsystemName
		{
			get { return (string) GetParameter("name"); }
			set { SetParameter("name", value); }
		}
	
		public bool SubsystemActive
		{
			// Defaults to false, so only an explicit true limits the subsystem filter to
			// subsystems that are still alarming.
			get { return (bool) GetParameter("act", false); }
			set { SetParameter("act", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{

			//Get the tables.
			int departmentCode = GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
			// GetCode returns -1 for an unknown department, and then there is no per-department
			// table to query.
			if (departmentCode == -1)
			{
				return CreateDataSet("alarm");
			}

			//Construct the where clause.
			ArrayList where = new ArrayList();
			if (HasParameter("clientid"))
			{
				where.Add("(clientid='" + DbUtil.Encode(ClientId) + "')");
			}
			if (!CreationBeginDate.Equals(DbUtil.NOT_SET))
			{
				where.Add("(creationtime >= '" + DbUtil.Encode(CreationBeginDate) + "')");
			}
			if (!CreationEndDate.Equals(DbUtil.NOT_SET))
			{
				where.Add("(creationtime <= '" + DbUtil.Encode(CreationEndDate) + "')");
			}
			// An alarm counts as active since the begin date if it is still uncleared, or if it is
			// cleared with an update time at or after that date.
			if (!ActiveBeginDate.Equals(DbUtil.NOT_SET))
			{
				where.Add("( (cleared=0) OR ((cleared=1) AND (updtime >= '" + DbUtil.Encode(ActiveBeginDate) + "')) )");
			}
			// Active until the end date only requires the alarm to have been created by then,
			// whenever it was cleared.
			if (!ActiveEndDate.Equals(DbUtil.NOT_SET))
			{
				where.Add("(creationtime <= '" + DbUtil.Encode(ActiveEndDate) + "')");
			}
			if (HasParameter("cleared"))
			{
				where.Add("(cleared=" + DbUtil.Encode(Cleared) + ")");
			}
			if (HasParameter("environmental"))
			{
				where.Add("(environmental=" + DbUtil.Encode(Environmental) + ")");
			}
			// Matches alarms that have a row in the department's alarm time table for this
			// subsystem type; the name and active-only filters only refine this subquery, so they
			// have no effect unless a type is set.
			if (HasParameter("type"))
			{
				StringBuilder s = new StringBuilder("(alarmid IN (SELECT alarmid FROM pxl_alarm_time_").Append(departmentCode).Append(" ");
				// The subsystem type is stored in the table as its character value.
				s.Append("WHERE subsystem='").Append(DbUtil.Encode((char) SubsystemType)).Append("' ");
				if (HasParameter("name"))
				{
					s.Append("AND subsystemid='").Append(DbUtil.Encode(SubsystemName)).Append("' ");
				}
				if (SubsystemActive)
				{
					// An off time equal to the NOT_SET marker means the subsystem has not been
					// switched off.
					s.Append("AND alroff='").Append(DbUtil.NOT_SET_STRING).Append("' ");
				}
				s.Append("))");
				where.Add(s.ToString());
			}
		
			//Get data.
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT COUNT(alarmid) AS alarms FROM pxl_alarm_").Append(departmentCode).Append(" ");
			// The collected conditions are joined into one where clause by the Query base class.
			sql.Append(GetWhereClause(where));
			return transaction.DataStorage.ExecuteQuery(sql.ToString(), DataSources.Live, "alarm");
		}
	}
}
