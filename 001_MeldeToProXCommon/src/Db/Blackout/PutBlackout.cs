/*
 * Saves one blackout period as a row of pxc_blackout within the caller's transaction, either
 * inserting a new row or replacing an existing one. The id actually used is then written back into
 * BlackoutData.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Db.Blackout;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Blackout {
	public class PutBlackout : Query {
		public BlackoutData BlackoutData {
			get { return (BlackoutData)GetParameter("boid"); }
			set { SetParameter("boid", value); }
		}
		
		private static readonly string _dataSource = DataSources.Configuration;
		public override DataSet Execute(StorageTransaction transaction) {
			//on regarde si c'est une nouvelle période de blackout
			int boId = BlackoutData.BlackoutId;
			// -1 marks a period that was never saved, and it gets a fresh id from the id factory
			// for pxc_blackout. Any other id is an update: RemoveBlackout deletes that row in the
			// same transaction and the insert below reuses the id, so id 7 is removed and written
			// again as 7.
			if(boId == -1)
				boId = transaction.DataStorage.IdFactory.GetIndex(_dataSource, "pxc_blackout");
			else {
				//c'est une mise à jour, efface le contenu
				RemoveBlackout remove = new RemoveBlackout();
				remove.BlackoutId = BlackoutData.BlackoutId;
				transaction.DataStorage.ExecuteQuery(remove, transaction);
			}

			//Insert la période de blackout
			StringBuilder sb = new StringBuilder();
			sb.Append("INSERT INTO pxc_blackout (boid, clientid, departmentid, subsystem, subsystemobj, subsysteminstance, detail, newvalue, oldvalue, dayofweek, reftime, before, after, repeat) VALUES (");
			// Text fields are quoted after DbUtil.Encode, enum fields go in as their int values,
			// and Before and After go in unquoted.
			sb.Append(boId).Append(", ");
			sb.Append("'").Append(DbUtil.Encode(BlackoutData.ClientId)).Append("', ");
			sb.Append("'").Append(DbUtil.Encode(BlackoutData.DepartmentId)).Append("', ");
			sb.Append((int)BlackoutData.Type).Append(", ");
			sb.Append("'").Append(DbUtil.Encode(BlackoutData.Object)).Append("', ");
			sb.Append("'").Append(DbUtil.Encode(BlackoutData.Instance)).Append("', ");
			sb.Append((int)BlackoutData.Detail).Append(", ");
			sb.Append("'").Append(DbUtil.Encode(BlackoutData.NewValue)).Append("', ");
			sb.Append("'").Append(DbUtil.Encode(BlackoutData.OldValue)).Append("', ");
			sb.Append((int)BlackoutData.DayOfWeek).Append(", ");
			sb.Append("'").Append(DbUtil.Encode(BlackoutData.ReferenceTime)).Append("', ");
			sb.Append(BlackoutData.Before).Append(", ");
			sb.Append(BlackoutData.After).Append(", ");
			sb.Append((int)BlackoutData.Period).Append(")");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);
			BlackoutData.BlackoutId = boId;
			return null;
		}
	}
}
