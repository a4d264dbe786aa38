using System;
using System.Data;
using MeldeTo.ProX.Common.Communication;

namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// Client side of the repository: a query is sent as a packet ('q' query, 'y' command,
	/// 'Y' reporting query) and the server runs it and answers with its DataSet. One call at a
	/// time uses the stream; the heartbeat tests the same lock with Monitor.TryEnter(this).
	/// </summary>
	public class RemoteDataStorage : DataStorage
	{
		protected ProXNetworkStream _stream;

		public RemoteDataStorage(string host, int port)
		{
			_stream = new ProXNetworkStream(host, port);
		}

		public bool Connected
		{
			get { return _stream != null && _stream.Connected; }
		}

		public override DataSet ExecuteQuery(Query query)
		{
			return Send(new Packet(query, false));
		}

		/// <summary>
		/// The server runs the query in a transaction of its own; none is held on this side.
		/// </summary>
		public override DataSet ExecuteQuery(Query query, StorageTransaction transaction)
		{
			return ExecuteQuery(query);
		}

		public override DataSet ExecuteCommand(Query query)
		{
			return Send(new Packet(query, true));
		}

		public DataSet ExecuteReportingQuery(Query query)
		{
			return Send(new Packet(query, false, true));
		}

		private DataSet Send(Packet request)
		{
			lock(this)
			{
				_stream.Write(request);
				return _stream.Read().GetDataSet();
			}
		}

		public override void Dispose()
		{
			lock(this)
			{
				_stream.Dispose();
			}
		}
	}
}
