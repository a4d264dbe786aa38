/*
 * Writes one log entry per subsystem of a LogData, all through the given transaction. Each entry
 * is a header row in a numbered pxl_log table, and its serialized subsystem text, cut into pieces,
 * goes as rows into the matching pxl_log_param table.
 */
using System;
using System.Text;
using System.Data;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db.Log {
  public class PutLog : Query {
		public LogData LogData { get { return (LogData) GetParameter("logdata"); } set { SetParameter("logdata", value); } }

		public override DataSet Execute(StorageTransaction transaction) {
      // The table suffix depends only on the client id and table count, so every row of one call
      // goes to the same pair of tables.
      int tableIdx = DbUtil.GetTableIndex(LogData.ClientId, LogData.TableCount);
			for(int si = 0; si < LogData.SubsystemData.Length; si++) {
				// A new id per subsystem links the header row to its parameter rows.
				int logId = transaction.DataStorage.IdFactory.GetIndex(DataSources.Live, "pxl_log");
				StringBuilder query = new StringBuilder();
				query.Append("INSERT INTO pxl_log_").Append(tableIdx).Append(" (logid, clientid, departmentid, logname, updtime) VALUES( ");
				query.Append(logId).Append(", ");
				query.Append("'").Append(DbUtil.Encode(LogData.ClientId)).Append("', ");
				query.Append("'").Append(DbUtil.Encode(LogData.DepartmentId)).Append("', ");
				query.Append("'").Append(DbUtil.Encode(LogData.SubsystemData[si].Name)).Append("', ");
				query.Append("'").Append(DbUtil.Encode(LogData.UpdateTime)).Append("')");
				
        transaction.DataStorage.ExecuteQuery(query.ToString(), DataSources.Live, transaction);
				
        string packetData = LogData.SubsystemData[si].ToPacketString();
				// The text is split into pieces sized by PacketData.FieldSize, and each piece is
				// stored with its index in ppos, which records the order of the pieces.
				string[] strings = DbUtil.Split(packetData, PacketData.FieldSize);
				for(int pi = 0; pi < strings.Length; pi++) {
					query = new StringBuilder();
					query.Append("INSERT INTO pxl_log_param_").Append(tableIdx).Append(" (logid, ppos, pvalue) VALUES( ");
					query.Append(logId).Append(", ");
					query.Append(pi).Append(", ");
					// Single quotes are doubled so the piece stays a valid SQL string literal.
					query.Append("'").Append(strings[pi].Replace("'", "''")).Append("')");
					transaction.DataStorage.ExecuteQuery(query.ToString(), DataSources.Live, transaction);
				}
			}
			return null;
		}
	}
}
