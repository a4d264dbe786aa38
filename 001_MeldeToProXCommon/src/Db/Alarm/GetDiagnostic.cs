/*
 * Fetches the diagnostic rows of one alarm from its department's diagnostic table as a
 * "diagnostic" table, ordered by ppos ascending. An unknown department returns an empty table
 * instead.
 */
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Client;


namespace MeldeTo.ProX.Common.Db.Alarm
{
	/// <summary>
	/// Summary description for GetDiagnostic.
	/// </summary>
	public class GetDiagnostic : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}
	
		public int AlarmId
		{
			get { return (int) GetParameter("alarmid"); }
			set { SetParameter("alarmid", value); }
		}

	
		public override DataSet Execute(StorageTransaction transaction)
		{

			//Get the tables.
			int departmentCode = Department.GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
			// GetCode returns -1 for an unknown department.
			if (departmentCode == -1)
			{
				return CreateDataSet("diagnostic");
			}

			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT * FROM pxl_alarm_diag_").Append(departmentCode);
			// AlarmId is an integer, so it is appended directly without encoding.
			sql.Append(" WHERE alarmid=").Append(AlarmId);
			sql.Append(" ORDER BY ppos ASC");
			return transaction.DataStorage.ExecuteQuery(sql.ToString(), DataSources.Live, transaction, "diagnostic");
		}
	}
}
