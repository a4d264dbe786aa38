/*
 * Registers a new department by allocating a department code, storing the department row and
 * building per-department tables whose names end in that code across the Configuration, Profile
 * and Live data sources. It then seeds the department with metadata columns, a cleanup schedule,
 * two templates loaded from base templates and the extensions listed by GetDefaultExtension, and
 * clears any pxc_disable rows for it. Execute drives the whole sequence, calling CreateTables and
 * EnableExtensions as steps, and hands the new code back in a "department" DataSet.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Data.Extension;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.Db.Meta;
using MeldeTo.ProX.Common.Db.Task;
using MeldeTo.ProX.Common.Db.Template;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.ProX.Common.Db.Extension;

namespace MeldeTo.ProX.Common.Db.Department {
	public class AddDepartment : Query {
		public string DepartmentId {
			get { return (string)GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}
		public string Description {
			get { return (string)GetParameter("description", DepartmentId); }
			set { SetParameter("description", value); }
		}

		/// <summary>
		/// Configuration data source, used for most statements; the profile and live tables go to
		/// DataSources.Profile and DataSources.Live instead.
		/// </summary>
		private static readonly string _dataSource = DataSources.Configuration;
		/// <summary>
		/// Every step below runs in order through transaction.DataStorage, and each table and
		/// constraint name is built from indexDepartement, so the index must be taken before
		/// anything else.
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction) {
			//création de l'index du département
			int indexDepartement = transaction.DataStorage.IdFactory.GetIndex(_dataSource, "pxc_department");
			//insert du département
			StringBuilder sb = new StringBuilder();
			// The new index is stored as deptcode and appended to every per-department name below;
			// with index 5 the tables are pxc_status_custom_5, pxp_ext_profile_5, pxl_alarm_5 and
			// so on.
			sb.Append("INSERT INTO pxc_department (departmentid, description, deptcode) VALUES( ");
			sb.Append("'").Append(DbUtil.Encode(DepartmentId)).Append("', ");
			sb.Append("'").Append(DbUtil.Encode(Description)).Append("', ");
			sb.Append(indexDepartement).Append(")");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);

			//création de la table des statuts custom
			sb = new StringBuilder();
			// Custom status table keyed like pxc_status by (clientid, departmentid), and read by
			// GetClientStatus as pxc_status_custom_<deptcode>. It starts with only the two key
			// columns, and its ON DELETE CASCADE key removes a custom row when the matching
			// pxc_status row is deleted.
			sb.Append("CREATE TABLE [dbo].[pxc_status_custom_").Append(indexDepartement).Append("] ( ");
			sb.Append("	[clientid] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[departmentid] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL  ");
			sb.Append(") ON [PRIMARY] ");
			//création du PK
			sb.Append("ALTER TABLE [dbo].[pxc_status_custom_").Append(indexDepartement).Append("] WITH NOCHECK ADD  ");
			sb.Append("	CONSTRAINT [PK_pxc_status_custom_").Append(indexDepartement).Append("] PRIMARY KEY  CLUSTERED  ");
			sb.Append("	( ");
			sb.Append("		[clientid], ");
			sb.Append("		[departmentid] ");
			sb.Append("	)  ON [PRIMARY] ");
			//création de la FK
			sb.Append("ALTER TABLE [dbo].[pxc_status_custom_").Append(indexDepartement).Append("] ADD  ");
			sb.Append("	CONSTRAINT [FK_pxc_status_custom_").Append(indexDepartement).Append("_pxc_status] FOREIGN KEY  ");
			sb.Append("	( ");
			sb.Append("		[clientid], ");
			sb.Append("		[departmentid] ");
			sb.Append("	) REFERENCES [dbo].[pxc_status] ( ");
			sb.Append("		[clientid], ");
			sb.Append("		[departmentid] ");
			sb.Append("	) ON DELETE CASCADE  ");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);

			//création de la table de profile et des param de profile
			sb = new StringBuilder();
			// One row per profileid, tied to a client through (clientid, departmentid) and to an
			// extension through (extid, departmentid). Deleting the client cascades to its
			// profiles, while the extension key has no cascade clause, so SQL Server refuses to
			// delete a pxc_ext row that profiles still reference.
			sb.Append("CREATE TABLE [dbo].[pxp_ext_profile_").Append(indexDepartement).Append("] ( ");
			sb.Append("	[profileid] [int] NOT NULL , ");
			sb.Append("	[extid] [varchar] (6) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[clientid] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[departmentid] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[updtime] [varchar] (14) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL  ");
			sb.Append(") ON [PRIMARY] ");
			// Name/value pairs keyed by (profileid, pname), so a profile holds each parameter name
			// once; the foreign key below deletes them together with their profile.
			sb.Append("CREATE TABLE [dbo].[pxp_ext_profile_param_").Append(indexDepartement).Append("] ( ");
			sb.Append("	[profileid] [int] NOT NULL , ");
			sb.Append("	[pname] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[pvalue] [varchar] (2000) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL  ");
			sb.Append(") ON [PRIMARY] ");
			//PK
			sb.Append("ALTER TABLE [dbo].[pxp_ext_profile_").Append(indexDepartement).Append("] WITH NOCHECK ADD  ");
			sb.Append("	CONSTRAINT [PK_pxp_ext_profile_").Append(indexDepartement).Append("] PRIMARY KEY  CLUSTERED  ");
			sb.Append("	( ");
			sb.Append("		[profileid] ");
			sb.Append("	)  ON [PRIMARY]  ");
			sb.Append("ALTER TABLE [dbo].[pxp_ext_profile_param_").Append(indexDepartement).Append("] WITH NOCHECK ADD  ");
			sb.Append("	CONSTRAINT [PK_pxp_ext_profile_param_").Append(indexDepartement).Append("] PRIMARY KEY  CLUSTERED  ");
			sb.Append("	( ");
			sb.Append("		[profileid], ");
			sb.Append("		[pname] ");
			sb.Append("	)  ON [PRIMARY]  ");
			//FK
			sb.Append("ALTER TABLE [dbo].[pxp_ext_profile_").Append(indexDepartement).Append("] ADD  ");
			sb.Append("	CONSTRAINT [FK_pxp_ext_profile_").Append(indexDepartement).Append("_pxc_client] FOREIGN KEY  ");
			sb.Append("	( ");
			sb.Append("		[clientid], ");
			sb.Append("		[departmentid] ");
			sb.Append("	) REFERENCES [dbo].[pxc_client] ( ");
			sb.Append("		[clientid], ");
			sb.Append("		[departmentid] ");
			sb.Append("	) ON DELETE CASCADE , ");
			sb.Append("	CONSTRAINT [FK_pxp_ext_profile_").Append(indexDepartement).Append("_pxc_ext] FOREIGN KEY  ");
			sb.Append("	( ");
			sb.Append("		[extid], ");
			sb.Append("		[departmentid] ");
			sb.Append("	) REFERENCES [dbo].[pxc_ext] ( ");
			sb.Append("		[extid], ");
			sb.Append("		[departmentid] ");
			sb.Append("	) ");
			sb.Append("ALTER TABLE [dbo].[pxp_ext_profile_param_").Append(indexDepartement).Append("] ADD  ");
			sb.Append("	CONSTRAINT [FK_pxp_ext_profile_param_").Append(indexDepartement).Append("_pxp_ext_profile_").Append(indexDepartement).Append("] FOREIGN KEY  ");
			sb.Append("	( ");
			sb.Append("		[profileid] ");
			sb.Append("	) REFERENCES [dbo].[pxp_ext_profile_").Append(indexDepartement).Append("] ( ");
			sb.Append("		[profileid] ");
			sb.Append("	) ON DELETE CASCADE  ");

			// This batch targets DataSources.Profile, and unlike the surrounding calls it is
			// passed no transaction object.
			transaction.DataStorage.ExecuteQuery(sb.ToString(), DataSources.Profile);

			//création des autres tables
			transaction.DataStorage.ExecuteQuery("CREATE TABLE pxc_metadata_custom_" + indexDepartement + " (clientid varchar(255))", _dataSource, transaction);
			// The unique index allows at most one metadata row per clientid in
			// pxc_metadata_custom_<code>, whose only column at creation is clientid.
			transaction.DataStorage.ExecuteQuery("CREATE UNIQUE INDEX pxc_ix_clientid ON pxc_metadata_custom_" + indexDepartement + " (clientid)", _dataSource, transaction);
			sb = new StringBuilder();
			// In pxc_client_update_<code>, title, status and category are the only columns that
			// accept NULL.
			sb.Append("CREATE TABLE [dbo].[pxc_client_update_").Append(indexDepartement).Append("]( ");
			sb.Append("[clientid] [varchar](255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, ");
			sb.Append("[customer] [varchar](255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, ");
			sb.Append("[guid] [varchar](36) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL, ");
			sb.Append("[title] [varchar](255) COLLATE SQL_Latin1_General_CP1_CI_AS NULL, ");
			sb.Append("[required] [bit] NOT NULL, ");
			sb.Append("[reboot] [smallint] NOT NULL, ");
			sb.Append("[exclusive] [bit] NOT NULL, ");
			sb.Append("[status] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL, ");
			sb.Append("[severity] [int] NOT NULL, ");
			sb.Append("[category] [varchar](50) COLLATE SQL_Latin1_General_CP1_CI_AS NULL, ");
			sb.Append("[failures] [int] NOT NULL ");
			sb.Append(") ON [PRIMARY] ");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);

			//création des tables live
			CreateTables(transaction, indexDepartement);

			//Metadata de base
			AddMetadataColumn add = new AddMetadataColumn();
			// One AddMetadataColumn object is reused: DepartmentId is set once and only Mapping
			// changes before each execution, so every mapping is added for this department inside
			// the same transaction.
			add.DepartmentId = DepartmentId;
			// Each MetadataMapping takes a key, a display label and a flag, and the columns are
			// added in the order listed here.
			add.Mapping = new MetadataMapping("pxupdver", "PX_Updater", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("customer", "Customer", true);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("farm", "Farm", true);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("silo", "Silo", true);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxgateway", "PX_Gateway", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxconnectivity", "PX_Connectivity", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxcomputer", "Computer", true);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxlocation", "Location", true);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxalert", "Internal Alert", true);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxagentip", "Agent IP", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxos", "OS Type", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxgwip", "Gateway IP", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxgeocode", "GeoCode", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxgatewayid", "Gateway ID", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxremotecontrol", "Remote Control", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxgwpatchdate", "Gateway Patch Date", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxlmihost", "LMI HostID", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxupdated", "Updated", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxextensions", "Installed Extensions", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxcrc", "Monitoring Template CRC", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxfmitid", "FMIT RobotID", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxkuid", "KUID", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxwav", "Alarm WAV Path", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxpatch", "Is Manually Patched", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxfmitrc", "FMITRC", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);
			add.Mapping = new MetadataMapping("pxfmitrcpwd", "FMITRCPWD", false);
			transaction.DataStorage.ExecuteQuery(add, transaction);

			//Tâche de nettoyage
			PutSchedule c = new PutSchedule();
			// The cleanup task gets a single parameter, HistoryLogLength, passed as the string
			// "60".
			Hashtable parameters = new Hashtable();
			parameters.Add("HistoryLogLength", "60");
			// ScheduleData takes the task name, TaskData.AllDepartments, this department's id, a
			// description and a schedule string, and PutSchedule saves it in the same transaction.
			ScheduleData data = new ScheduleData("CleanupDatabase", TaskData.AllDepartments, this.DepartmentId, "This task removes expired data from the database. Do not remove.", "0 1 * * *", parameters);
			c.ScheduleData = data;
			transaction.DataStorage.ExecuteQuery(c, transaction);

			//Templates de base
			ClientConfiguration template = GetTemplate.Get("Base " + PutClient.DefaultExcludesTemplate, "None", transaction.DataStorage);
			// Each default template is loaded by the name "Base " plus the template id, with
			// "None" as the second argument, marked IsBase = false and added under this department
			// with the plain id. If DefaultExcludesTemplate were "X", the template "Base X" would
			// be loaded and added as "X".
			template.IsBase = false;
			// One AddTemplate object serves both templates: its DepartmentId stays set while
			// TemplateId and Template are replaced.
			AddTemplate tem = new AddTemplate();
			tem.DepartmentId = this.DepartmentId;
			tem.TemplateId = PutClient.DefaultExcludesTemplate;
			tem.Template = template;
			transaction.DataStorage.ExecuteQuery(tem, transaction);
			template = GetTemplate.Get("Base " + PutClient.WorkstationExcludesTemplate, "None", transaction.DataStorage);
			template.IsBase = false;
			tem.TemplateId = PutClient.WorkstationExcludesTemplate;
			tem.Template = template;
			transaction.DataStorage.ExecuteQuery(tem, transaction);

			//Activation des extensions par default
			EnableExtensions(transaction);

			//Clean up of pxc_disable just in case
			sb = new StringBuilder();
			// Removes any pxc_disable rows already carrying this department id, so the new
			// department starts with none.
			sb.Append("DELETE FROM pxc_disable ");
			sb.Append("WHERE departmentid='").Append(DbUtil.Encode(DepartmentId)).Append("' ");
			transaction.DataStorage.ExecuteQuery(sb.ToString(), DataSources.Configuration, transaction);
			// The result is built by CreateDataSet from the table name "department", the column
			// "deptcode" and the new code.
			return CreateDataSet("department", "deptcode", indexDepartement);
		}

		/// <summary>
		/// Builds the four live alarm tables for one department code as a single batch and runs it
		/// on DataSources.Live in the caller's transaction. All tables are created before their
		/// keys, defaults, indexes and foreign keys, because each later ALTER TABLE and CREATE
		/// INDEX names a table that must already exist.
		/// </summary>
		private void CreateTables(StorageTransaction transaction, int deptCode) {
			StringBuilder sb = new StringBuilder();
			// pxl_alarm_<code> holds one row per alarmid with its client, times, assignment and
			// flags, and the other three tables hang off alarmid.
			sb.Append("CREATE TABLE [dbo].[pxl_alarm_").Append(deptCode).Append("] ( ");
			sb.Append("	[alarmid] [int] NOT NULL , ");
			sb.Append("	[clientid] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[departmentid] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[updtime] [varchar] (14) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[creationtime] [varchar] (14) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[tmstmp] [varchar] (14) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[cleared] [bit] NOT NULL , ");
			sb.Append("	[assignedusr] [varchar] (200) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[assigneddep] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[environmental] [bit] NOT NULL  ");
			sb.Append(") ON [PRIMARY] ");

			// Diagnostic and parameter values are stored one per row and ordered by ppos, and
			// their (alarmid, ppos) keys allow one value per position.
			sb.Append("CREATE TABLE [dbo].[pxl_alarm_diag_").Append(deptCode).Append("] ( ");
			sb.Append("	[alarmid] [int] NOT NULL , ");
			sb.Append("	[ppos] [int] NOT NULL , ");
			sb.Append("	[pvalue] [varchar] (4000) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL  ");
			sb.Append(") ON [PRIMARY] ");

			sb.Append("CREATE TABLE [dbo].[pxl_alarm_param_").Append(deptCode).Append("] ( ");
			sb.Append("	[alarmid] [int] NOT NULL , ");
			sb.Append("	[ppos] [int] NOT NULL , ");
			sb.Append("	[pvalue] [varchar] (4000) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL  ");
			sb.Append(") ON [PRIMARY] ");

			sb.Append("CREATE TABLE [dbo].[pxl_alarm_time_").Append(deptCode).Append("] ( ");
			sb.Append("	[alarmid] [int] NOT NULL , ");
			// subsystem and subsystemid use the case-sensitive CS_AS collation, unlike the CI_AS
			// columns elsewhere, so values that differ only in case count as distinct keys.
			sb.Append("	[subsystem] [varchar] (7) COLLATE SQL_Latin1_General_CP1_CS_AS NOT NULL , ");
			sb.Append("	[subsystemid] [varchar] (255) COLLATE SQL_Latin1_General_CP1_CS_AS NOT NULL , ");
			sb.Append("	[alroff] [varchar] (14) COLLATE SQL_Latin1_General_CP1_CI_AS NOT NULL , ");
			sb.Append("	[blackedout] [bit] NOT NULL  ");
			sb.Append(") ON [PRIMARY] ");

			sb.Append("ALTER TABLE [dbo].[pxl_alarm_").Append(deptCode).Append("] WITH NOCHECK ADD  ");
			sb.Append("	CONSTRAINT [PK_pxl_alarm_").Append(deptCode).Append("] PRIMARY KEY  CLUSTERED  ");
			sb.Append("	( ");
			sb.Append("		[alarmid] ");
			sb.Append("	)  ON [PRIMARY]  ");

			sb.Append("ALTER TABLE [dbo].[pxl_alarm_diag_").Append(deptCode).Append("] WITH NOCHECK ADD  ");
			sb.Append("	CONSTRAINT [PK_pxl_alarm_diag_").Append(deptCode).Append("] PRIMARY KEY  CLUSTERED  ");
			sb.Append("	( ");
			sb.Append("		[alarmid], ");
			sb.Append("		[ppos] ");
			sb.Append("	)  ON [PRIMARY]  ");

			sb.Append("ALTER TABLE [dbo].[pxl_alarm_param_").Append(deptCode).Append("] WITH NOCHECK ADD  ");
			sb.Append("	CONSTRAINT [PK_pxl_alarm_param_").Append(deptCode).Append("] PRIMARY KEY  CLUSTERED  ");
			sb.Append("	( ");
			sb.Append("		[alarmid], ");
			sb.Append("		[ppos] ");
			sb.Append("	)  ON [PRIMARY]  ");

			// The three-column key allows several time rows per alarm, one for each subsystem and
			// subsystemid pair.
			sb.Append("ALTER TABLE [dbo].[pxl_alarm_time_").Append(deptCode).Append("] WITH NOCHECK ADD  ");
			sb.Append("	CONSTRAINT [PK_pxl_alarm_time_").Append(deptCode).Append("] PRIMARY KEY  CLUSTERED  ");
			sb.Append("	( ");
			sb.Append("		[alarmid], ");
			sb.Append("		[subsystem], ");
			sb.Append("		[subsystemid] ");
			sb.Append("	)  ON [PRIMARY]  ");

			// environmental here and blackedout below default to 0 when an insert leaves them out.
			sb.Append("ALTER TABLE [dbo].[pxl_alarm_").Append(deptCode).Append("] ADD  ");
			sb.Append("	CONSTRAINT [DF_pxl_alarm_").Append(deptCode).Append("_environmental] DEFAULT (0) FOR [environmental] ");

			//indexes
			sb.Append(" CREATE  INDEX [IX_pxl_alarm_client_").Append(deptCode).Append("] ON [dbo].[pxl_alarm_").Append(deptCode).Append("]([clientid], [departmentid]) ON [PRIMARY] ");
			// The two indexes cover lookups by (clientid, departmentid) and ordering by
			// creationtime, newest first.
			sb.Append(" CREATE  INDEX [IX_pxl_alarm_date_").Append(deptCode).Append("] ON [dbo].[pxl_alarm_").Append(deptCode).Append("]([creationtime] DESC ) ON [PRIMARY] ");

			sb.Append("ALTER TABLE [dbo].[pxl_alarm_time_").Append(deptCode).Append("] ADD  ");
			sb.Append("	CONSTRAINT [DF_pxl_alarm_time_").Append(deptCode).Append("_blackedout] DEFAULT (0) FOR [blackedout] ");

			// Each child table references pxl_alarm with ON DELETE CASCADE, so deleting an alarm
			// removes its diagnostic, parameter and time rows.
			sb.Append("ALTER TABLE [dbo].[pxl_alarm_diag_").Append(deptCode).Append("] ADD  ");
			sb.Append("	CONSTRAINT [FK_pxl_alarm_diag_pxl_alarm_").Append(deptCode).Append("] FOREIGN KEY  ");
			sb.Append("	( ");
			sb.Append("		[alarmid] ");
			sb.Append("	) REFERENCES [dbo].[pxl_alarm_").Append(deptCode).Append("] ( ");
			sb.Append("		[alarmid] ");
			sb.Append("	) ON DELETE CASCADE  ");

			sb.Append("ALTER TABLE [dbo].[pxl_alarm_param_").Append(deptCode).Append("] ADD  ");
			sb.Append("	CONSTRAINT [FK_pxl_alarm_param_pxl_alarm_").Append(deptCode).Append("] FOREIGN KEY  ");
			sb.Append("	( ");
			sb.Append("		[alarmid] ");
			sb.Append("	) REFERENCES [dbo].[pxl_alarm_").Append(deptCode).Append("] ( ");
			sb.Append("		[alarmid] ");
			sb.Append("	) ON DELETE CASCADE  ");

			sb.Append("ALTER TABLE [dbo].[pxl_alarm_time_").Append(deptCode).Append("] ADD  ");
			sb.Append("	CONSTRAINT [FK_pxl_alarm_time_pxl_alarm_").Append(deptCode).Append("] FOREIGN KEY  ");
			sb.Append("	( ");
			sb.Append("		[alarmid] ");
			sb.Append("	) REFERENCES [dbo].[pxl_alarm_").Append(deptCode).Append("] ( ");
			sb.Append("		[alarmid] ");
			sb.Append("	) ON DELETE CASCADE  ");

			transaction.DataStorage.ExecuteQuery(sb.ToString(), DataSources.Live, transaction);
		}

		//active les extensions auxquels le département à accès
		private void EnableExtensions(StorageTransaction transaction) {
			//Lit les extension auxquels le département à accès
			GetDefaultExtension get = new GetDefaultExtension();
			// GetDefaultExtension lists the extensions this department may use, and
			// ExtensionData.GetExtensionData turns the result into an array.
			get.DepartmentId = DepartmentId;
			ExtensionData[] extensions = ExtensionData.GetExtensionData(transaction.DataStorage.ExecuteQuery(get));
			//les actives
			EnableExtension enable = new EnableExtension();
			// A single EnableExtension object is reused with only ExtensionId changing, and an
			// empty array enables nothing.
			enable.DepartmentId = DepartmentId;

			for (int i = 0; i < extensions.Length; i++) {
				enable.ExtensionId = extensions[i].ExtensionId;
				transaction.DataStorage.ExecuteQuery(enable, transaction);
			}
		}
	}
}
