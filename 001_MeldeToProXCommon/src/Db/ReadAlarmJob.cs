/*
 * Reads alarms page by page in a background job and hands each page to a consumer. ReadAlarmJob
 * runs one GetAlarm query repeatedly, advancing LastAlarmId to the last alarm of the previous
 * page. It can filter each page to a device set and passes non-empty pages to OnAlarmReceived. It
 * ends with one OnReadDone call, which carries an error on failure or preemption, unless Stop came
 * first. AlarmConsumer gathers those calls into arrays for a caller blocked in GetAlarms or
 * GetDiagnostics.
 */
using System;
using System.Data;
using System.Collections;
using System.Threading;
using MeldeTo.ProX.Common.Db.Alarm;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db
{
	internal class AlarmConsumer : IAlarmConsumer {

		private AlarmData[] _alarms;
		private DiagnosticData[] _diags;

		private Exception _error;
		private ArrayList _alarmList = new ArrayList();
		private ArrayList _diagList = new ArrayList();
		bool _done = false;

		internal AlarmConsumer() {
		}

		private void ShowLocker() {
			int n = Environment.StackTrace.IndexOf("ShowLocker");
		}

		/// <summary>
		/// Waits on the instance monitor until OnReadDone has run, and re-checks _done after each
		/// wake. After that it returns at once on every call, rethrowing any stored error wrapped
		/// in a new exception.
		/// </summary>
		public AlarmData[] GetAlarms() {
			ShowLocker();
			lock(this) {
				while(!_done) {
					Monitor.Wait(this);
				}
				if (_error != null) throw new Exception("Tracking exception", _error);
				return _alarms;
			}
		}

		public DiagnosticData[] GetDiagnostics() {
			ShowLocker();
			lock(this) {
				while(!_done) {
					Monitor.Wait(this);
				}
				if (_error != null) throw new Exception("Tracking excepion", _error);
				return _diags;
			}
		}

		/// <summary>
		/// Both arrays must be non-null, since ArrayList.AddRange throws on null.
		/// </summary>
		public void OnAlarmReceived(AlarmData[] alarms, DiagnosticData[] diags) {
			ShowLocker();
			lock(this) {
				_alarmList.AddRange(alarms);
				_diagList.AddRange(diags);
			}
		}

		/// <summary>
		/// On success the buffers become the final arrays, and a failed copy is stored as the
		/// error. The buffers are cleared either way before all waiters are woken.
		/// </summary>
		public void OnReadDone(Exception error) {
			ShowLocker();
			lock(this) {
				_error = error;
				_done = true;
				if (_error == null) {
					try {
						_alarms = (AlarmData[])_alarmList.ToArray(typeof(AlarmData));
						_diags = (DiagnosticData[])_diagList.ToArray(typeof(DiagnosticData));
					} catch (Exception e) {
						_error = e;
					}
				}
				_alarmList.Clear();
				_diagList.Clear();
				Monitor.PulseAll(this);
			} 
		}
	}

	public class ReadAlarmJob : IJob {

		private DbConnector _conn;
		private IAlarmConsumer _consumer;
		private GetAlarm _getAlr;
		private bool _running = true;
        private Hashtable _devices;

		/// <summary>
		/// A first of -1 leaves FirstAlarmId unset. One device goes into the query as ClientId. Two
		/// or more become keys of _devices, which filters each page. A null or empty list means no
		/// filter, and so does a list of repeated identical ids, since it yields a single key.
		/// </summary>
		public ReadAlarmJob(DbConnector conn, IAlarmConsumer consumer, IList devices, DateTime fromTime, bool activeOnly, DateTime activeFromTime, DateTime activeToTime, Nullable<bool> environmental, bool addDiagnostics, int first) {
			_conn = conn;
			_consumer = consumer;

			_getAlr = new GetAlarm();
			_getAlr.DepartmentId = _conn.DepartmentId;
			if (activeOnly) _getAlr.Cleared = false;
			_getAlr.CreationBeginDate	= fromTime;
			_getAlr.ActiveBeginDate		= activeFromTime;
			_getAlr.ActiveEndDate		= activeToTime;
			_getAlr.PageSize			= DbConnector.ALARMPAGESIZE;
            if (first != -1)
                _getAlr.FirstAlarmId    = first;

			if (environmental.HasValue) {
				_getAlr.Environmental = environmental.Value;
			}
			_getAlr.AddDiagnostics = addDiagnostics;
            _devices = new Hashtable();
            if (devices != null)
            {
                if (devices.Count == 1)
                {
                    _getAlr.ClientId = (string)devices[0];
                }
                else { 
                    //filter manually
                    for (int i=0; i<devices.Count; i++) {
                        _devices[devices[i]] = null;
                    }
                }
            }
		}

		public void Execute() {

			try {
				AlarmData[] alarms;
				DiagnosticData[] diags;

				ReadAlarms(out alarms, out diags);

				while (_running && alarms.Length > 0) {
					// The cursor comes from the unfiltered page, so a page whose alarms all belong
					// to other devices still advances reading instead of ending it.
					_getAlr.LastAlarmId = alarms[alarms.Length-1].AlarmId;

                    if (_devices.Count > 1) {
						ArrayList clientList = new ArrayList(alarms.Length);
						ArrayList diagList = new ArrayList(alarms.Length);
						for (int i=0; i<alarms.Length; i++) {
							if (_devices.ContainsKey(alarms[i].ClientId)) {
								clientList.Add(alarms[i]);
								if (_getAlr.AddDiagnostics) {
									// diags[i] is taken at the alarm's index, which assumes the
									// two arrays from GetAlarmAndDiagnosticData are parallel.
									diagList.Add(diags[i]);
								}
							}
						}
						alarms = (AlarmData[])clientList.ToArray(typeof(AlarmData));
						diags = (DiagnosticData[])diagList.ToArray(typeof(DiagnosticData));
					}
					if (alarms.Length > 0) {
						_consumer.OnAlarmReceived(alarms, diags);
					}
					ReadAlarms(out alarms, out diags);
				}
			} catch (Exception e) {
				// _running guards every OnReadDone call, so the consumer is told at most once, and
				// after Stop it is not told at all.
				if (_running) {			
					_consumer.OnReadDone(e);
					_running = false;
				}
			}
			if (_running) _consumer.OnReadDone(null);
			_running = false;
		}

		private void ReadAlarms(out AlarmData[] alarm, out DiagnosticData[] diag) {
			DataSet ds =_conn.ExecuteCommand(_getAlr);
			if (_getAlr.AddDiagnostics) {
				object[] data = AlarmData.GetAlarmAndDiagnosticData(ds, true);
				alarm = (AlarmData[])data[0];
				diag = (DiagnosticData[])data[1];
			}
			else {
				alarm = AlarmData.GetAlarmData(ds, true);
				diag = new DiagnosticData[0];
			}
		}

		public void OnThreadPreempted() {
			if (_running) {
				_running = false;
				_consumer.OnReadDone(new Exception("Background thread preeempted"));
			}
		}
		
		public void Stop() {
			_running = false;
		}
	}
}
