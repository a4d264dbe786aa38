/*
 * Replaces a client's stored profile. It removes the existing one through RemoveProfile and takes
 * a new id from the IdFactory. It then writes one header row and a series of parameter rows into
 * tables chosen by DbUtil.GetTableIndex from the client id and TableCount. The new profile id is
 * returned in a DataSet built by CreateDataSet.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Profile
{
	public class PutProfile : Query
	{
		private readonly string ProfileDataSource = DataSources.Profile;

		public PutProfile()
		{
		}

		public ProfileData ProfileData
		{
			get
			{
				return (ProfileData)GetParameter("profiledata");
			}

			set
			{
				SetParameter("profiledata", value);
			}
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			RemoveProfile remove = new RemoveProfile();
			remove.ClientId = ProfileData.ClientId;
			remove.DepartmentId = ProfileData.DepartmentId;

			transaction.DataStorage.ExecuteQuery(remove, transaction);

			int profileid = transaction.DataStorage.IdFactory.GetIndex(
					ProfileDataSource, "pxp_profile");

			int table = DbUtil.GetTableIndex(ProfileData.ClientId,
					ProfileData.TableCount);

			DateTime now = DateTime.Now;
			// The update time is capped at the current time, so a future UpdateTime is stored as
			// now while a past one is kept.
			DateTime updtime = (ProfileData.UpdateTime.CompareTo(now) <= 0) ?
				ProfileData.UpdateTime : now;

            StringBuilder sb = new StringBuilder();
			sb.Append("INSERT INTO pxp_profile_").Append(table);
			sb.Append(" (profileid, clientid, departmentid, updtime) VALUES( ");
			sb.Append(profileid).Append(", ");
			sb.Append("'").Append(DbUtil.Encode(ProfileData.ClientId)).Append("', ");
			sb.Append("'").Append(DbUtil.Encode(ProfileData.DepartmentId)).Append("', ");
			sb.Append("'").Append(DbUtil.Encode(updtime)).Append("')");

			transaction.DataStorage.ExecuteQuery(sb.ToString(), ProfileDataSource,
					transaction);

			// The subsystems packet string is split into chunks of PacketData.FieldSize, and chunk
			// i is stored with ppos i, which records the chunks' order.
			string[] values = DbUtil.Split(ProfileData.SubsystemsPacketString(),
					PacketData.FieldSize);

			for (int i = 0; i < values.Length; i++)
			{
				sb = new StringBuilder();
				sb.Append("INSERT INTO pxp_profile_param_").Append(table).Append(
						" (profileid, ppos, pvalue) VALUES( ");
				sb.Append(profileid).Append(", ");
				sb.Append(i).Append(", ");
				sb.Append("'").Append(DbUtil.Encode(values[i])).Append("')");

				transaction.DataStorage.ExecuteQuery(sb.ToString(), ProfileDataSource,
						transaction);
			}

			return CreateDataSet("profileid", profileid);
		}
	}

}
