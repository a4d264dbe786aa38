/*
 * Returns the name column of report_delivery_names through ExecuteReportingQuery, as a table named
 * "report_delivery_names".
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db.Report {
	internal class GetReportDeliveryNames : Query {
		/// <summary>
		/// Retrieves the report delevry names.
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction) {

			DataSet retSet = null;

			StringBuilder strBuilder = new StringBuilder();

			try {
				strBuilder.Append("select name from report_delivery_names ");


				retSet = transaction.DataStorage.ExecuteReportingQuery(strBuilder.ToString(), _dataSource, transaction, "report_delivery_names");

			} catch ( Exception ex ) {

				// Failures are rethrown as a plain Exception carrying the SQL text and the
				// original message, without the original as inner exception.
				throw new Exception("Error updating report delivery settings : " + strBuilder.ToString() + " , " + ex.Message);
			}


			return retSet;

		}

		private static readonly string _dataSource = DataSources.Configuration;
	}
}
