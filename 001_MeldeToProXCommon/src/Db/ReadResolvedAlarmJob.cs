/*
 * Reads alarms cleared within a time window with GetAlarmByClearTime and hands them to an
 * IAlarmConsumer page by page. It follows the same steps as ReadAlarmJob: LastAlarmId comes from
 * the last alarm of each page, two or more devices are filtered here rather than in the query, and
 * OnReadDone is sent at most once.
 */
using System;
using System.Data;
using System.Collections;
using MeldeTo.ProX.Common.Db.Alarm;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db
{
	public class ReadResolvedAlarmJob : IJob {

		private DbConnector _conn;
		private IAlarmConsumer _consumer;
		private GetAlarmByClearTime _getAlr;
		private bool _running = true;
        private Hashtable _devices;

		/// <summary>
		/// fromTime and toTime bound the resolved time, and unlike ReadAlarmJob there is no
		/// starting-id parameter. A single device becomes the query's ClientId.
		/// </summary>
		public ReadResolvedAlarmJob(DbConnector conn, IAlarmConsumer consumer, IList devices, DateTime fromTime, DateTime toTime, Nullable<bool> environmental, bool addDiagnostics) {
			_conn = conn;
			_consumer = consumer;
			_getAlr = new GetAlarmByClearTime();
			_getAlr.AddDiagnostics = addDiagnostics;
			_getAlr.DepartmentId = _conn.DepartmentId;
			if (environmental.HasValue) {
				_getAlr.Environmental = environmental.Value;
			}
			_getAlr.PageSize			= DbConnector.ALARMPAGESIZE;
			_getAlr.ResolvedBeginDate	= fromTime;
			_getAlr.ResolvedEndDate		= toTime;

            _devices = new Hashtable();
            if (devices != null)
            {
                if (devices.Count == 1)
                {
                    _getAlr.ClientId = (string)devices[0];
                }
                else
                {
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
					// Set before filtering, so a page that filtering empties still moves the
					// cursor on.
					_getAlr.LastAlarmId = alarms[alarms.Length-1].AlarmId;

                    if (_devices.Count > 1)
                    {
						ArrayList clientList = new ArrayList(alarms.Length);
						ArrayList diagList = new ArrayList(alarms.Length);
						for (int i=0; i<alarms.Length; i++) {
							if (_devices.ContainsKey(alarms[i].ClientId)) {
								clientList.Add(alarms[i]);
								if (_getAlr.AddDiagnostics) {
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
				// The error is reported only if neither Stop nor OnThreadPreempted ran first.
				if (_running) {			
					_consumer.OnReadDone(e);
					_running = false;
				}
			}
			// A clean end reaches here with _running still true; after Stop it is false and
			// nothing is reported.
			if (_running) _consumer.OnReadDone(null);
			_running = false;
		}

		/// <summary>
		/// Without diagnostics an empty array is returned, so OnAlarmReceived always gets a
		/// non-null diags argument.
		/// </summary>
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
