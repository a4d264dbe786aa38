/*
 * Builds and runs SQL that loads one department's alarms, optionally filtered by client, cleared
 * and environmental flags, a paging id and a resolved-time window. It also loads their parameters,
 * time rows and, on request, diagnostic results. Both public Execute overloads store the storage
 * and optional transaction in fields and then call the private Execute. Its ExecuteQuery helper
 * reads those fields to decide whether to run inside the transaction. Each result table is named,
 * merged into one DataSet and linked to the alarm table by alarmid relations.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Alarm
{
	public class GetAlarmByClearTime : Query
	{
		/// <summary>
		/// Each public entry point sets _transaction and _db before the private Execute runs; a
		/// null _transaction makes queries run as standalone commands.
		/// </summary>
		private StorageTransaction _transaction = null;
		private IDataStorage _db = null;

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
		/// LastAlarmId, Cleared, Environmental and PageSize cast without a default, so they are
		/// only read after HasParameter confirms they were set.
		/// </summary>
		public int LastAlarmId
		{
			get { return (int) GetParameter("lastalarmid"); }
			set { SetParameter("lastalarmid", value); }
		}
		
		public DateTime ResolvedBeginDate
		{
			// Unset dates come back as DbUtil.NOT_SET, which the query builder compares against to
			// skip the date filter.
			get { return (DateTime) GetParameter("resolvedbegindate", DbUtil.NOT_SET); }
			set { SetParameter("resolvedbegindate", value); }
		}
		
		public DateTime ResolvedEndDate
		{
			get { return (DateTime) GetParameter("resolvedenddate", DbUtil.NOT_SET); }
			set { SetParameter("resolvedenddate", value); }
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
		
		public bool AddDiagnostics
		{
			get { return (bool) GetParameter("adddiag", false); }
			set { SetParameter("adddiag", value); }
		}
		
		public int PageSize
		{
			get { return (int) GetParameter("pagesize"); }
			set { SetParameter("pagesize", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			_db = transaction.DataStorage;
			_transaction = transaction;
			return Execute();
		}
		
		public override DataSet ExecuteCommand(IDataStorage db)
		{
			_db = db;
			_transaction = null;
			return Execute();
		}

		private DataSet Execute()
		{
			// The department code selects per-department tables such as pxl_alarm_ followed by the
			// code; -1 means no department was found, and an empty alarm table is returned without
			// querying.
			int deptCode = Department.GetDepartmentCode.GetCode(DepartmentId, _db);
			if (deptCode == -1)
			{
				return CreateDataSet("alarm");
			}
			
			//
			// Build the where clause for alarms,alm_param, etc.
			//
			ArrayList clauses = new ArrayList();
			
			if (HasParameter("lastalarmid"))
			{
				// Only ids below LastAlarmId are kept, which pairs with the descending alarmid
				// sort to fetch the page after an id already seen, e.g. 500 gives ids 499 and
				// lower.
				clauses.Add("(alarmid < " + LastAlarmId + ")");
			}
            
			if (HasParameter("clientid"))
			{
				clauses.Add("(clientid='" + DbUtil.Encode(ClientId) + "')");
			}
			
			if (HasParameter("cleared"))
			{
				clauses.Add("(cleared=" + DbUtil.Encode(Cleared) + ")");
			}
			
			if (HasParameter("environmental"))
			{
				clauses.Add("(environmental=" + DbUtil.Encode(Environmental) + ")");
			}

			//
			// If we're searching for resolved dates, use the time table
			// to select the proper alarm ids.
			//
			if (! ResolvedBeginDate.Equals(DbUtil.NOT_SET))
			{
				StringBuilder clause = 
					new StringBuilder("(alarmid IN (SELECT alarmid FROM pxl_alarm_time_")
					.Append(deptCode).Append(" ");
				
				clause.Append("WHERE alroff > '").Append(DbUtil.Encode(ResolvedBeginDate)).Append("' ");
				
				if (! ResolvedEndDate.Equals(DbUtil.NOT_SET))
				{
					clause.Append("AND alroff < '").Append(DbUtil.Encode(ResolvedEndDate)).Append("' ");
				}
				
				clause.Append("AND blackedout=0))");
				clauses.Add(clause.ToString());
			}
			else if (! ResolvedEndDate.Equals(DbUtil.NOT_SET))
			{
				StringBuilder clause = 
					new StringBuilder("(alarmid IN (SELECT alarmid FROM pxl_alarm_time_")
					.Append(deptCode).Append(" ");
				
				clause.Append("WHERE alroff < '").Append(DbUtil.Encode(ResolvedEndDate)).Append("' ");
				clause.Append("AND blackedout=0))");
				clauses.Add(clause.ToString());
			}

			//
			// Get the alarms
			//
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT");
			
			//
			// Insert the optional TOP command to limit the number of records returned
			//
			if (HasParameter("pagesize"))
			{
				// TOP returns a predictable page only because ORDER BY alarmid DESC is added
				// below, so the page holds the highest matching ids.
				sql.Append(" TOP ").Append(PageSize);
			}
			
			sql.Append(" alarmid, clientid, departmentid, updtime, creationtime, tmstmp, assignedusr, assigneddep, environmental ");
			sql.Append(" FROM pxl_alarm_").Append(deptCode).Append(" ");
			sql.Append(GetWhereClause(clauses));

			//
			// Sort the alarm query by the unique alarmid so that we can limit the number of rows.
			//
			if (HasParameter("pagesize"))
			{
				sql.Append(" ORDER BY alarmid DESC");
			}
			
			DataSet data = ExecuteQuery(sql.ToString(), "alarm");

			//
			// If we are returning diagnostic tests, we cannot concisely select the information
			// from the database without the alarm ids. Instead, add each alarm id to a where
			// clause and use it against the diag and alarm_param tables.
			//
            String whereClause = null;
            // The diagnostic filter repeats the alarm query as an id subquery with the same TOP
            // and ordering, so the child tables cover the same alarms as the page; without
            // AddDiagnostics whereClause stays null and appending it adds nothing to the selects
            // below.
            if (AddDiagnostics)
            {
                sql = new StringBuilder();
                sql.Append("WHERE alarmid IN (SELECT");
                if (HasParameter("pagesize"))
                {
                    sql.Append(" TOP ").Append(PageSize);
                }

                sql.Append(" alarmid ");
                sql.Append(" FROM pxl_alarm_").Append(deptCode).Append(" ");
                sql.Append(GetWhereClause(clauses));

                //
                // Sort the alarm query by the unique alarmid so that we can limit the number of rows.
                //
                if (HasParameter("pagesize"))
                {
                    sql.Append(" ORDER BY alarmid DESC");
                }
                sql.Append(")");
                whereClause = sql.ToString();
            }
            
			sql = new StringBuilder();
			sql.Append("SELECT alarmid, ppos, pvalue ");
			sql.Append("FROM pxl_alarm_param_").Append(deptCode).Append(" ");
            sql.Append(whereClause);

            data.Merge(ExecuteQuery(sql.ToString(), "alarm_param"));

			sql = new StringBuilder();
			sql.Append("SELECT alarmid, subsystem, subsystemid, alroff, blackedout ");
			sql.Append("FROM pxl_alarm_time_").Append(deptCode).Append(" ");
            sql.Append(whereClause);
            
			data.Merge(ExecuteQuery(sql.ToString(), "alarm_time"));

			//
			// Create the relationship between the alarm the subsytems and parameters
			//
			DataColumn parentColumn = data.Tables["alarm"].Columns["alarmid"];
			DataColumn childColumn = data.Tables["alarm_param"].Columns["alarmid"];
			// The final false skips creating constraints, so child rows whose alarmid is absent
			// from the alarm table do not make Relations.Add throw.
			data.Relations.Add("AlarmParam", parentColumn, childColumn, false);

			childColumn = data.Tables["alarm_time"].Columns["alarmid"];
			data.Relations.Add("AlarmTime", parentColumn, childColumn, false);

			//
			// Add alarm diagnostic test results
			//
			if (AddDiagnostics)
			{
				sql = new StringBuilder();
				sql.Append("SELECT * FROM pxl_alarm_diag_").Append(deptCode).Append(" ");
                sql.Append(whereClause);
                // Diagnostics are sorted by alarm and then by ppos, so each alarm's results come
                // in position order.
                sql.Append(" ORDER BY alarmid, ppos ASC");
				
				data.Merge(ExecuteQuery(sql.ToString(), "diagnostic"));
				parentColumn = data.Tables["alarm"].Columns["alarmid"];
                childColumn = data.Tables["diagnostic"].Columns["alarmid"];
				data.Relations.Add("AlarmDiag", parentColumn, childColumn, false);
			}

			return data;
		}
		
		private DataSet ExecuteQuery(Query query)
		{
			if (_transaction != null)
			{
				return _db.ExecuteQuery(query, _transaction);
			}
			return _db.ExecuteCommand(query);
		}
		
		/// <summary>
		/// Runs on the Live data source and names the result table, so the Merge calls and
		/// relations can find tables by name.
		/// </summary>
		private DataSet ExecuteQuery(String query, string table)
		{
			if (_transaction != null)
			{
				return _db.ExecuteQuery(query, DataSources.Live, _transaction, table);
			}
			return _db.ExecuteCommand(query, DataSources.Live, table);
		}
	}
}
