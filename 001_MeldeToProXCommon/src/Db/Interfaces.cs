/*
 * Declares two contracts. The first is a disposable data store that runs commands and queries,
 * given as a Query object or as text with a named data source, returns the results as a DataSet,
 * and opens, commits and rolls back transactions. The second is a receiver that gets batches of
 * alarms with their diagnostics and then a signal that reading has finished.
 */
namespace MeldeTo.ProX.Common.Db
{
    using System;
    using System.Data;
    using MeldeTo.ProX.Common.Data;

    public interface IDataStorage : IDisposable
    {                                
        IdFactory IdFactory { get; }

        System.Data.DataSet ExecuteCommand(Query query);
        System.Data.DataSet ExecuteCommand(string query, string dataSource);
        System.Data.DataSet ExecuteCommand(string query, string dataSource, string table);

        System.Data.DataSet ExecuteQuery(Query query);
        System.Data.DataSet ExecuteQuery(Query query, StorageTransaction transaction);
        System.Data.DataSet ExecuteQuery(string query, string dataSource);
        System.Data.DataSet ExecuteQuery(string query, string dataSource, string table);
        System.Data.DataSet ExecuteQuery(string query, string dataSource, StorageTransaction transaction);
        System.Data.DataSet ExecuteQuery(string query, string dataSource, StorageTransaction transaction, string table);
        System.Data.DataSet ExecuteQuery(string query, string dataSource, StorageTransaction transaction, string table, System.Collections.Hashtable parameters);
        System.Data.DataSet ExecuteReportingQuery(string query, string dataSource, StorageTransaction transaction, string table);

        StorageTransaction BeginTransaction();
        /// <summary>
        /// Unlike the parameterless overload, these overloads are typed as object rather than
        /// StorageTransaction, so their result needs a cast before it can be passed to Commit or
        /// Rollback.
        /// </summary>
        object BeginTransaction(string dataSource);
        object BeginTransaction(string dataSource, IsolationLevel isolationLevel);
        void Commit(StorageTransaction transaction);
        void Rollback(StorageTransaction transaction);
    }

    public interface IAlarmConsumer
    {
        void OnAlarmReceived(AlarmData[] alarms, DiagnosticData[] diags);
        /// <summary>
        /// Signals that reading has finished; the Exception parameter carries any failure.
        /// </summary>
        void OnReadDone(Exception error);
    }

}
