namespace MeldeTo.ProX.ProXiViewer
{
	/// <summary>
	/// Names and values of the customer report schedules: the parameter keys a schedule carries
	/// (the customer, as DbConnector.AddCustomerReportSchedule stores it, and the report type)
	/// and the values of the report cells of the schedule grid.
	/// </summary>
	public class ReportEngine
	{
		private ReportEngine()
		{
		}

		public static readonly string CUSTOMERID = "CustomerId";
		public static readonly string REPORTTYPE = "ReportType";
		public static readonly string YES = "Yes";
		public static readonly string NO = "No";
	}
}
