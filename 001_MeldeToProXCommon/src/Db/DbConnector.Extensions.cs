/*
 * Wraps repository calls for extension definitions, extension columns and blocks, per-client
 * extension profiles, application flows and response policies. Most public methods work the same
 * way: they call ShowLocker, lock on the connector instance, and call BeginDataTransfer. Most then
 * check Role, fill in a query object (usually scoped to DepartmentId), run it through
 * _repository.ExecuteQuery and convert the DataSet into typed data. On failure most methods report
 * through ShowError and return false, null or an empty result. EndDataTransfer always runs in
 * finally, and calls that change extensions also flush cached extension data so later column reads
 * see the change.
 */
using System;
using System.Collections;
using System.Text;
using Xceed.Compression;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Data.Extension;

namespace MeldeTo.ProX.Common.Db
{
	public abstract partial class DbConnector : IDisposable
	{
		#region Methods

		/// <summary>
		/// Only SuperUser and DepartmentManager may register an extension. A SuperUser's file is
		/// read without a department, while a manager's file is read with the manager's
		/// DepartmentId; any other role throws. Unlike the other methods here, errors are not
		/// passed to ShowError and do not become a return value. They leave this method, so the
		/// caller must catch them.
		/// </summary>
		public ExtensionDefinition RegisterExtensionFromFile(string defFile)
		{
			ShowLocker();
			lock(this)
			{
				ExtensionDefinition def;
				try
				{
					BeginDataTransfer();
					def = null;
					if(Role.Equals(UserRole.SuperUser))
					{
						def = ExtensionDefinition.Read(defFile);
					}
					else if(Role.Equals(UserRole.DepartmentManager))
					{
						def = ExtensionDefinition.Read(defFile, DepartmentId);
					}
					else
					{
						throw new Exception("You do not have necessary access rights to perform this operation");
					}
					// The parsed definition object itself is handed to the register query, and the
					// same instance is returned to the caller after the query runs.
					Extension.RegisterExtension query = new MeldeTo.ProX.Common.Db.Extension.RegisterExtension();
					query.ExtensionDefinition = def;
					_repository.ExecuteQuery(query);
					return def;
				}
				catch(Exception e)
				{
					// Failures go back to the caller instead of being shown through ShowError.
					throw e;
				}
				finally
				{
					// The caches are flushed on success and on failure alike, and before
					// EndDataTransfer, so the next read after a registration attempt rebuilds
					// cached data.
					FlushCaches();
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Returns false only when an exception is caught; access-denied exceptions are shown
		/// through ShowError like connection errors. A SuperUser may remove any extension, while a
		/// DepartmentManager may remove only one whose default record belongs to the manager's own
		/// department.
		/// </summary>
		public bool UnregisterExtension(string extensionId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(Role.Equals(UserRole.DepartmentManager))
					{
						// Looks up the extension's default record by id so the manager's ownership
						// can be checked before anything is deleted.
						Extension.GetDefaultExtension getDef = new MeldeTo.ProX.Common.Db.Extension.GetDefaultExtension();
						getDef.ExtensionId = extensionId;
						ExtensionData[] def = ExtensionData.GetExtensionData(_repository.ExecuteQuery(getDef));
						// Zero or several matching records count as nothing to remove. The method
						// returns true without running the unregister query, and the finally block
						// still flushes the column cache.
						if(def.Length != 1)
						{
							return true;
						}
						if(!def[0].DepartmentId.Equals(DepartmentId))
						{
							throw new Exception("You do not have necessary access rights to perform this operation");
						}
					}
					else if(!Role.Equals(UserRole.SuperUser))
					{
						throw new Exception("You do not have necessary access rights to perform this operation");
					}
					Extension.UnregisterExtension query = new MeldeTo.ProX.Common.Db.Extension.UnregisterExtension();
					query.ExtensionId = extensionId;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to remove extension. Connection to repository might be lost", e);
					return false;
				}
				finally
				{
					// The column cache is cleared even when the call failed or did nothing, so
					// GetExtensionColumns reloads the column list on its next call.
					FlushExtensionColumnCache();
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Lists extensions through the default-extension query filtered by this connector's
		/// DepartmentId. A caller without a manager or superuser role gets an empty array after
		/// ShowError, the same result as a lost connection.
		/// </summary>
		public ExtensionData[] GetAvailableExtensions()
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					Extension.GetDefaultExtension query = new MeldeTo.ProX.Common.Db.Extension.GetDefaultExtension();
					query.DepartmentId = DepartmentId;
					return ExtensionData.GetExtensionData(_repository.ExecuteQuery(query));
				}
				catch(Exception e)
				{
					ShowError("Unable to read extensions data from repository. Connection might be lost", e);
					return new ExtensionData[0];
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Same flow as GetAvailableExtensions but runs the GetExtension query, so the result can
		/// differ from the available list for the same department.
		/// </summary>
		public ExtensionData[] GetEnabledExtensions()
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					Extension.GetExtension query = new MeldeTo.ProX.Common.Db.Extension.GetExtension();
					query.DepartmentId = DepartmentId;
					return ExtensionData.GetExtensionData(_repository.ExecuteQuery(query));
				}
				catch(Exception e)
				{
					ShowError("Unable to read extensions data from repository. Connection might be lost", e);
					return new ExtensionData[0];
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Enables the extension for this connector's department only. Flushing the column cache
		/// afterwards makes the enabled extension's columns show up in the next GetExtensionColumns
		/// call.
		/// </summary>
		public bool EnableExtension(string extensionId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					Extension.EnableExtension query = new MeldeTo.ProX.Common.Db.Extension.EnableExtension();
					query.ExtensionId = extensionId;
					query.DepartmentId = DepartmentId;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to apply extension. Connection might be lost", e);
					return false;
				}
				finally
				{
					FlushExtensionColumnCache();
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Mirror of EnableExtension for the same department, with the same cache flush so the
		/// disabled extension's columns stop showing up.
		/// </summary>
		public bool DisableExtension(string extensionId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					Extension.DisableExtension query = new MeldeTo.ProX.Common.Db.Extension.DisableExtension();
					query.ExtensionId = extensionId;
					query.DepartmentId = DepartmentId;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to remove extensions data from the repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					FlushExtensionColumnCache();
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Passing null means the block query is not narrowed to one extension.
		/// </summary>
		public BlockData[] GetExtensionBlocks()
		{
			return GetExtensionBlocks(null);
		}

		/// <summary>
		/// This method has no role check, so any role can read the department's blocks.
		/// </summary>
		public BlockData[] GetExtensionBlocks(string extensionId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					Extension.GetBlock query = new MeldeTo.ProX.Common.Db.Extension.GetBlock();
					query.DepartmentId = DepartmentId;
					// ExtensionId is set only when given; otherwise the query keeps its default
					// and is filtered by department alone.
					if(extensionId != null)
						query.ExtensionId = extensionId;
					return BlockData.GetBlockData(_repository.ExecuteQuery(query));
				}
				catch(Exception e)
				{
					ShowError("Unable to read blocks data from repository. Connection might be lost", e);
					return new BlockData[0];
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Returns every cached extension column, with no extension or block filter.
		/// </summary>
		public ColumnData[] GetExtensionColumns()
		{
			return GetExtensionColumns(null, null);
		}

		public ColumnData[] GetExtensionColumns(string extensionId)
		{
			return GetExtensionColumns(extensionId, null);
		}

		/// <summary>
		/// Maps each column's Subsystem to its Label. Hashtable.Add throws on a duplicate or null
		/// Subsystem key, and that exception is not caught here. An empty column list (also what a
		/// read failure returns) yields an empty table.
		/// </summary>
		public Hashtable GetExtensionColumnsLookup()
		{
			ColumnData[] cols = GetExtensionColumns();
			Hashtable lookup = new Hashtable(cols.Length);
			for(int i=0; i<cols.Length; i++)
			{
				lookup.Add(cols[i].Subsystem, cols[i].Label);
			}
			return lookup;
		}

		/// <summary>
		/// Filters the cached column list in memory rather than querying per call. A null argument
		/// matches everything. For example, extensionId "X" with blockId null returns every column
		/// of extension X in any block, and passing both narrows to X's columns in that one block.
		/// </summary>
		public ColumnData[] GetExtensionColumns(string extensionId, string blockId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					// Must run before _extColumnsCache is read in the loop below, since the
					// filtering works only on that field.
					InitExtensionColumnCache();
					ArrayList cols = new ArrayList(_extColumnsCache.Length);
					for(int i=0; i<_extColumnsCache.Length; i++)
					{
						if((extensionId == null || extensionId.Equals(_extColumnsCache[i].ExtensionId))
							&& (blockId == null || blockId.Equals(_extColumnsCache[i].BlockId)))
						{
							cols.Add(_extColumnsCache[i]);
						}
					}
					// The typed ToArray overload is needed so the ArrayList contents come back as
					// ColumnData[] rather than object[].
					ColumnData[] retval = (ColumnData[])cols.ToArray(typeof(ColumnData));
					return retval;
				}
				catch(Exception e)
				{
					ShowError("Unable to read columns data from repository. Connection might be lost", e);
					return new ColumnData[0];
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Builds a two-level table: client id maps to a Hashtable, which maps extension id to that
		/// client's ExtensionProfileData. For example, rows (c1,e1), (c1,e2), (c2,e1) give two
		/// outer entries, with c1 holding two profiles and c2 one. A null extensionId loads
		/// profiles for every extension. Failures, including a null clientIds, return an empty
		/// Hashtable.
		/// </summary>
		public Hashtable GetExtensionProfile(IList clientIds, string extensionId)
		{
			ShowLocker();
			lock(this)
			{
				string[] ids;
				try
				{
					BeginDataTransfer();
					// The IList is copied into a string[] because the query takes an array, and
					// CopyTo needs every element to be a string. A non-string element throws and
					// ends in the empty-result path.
					ids = new string[clientIds.Count];
					clientIds.CopyTo(ids, 0);
					Profile.GetExtensionProfile query = new MeldeTo.ProX.Common.Db.Profile.GetExtensionProfile();
					query.ClientIds = ids;
					query.DepartmentId = DepartmentId;
					if(extensionId != null)
						query.ExtensionId = extensionId;
					ExtensionProfileData[] extProfiles = ExtensionProfileData.GetExtensionProfileData(_repository.ExecuteQuery(query));
					Hashtable profile = new Hashtable(extProfiles.Length);
					for(int i=0; i<extProfiles.Length; i++)
					{
						Hashtable extProfile = (Hashtable)profile[extProfiles[i].ClientId];
						// Creates the inner table the first time a client id appears in the rows.
						if(extProfile == null)
						{
							extProfile = new Hashtable();
							profile[extProfiles[i].ClientId] = extProfile;
						}
						// If the same client and extension pair appears twice, the later row
						// overwrites the earlier one.
						extProfile[extProfiles[i].ExtensionId] = extProfiles[i];
					}
					return profile;
				}
				catch(Exception e)
				{
					ShowError("Unable to read profile data from repository. Connection might be lost", e);
					return new Hashtable();
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Adds a flow as given; unlike the read and remove calls, no DepartmentId is set on the
		/// query here, so the flow data itself decides its scope.
		/// </summary>
		public bool AddApplicationFlow(ApplicationFlowData flow)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					Flow.AddApplicationFlow query = new MeldeTo.ProX.Common.Db.Flow.AddApplicationFlow();
					query.ApplicationFlowData = flow;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to add application flow data to repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Like AddApplicationFlow, the update relies on the data passed in and sets no department
		/// on the query.
		/// </summary>
		public bool UpdateApplicationFlow(ApplicationFlowData flow)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					Flow.UpdateApplicationFlow query = new MeldeTo.ProX.Common.Db.Flow.UpdateApplicationFlow();
					query.ApplicationFlowData = flow;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to update application flow data in repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Returns a flow only when exactly one row matches the name within the department. No
		/// match, several matches and a failure all return null, so the caller cannot tell them
		/// apart.
		/// </summary>
		public ApplicationFlowData GetApplicationFlow(string name)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					Flow.GetApplicationFlow query = new MeldeTo.ProX.Common.Db.Flow.GetApplicationFlow();
					query.DepartmentId = DepartmentId;
					query.Name = name;
					ApplicationFlowData[] flow = ApplicationFlowData.GetApplicationFlowData(_repository.ExecuteQuery(query));
					if(flow.Length == 1)
						return flow[0];
					return null;
				}
				catch(Exception e)
				{
					ShowError("Unable to retrieve application flow data from repository. Connection might be lost", e);
					return null;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Reuses the single-flow query with Name left unset, giving every flow of the department.
		/// </summary>
		public ApplicationFlowData[] GetApplicationFlows()
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					Flow.GetApplicationFlow query = new MeldeTo.ProX.Common.Db.Flow.GetApplicationFlow();
					query.DepartmentId = DepartmentId;
					return ApplicationFlowData.GetApplicationFlowData(_repository.ExecuteQuery(query));
				}
				catch(Exception e)
				{
					ShowError("Unable to retrieve application flow data from repository. Connection might be lost", e);
					return new ApplicationFlowData[0];
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// A null flow throws here, before any lock is taken or any error is shown.
		/// </summary>
		public bool RemoveApplicationFlow(ApplicationFlowData flow)
		{
			return RemoveApplicationFlow(flow.Name);
		}

		/// <summary>
		/// Deletes by name within this connector's department only.
		/// </summary>
		public bool RemoveApplicationFlow(string name)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					Flow.RemoveApplicationFlow query = new MeldeTo.ProX.Common.Db.Flow.RemoveApplicationFlow();
					query.DepartmentId = DepartmentId;
					query.Name = name;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to remove application flow data from repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		#region Response Policies

		/// <summary>
		/// Stores a department-wide action text for one subsystem type. This is the most general of
		/// three policy levels; client-level and customer-level policies take precedence over it in
		/// GetResponsePolicy(AlarmData).
		/// </summary>
		public bool AddResponsePolicy(string subsystemType, string action)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					ResponsePolicy.AddResponsePolicy query = new MeldeTo.ProX.Common.Db.ResponsePolicy.AddResponsePolicy();
					query.Action = action;
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to add response policy to repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Client-level policy: the most specific level, consulted first when an alarm's policies
		/// are built.
		/// </summary>
		public bool AddResponsePolicyForClient(string subsystemType, string clientId, string action)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					ResponsePolicy.AddResponsePolicyForClient query = new MeldeTo.ProX.Common.Db.ResponsePolicy.AddResponsePolicyForClient();
					query.Action = action;
					query.ClientId = clientId;
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to add response policy to repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Customer-level policy, consulted when no client-level policy exists.
		/// </summary>
		public bool AddResponsePolicyForCustomer(string subsystemType, string customerId,
			string action)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					ResponsePolicy.AddResponsePolicyForCustomer query = new MeldeTo.ProX.Common.Db.ResponsePolicy.AddResponsePolicyForCustomer();
					query.Action = action;
					query.CustomerId = customerId;
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to add response policy to repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// The Get methods do not check the role, so any role can read policies. A value is
		/// returned only when the first table has exactly one row; no row or several rows give
		/// null, as a failure does.
		/// </summary>
		public string GetResponsePolicy(string subsystemType)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					ResponsePolicy.GetResponsePolicy query = new MeldeTo.ProX.Common.Db.ResponsePolicy.GetResponsePolicy();
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					System.Data.DataSet dataset = _repository.ExecuteQuery(query);
					if(dataset.Tables[0].Rows.Count == 1)
					{
						// The action column is read through DbUtil.Parse instead of a direct cast.
						return DbUtil.Parse(dataset.Tables[0].Rows[0]["action"]);
					}
					return null;
				}
				catch(Exception e)
				{
					ShowError("Unable to read response policy from repository. Connection might be lost", e);
					return null;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Same single-row rule as GetResponsePolicy, with the query also narrowed to one client.
		/// </summary>
		public string GetResponsePolicyForClient(string subsystemType, string clientId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					ResponsePolicy.GetResponsePolicyForClient query = new MeldeTo.ProX.Common.Db.ResponsePolicy.GetResponsePolicyForClient();
					query.ClientId = clientId;
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					System.Data.DataSet dataset = _repository.ExecuteQuery(query);
					if(dataset.Tables[0].Rows.Count == 1)
					{
						return DbUtil.Parse(dataset.Tables[0].Rows[0]["action"]);
					}
					return null;
				}
				catch(Exception e)
				{
					ShowError("Unable to read response policy from repository. Connection might be lost", e);
					return null;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Same single-row rule, narrowed to one customer. GetResponsePolicy(AlarmData) passes a
		/// customer name as customerId.
		/// </summary>
		public string GetResponsePolicyforCustomer(string subsystemType, string customerId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					ResponsePolicy.GetResponsePolicyForCustomer query = new MeldeTo.ProX.Common.Db.ResponsePolicy.GetResponsePolicyForCustomer();
					query.CustomerId = customerId;
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					System.Data.DataSet dataset = _repository.ExecuteQuery(query);
					if(dataset.Tables[0].Rows.Count == 1)
					{
						return DbUtil.Parse(dataset.Tables[0].Rows[0]["action"]);
					}
					return null;
				}
				catch(Exception e)
				{
					ShowError("Unable to read response policy from repository. Connection might be lost", e);
					return null;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Changes the department-wide action for a subsystem type; AddResponsePolicy creates it.
		/// </summary>
		public bool UpdateResponsePolicy(string subsystemType, string action)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					ResponsePolicy.UpdateResponsePolicy query = new MeldeTo.ProX.Common.Db.ResponsePolicy.UpdateResponsePolicy();
					query.Action = action;
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to write response policy to repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Client-level counterpart of UpdateResponsePolicy.
		/// </summary>
		public bool UpdateResponsePolicyForClient(string subsystemType, string clientId,
			string action)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					ResponsePolicy.UpdateResponsePolicyForClient query = new MeldeTo.ProX.Common.Db.ResponsePolicy.UpdateResponsePolicyForClient();
					query.Action = action;
					query.DepartmentId = DepartmentId;
					query.ClientId = clientId;
					query.SubsystemType = subsystemType;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to write response policy to repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Customer-level counterpart of UpdateResponsePolicy.
		/// </summary>
		public bool UpdateResponsePolicyForCustomer(string subsystemType, string customerId,
			string action)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					ResponsePolicy.UpdateResponsePolicyForCustomer query = new MeldeTo.ProX.Common.Db.ResponsePolicy.UpdateResponsePolicyForCustomer();
					query.Action = action;
					query.DepartmentId = DepartmentId;
					query.CustomerId = customerId;
					query.SubsystemType = subsystemType;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to write response policy to repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Removes only the department-wide policy; client and customer policies for the same
		/// subsystem type stay.
		/// </summary>
		public bool RemoveResponsePolicy(string subsystemType)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					ResponsePolicy.RemoveResponsePolicy query = new MeldeTo.ProX.Common.Db.ResponsePolicy.RemoveResponsePolicy();
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to remove response policy from repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Removes the policy for one client and subsystem type in this department.
		/// </summary>
		public bool RemoveResponsePolicyForClient(string subsystemType, string clientId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					ResponsePolicy.RemoveResponsePolicyForClient query = new MeldeTo.ProX.Common.Db.ResponsePolicy.RemoveResponsePolicyForClient();
					query.ClientId = clientId;
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to remove response policy from repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Removes the policy for one customer and subsystem type in this department.
		/// </summary>
		public bool RemoveResponsePolicyForCustomer(string subsystemType, string customerId)
		{
			ShowLocker();
			lock(this)
			{
				try
				{
					BeginDataTransfer();
					if(!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager))
						throw new Exception("You do not have necessary access rights to perform this operation");
					ResponsePolicy.RemoveResponsePolicyForCustomer query = new MeldeTo.ProX.Common.Db.ResponsePolicy.RemoveResponsePolicyForCustomer();
					query.CustomerId = customerId;
					query.DepartmentId = DepartmentId;
					query.SubsystemType = subsystemType;
					_repository.ExecuteQuery(query);
					return true;
				}
				catch(Exception e)
				{
					ShowError("Unable to remove response policy from repository. Connection might be lost", e);
					return false;
				}
				finally
				{
					EndDataTransfer();
				}
			}
		}

		/// <summary>
		/// Builds one text block from the alarm's subsystems without taking the lock itself; each
		/// lookup it calls locks on its own. Because a failed lookup returns null, an error at one
		/// level just falls through to the next. For example, a subsystem with no client policy but
		/// a customer policy "Call owner" adds its display name, ":\n", "Call owner" and "\n\n".
		/// </summary>
		public string GetResponsePolicy(AlarmData alarm)
		{
			StringBuilder sb = new StringBuilder();
			foreach(AlarmSubsystemData sub in alarm.SubsystemData)
			{
				// The grid column name, not the raw subsystem type, is the key used by all three
				// policy levels.
				string col = SubsystemData.GetGridColumnName(sub.Type);

				// policies are hierarchical...so now we first look for a client-specific policy
				string policy = GetResponsePolicyForClient(col, alarm.ClientId);
				
				if(string.IsNullOrEmpty(policy))
				{
					// look for a customer-specific policy
					string customerName = GetCustomerName(alarm.ClientId);
					// The customer level is skipped when the client has no customer name.
					if(customerName != null)
					{
						policy = GetResponsePolicyforCustomer(col, customerName);
					}
				}
				if(string.IsNullOrEmpty(policy))
				{
					// then look for a general-purpose policy
					policy = GetResponsePolicy(col);
				}

				// Subsystems with no policy at any level add nothing, so an alarm with none
				// returns an empty string.
				if(!string.IsNullOrEmpty(policy))
				{
					sb.Append(GetColumnDisplayName(col));
					sb.Append(":\n");
					sb.Append(policy).Append("\n\n");
				}
			}
			return sb.ToString();
		}
		#endregion

		/// <summary>
		/// Compares with the current culture and ignores case. An empty list gives false. Each
		/// element is cast to string by the foreach, so a non-string element throws, and a null
		/// element throws when Equals is called on it.
		/// </summary>
		private bool ContainsIgnoreCase(IList list, string s)
		{
			foreach(string elem in list)
			{
				if(elem.Equals(s, StringComparison.CurrentCultureIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
		#endregion
	}
}
