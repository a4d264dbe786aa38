/*
 * Turns query results into read-only objects for report delivery: one object per row of the first
 * table, or a plain list of report names. Both static methods read only Tables[0], and both give
 * an empty list when the data set has no tables. Each value passes through DbUtil.Parse or
 * DbUtil.ParseBool before it is stored.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>
	/// Whether and where a report type goes out for a department's customer (a row of
	/// report_delivery).
	/// </summary>
	[Serializable]
	public sealed class ReportDeliveryData
	{
		private string _reportType;
		private string _departmentId;
		private string _customerId;
		private string _email;
		private bool _enabled;

		/// <summary>
		/// Column names differ from the property names: report_name feeds ReportType, varid feeds
		/// DepartmentId and customerid feeds CustomerId.
		/// </summary>
		private ReportDeliveryData(DataRow row)
		{
			_reportType = DbUtil.Parse(row["report_name"]);
			_departmentId = DbUtil.Parse(row["varid"]);
			_customerId = DbUtil.Parse(row["customerid"]);
			_email = DbUtil.Parse(row["email"]);
			_enabled = DbUtil.ParseBool(row["enabled"]);
		}

		public string ReportType { get { return _reportType; } }
		public string DepartmentId { get { return _departmentId; } }
		public string CustomerId { get { return _customerId; } }
		public string Email { get { return _email; } }
		public bool Enabled { get { return _enabled; } }

		public static List<ReportDeliveryData> GetReportDeliveryData(DataSet data)
		{
			List<ReportDeliveryData> result = new List<ReportDeliveryData>();
			// A data set without tables gives an empty list instead of an exception.
			if (data.Tables.Count > 0)
			{
				foreach (DataRow row in data.Tables[0].Rows)
					result.Add(new ReportDeliveryData(row));
			}
			return result;
		}

		/// <summary>
		/// The names of report_delivery_names, in row order.
		/// </summary>
		public static List<string> GetReportDeliveryNamesData(DataSet data)
		{
			List<string> result = new List<string>();
			if (data.Tables.Count > 0)
			{
				foreach (DataRow row in data.Tables[0].Rows)
					result.Add(DbUtil.Parse(row["name"]));
			}
			return result;
		}
	}
}
