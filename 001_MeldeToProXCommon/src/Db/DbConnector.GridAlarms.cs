using System;
using System.Collections;
using System.IO;
using System.Threading;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db.Alarm;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.Util;
using MeldeTo.Util.SyslogClient;

namespace MeldeTo.ProX.Common.Db
{
	/// <summary>
	/// DbConnector encapsulates base methods to read the data required on Dashboard and AlarmViewer.
	/// It contains application specific implementation methods.
	/// </summary>
	public abstract partial class DbConnector : IDisposable
	{
		#region GridData methods

		/// <summary>
		/// Tells the DbGridData which columns, in which order, selected from the repository the client is interested to have to display the data on the grid.
		/// It returns the entire list of connected devices since a new client connected and shows some default data.
		/// </summary>
		/// <param name="selectedColumns">An array of MetadataMapping columns.</param>
		/// <returns>A string array of values.</returns>
		public string[][] GetGridData(string[] selectedColumns)
		{
			return GetGridData(selectedColumns, -1, null, null, null, false);
		}

		/// <summary>
		/// Tells the DbGridData which columns, in which order, selected from the repository the client is interested to have to display the data on the grid.
		/// </summary>
		/// <param name="selectedColumns">An array of MetadataMapping columns.</param>
		/// <param name="alarmMinutesBack">Returns client data based on an alarm time window, in minutes, that goes back from the current time. 0 to return ALL devices that are either working or not, -1 to return all devices both in alarm or not, any other value to filter by alarm time.</param>
		/// <param name="filterBy">Filter the returned devices by the specific column provided.</param>
		/// <param name="filter">Filter the returned devices with the value provided.</param>
		/// <returns>A string array of values.</returns>
		public string[][] GetGridData(string[] selectedColumns, int alarmMinutesBack, string filterBy, string filter)
		{
			return GetGridData(selectedColumns, alarmMinutesBack, filterBy, filter, null, false);
		}

		public string[][] GetGridData(string[] selectedColumns, int alarmMinutesBack, string filterBy, string filter, bool reload)
		{
			return GetGridData(selectedColumns, alarmMinutesBack, filterBy, filter, null, reload);
		}

		public string[][] GetGridData(string[] selectedColumns, int alarmMinutesBack, string filterBy, string filter, string customerId, bool reload)
		{
			return GetGridData(selectedColumns, alarmMinutesBack, filterBy, filter, customerId, null, reload);
		}

		public string[][] GetGridData(string[] selectedColumns, int alarmMinutesBack, string filterBy, string filter, string customerId, bool? virtualAgents, bool reload)
		{
			// NOT_SET means no time window, so GetFilteredClients skips the alarm-time test. A
			// positive value sets the window start, e.g. 30 at 10:00 server time gives 09:30.
			DateTime begin = DbUtil.NOT_SET;
			if (alarmMinutesBack > 0)
			{
				begin = ServerNow;
				begin = begin.Subtract(new TimeSpan(0, alarmMinutesBack, 0));
			}
			// Empty strings count as "no filter", so callers can pass blanks from UI fields
			// without matching only empty columns.
			if (filterBy != null && filterBy.Equals(String.Empty)) filterBy = null;
			if (filter != null && filter.Equals(String.Empty)) filter = null;

			// ShowLocker runs before the lock is taken. Every public entry point that locks this
			// object follows the same pattern.
			ShowLocker();

			// This lock also stops the background refresh from touching _gridCache.
			// DoBackgroundUpdate only uses TryEnter, so it skips a cycle rather than wait behind
			// this call.
			lock(this)
			{
				try 
				{
					BeginDataTransfer();
					InitGridCache(reload);
					// alarmMinutesBack == 0 turns on activeOnly, which keeps only clients whose
					// indicator column equals AlarmRed.
					Hashtable filteredClients = GetFilteredClients(begin, filterBy, filter, customerId, alarmMinutesBack == 0);
					ArrayList result = new ArrayList(filteredClients.Keys.Count);
					foreach (string clientId in filteredClients.Keys)
					{
						Hashtable clientData = (Hashtable)filteredClients[clientId];
						if (virtualAgents.HasValue)
						{
							// A client without the virtual column is treated as not virtual, so it
							// is returned only when virtualAgents is false or unset.
							string virtualString = (string)clientData[IsVirtualColumn];
							bool isVirtual = virtualString == null ? false : DbUtil.ParseBool(virtualString);
							if (virtualAgents.Value != isVirtual) continue;
						}

						string[] row = new string[selectedColumns.Length];
						for (int i=0; i<selectedColumns.Length; i++)
						{
							string data = (string)clientData[selectedColumns[i]];
							// Missing columns become empty strings, so every row has exactly
							// selectedColumns.Length entries and the grid stays rectangular.
							if (data == null) data = String.Empty;
							row[i] = data;
						}

						result.Add(row);
					}

					string[][] gridData = new string[result.Count][];
					for(int i=0; i<result.Count; i++)
					{
						gridData[i] = (string[]) result[i];
					}
					return gridData;
				} 
				catch (Exception e) 
				{
					// On any failure the caller gets an empty grid instead of an exception.
					ShowError("Unable to read client data. Maybe connection with repository has been lost.", e);
					return new string[0][];
				} 
				finally 
				{
					EndDataTransfer();
					// The flag is reset after every read, whether it succeeded or failed. It goes
					// true again only after a full load, a flush, or a background refresh that
					// brought new rows.
					_gridCacheUpdated = false;
				}
			}
		}

