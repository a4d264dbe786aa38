using System;
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db.Config
{
	/// <summary>
	/// Stores repository parameters in pxc_sys_param. Each given name is replaced; names not
	/// given keep their stored value.
	/// </summary>
	public class PutSystemParameter : Query
	{
		public Hashtable Values
		{
			get { return (Hashtable) GetParameter("values"); }
			set { SetParameter("values", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			PutValues(transaction, "pxc_sys_param", new Hashtable());
			return null;
		}

		/// <summary>
		/// Writes Values into table; every column in keys (such as the department) is part of
		/// each row's key besides pname.
		/// </summary>
		protected void PutValues(StorageTransaction transaction, string table, Hashtable keys)
		{
			string where = "pname=@pname";
			string columns = "pname, pvalue";
			string markers = "@pname, @pvalue";
			foreach (string key in keys.Keys)
			{
				where += " AND " + key.Substring(1) + "=" + key;
				columns += ", " + key.Substring(1);
				markers += ", " + key;
			}

			foreach (DictionaryEntry entry in Values)
			{
				Hashtable args = new Hashtable(keys);
				args["@pname"] = entry.Key;
				args["@pvalue"] = Convert.ToString(entry.Value);
				transaction.DataStorage.ExecuteQuery("DELETE FROM " + table + " WHERE " + where,
					DataSources.Configuration, transaction, "param", args);
				transaction.DataStorage.ExecuteQuery("INSERT INTO " + table + " (" + columns + ") VALUES (" + markers + ")",
					DataSources.Configuration, transaction, "param", args);
			}
		}

		public static void Put(string name, string value, DataStorage db)
		{
			Hashtable values = new Hashtable();
			values[name] = value;
			PutAll(values, db);
		}

		public static void PutAll(Hashtable values, DataStorage db)
		{
			PutSystemParameter query = new PutSystemParameter();
			query.Values = values;
			db.ExecuteQuery(query);
		}
	}
}
