/*
 * Stores a new report request by taking a fresh id from the id factory for pxc_report and
 * inserting the report row. It then inserts one pxc_report_params row per parameter key. The id is
 * written back into ReportData and also returned in a data set named report with a reportid
 * column.
 */
using System;
using System.Data;
using System.Text;

namespace MeldeTo.ProX.Common.Db.Task
{
	using Util = MeldeTo.Util;

	public class AddReport : Query
	{
		public Data.ReportData ReportData {
			get { return (Data.ReportData) base.GetParameter("report"); }
			set { base.SetParameter("report", value); }
		}
		
		private static readonly string _dataSource = DataSources.Configuration;

		public override DataSet Execute(StorageTransaction transaction)
		{
			// reportId
			int reportId = this.ReportData.ReportId;
			// Only a report whose ReportId is still -1 is accepted; any other value throws before
			// anything is written. After a successful call ReportId holds the new id, so calling
			// again with the same object throws here.
			if (reportId == -1) {
				reportId = transaction.DataStorage.IdFactory.GetIndex(DataSources.Configuration, "pxc_report");
			} else {
				throw new ArgumentException("Report does not have ReportId == -1.");
			}

			// insert report
			StringBuilder sb = new StringBuilder();
			sb.Append("INSERT INTO pxc_report (reportid, departmentid, reportname, targetemail, creationtime) VALUES (");
			sb.Append(reportId).Append(", ");
			sb.Append("'").Append(Util.DbUtil.Encode(this.ReportData.DepartmentId)).Append("', ");
			sb.Append("'").Append(Util.DbUtil.Encode(this.ReportData.Name)).Append("', ");
			sb.Append("'").Append(Util.DbUtil.Encode(this.ReportData.TargetEmail)).Append("', ");
			sb.Append("'").Append(Util.DbUtil.Encode(this.ReportData.RequestTime)).Append("')");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);
			
			// params
			foreach (string key in this.ReportData.Parameters.Keys) {
				sb = new StringBuilder();
				sb.Append("INSERT INTO pxc_report_params (reportid, pname, pvalue) VALUES (");
				sb.Append(reportId).Append(", ");
				sb.Append("'").Append(Util.DbUtil.Encode(key)).Append("', ");
				// Parameter values of any type are stored as the text from their ToString.
				sb.Append("'").Append(Util.DbUtil.Encode(this.ReportData.Parameters[key].ToString())).Append("')");
				DataSet result = transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);
			}

			// finalize step
			this.ReportData.ReportId = reportId;
			return Query.CreateDataSet("report", "reportid", reportId);
		}
	}
}
