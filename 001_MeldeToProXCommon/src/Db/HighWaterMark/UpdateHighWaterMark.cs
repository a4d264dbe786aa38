/*
 * Raises a department's stored usage high water mark for the current period so it is at least the
 * current counts. Execute loads the stored production and NFR usage for the time stamp that
 * UsageData derives from today. It then counts the department's clients per agent license type,
 * keeping clients whose customer is "NFR" apart from the rest, and takes the per-type maximum of
 * stored and current counts. Finally it raises the customer user count and stores the production
 * usage through PutHighWaterMark within the caller's transaction.
 */
using System;
using System.Data;
using System.Collections;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;


namespace MeldeTo.ProX.Common.Db.HighWaterMark
{
	/// <summary>
	/// Execute always returns null, so callers use it only for its effect on the stored usage.
	/// </summary>
	public class UpdateHighWaterMark : Query
	{
		/// <summary>
		/// The department whose high water mark is updated.
		/// </summary>
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}


		public override DataSet Execute(StorageTransaction transaction)
		{
			// Get current usage.
			DateTime timeStamp = UsageData.GetTimeStamp(DateTime.Today);
			UsageData usage = GetHighWaterMark.GetUsage(DepartmentId, timeStamp, transaction);
			UsageData nfrUsage = GetNfrHighWaterMark.GetUsage(DepartmentId, timeStamp, transaction);

			// Both helpers only raise values in place, and they must run before PutHighWaterMark
			// reads usage.
			UpdateAgentCount(usage, nfrUsage, transaction);
			UpdateCustomerUserCount(usage, transaction);

			// Update database.
			PutHighWaterMark query = new PutHighWaterMark();
			query.UsageData = usage;
			// PutHighWaterMark deletes and re-inserts the row for this department and time stamp.
			transaction.DataStorage.ExecuteQuery(query, transaction);
			return null;
		}

