using System;
using System.Data;
using System.Text;
using System.Collections;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.Db.Extension;
using MeldeTo.ProX.Common.Db.Meta;

namespace MeldeTo.ProX.Common.Db.Client
{
	/// <summary>
	/// to query all client
	/// </summary>
	public class GetGrid : Query
	{
		private StorageTransaction _transaction = null;
		private IDataStorage _db = null;
		#region Parameter Properties
		/// <summary>
		/// department name
		/// </summary>
		public string DepartmentId
		{
			get	{ return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid",value); }
		}

		/// <summary>
		/// Get all update time later
		/// </summary>
		public DateTime UpdateTime
		{
			get { return (DateTime) GetParameter("updint",DbUtil.NOT_SET); }
			set { SetParameter("updint",value); }
		}
		#endregion

		public override DataSet Execute(StorageTransaction transaction)
		{
			_db = transaction.DataStorage;
			_transaction = transaction;
			return Execute();
		}

		public override DataSet ExecuteCommand(IDataStorage db)
		{
			_db = db;
			_transaction = null;
			return Execute();
		}
		private DataSet Execute()
		{
			int deptCode = GetDepartmentCode.GetCode(this.DepartmentId,_db);
			// -1 marks a department with no code. The custom status and metadata table names are
			// built from this code, so returning early avoids querying a table name that cannot
			// exist. The returned tables carry the same names as a normal result so callers can
			// index them without checks.
			if (deptCode == -1)	// Unknown department
			{
				DataSet empty = Query.CreateDataSet("client");
				empty.Tables.Add("client_status");
				empty.Tables.Add("client_status_custom");
				empty.Tables.Add("client_meta");
				empty.Tables.Add("client_config");
				return empty;
			}

			ArrayList whereClause = new ArrayList();
			whereClause.Add("(departmentid = '"+DbUtil.Encode(this.DepartmentId)+"') ");
			// In incremental mode only status rows with a real update time at or after UpdateTime
			// qualify. The first filter drops rows whose updtime still holds the not-set marker.
			if (!this.UpdateTime.Equals(DbUtil.NOT_SET))
			{
				whereClause.Add("(updtime <> '"+DbUtil.NOT_SET_STRING+"') ");
				whereClause.Add("(updtime >= '"+DbUtil.Encode(this.UpdateTime)+"') ");
			}

			DataSet result = new DataSet();

			StringBuilder sb1 = new StringBuilder();

			if(!this.UpdateTime.Equals(DbUtil.NOT_SET))
			{
				//for incremental Update
				///****************  Clients   ***************************/
				sb1 = new StringBuilder();
				sb1.Append("SELECT * FROM pxc_client WITH (NOLOCK) ");
				sb1.Append("WHERE departmentid = '").Append(DbUtil.Encode(this.DepartmentId)).Append("' ");
				// In incremental mode, clients are narrowed to those whose status row matches the
				// time filter, so clients with no status row are never returned.
				sb1.Append("AND clientid IN (");
				sb1.Append	("SELECT clientid FROM pxc_status ");
				sb1.Append	(Query.GetWhereClause(whereClause));
				sb1.Append(")");
			}
			else
			{
				sb1 = new StringBuilder();
				sb1.Append("SELECT * FROM pxc_client WITH (NOLOCK) ");
				sb1.Append(Query.GetWhereClause(whereClause));
			}

			result.Merge(this.ExecuteQuery(sb1.ToString(),"client"));

			// No clients means no later query can contribute. The remaining tables are still added
			// so the caller's lookups by name succeed.
			if(result.Tables[0].Rows.Count == 0)
			{
				//empty
				result.Tables.Add(new DataTable("client_status"));
				result.Tables.Add(new DataTable("client_status_custom"));
				result.Tables.Add(new DataTable("client_meta"));
				result.Tables.Add(new DataTable("client_config"));
				return result;
			}
			///****************  Client Configurations   ***************************/
			if(!this.UpdateTime.Equals(DbUtil.NOT_SET))
			{
				//for incremental Update
				sb1 = new StringBuilder();
				sb1.Append("SELECT clientid, groupid FROM pxc_client_config ");
				sb1.Append("WHERE departmentid = '").Append(DbUtil.Encode(this.DepartmentId)).Append("' ");
				sb1.Append("AND ppos=0 ");
				sb1.Append("AND clientid IN (");
				sb1.Append	("SELECT clientid FROM pxc_status ");
				sb1.Append	(Query.GetWhereClause(whereClause));
				sb1.Append(")");
			}
			else
			{
				sb1 = new StringBuilder();
				sb1.Append("SELECT clientid, groupid FROM pxc_client_config ");
				sb1.Append(Query.GetWhereClause(whereClause));
				// Appended after the WHERE clause, so this relies on GetWhereClause always
				// emitting a WHERE; whereClause always has the department filter.
				sb1.Append(" AND ppos=0 ");
			}
			result.Merge(this.ExecuteQuery(sb1.ToString(),"client_config"));

			// Tables[0] is still the client table here, which was already known to be non-empty,
			// so this branch is not reached after the config merge. If it were, client_config
			// would already exist and only the other three tables would be missing.
			if(result.Tables[0].Rows.Count == 0)
			{
				//empty
				result.Tables.Add(new DataTable("client_status"));
				result.Tables.Add(new DataTable("client_status_custom"));
				result.Tables.Add(new DataTable("client_meta"));
				return result;
			}

			///****************  Client status ( alarm, aggregated alarm)  ***************************/
			sb1 = new StringBuilder();
			sb1.Append("SELECT * FROM pxc_status ");
			sb1.Append(Query.GetWhereClause(whereClause));

			result.Merge(this.ExecuteQuery(sb1.ToString(),"client_status"));

			//for incremental Update
			if(!this.UpdateTime.Equals(DbUtil.NOT_SET))
			{
				sb1 = new StringBuilder();
				sb1.Append("SELECT * FROM pxc_status_custom_").Append(deptCode).Append(" ");
				sb1.Append("WHERE clientid IN (");
				sb1.Append	("SELECT clientid FROM pxc_status ");
				sb1.Append	(Query.GetWhereClause(whereClause));
				sb1.Append(")");
			} else
			{
				sb1 = new StringBuilder();
				sb1.Append("SELECT * FROM pxc_status_custom_").Append(deptCode).Append(" ");
				sb1.Append(Query.GetWhereClause(whereClause));
			}

			result.Merge(this.ExecuteQuery(sb1.ToString(),"client_status_custom"));

			///****************  Clients' metadata  ***************************/
			if(!this.UpdateTime.Equals(DbUtil.NOT_SET))
			{
				//for incremental update
				sb1 = new StringBuilder();
				sb1.Append("SELECT * FROM pxc_metadata_custom_").Append(deptCode).Append(" WITH (NOLOCK) ");
				sb1.Append("WHERE clientid IN (");
				sb1.Append	("SELECT clientid FROM pxc_status WITH (NOLOCK) ");
				sb1.Append	(Query.GetWhereClause(whereClause));
				sb1.Append(")");
			}
			else
			{
				sb1 = new StringBuilder();
				// In full mode metadata is read for every row of the department's metadata table,
				// with no client filter. Rows for unknown clients are dropped later when they are
				// mapped.
				sb1.Append("SELECT * FROM pxc_metadata_custom_").Append(deptCode).Append(" WITH (NOLOCK)");
			}

			result.Merge(this.ExecuteQuery(sb1.ToString(),"client_meta"));

			return result;
		}

		/// <summary>
		/// Gets all client data.
		/// </summary>
		/// <param name="departmentId">Department to retrieve</param>
		/// <param name="updateTime">Update time</param>
		/// <param name="db">Database being queried</param>
		/// <returns></returns>
		public static Hashtable GetClientData(string departmentId, DateTime updateTime, DataStorage db)
		{
			GetMapping getMapping = new GetMapping();
			getMapping.DepartmentId = departmentId;
			MetadataMapping[] mappingCache = MetadataMapping.GetMetadataMapping(db.ExecuteQuery(getMapping));

			GetColumn getColumn = new GetColumn();
			getColumn.DepartmentId = departmentId;
			ColumnData[] extColumns = ColumnData.GetColumnData(db.ExecuteQuery(getColumn));

			return GetClientData(departmentId,updateTime,mappingCache,extColumns,db,null);
		}
		/// <summary>
		/// Gets all client data.
		/// </summary>
		/// <param name="departmentId">Department to retrieve</param>
		/// <param name="updateTime">Update time</param>
		/// <param name="trans">Transaction</param>
		/// <returns></returns>
		public static Hashtable GetClientData(string departmentId, DateTime updateTime, StorageTransaction trans)
		{
			GetMapping getMapping = new GetMapping();
			getMapping.DepartmentId = departmentId;
			MetadataMapping[] mappingCache = MetadataMapping.GetMetadataMapping(trans.DataStorage.ExecuteQuery(getMapping,trans));

			GetColumn getColumn = new GetColumn();
			getColumn.DepartmentId = departmentId;
			ColumnData[] extColumns = ColumnData.GetColumnData(trans.DataStorage.ExecuteQuery(getColumn,trans));

			return GetClientData(departmentId,updateTime,mappingCache,extColumns,null,trans);
		}
		/// <summary>
		/// Gets all clients for a department.
		/// </summary>
		/// <param name="departmentId">Department ID to use.</param>
		/// <param name="updateTime">Get clients with updates since this time.</param>
		/// <param name="mappingCache">Metadata mappings.</param>
		/// <param name="extColumns">Extension columns.</param>
		/// <param name="db">Database to run the query on.</param>
		/// <returns>Hashtable keyed on client ID with Hashtables containing key-value pairs for each piece of data.
		/// Hashtable keys:
		/// clientid, ip, protocolversion, agentversion, agenttype, master, lastalarm, alarmbegin, alarmend, updated,
		/// green/red/blue for each alarm, green/red/blue for each of the seven aggregated values.</returns>
		public static Hashtable GetClientData(string departmentId, DateTime updateTime, MetadataMapping[] mappingCache, ColumnData[] extColumns, DataStorage db)
		{
			return GetClientData(departmentId,updateTime,mappingCache,extColumns,db,null);
		}
		/// <summary>
		/// Gets all clients for a department.
		/// </summary>
		/// <param name="departmentId">Department ID to use.</param>
		/// <param name="updateTime">Get clients with updates since this time.</param>
		/// <param name="mappingCache">Metadata mappings.</param>
		/// <param name="extColumns">Extension columns.</param>
		/// <param name="db">Database to run the query on.</param>
		/// <param name="transaction">Transaction to use.</param>
		/// <returns>Hashtable keyed on client ID with Hashtables containing key-value pairs for each piece of data.
		/// Hashtable keys:
		/// clientid, ip, protocolversion, agentversion, agenttype, master, lastalarm, alarmbegin, alarmend, updated,
		/// green/red/blue for each alarm, green/red/blue for each of the seven aggregated values.</returns>
		public static Hashtable GetClientData(string departmentId, DateTime updateTime, MetadataMapping[] mappingCache, ColumnData[] extColumns, DataStorage db, StorageTransaction transaction)
		{
			GetGrid query = new GetGrid();
			query.DepartmentId = departmentId;
			query.UpdateTime = updateTime;
			DataSet dsGrid = null;
			// The transaction takes precedence when given; otherwise db must not be null.
			if(transaction != null)
			{
				dsGrid = transaction.DataStorage.ExecuteQuery(query,transaction);
			}
			else
			{
				dsGrid = db.ExecuteCommand(query);
			}
			// All later passes attach data only to clients created here. Rows in other tables
			// whose client id is absent from this table are skipped.
			Hashtable table = new Hashtable(dsGrid.Tables["client"].Rows.Count);

			// For each row in client table, create a hashtable and store all client info in there
			// Final hashtable is clientid->clienthash
			for(int i=0;i<dsGrid.Tables["client"].Rows.Count;++i)
			{
				// A row that fails to parse is dropped silently, so that client is left out of the
				// result and its rows in later tables are ignored too.
				try
				{
					DataRow drClient = dsGrid.Tables["client"].Rows[i];
					// Clientid is the key
					string clientid = DbUtil.Parse(drClient["clientid"]);
					Hashtable values = new Hashtable(20);
					
					// Default data
					values[DbConnector.ClientIdColumn] = clientid;
					values[DbConnector.ClientIPColumn] = DbUtil.Parse(drClient["ip"]);
					values[DbConnector.ClientProtocolVersionColumn] = DbUtil.Parse(drClient["protocol"]);
					values[DbConnector.ClientAgentVersionColumn] = DbUtil.Parse(drClient["agtver"]);
					values[DbConnector.ClientAgentTypeColumn] = DbUtil.Parse(drClient["agttype"]);
					values[DbConnector.GoldenServerColumn] = DbUtil.Parse(drClient["goldensvr"]);
					values[DbConnector.IsVirtualColumn] = DbUtil.ParseBool(drClient["isvirtual"]).ToString();
					values[DbConnector.MasterIdColumn] = DbUtil.Parse(drClient["masterid"]);
					values[DbConnector.PingIpColumn] = DbUtil.Parse(drClient["pingip"]);
					values[DbConnector.SnmpIpColumn] = DbUtil.Parse(drClient["snmpip"]);
					values[DbConnector.CommunityStringColumn] = DbUtil.Parse(drClient["community"]);
					// Add client hashtable to the big hashtable
					table[clientid] = values;
				}
				catch (Exception)
				{
				}
			}

			// Checked because a result returned early for an empty client table may lack this
			// table in some paths. The status, custom and meta tables are always present in every
			// path of Execute.
			if(dsGrid.Tables.Contains("client_config"))
			{
				// For each row in config table, get client ID and store the config group
				for(int i=0;i<dsGrid.Tables["client_config"].Rows.Count;++i)
				{
					try
					{
						DataRow drConfig = dsGrid.Tables["client_config"].Rows[i];
						// Clientid is the key
						string clientid = DbUtil.Parse(drConfig["clientid"]);
						Hashtable values = (Hashtable) table[clientid];

						if(values == null) continue;
						values[DbConnector.ConfigurationGroupColumn] = DbUtil.Parse(drConfig["groupid"]);
					}
					catch (Exception)
					{
					}
				}
			}
			
			// For each client in client_status table, aggregate the alarms
			for(int i=0;i<dsGrid.Tables["client_status"].Rows.Count;++i)
			{
				try
				{
					DataRow drStatus = dsGrid.Tables["client_status"].Rows[i];

					// Clientid is the key
					string clientid = DbUtil.Parse(drStatus["clientid"]);
					Hashtable values = (Hashtable) table[clientid];

					if(values == null) continue;	// Not in client table, ignore
					// Put in the date/time values
					values[DbConnector.LastAlarmTimeColumn] = DbUtil.Parse(drStatus["lstalrtime"]);
					values[DbConnector.BeginAlarmTimeColumn] = DbUtil.Parse(drStatus["alrbegin"]);
					values[DbConnector.EndAlarmTimeColumn] = DbUtil.Parse(drStatus["alrend"]);
					values[DbConnector.UpdateTimeColumn] = DbUtil.Parse(drStatus["updtime"]);

					// Tracks whether any single standard alarm is Active. It becomes red/green in
					// the ActiveAlarmIndicatorColumn entry and is raised further by the extension
					// pass.
					bool active = false;
					AlarmStatus netAggregate = AlarmStatus.None, sysAggregate = AlarmStatus.None;
					// Permanent alarms
					// Network
					AlarmStatus al = (AlarmStatus)(int)drStatus["network"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.NetworkAlarmIndicatorColumn);
					values[DbConnector.NetworkAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Server
					al = (AlarmStatus)(int)drStatus["xserver"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.ServerAlarmIndicatorColumn);
					values[DbConnector.ServerAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Site
					al = (AlarmStatus)(int)drStatus["xsite"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.SiteAlarmIndicatorColumn);
					values[DbConnector.SiteAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Net Profile Changes
					al = (AlarmStatus)(int)drStatus["netprofile"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.NetworkProfileChangesAlarmIndicatorColumn);
					values[DbConnector.NetworkProfileChangesAlarmIndicatorColumn] = AlarmStatusToString(al);

					// Resource
					// Cpu
					al = (AlarmStatus)(int)drStatus["cpu"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.CpuAlarmIndicatorColumn);
					values[DbConnector.CpuAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Thread
					al = (AlarmStatus)(int)drStatus["thread"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.ThreadAlarmIndicatorColumn);
					values[DbConnector.ThreadAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Handle
					al = (AlarmStatus)(int)drStatus["handle"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.HandleAlarmIndicatorColumn);
					values[DbConnector.HandleAlarmIndicatorColumn] = AlarmStatusToString(al);
					// ICMP
					al = (AlarmStatus)(int)drStatus["icmp"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.IcmpAlarmIndicatorColumn);
					values[DbConnector.IcmpAlarmIndicatorColumn] = AlarmStatusToString(al);
					// ICA
					al = (AlarmStatus)(int)drStatus["ica"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.IcaAlarmIndicatorColumn);
					values[DbConnector.IcaAlarmIndicatorColumn] = AlarmStatusToString(al);
					// URL
					al = (AlarmStatus)(int)drStatus["xurl"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.UrlAlarmIndicatorColumn);
					values[DbConnector.UrlAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Internet
					al = (AlarmStatus)(int)drStatus["internet"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.InternetAlarmIndicatorColumn);
					values[DbConnector.InternetAlarmIndicatorColumn] = AlarmStatusToString(al);
					// SNMP
					al = (AlarmStatus)(int)drStatus["snmp"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.SnmpAlarmIndicatorColumn);
					values[DbConnector.SnmpAlarmIndicatorColumn] = AlarmStatusToString(al);
					// SNMP Device
					al = (AlarmStatus)(int)drStatus["snmpdevice"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.SnmpDeviceAlarmIndicatorColumn);
					values[DbConnector.SnmpDeviceAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Memory
					al = (AlarmStatus)(int)drStatus["memory"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.MemoryAlarmIndicatorColumn);
					values[DbConnector.MemoryAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Disk
					al = (AlarmStatus)(int)drStatus["xdisk"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.DiskAlarmIndicatorColumn);
					values[DbConnector.DiskAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Temperature
					al = (AlarmStatus)(int)drStatus["temperature"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.TemperatureAlarmIndicatorColumn);
					values[DbConnector.TemperatureAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Reboot
					al = (AlarmStatus)(int)drStatus["reboot"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.RebootAlarmIndicatorColumn);
					values[DbConnector.RebootAlarmIndicatorColumn] = AlarmStatusToString(al);

					// WAN
					// Ping
					al = (AlarmStatus)(int)drStatus["ping"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.WanAlarmIndicatorColumn);
					values[DbConnector.WanAlarmIndicatorColumn] = AlarmStatusToString(al);

					// LAN
					// LAN
					al = (AlarmStatus)(int)drStatus["lan"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.LanAlarmIndicatorColumn);
					values[DbConnector.LanAlarmIndicatorColumn] = AlarmStatusToString(al);
					// LAN Ping
					al = (AlarmStatus)(int)drStatus["lanping"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.LANPingAlarmIndicatorColumn);
					values[DbConnector.LANPingAlarmIndicatorColumn] = AlarmStatusToString(al);

					// System
					// Application change
					al = (AlarmStatus)(int)drStatus["app"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.ApplicationChangeAlarmIndicatorColumn);
					values[DbConnector.ApplicationChangeAlarmIndicatorColumn] = AlarmStatusToString(al);
					al = (AlarmStatus)(int)drStatus["citrixapp"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.CitrixApplicationChangeAlarmIndicatorColumn);
					values[DbConnector.CitrixApplicationChangeAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Profile Change
					al = (AlarmStatus)(int)drStatus["profile"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.ProfileChangeAlarmIndicatorColumn);
					values[DbConnector.ProfileChangeAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Registry Change
					al = (AlarmStatus)(int)drStatus["registry"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.RegistryChangeAlarmIndicatorColumn);
					values[DbConnector.RegistryChangeAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Application Crash
					al = (AlarmStatus)(int)drStatus["crash"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.ApplicationCrashAlarmIndicatorColumn);
					values[DbConnector.ApplicationCrashAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Service
					al = (AlarmStatus)(int)drStatus["service"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.ServiceAlarmIndicatorColumn);
					values[DbConnector.ServiceAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Process
					al = (AlarmStatus)(int)drStatus["process"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.ProcessAlarmIndicatorColumn);
					values[DbConnector.ProcessAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Log Alarm
					al = (AlarmStatus)(int)drStatus["logalr"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.LogAlarmIndicatorColumn);
					values[DbConnector.LogAlarmIndicatorColumn] = AlarmStatusToString(al);
					// Port Alarm
					al = (AlarmStatus)(int)drStatus["portalr"];
					active |= al.Equals(AlarmStatus.Active);
					AggregateAlarm(ref netAggregate,ref sysAggregate,al,DbConnector.PortAlarmIndicatorColumn);
					values[DbConnector.PortAlarmIndicatorColumn] = AlarmStatusToString(al);

					// Aggregated value
					if(active)
						values[DbConnector.ActiveAlarmIndicatorColumn] = DbConnector.AlarmRed;
					else
						values[DbConnector.ActiveAlarmIndicatorColumn] = DbConnector.AlarmGreen;
					
					// Aggregated network / system alarms
					values[DbConnector.AggregatedNetAlarmIndicatorColumn] = AlarmStatusToString(netAggregate);
					values[DbConnector.AggregatedSysAlarmIndicatorColumn] = AlarmStatusToString(sysAggregate);
				}
				catch (Exception)
				{
				}
			}

			// Now aggregate per-client extension monitor status
			// sets !i[column] and !@[extension]@[block]@
			string[] extensionColumns = new string[dsGrid.Tables["client_status_custom"].Columns.Count];
			for(int i=0;i<extensionColumns.Length;++i)
			{
				extensionColumns[i] = dsGrid.Tables["client_status_custom"].Columns[i].ColumnName;
			}
			for(int i=0;i<dsGrid.Tables["client_status_custom"].Rows.Count;++i)
			{
				try
				{
					DataRow drStatus = dsGrid.Tables["client_status_custom"].Rows[i];
					// Clientid is the key
					string clientid = DbUtil.Parse(drStatus["clientid"]);
					Hashtable values = (Hashtable) table[clientid];

					if(values == null) continue;	// Not in client table, ignore
					// Starts from the red/green result of the status pass, so an active standard
					// alarm stays red even if no extension alarm is active. A client with no
					// status row has no value here and starts as not active.
					bool active = values[DbConnector.ActiveAlarmIndicatorColumn] == DbConnector.AlarmRed;
					// First set all the alarms that exist in the custom status table
					for(int j=2;j<dsGrid.Tables["client_status_custom"].Columns.Count;++j)
					{
						// Columns 0 and 1 are skipped; every column from index 2 onward is read as
						// an integer alarm status. A DBNull or non-integer value throws here and
						// the catch below drops the rest of this client's extension processing.
						AlarmStatus al = (AlarmStatus)(int)drStatus[j];
						values["!i" + extensionColumns[j]] = AlarmStatusToString(al);
						active |= al.Equals(AlarmStatus.Active);
					}
					// Then go through all the extension panes in the client list and set subsystem alarms (which are not necessarily in the custom status table)
					for(int j=0;j<extColumns.Length;++j)
					{
						try
						{
							// Key format is "!@" + extension id + "@" + block id + "@". Several
							// extension columns can share one key, so once any of them has set it
							// to red it stays red for this client.
							string alarmSet = "!@"+extColumns[j].ExtensionId+"@"+extColumns[j].BlockId+"@";
							string highestAlarmSeverity = (string) values[alarmSet];

							if(highestAlarmSeverity != null && highestAlarmSeverity.Equals(DbConnector.AlarmRed))
							{
								continue;
							}
							// Looks up the "!ic"-prefixed subsystem key. Keys written in the loop
							// above carry only the "!i" prefix plus the column name, so this finds
							// a value only when that column name itself begins with "c".
							string alarmName = "!ic" + extColumns[j].Subsystem;

							string alarmOnSubsystem = (string) values[alarmName];
							// If we find a red alarm on this subsystem, set it for the extension and subsystem, otherwise just the extension
							if(alarmOnSubsystem != null && alarmOnSubsystem.Equals(DbConnector.AlarmRed))
								values[alarmSet] = DbConnector.AlarmRed;
							else
								values[alarmSet] = DbConnector.AlarmGreen;
						}
						catch (Exception)
						{
						}
					}
					// Update the active alarm status
					if(active)
						values[DbConnector.ActiveAlarmIndicatorColumn] = DbConnector.AlarmRed;
					else
						values[DbConnector.ActiveAlarmIndicatorColumn] = DbConnector.AlarmGreen;
				}
				catch (Exception)
				{
				}
			}

			// Iterate over mapping cache and look for columns in client_meta for each one (we don't want to clear mappings if the client returns an empty string)
			//   Linear search because we can't use a hashtable (the column ordinal is important)
			//   Not too much of a hit since # mappings is < 1000
			int[] mappingIndices = new int[mappingCache.Length];
			{
				DataColumn dcMeta;
				for(int i=0;i<mappingCache.Length;++i)
				{
					mappingIndices[i] = -1;
					for(int j=0;j<dsGrid.Tables["client_meta"].Columns.Count;++j)
					{
						dcMeta = dsGrid.Tables["client_meta"].Columns[j];
						if(dcMeta.ColumnName.Equals(mappingCache[i].Name))
						{
							mappingIndices[i] = j;
							break;
						}
					}
				}
			}

			// For each client in client_meta table, apply the metadata mapping on (check all columns)
			for(int i=0;i<dsGrid.Tables["client_meta"].Rows.Count;++i)
			{
				try
				{
					DataRow drStatus = dsGrid.Tables["client_meta"].Rows[i];
					// Clientid is the key
					string clientid = DbUtil.Parse(drStatus["clientid"]);
					Hashtable values = (Hashtable) table[clientid];

					if(values == null) continue;	// Not in client table, ignore

					for(int j=0;j<mappingCache.Length;++j)
					{
						// If no index in client_meta for this mapping, continue to next metadata mapping
						if(mappingIndices[j] == -1) continue;
						try
						{
							string mappingValue = DbUtil.Parse(drStatus[mappingIndices[j]]);
							// Empty or null values are skipped so they never overwrite a label.
							// Two mappings with the same Label make the later one win when both
							// have values.
							if(mappingValue != null && !mappingValue.Equals(string.Empty))
							{
								values[mappingCache[j].Label] = mappingValue;
							}
						}
						catch (Exception)
						{
						}
					}
				}
				catch (Exception)
				{
				}
			}

			return table;
		}
		/// <summary>
		/// Converts an alarm status to a string.
		/// </summary>
		/// <param name="sts"></param>
		/// <returns></returns>
		private static string AlarmStatusToString(AlarmStatus sts)
		{
			switch(sts)
			{
				case AlarmStatus.Active:
					return DbConnector.AlarmRed;
				case AlarmStatus.BlackedOut:
					return DbConnector.AlarmBlue;
				case AlarmStatus.None:
					return DbConnector.AlarmGreen;
				default:
					// Any status other than the three handled values throws; callers rely on their
					// catch blocks to absorb it.
					throw new ArgumentException("Invalid alarm status value: " + sts);
			}
		}
		/// <summary>
		/// Converts an alarm string to a status.
		/// </summary>
		/// <param name="sts"></param>
		/// <returns></returns>
		private static AlarmStatus AlarmStringToStatus(string sts)
		{
			// Throws on null input, because Equals is called on the argument.
			if(sts.Equals(DbConnector.AlarmGreen))
				return AlarmStatus.None;
			if(sts.Equals(DbConnector.AlarmRed))
				return AlarmStatus.Active;
			if(sts.Equals(DbConnector.AlarmBlue))
				return AlarmStatus.BlackedOut;
			throw new ArgumentException("Invalid alarm status value: " + sts);
		}
		/// <summary>
		/// Aggregates an alarm into the appropriate bucket.
		/// </summary>
		/// <param name="network">Aggregated network alarms</param>
		/// <param name="system">Aggregated system alarms</param>
		/// <param name="alarm">Latest alarm</param>
		/// <param name="column">Column name to act to aggregate</param>
		private static void AggregateAlarm(ref AlarmStatus network, ref AlarmStatus system, AlarmStatus alarm, string column)
		{
			// Determine subsystem name
			SubsystemType type = SubsystemData.GetTypeFromGridColumn(column);
			bool isNetwork = false;
			// A column counts as network only if its subsystem type appears in
			// AlarmData.NetworkAlarms; every other column, including ones whose type is not
			// listed, feeds the system aggregate.
			for(int i=0;i<AlarmData.NetworkAlarms.Length;++i)
			{
				if(AlarmData.NetworkAlarms[i] == type)
				{
					isNetwork = true;
					break;
				}
			}

			AlarmStatus status = isNetwork ? network : system;

			// Active is terminal for a bucket: once either the network or system aggregate is red,
			// later alarms cannot lower it.
			if(status == AlarmStatus.Active) return;
			AlarmStatus newStatus;
			// A blacked-out bucket only changes when an Active alarm arrives; a later None keeps
			// it blacked out. Example: BlackedOut then None stays BlackedOut, BlackedOut then
			// Active becomes Active.
			if(status == AlarmStatus.BlackedOut)
			{
				// To re-active, we must have an Active
				if(alarm == AlarmStatus.Active)
				{
					newStatus = AlarmStatus.Active;
				}
				else
				{
					newStatus = AlarmStatus.BlackedOut;
				}
			}
			else
			{
				// From None the bucket takes the new alarm as is, so None then BlackedOut becomes
				// BlackedOut and None then Active becomes Active.
				newStatus = alarm;
			}
			
			if(isNetwork)
				network = newStatus;
			else
				system = newStatus;
		}

		private DataSet ExecuteQuery(string query,string table)
		{
			// With a transaction, queries join it. Without one, they run directly on the storage
			// passed to ExecuteCommand.
			if(_transaction != null)
			{
				return _db.ExecuteQuery(query,DataSources.Configuration,_transaction,table);
			}
			else
			{
				return _db.ExecuteCommand(query,DataSources.Configuration,table);
			}
		}
	}
}
