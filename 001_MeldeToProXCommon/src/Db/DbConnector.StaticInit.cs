/*
 * Sets DbConnector's static column names, column lists, alarm-level codes, tab names and page size
 * in one static constructor. The individual column names are assigned first because each array
 * built below copies whatever value a name holds at that moment, so the order of these assignments
 * matters. The lists then group the names into default, additional, computer and network column
 * sets. The remaining values are plain constants read elsewhere, for example by the alarm reading
 * jobs.
 */
using System;

using MeldeTo.Util.SyslogClient;
using MeldeTo.ProX.Common.Db.Alarm;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db
{
	public abstract partial class DbConnector : IDisposable {
		/// <summary>
		/// Runs once, before DbConnector's statics are first used, so every value here is in place
		/// before any instance or caller reads it.
		/// </summary>
		static DbConnector() {
			#region SystemColumns
			ActiveAlarmIndicatorColumn	= "Active Alarm Indicator";
			CustomerColumn				= "Customer";
			LocationColumn				= "Location";
			ClientNameColumn			= "Computer";
			AgentIPColumn				= "Agent IP";
			GeoCodeColumn				= "GeoCode";
			OSTypeColumn				= "OS Type";

			// Names starting with "!i" go to the per-subsystem indicator fields, and the two
			// starting with "!s" go to the aggregated ones; the prefix is part of the stored
			// string.
			NetworkAlarmIndicatorColumn					= "!iNet";
			NetworkProfileChangesAlarmIndicatorColumn	= "!iNetwork Profile Change";
			WanAlarmIndicatorColumn					= "!iPing";
			LanAlarmIndicatorColumn					= "!iGW Ping";
			LANPingAlarmIndicatorColumn				= "!iLAN";
			CpuAlarmIndicatorColumn					= "!iCPU";
			MemoryAlarmIndicatorColumn				= "!iMem";
			DiskAlarmIndicatorColumn				= "!iDisk";
			TemperatureAlarmIndicatorColumn			= "!iTemp";
			RebootAlarmIndicatorColumn				= "!iReboot";
			ApplicationChangeAlarmIndicatorColumn	= "!iApplication";
			CitrixApplicationChangeAlarmIndicatorColumn	= "!iCitrixApplication";
			ProfileChangeAlarmIndicatorColumn		= "!iProfile";
			RegistryChangeAlarmIndicatorColumn		= "!iRegistry";
			ApplicationCrashAlarmIndicatorColumn	= "!iCrash";
			ServiceAlarmIndicatorColumn				= "!iService";
			ProcessAlarmIndicatorColumn				= "!iProcess";
			LogAlarmIndicatorColumn					= "!iLog";
			PortAlarmIndicatorColumn				= "!iPort";
			ThreadAlarmIndicatorColumn				= "!iThread";
			HandleAlarmIndicatorColumn				= "!iHandle";
			IcaAlarmIndicatorColumn					= "!iICA";
			UrlAlarmIndicatorColumn					= "!iURL";
			ServerAlarmIndicatorColumn				= "!iServer";
			SiteAlarmIndicatorColumn				= "!iSite";
			InternetAlarmIndicatorColumn			= "!iInternet";
			ClientIPColumn							= "Client IP";
			GatewayIPColumn							= "Gateway IP";
			ClientIdColumn							= "Client ID";
			ClientAgentVersionColumn				= "Agent Version";
			// OSTypeColumn above already holds "OS Type", and both names go into
			// AdditionalColumns, so that list holds the same string twice.
			ClientOsColumn							= "OS Type";
			ClientAgentTypeColumn					= "Agent Type";
			ClientProtocolVersionColumn				= "Protocol";
			ConfigurationGroupColumn				= "Monitoring Group";
			GoldenServerColumn						= "Golden Server";
			LastAlarmTimeColumn						= "Last Alarm Time";
			BeginAlarmTimeColumn					= "Begin Alarm Time";
			EndAlarmTimeColumn						= "End Alarm Time";
			UpdateTimeColumn						= "Update Time";
			AggregatedNetAlarmIndicatorColumn		= "!sNetwork";
			AggregatedSysAlarmIndicatorColumn		= "!sSystem";
			GatewayIDColumn							= "Gateway ID";
			RemoteControlColumn						= "Remote Control";
			GatewayPatchDateColumn					= "Gateway Patch Date";
			LMIHostIDColumn							= "LMI HostID";
			FmitRobotIDColumn						= "FMIT RobotID";
			UpdateStatusColumn						= "Updated";
			ExtensionListColumn						= "Installed Extensions";
			TemplateCrcColumn						= "Monitoring Template CRC";
			KuidIDColumn							= "KUID";
			AlarmWavPathColumn						= "Alarm WAV Path";
			IsManualPatchingColumn					= "Is Manually Patched";
			FMITRCColumn							= "FMITRC";
			FMITRCPWDColumn							= "FMITRCPWD";
			SiloColumn								= "Silo";
			IsVirtualColumn							= "Virtual";
			MasterIdColumn							= "Monitoring Agent ID";
			PingIpColumn							= "Pinged Device";
			SnmpIpColumn							= "SNMP Monitored Device";
			CommunityStringColumn					= "SNMP Community";

			IcmpAlarmIndicatorColumn				= "!iICMP";
			SnmpAlarmIndicatorColumn				= "!iBandwidth Utilization";
			SnmpDeviceAlarmIndicatorColumn			= "!iNetwork Change";

			// Holds the 27 entries of DefaultComputersColumns in the same order, followed by the
			// four network indicators that also end DefaultNetworkColumns: 31 names in all.
			DefaultColumns = new string[] {
				ActiveAlarmIndicatorColumn,
				CustomerColumn,
				LocationColumn,
				RemoteControlColumn,
				ClientNameColumn,
				ServerAlarmIndicatorColumn,
				CpuAlarmIndicatorColumn,
				MemoryAlarmIndicatorColumn,
				DiskAlarmIndicatorColumn,
				ThreadAlarmIndicatorColumn,
				HandleAlarmIndicatorColumn,
				ServiceAlarmIndicatorColumn,
				ProcessAlarmIndicatorColumn,
				ApplicationCrashAlarmIndicatorColumn,
				RebootAlarmIndicatorColumn,
				ApplicationChangeAlarmIndicatorColumn,
				CitrixApplicationChangeAlarmIndicatorColumn,
				RegistryChangeAlarmIndicatorColumn,
				ProfileChangeAlarmIndicatorColumn,
				PortAlarmIndicatorColumn,
				LogAlarmIndicatorColumn,
				SiteAlarmIndicatorColumn,
				InternetAlarmIndicatorColumn,
				LanAlarmIndicatorColumn,
				UrlAlarmIndicatorColumn,
				IcaAlarmIndicatorColumn,
				LANPingAlarmIndicatorColumn,
				IcmpAlarmIndicatorColumn,
				SnmpAlarmIndicatorColumn,
				SnmpDeviceAlarmIndicatorColumn,
				NetworkProfileChangesAlarmIndicatorColumn
			};
			// Holds 32 names. NetworkAlarmIndicatorColumn, WanAlarmIndicatorColumn,
			// TemperatureAlarmIndicatorColumn, IsManualPatchingColumn, FMITRCColumn,
			// FMITRCPWDColumn and SiloColumn are set above but appear in neither this list nor
			// DefaultColumns.
			AdditionalColumns = new string[] {
				AgentIPColumn,
				OSTypeColumn,
				ClientIPColumn,
				GatewayIPColumn,
				GatewayIDColumn,
				ClientIdColumn,
				ClientAgentVersionColumn,
				ClientOsColumn,
				ClientAgentTypeColumn,
				ClientProtocolVersionColumn,
				ConfigurationGroupColumn,
				GoldenServerColumn,
				LastAlarmTimeColumn,
				BeginAlarmTimeColumn,
				EndAlarmTimeColumn,
				UpdateTimeColumn,
				AggregatedNetAlarmIndicatorColumn,
				AggregatedSysAlarmIndicatorColumn,
				GeoCodeColumn,
				IsVirtualColumn,
				PingIpColumn,
				SnmpIpColumn,
				CommunityStringColumn,
				MasterIdColumn,
				GatewayPatchDateColumn,
				LMIHostIDColumn,
				UpdateStatusColumn,
				ExtensionListColumn,
				TemplateCrcColumn,
				FmitRobotIDColumn,
				KuidIDColumn,
				AlarmWavPathColumn
			};

			#endregion SystemColumns

			#region AlarmColumns

			// 27 names: the leading part of DefaultColumns, without the four network indicators.
			DefaultComputersColumns = new string[] {
				ActiveAlarmIndicatorColumn,
				CustomerColumn,
				LocationColumn,
				RemoteControlColumn,
				ClientNameColumn,
				ServerAlarmIndicatorColumn,
				CpuAlarmIndicatorColumn,
				MemoryAlarmIndicatorColumn,
				DiskAlarmIndicatorColumn,
				ThreadAlarmIndicatorColumn,
				HandleAlarmIndicatorColumn,
				ServiceAlarmIndicatorColumn,
				ProcessAlarmIndicatorColumn,
				ApplicationCrashAlarmIndicatorColumn,
				RebootAlarmIndicatorColumn,
				ApplicationChangeAlarmIndicatorColumn,
				CitrixApplicationChangeAlarmIndicatorColumn,
				RegistryChangeAlarmIndicatorColumn,
				ProfileChangeAlarmIndicatorColumn,
				PortAlarmIndicatorColumn,
				LogAlarmIndicatorColumn,
				SiteAlarmIndicatorColumn,
				InternetAlarmIndicatorColumn,
				LanAlarmIndicatorColumn,
				UrlAlarmIndicatorColumn,
				IcaAlarmIndicatorColumn,
				LANPingAlarmIndicatorColumn
			};
			// Eight names: the first three columns of DefaultColumns and the computer name, then
			// the four network indicators.
			DefaultNetworkColumns = new string[] {
				ActiveAlarmIndicatorColumn,
				CustomerColumn,
				LocationColumn,
				ClientNameColumn,
				IcmpAlarmIndicatorColumn,
				SnmpAlarmIndicatorColumn,
				SnmpDeviceAlarmIndicatorColumn,
				NetworkProfileChangesAlarmIndicatorColumn
			};
			#endregion AlarmColumns

			#region AlarmLevelIndicators
			// Levels are strings, so comparing them compares text. Under ordinal ordering "10" and
			// "11" sort before "2", and a level must match one of these exactly, including "-1"
			// for AlarmNone.
			AlarmNone		= "-1";
			AlarmGreen		= "0";
			AlarmRedGreen	= "1";
			AlarmRed		= "2";
			AlarmBlue		= "3";
			AlarmYellow		= "10";
			AlarmBlueYellow	= "11";

			#endregion AlarmLevelIndicators

			#region MainViewTabs

			SystemTab		= "Systems";
			AlarmListTab	= "Alarms";
			LogicalViewTab	= "Logical";
			DiagramViewTab	= "Diagram";
			GridViewTab		= "Grid";

			#endregion MainViewTabs

			// ReadAlarmJob and ReadResolvedAlarmJob both copy this into their query's PageSize, so
			// it sets how many alarms each paging round requests.
			ALARMPAGESIZE = 500;
		}
	}
}