		/// <summary>
		/// Counts are first tallied into fresh UsageData objects and only then merged by Math.Max,
		/// so fewer current clients never lower the stored mark. Example: a stored server
		/// monitoring count of 5 with 3 such clients now stays 5, while 7 clients raise it to 7.
		/// </summary>
		internal static void UpdateAgentCount(UsageData usage, UsageData nfrUsage, StorageTransaction transaction)
		{
			UsageData productionUsage = new UsageData(usage.DepartmentId, usage.TimeStamp);
			UsageData trialUsage = new UsageData(usage.DepartmentId, usage.TimeStamp);

			// DbUtil.NOT_SET is passed as the second argument; each client comes back as a
			// Hashtable read by column below and by LicenseUtil.
			Hashtable clients = Client.GetGrid.GetClientData(usage.DepartmentId, DbUtil.NOT_SET, transaction);
			foreach (Hashtable client in clients.Values)
			{
				string customerId = (string) client[DbConnector.CustomerColumn];
				// Only an exact, case-sensitive "NFR" goes to the trial counts; every other
				// customer id, null included, counts as production.
				bool isNfrCustomer = customerId == "NFR";

				// License types without a case here are counted in neither usage.
				switch (License.LicenseUtil.GetAgentLicenseType(client))
				{
					case License.LicenseType.NetworkDevice:
						if (isNfrCustomer)
						{
							// Each NFR branch breaks out of the switch from inside the if, so a
							// client is counted only once.
							trialUsage.NetworkDeviceCount++;
							break;
						}
						productionUsage.NetworkDeviceCount++;
						break;

					case License.LicenseType.ServerManagement:
						if (isNfrCustomer)
						{
							trialUsage.ServerManagementCount++;
							break;
						}
						productionUsage.ServerManagementCount++;
						break;

					case License.LicenseType.ServerMonitoringAndManagement:
						if (isNfrCustomer)
						{
							trialUsage.ServerMonitoringAndManagementCount++;
							break;
						}
						productionUsage.ServerMonitoringAndManagementCount++;
						break;

					case License.LicenseType.ServerMonitoring:
						if (isNfrCustomer)
						{
							trialUsage.ServerMonitoringCount++;
							break;
						}
						productionUsage.ServerMonitoringCount++;
						break;

					case License.LicenseType.WorkstationManagement:
						if (isNfrCustomer)
						{
							trialUsage.WorkstationManagementCount++;
							break;
						}
						productionUsage.WorkstationManagementCount++;
						break;

					case License.LicenseType.WorkstationMonitoringAndManagement:
						if (isNfrCustomer)
						{
							trialUsage.WorkstationMonitoringAndManagementCount++;
							break;
						}
						productionUsage.WorkstationMonitoringAndManagementCount++;
						break;

					case License.LicenseType.WorkstationMonitoring:
						if (isNfrCustomer)
						{
							trialUsage.WorkstationMonitoringCount++;
							break;
						}
						productionUsage.WorkstationMonitoringCount++;
						break;

					case License.LicenseType.Standalone:
						if (isNfrCustomer)
						{
							trialUsage.StandaloneCount++;
							break;
						}
						productionUsage.StandaloneCount++;
						break;
				}
			}

			// Update production usage.
			usage.NetworkDeviceCount = Math.Max(usage.NetworkDeviceCount, productionUsage.NetworkDeviceCount);
			// Production counts are merged per type by maximum; the customer count is left to
			// UpdateCustomerUserCount.
			usage.ServerMonitoringAndManagementCount = Math.Max(usage.ServerMonitoringAndManagementCount, productionUsage.ServerMonitoringAndManagementCount);
			usage.ServerMonitoringCount = Math.Max(usage.ServerMonitoringCount, productionUsage.ServerMonitoringCount);
			usage.ServerManagementCount = Math.Max(usage.ServerManagementCount, productionUsage.ServerManagementCount);
			usage.WorkstationMonitoringAndManagementCount = Math.Max(usage.WorkstationMonitoringAndManagementCount, productionUsage.WorkstationMonitoringAndManagementCount);
			usage.WorkstationMonitoringCount = Math.Max(usage.WorkstationMonitoringCount, productionUsage.WorkstationMonitoringCount);
			usage.WorkstationManagementCount = Math.Max(usage.WorkstationManagementCount, productionUsage.WorkstationManagementCount);
			usage.StandaloneCount = Math.Max(usage.StandaloneCount, productionUsage.StandaloneCount);

			// Update nfr usage.
			nfrUsage.NetworkDeviceCount = Math.Max(nfrUsage.NetworkDeviceCount, trialUsage.NetworkDeviceCount);
			// The NFR counts are raised the same way on the object passed in, so the caller sees
			// the raised values.
			nfrUsage.ServerMonitoringAndManagementCount = Math.Max(nfrUsage.ServerMonitoringAndManagementCount, trialUsage.ServerMonitoringAndManagementCount);
			nfrUsage.ServerMonitoringCount = Math.Max(nfrUsage.ServerMonitoringCount, trialUsage.ServerMonitoringCount);
			nfrUsage.ServerManagementCount = Math.Max(nfrUsage.ServerManagementCount, trialUsage.ServerManagementCount);
			nfrUsage.WorkstationMonitoringAndManagementCount = Math.Max(nfrUsage.WorkstationMonitoringAndManagementCount, trialUsage.WorkstationMonitoringAndManagementCount);
			nfrUsage.WorkstationMonitoringCount = Math.Max(nfrUsage.WorkstationMonitoringCount, trialUsage.WorkstationMonitoringCount);
			nfrUsage.WorkstationManagementCount = Math.Max(nfrUsage.WorkstationManagementCount, trialUsage.WorkstationManagementCount);
			nfrUsage.StandaloneCount = Math.Max(nfrUsage.StandaloneCount, trialUsage.StandaloneCount);
		}

		internal static void UpdateCustomerUserCount(UsageData usage, StorageTransaction transaction)
		{
			// The user count comes from LicenseUtil for the department and is merged by maximum
			// like the agent counts.
			usage.CustomerUserCount = Math.Max(usage.CustomerUserCount, License.LicenseUtil.GetUserCount(usage.DepartmentId, transaction));
		}

		private static readonly string _dataSource = DataSources.Configuration;
	}
}
