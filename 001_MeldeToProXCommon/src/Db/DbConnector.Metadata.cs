/*
 * Implements the metadata side of the repository connector: user lookups gated by the caller's
 * role, system and department parameter tables, per-client custom metadata columns and values,
 * golden server records, and grid data export. Most public methods follow one pattern: lock on the
 * connector, bracket the work with BeginDataTransfer and EndDataTransfer, run a query object
 * through Repository, and on any exception report through ShowError and return false, null or an
 * empty collection instead of throwing. Three lazily loaded caches are shared across methods:
 * system parameters, department parameters and the custom column mapping. Readers fill them on
 * first use, and writers either null them or force a reload.
 */
namespace MeldeTo.ProX.Common.Db {
	using System;
	using System.Data;
	using System.Collections;
	using MeldeTo.ProX.Common.Data;
	using MeldeTo.ProX.Common.Communication;

	public abstract partial class DbConnector : IDisposable {

		#region Implementation

		/// <summary>
		/// Returns the department's users that the current user may assign. A user without a
		/// customer id gets every user. A customer-bound user gets only users with no customer id
		/// or the same customer id, compared case-insensitively. For example, with current customer
		/// "ACME" and users whose customers are "", "acme" and "Other", the first two are returned.
		/// </summary>
		public UserData[] GetAssignableUsers() {
			UserData user = GetUser();
			UserData[] users = GetUsers(DepartmentId, false);
			// GetUser() can return null when the lookup or the rights check fails, so no
			// user is assignable in that case.
			if (user == null) return new UserData[0];
			if (user.CustomerId == null || user.CustomerId.Equals(String.Empty)) {
				return users;
			} else {
				ArrayList available = new ArrayList(users.Length);
				for (int i=0; i<users.Length; i++) {
					if (users[i].CustomerId == null || users[i].CustomerId.Equals(String.Empty) || users[i].CustomerId.Equals(user.CustomerId, StringComparison.CurrentCultureIgnoreCase)) {
						available.Add(users[i]);
					}
				}
				// ToArray with an element type builds a real UserData[]; casting the object[] from
				// the parameterless overload would fail.
				return (UserData[])available.ToArray(typeof(UserData));
			}
		}

		public UserData GetUser() {
			return GetUser(UserId, DepartmentId);
		}

		/// <summary>
		/// A super user may read any user. A department manager may read only users of its own
		/// department. A regular user or customer may read only its own record. Null arguments,
		/// denied access, a failed query, and a result that is not exactly one row all yield null.
		/// </summary>
		public UserData GetUser(string username, string department) {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					// This check is inside the try, so the finally block still pairs
					// EndDataTransfer with the BeginDataTransfer above.
					if ((username == null) || (department == null)) return null;
					if (Role.Equals(UserRole.SuperUser) || (Role.Equals(UserRole.DepartmentManager) && DepartmentId.Equals(department)) || ((Role.Equals(UserRole.RegularUser) || Role.Equals(UserRole.Customer)) && UserId.Equals(username) && DepartmentId.Equals(department))) {
						User.GetUser query = new User.GetUser();
						query.UserId = username;
						query.DepartmentId = department;
						UserData[] users = UserData.GetUserData(Repository.ExecuteQuery(query));
						// Zero matches or several matches are both treated as not found.
						if (users.Length == 1) return users[0];
						return null;
					} else {
						ShowError("You do not have the necessary access rights to perform this operation.");
						return null;
					}
				} catch (System.Exception e) {
					ShowError("Unable to read users.", e);
					return null;
				} finally {
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Only a super user may change this password. True means the query ran without throwing.
		/// </summary>
		public bool SetSuperUserPassword(string password) {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					if (Role.Equals(UserRole.SuperUser)) {
						User.PutSysadminPassword query = new User.PutSysadminPassword();
						query.Password = password;
						Repository.ExecuteQuery(query);
						return true;
					} else {
						ShowError("You do not have the necessary access rights to perform this operation.");
						return false;
					}
				} catch (System.Exception e) {
					ShowError("Unable to Change super user password.", e);
					return false;
				} finally {
					EndDataTransfer();
				}
			}
		}

