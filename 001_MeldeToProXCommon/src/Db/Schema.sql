-- Fixed tables of the repository database, in plain SQL that SQLite takes as it is (the server
-- stand-in creates its database from this file). Per-department tables (pxc_status_custom_N,
-- pxc_metadata_custom_N, pxc_client_update_N, pxp_ext_profile[_param]_N, pxl_alarm[_param|_diag|
-- _time]_N) are made at run time by AddDepartment. Dates are 14-character text (yyyyMMddHHmmss),
-- booleans are bit 0/1.

-- IdFactory: the next id per key
CREATE TABLE pxc_id_counter (idkey varchar(255) NOT NULL PRIMARY KEY, nextid int NOT NULL);

-- departments, users, parameters
CREATE TABLE pxc_department (departmentid varchar(255) NOT NULL PRIMARY KEY, description varchar(255), deptcode int NOT NULL);
CREATE TABLE pxc_department_param (departmentid varchar(255) NOT NULL, pname varchar(255) NOT NULL, pvalue varchar(4000), PRIMARY KEY (departmentid, pname));
CREATE TABLE pxc_sys_param (pname varchar(255) NOT NULL PRIMARY KEY, pvalue varchar(4000));
CREATE TABLE pxc_su_pwd (pwd varchar(4000) NOT NULL);
CREATE TABLE pxc_su_dept_pwd (departmentid varchar(255) NOT NULL PRIMARY KEY, pwd varchar(4000) NOT NULL);
CREATE TABLE pxc_user (userid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, pwd varchar(255), roleid int NOT NULL, typeid int NOT NULL, enabled bit NOT NULL, logintime varchar(14), PRIMARY KEY (userid, departmentid));
CREATE TABLE pxc_user_param (userid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, pname varchar(255) NOT NULL, pvalue varchar(4000));
CREATE TABLE pxc_disable (departmentid varchar(255) NOT NULL, customerid varchar(255), clientid varchar(255), disable bit NOT NULL);
CREATE TABLE pxc_holidays (fromtime varchar(255) NOT NULL, totime varchar(255) NOT NULL);
CREATE TABLE pxc_email (emailid int NOT NULL PRIMARY KEY, createtime varchar(14) NOT NULL);
CREATE TABLE pxo_redirect (departmentid varchar(255) NOT NULL, guiip varchar(255) NOT NULL);

-- clients and their status
CREATE TABLE pxc_client (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, serverid varchar(255), computer varchar(255), customer varchar(255), agttype varchar(50), agtver varchar(50), ip varchar(50), protocol varchar(50), goldensvr varchar(255), isvirtual bit NOT NULL DEFAULT 0, masterid varchar(255), pingip varchar(50), snmpip varchar(50), community varchar(255), PRIMARY KEY (clientid, departmentid));
CREATE TABLE pxc_status (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14), lstalrtime varchar(14), alrbegin varchar(14), alrend varchar(14),
	reboot int NOT NULL DEFAULT 0, cpu int NOT NULL DEFAULT 0, xdisk int NOT NULL DEFAULT 0, memory int NOT NULL DEFAULT 0, network int NOT NULL DEFAULT 0, temperature int NOT NULL DEFAULT 0,
	ping int NOT NULL DEFAULT 0, lanping int NOT NULL DEFAULT 0, app int NOT NULL DEFAULT 0, citrixapp int NOT NULL DEFAULT 0, profile int NOT NULL DEFAULT 0, crash int NOT NULL DEFAULT 0,
	service int NOT NULL DEFAULT 0, process int NOT NULL DEFAULT 0, logalr int NOT NULL DEFAULT 0, registry int NOT NULL DEFAULT 0, portalr int NOT NULL DEFAULT 0, thread int NOT NULL DEFAULT 0,
	handle int NOT NULL DEFAULT 0, icmp int NOT NULL DEFAULT 0, ica int NOT NULL DEFAULT 0, xurl int NOT NULL DEFAULT 0, snmp int NOT NULL DEFAULT 0, snmpdevice int NOT NULL DEFAULT 0,
	netprofile int NOT NULL DEFAULT 0, xserver int NOT NULL DEFAULT 0, xsite int NOT NULL DEFAULT 0, internet int NOT NULL DEFAULT 0, lan int NOT NULL DEFAULT 0,
	PRIMARY KEY (clientid, departmentid));
