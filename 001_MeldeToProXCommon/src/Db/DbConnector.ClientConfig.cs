/*
 * Reads and writes client, alarm, deferral and monitoring-template data through the connector's
 * repository. Nearly every public writer takes the connector lock, brackets its repository work
 * with BeginDataTransfer and EndDataTransfer, and reports failures through ShowError, returning
 * false, null or an empty result. Template data is held in a lazily loaded cache
 * (_clientConfigurations plus the per-client override dictionary). Writes either flush that cache
 * so the next read reloads it from the repository, or reload the grid cache. Per-client reads walk
 * a client's group ids and merge the matching templates, with a client-specific override preferred
 * over the base template.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Text;
using System.Data;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Db.Alarm;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.ProX.Common.Db.ConfigurationGroup;
using MeldeTo.ProX.Common.Db.Template;
using MeldeTo.Util;


namespace MeldeTo.ProX.Common.Db
{
	public abstract partial class DbConnector : IDisposable
	{
		private string GetAlarmDetailString(AlarmData alarm)
		{
			DiagnosticData diag = GetDiagnostic(alarm.AlarmId);
			string clientName = GetClientName(alarm.ClientId);
			

			// Both sections go into one text, the alarm formatted with the client name and the
			// department-to-server time offset, then the diagnostics record for the same alarm id.
			StringBuilder buffer = new StringBuilder();
			buffer.Append("[Alarm]\n");
			buffer.Append(alarm.ToString(clientName, DepartmentToServerTimeOffset));
			buffer.Append("\n\n");
			buffer.Append("[Diagnostics]\n");
			buffer.Append(diag.ToString());

			// The replacement runs after both sections are appended, so line breaks inside the
			// alarm and diagnostics text are converted too, not only the ones added here.
			buffer.Replace("\n", "\r\n");		//replace new line chars	

			return buffer.ToString();
		}

		/// <summary>
		/// Builds a measurement summary. For example, current "42", unit "%", min "10", max "90"
		/// and avg "50" give "42% (min: 10, max: 90, avg: 50)". With a null unit it gives "42 (min:
		/// 10, max: 90, avg: 50)".
		/// </summary>
		private string GetMMAString(string current, string min, string max, string avg, string unit)
		{
			StringBuilder buff = new StringBuilder();
			buff.Append(current);
			if (unit != null)
				buff.Append(unit);
			buff.Append(" ");
			buff.Append("(min: ");
			buff.Append(min);
			buff.Append(", max: ");
			buff.Append(max);
			buff.Append(", avg: ");
			buff.Append(avg);
			buff.Append(")");
			return buff.ToString();
		}

		/// <summary>
		/// Like the other writers here, this one takes the connector lock and shows the locker.
		/// </summary>
		public bool AssignAlarm(string userId, AlarmData alarm)
		{
			ShowLocker();
			lock (this)
			{
			try
			{
				BeginDataTransfer();
				AssignAlarm query = new AssignAlarm();
				query.AlarmData = alarm;
				// A null user id is sent as an empty string, so the query never carries null for
				// the user.
				query.UserId = (userId == null) ? string.Empty : userId;
				query.DepartmentId = this.DepartmentId;

				Repository.ExecuteQuery(query);
				return true;
			}
			catch (Exception exc)
			{
				ShowError("Unable to assing alarm to user.", exc);
				return false;
			}
			finally
			{
				// Runs on success, on failure and after the early return in the try block, so
				// every BeginDataTransfer above is paired with an end.
				EndDataTransfer();
			}
			}
		}

		/// <summary>
		/// Defers alarms about missing data for given client.
		/// </summary>
		/// <param name="clientid"></param>
		/// <param name="totime"></param>
		/// <returns></returns>
		public bool DeferAlarm(string clientid, DateTime totime, string reason)
		{
			// A single client is wrapped in a one-element array, and SubsystemType.Any is passed
			// when no category is given. The other overloads follow the same pattern.
			return DeferAlarm(new string[] { clientid }, SubsystemType.Any, totime, reason);
		}

		public bool DeferAlarm(string clientid, SubsystemType alrcat, DateTime totime, string reason)
		{
			return DeferAlarm(new string[] { clientid }, alrcat, totime, reason);
		}

		/// <summary>
		/// Defers alarms about missing data for given clients
		/// </summary>
		/// <param name="clientid"></param>
		/// <param name="totime"></param>
		/// <returns></returns>
		public bool DeferAlarm(string[] clientid, DateTime totime, string reason)
		{
			return DeferAlarm(clientid, SubsystemType.Any, totime, reason);
		}

		public bool DeferAlarm(string[] clientid, SubsystemType alrcat, DateTime totime, string reason)
		{
			ShowLocker();

			lock (this)
			{
				try
				{
					BeginDataTransfer();

					PutDefer query = new PutDefer();
					query.ClientIds = clientid;
					query.DepartmentId = DepartmentId;
					query.Reason = reason;
					query.Subsystem = alrcat;
					query.ToTime = totime;
					// The deferral is recorded under the connector's own UserId, not a
					// caller-supplied one.
					query.UserId = UserId;

					Repository.ExecuteQuery(query);
					return true;
				}
				catch (Exception exc)
				{
					ShowError("Unable to defer alarms.", exc);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		public DeferredAlarm[] GetDeferredAlarms()
		{
			ShowLocker();

			lock (this)
			{
				try
				{
					BeginDataTransfer();
					return DeferredAlarm.GetDeferredAlarm(Repository.ExecuteQuery(new GetDefer()));
				}
				catch (Exception exc)
				{
					ShowError("Unable to read deferred alarms.", exc);
					// On failure callers get an empty array rather than null, so they can iterate
					// the result without a null check.
					return new DeferredAlarm[0];
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// These void overloads drop the bool result of the array overload, so their callers only
		/// see failure through ShowError.
		/// </summary>
		public void DeferAlarmOff(string clientid)
		{
			DeferAlarmOff(new string[] {clientid}, SubsystemType.Any);
		}
		public void DeferAlarmOff(string clientid, SubsystemType alrcat)
		{
			DeferAlarmOff(new string[] {clientid}, alrcat);
		}

		public void DeferAlarmOff(string[] clientid)
		{
			DeferAlarmOff(clientid, SubsystemType.Any);
		}

		public bool DeferAlarmOff(string[] clientid, SubsystemType alrcat)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();

					RemoveDefer query = new RemoveDefer();
					query.ClientIds = clientid;
					query.DepartmentId = this.DepartmentId;
					query.Subsystem = alrcat;
					Repository.ExecuteQuery(query);
					return true;
				}
				catch (Exception exc)
				{
					ShowError("Unable to stop deferring of alarms.", exc);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		public bool AddVirtualClient(string clientId, string group, string masterId, string pingIp, string snmpIp, string community, string customerId, string computerName)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					PutClient query = new PutClient();
					query.ClientId = clientId;
					query.DepartmentId = this.DepartmentId;
					query.Group = group;
					query.IsVirtual = true;
					query.MasterId = masterId;
					query.PingIP = pingIp;
					query.SnmpIP = snmpIp;
					query.CommunityString = community;
					// Overwrite is false and Disconnected is false, and IsVirtual is always true
					// for clients created here.
					query.Overwrite = false;					
					query.Disconnected = false;
					Repository.ExecuteQuery(query);

					// The computer name and customer go into custom client data after the client
					// row has been put. The grid cache is then force-reloaded so later grid reads
					// include the new client.
					Hashtable customData = new Hashtable();
					customData.Add(ClientNameColumn, computerName);
					customData.Add(CustomerColumn, customerId);

					SetCustomClientData(clientId, customData, true);
					InitGridCache(true);

					return true;
				}
				catch (Exception exc)
				{
					ShowError("Unable to create client " + clientId + ". Maybe a client with such ID exists already.", exc);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		public ArrayList GetRegularAgentIds()
		{
			// Each grid row holds the two requested columns in order: index 0 is the client id and
			// index 1 is the virtual flag. Rows whose flag parses to false are kept. This method
			// does not take the connector lock.
			string[][] grid = GetGridData(new string[] { ClientIdColumn, IsVirtualColumn });
			ArrayList ret = new ArrayList(grid.GetLength(0));

			for (int i=0; i<grid.GetLength(0); i++)
			{
				if (!DbUtil.ParseBool(grid[i][1]))
				{
					ret.Add(grid[i][0]);
				}
			}

			return ret;
		}

		public bool UpdateVirtualClient(string clientId, string masterId, string pingIp, string snmpIp, string community, string customerId, string computerName)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					UpdateClient query = new UpdateClient();
					query.ClientId = clientId;
					query.DepartmentId = this.DepartmentId;
					// A null argument leaves that query field unset, so only the supplied values
					// are sent.
					if (masterId != null) query.MasterId = masterId;
					if (pingIp != null) query.PingIP = pingIp;
					if (snmpIp != null) query.SnmpIP = snmpIp;
					if (community != null) query.CommunityString = community;
					Repository.ExecuteQuery(query);

					Hashtable customData = new Hashtable();
					if (computerName != null) customData.Add(ClientNameColumn, computerName);
					if (customerId != null) customData.Add(CustomerColumn, customerId);
					// Custom data is written only when a name or a customer was supplied. The grid
					// cache is reloaded either way.
					if (customData.Count > 0) SetCustomClientData(clientId, customData);

					InitGridCache(true);
					return true;
				}
				catch(Exception exc)
				{
					ShowError("Unable to update client data. Maybe connection with the repository has been lost.", exc);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		public bool IsVirtualClient(string clientId)
		{
			// Both lookups read from the grid data rather than querying the repository directly.
			return DbUtil.ParseBool(GetGridData(clientId, IsVirtualColumn));
		}

		public string GetMasterId(string clientId)
		{
			return GetGridData(clientId, MasterIdColumn);
		}

		public bool DeleteClient(string clientId)
		{
			return DeleteClients(new string[]{clientId});
		}
		
		public bool DeleteClients(string[] clientId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					RemoveClient query = new RemoveClient();
					query.ClientIds = clientId;
					query.DepartmentId = this.DepartmentId;
					Repository.ExecuteQuery(query);

					// The grid cache is flushed after removal so stale rows of the deleted clients
					// are not served.
					FlushGridCache();
					return true;
				}
				catch(Exception exc)
				{
					ShowError("Unable to remove clients from repository. Maybe connection with the repository has been lost.", exc);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		public bool ChangeClientDepartment(string clientId, string newDepartment)
		{
			return ChangeClientDepartment(new string[] { clientId }, newDepartment);
		}

		public bool ChangeClientDepartment(string[] clientId, string newDepartment)
		{
			ShowLocker();

			lock (this)
			{
				try
				{
					BeginDataTransfer();

					// Moving to the current department returns true without a query, and the
					// finally block still ends the transfer. A null newDepartment throws here,
					// which is caught, so the method returns false.
					if (newDepartment.Equals(DepartmentId))
						return true;

					ChangeClientDepartment query = new ChangeClientDepartment();
					query.ClientIds = clientId;
					query.DepartmentId = this.DepartmentId;
					query.NewDepartmentId = newDepartment;
					Repository.ExecuteQuery(query);
					return true;
				}
				catch (Exception exc)
				{
					ShowError("Unable to change client department. Connection with repository might be lost.", exc);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Loads the cache only when it has not been loaded yet. Use the forced overload to reload
		/// it.
		/// </summary>
		private void InitClientConfigurationCache()
		{
			InitClientConfigurationCache(false);
		}

		/// <summary>
		/// Replaces the cache with the caller's table itself, so later changes to that table are
		/// seen by this connector.
		/// </summary>
		public void SetClientConfigurationCache(Hashtable cache)
		{
			ShowLocker();
			lock (this)
			{
				this._clientConfigurations = cache;
			}
		}

		/// <summary>
		/// Returns the live cache reference without loading it, so the result is null if nothing
		/// has been loaded or the cache was flushed.
		/// </summary>
		public Hashtable GetClientConfigurationCache()
		{
			ShowLocker();
			lock (this)
			{
				return _clientConfigurations;
			}
		}

		private void InitClientConfigurationCache(bool force)
		{
			ShowLocker();
			lock (this)
			{
				// A null _clientConfigurations is the not-loaded state that
				// FlushClientConfigurationCache produces. This makes the next call refetch both
				// the templates and the override templates.
				if (force || _clientConfigurations == null)
				{
					try
					{
						BeginDataTransfer();
						GetTemplateList query = new GetTemplateList();
						query.DepartmentId = this.DepartmentId;
						DataSet ret = Repository.ExecuteQuery(query);

						// The list query supplies only ids. Each template is then fetched one by
						// one, and an id whose fetch returns null is cached as an empty
						// configuration instead.
						int count = ret.Tables["template"].Rows.Count;
						_clientConfigurations = new Hashtable(count);
						for (int i = 0; i < count; i++)
						{
							string id = DbUtil.Parse(ret.Tables["template"].Rows[i]["templateid"]);
							ClientConfiguration templ = GetTemplate.Get(id, DepartmentId, _repository);
							if (templ == null)
								templ = ClientConfiguration.GetEmptyConfiguration();
							_clientConfigurations[id] = templ;
						}

						//fetch override templates
						this._clientOverrideConfigurations = GetOverrideTemplates.Get(DepartmentId, _repository);
					}
					catch (Exception exc)
					{
						ShowError("Unable to fetch monitoring templates from repository. Connection with repository might be lost.", exc);
					}
					finally
					{
						EndDataTransfer();
					}
				}

				// Guarantees a non-null override dictionary even when the fetch failed or never
				// ran, so GetOverrideConfigurationGroup can call ContainsKey without a null check.
				if (this._clientOverrideConfigurations == null)
				{
					this._clientOverrideConfigurations = new Dictionary<string, OverrideClientConfiguration>();
				}
			}
		}

		private void FlushClientConfigurationCache()
		{
			ShowLocker();
			lock (this)
			{
				// Only the template table is cleared. The override dictionary is replaced at the
				// next load, because loading the templates also refetches the overrides.
				_clientConfigurations = null;
			}
		}

		public bool RemoveConfigurationGroup(string groupId)
		{
			return RemoveConfigurationGroup(groupId, string.Empty);
		}

		public bool RemoveConfigurationGroup(string groupId, string newGroupId)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					StringBuilder buff = new StringBuilder();
					// The request is sent as a raw packet of three NUL-separated fields: group id,
					// department id and replacement group id. For group "g1", department "d1" and
					// no replacement, the text is "g1\0d1\0".
					buff.Append(groupId).Append("\0");
					buff.Append(DepartmentId).Append("\0");
					buff.Append(newGroupId == null ? string.Empty : newGroupId);

					Packet packet = new Packet('e', buff.ToString());
					Repository.Stream.Write(packet);

					// Success is reported only after the repository acknowledges the packet.
					Repository.Stream.WaitACK();
					return true;
				}
				catch (Exception exc)
				{
					ShowError("Unable to remove configuration group " + groupId, exc);
					return false;
				}
				finally
				{
					// Both caches are flushed even when the write or the acknowledgement failed,
					// so the next reads refetch the repository state.
					FlushGridCache();
					FlushClientConfigurationCache();
					EndDataTransfer();
				}
			}
		}

		public ClientConfiguration GetConfigurationGroup(string groupId)
		{
			ShowLocker();
			lock (this)
			{
				InitClientConfigurationCache();
				ClientConfiguration conf = (ClientConfiguration)_clientConfigurations[groupId];
				if (conf == null)
					conf = ClientConfiguration.GetEmptyConfiguration();
				// Callers get a new ClientConfiguration built from the cached one, not the cached
				// instance. An unknown group id yields an empty configuration, never null.
				return new ClientConfiguration(conf);
			}
		}

		public OverrideClientConfiguration GetOverrideConfigurationGroup(string groupId, string clientId)
		{
			ShowLocker();
			lock (this)
			{
				InitClientConfigurationCache();
				OverrideClientConfiguration conf = null;
				// Override templates are keyed by client id, a tilde and group id. For example,
				// client "c7" with group "web" is looked up as "c7~web". A missing key returns
				// null, and callers fall back to the base template.
				string key = clientId + "~" + groupId;
				if (_clientOverrideConfigurations.ContainsKey(key))
				{
					conf = _clientOverrideConfigurations[key];
				}

				if (conf == null)
				{
					return null;
				}
				else
				{
					return new OverrideClientConfiguration(conf);
				}
			}
		}

		public void RemoveOverrideConfigurationGroup(string groupId, string clientId)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					RemoveOverrideTemplate query = new RemoveOverrideTemplate();
					query.DepartmentId = DepartmentId;
					query.ClientId = clientId;
					query.TemplateId = groupId;

					// A failure is only shown. The caller is not told, because the method returns
					// nothing.
					this.ExecuteQuery(query);
					FlushClientConfigurationCache();
				}
				catch (Exception exc)
				{
					ShowError("Unable to write client override configuration. Connection with the repository might be lost.", exc);
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		public Hashtable GetClonedClientConfigurationCache()
		{
			ShowLocker();
			lock (this)
			{
				// The cache is loaded first if it has not been loaded or was just flushed. The
				// clone is shallow, so the templates inside are shared.
				InitClientConfigurationCache();
				return (Hashtable)this._clientConfigurations.Clone();
			}
		}

		public bool ExistsClientConfiguration(string groupId)
		{
			ShowLocker();
			lock (this)
			{
				InitClientConfigurationCache();
				// Membership is checked against the cached template ids, which come from the
				// department's template list.
				return _clientConfigurations.ContainsKey(groupId);
			}
		}

		/// <summary>
		/// Function retrieves all configuration groups.
		/// </summary>
		/// <returns></returns>
		public string[] GetConfigurationGroupNames(bool baseOnly, bool hideUpdateRequest)
		{
			ShowLocker();
			lock (this)
			{
				InitClientConfigurationCache();
				// The list starts from the cached template ids, all of them or only those whose
				// configuration is marked IsBase. Its order follows Hashtable enumeration, which
				// is unspecified.
				ArrayList array = new ArrayList(_clientConfigurations.Count);

				if (!baseOnly)
				{
					array.AddRange(_clientConfigurations.Keys);
				}
				else
				{
					foreach (string key in _clientConfigurations.Keys)
					{
						ClientConfiguration conf = (ClientConfiguration)_clientConfigurations[key];
						if (conf.IsBase)
						{
							array.Add(key);
						}
					}
				}

				if (hideUpdateRequest)
				{
					int i = 0;
					// The index only advances when nothing is removed, because RemoveAt shifts the
					// next element into position i.
					while (i < array.Count)
					{
						string s = (string)array[i];
						if (s.StartsWith(ClientConfiguration.AgentUpdateTemplatePrefix))
						{
							array.RemoveAt(i);
						}
						else i++;
					}
				}

				return (string[])array.ToArray(typeof(string));
			}
		}

		public string[] GetConfigurationGroupNames(string agentType, string customerId, bool hideUpdateRequest,  bool? mergeable)
		{
			ShowLocker();
			lock (this)
			{
				InitClientConfigurationCache();
				// Empty strings are treated as null, which means no filter on that field.
				if(agentType != null && agentType.Equals(string.Empty)) agentType = null;
				if(customerId != null && customerId.Equals(string.Empty)) customerId = null;
				
				ArrayList array = new ArrayList(_clientConfigurations.Count);

				foreach(string key in _clientConfigurations.Keys)
				{
					ClientConfiguration conf = (ClientConfiguration)_clientConfigurations[key];
					// A template passes when each filter matches. Agent type matches when it is
					// equal or the template's agent type is empty. Customer matches
					// case-insensitively under the current culture, or the template is public.
					// Mergeable must match when it is given. For example, agentType "win" with
					// customerId "ACME" keeps a public template that has an empty agent type.
					if(
						(agentType == null || conf.AgentType.Equals(string.Empty) || agentType.Equals(conf.AgentType)) && 
						(customerId == null || customerId.Equals(conf.CustomerId, StringComparison.CurrentCultureIgnoreCase) || conf.IsPublic) &&
                        (mergeable == null || mergeable.Value == conf.IsMergeable))
					{
						array.Add(key);
					}
				}

				if (hideUpdateRequest)
				{
					int i = 0;
					while (i < array.Count)
					{
						string s = (string)array[i];
						if (s.StartsWith(ClientConfiguration.AgentUpdateTemplatePrefix))
						{
							array.RemoveAt(i);
						}
						else i++;
					}
				}

				return (string[])array.ToArray(typeof(string));
			}
		}

		public string[] GetConfigurationGroupsForExtension(string extensionId, string blockId)
		{
			ShowLocker();
			lock (this)
			{
				InitClientConfigurationCache();
				ArrayList array = new ArrayList(_clientConfigurations.Count);
				foreach (string key in _clientConfigurations.Keys)
				{
					ClientConfiguration conf = (ClientConfiguration)_clientConfigurations[key];
					// Keeps every cached template that HasExtensionConfiguration reports for this
					// extension and block pair.
					if(conf.HasExtensionConfiguration(extensionId, blockId))
					{
						array.Add(key);
					}
				}

				return (string[])array.ToArray(typeof (string));
			}
		}

		public bool AddConfigurationGroup(string groupId, ClientConfiguration cfg)
		{
			// Both wrappers pass no client id, so only the template is written. A non-null
			// returned id means success.
			return SaveConfigurationGroup(groupId, null, cfg, true) != null;
		}

		public bool UpdateConfigurationGroup(string groupId, ClientConfiguration cfg)
		{
			return SaveConfigurationGroup(groupId, null, cfg, false) != null;
		}

		/// <summary>
		/// Use only in WS link
		/// </summary>
		[Obsolete]
		public string SaveConfigurationGroup(string groupId, string clientId, ClientConfiguration cfg, bool isNew)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					string templateGroupId = groupId;
					// With a null cfg no template is written. SetBaseClientConfiguration relies on
					// this to only assign a group. With both cfg and clientId null, groupId is
					// returned unchanged without any query.
					if (cfg != null)
					{
						DataSet add;
						if (isNew)
						{
							AddTemplate addQuery = new AddTemplate();
							addQuery.DepartmentId = this.DepartmentId;
							addQuery.Template = cfg;
							addQuery.TemplateId = groupId;
							add = this.ExecuteQuery(addQuery);
							// A new template takes the id the repository returns in the first row
							// of its "template" table. This id may differ from groupId and is the
							// one assigned to the client and returned.
							templateGroupId = DbUtil.Parse(add.Tables["template"].Rows[0]["templateid"]);
						}
						else
						{
							UpdateTemplate updateQuery = new UpdateTemplate();
							updateQuery.DepartmentId = this.DepartmentId;
							updateQuery.Template = cfg;
							updateQuery.TemplateId = groupId;
							this.ExecuteQuery(updateQuery);
						}

						FlushClientConfigurationCache();
					}
					if (clientId != null)
					{
						SetBaseClientConfiguration setConfigGroupQuery = new SetBaseClientConfiguration();
						setConfigGroupQuery.ClientId = clientId;
						setConfigGroupQuery.DepartmentId = this.DepartmentId;
						setConfigGroupQuery.GroupId = templateGroupId;
						this.ExecuteQuery(setConfigGroupQuery);

						// The client's base group is stored in the grid data, so the grid cache is
						// flushed after assigning it.
						FlushGridCache();
					}
					return templateGroupId;
				}
				catch (Exception exc)
				{
					ShowError("Unable to write client configuration. Connection with the repository might be lost.", exc);
					return null;
				}
				finally
				{
					EndDataTransfer();
				}
			}	
		}
		
		public void SaveOverrideConfigurationGroup(string groupId, string clientId, OverrideClientConfiguration cfg)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					// A null cfg writes nothing. On success the template cache is flushed so the
					// next read reloads the overrides.
					if (cfg != null)
					{
						UpsertOverrideTemplate query = new UpsertOverrideTemplate();
						query.DepartmentId = this.DepartmentId;
						query.ClientId = clientId;
						query.Template = cfg;
						query.TemplateId = groupId;
						this.ExecuteQuery(query);

						FlushClientConfigurationCache();
					}
				}
				catch (Exception exc)
				{
					ShowError("Unable to write client override configuration. Connection with the repository might be lost.", exc);
				}
				finally
				{
					EndDataTransfer();
				}
			}			
		}

		public string GetBaseClientConfiguration(string clientId)
		{
			// A null client id maps to PutClient.StandardClient. Otherwise the grid cache is
			// loaded if needed and read, without taking the connector lock.
			if (clientId == null)
				return PutClient.StandardClient;

			InitGridCache(false);
			return GetGridData(clientId, ConfigurationGroupColumn);
		}
		
		public bool SetBaseClientConfiguration(string clientId, string groupId)
		{
			return SaveConfigurationGroup(groupId, clientId, null, false) != null;
		}

		/// <summary>
		/// Use only in WS Link
		/// </summary>
		public string[] GetClientConfigurationGroups(string clientId)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					GetClientConfiguration query = new GetClientConfiguration();
					query.ClientId = clientId;
					query.DepartmentId = this.DepartmentId;

					DataSet ret = _repository.ExecuteQuery(query);
					// Returns the groupid column of every row of the first result table, in row
					// order. On failure it returns an empty array.
					string[] array = new string[ret.Tables[0].Rows.Count];
					for (int i = 0; i < array.Length; i++)
					{
						array[i] = DbUtil.Parse(ret.Tables[0].Rows[i]["groupid"]);
					}

					return array;
				}
				catch (Exception exc)
				{
					ShowError("Unable to read monitoring templates. Connection with the repository might be lost.", exc);
					return new string[0];
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		public Hashtable GetClientConfigurationGroups()
		{
			ShowLocker();
			lock (this)
			{
				Hashtable result = new Hashtable();

				try
				{
					BeginDataTransfer();
					// Without a client id the query covers the department, and each row adds its
					// group id to the list of its client. For example, rows (c1,a), (c1,b) and
					// (c2,a) give c1 → [a,b] and c2 → [a].
					GetClientConfiguration query = new GetClientConfiguration();
					query.DepartmentId = this.DepartmentId;

					DataSet ret = _repository.ExecuteQuery(query);

					for (int i = 0; i < ret.Tables[0].Rows.Count; i++)
					{
						string id = DbUtil.Parse(ret.Tables[0].Rows[i]["groupid"]);
						string client = DbUtil.Parse(ret.Tables[0].Rows[i]["clientid"]);
						ArrayList array;
						if (result.ContainsKey(client))
							array = (ArrayList)result[client];
						else
							array = new ArrayList();

						array.Add(id);

						result[client] = array;
					}

					return result;
				}
				catch (Exception exc)
				{
					ShowError("Unable to read monitoring templates. Connection with the repository might be lost.", exc);
					// A partially filled result is discarded, and callers get a new empty table on
					// failure.
					return new Hashtable();
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Use only in WS Link
		/// </summary>
		public ClientConfiguration GetClientConfiguration(string clientId)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					// The nested calls take lock(this) again on the same thread, which Monitor
					// allows. GetClientConfigurationGroups catches its own errors, so a failed
					// read there gives an empty configuration rather than null.
					string[] ids = GetClientConfigurationGroups(clientId);

					if (ids.Length == 0)
						return ClientConfiguration.GetEmptyConfiguration();

					ClientConfiguration ret = null;

					for (int i = 0; i < ids.Length; i++)
					{
						ClientConfiguration temp = GetConfigurationGroup(ids[i]);
						if (temp == null)
						{
							return ClientConfiguration.GetEmptyConfiguration();
						}
						if (ret == null)
						{
							// The first group is copied and each later group is merged into that
							// copy in id order, so the cached templates themselves are not
							// changed.
							ret = new ClientConfiguration(temp);
						}
						else
						{
							ret.Merge(temp);
						}
					}

					return ret;

				}
				catch (Exception exc)
				{
					ShowError("Unable to read monitoring template. Connection with the repository might be lost.", exc);
					return null;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}
		
		public ClientConfiguration GetOverrideClientConfiguration(string clientId)
		{
			ShowLocker();
			lock (this)
			{
				try
				{
					BeginDataTransfer();
					string[] ids = GetClientConfigurationGroups(clientId);

					if (ids.Length == 0)
						return ClientConfiguration.GetEmptyConfiguration();

					ClientConfiguration ret = null;

					for (int i = 0; i < ids.Length; i++)
					{
						// For each group, this client's override template is used when one exists,
						// otherwise the department's base template. The results are then merged in
						// group order, as in GetClientConfiguration.
						ClientConfiguration temp = GetOverrideConfigurationGroup(ids[i], clientId);

						if (temp == null)
						{
							temp = GetConfigurationGroup(ids[i]);
						}

						// This happens when there exists no "master" template at all (ground zero)
						if (temp == null)
						{
							return ClientConfiguration.GetEmptyConfiguration();
						}

						if (ret == null)
						{
							ret = new ClientConfiguration(temp);
						}
						else
						{
							ret.Merge(temp);
						}
					}

					return ret;

				}
				catch (Exception exc)
				{
					ShowError("Unable to read monitoring template. Connection with the repository might be lost.", exc);
					return null;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		public bool SetClientConfiguration(string clientId, ArrayList groups)
		{
			// The list is converted to a string array before it is passed on. A non-string element
			// makes ToArray throw, and a null list throws before any repository work.
			return SetClientConfiguration(clientId, (String[])groups.ToArray(typeof(string)));
		}
	}
}
