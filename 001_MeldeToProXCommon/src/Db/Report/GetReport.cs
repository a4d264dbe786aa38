/*
 * Both reads use one argument table and the Configuration source. The parameter read embeds the
 * report filter as a subselect, so it returns only parameters of reports that the first read
 * returns. The two tables are then linked on reportid.
 */
using System;
using System.Collections;
using System.Data;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Report
{
	/// <summary>
	/// Reads the report requests of a department made after FromTime ("report"), with their
	/// parameters ("report_param", related by "ReportParam").
	/// </summary>
	public class GetReport : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public DateTime FromTime
		{
			get { return (DateTime) GetParameter("fromtime"); }
			set { SetParameter("fromtime", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			args["@departmentid"] = DepartmentId;
			args["@fromtime"] = DbUtil.Encode(FromTime);
			// The comparison is strict, so a report created exactly at FromTime is left out. The
			// subselect reuses @departmentid and @fromtime from the same args.
			string reports = "SELECT reportid FROM pxc_report WHERE departmentid=@departmentid AND creationtime>@fromtime";

			DataSet ds = transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_report WHERE departmentid=@departmentid AND creationtime>@fromtime",
				DataSources.Configuration, transaction, "report", args);
			ds.Merge(transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_report_params WHERE reportid IN (" + reports + ")",
				DataSources.Configuration, transaction, "report_param", args));
			QueryArgs.Relate(ds, "ReportParam", "report", "report_param", "reportid");
			return ds;
		}
	}
}