CREATE TABLE pxc_mapping (departmentid varchar(255) NOT NULL, name varchar(255) NOT NULL, label varchar(255), isfilter bit NOT NULL, PRIMARY KEY (departmentid, name));
CREATE TABLE pxc_component_update (componentid varchar(50) NOT NULL, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, componenttype varchar(50), componentos varchar(50), xversion varchar(50), customerid varchar(255), lastfileid varchar(255), updated bit NOT NULL DEFAULT 0, updatetime varchar(14));
CREATE TABLE pxc_last_patch (componentid varchar(50) NOT NULL, ostype varchar(50), agttype varchar(50), fileid varchar(255), notes varchar(4000));

-- configuration groups (templates)
CREATE TABLE pxc_client_config (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, ppos int NOT NULL, groupid varchar(255) NOT NULL, PRIMARY KEY (clientid, departmentid, ppos));
-- UpsertOverrideTemplate inserts without a column list: the column order is part of the contract
CREATE TABLE pxc_client_template_override (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, templateid varchar(255) NOT NULL, pvalue text);
CREATE TABLE pxc_template (templateid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000), PRIMARY KEY (templateid, departmentid, ppos));
CREATE TABLE pxc_template_base (templateid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000), PRIMARY KEY (templateid, ppos));

-- alarms: deferrals, blackouts, response policies
CREATE TABLE pxc_deferred_alarm (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, totime varchar(14), reason varchar(4000));
CREATE TABLE pxc_deferred_history (historyid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, userid varchar(255), totime varchar(14), reason varchar(4000), deftime varchar(14));
CREATE TABLE pxc_blackout (boid int NOT NULL PRIMARY KEY, clientid varchar(255), departmentid varchar(255) NOT NULL, subsystem int NOT NULL, subsystemobj varchar(255), subsysteminstance varchar(255), detail int NOT NULL, newvalue varchar(255), oldvalue varchar(255), dayofweek int NOT NULL, reftime varchar(14), before int NOT NULL, after int NOT NULL, repeat int NOT NULL);
CREATE TABLE pxc_response_policy (departmentid varchar(255) NOT NULL, subsystemtype varchar(255) NOT NULL, action varchar(4000));
CREATE TABLE pxc_response_policy_client (departmentid varchar(255) NOT NULL, clientid varchar(255) NOT NULL, subsystemtype varchar(255) NOT NULL, action varchar(4000));
CREATE TABLE pxc_response_policy_customer (departmentid varchar(255) NOT NULL, customerid varchar(255) NOT NULL, subsystemtype varchar(255) NOT NULL, action varchar(4000));

-- extensions
CREATE TABLE pxc_ext_def (extid varchar(6) NOT NULL PRIMARY KEY, departmentid varchar(255), description varchar(255), templateid varchar(255), version int NOT NULL);
CREATE TABLE pxc_ext (extid varchar(6) NOT NULL, departmentid varchar(255) NOT NULL, description varchar(255), templateid varchar(255), version int NOT NULL, PRIMARY KEY (extid, departmentid));
CREATE TABLE pxc_ext_block_def (extid varchar(6) NOT NULL, blockid varchar(255) NOT NULL, description varchar(255), PRIMARY KEY (extid, blockid));
CREATE TABLE pxc_ext_block (extid varchar(6) NOT NULL, blockid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, description varchar(255), PRIMARY KEY (extid, blockid, departmentid));
CREATE TABLE pxc_ext_column_def (extid varchar(6) NOT NULL, blockid varchar(255) NOT NULL, columnid varchar(255) NOT NULL, label varchar(255), isalarm bit NOT NULL, istrend bit NOT NULL, ismeta bit NOT NULL, isfilter bit NOT NULL, PRIMARY KEY (extid, blockid, columnid));
CREATE TABLE pxc_ext_column (extid varchar(6) NOT NULL, blockid varchar(255) NOT NULL, columnid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, label varchar(255), subsystemcode varchar(1) NOT NULL, isalarm bit NOT NULL, istrend bit NOT NULL, ismeta bit NOT NULL, isfilter bit NOT NULL, PRIMARY KEY (extid, blockid, columnid, departmentid));

-- application flows
CREATE TABLE pxc_app_flow (departmentid varchar(255) NOT NULL, name varchar(255) NOT NULL, xtype varchar(255), startpoint varchar(255), endpoint varchar(255), customerid varchar(255), label varchar(255), PRIMARY KEY (departmentid, name));
CREATE TABLE pxc_app_flow_param (departmentid varchar(255) NOT NULL, name varchar(255) NOT NULL, pname varchar(255) NOT NULL, pvalue varchar(4000));