		private Hashtable GetFilteredClients(DateTime begin, string filterBy, string filterValue, string customerId, bool activeOnly)
		{
			// filterBy is a caller-facing name. ToFilterLabel maps it to the key actually stored
			// in each client's Hashtable.
			string filterColumn = (filterBy == null) ? null : ToFilterLabel(filterBy);
			// The window start is encoded with the same format as the stored alarm times, so the
			// comparisons below work on strings.
			string active = DbUtil.Encode(begin);

			Hashtable result = new Hashtable(_gridCache.Count);
			foreach (Hashtable clientData in _gridCache.Values)
			{
				string clientId = (string)clientData[ClientIdColumn];
				if (!active.Equals(DbUtil.NOT_SET_STRING))
				{
					string beginDate = (string) clientData[BeginAlarmTimeColumn];
					string endDate = (string) clientData[EndAlarmTimeColumn];

					// Clients never in alarm are dropped. Clients whose alarm ended before the
					// window start are also dropped, while an alarm with no end time still counts
					// as ongoing. The ordering relies on CompareTo of the encoded strings, so it
					// is only chronological if DbUtil.Encode produces strings that sort by time.
					if (beginDate.Equals(DbUtil.NOT_SET_STRING) ||
						     (!endDate.Equals(DbUtil.NOT_SET_STRING) &&
						     endDate.CompareTo(active) < 0)) {
						continue;
					}
				}

				//check filter criteria
				if (filterColumn != null && filterValue != null &&
					!filterValue.Equals((string)clientData[filterColumn], StringComparison.CurrentCultureIgnoreCase))
				{
					continue;
				}

				if (activeOnly) {
		                	// This calls Equals on the column value directly, so every cached
		                	// client is expected to carry ActiveAlarmIndicatorColumn.
		                	bool activeClient = clientData[ActiveAlarmIndicatorColumn].Equals(AlarmRed);
					if (!activeClient) {
		    				continue;
					}
		        	}

				if (customerId != null && !customerId.Equals((string)clientData[CustomerColumn], StringComparison.CurrentCultureIgnoreCase)) {
					continue;
				}

				// Results are keyed by client id, so two cache entries with the same id collapse
				// into one.
				result[clientId] = clientData;
			}
			return result;
		}

		private void InitGridCache(bool reload)
		{
			try
			{
				//Only reload if required or do not have a cache
				if (!reload && _gridCache != null) return;

				// getAll resets the update watermark, so this is a full load rather than an
				// incremental one.
				_gridCache = GetGridCacheData(true);
				_gridCacheUpdated = true;
				// Only one refresh thread is started per connector. FlushGridCache clears the
				// field so the next load can start a new thread.
				if (_gridThread == null) 
				{
					_gridThread = new Thread(new ThreadStart(DoBackgroundUpdate));
					_gridThread.Start();
				}
			}
			catch(Exception e)
			{
				SyslogClient.LocalSyslog.Log(e);
				// The cache is flushed before rethrowing, so the next call attempts a full reload
				// instead of reusing a half-built state.
				FlushGridCache();
				throw e;
			}
		}

