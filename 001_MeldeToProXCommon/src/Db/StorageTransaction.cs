using System;
using System.Collections;

namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// A unit of work over one or more data sources. The provider transaction of a data source is
	/// begun on first use and kept until the storage commits or rolls back the whole unit.
	/// </summary>
	public class StorageTransaction
	{
		private IDataStorage _dataStorage;
		private StorageTransaction _outer;
		private Hashtable _bySource = new Hashtable();
		private ArrayList _open = new ArrayList();

		internal StorageTransaction(IDataStorage dataStorage, StorageTransaction outer)
		{
			_dataStorage = dataStorage;
			_outer = outer;
		}

		public IDataStorage DataStorage
		{
			get { return _dataStorage; }
		}

		/// <summary>
		/// The transaction that was current on this thread when this one began.
		/// </summary>
		internal StorageTransaction Outer
		{
			get { return _outer; }
		}

		/// <summary>
		/// The provider transaction of the data source, begun through the storage on first use.
		/// A storage may hand out one object for several data sources; it is ended once.
		/// </summary>
		public object GetTransactionObject(string dataSource)
		{
			object tr = _bySource[dataSource];
			if (tr == null)
			{
				tr = _dataStorage.BeginTransaction(dataSource);
				_bySource[dataSource] = tr;
				if (!_open.Contains(tr))
					_open.Add(tr);
			}
			return tr;
		}

		/// <summary>
		/// Takes the next provider transaction still to be ended, or null when all are.
		/// </summary>
		internal object TakeNext()
		{
			if (_open.Count == 0)
			{
				_bySource.Clear();
				return null;
			}
			object tr = _open[0];
			_open.RemoveAt(0);
			return tr;
		}
	}
}
