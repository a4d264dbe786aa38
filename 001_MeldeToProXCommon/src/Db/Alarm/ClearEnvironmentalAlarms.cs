/*
 * Clears the uncleared environmental alarms selected by GetAlarm, using the optional alarm, client
 * and department filters and the creation and active date bounds. Each alarm's department id is
 * turned into a numeric code, which picks the per-department tables pxl_alarm_time_<code> and
 * pxl_alarm_<code>. Each subsystem that is still alarming gets an off time. The alarm row is then
 * marked cleared. All writes use one timestamp taken before the loop, and Execute returns null.
 */
using System;
using System.Data;
using System.Text;
using System.Collections;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Department;

//
// query which clears all alarms pertaining to extensions configured in an environmental context
//
namespace MeldeTo.ProX.Common.Db.Alarm
{
	public class ClearEnvironmentalAlarms : Query
	{
		public int AlarmId
		{
			get { return( (int) GetParameter( "alarmid" ) ); }
			set { SetParameter( "alarmid", value ); }
		}

		public string DepartmentId
		{
			get { return( (string) GetParameter( "departmentid" ) ); }
			set { SetParameter( "departmentid", value ); }
		}

		public string ClientId
		{
			get { return( (string) GetParameter( "clientid" ) ); }
			set { SetParameter( "clientid", value ); }
		}

		public DateTime CreationBeginDate
		{
			// An unset date comes back as DbUtil.NOT_SET instead of throwing. That is why Execute
			// copies all four date bounds to GetAlarm every time, while the id filters are copied
			// only when they are present.
			get { return( (DateTime) GetParameter( "creationbegindate", DbUtil.NOT_SET ) ); }
			set { SetParameter( "creationbegindate", value ); }
		}

		public DateTime CreationEndDate
		{
			get { return( (DateTime) GetParameter( "creationenddate", DbUtil.NOT_SET ) ); }
			set { SetParameter( "creationenddate", value ); }
		}

		public DateTime ActiveBeginDate
		{
			get { return( (DateTime) GetParameter( "activebegindate", DbUtil.NOT_SET ) ); }
			set { SetParameter( "activebegindate", value ); }
		}
	
		public DateTime ActiveEndDate
		{
			get { return( (DateTime) GetParameter( "activeenddate", DbUtil.NOT_SET ) ); }
			set { SetParameter( "activeenddate", value ); }
		}
		public override DataSet Execute( StorageTransaction transaction )
		{
			// Maps department id to department code, so GetCode runs once per department. For
			// example, three alarms from one department cost one lookup.
			Hashtable deptCodes = new Hashtable();
			
			GetAlarm getAlarm = new GetAlarm();

            if( HasParameter( "alarmid" ) ) getAlarm.AlarmId = AlarmId;
            if( HasParameter( "clientid" ) ) getAlarm.ClientId = ClientId;
            if( HasParameter( "departmentid" ) ) getAlarm.DepartmentId = DepartmentId;

            getAlarm.Cleared = false;
            getAlarm.Environmental = true;
			getAlarm.ActiveBeginDate = ActiveBeginDate;
			getAlarm.ActiveEndDate = ActiveEndDate;
            getAlarm.CreationBeginDate = CreationBeginDate;
			getAlarm.CreationEndDate = CreationEndDate;
			
			AlarmData[] alarms = AlarmData.GetAlarmData(
				transaction.DataStorage.ExecuteQuery( getAlarm ));


			DateTime currentTime = DateTime.Now;
			foreach ( AlarmData alarm in alarms )
			{
				int departmentCode = -1;			
				if ( deptCodes.Contains(alarm.DepartmentId) )
				{
					departmentCode = (int)deptCodes[alarm.DepartmentId];
				}
				else
				{
					departmentCode = GetDepartmentCode.GetCode( alarm.DepartmentId, 
						transaction.DataStorage );
					// A code of -1 means the department could not be resolved, and the whole clear
					// stops with an ArgumentException. Alarms handled earlier in the loop have
					// already had their updates issued.
					if ( departmentCode == -1 )
					{
						throw new ArgumentException( "Missing VAR: " + alarm.DepartmentId );
					}
					deptCodes[alarm.DepartmentId] = departmentCode;
				}

				foreach( AlarmSubsystemData subsystem in alarm.SubsystemData )
				{
					if ( subsystem.IsAlarming )
					{
						// The off time is also stored on the in-memory subsystem object before it
						// is encoded into the update.
						subsystem.OffTime = currentTime;
						
						StringBuilder query3 = new StringBuilder();
						query3.Append( "UPDATE pxl_alarm_time_" ).Append( departmentCode ).Append( " SET " );
						query3.Append( "alroff='" ).Append( DbUtil.Encode( subsystem.OffTime ) ).Append( "' " );
						query3.Append( " WHERE (alarmid=" ).Append( alarm.AlarmId ).Append( ") " );
						query3.Append( " AND (subsystem='" ).Append( DbUtil.Encode( (char) subsystem.Type ) ).Append( "') " );
						query3.Append( " AND (subsystemid='" ).Append( DbUtil.Encode( subsystem.Name ) ).Append( "')" );

						transaction.DataStorage.ExecuteQuery( query3.ToString(), DataSources.Live );

					}
				}

				StringBuilder query = new StringBuilder();

				query.Append( "UPDATE pxl_alarm_" ).Append( departmentCode ).Append( " SET " );
				query.Append( "updtime='" ).Append( DbUtil.Encode( currentTime ) ).Append( "', " );
				query.Append( "cleared=" ).Append( DbUtil.Encode( true ) );
				query.Append( " WHERE alarmid=" ).Append( alarm.AlarmId );

				transaction.DataStorage.ExecuteQuery( query.ToString(), DataSources.Live );
			}
			return( null );
		}
	}
}