		public void FlushGridCache()
		{
			try
			{
				// Interrupting the sleeping refresh thread makes Thread.Sleep throw. The loop then
				// ends because running becomes false.
				_gridCache = null;
				_gridCacheUpdated = true;
				if (_gridThread != null)
				{
					_gridThread.Interrupt();
					_gridThread = null;
				}
			}
			catch(Exception e)
			{
				SyslogClient.LocalSyslog.Log(e);
				_gridCache = null;
				_gridCacheUpdated = true;
				_gridThread = null;
			}
		}

		private Hashtable GetGridCacheData(bool getAll) 
		{
			// With no repository there is nothing to read. An empty table keeps callers working
			// and counts as "no changes".
			if (Repository == null) return new Hashtable();

			// The watermark from before this read is kept so that a refresh which made no progress
			// can be detected below.
			DateTime begin = _lastGridCacheUpdate;
			try
			{ 
				BeginDataTransfer();
				InitColumnCache();
				InitExtensionColumnCache();
				if (getAll) 
				{
					_lastGridCacheUpdate = DbUtil.NOT_SET;
				}
				// Passing _lastGridCacheUpdate asks only for clients updated since that time.
				// NOT_SET asks for all of them.
				Hashtable freshClientData = Client.GetGrid.GetClientData(DepartmentId, _lastGridCacheUpdate,
					_mappingCache, _extColumnsCache, Repository);

				foreach (Hashtable clientData in freshClientData.Values) 
				{
					DateTime tempDate = DbUtil.ParseDate((string)clientData[UpdateTimeColumn]);
					// The watermark advances to the newest update time among the returned clients.
					if (_lastGridCacheUpdate.Equals(DbUtil.NOT_SET) || tempDate.CompareTo(_lastGridCacheUpdate) > 0) 
					{
						_lastGridCacheUpdate = tempDate;
					}
				}

				if (getAll)
				{
					// -1 can never equal a row count, so the first incremental refresh after a
					// full load is never treated as a repeat.
					_previousCallCount = -1;
				}
				else
				{
					int numberOfClients = freshClientData.Count;
					//is this the same data we got last time around. We are clearning the list
					//and giving the _lastGridCacheUpdate an extra second to see if there is data
					if (freshClientData.Count > 0 && _previousCallCount == freshClientData.Count && _lastGridCacheUpdate.Equals(begin))
					{
						_lastGridCacheUpdate = _lastGridCacheUpdate.Add(new TimeSpan(0,0,1));
						freshClientData.Clear();
					}
					// The count of the rows actually returned is remembered, even when they were
					// discarded above.
					_previousCallCount = numberOfClients;
				}

				return freshClientData;
			} 
			catch (Exception e) 
			{
				SyslogClient.LocalSyslog.Log(e);
				return new Hashtable();
			} 
			finally 
			{
				EndDataTransfer();
			}
		}

		private void DoBackgroundUpdate() 
		{
			bool running = true;

			while (running) 
			{
				try 
				{
					try 
					{
						// The interval between refreshes is _gridRefreshRate. The first refresh
						// happens only after one full interval.
						Thread.Sleep(_gridRefreshRate);
					} 
					catch (Exception) 
					{
						// Any exception here, normally ThreadInterruptedException from
						// FlushGridCache, ends the loop after this pass.
						running = false;
					}

					// The thread never waits for the lock. If a foreground call holds it, this
					// cycle is skipped and retried after the next sleep.
					if (Monitor.TryEnter(this)) 
					{
						try 
						{
							// The cache is only refreshed if it still exists; a flush sets it to
							// null.
							if (running && _gridCache != null) 
							{
								Hashtable freshClientData = GetGridCacheData(false);

								// The flag stays set until a read resets it, so a cycle that
								// brings nothing keeps a change nobody has read yet.
								if (freshClientData.Count > 0)
									_gridCacheUpdated = true;
								foreach (string key in freshClientData.Keys) 
								{
									// Refreshed clients replace their cached entries. The cached
									// alarms for those clients are dropped so they are read again.
									_gridCache[key] = freshClientData[key];
									_alarmCache.Remove(key);
								}
							}
						} 
						finally 
						{
							Monitor.Exit(this);
						}
					}
				} 
				catch (Exception e) 
				{
					// Errors are logged and the loop continues. Only errors after the stop request
					// go unlogged.
					if (running) SyslogClient.LocalSyslog.Log(e);
				}
			}
		}

