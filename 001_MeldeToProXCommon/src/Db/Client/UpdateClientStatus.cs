/*
 * Recomputes one client's row in pxc_status, and its department's pxc_status_custom_N row, from
 * either a single incoming alarm or a status report. Execute takes the client and department ids
 * from AlarmData if it is set, otherwise from StatusData. It then loads the stored status with
 * GetClientStatus and writes nothing unless exactly one row comes back. An alarm raises flags on
 * top of the stored ones; a status report clears the flags and rebuilds them from every uncleared,
 * non-environmental alarm. AugmentStatusFlags does the per-subsystem merge, and two UPDATEs write
 * the fixed and the custom columns.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Alarm;
using MeldeTo.ProX.Common.Db.Department;

namespace MeldeTo.ProX.Common.Db.Client
{
	public class UpdateClientStatus : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;

		public AlarmData AlarmData
		{
			get
			{
				return (AlarmData) GetParameter("alarmdata");
			}
			set
			{
				SetParameter("alarmdata", value);
			}
		}

		public StatusData StatusData
		{
			get
			{
				return (StatusData) GetParameter("statusdata");
			}
			set
			{
				SetParameter("statusdata", value);
			}
		}

		public bool TouchUpdateTime
		{
			get
			{
				// Defaults to true when never set. When false, the status-report path keeps the
				// network, site and server flags, and updtime is left unwritten.
				return (bool) GetParameter("upd", true);
			}

			set
			{
				SetParameter("upd", value);
			}
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			StringBuilder sql;

			string clientId = null;
			string departmentId = null;

			// If both parameters are set, the ids come from AlarmData, but the alarm block and the
			// status block below both still run.
			if (HasParameter("alarmdata"))
			{
				clientId = AlarmData.ClientId;
				departmentId = AlarmData.DepartmentId;
			}
			else
			{
				clientId = StatusData.ClientId;
				departmentId = StatusData.DepartmentId;
			}

			GetClientStatus getStat = new GetClientStatus();
			getStat.ClientId = clientId;
			getStat.DepartmentId = departmentId;
			DataSet ds = transaction.DataStorage.ExecuteQuery(getStat, transaction);

			// Zero or duplicate status rows end the call here with null, and neither table is
			// updated.
			if (ds.Tables["status"].Rows.Count != 1)
			{
				return null;
			}

			ClientStatusData data = new ClientStatusData(ds.Tables["status"].Rows[0]);
			// The alarm window starts as the stored values and is written back unchanged unless
			// one of the cases below replaces it.
			DateTime alarmBegin = data.AlarmBegin;
			DateTime alarmEnd = data.AlarmEnd;

			if (HasParameter("alarmdata"))
			{
				// An environmental alarm changes no subsystem flag. If nothing is flagged yet, it
				// records a zero-length window, with begin and end both at its creation time.
				if (AlarmData.IsEnvironmental)
				{
					if (!data.HasAlarm)
					{
						alarmBegin = AlarmData.CreationTime;
						alarmEnd = AlarmData.CreationTime;
					}
				}
				else
				{
					// HasAlarm is read before AugmentStatusFlags runs, so it reflects the stored
					// flags. A first alarm opens a window that has no end (NOT_SET).
					if (!data.HasAlarm)
					{
						alarmBegin = AlarmData.CreationTime;
						alarmEnd = DbUtil.NOT_SET;
					}

					AugmentStatusFlags(data, AlarmData);
				}

				// LastAlarmTime only moves forward, so an older alarm that arrives late does not
				// pull it back.
				if (AlarmData.CreationTime.CompareTo(data.LastAlarmTime) > 0)
				{
					data.LastAlarmTime = AlarmData.CreationTime;
				}
			}

			if (HasParameter("statusdata"))
			{
				if (!TouchUpdateTime)
				{
					// Clear resets the flags. These three are saved first and put back afterwards,
					// so a status report without a time touch does not drop them.
					AlarmStatus net = data.NetworkAlarm;
					AlarmStatus site = data.SiteAlarm;
					AlarmStatus server = data.ServerAlarm;

					data.Clear();
					data.NetworkAlarm = net;
					data.SiteAlarm = site;
					data.ServerAlarm = server;
				}
				else
				{
					data.Clear();
				}

				// The flags are rebuilt from the client's stored alarms that are not cleared and
				// not environmental. Merging each one through AugmentStatusFlags gives the same
				// result regardless of their order.
				GetAlarm getAlarm = new GetAlarm();
				getAlarm.ClientId = clientId;
				getAlarm.DepartmentId = departmentId;
				getAlarm.Cleared = false;
				getAlarm.Environmental = false;
				AlarmData[] alarms = AlarmData.GetAlarmData(transaction.DataStorage.ExecuteQuery(getAlarm, transaction));

				for (int i = 0; i < alarms.Length; i++)
				{
					AugmentStatusFlags(data, alarms[i]);
				}

				// When the rebuild leaves no flag raised and the stored window is still open, the
				// window is closed at the server time from the report. The check reads
				// data.AlarmEnd, the stored value, not the local alarmEnd.
				if (!data.HasAlarm && data.AlarmEnd.Equals(DbUtil.NOT_SET))
				{
					alarmEnd = StatusData.ServerTime;
				}
			}
			
			sql = new StringBuilder();
			sql.Append("UPDATE pxc_status SET ");
			// The column list below must match the AlarmStatus properties one to one. Each status
			// is written as its integer enum value.
			if (TouchUpdateTime) sql.Append("updtime='").Append(DbUtil.Encode(DateTime.Now)).Append("', ");
			sql.Append("lstalrtime='").Append(DbUtil.Encode(data.LastAlarmTime)).Append("', ");
			sql.Append("reboot=").Append((int)data.RebootAlarm).Append(", ");
			sql.Append("cpu=").Append((int)data.CpuAlarm).Append(", ");
			sql.Append("xdisk=").Append((int)data.DiskAlarm).Append(", ");
			sql.Append("memory=").Append((int)data.MemoryAlarm).Append(", ");
			sql.Append("network=").Append((int)data.NetworkAlarm).Append(", ");
			sql.Append("temperature=").Append((int)data.TemperatureAlarm).Append(", ");
			sql.Append("ping=").Append((int)data.WANAlarm).Append(", ");
			sql.Append("lanping=").Append((int)data.LANPingAlarm).Append(", ");
			sql.Append("app=").Append((int)data.ApplicationChangeAlarm).Append(", ");
			sql.Append("citrixapp=").Append((int)data.CitrixApplicationChangeAlarm).Append(", ");
			sql.Append("profile=").Append((int)data.ProfileChangeAlarm).Append(", ");
			sql.Append("crash=").Append((int)data.ApplicationCrashAlarm).Append(", ");
			sql.Append("service=").Append((int)data.MonitoredServiceAlarm).Append(", ");
			sql.Append("process=").Append((int)data.MonitoredProcessAlarm).Append(", ");
			sql.Append("logalr=").Append((int)data.LogAlarm).Append(", ");
			sql.Append("registry=").Append((int)data.RegistryChangeAlarm).Append(", ");
			sql.Append("portalr=").Append((int)data.PortAlarm).Append(", ");
			sql.Append("thread=").Append((int)data.ThreadAlarm).Append(", ");
			sql.Append("handle=").Append((int)data.HandleAlarm).Append(", ");
			sql.Append("icmp=").Append((int)data.IcmpAlarm).Append(", ");
			sql.Append("ica=").Append((int)data.IcaAlarm).Append(", ");
			sql.Append("xurl=").Append((int)data.UrlAlarm).Append(", ");
			sql.Append("snmp=").Append((int)data.SnmpAlarm).Append(", ");
			sql.Append("snmpdevice=").Append((int)data.SnmpDeviceAlarm).Append(", ");
			sql.Append("netprofile=").Append((int)data.NetworkProfileChangeAlarm).Append(", ");
			sql.Append("xserver=").Append((int)data.ServerAlarm).Append(", ");
			sql.Append("xsite=").Append((int)data.SiteAlarm).Append(", ");
			sql.Append("internet=").Append((int)data.InternetAlarm).Append(", ");
			sql.Append("lan=").Append((int)data.LANAlarm).Append(", ");
			// Only the window values, possibly replaced above, come from locals. Every other value
			// is taken from the merged status object.
			sql.Append("alrBegin='").Append(DbUtil.Encode(alarmBegin)).Append("', ");
			sql.Append("alrend='").Append(DbUtil.Encode(alarmEnd)).Append("' ");
			// The row is located by the ids from the loaded status row, not by the ids taken from
			// the parameters.
			sql.Append("WHERE clientid='").Append(DbUtil.Encode(data.ClientId)).Append("' ");
			sql.Append("AND departmentid='").Append(DbUtil.Encode(data.DepartmentId)).Append("'");

			transaction.DataStorage.ExecuteQuery(sql.ToString(), _dataSource, transaction);

			// Builds a comma-separated "cN=value" list, one entry per custom subsystem on the
			// client. The column name is "c" plus the subsystem code, for example code 1001
			// becomes c1001, which is the name AddColumn gives the column.
			sql = new StringBuilder();
			// The flag both suppresses the leading comma and tells afterwards whether anything was
			// appended.
			bool first = true;

			foreach (SubsystemType type in data.CustomAlarmSubsystems)
			{
				if (first)
				{
					first = false;
				}
				else
				{
					sql.Append(", ");
				}

				string column = "c" + (int)type;
				sql.Append(column).Append("=").Append((int)data.GetCustomAlarm(type));
			}

			// When there are no custom subsystems, the second UPDATE is skipped entirely.
			if (!first)
			{
				// The custom table is per department; its name ends in the department's numeric
				// code from GetDepartmentCode, for example pxc_status_custom_7.
				int departmentCode = GetDepartmentCode.GetCode(data.DepartmentId, transaction.DataStorage);
				StringBuilder select = new StringBuilder("UPDATE pxc_status_custom_");
				select.Append(departmentCode).Append(" SET ");
				select.Append(sql);
				select.Append(" WHERE clientid='").Append(DbUtil.Encode(data.ClientId)).Append("'");
				select.Append(" AND departmentid='").Append(DbUtil.Encode(data.DepartmentId)).Append("'");
				
				transaction.DataStorage.ExecuteQuery(select.ToString(), _dataSource, transaction);
			}
			
			// Returns null both after writing and on the early exit above, so callers receive no
			// result set either way.
			return null;
		}

		/// <summary>
		/// Raises status flags on cli for every subsystem of the alarm that is alarming, and never
		/// lowers a flag. An alarm that is not blacked out sets Active unconditionally. A
		/// blacked-out one sets BlackedOut only when the flag is still None. For example, with
		/// CpuAlarm Active, a blacked-out CPU alarm leaves it Active; with CpuAlarm None, the same
		/// alarm sets BlackedOut, and a later active CPU alarm raises it to Active.
		/// </summary>
		private void AugmentStatusFlags(ClientStatusData cli, AlarmData alarm)
		{
			for (int i = 0; i < alarm.SubsystemData.Length; i++)
			{
				AlarmSubsystemData sub = alarm.SubsystemData[i];
				
				// Subsystems that are not alarming are skipped, so they cannot clear or lower a
				// flag that another alarm raised.
				if (!sub.IsAlarming)
				{
					continue;
				}

				switch (sub.Type)
				{
					// Every fixed subsystem repeats this same pattern. Adding one needs a case
					// here and a matching column in the UPDATE in Execute.
					case SubsystemType.CPU:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.CpuAlarm.Equals(AlarmStatus.None))
							{
								@cli.CpuAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.CpuAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Thread:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.ThreadAlarm.Equals(AlarmStatus.None))
							{
								@cli.ThreadAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.ThreadAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Handle:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.HandleAlarm.Equals(AlarmStatus.None))
							{
								@cli.HandleAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.HandleAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Icmp:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.IcmpAlarm.Equals(AlarmStatus.None))
							{
								@cli.IcmpAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.IcmpAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Ica:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.IcaAlarm.Equals(AlarmStatus.None))
							{
								@cli.IcaAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.IcaAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Url:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.UrlAlarm.Equals(AlarmStatus.None))
							{
								@cli.UrlAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.UrlAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Internet:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.InternetAlarm.Equals(AlarmStatus.None))
							{
								@cli.InternetAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.InternetAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Snmp:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.SnmpAlarm.Equals(AlarmStatus.None))
							{
								@cli.SnmpAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.SnmpAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.SnmpDevices:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.SnmpDeviceAlarm.Equals(AlarmStatus.None))
							{
								@cli.SnmpDeviceAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.SnmpDeviceAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Disk:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.DiskAlarm.Equals(AlarmStatus.None))
							{
								@cli.DiskAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.DiskAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Memory:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.MemoryAlarm.Equals(AlarmStatus.None))
							{
								@cli.MemoryAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.MemoryAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Network:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.NetworkAlarm.Equals(AlarmStatus.None))
							{
								@cli.NetworkAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.NetworkAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Server:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.ServerAlarm.Equals(AlarmStatus.None))
							{
								@cli.ServerAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.ServerAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Site:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.SiteAlarm.Equals(AlarmStatus.None))
							{
								@cli.SiteAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.SiteAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.NetworkProfileChanges:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.NetworkProfileChangeAlarm.Equals(AlarmStatus.None))
							{
								@cli.NetworkProfileChangeAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.NetworkProfileChangeAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Reboot:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.RebootAlarm.Equals(AlarmStatus.None))
							{
								@cli.RebootAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.RebootAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Temperature:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.TemperatureAlarm.Equals(AlarmStatus.None))
							{
								@cli.TemperatureAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.TemperatureAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.WAN :
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.WANAlarm.Equals(AlarmStatus.None))
							{
								@cli.WANAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.WANAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.LAN:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.LANAlarm.Equals(AlarmStatus.None))
							{
								@cli.LANAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.LANAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.LANPing:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.LANPingAlarm.Equals(AlarmStatus.None))
							{
								@cli.LANPingAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.LANPingAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Application:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.ApplicationChangeAlarm.Equals(AlarmStatus.None))
							{
								@cli.ApplicationChangeAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.ApplicationChangeAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.CitrixApplication:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.CitrixApplicationChangeAlarm.Equals(AlarmStatus.None))
							{
								@cli.CitrixApplicationChangeAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.CitrixApplicationChangeAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.ProfileChange:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.ProfileChangeAlarm.Equals(AlarmStatus.None))
							{
								@cli.ProfileChangeAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.ProfileChangeAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.RegistryChange:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.RegistryChangeAlarm.Equals(AlarmStatus.None))
							{
								@cli.RegistryChangeAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.RegistryChangeAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.ApplicationCrash:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.ApplicationCrashAlarm.Equals(AlarmStatus.None))
							{
								@cli.ApplicationCrashAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.ApplicationCrashAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.MonitoredService:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.MonitoredServiceAlarm.Equals(AlarmStatus.None))
							{
								@cli.MonitoredServiceAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.MonitoredServiceAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.MonitoredProcess:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.MonitoredProcessAlarm.Equals(AlarmStatus.None))
							{
								@cli.MonitoredProcessAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.MonitoredProcessAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Log:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.LogAlarm.Equals(AlarmStatus.None))
							{
								@cli.LogAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.LogAlarm = AlarmStatus.Active;
						}

						break;
					}

					case SubsystemType.Port:
					{
						if (sub.IsBlackedOut)
						{
							if (@cli.PortAlarm.Equals(AlarmStatus.None))
							{
								@cli.PortAlarm = AlarmStatus.BlackedOut;
							}
						}
						else
						{
							@cli.PortAlarm = AlarmStatus.Active;
						}

						break;
					}

					// Any other type is treated as a custom subsystem. It is applied only if the
					// client's status already carries it; otherwise it is ignored without error.
					default:
					{
						if (cli.ContainsCustomSubsystem(sub.Type))
						{
							if (sub.IsBlackedOut)
							{
								if (@cli.GetCustomAlarm(sub.Type).Equals(AlarmStatus.None))
								{
									cli.SetCustomAlarm(sub.Type, AlarmStatus.BlackedOut);
								}
							}
							else
							{
								cli.SetCustomAlarm(sub.Type, AlarmStatus.Active);
							}
						}

						break;
					}
				}
			}
		}
	}
}
