using System;
using System.Collections;
using System.Data;

namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// Storage built on a few provider primitives (begin, commit, rollback and run SQL) that a
	/// subclass overrides for its database.
	/// </summary>
	public abstract class DataStorage : IDataStorage
	{
		[ThreadStatic]
		private static StorageTransaction _current;

		private IdFactory _idFactory;

		protected DataStorage()
		{
			_idFactory = new IdFactory(this);
		}

		public IdFactory IdFactory
		{
			get { return _idFactory; }
		}

		/// <summary>
		/// The innermost transaction begun on this thread and not yet ended.
		/// </summary>
		internal static StorageTransaction CurrentTransaction
		{
			get { return _current; }
		}

		#region Provider primitives
		public virtual object BeginTransaction(string dataSource)
		{
			return BeginTransaction(dataSource, IsolationLevel.ReadCommitted);
		}

		public virtual object BeginTransaction(string dataSource, IsolationLevel isolationLevel)
		{
			throw new NotSupportedException(GetType().Name + " has no transactions");
		}

		protected virtual void Commit(object transaction)
		{
			throw new NotSupportedException(GetType().Name + " has no transactions");
		}

		protected virtual void Rollback(object transaction)
		{
			throw new NotSupportedException(GetType().Name + " has no transactions");
		}

		/// <summary>
		/// Runs SQL outside any transaction; the result is one table named table.
		/// </summary>
		public virtual DataSet ExecuteCommand(string query, string dataSource, string table)
		{
			throw new NotSupportedException(GetType().Name + " runs no SQL");
		}

		/// <summary>
		/// Runs SQL inside the transaction, binding the @name markers of the SQL to the values of
		/// parameters (null binds as DBNull); the result is one table named table.
		/// </summary>
		public virtual DataSet ExecuteQuery(string query, string dataSource, StorageTransaction transaction, string table, Hashtable parameters)
		{
			throw new NotSupportedException(GetType().Name + " runs no SQL");
		}

		public virtual DataSet ExecuteReportingQuery(string query, string dataSource, StorageTransaction transaction, string table)
		{
			throw new NotSupportedException(GetType().Name + " runs no SQL");
		}
		#endregion

		public virtual DataSet ExecuteQuery(string query, string dataSource, StorageTransaction transaction, string table)
		{
			return ExecuteQuery(query, dataSource, transaction, table, null);
		}

		public DataSet ExecuteQuery(string query, string dataSource, StorageTransaction transaction)
		{
			return ExecuteQuery(query, dataSource, transaction, null);
		}

		public DataSet ExecuteQuery(string query, string dataSource, string table)
		{
			return ExecuteCommand(query, dataSource, table);
		}

		public DataSet ExecuteQuery(string query, string dataSource)
		{
			return ExecuteCommand(query, dataSource, null);
		}

		public DataSet ExecuteCommand(string query, string dataSource)
		{
			return ExecuteCommand(query, dataSource, null);
		}

		/// <summary>
		/// Runs the query in a transaction of its own: committed when Execute returns, rolled
		/// back when it throws.
		/// </summary>
		public virtual DataSet ExecuteQuery(Query query)
		{
			StorageTransaction transaction = BeginTransaction();
			try
			{
				DataSet ds = query.Execute(transaction);
				Commit(transaction);
				return ds;
			}
			catch
			{
				Rollback(transaction);
				throw;
			}
		}

		public virtual DataSet ExecuteQuery(Query query, StorageTransaction transaction)
		{
			return query.Execute(transaction);
		}

		public virtual DataSet ExecuteCommand(Query query)
		{
			return query.ExecuteCommand(this);
		}

		public virtual StorageTransaction BeginTransaction()
		{
			_current = new StorageTransaction(this, _current);
			return _current;
		}

		public virtual void Commit(StorageTransaction transaction)
		{
			End(transaction);
			// A provider transaction that fails to commit stays open for Rollback, as do the
			// ones after it.
			for (object tr = transaction.TakeNext(); tr != null; tr = transaction.TakeNext())
				Commit(tr);
		}

		public virtual void Rollback(StorageTransaction transaction)
		{
			End(transaction);
			for (object tr = transaction.TakeNext(); tr != null; tr = transaction.TakeNext())
				Rollback(tr);
		}

		private static void End(StorageTransaction transaction)
		{
			if (_current == transaction)
				_current = transaction.Outer;
		}

		public virtual void Dispose()
		{
		}
	}
}
