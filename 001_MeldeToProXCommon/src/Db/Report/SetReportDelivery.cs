/*
 * Replaces the setting by first deleting every row with the same report name, department and
 * customer, then inserting one row with the new email and enabled flag. Afterwards exactly one row
 * holds those three keys. Both statements are passed the caller's transaction. Nothing is read, so
 * the method returns null.
 */
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Report
{
	/// <summary>
	/// Stores whether and to which address a report type is delivered for a department and
	/// customer (report_delivery), replacing an earlier setting of the same three keys.
	/// </summary>
	public class SetReportDelivery : Query
	{
		public string ReportType
		{
			get { return (string) GetParameter("reporttype"); }
			set { SetParameter("reporttype", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string CustomerId
		{
			get { return (string) GetParameter("customerid"); }
			set { SetParameter("customerid", value); }
		}

		public string Email
		{
			get { return (string) GetParameter("email"); }
			set { SetParameter("email", value); }
		}

		public bool Enabled
		{
			get { return (bool) GetParameter("enabled"); }
			set { SetParameter("enabled", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@report_name"] = ReportType;
			// DepartmentId is written to the varid column of report_delivery.
			args["@varid"] = DepartmentId;
			args["@customerid"] = CustomerId;
			args["@email"] = Email;
			args["@enabled"] = Enabled;
			// The delete must run first; in the other order the newly inserted row would be
			// deleted again.
			transaction.DataStorage.ExecuteQuery("DELETE FROM report_delivery WHERE report_name=@report_name AND varid=@varid AND customerid=@customerid",
				DataSources.Configuration, transaction, "report_delivery", args);
			transaction.DataStorage.ExecuteQuery("INSERT INTO report_delivery (report_name, varid, customerid, email, enabled) " +
				"VALUES (@report_name, @varid, @customerid, @email, @enabled)", DataSources.Configuration, transaction, "report_delivery", args);
			return null;
		}
	}
}
