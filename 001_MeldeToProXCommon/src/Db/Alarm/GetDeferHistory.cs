/*
 * Builds and runs a SELECT over the pxc_deferred_history table, narrowed by whichever of the four
 * parameters have been set. Each property reads or writes a named entry in the parameter store
 * inherited from Query. Execute checks HasParameter for each name and turns only the set ones into
 * parenthesized clauses, which GetWhereClause combines; with no parameter set, the list it
 * receives is empty.
 */
using System.Data;
using System.Collections;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db.Alarm
{
	public class GetDeferHistory : Query
	{
		private string _dataSource = DataSources.Configuration;

		public int HistoryId
		{
			get
			{
				return (int) GetParameter("historyid");
			}
			set
			{
				SetParameter("historyid", value);
			}
		}

		public string ClientId
		{
			get
			{
				return (string) GetParameter("clientid");
			}
			set
			{
				SetParameter("clientid", value);
			}
		}
	
		public string DepartmentId
		{
			get
			{
				return (string) GetParameter("departmentid");
			}
			set
			{
				SetParameter("departmentid", value);
			}
		}

		public SubsystemType Subsystem
		{
			get
			{
				return (SubsystemType) GetParameter("subsystem");
			}
			set
			{
				SetParameter("subsystem", value);
			}
		}
		
		/// <summary>Executes this query and returns the results.</summary>
		public override DataSet Execute(StorageTransaction transaction)
		{
			string dataSource = _dataSource;

			ArrayList clauses = new ArrayList(3);

			if (HasParameter("historyid"))
			{
				clauses.Add("(historyid=" + HistoryId + ")");
			}

			if (HasParameter("clientid"))
			{
				// Text values go through DbUtil.Encode before being quoted, while the integer
				// history id is appended as it is.
				clauses.Add("(clientid='" + DbUtil.Encode(ClientId) + "')");
			}

			if (HasParameter("departmentid"))
			{
				clauses.Add("(departmentid='" + DbUtil.Encode(DepartmentId) + "')");
			}

			if (HasParameter("subsystem"))
			{
				// The subsystem is matched as a single character, so the enum is cast to char
				// before it is quoted.
				clauses.Add("(subsystem='" + (char)Subsystem + "')");
			}

			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT * FROM pxc_deferred_history ");
			sql.Append(GetWhereClause(clauses));
			DataSet set = transaction.DataStorage.ExecuteQuery(sql.ToString(), dataSource, transaction);

			return set;
		}
	}
}
