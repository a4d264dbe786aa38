/*
 * Looks up report delivery settings in report_delivery through ExecuteReportingQuery and returns
 * them as a table named "report_delivery". The report type, department and customer filters are
 * each optional. The department and customer filters are also skipped when their value is an empty
 * string.
 */
using System;
using System.Data;
using System.Collections;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db.Report {
	internal class GetReportDelivery : Query {


		public string ReportType {
			get { return (string) GetParameter("reporttype"); }
			set { SetParameter("reporttype", value); }
		}

		public string DepartmentId {
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string CustomerId {
			get { return (string) GetParameter("customerid"); }
			set { SetParameter("customerid", value); }
		}

		/// <summary>
		/// Retrieves the report delevry settings.
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction) {

			DataSet retSet = null;

			StringBuilder strBuilder = new StringBuilder();

			try {
				ArrayList conditions = new ArrayList();

				if (HasParameter("reporttype")) {
					conditions.Add("report_name='" + DbUtil.Encode(ReportType) + "' ");
				}

				// The Length check makes an empty DepartmentId behave like an unset one, instead
				// of matching rows whose varid is empty.
				if (HasParameter("departmentid") && DepartmentId.Length > 0) { 
					conditions.Add("varid='" + DbUtil.Encode(DepartmentId) + "' ");
				}

				if (HasParameter("customerid") && CustomerId.Length > 0) { 
					conditions.Add("customerid='" + DbUtil.Encode(CustomerId) + "' ");
				}

				string whereClause = GetWhereClause(conditions);

				strBuilder.Append("select * from report_delivery ");

				// The WHERE clause is appended only when at least one condition exists; with none,
				// every row is returned.
				if ( conditions.Count > 0 ) {
					strBuilder.Append(whereClause);
				}

				retSet = transaction.DataStorage.ExecuteReportingQuery(strBuilder.ToString(), _dataSource, transaction, "report_delivery");

			} catch ( Exception ex ) {

				// Any failure is rethrown as a plain Exception that carries the SQL text built so
				// far and the original message, but not the original exception as inner exception.
				throw new Exception("Error updating report delivery settings : " + strBuilder.ToString() + " , " + ex.Message);
			}


			return retSet;

		}

		private static readonly string _dataSource = DataSources.Configuration;
	}
}