-- licence usage metering
CREATE TABLE pxc_high_water_mark (departmentid varchar(255) NOT NULL, timestamp varchar(14) NOT NULL, network int NOT NULL, server_man int NOT NULL, server_mon int NOT NULL, server_mon_man int NOT NULL, works_man int NOT NULL, works_mon int NOT NULL, works_mon_man int NOT NULL, standalone int NOT NULL, customercount int NOT NULL);
CREATE TABLE pxc_high_water_mark_nfr (departmentid varchar(255) NOT NULL, timestamp varchar(14) NOT NULL, network int NOT NULL, server_man int NOT NULL, server_mon int NOT NULL, server_mon_man int NOT NULL, works_man int NOT NULL, works_mon int NOT NULL, works_mon_man int NOT NULL, standalone int NOT NULL, customercount int NOT NULL);

-- reports and scheduler
CREATE TABLE pxc_report (reportid int NOT NULL PRIMARY KEY, departmentid varchar(255) NOT NULL, reportname varchar(255), targetemail varchar(4000), creationtime varchar(14));
CREATE TABLE pxc_report_params (reportid int NOT NULL, pname varchar(255) NOT NULL, pvalue varchar(4000));
CREATE TABLE pxc_report_type (typeid varchar(255) NOT NULL PRIMARY KEY, description varchar(255));
-- the reports of the program's Report menu, described by the menu's text
INSERT INTO pxc_report_type (typeid, description) VALUES ('CriticalPatchesByComputer', 'Critical Patches by Computer');
INSERT INTO pxc_report_type (typeid, description) VALUES ('PendingRequiredPatchByComputer', 'Pending KB Article Patches by Computer');
INSERT INTO pxc_report_type (typeid, description) VALUES ('FailedPatchesByComputer', 'Failed Patches by Computer');
INSERT INTO pxc_report_type (typeid, description) VALUES ('ComputerInventory', 'Computer Inventory');
CREATE TABLE report_delivery (report_name varchar(255) NOT NULL, varid varchar(255) NOT NULL, customerid varchar(255) NOT NULL, email varchar(4000), enabled bit NOT NULL);
CREATE TABLE report_delivery_names (name varchar(255) NOT NULL PRIMARY KEY);
CREATE TABLE pxo_task (taskid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, description varchar(255), classname varchar(255), cron varchar(255), PRIMARY KEY (taskid, departmentid));
CREATE TABLE pxo_task_def_param (taskid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, pname varchar(255) NOT NULL, description varchar(255));
-- the server's own tasks, shared by all departments
INSERT INTO pxo_task (taskid, departmentid, description, classname, cron) VALUES ('SendNotifications', '*', 'Sends the notifications of the notification rules.', 'MeldeTo.ProX.Scheduler.Task.SendNotifications', '*/5 * * * *');
INSERT INTO pxo_task (taskid, departmentid, description, classname, cron) VALUES ('CustomerReport', '*', 'Sends the scheduled customer reports.', 'MeldeTo.ProX.Scheduler.Task.CustomerReport', '0 6 * * *');
INSERT INTO pxo_task (taskid, departmentid, description, classname, cron) VALUES ('CleanupDatabase', '*', 'Removes expired data from the database.', 'MeldeTo.ProX.Scheduler.Task.CleanupDatabase', '0 1 * * *');
CREATE TABLE pxo_schedule (scheduleid int NOT NULL PRIMARY KEY, taskid varchar(255) NOT NULL, taskdepartment varchar(255), departmentid varchar(255) NOT NULL, description varchar(255), cron varchar(255), enabled bit NOT NULL, offline bit NOT NULL);
CREATE TABLE pxo_schedule_param (scheduleid int NOT NULL, pname varchar(255) NOT NULL, pvalue varchar(4000));

-- golden servers (reference profiles)
CREATE TABLE pxp_golden_server (gserverid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, customerid varchar(255), createdfrom varchar(255), updtime varchar(14), PRIMARY KEY (gserverid, departmentid));
CREATE TABLE pxp_golden_server_param (gserverid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000));