		public bool SetDepartmentPassword(string department, string password) {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					// A super user may set any department's password; a department manager may set
					// only its own.
					if (Role.Equals(UserRole.SuperUser) || (Role.Equals(UserRole.DepartmentManager) && DepartmentId.Equals(department))) {
						User.PutDepartmentPassword query = new User.PutDepartmentPassword();
						query.DepartmentId = department;
						query.Password = password;
						Repository.ExecuteQuery(query);
						return true;
					} else {
						ShowError("You do not have the necessary access rights to perform this operation.");
						return false;
					}
				} catch (System.Exception e) {
					ShowError("Unable to Change department password.", e);
					return false;
				} finally {
					EndDataTransfer();
				}
			}
		}

		private void InitSystemParameterCache() {
			InitSystemParameterCache(false);
		}

		/// <summary>
		/// Loads every system parameter into _sysParamCache when forced or when nothing is cached
		/// yet. Without a Repository it returns and leaves the cache as it was. Errors are logged
		/// and rethrown so the public caller can report them.
		/// </summary>
		private void InitSystemParameterCache( bool force ) {
			if (Repository == null) return;
			try {
				if (force || _sysParamCache == null) {
					_sysParamCache = Config.GetSystemParameter.GetAll(Repository);
				}
			} catch (Exception e) {
				MeldeTo.Util.SyslogClient.LocalSyslog.Log(e);
				throw e;
			} finally {
				EndDataTransfer();
			}
		}

		/// <summary>
		/// Setting the cache to null makes the next GetSystemParameters call query the repository
		/// again.
		/// </summary>
		private void FlushSystemParameterCache() {
			_sysParamCache = null;
		}

		public Hashtable GetSystemParameters() {
			return GetSystemParameters(false);
		}

		/// <summary>
		/// Returns a shallow clone, so callers may add or remove entries without touching the
		/// cache. reload=true forces a fresh query. Any failure, including a cache that was never
		/// loaded, ends in ShowError and an empty table.
		/// </summary>
		public Hashtable GetSystemParameters( bool reload ) {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					InitSystemParameterCache(reload);
					return (Hashtable)_sysParamCache.Clone();
				} catch (System.Exception e) {
					ShowError("Unable to read system parameters.", e);
					return new Hashtable();
				} finally {
					EndDataTransfer();
				}
			}
		}

		public bool SaveSystemParameters(Hashtable param) {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					// Only a super user may store system parameters. After the write, the time
					// offset is reset and the cache is flushed so the next read sees the stored
					// values.
					if (Role.Equals(UserRole.SuperUser)) {
						Config.PutSystemParameter.PutAll(param, Repository);
						ResetTimeOffset();
						FlushSystemParameterCache();
						return true;
					} else {
						ShowError("You do not have the necessary access rights to perform this operation.");
						return false;
					}
				} catch (System.Exception e) {
					ShowError("Unable to store system parameters.", e);
					return false;
				} finally {
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Stores the server's current time, encoded by DbUtil.Encode, under the key
		/// "TestEmailTime". No role check is made. The cache is flushed so the new value appears on
		/// the next read.
		/// </summary>
		public bool SaveTestEmailTime() {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					Config.PutSystemParameter.Put("TestEmailTime", MeldeTo.Util.DbUtil.Encode(ServerNow), Repository);
					FlushSystemParameterCache();
					return true;
				} catch (System.Exception e) {
					ShowError("Unable to store system parameters.", e);
					return false;
				} finally {
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Stores the encoded server time under "SchedulerActTime" the same way as
		/// SaveTestEmailTime, without a role check, then flushes the system cache.
		/// </summary>
		public bool SaveSchedulerActivityTime() {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					Config.PutSystemParameter.Put("SchedulerActTime", MeldeTo.Util.DbUtil.Encode(ServerNow), Repository);
					FlushSystemParameterCache();
					return true;
				} catch (System.Exception e) {
					ShowError("Unable to store system parameters.", e);
					return false;
				} finally {
					EndDataTransfer();
				}
			}
		}

		private void InitDepartmentParameterCache() {
			InitDepartmentParameterCache(false);
		}

		/// <summary>
		/// Loads the parameters of the DepartmentId current at load time into _depParamCache, and
		/// only when forced or not yet loaded. Failures are logged and rethrown, as for the system
		/// cache.
		/// </summary>
		private void InitDepartmentParameterCache( bool force ) {
			if (Repository == null) return;
			try {
				if (force || _depParamCache == null) {
					_depParamCache = Config.GetParameter.GetAll(DepartmentId, Repository);
				}
			} catch (Exception e) {
				MeldeTo.Util.SyslogClient.LocalSyslog.Log(e);
				throw e;
			} finally {
				EndDataTransfer();
			}
		}

		private void FlushDepartmentParameterCache() {
			_depParamCache = null;
		}

		public Hashtable GetDepartmentParameters() {
			return GetDepartmentParameters(false);
		}

		/// <summary>
		/// Returns a clone of the department cache, or an empty table after any failure.
		/// reload=true re-queries the repository.
		/// </summary>
		public Hashtable GetDepartmentParameters( bool reload ) {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					InitDepartmentParameterCache(reload);
					return (Hashtable)_depParamCache.Clone();
				} catch (System.Exception e) {
					ShowError("Unable to read department parameters.", e);
					return new Hashtable();
				} finally {
					EndDataTransfer();
				}
			}
		}

		public bool SaveDepartmentParameters(Hashtable param) {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					// Department managers and super users may write. The values are stored for the
					// connector's current DepartmentId, after which the time offset is reset and
					// the department cache flushed.
					if (Role.Equals(UserRole.DepartmentManager) || Role.Equals(UserRole.SuperUser)) {
						Config.PutParameter.PutAll(DepartmentId, param, Repository);
						ResetTimeOffset();
						FlushDepartmentParameterCache();
						return true;
					} else {
						ShowError("You do not have the necessary access rights to perform this operation.");
						return false;
					}
				} catch (System.Exception e) {
					ShowError("Unable to store department parameters.", e);
					return false;
				} finally {
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Builds the grouping choices: custom filter columns that have values, plus the
		/// configuration group column, sorted and each prefixed with "By ". Slot 0 holds "None", so
		/// each sorted entry i is written to i+1. Two populated labels give a four-entry array.
		/// </summary>
		public string[] GetGroupMetaTypes() {
			ArrayList types = new ArrayList( GetPopulatedMetadataColumns(null, true) );
            types.Add(ConfigurationGroupColumn);
			types.Sort();
			string[] result = new string[types.Count+1];
			for (int i=0; i<types.Count; i++) {
				result[i+1] = ToFilterChoice((string)types[i]);
			}
			result[0] = "None";
			return result;
		}

		/// <summary>
		/// The "By " prefix is stripped first. The configuration group yields its sorted names, and
		/// the agent type column yields a copy of the static list. Any other label yields that
		/// metadata column's distinct values, or null rather than an empty array when none exist.
		/// </summary>
		public string[] GetGroupSubItems(string metatype) {
			string label = ToFilterLabel(metatype);
			if (label.Equals(ConfigurationGroupColumn)) {
				ArrayList names = new ArrayList( GetConfigurationGroupNames(false, true) );
				names.Sort();
				return (string[])names.ToArray(typeof(string));
            } else if (label.Equals(ClientAgentTypeColumn)) {
                return (string[])MeldeTo.ProX.Common.Db.Client.PutClient.AgentTypes.Clone();
			} else {
				string[] values = GetMetadataColumnValues(label, null);
				if (values.Length == 0) return null;
				return values;
			}
		}

		/// <summary>
		/// ToFilterChoice and ToFilterLabel are inverses: "Site" becomes "By Site" and back. A
		/// string without the prefix passes through unchanged, and null stays null.
		/// </summary>
		private static string ToFilterChoice(string label) {
			if (label == null) return null;
			return "By " + label;
		}
		private static string ToFilterLabel(string choice) {
			if (choice == null) return null;
			if (choice.StartsWith("By ")) return choice.Substring(3);
			return choice;
		}

		/// <summary>
		/// Concatenates DefaultColumns, then AdditionalColumns, then the custom labels, in that
		/// order. If this fails, only DefaultColumns is returned.
		/// </summary>
		public string[] GetAvailableColumnLabels() {
			ShowLocker();
			string[] label;
			lock (this) {
				try {
					label = GetCustomColumnLabels();
					string[] columns = new string[DefaultColumns.Length+AdditionalColumns.Length+label.Length];
					DefaultColumns.CopyTo(columns, 0);
					AdditionalColumns.CopyTo(columns, DefaultColumns.Length);
					label.CopyTo(columns, DefaultColumns.Length+AdditionalColumns.Length);
					return columns;
				} catch (System.Exception e) {
					ShowError("Unable to read available columns. Maybe connection with repository has been broken.", e);
					return DefaultColumns;
				}
			}
		}

		/// <summary>
		/// Labels come out in mapping cache order. The lock is re-entrant, so methods already
		/// holding it can call this.
		/// </summary>
		public string[] GetCustomColumnLabels() {
			ShowLocker();
			lock (this) {
				try {
					InitColumnCache();
					ArrayList label = new ArrayList(_mappingCache.Length);
					for (int i=0; i<_mappingCache.Length; i++) {
						label.Add(_mappingCache[i].Label);
					}
					return (string[])label.ToArray(typeof(string));
				} catch (System.Exception e) {
					ShowError("Unable to read available columns. Maybe connection with repository has been broken.", e);
					return new string[0];
				}
			}
		}

		/// <summary>
		/// Returns a table keyed by every custom column label, with String.Empty as the default
		/// value. No Repository gives an empty table, and a null clientId gives only the defaults.
		/// A mapping's Name selects the database column and its Label is the key.
		/// </summary>
		public Hashtable GetCustomClientData(string clientId) {
			ShowLocker();
			lock (this) {
				if (Repository == null) return new Hashtable();
				try {
					BeginDataTransfer();
					InitColumnCache();
					Hashtable data = new Hashtable();
					foreach (string col_label in GetCustomColumnLabels()) {
						data.Add(col_label, String.Empty);
					}
					if (clientId == null) return data;
					Meta.GetClientMetadata query = new Meta.GetClientMetadata();
					query.ClientId = clientId;
					query.DepartmentId = DepartmentId;
					DataSet result = Repository.ExecuteQuery( query );
					for (int i=0; i<_mappingCache.Length; i++) {
						data[_mappingCache[i].Label] = String.Empty;
					}
					// Only non-empty parsed values overwrite a default, so with several rows the
					// last non-empty value wins. A column that cannot be read or parsed is skipped
					// by the inner catch and keeps its default.
					foreach (DataRow row in result.Tables["metadata"].Rows) {
						for (int i=0; i<_mappingCache.Length; i++) {
							try {
								string val = MeldeTo.Util.DbUtil.Parse(row[_mappingCache[i].Name]);
								if (val != null && !val.Equals(String.Empty)) {
									data[_mappingCache[i].Label] = val;
								}
							} catch (System.Exception) {}
						}
					}
					return data;
				} catch (System.Exception e) {
					ShowError("Unable to read client meta-data. Maybe connection with repository has been broken.", e);
					return new Hashtable();
				} finally {
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// The body is empty, so the ShowLocker calls before each lock have no effect.
		/// </summary>
		private void ShowLocker() {
		}

		/// <summary>
		/// Sets one field on each listed client by reading its full custom data, changing that
		/// entry and writing it back. The field name may carry the "By " prefix. The customer
		/// column is ignored entirely. Processing stops at the first client whose write fails, and
		/// clients already written keep their changes.
		/// </summary>
		public void SetCustomClientData(IList clients, string fieldName, string fieldValue) {
			if (ToFilterLabel(fieldName).Equals(CustomerColumn)) return;
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					foreach (string clientId in clients) {
						Hashtable client = GetCustomClientData( clientId );
						client[ToFilterLabel(fieldName)] = fieldValue;
						if (!SetCustomClientData( clientId, client )) {
							return;
						}
					}
				} catch (System.Exception e) {
					ShowError("Unable to update client settings. Connection with the repository might be lost.", e);
				} finally {
					EndDataTransfer();
				}
			}
		}

		public bool SetCustomClientData(string clientId, Hashtable fields) {
			return SetCustomClientData(clientId, fields, false);
		}

		/// <summary>
		/// The configuration group and golden server entries are taken out and stored by their own
		/// calls. The customer entry is dropped unless canChangeCustomer is true. The rest goes out
		/// as one UpdateClientMetadata. The caller's Hashtable loses the removed keys.
		/// </summary>
		public bool SetCustomClientData(string clientId, Hashtable fields, bool canChangeCustomer) {
			try {
				BeginDataTransfer();
				string group = (string)fields[ConfigurationGroupColumn];
				string goldenServer = (string)fields[GoldenServerColumn];
				fields.Remove(ConfigurationGroupColumn);
				fields.Remove(GoldenServerColumn);
				if (!canChangeCustomer) fields.Remove(CustomerColumn);
				Meta.UpdateClientMetadata query = new Meta.UpdateClientMetadata();
				query.ClientId = clientId;
				query.DepartmentId = DepartmentId;
				query.Fields = fields;
				query.OverwriteCustomerId = true;
				Repository.ExecuteQuery(query);
				// A missing or null entry leaves that setting unchanged. If one of these follow-up
				// writes fails, the result is false, but the metadata written above stays stored.
				if (group != null) {
					if (!SetBaseClientConfiguration(clientId, group)) return false;
				}
				if (goldenServer != null) {
					if (!SetGoldenServer(clientId, goldenServer)) return false;
				}
				return true;
			} catch (System.Exception e) {
				ShowError("Unable to store client meta-data. Maybe connection with repository has been broken.", e);
				return false;
			} finally {
				EndDataTransfer();
			}
		}

		/// <summary>
		/// The value is read through the grid data path; an unknown client yields String.Empty.
		/// </summary>
		public string GetGoldenServer(string clientId) {
			return GetGridData(clientId, GoldenServerColumn);
		}

		public bool SetGoldenServer(string clientId, string goldenServer) {
			ShowLocker();
			lock (this) { 
				try {
					BeginDataTransfer();
					Client.UpdateClient query = new Client.UpdateClient();
					query.ClientId = clientId;
					query.DepartmentId = DepartmentId;
					query.GoldenServer = goldenServer;
					Repository.ExecuteQuery(query);
					// The grid cache is flushed so the next grid read shows the new golden server.
					FlushGridCache();
					return true;
				} catch (System.Exception e) {
					ShowError("Unable to store client meta-data. Maybe connection with repository has been broken.", e);
					return false;
				} finally {
					EndDataTransfer();
				}
			}
		}

		public bool CreateGoldenServerData(string clientId, string goldenServer, string customerId) {
			ShowLocker();
			lock (this) { 
				try {
					BeginDataTransfer();
					Profile.AddGoldenServer query = new Profile.AddGoldenServer();
					query.DepartmentId = DepartmentId;
					query.ClientId = clientId;
					query.GoldenServerId = goldenServer;
					// The customer id is set only when one is given.
					if (customerId != null) query.CustomerId = customerId;
					Repository.ExecuteQuery(query);
					return true;
				} catch (System.Exception e) {
					ShowError("Unable to create new golden server. Maybe connection with repository has been broken.", e);
					return false;
				} finally {
					EndDataTransfer();
				}
			}
		}

		public string[] GetGoldenServerIds(string customerId) {
			ShowLocker();
			lock (this) { 
				try {
					BeginDataTransfer();
					Profile.GetGoldenServerId query = new Profile.GetGoldenServerId();
					query.DepartmentId = DepartmentId;
					// A null or empty customerId means no customer filter. The ids are read from
					// the "gserverid" column of the first result table.
					if (customerId != null && !customerId.Equals(String.Empty)) query.CustomerId = customerId;
					DataSet result = Repository.ExecuteQuery(query);
					string[] gserver = new string[result.Tables[0].Rows.Count];
					for (int i=0; i<gserver.Length; i++) {
						gserver[i] = MeldeTo.Util.DbUtil.Parse(result.Tables[0].Rows[i]["gserverid"]);
					}
					return gserver;
				} catch (System.Exception e) {
					ShowError("Unable to read golden server information. Maybe connection with repository has been broken.", e);
					return new string[0];
				} finally {
					EndDataTransfer();
				}
			}
		}

		public GoldenServerData[] GetGoldenServers(string customerId) {
			ShowLocker();
			lock (this) { 
				try {
					BeginDataTransfer();
					Profile.GetGoldenServer query = new Profile.GetGoldenServer();
					query.DepartmentId = DepartmentId;
					if (customerId != null && !customerId.Equals(String.Empty)) query.CustomerId = customerId;
					return GoldenServerData.GetGoldenServerData(Repository.ExecuteQuery(query));
				} catch (System.Exception e) {
					ShowError("Unable to read golden server information. Maybe connection with repository has been broken.", e);
					return new GoldenServerData[0];
				} finally {
					EndDataTransfer();
				}
			}
		}

		public GoldenServerData GetGoldenServerData(string goldenServer) {
			ShowLocker();
			lock (this) { 
				try {
					BeginDataTransfer();
					Profile.GetGoldenServer query = new Profile.GetGoldenServer();
					query.DepartmentId = DepartmentId;
					query.GoldenServerId = goldenServer;
					GoldenServerData[] result = GoldenServerData.GetGoldenServerData(Repository.ExecuteQuery(query));
					// Null unless exactly one golden server matches.
					if (result.Length != 1) return null;
					return result[0];
				} catch (System.Exception e) {
					ShowError("Unable to read golden server information. Maybe connection with repository has been broken.", e);
					return null;
				} finally {
					EndDataTransfer();
				}
			}
		}

		public bool RemoveGoldenServerData(string goldenServer) {
			ShowLocker();
			lock (this) { 
				try {
					BeginDataTransfer();
					Profile.RemoveGoldenServer query = new Profile.RemoveGoldenServer();
					query.DepartmentId = DepartmentId;
					query.GoldenServerId = goldenServer;
					Repository.ExecuteQuery(query);
					return true;
				} catch (System.Exception e) {
					ShowError("Unable to remove golden server information. Maybe connection with repository has been broken.", e);
					return false;
				} finally {
					EndDataTransfer();
				}
			}
		}

		public bool AddCustomColumn(MetadataMapping column) {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					Meta.AddMetadataColumn query = new Meta.AddMetadataColumn();
					query.DepartmentId = DepartmentId;
					query.Mapping = column;
					Repository.ExecuteQuery(query);
					// The mapping cache is reloaded after the column is added. The finally block
					// flushes the grid cache even on failure, so grid rows are rebuilt against the
					// current column set.
					InitColumnCache(true);
					return true;
				} catch (System.Exception e) {
					ShowError("Unable to add client meta-data column. Maybe connection with repository has been broken.", e);
					return false;
				} finally {
					FlushGridCache();
					EndDataTransfer();
				}
			}
		}

		public bool RemoveCustomColumn(string column) {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					Meta.RemoveMetadataColumn query = new Meta.RemoveMetadataColumn();
					query.DepartmentId = DepartmentId;
					query.ColumnName = column;
					Repository.ExecuteQuery(query);
					// As in AddCustomColumn, the mapping is reloaded and the grid cache flushed in
					// the finally block.
					InitColumnCache(true);
					return true;
				} catch (System.Exception e) {
					ShowError("Unable to remove client meta-data column. Maybe connection with repository has been broken.", e);
					return false;
				} finally {
					FlushGridCache();
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Returns a copy of the cached mapping. Failures are only logged, not shown, and yield an
		/// empty array.
		/// </summary>
		public MetadataMapping[] GetCustomColumns() {
			ShowLocker();
			lock (this) {
				try {
					BeginDataTransfer();
					InitColumnCache();
					return (MetadataMapping[])_mappingCache.Clone();
				} catch (System.Exception e) {
					MeldeTo.Util.SyslogClient.LocalSyslog.Log(e);
					return new MetadataMapping[0];
				} finally {
					EndDataTransfer();
				}
			}
		}

		public string[] GetPopulatedMetadataColumns( ArrayList devices ) {
			return GetPopulatedMetadataColumns( devices, false );
		}

		/// <summary>
		/// Returns the sorted labels of custom columns that hold a non-empty value for at least one
		/// of the given devices, or for all clients when devices is null. filterOnly keeps only
		/// IsFilter columns. labels[0] is the client id, so the indices kept in columns start at 1.
		/// For example, labels [ClientId, Site, Owner] give columns [1,2], and a row with Site "A"
		/// and Owner "" leaves columns [2].
		/// </summary>
		public string[] GetPopulatedMetadataColumns( ArrayList devices, bool filterOnly ) {
			MetadataMapping[] mapping = GetCustomColumns();
			ArrayList result = new ArrayList(mapping.Length);
			ArrayList columns = new ArrayList(mapping.Length);
			ArrayList labels = new ArrayList(mapping.Length+1);
			labels.Add( ClientIdColumn );
			for (int i=0; i<mapping.Length; i++) {
				if (!filterOnly || mapping[i].IsFilter) {
					columns.Add(labels.Count);
					labels.Add( mapping[i].Label );
				}
			}
			string[][] data = GetGridData((string[])labels.ToArray(typeof(string)));
			for (int i=0; i<data.GetLength(0); i++) {
				// Once every candidate column has been found, the remaining rows are skipped.
				if (columns.Count == 0) break;
				string clientId = data[i][0];
				if (devices != null && !ContainsIgnoreCase(devices, clientId)) continue;
				// j advances only when nothing was removed, because RemoveAt shifts the next index
				// into slot j.
				for (int j=0; j<columns.Count; ) {
					int idx = (int)columns[j];
					string value = data[i][idx];
					if (!value.Equals(String.Empty)) {
						result.Add( labels[idx] );
						columns.RemoveAt( j );
					} else {
						j++;
					}
				}
			}
			result.Sort();
			return (string[])result.ToArray(typeof(string));
		}

		/// <summary>
		/// Collects the distinct non-empty values of one column, for the given devices or for all
		/// rows. The 101 is only an initial capacity. A value already found by ContainsIgnoreCase
		/// is not added again, so the first occurrence is kept. The result is sorted.
		/// </summary>
		public string[] GetMetadataColumnValues(string label, ArrayList devices) {
            ArrayList values = new ArrayList( devices == null ? 101 : devices.Count );
            string[][] data = GetGridData(new string[] { ClientIdColumn, label });
            for (int i = 0; i < data.GetLength(0); i++) {
                string clientId = data[i][0];
                if (devices != null && !ContainsIgnoreCase(devices, clientId)) continue;
                string value = data[i][1];
                if (!value.Equals(String.Empty) && !ContainsIgnoreCase(values, value)) {
                    values.Add(value);
                }
            }
			values.Sort();
			return (string[])values.ToArray(typeof(string));
		}

		private void InitColumnCache() {
			InitColumnCache( false );
		}

		/// <summary>
		/// Returns early when a mapping is cached and no reload is forced. On failure the cache
		/// becomes an empty array before the rethrow, so later unforced calls use that empty
		/// mapping instead of querying again.
		/// </summary>
		private void InitColumnCache( bool force ) {
			if (Repository == null) return;
			try {
				if (!force && _mappingCache != null) return;
				BeginDataTransfer();
				Meta.GetMapping query = new Meta.GetMapping();
				query.DepartmentId = DepartmentId;
				_mappingCache = MetadataMapping.GetMetadataMapping(Repository.ExecuteQuery(query));
			} catch (System.Exception e) {
				MeldeTo.Util.SyslogClient.LocalSyslog.Log(e);
				_mappingCache = new MetadataMapping[0];
				throw e;
			} finally {
				EndDataTransfer();
			}
		}

		public bool IsGridCacheUpdated() {
			return _gridCacheUpdated;
		}

		/// <summary>
		/// Reads the selected, filtered grid rows and writes a header line and then one line per
		/// row. Comma and tab files use '\0' to mean no quoting, and QuoteCommaDelimited quotes
		/// with '"'. An unknown type throws, which is caught and reported, and the method returns
		/// false.
		/// </summary>
		public bool ExportGridData(string fileName, ExportFileType type, string[] selectedColumns, int alarmMinutesBack, string filterBy, string filter) {
			try {
				string[][] data = GetGridData(selectedColumns, alarmMinutesBack, filterBy, filter);
				switch (type) {
					case ExportFileType.CommaDelimited:
						ExportGridData(fileName, selectedColumns, data, ',', '\0');
						break;
					case ExportFileType.QuoteCommaDelimited:
						ExportGridData(fileName, selectedColumns, data, ',', '"');
						break;
					case ExportFileType.TabDelimited:
						ExportGridData(fileName, selectedColumns, data, '\t', '\0');
						break;
					default:
						throw new Exception("Invalid file type.");
				}
				return true;
			} catch (System.Exception e) {
				ShowError("Error while exporting data.", e);
				return false;
			}
		}

		private void ExportGridData(string fileName, string[] selectedColumns, string[][] data, char fieldSeparator, char stringDelimiter) {
			// File.CreateText replaces any existing file, and the using block closes the writer
			// even when writing fails.
			using (System.IO.StreamWriter sw = System.IO.File.CreateText( fileName )) {
				ExportRow( sw, selectedColumns, fieldSeparator, stringDelimiter );
				sw.WriteLine();
				for (int i=0; i<data.Length; i++) {
					ExportRow( sw, data[i], fieldSeparator, stringDelimiter );
					sw.WriteLine();
				}
			}
		}

		private void ExportRow( System.IO.StreamWriter sw, string[] data, char fieldSeparator, char stringDelimiter ) {
			for (int i=0; i<data.Length; i++) {
				string msg = data[i];
				// Only fields that contain the separator are wrapped. With QuoteCommaDelimited,
				// a,b is written as "a,b"; with CommaDelimited it is written as is.
				if (stringDelimiter != 0 && msg.IndexOf(fieldSeparator) != -1) {
					msg = String.Concat(stringDelimiter, msg, stringDelimiter);
				}
				if (i > 0) sw.Write( fieldSeparator );
				sw.Write( msg );
			}
		}

		public string GetGridData(string clientId, string selectedColumn) {
			return GetGridData(clientId, selectedColumn, false);
		}

		/// <summary>
		/// Requests the selected column first and the client id second, with -1 minutes back and no
		/// filters. The rows are scanned for a case-insensitive client id match. For example,
		/// client "pc1" matching row ["X","PC1"] returns "X". No match returns String.Empty.
		/// </summary>
		public string GetGridData(string clientId, string selectedColumn, bool reload) {
			string[][] data = GetGridData(new string[] { selectedColumn, ClientIdColumn }, -1, null, null, null, reload);
			for (int i=0; i<data.Length; i++) {
				if (clientId.Equals(data[i][1], StringComparison.CurrentCultureIgnoreCase)) {
					return data[i][0];
				}
			}
			return String.Empty;
		}

		#endregion

	}

}
