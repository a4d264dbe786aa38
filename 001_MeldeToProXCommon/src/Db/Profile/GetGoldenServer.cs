/*
 * Reads golden servers with their profile pieces into one DataSet. It uses the inherited
 * department and customer filter plus GoldenServerId, which GetWhere picks up by its parameter
 * name gserverid.
 */
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Profile
{
	/// <summary>
	/// Reads golden servers ("goldensvr": gserverid, departmentid, customerid, createdfrom,
	/// updtime) with their profile text pieces ("goldensvr_param", related by
	/// "GoldenServerParam").
	/// </summary>
	public class GetGoldenServer : GetGoldenServerId
	{
		public string GoldenServerId
		{
			get { return (string) GetParameter("gserverid"); }
			set { SetParameter("gserverid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			Hashtable args = new Hashtable();
			// One where and one args serve all three uses below, since the markers are the same.
			string where = GetWhere(args);
			DataSet ds = transaction.DataStorage.ExecuteQuery("SELECT * FROM pxp_golden_server " + where,
				DataSources.Profile, transaction, "goldensvr", args);
			// Pieces come ordered by gserverid and ppos, so each server's text can be joined back
			// in order.
			ds.Merge(transaction.DataStorage.ExecuteQuery("SELECT gserverid, departmentid, ppos, pvalue FROM pxp_golden_server_param " +
				"WHERE departmentid IN (SELECT departmentid FROM pxp_golden_server " + where + ") " +
				"AND gserverid IN (SELECT gserverid FROM pxp_golden_server " + where + ") ORDER BY gserverid, ppos",
				DataSources.Profile, transaction, "goldensvr_param", args));
			// The relation spans both gserverid and departmentid, so a piece attaches only to the
			// server of its own department.
			QueryArgs.Relate(ds, "GoldenServerParam", "goldensvr", "goldensvr_param", "gserverid", "departmentid");
			return ds;
		}
	}
}