-- live trends, historical trends, event logs and profiles, sharded by client over 10 tables
-- (DbUtil.GetTableIndex with TrendData/LogData/ProfileData.TableCount)
CREATE TABLE pxl_trend_0 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_0_client ON pxl_trend_0 (clientid, departmentid);
CREATE TABLE pxh_trend_0 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_0 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_0 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_0 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_0 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_0 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE TABLE pxl_trend_1 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_1_client ON pxl_trend_1 (clientid, departmentid);
CREATE TABLE pxh_trend_1 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_1 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_1 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_1 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_1 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_1 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE TABLE pxl_trend_2 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_2_client ON pxl_trend_2 (clientid, departmentid);
CREATE TABLE pxh_trend_2 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_2 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_2 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_2 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_2 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_2 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE TABLE pxl_trend_3 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_3_client ON pxl_trend_3 (clientid, departmentid);
CREATE TABLE pxh_trend_3 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_3 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_3 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_3 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_3 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_3 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE TABLE pxl_trend_4 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_4_client ON pxl_trend_4 (clientid, departmentid);
CREATE TABLE pxh_trend_4 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_4 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_4 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_4 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_4 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_4 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE TABLE pxl_trend_5 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_5_client ON pxl_trend_5 (clientid, departmentid);
CREATE TABLE pxh_trend_5 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_5 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_5 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_5 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_5 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_5 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE TABLE pxl_trend_6 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_6_client ON pxl_trend_6 (clientid, departmentid);
CREATE TABLE pxh_trend_6 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_6 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_6 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_6 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_6 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_6 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE TABLE pxl_trend_7 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_7_client ON pxl_trend_7 (clientid, departmentid);
CREATE TABLE pxh_trend_7 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_7 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_7 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_7 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_7 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_7 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE TABLE pxl_trend_8 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_8_client ON pxl_trend_8 (clientid, departmentid);
CREATE TABLE pxh_trend_8 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_8 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_8 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_8 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_8 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_8 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE TABLE pxl_trend_9 (clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, subsystem varchar(7) NOT NULL, subsystemid varchar(255) NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, updtime varchar(14) NOT NULL);
CREATE INDEX pxl_trend_9_client ON pxl_trend_9 (clientid, departmentid);
CREATE TABLE pxh_trend_9 (trendid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxh_trend_param_9 (trendid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (trendid, ppos));
CREATE TABLE pxl_log_9 (logid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, logname varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxl_log_param_9 (logid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (logid, ppos));
CREATE TABLE pxp_profile_9 (profileid int NOT NULL PRIMARY KEY, clientid varchar(255) NOT NULL, departmentid varchar(255) NOT NULL, updtime varchar(14) NOT NULL);
CREATE TABLE pxp_profile_param_9 (profileid int NOT NULL, ppos int NOT NULL, pvalue varchar(4000) NOT NULL, PRIMARY KEY (profileid, ppos));
CREATE VIEW all_live_trends AS
SELECT * FROM pxl_trend_0
UNION ALL SELECT * FROM pxl_trend_1
UNION ALL SELECT * FROM pxl_trend_2
UNION ALL SELECT * FROM pxl_trend_3
UNION ALL SELECT * FROM pxl_trend_4
UNION ALL SELECT * FROM pxl_trend_5
UNION ALL SELECT * FROM pxl_trend_6
UNION ALL SELECT * FROM pxl_trend_7
UNION ALL SELECT * FROM pxl_trend_8
UNION ALL SELECT * FROM pxl_trend_9;

-- base templates: one per agent type (the type names of PutClient.AgentTypes) and the two
-- exclusion templates every new department copies
INSERT INTO pxc_template_base (templateid, ppos, pvalue) VALUES ('StandardClient', 0, 'at:StandardClient
bb:1
mm:0
pp:1
');
INSERT INTO pxc_template_base (templateid, ppos, pvalue) VALUES ('StandardServer', 0, 'at:StandardServer
bb:1
mm:0
pp:1
');
INSERT INTO pxc_template_base (templateid, ppos, pvalue) VALUES ('CitrixServer', 0, 'at:CitrixServer
bb:1
mm:0
pp:1
');
INSERT INTO pxc_template_base (templateid, ppos, pvalue) VALUES ('GatewayServer', 0, 'at:GatewayServer
bb:1
mm:0
pp:1
');
INSERT INTO pxc_template_base (templateid, ppos, pvalue) VALUES ('NetworkDevice', 0, 'at:NetworkDevice
bb:1
mm:0
pp:1
');
INSERT INTO pxc_template_base (templateid, ppos, pvalue) VALUES ('Base Default Excludes', 0, 'at:
bb:1
mm:1
pp:1
');
INSERT INTO pxc_template_base (templateid, ppos, pvalue) VALUES ('Base Workstation Excludes', 0, 'at:
bb:1
mm:1
pp:1
');
