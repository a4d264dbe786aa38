/*
 * Holds one report request (department, name, target email, request time and named parameters),
 * built either from caller values or from a "report" DataRow whose "ReportParam" child rows supply
 * the parameters. GetReportData turns each row of the "report" table into one object, keeping row
 * order.
 */
using System;
using System.Data;
using System.Collections;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	[Serializable]
	public sealed class ReportData
	{
		#region PUBLIC STATE PROPERTIES
		public int ReportId
		{
			get { return _reportId; }
			set 
			{
				// -1 means unassigned, so the id can be set once: from -1 to 42 works, then
				// setting 43 throws while setting 42 again passes.
				if(_reportId != -1 && _reportId != value)
					throw new ArgumentException("Report ID cannot be changed (current value=" + _reportId + " new value=" + value + ")");
				_reportId = value; 
			}
		}
		public string DepartmentId { get{ return _departmentId; } }
		public string Name { get { return _name; } }
		public string TargetEmail { get { return _targetEmail; } }
		public DateTime RequestTime { get { return _requestTime; } }
		public Hashtable Parameters { get { return _params; } set { _params = value; } }
		#endregion 

		#region MEMBER VALUES
		string _departmentId;
		string _name;
		string _targetEmail;
		DateTime _requestTime;

		int _reportId = -1;
		Hashtable _params;
		#endregion 

		public ReportData(string departmentId, string name, string targetEmail, DateTime requestTime, Hashtable param)
		{
			_departmentId = departmentId;
			_name = name;
			// Copies the caller's table, so later changes to it don't reach this object.
			_params = new Hashtable(param);
			_reportId = -1;
			_requestTime = requestTime;
			_targetEmail = targetEmail;
		}
		
		public ReportData(DataRow report)
		{
			_departmentId = DbUtil.Parse(report["departmentid"]);
			_name = DbUtil.Parse(report["reportname"]);
			// The direct cast needs a boxed int in the column.
			_reportId = (int)report["reportid"];
			_requestTime = DbUtil.ParseDate(report["creationtime"]);
			_targetEmail = DbUtil.Parse(report["targetemail"]);
			_params = new Hashtable();

			DataRow reportParam;
			string name;
			string val;
			
			foreach(DataRow row in report.GetChildRows("ReportParam"))
			{
				reportParam = row;
				name = DbUtil.Parse(reportParam["pname"]);
				val = DbUtil.Parse(reportParam["pvalue"]);
				// Add throws if two child rows share a parameter name.
				_params.Add(name, val);
			}
		}

		public static ReportData[] GetReportData(DataSet data)
		{
			ReportData[] reports = new ReportData[data.Tables["report"].Rows.Count];
			for(int i = 0; i < reports.Length; i++)
			{
				reports[i] = new ReportData(data.Tables["report"].Rows[i]);
			}
			return reports;
		}
	}
}
