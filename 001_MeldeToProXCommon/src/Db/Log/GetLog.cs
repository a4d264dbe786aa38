using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Log
{
	/// <summary>
	/// Reads the event logs of one client ("log", with their text pieces in "log_param",
	/// related by "LogParam"), of one log when LogName is set, updated within the given dates.
	/// </summary>
	public class GetLog : Query
	{
		public string ClientId
		{
			get { return (string) GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string LogName
		{
			get { return (string) GetParameter("logname"); }
			set { SetParameter("logname", value); }
		}

		// Unset dates read back as DbUtil.NOT_SET, which disables that bound.
		public DateTime UpdateBeginDate
		{
			get { return (DateTime) GetParameter("updatebegindate", DbUtil.NOT_SET); }
			set { SetParameter("updatebegindate", value); }
		}

		public DateTime UpdateEndDate
		{
			get { return (DateTime) GetParameter("updateenddate", DbUtil.NOT_SET); }
			set { SetParameter("updateenddate", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			ArrayList conditions = new ArrayList();
			conditions.Add("(clientid=@clientid)");
			args["@clientid"] = ClientId;
			conditions.Add("(departmentid=@departmentid)");
			args["@departmentid"] = DepartmentId;
			if (HasParameter("logname"))
			{
				conditions.Add("(logname=@logname)");
				args["@logname"] = LogName;
			}
			if (!UpdateBeginDate.Equals(DbUtil.NOT_SET))
			{
				conditions.Add("(updtime>=@begin)");
				args["@begin"] = DbUtil.Encode(UpdateBeginDate);
			}
			if (!UpdateEndDate.Equals(DbUtil.NOT_SET))
			{
				conditions.Add("(updtime<=@end)");
				args["@end"] = DbUtil.Encode(UpdateEndDate);
			}

			DataSet ds = new DataSet();
			QueryArgs.ReadShard(transaction, DataSources.Live, "pxl_log", DbUtil.GetTableIndex(ClientId, LogData.TableCount), "logid",
				GetWhereClause(conditions), args, ds, "log");
			return QueryArgs.Relate(ds, "log", "logid", "LogParam");
		}
	}
}
