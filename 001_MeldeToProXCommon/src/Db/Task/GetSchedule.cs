/*
 * Reads schedules and their parameters from pxo_schedule and pxo_schedule_param in the local data
 * source, as a NolockQuery. Optional filters on schedule id, department and the offline flag apply
 * to the schedule query. Through a subquery, they also apply to the parameter query. The two
 * tables come back as "schedule" and "schedule_param", joined by a ScheduleParam relation on
 * scheduleid.
 */
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Task
{
	/// <summary>
	/// Get schedules.
	/// </summary>
	public class GetSchedule : NolockQuery
	{
		private static readonly string _dataSource = DataSources.Local;

		public GetSchedule()
		{
		}

		//
		// Define some properties.
		//

		/// <summary>
		/// Get a schedule by its ID.
		/// </summary>
		public int ScheduleId
		{
			get
			{
				return (int)GetParameter("scheduleid");
			}
			set
			{
				SetParameter("scheduleid", value);
			}
		}

		/// <summary>
		/// Get schedules related to a certain department.
		/// </summary>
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

		/// <summary>
		/// Include schedules for offline tasks.
		/// </summary>
		public bool Offline
		{
			get
			{
				return (bool)GetParameter("offline");
			}
			set
			{
				SetParameter("offline", value);
			}
		}

		//
		// Implement the execution method.
		//

		public override DataSet Execute(StorageTransaction transaction)
		{
			ArrayList args = new ArrayList();
			if (HasParameter("scheduleid"))
			{
				args.Add("scheduleid=" + ScheduleId);
			}
			if (HasParameter("departmentid"))
			{
				args.Add("departmentid='" + DbUtil.Encode(DepartmentId) + "'");
			}
			if (HasParameter("offline"))
			{
				args.Add("offline=" + DbUtil.Encode(Offline));
			}
			StringBuilder sb;

			sb = new StringBuilder();
			sb.Append("SELECT * FROM pxo_schedule ");
			sb.Append(GetWhereClause(args));
			
			DataSet ds = transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource,
					transaction, "schedule");

			sb = new StringBuilder();
			sb.Append("SELECT * FROM pxo_schedule_param ");
			// Without any filter the subquery is left out, so every parameter row is read,
			// matching the unfiltered schedule query.
			if (args.Count>0) {
				sb.Append("WHERE scheduleid IN (SELECT scheduleid FROM pxo_schedule ");
				sb.Append(GetWhereClause(args)).Append(")");
			}
			ds.Merge(transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction, "schedule_param"));

			DataColumn DataColumn1 = ds.Tables["schedule"].Columns["scheduleid"];
			DataColumn DataColumn2 = ds.Tables["schedule_param"].Columns["scheduleid"];
			// Passing false builds the relation without constraints, so parameter rows that lack a
			// parent schedule row do not make the add fail.
			DataRelation HeaderDetail = new DataRelation("ScheduleParam",
					DataColumn1, DataColumn2, false);

			ds.Relations.Add(HeaderDetail);

			return ds;
		}
	}
}
