using System;
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// Hands out ids per key (usually a table name), counting from 0. The counters are kept in
	/// pxc_id_counter(idkey, nextid) and drawn inside the transaction current on the calling
	/// thread, so a rolled back transaction gives its ids back.
	/// </summary>
	public class IdFactory
	{
		private DataStorage _dataStorage;

		internal IdFactory(DataStorage dataStorage)
		{
			_dataStorage = dataStorage;
		}

		public int GetIndex(string dataSource, string key)
		{
			StorageTransaction transaction = DataStorage.CurrentTransaction;
			if (transaction == null || transaction.DataStorage != _dataStorage)
				throw new InvalidOperationException("No open transaction to draw the id '" + key + "' in");

			Hashtable args = new Hashtable();
			args["@idkey"] = key;
			// Updating first locks the counter row, so two transactions never read the same value.
			_dataStorage.ExecuteQuery("UPDATE pxc_id_counter SET nextid = nextid + 1 WHERE idkey = @idkey", dataSource, transaction, "counter", args);
			DataSet ds = _dataStorage.ExecuteQuery("SELECT nextid FROM pxc_id_counter WHERE idkey = @idkey", dataSource, transaction, "counter", args);
			if (ds.Tables[0].Rows.Count > 0)
				return Convert.ToInt32(ds.Tables[0].Rows[0][0]) - 1;

			_dataStorage.ExecuteQuery("INSERT INTO pxc_id_counter (idkey, nextid) VALUES (@idkey, 1)", dataSource, transaction, "counter", args);
			return 0;
		}
	}
}
