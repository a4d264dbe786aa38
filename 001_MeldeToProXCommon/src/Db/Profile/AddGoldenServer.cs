/*
 * Copies the current system profile of a client into a golden server. It reads the profile first,
 * deletes any golden server of that id in the department, and inserts the header row. It then
 * inserts the profile text as ordered pieces in pxp_golden_server_param, all in the caller's
 * transaction.
 */
using System;
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Profile
{
	/// <summary>
	/// Makes a golden (reference) server from the current system profile of a client, replacing
	/// a golden server of the same id.
	/// </summary>
	public class AddGoldenServer : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string ClientId
		{
			get { return (string) GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

		public string GoldenServerId
		{
			get { return (string) GetParameter("gserverid"); }
			set { SetParameter("gserverid", value); }
		}

		public string CustomerId
		{
			get { return (string) GetParameter("customerid", ""); }
			set { SetParameter("customerid", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			GetProfile get = new GetProfile();
			get.DepartmentId = DepartmentId;
			get.ClientIds = new string[] { ClientId };
			ProfileData[] profiles = ProfileData.GetProfileData(transaction.DataStorage.ExecuteQuery(get, transaction));
			// The profile is checked before anything is deleted, so a client without a profile
			// leaves an existing golden server untouched.
			if (profiles.Length == 0) throw new ArgumentException("Client " + ClientId + " has no profile.");

			// Deleting first turns the inserts below into a replacement of a golden server with
			// the same id.
			RemoveGoldenServer remove = new RemoveGoldenServer();
			remove.DepartmentId = DepartmentId;
			remove.GoldenServerId = GoldenServerId;
			transaction.DataStorage.ExecuteQuery(remove, transaction);

			Hashtable args = new Hashtable();
			args["@gserverid"] = GoldenServerId;
			args["@departmentid"] = DepartmentId;
			args["@customerid"] = DbUtil.Parse(CustomerId);
			args["@createdfrom"] = ClientId;
			// The golden server takes the profile's update time, not the time it was made.
			args["@updtime"] = DbUtil.Encode(profiles[0].UpdateTime);
			transaction.DataStorage.ExecuteQuery("INSERT INTO pxp_golden_server (gserverid, departmentid, customerid, createdfrom, updtime) " +
				"VALUES (@gserverid, @departmentid, @customerid, @createdfrom, @updtime)", DataSources.Profile, transaction, "goldensvr", args);

			// Only the first profile found is used, since one client id is asked for.
			string[] values = DbUtil.Split(profiles[0].SubsystemsPacketString(), PacketData.FieldSize);
			for (int i = 0; i < values.Length; i++)
			{
				// Each piece is stored with its index 0, 1, 2... as ppos, so reading by ppos
				// restores the text. Args is reused, and only @ppos and @pvalue change per row.
				args["@ppos"] = i;
				args["@pvalue"] = values[i];
				transaction.DataStorage.ExecuteQuery("INSERT INTO pxp_golden_server_param (gserverid, departmentid, ppos, pvalue) " +
					"VALUES (@gserverid, @departmentid, @ppos, @pvalue)", DataSources.Profile, transaction, "goldensvr", args);
			}
			return null;
		}
	}
}
