/*
 * Checks the transaction handling of DataStorage.ExecuteQuery(Query) using a storage that records
 * begin, commit and rollback calls. A query touching two data sources gets one transaction per
 * source, begun on the first use of that source. All of them are committed after success, or
 * rolled back when the query throws.
 */
using System;
using System.Collections;
using System.Data;
using MeldeTo.ProX.Common.Db;
using Xunit;

namespace Tests.Common
{
	public class DataStorageTests
	{
		// Records what the storage does with the provider transactions it hands out.
		private class RecordingStorage : DataStorage
		{
			public ArrayList Begun = new ArrayList();
			public ArrayList Committed = new ArrayList();
			public ArrayList RolledBack = new ArrayList();

			/// <summary>
			/// Returns the data source name as the provider transaction object, so the recorded
			/// lists show which sources were committed or rolled back.
			/// </summary>
			public override object BeginTransaction(string dataSource, IsolationLevel isolationLevel)
			{
				Begun.Add(dataSource);
				return dataSource;
			}

			protected override void Commit(object transaction)
			{
				Committed.Add(transaction);
			}

			protected override void Rollback(object transaction)
			{
				RolledBack.Add(transaction);
			}

			public override DataSet ExecuteQuery(string query, string dataSource, StorageTransaction transaction, string table, Hashtable parameters)
			{
				// Asking for the source's transaction object is the step the asserts expect to
				// trigger BeginTransaction, once per source.
				transaction.GetTransactionObject(dataSource);
				return new DataSet();
			}
		}

		private class TwoSourceQuery : Query
		{
			public bool Fail;

			public override DataSet Execute(StorageTransaction transaction)
			{
				transaction.DataStorage.ExecuteQuery("UPDATE a", DataSources.Configuration, transaction);
				transaction.DataStorage.ExecuteQuery("UPDATE b", DataSources.Live, transaction);
				// This second use of Live must reuse its transaction, since Begun lists Live only
				// once.
				transaction.DataStorage.ExecuteQuery("UPDATE c", DataSources.Live, transaction);
				if (Fail)
					throw new InvalidOperationException("failed");
				return Query.CreateDataSet("result");
			}
		}

		[Fact]
		public void QueryIsCommittedOnSuccessAndRolledBackWhenItThrows()
		{
			RecordingStorage db = new RecordingStorage();
			Assert.Equal("result", db.ExecuteQuery(new TwoSourceQuery()).Tables[0].TableName);
			Assert.Equal(new object[] { DataSources.Configuration, DataSources.Live }, db.Begun.ToArray());
			Assert.Equal(new object[] { DataSources.Configuration, DataSources.Live }, db.Committed.ToArray());
			Assert.Empty(db.RolledBack);

			db = new RecordingStorage();
			TwoSourceQuery failing = new TwoSourceQuery();
			failing.Fail = true;
			// The exception reaches the caller only after both sources are rolled back, and
			// nothing is committed.
			Assert.Throws<InvalidOperationException>(delegate { db.ExecuteQuery(failing); });
			Assert.Empty(db.Committed);
			Assert.Equal(new object[] { DataSources.Configuration, DataSources.Live }, db.RolledBack.ToArray());
		}
	}
}
