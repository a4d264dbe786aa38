/*
 * Replaces the stored Windows update list for one client in a department's own table, named
 * pxc_client_update_ followed by the department code. It first reads every row of that table and
 * remembers each status under client id plus guid. It then deletes this client's rows and inserts
 * one row per tab-separated line of ListOfUpdates, carrying over the remembered status when the
 * same guid appears again. A department code of -1 makes the call do nothing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MeldeTo.ProX.Common.Db.Patch
{
	using Util = MeldeTo.Util;

	public class AddWindowsUpdate : Query
	{
		public Data.WindowsUpdateData WindowsUpdate {
			get { return (Data.WindowsUpdateData) base.GetParameter("windowsupdate"); }
			set { base.SetParameter("windowsupdate", value); }
		}
		
		private static readonly string _dataSource = DataSources.Configuration;

		public override DataSet Execute(StorageTransaction transaction)
		{
			string updateString = this.WindowsUpdate.ListOfUpdates;
			string[] data = updateString.Split('\n');
			int depCode = Department.GetDepartmentCode.GetCode(this.WindowsUpdate.DepartmentId, transaction.DataStorage);
			if (depCode > -1) {
				string tableName = "pxc_client_update_" + depCode;
				Dictionary<string, string> clientUpdate = new Dictionary<string, string>();
				// The status map must be built before the delete, because the delete removes the
				// rows it is read from. It reads the rows of all clients, not only this one.
				DataSet ds = transaction.DataStorage.ExecuteQuery("SELECT * from "+tableName, _dataSource, transaction,"currentpatches");
				foreach (DataRow row in ds.Tables["currentpatches"].Rows) {
					string clientId = Util.DbUtil.Parse(row["clientid"]);
					string guid = Util.DbUtil.Parse(row["guid"]);
					string status = Util.DbUtil.Parse(row["status"]);
					// The key is client id and guid joined with no separator; Dictionary.Add
					// throws if two rows produce the same key.
					clientUpdate.Add(clientId + guid, status);
				}

				transaction.DataStorage.ExecuteQuery("DELETE from " + tableName + " where clientid = '" + Util.DbUtil.Encode(this.WindowsUpdate.ClientId) + "'", _dataSource, transaction);

				foreach (string eachline in data) {
					string[] segment = eachline.Split('\t');
					// Field order is 0 guid, 1 title, 2 required, 3 reboot, 4 severity, 5
					// category, 6 failures. Lines with fewer than seven fields, such as an empty
					// last line, are skipped.
					if (segment.Length > 6) {
						StringBuilder sb = new StringBuilder("");
						sb.Append("INSERT INTO " + tableName + " (clientid, customer, guid, title, required, reboot, exclusive, status, severity, category, failures) VALUES (");
						sb.Append("'").Append(Util.DbUtil.Encode(this.WindowsUpdate.ClientId)).Append("', ");
						sb.Append("'").Append(Util.DbUtil.Encode(this.WindowsUpdate.Customer)).Append("', ");
						sb.Append("'").Append(Util.DbUtil.Encode(segment[0])).Append("', ");
						sb.Append("'").Append(Util.DbUtil.Encode(segment[1])).Append("', ");
						sb.Append(ToSqlNumber(segment[2])).Append(", ");
						sb.Append(ToSqlNumber(segment[3])).Append(", ");
						string status = "";
						string keyTemp = this.WindowsUpdate.ClientId + segment[0];
						if (clientUpdate.ContainsKey(keyTemp)) {
							status = clientUpdate[keyTemp];
						}
						// exclusive is always written as 0. status is the earlier value for this
						// guid, or empty for an update not stored before.
						sb.Append(0).Append(", '" + Util.DbUtil.Encode(status) + "', ");
						sb.Append(ToSqlNumber(segment[4])).Append(", ");
						sb.Append("'").Append(Util.DbUtil.Encode(segment[5])).Append("' ");
						sb.Append(","+ToSqlNumber(segment[6])).Append(") ");

						transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Turns a text field into a numeric SQL literal. true and false become 1 and 0, and a
		/// number is rewritten in invariant culture, so " 3 " gives 3. Null or anything that does
		/// not parse gives 0.
		/// </summary>
		private static string ToSqlNumber(string value)
		{
			if (value == null) { return "0"; }
			string trimmed = value.Trim();
			bool flag;
			if (bool.TryParse(trimmed, out flag)) { return flag ? "1" : "0"; }
			decimal number;
			if (decimal.TryParse(trimmed, NumberStyles.Float, CultureInfo.InvariantCulture, out number)) {
				return number.ToString(CultureInfo.InvariantCulture);
			}
			return "0";
		}
	}
}
