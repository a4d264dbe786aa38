/*
 * Reads and writes department data held in a repository: client configuration groups, agent-update
 * requests, extension bundle uploads, profiles, trend and log data, and grid-based client lookups.
 * Most public methods follow one frame: call ShowLocker, lock on this instance, call
 * BeginDataTransfer, send a command object through the repository, and call EndDataTransfer in a
 * finally block. Failures there go to ShowError or the local syslog and yield an empty result
 * rather than an exception. Agent-update requests live in a per-gateway configuration group named
 * by a prefix plus the gateway id. The trend helpers build on GetHistoricalTrend, and the lookups
 * at the end rebuild hashtables from GetGridData on every call.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;

using MeldeTo.Util;
using MeldeTo.Util.SyslogClient;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.ConfigurationGroup;
using MeldeTo.ProX.Common.Db.Profile;

using MeldeTo.ProX.Common.Db.Log;
using MeldeTo.ProX.Common.Db.Trend;

namespace MeldeTo.ProX.Common.Db {
   /// <summary>
   /// Application specific data connections layer
   /// Must be a singleton.
   /// </summary>
   public abstract partial class DbConnector : IDisposable {

      #region Client Configuration
      /// <summary>
      /// Replaces the configuration groups assigned to one client in the current department. It
      /// returns true only when the repository command ran without throwing. Any exception is shown
      /// through ShowError and turned into false. SetAgentUpdateConfiguration also calls this while
      /// already holding the lock; that nested lock succeeds because Monitor locks are reentrant
      /// for the same thread.
      /// </summary>
      public bool SetClientConfiguration(String clientId, string[] groups) {
         ShowLocker();
         SetClientConfiguration cmd;
         lock(this) {
            try {
               BeginDataTransfer();
               cmd = new SetClientConfiguration();
               cmd.ClientId = clientId;
               cmd.DepartmentId = DepartmentId;
               cmd.Groups = groups;
               _repository.ExecuteQuery(cmd);
               // FlushGridCache runs only after ExecuteQuery has returned without throwing, so a
               // failed write leaves the grid cache untouched.
               FlushGridCache();
               return true;
            } catch (System.Exception e) {
               ShowError("Unable to write client configuration. Connection with the repository might be lost.", e);
               return false;
            } finally {
               EndDataTransfer();
            }
         }
      }
      #endregion

      #region Update Agent Tasks
      /// <summary>
      /// Builds one AgentUpdateData per grid row, in grid order. The status is derived from the
      /// row's update flag, its gateway id and that gateway's stored update-request list. On any
      /// failure it returns an empty array after ShowError.
      /// </summary>
      public MeldeTo.ProX.Common.Data.AgentUpdateData[] GetAgentUpdateData() {
         ShowLocker();
         lock(this) {
            try {
               BeginDataTransfer();
               // The client configuration cache is initialised before both the grid read and the
               // GetAgentUpdateConfiguration lookups below, which depend on it.
               InitClientConfigurationCache(true);
               // Column order here fixes the indexes used below: 0 is the client id, 1 the name, 2
               // the gateway id and 3 the update flag.
               string[][] gridData = GetGridData(new string[] {ClientIdColumn, ClientNameColumn, GatewayIDColumn, UpdateStatusColumn});
               MeldeTo.ProX.Common.Data.AgentUpdateData[] rv = new MeldeTo.ProX.Common.Data.AgentUpdateData[gridData.GetLength(0)];
               for(int i = 0; i < rv.Length; i++) {
                  // DbUtil.ParseBool turns the update-status cell into the flag that decides the
                  // first branch.
                  bool readUpdateStatus = DbUtil.ParseBool(gridData[i][3]);
                  Common.Data.AgentUpdateStatus status;
                  //check if the status is up to date
                  if (readUpdateStatus) {
                     status = Common.Data.AgentUpdateStatus.Updated;
                  } else {
                     //check if is not gateway or gatewayid is missing.
                     string gatewayId = gridData[i][2];
                     // A null or whitespace-only gateway id counts as updated. For example, a row
                     // with flag false and gateway id "  " still gets Updated.
                     if (gatewayId == null || gatewayId.Trim().Equals(string.Empty)) {
                        status = Common.Data.AgentUpdateStatus.Updated;
                     } else {
                        //this is non deployed gateway, check if provided with request
                        MeldeTo.ProX.Common.Data.ClientConfiguration cfg = GetAgentUpdateConfiguration(gatewayId, false);
                        // With a stored configuration, the client is UpdatePending when its id is
                        // in UpdateRequests and UpdateAvailable otherwise. For example, client C1
                        // on gateway G1 whose requests hold C1 is pending. Without any stored
                        // configuration the client is treated as UpdateAvailable.
                        if (cfg != null)
                           status = cfg.UpdateRequests.Contains(gridData[i][0])?Common.Data.AgentUpdateStatus.UpdatePending:Common.Data.AgentUpdateStatus.UpdateAvailable;
                        else
                           status = Common.Data.AgentUpdateStatus.UpdateAvailable; //is considered available
                     }
                  }
                  rv[i] = new MeldeTo.ProX.Common.Data.AgentUpdateData(gridData[i][0], DepartmentId, gridData[i][1], gridData[i][2], status);
               }
               return rv;
            } catch (System.Exception e) {
               ShowError("Unable to read agent updte status. Connection with the repository might be lost.", e);
               return new MeldeTo.ProX.Common.Data.AgentUpdateData[0];
            } finally {
               EndDataTransfer();
            }
         }
      }
      /// <summary>
      /// Adds (update=true) or removes (update=false) the given client ids in the update-request
      /// list of each client's gateway. Only gateways whose list actually changed are written back.
      /// Returns false after ShowError if anything throws.
      /// </summary>
      public bool SetUpdateAgentRequest(ArrayList clients, bool update) {
         ShowLocker();
         lock(this) {
            try {
               BeginDataTransfer();
               InitClientConfigurationCache(true);
               //we need to determine the gateway of each client
               string[][] gridData = GetGridData(new string[] {ClientIdColumn, GatewayIDColumn});
               Hashtable client2gateway = new Hashtable(gridData.GetLength(0));
               Hashtable gateway2client = new Hashtable(gridData.GetLength(0));
               for (int i = 0; i < gridData.GetLength(0); i++) {
                  string clientId = gridData[i][0];
                  string gatewayId = gridData[i][1];
                  // Hashtable.Add throws on a duplicate key, so a client id that appears twice in
                  // the grid ends in the catch block and a false result.
                  client2gateway.Add(clientId, gatewayId);
                  // Rows are grouped by gateway id, so clients without a gateway also share a
                  // bucket under their (empty) gateway id.
                  ArrayList cl = ((ArrayList)gateway2client[gatewayId]);
                  if (cl == null) {
                     cl =  new ArrayList();
                     gateway2client[gatewayId] = cl;
                  }
                  cl.Add(clientId);
               }
               //test each client to set the config data
               Hashtable gateway2data = new Hashtable(gridData.GetLength(0));
               foreach(string clientId in clients) {
                  // A requested client that is missing from the grid maps to null and is skipped
                  // like a non-gateway client.
                  string gatewayId = (string)client2gateway[clientId];
                  if (gatewayId == null || gatewayId.Trim().Equals(string.Empty)) {
                     continue; //not a gateway, continue
                  }
                  //client is a gateway add to the list
                  MeldeTo.ProX.Common.Data.ClientConfiguration cfg = (MeldeTo.ProX.Common.Data.ClientConfiguration)gateway2data[gatewayId];
                  if (cfg == null) {
                     // create=true returns a configuration even when none is stored yet; it only
                     // reaches the repository if a change puts it into gateway2data.
                     cfg = GetAgentUpdateConfiguration(gatewayId, true);
                  }
                  if (update) {
                     // The Contains checks keep the list free of duplicates. A request that
                     // changes nothing, such as adding an id already present, leaves the gateway
                     // out of gateway2data and so out of the writes below.
                     if (!cfg.UpdateRequests.Contains(clientId)) {
                        cfg.UpdateRequests.Add(clientId);
                        gateway2data[gatewayId] = cfg;
                     }
                  } else {
                     if (cfg.UpdateRequests.Contains(clientId)) {
                        cfg.UpdateRequests.Remove(clientId);
                        gateway2data[gatewayId] = cfg;
                     }
                  }
               }
               //update upload list for each gateway
               foreach(string gatewayId in gateway2data.Keys) {
                  MeldeTo.ProX.Common.Data.ClientConfiguration cfg = (MeldeTo.ProX.Common.Data.ClientConfiguration)gateway2data[gatewayId];
                  ArrayList gwclients = (ArrayList)gateway2client[gatewayId];
                  int idx = 0;
                  // Drops request ids that the grid no longer places on this gateway. For example,
                  // requests [C1, C9] on gateway G1 with grid clients {C1, C2} become [C1]. The
                  // index only advances when nothing was removed, because RemoveAt shifts the next
                  // element into the current slot.
                  while(idx < cfg.UpdateRequests.Count) {
                     if (gwclients.Contains(cfg.UpdateRequests[idx])) idx++;
                     else {
                        //remove id
                        cfg.UpdateRequests.RemoveAt(idx);
                     }
                  }
                  // Each changed gateway is written separately. An exception part-way through
                  // leaves earlier gateways already written while the method returns false.
                  SetAgentUpdateConfiguration(gatewayId, cfg);
               }
               //done
               return true;
            } catch (System.Exception e) {
               ShowError("Unable to write client configuration. Connection with the repository might be lost.", e);
               return false;
            } finally {
               EndDataTransfer();
            }
         }
         
      }
      /// <summary>
      /// Returns the stored configuration group for the gateway's update-request name. If none
      /// exists, it returns the template configuration when create is true and null otherwise.
      /// </summary>
      private Data.ClientConfiguration GetAgentUpdateConfiguration(string gatewayId, bool create) {
         string configName = ClientConfiguration.AgentUpdateTemplatePrefix + gatewayId;
         if (ExistsClientConfiguration(configName)) return GetConfigurationGroup(configName);
         if (create) return ClientConfiguration.GetAgentUpdateConfiguration();
         return null;
      }
      /// <summary>
      /// Stores the configuration under the prefixed gateway name, updating the group if it exists
      /// and adding it if not. It then makes sure the group is among the gateway's assigned groups.
      /// Callers must already hold the lock and have started the data transfer.
      /// </summary>
      private void SetAgentUpdateConfiguration(string gatewayId, Data.ClientConfiguration cfg) {
         string configName = ClientConfiguration.AgentUpdateTemplatePrefix + gatewayId;
         if (ExistsClientConfiguration(configName))  {
            UpdateConfigurationGroup(configName, cfg);
         } else {
            AddConfigurationGroup(configName, cfg);
         }
         string[] currentConfigGroups = GetClientConfigurationGroups(gatewayId);
         // An empty group list is treated as a read failure and throws, so an unreadable list is
         // never replaced with just this one group.
         if (currentConfigGroups.Length == 0) throw new System.Exception("Cannot read list of currently applied templates for the gateway.");
         bool isApplied = false;
         for (int i = 0; i < currentConfigGroups.Length; i++) {
            if (currentConfigGroups[i].Equals(configName)) {
               isApplied = true;
               break;
            }
         }
         // Appending keeps the gateway's existing groups in their order and puts the
         // update-request group last. When the group is already applied, nothing is rewritten.
         if (!isApplied) {
            //we need to apply to the gateway
            ArrayList groups = new ArrayList(currentConfigGroups);
            groups.Add(configName);
            SetClientConfiguration(gatewayId, groups);
         } 
      }
      #endregion
      #region Extensions 
      /// <summary>
      /// Only constructs BundleData from the file name; whatever checking happens is inside that
      /// constructor.
      /// </summary>
      public Data.BundleData ValidateBundle(string fName) {
         return new Data.BundleData(fName);
      }
      /// <summary>
      /// Uploads a bundle file to the repository and returns the strings carried in the
      /// acknowledgement packet. Unlike the readers in this file it has no catch block. Validation
      /// errors, access-rights errors, I/O errors and protocol errors all propagate to the caller,
      /// with EndDataTransfer still run by the finally block.
      /// </summary>
      public string[] UploadExtensionBundle(string fName) {
         ShowLocker();
         lock (this) {
            try {
               BeginDataTransfer();
               Data.BundleData bundleData = ValidateBundle(fName);
               //validate that the bundle is one of the available extensions
               Data.Extension.ExtensionData extensionData = null;
               Data.Extension.ExtensionData[] exts = GetAvailableExtensions();
               for (int i = 0; i < exts.Length; i++) {
                  // The bundle type must match an ExtensionId exactly (case-sensitive Equals).
                  // Otherwise the upload is rejected before any file is opened.
                  if (exts[i].ExtensionId.Equals(bundleData.BundleType)) {
                     extensionData = exts[i];
                     break;
                  }
               }
               if (extensionData == null) throw new ArgumentException(bundleData.BundleType + " is not a valid extension ID.");
               // A SuperUser may upload for any extension. A DepartmentManager may upload only for
               // an extension whose DepartmentId equals the connector's, compared
               // case-insensitively. Every other role is refused.
               if (!Role.Equals(Common.Communication.UserRole.SuperUser)) {
                  if (!Role.Equals(Common.Communication.UserRole.DepartmentManager))
                     throw new ArgumentException("You do not have the necessary access rights to perform this operation.");
                  if (!extensionData.DepartmentId.Equals(DepartmentId, StringComparison.CurrentCultureIgnoreCase))
                     throw new ArgumentException("You do not have the necessary access rights to upload a bundle for extension " + extensionData.ExtensionId);
               }
               FileStream fs = new FileStream(fName, FileMode.Open, FileAccess.Read);
               try {
                  // The whole file stream goes into one packet with command '|'. The finally block
                  // closes the file whether or not the write succeeds.
                  _repository.Stream.Write(new Common.Communication.Packet('|', fs));//file packet
               } finally {
                  if (fs != null) fs.Close();
               }
               //wait for the acknowledgement
               Common.Communication.Packet resp;
               // Reads packets until one with command 'B', whose strings are returned. Packets
               // with 'O' are skipped. Any other command throws a ProXProtocolException that names
               // 'B' as the expected command.
               for (; ;) {
                  resp = _repository.Stream.Read();
                  if (resp.Command == 'B') {//file packet ack
                     return resp.GetStrings();
                  } else if (resp.Command == 'O') {
                     continue;
                  } else {
                     throw new Common.Communication.ProXProtocolException('B', resp);
                  }
               }
            } finally {
               EndDataTransfer();
            }
         }
      }
      #endregion
      #region Profile
      /// <summary>
      /// This method takes the lock, like the other repository readers.
      /// </summary>
      public MeldeTo.ProX.Common.Data.ProfileData[] GetProfile(IList devices) {
         ShowLocker();
         lock (this) try {
            BeginDataTransfer();
            //we need to identify which of the required profiles are already in the cache and which we need to query for
            ArrayList rv = new ArrayList();
            ArrayList workList = new ArrayList();
            foreach(string clientId in devices) {
               // _profileCache maps a client id to its array of profiles. A missing entry sends
               // the id to the work list.
               MeldeTo.ProX.Common.Data.ProfileData[] profileData = (MeldeTo.ProX.Common.Data.ProfileData[])_profileCache[clientId];
               if (profileData == null) {
                  workList.Add(clientId);
                  continue;
               }
               for(int i = 0; i < profileData.Length; i++) {
                  rv.Add(profileData[i]);
               }
            }
            // Only uncached ids are queried, so a request where every id is cached makes no
            // repository call.
            if (workList.Count > 0) {
               //we got some profiles to query
               GetProfile cmd = new GetProfile();
               cmd.ClientIds = (string[])workList.ToArray(typeof(string));
               cmd.DepartmentId = DepartmentId;
               MeldeTo.ProX.Common.Data.ProfileData[] profileData = MeldeTo.ProX.Common.Data.ProfileData.GetProfileData(Repository.ExecuteQuery(cmd));
               //put profiles into the cache
               Hashtable newProfiles = new Hashtable();
               // The query may return several profiles per client. They are grouped by ClientId so
               // that each cache entry holds the complete array for its client.
               for (int i = 0; i < profileData.Length; i++) {
                  string clientId = profileData[i].ClientId;
                  ArrayList list = (ArrayList)newProfiles[clientId];
                  if (list == null) {
                     list = new ArrayList();
                     newProfiles[clientId] = list;
                  }
                  list.Add(profileData[i]);
                  rv.Add(profileData[i]);
               }
               // Only clients that returned at least one profile are cached. An id with no profile
               // stays uncached and is queried again on the next call.
               foreach(string key in newProfiles.Keys) {
                  ArrayList list = (ArrayList)newProfiles[key];
                  _profileCache[key] = (MeldeTo.ProX.Common.Data.ProfileData[])list.ToArray(typeof(MeldeTo.ProX.Common.Data.ProfileData));;
               }
            }
            //all done, return all requested profiles
            return (MeldeTo.ProX.Common.Data.ProfileData[])rv.ToArray(typeof(MeldeTo.ProX.Common.Data.ProfileData));
         } catch (System.Exception e) {
            ShowError("Unable to read profile data from the repository.", e);
            return new MeldeTo.ProX.Common.Data.ProfileData[0];
         } finally {
            EndDataTransfer();
         }
      }

      /// <summary>
      /// Reads the single client's profile and returns its disk names. The result is empty unless
      /// exactly one profile came back, so zero or several profiles for the client give no names.
      /// </summary>
      public string[] GetDiskNames(string clientId) {
         ArrayList devices = new ArrayList();
         devices.Add(clientId);
         MeldeTo.ProX.Common.Data.ProfileData[] rv = GetProfile(devices);
         if (!(rv.Length == 1)) return new string[0];
         return rv[0].GetDiskNames();
      }
      #endregion Profile
      #region Trend
      /// <summary>
      /// These overloads fill the missing filter and time range with null and DbUtil.NOT_SET and
      /// forward to the main overload.
      /// </summary>
      public TrendedData GetOverallValue(SubsystemType subsystem, string subsystemId) {
         return GetOverallValue(subsystem, subsystemId, null, null, DbUtil.NOT_SET, DbUtil.NOT_SET);
      }
      public TrendedData GetOverallValue(SubsystemType subsystem, string subsystemId, string filterBy, string filter) {
         return GetOverallValue(subsystem, subsystemId, filterBy, filter, DbUtil.NOT_SET, DbUtil.NOT_SET);
      }
      /// <summary>
      /// Returns the repository's overall value for one subsystem. When both filterBy and filter
      /// are given, the set is restricted to the clients that pass the grid filter. With no
      /// repository or on any exception it returns an empty TrendedData, logging exceptions to the
      /// local syslog instead of ShowError.
      /// </summary>
      public TrendedData GetOverallValue(SubsystemType subsystem, string subsystemId, string filterBy, string filter, DateTime begin, DateTime end) {
         ShowLocker();
         lock (this) {
            if (Repository == null) return new TrendedData();
            // Empty strings are normalised to null, so an empty filterBy or filter switches
            // filtering off instead of matching nothing.
            if (filterBy != null && filterBy.Equals(string.Empty)) filterBy = null;
            if (filter != null && filter.Equals(string.Empty)) filter = null;
            try {
               BeginDataTransfer();
               // The grid cache is initialised before GetFilteredClients, which reads grid data to
               // choose the clients.
               InitGridCache(false);
               Hashtable filteredClients = null;
               if (filterBy != null && filter != null) {
                  filteredClients = GetFilteredClients(DbUtil.NOT_SET, filterBy, filter,  null, false);
                  // When the filter matches no client, the method returns early with an empty
                  // TrendedData and never queries the repository.
                  if (filteredClients.Count == 0) return new TrendedData();
                  return Repository.GetOverallValue(subsystem, subsystemId, filteredClients.Keys, begin, end);
               } else 
                  return Repository.GetOverallValue(subsystem, subsystemId, null, begin, end);
            } catch(Exception e) {
               SyslogClient.LocalSyslog.Log(e);
               return new TrendedData();
            } finally {
               EndDataTransfer();
            }
         }
      }
      /// <summary>
      /// Same as the filtered overload but takes the client collection directly and passes it
      /// unchanged, including null, to the repository.
      /// </summary>
      public TrendedData GetOverallValue(SubsystemType subsystem, string subsystemId, ICollection clients, DateTime begin, DateTime end) {
         ShowLocker();
         lock (this) {
            if (Repository == null) return new TrendedData();
            try {
               BeginDataTransfer();
               return Repository.GetOverallValue(subsystem, subsystemId, clients, begin, end);
            } catch(Exception e) {
               SyslogClient.LocalSyslog.Log(e);
               return new TrendedData();
            } finally {
               EndDataTransfer();
            }
         }
      }

      /// <summary>
      /// Reads trend data for the given client ids. A null list sends the command with ClientIds
      /// unset, while an empty list returns an empty array without querying. It uses the same
      /// GetLiveTrend command as GetLiveTrend below and differs only in parsing the reply with
      /// TrendData.GetLiveTrendData.
      /// </summary>
      public MeldeTo.ProX.Common.Data.TrendData[] GetTrend(IList devices) {
         ShowLocker();
         lock (this) {
            if (Repository == null) return new MeldeTo.ProX.Common.Data.TrendData[0];
            try {
               BeginDataTransfer();
               GetLiveTrend cmd = new GetLiveTrend();
               if (devices != null) {
                  if (devices.Count == 0) return new MeldeTo.ProX.Common.Data.TrendData[0];
                  string[] ids = new string[devices.Count];
                  // IList.CopyTo into a string array throws if an element is not a string; the
                  // catch then returns an empty array.
                  devices.CopyTo(ids, 0);
                  cmd.ClientIds = ids;
               }
               cmd.DepartmentId = this.DepartmentId;
               return MeldeTo.ProX.Common.Data.TrendData.GetLiveTrendData(Repository.ExecuteQuery(cmd));
            } catch (System.Exception e) {
               ShowError("Unable to read Trend data from the repository.", e);
               return new MeldeTo.ProX.Common.Data.TrendData[0];
            } finally {
               EndDataTransfer();
            }
         }
      }
      /// <summary>
      /// Same command and device handling as GetTrend, but the reply is parsed into LiveTrendData
      /// objects.
      /// </summary>
      public MeldeTo.ProX.Common.Data.LiveTrendData[] GetLiveTrend(IList devices) {
         ShowLocker();
         lock (this) {
            if (Repository == null) return new MeldeTo.ProX.Common.Data.LiveTrendData[0];
            try {
               BeginDataTransfer();
               GetLiveTrend cmd = new GetLiveTrend();
               if (devices != null) {
                  if (devices.Count == 0) return new MeldeTo.ProX.Common.Data.LiveTrendData[0];
                  string[] ids = new string[devices.Count];
                  devices.CopyTo(ids, 0);
                  cmd.ClientIds = ids;
               }
               cmd.DepartmentId = this.DepartmentId;
               return MeldeTo.ProX.Common.Data.LiveTrendData.GetLiveTrendData(Repository.ExecuteQuery(cmd));
            } catch (System.Exception e) {
               ShowError("Unable to read Trend data from the repository.", e);
               return new MeldeTo.ProX.Common.Data.LiveTrendData[0];
            } finally {
               EndDataTransfer();
            }
         }
      }
      /// <summary>
      /// Collapses a client's historical samples into one TrendData per client. Each subsystem,
      /// identified by type and name, is accumulated in a TrendedData.
      /// </summary>
      public TrendData[] GetAggregatedHistoricalTrend(DateTime from, DateTime to, System.Collections.IList devices) {
         ICollection trendData = GetHistoricalTrend(from, to, devices, false).Values;
         Hashtable aggregateData = new Hashtable(trendData.Count);
         //build aggregate values
         foreach(MeldeTo.ProX.Common.Data.TrendData cd in trendData) {
            Hashtable subsystems = (Hashtable)aggregateData[cd.ClientId];
            if (subsystems == null) {
               subsystems = new Hashtable();
               aggregateData[cd.ClientId] = subsystems;
            }
            // Fields are read by key: "4" as the average, "2" as the minimum, "3" as the maximum
            // and "0" as the sample count, all in invariant culture. A subsystem whose four fields
            // do not all parse is skipped entirely rather than partly counted.
            foreach(MeldeTo.ProX.Common.Data.SubsystemData sd in cd.SubsystemData) {
               double avg;
               try {
                  avg = System.Double.Parse(sd["4"], System.Globalization.NumberFormatInfo.InvariantInfo);
               } catch {
                  continue;
               }

               double min;
               try {
                  min = System.Double.Parse(sd["2"], System.Globalization.NumberFormatInfo.InvariantInfo);
               } catch {
                  continue;
               }

               double max;
               try {
                  max = System.Double.Parse(sd["3"], System.Globalization.NumberFormatInfo.InvariantInfo);
               } catch {
                  continue;
               }
               int count;
               try {
                  count = System.Int32.Parse(sd["0"], System.Globalization.NumberFormatInfo.InvariantInfo);
               } catch {
                  continue;
               }
               //subsystem can be processed, retrieve container
               Hashtable typedSubsystem = (Hashtable)subsystems[sd.Type];
               if (typedSubsystem == null) {
                  typedSubsystem = new Hashtable();
                  subsystems[sd.Type] = typedSubsystem;
               }
               // Samples are nested as client, then subsystem type, then subsystem name. Two
               // snapshots of the same subsystem with maxima 25 and 30 share one TrendedData, and
               // its Max is raised to 30 if it was lower.
               MeldeTo.ProX.Common.Data.TrendedData td = (MeldeTo.ProX.Common.Data.TrendedData)typedSubsystem[sd.Name];
               if (td == null) {
                  td = new MeldeTo.ProX.Common.Data.TrendedData();
                  typedSubsystem[sd.Name] = td;
               }
               // The sample count is passed with the average so each snapshot is added together
               // with its own count.
               td.AddSample(avg, count);
               if (td.Max < max) td.Max = max;
               if (td.Min > min) td.Min = min;
            }
         }
         //rebuild data packets
         ArrayList rv = new ArrayList(aggregateData.Keys.Count);
         // Output order follows Hashtable key enumeration, so neither clients nor subsystems come
         // back in a guaranteed order.
         foreach(string key in aggregateData.Keys) {
            MeldeTo.ProX.Common.Data.TrendData cd = new MeldeTo.ProX.Common.Data.TrendData(key, DepartmentId);
            rv.Add(cd);
            Hashtable subsystems = (Hashtable)aggregateData[key];
            foreach(MeldeTo.ProX.Common.Data.SubsystemType type in subsystems.Keys) {
               Hashtable typedSubsystem = (Hashtable)subsystems[type];
               foreach(string name in typedSubsystem.Keys) {
                  MeldeTo.ProX.Common.Data.TrendedData td = (MeldeTo.ProX.Common.Data.TrendedData)typedSubsystem[name];
                  cd.AddSubsystem(new MeldeTo.ProX.Common.Data.SubsystemData(cd, type, name, td));
               }
            }
         }
         return (MeldeTo.ProX.Common.Data.TrendData[])rv.ToArray(typeof(MeldeTo.ProX.Common.Data.TrendData));
      }
      /// <summary>
      /// Convenience overload for one client that keeps every record, including those without
      /// custom subsystems.
      /// </summary>
      public Hashtable GetHistoricalTrend(DateTime from, DateTime to, string clientId) {
         ArrayList list = new ArrayList(1);
         list.Add(clientId);
         return GetHistoricalTrend(from, to, list, false);
      }


      /// <summary>
      /// Queries historical trend records for the time range. The result is keyed by each record's
      /// UpdateTime, so two records with the same UpdateTime keep only the later one in reply
      /// order. A null device list leaves ClientIds unset, while an empty list returns an empty
      /// table without querying.
      /// </summary>
      public Hashtable GetHistoricalTrend(DateTime from, DateTime to, IList devices, bool extensionOnly) {
         ShowLocker();
         lock (this) {
            if (Repository == null) return new Hashtable();
            try {
               BeginDataTransfer();
               GetHistoricalTrend cmd = new GetHistoricalTrend();
               if (devices != null) {
                  if (devices.Count == 0) return new Hashtable();
                  string[] ids = new string[devices.Count];
                  devices.CopyTo(ids, 0);
                  cmd.ClientIds = ids;
               }
               cmd.DepartmentId = this.DepartmentId;
               cmd.BeginTime = from;
               cmd.EndTime = to;
               MeldeTo.ProX.Common.Data.TrendData[] trendData = MeldeTo.ProX.Common.Data.TrendData.GetHistoricalTrendData(Repository.ExecuteQuery(cmd));
               Hashtable rv = new Hashtable(trendData.Length);
               for(int i = 0; i < trendData.Length; i ++ ) {
                  // With extensionOnly, records without custom subsystems are left out of the
                  // result.
                  if (extensionOnly && !trendData[i].HasCustomSubsystems) {
                     //skip this element as we want data for custom elements only
                  } else
                     rv[trendData[i].UpdateTime] = trendData[i];
               }
               return rv;
            } catch (System.Exception e) {
               ShowError("Unable to read Trend data from the repository.", e);
               return new Hashtable();
            } finally {
               EndDataTransfer();
            }
         }
      }
      #region Trend synchronization
      public Hashtable GetSyncedTrendStats(Data.SubsystemType x, string xName, Data.SubsystemType y, string yName, DateTime from, DateTime to, string clientId) {
         // Single-y convenience overload: wraps y and yName in one-element arrays and returns the
         // only table produced.
         return GetSyncedTrendStats(x, xName, new Data.SubsystemType[] { y }, new string[] {yName}, from, to, clientId)[0];
      }
      /// <summary>
      /// Pairs subsystem x against each subsystem in y for one client. It returns one table per y
      /// entry, each mapping a rounded x average to the mean y average. y and yName are read by the
      /// same index, so yName needs at least as many entries as y.
      /// </summary>
      public Hashtable[] GetSyncedTrendStats(Data.SubsystemType x, string xName, Data.SubsystemType[] y, string[] yName, DateTime from, DateTime to, string clientId) {
         Hashtable dbData;
         {//collect data from db
            Hashtable trendData = GetHistoricalTrend(from, to, clientId);
            dbData = new Hashtable(trendData.Count);
            foreach (TrendData td in trendData.Values) {
               // Records are bucketed by hour by dropping minutes and seconds, so updates at 14:05
               // and 14:37 both land in the 14:00 bucket.
               DateTime key = new DateTime(td.UpdateTime.Year, td.UpdateTime.Month, td.UpdateTime.Day, td.UpdateTime.Hour, 0, 0);
               //put somewhere
               TrendData td2 = (TrendData)dbData[key];
               if (td2 == null) {
                  dbData[key] = td;
               } else {
                  // Later records in the same hour are merged into the first record of that hour.
                  // That first TrendData instance from the historical result is changed in place.
                  td2.Merge(td);
               }
            }
         }
         //convert db data into collection of sync dictionaries
         Hashtable[] rv = new Hashtable[y.Length];
         for(int i = 0; i < rv.Length; i++) {
            rv[i] = GetSyncedTrendStats(x, xName, y[i], yName[i], dbData);
         }
         return rv;
      }
      /// <summary>
      /// For each hourly bucket it reads the "4" field of x and of y. Buckets where either field is
      /// empty or unparsable are skipped. The y values are then averaged per rounded x value.
      /// </summary>
      private Hashtable GetSyncedTrendStats(Data.SubsystemType x, string xName, Data.SubsystemType y, string yName, Hashtable trendData) {
         Hashtable rv = new Hashtable(trendData.Count);
         foreach (TrendData td in trendData.Values) {
            //get x
            int xVal;
            string data = td.GetData(x, xName, "4");
            if (data.Equals(string.Empty)) continue;
            try {
               // Math.Round defaults to banker's rounding: 41.6 becomes 42, 42.5 becomes 42 and
               // 43.5 becomes 44. So neighbouring x values can share a key.
               xVal = (int)Math.Round(double.Parse(data, NumberFormatInfo.InvariantInfo));
            } catch (System.Exception) {
               continue;
            }
            //check corresponding y value
            double yval;
            data = td.GetData(y, yName, "4");
            if (data.Equals(string.Empty)) continue;
            try {
               yval = double.Parse(data, NumberFormatInfo.InvariantInfo);
            } catch (System.Exception) {
               continue;
            }
            //build accumulator
            TrendedData value = (TrendedData)rv[xVal];
            if (value == null) {
               value = new TrendedData();
               rv[xVal] = value;
            }
            // For example, x values 41.6 and 42.4 with y values 10 and 20 both use key 42, and the
            // entry for 42 ends up as the Average of those two samples.
            value.AddSample(yval);
         }
         // The accumulators are replaced by their Average values, so callers get plain numbers
         // keyed by integer x.
         Hashtable rv2 = new Hashtable(rv.Count);
         foreach (int x2 in rv.Keys) {
            TrendedData value = (TrendedData)rv[x2];
            rv2[x2] = value.Average;
         }
         return rv2;
      }
      #endregion Trend synchronization
      #endregion
      #region Logs support
      /// <summary>
      /// Reads log entries for one client between the two update dates. A null logName leaves the
      /// command's LogName unset. On failure it returns an empty array after ShowError.
      /// </summary>
      public LogData[] GetLogData(string clientId, string logName, DateTime from, DateTime to) {
         ShowLocker();
         lock (this) {
            if (Repository == null) return new LogData[0];
            try {
               BeginDataTransfer();
               GetLog cmd = new GetLog();
               cmd.ClientId = clientId;
               cmd.DepartmentId = this.DepartmentId;
               if (logName != null)
                  cmd.LogName = logName;
               cmd.UpdateBeginDate = from;
               cmd.UpdateEndDate = to;

               return MeldeTo.ProX.Common.Data.LogData.GetLogData(Repository.ExecuteQuery(cmd));
            } catch (System.Exception e) {
               ShowError("Unable to read Log data from the repository.", e);
               return new LogData[0];
            } finally {
               EndDataTransfer();
            }
         }
      }
      #endregion Logs support
      #region Data Gird to ClientId, CustomerId, ClientName lookups
      /// <summary>
      /// Maps every grid client id to its display name, falling back to the id itself when the name
      /// cell is empty. Like the other lookups below, it calls GetGridData directly without
      /// ShowLocker, the lock or BeginDataTransfer.
      /// </summary>
      public Hashtable GetClientIdtoClientNameLookup() {
         string[][] gridData = GetGridData(new string[] {ClientIdColumn, ClientNameColumn});
         Hashtable rv = new Hashtable(gridData.GetLength(0));
         for (int i = 0; i < gridData.GetLength(0); i++) {
            string clientName = gridData[i][1];
            if (clientName.Equals(string.Empty)) clientName = gridData[i][0];
            rv[gridData[i][0]] = clientName;
         }
         return rv;
      }
      /// <summary>
      /// Returns null when the id is not in the grid.
      /// </summary>
      public string GetClientName(string clientId) {
         IDictionary lookup = GetClientIdtoClientNameLookup();
         return (string)lookup[clientId];
      }
      /// <summary>
      /// Searches the id-to-name table by value with a case-insensitive current-culture comparison.
      /// If several clients share a name, the first one found in Hashtable order is returned. It
      /// returns null when none matches. A client whose name cell is empty is matched by its id,
      /// because of the fallback above.
      /// </summary>
      public string GetClientID(string clientName) {
         Hashtable lookup = GetClientIdtoClientNameLookup();
         foreach (string key in lookup.Keys) {
            if (clientName.Equals((string)lookup[key], StringComparison.CurrentCultureIgnoreCase))
               return key;
         }
         return null;
      }
      
      /// <summary>
      /// Maps each client id to its agent type cell, rebuilding the table from the grid on every
      /// call.
      /// </summary>
      public Hashtable GetClientIdtoClientTypeLookup() {
         string[][] gridData = GetGridData(new string[] {ClientIdColumn, ClientAgentTypeColumn});
         Hashtable rv = new Hashtable(gridData.GetLength(0));
         for (int i = 0; i < gridData.GetLength(0); i++) {
            rv[gridData[i][0]] = gridData[i][1];
         }
         return rv;
      }
      public string GetAgentType(string clientId) {
         IDictionary lookup = GetClientIdtoClientTypeLookup();
         return (string)lookup[clientId];
      }

      /// <summary>
      /// Maps each client id to its customer cell. A later row with the same id overwrites an
      /// earlier one.
      /// </summary>
      public Hashtable GetClientIdtoCustomerLookup() {
         string[][] gridData = GetGridData(new string[] {ClientIdColumn, CustomerColumn});
         Hashtable rv = new Hashtable(gridData.GetLength(0));
         for (int i = 0; i < gridData.GetLength(0); i++) {
            rv[gridData[i][0]] = gridData[i][1];
         }
         return rv;
      }
      public string GetCustomerName(string clientId) {
         IDictionary lookup = GetClientIdtoCustomerLookup();
         return (string)lookup[clientId];
      }
      /// <summary>
      /// Returns the ids of all grid rows whose customer cell equals customerId, compared
      /// case-insensitively in the current culture. The ids keep grid order.
      /// </summary>
      public ArrayList GetClientsForCustomer(string customerId) {
         string[][] gridData = GetGridData(new string[] {ClientIdColumn, CustomerColumn});
         ArrayList rv = new ArrayList(gridData.GetLength(0));
         for (int i = 0; i < gridData.GetLength(0); i++) {
            if (gridData[i][1].Equals(customerId, StringComparison.CurrentCultureIgnoreCase)) {
               rv.Add(gridData[i][0]);
            }
         }
         return rv;
      }
      #endregion Data Gird to ClientId, CustomerId, ClientNam lookups
   }
}