		public int GetTotClients()
		{
			ShowLocker();
			lock (this)
			{
				try 
				{
					BeginDataTransfer();
					InitGridCache(false);
					// InitGridCache rethrows on failure, so a null cache here ends up in the
					// catch, which returns 0.
					if (_gridCache == null) return 0;
					return _gridCache.Count;
				} 
				catch (Exception e) 
				{
					SyslogClient.LocalSyslog.Log(e);
					return 0;
				} 
				finally 
				{
					EndDataTransfer();
				}
			}
		}

		public int GetNumClientsWithAlarms()
		{
			try 
			{
				int nClients = 0;
				// This calls GetGridData with no time window, so every cached client is counted
				// when its indicator equals AlarmRed.
				string[][] alarms = GetGridData(new string[] { ActiveAlarmIndicatorColumn} );
				for (int i = 0; i < alarms.GetLength(0); i++)
				{
					if (alarms[i][0].Equals(AlarmRed))
					{
						nClients++;
					}
				}
				return nClients;
			} 
			catch (Exception e) 
			{
				SyslogClient.LocalSyslog.Log(e);
				return 0;
			}
		}

		public int GetNumClientsWithRebootAlarms()
		{
			ShowLocker();
			lock (this)
			{
				try 
				{
					BeginDataTransfer();
					GetAlarmCount query = new GetAlarmCount();								
					query.DepartmentId = DepartmentId;
					query.SubsystemType = SubsystemType.Reboot;
					query.SubsystemName = String.Empty;
					query.SubsystemActive = true;					
					// Reboot alarms are counted only if they became active within the last 24
					// hours of local time, converted to server time.
					query.ActiveBeginDate = LocalToServerTime(DateTime.Now.Subtract(new TimeSpan(1,0,0,0)));
					return Query.GetNumericResult(_repository.ExecuteQuery(query), "alarm");
				} 
				catch (Exception e) 
				{
					SyslogClient.LocalSyslog.Log(e);
					return 0;
				} 
				finally 
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// 
		/// 
		/// This method has been deprecated and has no effect when called.
		/// 
		/// 
		/// Returns number of clients disconnected from media server.
		/// This is a method introduced in C24 to read client data about
		/// communication. Meaning, when end point says that it did not 
		/// manage to connect to media server, it is considered 
		/// disconnected (inactive).
		/// </summary>
		/// <returns>Number of disconnected devices.</returns>
		[Obsolete("This always returns 0 as we are not issuing disconnection alarms any longer")]
		public int GetNumClientsDisconnected()
		{
			return 0;
		}

		/// <summary> Reads alarms from the repository.
		/// The begining of the search may be restricted, in two ways.
		/// FromTime is a global bound: no data older than that should be retrieved.
		/// ActiveFromTime and ActiveToTime specify the time range to pick alarms from,
		/// unless the corresponding alarms have been cleared, or there is no better alarm.
		/// This method will wait for query to return before returning.
		/// </summary>
		/// <param name="consumer">The AlarmConsumer that receives the results as they come.</param>
		/// <param name="devices">List of devices to filter; see PFP-3194</param>
		/// <param name="fromTime">The lower bound for the active alarms time interval.</param>
		/// <param name="activeOnly">Whether to only return currently active alarms.</param>
		/// <param name="activeFromTime">The initial time in the range when to look for alarms.</param>
		/// <param name="activeToTime">The final time in the range when to look for alarms</param>
		/// <returns>job</returns>
		public ReadAlarmJob BeginGetAlarm(IAlarmConsumer consumer, IList devices, DateTime fromTime, bool activeOnly, DateTime activeFromTime, DateTime activeToTime)
		{
			// -1 for first, plus null environmental and no diagnostics, is the default used when
			// no limit or type filter is wanted.
			return BeginGetAlarm(consumer, devices, fromTime, activeOnly, activeFromTime, activeToTime, null, false, -1);
		}

		public ReadAlarmJob BeginGetAlarm(IAlarmConsumer consumer, IList devices, DateTime fromTime, bool activeOnly, DateTime activeFromTime, DateTime activeToTime, bool? environmental, bool addDiagnostics, int first)
		{
			ShowLocker();
			lock (this)
			{
				// The job is only queued here. Its results reach the consumer as the queue is
				// processed.
				ReadAlarmJob job = new ReadAlarmJob(this, consumer, devices, fromTime, activeOnly, activeFromTime, activeToTime, environmental, addDiagnostics, first);
				_alarmReaders.Enqueue(job);
				return job;
			}
		}

		public ReadResolvedAlarmJob BeginGetResolvedAlarm(IAlarmConsumer consumer, IList devices, DateTime fromTime, DateTime toTime, bool? environmental, bool addDiagnostics)
		{
			ShowLocker();
			lock (this)
			{
				ReadResolvedAlarmJob job = new ReadResolvedAlarmJob(this, consumer, devices, fromTime, toTime, environmental, addDiagnostics);
				_alarmReaders.Enqueue(job);
				return job;
			}
		}

		/// <summary>  
		/// Returns detail alarm information from the repository.
		/// </summary>
		/// <param name="alarmId">The id of alarm requested.</param>
		public AlarmData GetAlarm(int alarmId) {
			return GetAlarm(alarmId, null);
		}
	
		public AlarmData GetAlarm(int alarmId, string clientId) {
			try 
			{
				BeginDataTransfer();
				GetAlarm query = new GetAlarm();
				query.AlarmId = alarmId;
				AlarmData[] result = AlarmData.GetAlarmData(_repository.ExecuteQuery(query));
				// Anything other than exactly one match, including none, is reported as null.
				if (result.Length != 1) {
					return null;
				} 
				else if (clientId == null || clientId.Equals(result[0].ClientId)) {
					return result[0];
				} 
				else 
				{
					return null;
				}
			} 
			catch (Exception e) 
			{
				ShowError(e);
				return null;
			} 
			finally 
			{
				EndDataTransfer();
			}
		}

		public AlarmData[] GetAlarm(DateTime fromTime, bool activeOnly, string filterBy, string filterValue)
		{
			return GetAlarm(fromTime, activeOnly, filterBy, filterValue, null);
		}

		/// <summary>
		/// Loads the grid cache if needed and picks the clients that match the filter and
		/// customer, under the lock the background refresh writes the cache under. NOT_SET and
		/// activeOnly false select every cached client that matches; time limits are applied by
		/// the alarm query instead.
		/// </summary>
		private Hashtable GetCachedClients(string filterBy, string filterValue, string customerId)
		{
			ShowLocker();
			lock (this)
			{
				InitGridCache(false);
				return GetFilteredClients(DbUtil.NOT_SET, filterBy, filterValue, customerId, false);
			}
		}

		/// <summary>
		/// Returns all alarm messages for clients that belong to a customer and its branches.
		/// </summary>
		/// <param name="fromTime">The lower bound for the active alarms time interval.</param>
		/// <param name="activeOnly">Whether to only return currently active alarms.</param>
		/// <returns></returns>
		public AlarmData[] GetAlarm(DateTime fromTime, bool activeOnly, string filterBy, string filterValue, string customerId)
		{
			try 
			{
				BeginDataTransfer();
				Hashtable clientData = GetCachedClients(filterBy, filterValue, customerId);
				// No matching clients means an empty result without querying alarms.
				if (clientData.Count == 0) 
				{
					return new AlarmData[0];
				}

				ArrayList clientIds = new ArrayList(clientData.Keys);
				return GetAlarm(clientIds, fromTime, activeOnly, DbUtil.NOT_SET, DbUtil.NOT_SET, null, -1);
			} 
			finally 
			{
				EndDataTransfer();
			}
		}

		public AlarmData[] GetAlarm(DateTime fromTime, bool activeOnly, string filterBy, string filterValue, string customerId, DateTime activeFromTime, DateTime activeToTime, bool? environmental, int first)
		{
			try 
			{
				BeginDataTransfer();
				Hashtable clientData = GetCachedClients(filterBy, filterValue, customerId);
				if (clientData.Count == 0)
				{
					return new AlarmData[0];
				}

				ArrayList clientIds = new ArrayList(clientData.Keys);
				return GetAlarm(clientIds, fromTime, activeOnly, activeFromTime, activeToTime, environmental, first);
			} 
			finally 
			{
				EndDataTransfer();
			}
		}

		public object[] GetAlarmAndDiagnostics(DateTime fromTime, bool activeOnly, string filterBy, string filterValue, string customerId, DateTime activeFromTime, DateTime activeToTime, bool? environmental, int first)
		{
			try 
			{
				BeginDataTransfer();
				Hashtable clientData = GetCachedClients(filterBy, filterValue, customerId);
				if (clientData.Count == 0)
				{
					return new object[0];
				}

				ArrayList clientIds = new ArrayList(clientData.Keys);
				return GetAlarmAndDiagnostics(clientIds, fromTime, activeOnly, activeFromTime, activeToTime, environmental, first);
			} 
			finally 
			{
				EndDataTransfer();
			}
		}

		public AlarmData[] GetAlarm(IList devices, DateTime fromTime, bool activeOnly, DateTime activeFromTime, DateTime activeToTime)
		{
			return GetAlarm(devices, fromTime, activeOnly, activeFromTime, activeToTime, null, -1);
		}

		public AlarmData[] GetAlarm(IList devices, DateTime fromTime, bool activeOnly, DateTime activeFromTime, DateTime activeToTime, int first)
		{
			return (AlarmData[]) GetAlarmAndDiagnostics(devices, fromTime, activeOnly, activeFromTime, activeToTime, null, false, first)[0];
		}

		public AlarmData[] GetAlarm(IList devices, DateTime fromTime, bool activeOnly, DateTime activeFromTime, DateTime activeToTime, bool? environmental, int first)
		{
			return (AlarmData[])GetAlarmAndDiagnostics(devices, fromTime, activeOnly, activeFromTime, activeToTime, environmental, false, first)[0];
		}

		public object[] GetAlarmAndDiagnostics(IList devices, DateTime fromTime, bool activeOnly, DateTime activeFromTime, DateTime activeToTime, bool? environmental, int first)
		{
			return GetAlarmAndDiagnostics(devices, fromTime, activeOnly, activeFromTime, activeToTime, environmental, true, first);
		}

		public object[] GetAlarmAndDiagnostics(IList devices, DateTime fromTime, bool activeOnly, DateTime activeFromTime, DateTime activeToTime)
		{
			return GetAlarmAndDiagnostics(devices, fromTime, activeOnly, activeFromTime, activeToTime, null, true, -1);
		}

		private object[] GetAlarmAndDiagnostics(IList devices, DateTime fromTime, bool activeOnly, DateTime activeFromTime, DateTime activeToTime, bool? environmental, bool addDiagnostics, int first)
		{
			try 
			{
				//Do this in here instead of the calling method to get onto the disposable
				ShowLocker();
				// The lock is held only around Begin/EndDataTransfer, not while waiting for the
				// consumer, so other callers and the alarm job can take the lock meanwhile.
				lock( this ) 
				{
					BeginDataTransfer();
				}

				// The caller receives the alarms and diagnostics collected by this consumer.
				AlarmConsumer consumer = new AlarmConsumer();
				BeginGetAlarm(consumer, devices, fromTime, activeOnly, activeFromTime, activeToTime, environmental, addDiagnostics, first);

				AlarmData[] alarms = consumer.GetAlarms();
				DiagnosticData[] diagnostics = consumer.GetDiagnostics();

				if (addDiagnostics)
				{
					ShowLocker();
					lock( this ) 
					{
						for (int i=0; i < diagnostics.Length; i++) 
						{
							int id = diagnostics[i].AlarmId;
							// Diagnostics read here are cached by alarm id, so a later
							// GetDiagnostic call for those alarms does not query the repository.
							_diagCache[id] = diagnostics[i];
						}
					}
				}

				// Index 0 holds AlarmData[] and index 1 holds DiagnosticData[]. The GetAlarm
				// overloads cast index 0.
				return new object[] { alarms, diagnostics };
			}
			finally
			{
				ShowLocker();
				lock( this ) 
				{
					EndDataTransfer();
				}
			}
		}

		public AlarmData[] GetResolvedAlarm(string filterBy, string filterValue, string customerId, DateTime fromTime, DateTime toTime, bool? environmental)
		{
			try 
			{
				BeginDataTransfer();
				Hashtable clientData = GetCachedClients(filterBy, filterValue, customerId);
				if (clientData.Count == 0)
				{
					return new AlarmData[0];
				}

				ArrayList clientIds = new ArrayList(clientData.Keys);
				return (AlarmData[])GetResolvedAlarmAndDiagnostics(clientIds, fromTime, toTime, environmental, false)[0];
			} 
			finally 
			{
				EndDataTransfer();
			}
		}

		public object[] GetResolvedAlarmAndDiagnostics(string filterBy, string filterValue, string customerId, DateTime fromTime, DateTime toTime, bool? environmental)
		{
			try 
			{
				BeginDataTransfer();
				Hashtable clientData = GetCachedClients(filterBy, filterValue, customerId);
				if (clientData.Count == 0) 
				{
					return new AlarmData[0];
				}

				ArrayList clientIds = new ArrayList(clientData.Keys);
				return GetResolvedAlarmAndDiagnostics(clientIds, fromTime, toTime, environmental, true);
			} 
			finally 
			{
				EndDataTransfer();
			}
		}

		private object[] GetResolvedAlarmAndDiagnostics(IList devices, DateTime fromTime, DateTime toTime, bool? environmental, bool addDiagnostics)
		{
			try 
			{
				//Do this in here instead of the calling method to get onto the disposable
				ShowLocker();
				lock( this ) 
				{
					BeginDataTransfer();
				}

				AlarmConsumer consumer = new AlarmConsumer();
				BeginGetResolvedAlarm(consumer, devices, fromTime, toTime, environmental, addDiagnostics);

				AlarmData[] alarms = consumer.GetAlarms();
				DiagnosticData[] diagnostics = consumer.GetDiagnostics();

				if (addDiagnostics)
				{
					ShowLocker();
					lock( this ) 
					{
						for (int i=0; i < diagnostics.Length; i++) 
						{
							int id = diagnostics[i].AlarmId;
							_diagCache[id] = diagnostics[i];
						}
					}
				}

				return new object[] { alarms, diagnostics };
			}
			finally
			{
				ShowLocker();
				lock( this ) 
				{
					EndDataTransfer();
				}
			}
		}

		public bool ClearAlarm(AlarmData alarm) 
		{
			ShowLocker();
			lock (this) 
			{
				try
				{
					BeginDataTransfer();
					if (alarm.IsEnvironmental)
					{
						ClearEnvironmentalAlarms query = new ClearEnvironmentalAlarms();
						query.DepartmentId = DepartmentId;
						query.AlarmId = alarm.AlarmId;
						ExecuteQuery(query);
					}
					else
					{
						Repository.ClearAlarm(alarm.ClientId, alarm.DepartmentId, alarm.TimeStamp, SubsystemType.Any);
					}
					// The client's cached alarms are dropped so the cleared state is read again.
					_alarmCache.Remove(alarm.ClientId);
					return true;
				} 
				catch (Exception e) 
				{
					ShowError("Error clearing the alarm, maybe connection with repository has been lost.", e);
					return false;
				} 
				finally 
				{
					EndDataTransfer();
				}
			}
		}

		public bool ClearAlarms(IList alarms) 
		{
			for (int i=0; i < alarms.Count; i++) 
			{
				// Clearing stops at the first failure. Alarms already cleared stay cleared, and
				// false is returned.
				if (!ClearAlarm((AlarmData) alarms[i]))
				{
					return false;
				}
			}
			return true;
		}

		public bool ClearNonEnvironmentalAlarms() 
		{						
			ShowLocker();
			lock (this) 
			{
				try 
				{
					BeginDataTransfer();
					InitGridCache(false);

					// activeOnly true limits this to clients currently showing AlarmRed.
					// NOT_SET_STRING as the time clears their alarms regardless of timestamp.
					foreach (string clientId in GetFilteredClients(DbUtil.NOT_SET, null, null, null, true).Keys) 
					{
						Repository.ClearAlarm(clientId, DepartmentId, DbUtil.NOT_SET_STRING, SubsystemType.Any);
					}

					// The whole alarm cache is discarded, because any client may have been
					// affected.
					_alarmCache.Clear();
					return true;
				} 
				catch (Exception e) 
				{
					ShowError("Error clearing the alarms, maybe connection with repository has been lost.", e);
					return false;
				} 
				finally 
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Clears all non-environmental alarms of the given type for the given devices.
		/// </summary>
		/// <param name="devices">The ids of the devices to clear the alarms for.</param>
		/// <param name="type">Which alarm types to clear, SubsystemType.Any to clear all.</param>
		/// <returns></returns>
		public bool ClearSelectedAlarmsByDevice(IList devices, SubsystemType[] type)
		{
			ShowLocker();
			lock (this) 
			{
				try 
				{
					BeginDataTransfer();
					InitGridCache(false);

					foreach (string clientId in devices) 
					{
						// Each device is cleared and its cache entry dropped in turn. An exception
						// part way leaves earlier devices cleared.
						Repository.ClearAlarm(clientId, DepartmentId, DbUtil.NOT_SET_STRING, type);
						_alarmCache.Remove(clientId);
					}

					return true;
				} 
				catch (Exception e) 
				{
					ShowError("Error clearing the alarms, maybe connection with repository has been lost.", e);
					return false;
				} 
				finally 
				{
					EndDataTransfer();
				}
			}
		}



		/// <summary>
		/// Apply current blackout rules to alarms.
		/// </summary>
		public bool ApplyBlackoutRules()
		{
			try 
			{
				BeginDataTransfer();
				BlackoutAlarm query = new BlackoutAlarm();
				BlackoutData[] rules = GetBlackouts();
				// Only active alarms are checked, across every cached client.
				AlarmData[] alarms = this.GetAlarm(DbUtil.NOT_SET, true, null, null);
				for (int i = 0; i < alarms.Length; i++)
				{
					bool doUpdate = false;
					// Blackout rules are evaluated in department time, so the server-side creation
					// time is converted first.
					DateTime departmentTime = this.ServerToDepartmentTime(alarms[i].CreationTime);
					// check system alarms
					foreach (AlarmSubsystemData alarmSubsystem in alarms[i].SubsystemData)
					{
						// Subsystems already blacked out are left alone, so an alarm is written
						// back only when at least one subsystem changed.
						if (!alarmSubsystem.IsBlackedOut && BlackoutData.IsBlackedOut(alarms[i], departmentTime, alarmSubsystem, rules))
						{
							alarmSubsystem.IsBlackedOut = true;
							doUpdate = true;
						}
					}

					if (doUpdate) {
					    query.AlarmData = alarms[i];
					    Repository.ExecuteQuery(query);
					}
				}
				return true;
			} 
			catch (Exception e) 
			{
				ShowError("Unable to update alarm status.", e);
				return false;
			} 
			finally 
			{
				EndDataTransfer();
			}
		}
		
		public bool SetBlackedOut(AlarmData alarm, bool blackedout)
		{
			try 
			{
				BeginDataTransfer();
				alarm.IsBlackedOut = blackedout;
				BlackoutAlarm query = new BlackoutAlarm();
				query.AlarmData = alarm;
			    Repository.ExecuteQuery(query);
				return true;
			} 
			catch (Exception e) 
			{
				ShowError("Unable to update alarm status.", e);
				return false;
			}
			finally
			{
				EndDataTransfer();
			}
		}
		#endregion
		#region Diagnostic methods

		public DiagnosticData GetDiagnostic(int alarmId)
		{
			ShowLocker();

			lock (this)
			{
				try 
				{
					BeginDataTransfer();
					// Cached diagnostics come from this method or from alarm reads with
					// diagnostics.
					DiagnosticData data = (DiagnosticData) _diagCache[alarmId];
					if (data == null) 
					{
						GetDiagnostic query = new GetDiagnostic();
						query.AlarmId = alarmId;
						query.DepartmentId = DepartmentId;
						data = new DiagnosticData(Repository.ExecuteQuery(query));
						_diagCache[alarmId] = data;
					} 
					return data;
				} 
				catch (Exception e) 
				{
					ShowError("Unable to read diagnostic data from the repository.", e);
					// A failure returns an empty DiagnosticData for the id. That placeholder is
					// not cached, so the next call queries again.
					return new DiagnosticData(alarmId);
				} 
				finally 
				{
					EndDataTransfer();
				}
			}
		}

		#endregion
		#region Save Alarm methods

		public bool SaveAlarm(string fileName, AlarmData alarm)
		{
			try 
			{								
				// File.CreateText overwrites an existing file. Any I/O error is logged and
				// reported as false.
				using (StreamWriter sw = File.CreateText(fileName))
				{
					string result = GetAlarmDetailString(alarm);										
					sw.Write(result);					
					return true;
				}
			} 			
			catch (Exception e) 
			{
				SyslogClient.LocalSyslog.Log(e);
				return false;
			}
		}
		
		public bool SaveAlarms(string fileName, ArrayList alarms)
		{
			try 
			{
				using (StreamWriter sw = File.CreateText(fileName))
				{
					// The header counts the alarms and uses the singular only for exactly one;
					// zero prints "0 alarm".
					sw.WriteLine("" + alarms.Count + " alarm" + (alarms.Count > 1 ? "s" : ""));
					sw.WriteLine("--------------------------------------------------------------\r\n");
					
					foreach (AlarmData alarm in alarms) 
					{												
						string result = GetAlarmDetailString(alarm);
					
						sw.Write(result);						
						sw.WriteLine("--------------------------------------------------------------\r\n");
					}
					
					return  true;
				}

			} 
			catch (Exception e) 
			{
				SyslogClient.LocalSyslog.Log(e);
				return false;
			}
		}

		#endregion
		
	}
}
