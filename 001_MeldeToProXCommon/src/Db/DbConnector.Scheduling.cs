/*
 * Carries the scheduling side of the repository connector: tasks, schedules, report requests and
 * report types, blackout windows, email, department-scoped stored files and logos, and a service
 * query to a remote robot. Most public methods follow one shape: ShowLocker, then lock(this),
 * BeginDataTransfer, a role check where needed, one query object or raw packet sent through
 * Repository, and EndDataTransfer in finally so it runs after success, failure or an early return.
 * Most failures are reported through ShowError and turned into false, null or an empty array
 * rather than propagated. Higher-level helpers reuse these primitives: notification and
 * customer-report schedules go through ScheduleTask and GetSchedules(className), and logos through
 * PutFile, GetFile and RemoveFile.
 */
#region

using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using MeldeTo.ProX.Common.Db.Report;
using MeldeTo.ProX.Common.Db.Task;
using MeldeTo.ProX.Common.melbetoService;
using MeldeTo.Util;
using Query=MeldeTo.ProX.Common.Db.Query;
#endregion

namespace MeldeTo.ProX.Common.Db
{
    public abstract partial class DbConnector : IDisposable
    {
        // Returns agent clients that registered as Server and run on a Win32 operating system
        public System.Collections.ArrayList GetPossibleMasterAgents()
        {
            // Column indexes below assume each row holds the three requested columns in request
            // order. A client qualifies when its agent type contains "Server" and its OS value
            // starts with "Win32_", both case-sensitive, and only the id from column 0 is
            // returned.
            string[][] ret = GetGridData(new string[] {ClientIdColumn, ClientAgentTypeColumn, ClientOsColumn});
            ArrayList masterClients = new ArrayList(ret.GetLength(0));
            for (int i = 0; i < ret.GetLength(0); i++)
                if (ret[i][1].Contains("Server") && ret[i][2].StartsWith("Win32_"))
                    masterClients.Add(ret[i][0]);
            return masterClients;
        }

        public System.Collections.ArrayList GetClientsForGroup(string groupId)
        {
            // Group ids are matched case-insensitively under the current culture, so a client in
            // group "Ops" is returned for groupId "ops".
            string[][] ret = GetGridData(new string[] {ClientIdColumn, ConfigurationGroupColumn});
            ArrayList clients = new ArrayList(ret.GetLength(0));
            for (int i = 0; i < ret.GetLength(0); i++)
                if (ret[i][1].Equals(groupId, StringComparison.CurrentCultureIgnoreCase))
                    clients.Add(ret[i][0]);
            return clients;
        }

        public TaskData[] GetTasks()
        {
            // Has no role check, unlike the schedule readers, and the department comes from the
            // connector's own DepartmentId rather than from the caller.
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    GetTask d = new GetTask();
                    d.DepartmentId = DepartmentId;
                    return TaskData.GetTaskData(Repository.ExecuteQuery(d));
                }
                catch (Exception e)
                {
                    ShowError("Unable to read tasks from repository. Connection might be lost", e);
                    return new TaskData[0];
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public bool SaveTask(TaskData task)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    // Only SuperUser and DepartmentManager may write tasks. The thrown exception
                    // lands in the catch below, so a denied user sees the ShowError message and
                    // gets false, not an exception.
                    if (! Role.Equals(UserRole.SuperUser) && ! Role.Equals(UserRole.DepartmentManager))
                        throw new Exception("You do not have necessary access rights to perform this operation");
                    PutTask p = new PutTask();
                    p.TaskData = task;
                    Repository.ExecuteQuery(p);
                    return true;
                }
                catch (Exception e)
                {
                    ShowError("Unable to update tasks in the repository. Connection might be lost", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public bool RemoveTask(TaskData task)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    if (! Role.Equals(UserRole.SuperUser) && ! Role.Equals(UserRole.DepartmentManager))
                        throw new Exception("You do not have necessary access rights to perform this operation");
                    // Deletion is keyed by both the task id and the task's own department, not the
                    // connector's DepartmentId.
                    RemoveTask r = new RemoveTask();
                    r.TaskId = task.TaskId;
                    r.DepartmentId = task.DepartmentId;
                    Repository.ExecuteQuery(r);
                    return true;
                }
                catch (Exception e)
                {
                    ShowError("Unable to remove task from repository. Connection might be lost", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public ScheduleData[] GetSchedules()
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    // Schedule access is open to the three roles SuperUser, DepartmentManager and
                    // RegularUser; any other role falls into the catch and receives an empty
                    // array.
                    if (! Role.Equals(UserRole.SuperUser) && ! Role.Equals(UserRole.DepartmentManager) && 
                        ! Role.Equals(UserRole.RegularUser))
                            throw new Exception("You do not have necessary access rights to perform this operation");
                    GetSchedule s = new GetSchedule();
                    s.DepartmentId = DepartmentId;
                    return ScheduleData.GetScheduleData(Repository.ExecuteQuery(s));
                }
                catch (Exception e)
                {
                    ShowError("Unable to read schedules from repository. Connection might be lost", e);
                    return new ScheduleData[0];
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public ScheduleData[] GetSchedules(string className)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    // Calling GetTasks and GetSchedules while already holding lock(this) works
                    // because C# monitor locks are re-entrant on the same thread. Those inner
                    // calls catch their own errors and return empty arrays, so a failed inner read
                    // shows its own message and yields an empty result here.
                    TaskData[] tasks = GetTasks();
                    Hashtable taskMap = new Hashtable(tasks.Length);
                    // Builds a TaskId to ClassName map. A repeated TaskId makes Hashtable.Add
                    // throw, which ends the whole call in the catch with an empty array.
                    for (int i = 0; i < tasks.Length; i++) taskMap.Add(tasks[i].TaskId, tasks[i].ClassName);
                    ScheduleData[] allSchedules = GetSchedules();
                    ArrayList filteredSchedules = new ArrayList(allSchedules.Length);
                    for (int i = 0; i < allSchedules.Length; i++)
                        if (taskMap[allSchedules[i].TaskId].Equals(className)) filteredSchedules.Add(allSchedules[i]);
                    return (ScheduleData[]) filteredSchedules.ToArray(typeof (ScheduleData));
                }
                catch (Exception e)
                {
                    ShowError("Unable to read schedules from repository. Connection might be lost", e);
                    return new ScheduleData[0];
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public ScheduleData ScheduleTask(TaskData task, string description, string cron, Hashtable parameters)
        {
            // Defaults to an online schedule (offline false); AddCustomerReportSchedule is the
            // caller that passes true.
            return ScheduleTask(task, description, cron, parameters, false);
        }

        public ScheduleData ScheduleTask(TaskData task, string description, string cron, Hashtable parameters, bool offline)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    if (! Role.Equals(UserRole.SuperUser) && ! Role.Equals(UserRole.DepartmentManager) &&
                        ! Role.Equals(UserRole.RegularUser))
                            throw new Exception("You do not have necessary access rights to perform this operation");
                    // The schedule is stamped with the connector's DepartmentId, not with
                    // task.DepartmentId.
                    ScheduleData sd = new ScheduleData(task, DepartmentId, description, cron, parameters, offline);
                    PutSchedule p = new PutSchedule();
                    p.ScheduleData = sd;
                    DataSet ds = Repository.ExecuteQuery(p);
                    // The repository's first result table carries the new id, which is written
                    // back onto sd so the caller can later save or remove this exact schedule.
                    sd.ScheduleId = Query.GetNumericResult(ds.Tables[0]);
                    return sd;
                }
                catch (Exception e)
                {
                    ShowError("Unable to schedule task. Connection might be lost", e);
                }
                finally
                {
                    EndDataTransfer();
                }

                // Reached only after the catch has reported an error, so null means the schedule
                // was not created.
                return null;
            }
        }

        public bool SaveSchedule(ScheduleData schedule)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    if (! Role.Equals(UserRole.SuperUser) && ! Role.Equals(UserRole.DepartmentManager) &&
                        ! Role.Equals(UserRole.RegularUser))
                            throw new Exception("You do not have necessary access rights to perform this operation");
                    PutSchedule p = new PutSchedule();
                    p.ScheduleData = schedule;
                    DataSet ds = Repository.ExecuteQuery(p);
                    // The id is overwritten with what the repository returns, so after a save the
                    // passed object holds the stored id.
                    schedule.ScheduleId = Query.GetNumericResult(ds.Tables[0]);
                    return true;
                }
                catch (Exception e)
                {
                    ShowError("Unable to schedule task. Connection might be lost", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public bool RemoveSchedule(ScheduleData schedule)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    if (! Role.Equals(UserRole.SuperUser) && ! Role.Equals(UserRole.DepartmentManager) &&
                        ! Role.Equals(UserRole.RegularUser))
                            throw new Exception("You do not have necessary access rights to perform this operation");
                    RemoveSchedule r = new RemoveSchedule();
                    // Only ScheduleId is sent; every other field of the passed object is ignored.
                    r.ScheduleId = schedule.ScheduleId;
                    Repository.ExecuteQuery(r);
                    return true;
                }
                catch (Exception e)
                {
                    ShowError("Unable to cancel schedule. Connection might be lost", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public ScheduleData[] GetNotificationSchedules()
        {
            // Filters by fully qualified task class name, so only schedules whose task runs
            // SendNotifications are returned.
            return GetSchedules("MeldeTo.ProX.Scheduler.Task.SendNotifications");
        }

        public ScheduleData[] GetNotificationSchedulesForCustomer(string customerId)
        {
            ScheduleData[] sch = GetNotificationSchedules();
            ArrayList filtered = new ArrayList(sch.Length);
            for (int i = 0; i < sch.Length; i++)
                if (customerId == null || customerId.Equals(sch[i].Parameters[ScheduleData.OwnerCustomerParameter]))
                    filtered.Add(sch[i]);

            return (ScheduleData[]) filtered.ToArray(typeof (ScheduleData));            
        }

        public ScheduleData AddNotificationSchedule(string from, string to, string subj, bool newAlarms,
                                                    string filterBy, string filter, SubsystemType[] subs, string cron,
                                                    string format, bool includeFix)
        {
            // The task is built fresh with TaskData.AllDepartments rather than read from the
            // repository; it only feeds the ScheduleData constructor.
            TaskData notificationTask = new TaskData("SendNotifications", TaskData.AllDepartments,
                                                     "MeldeTo.ProX.Scheduler.Task.SendNotifications");
            Hashtable parameters = new Hashtable();
            parameters["From"] = from;
            parameters["Subj"] = subj;
            parameters["To"] = to;
            // Every notification schedule carries a fixed cap of "100" alarms. Booleans are stored
            // with bool.ToString, giving "True" or "False".
            parameters["MaxAlarmCount"] = "100";
            parameters["NewAlarmsOnly"] = newAlarms.ToString();
            parameters["Format"] = format;

            // A null filterBy is stored as an empty string so the key always has a string value;
            // filter is stored as given, null included.
            if (filterBy == null)
                parameters["FilterBy"] = string.Empty;
            else
                parameters["FilterBy"] = filterBy;

            parameters["FilterValue"] = filter;
            parameters["AlarmTypes"] = GetEncodedParameter(subs);
            // Only regular users get their customer recorded as owner, which is what
            // GetNotificationSchedulesForCustomer filters on; schedules made by other roles carry
            // no owner entry.
            if (Role.Equals(UserRole.RegularUser))
                parameters[ScheduleData.OwnerCustomerParameter] = GetUser().CustomerId;
            parameters["IncludeFix"] = includeFix.ToString();

            return ScheduleTask(notificationTask, "Notification for new alarms/open issues", cron, parameters);
        }

        public static SubsystemType[] GetSubsystems(string subs)
        {
            // Inverse of GetEncodedParameter: null or empty input gives an empty array, otherwise
            // names are split on the NUL character, so "Ping", NUL, "WAN" yields two entries, both
            // WAN.
            if (subs == null || subs.Equals(string.Empty)) return new SubsystemType[0];
            string[] names = subs.Split('\0');
            SubsystemType[] enums = new SubsystemType[names.Length];
            for (int i = 0; i < names.Length; i++)
                if (names[i].Equals("Ping"))
                    enums[i] = SubsystemType.WAN;
                else
                {
                    try
                    {
                        // Enum.Parse is case-sensitive here and also accepts numeric strings,
                        // which become that numeric value even if no member has it. A name it
                        // rejects becomes Unknown instead of failing the whole list.
                        enums[i] = (SubsystemType) Enum.Parse(typeof (SubsystemType), names[i]);
                    }
                    catch (Exception)
                    {
                        enums[i] = SubsystemType.Unknown;
                    }
                }
            return enums;
        }

        public static string GetEncodedParameter(SubsystemType[] subs)
        {
            // Joins member names with NUL separators and no trailing separator; a one-element
            // array gives just that name, and null or empty gives an empty string, which
            // GetSubsystems decodes back to an empty array.
            if (subs == null || subs.Length == 0)
                return string.Empty;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < subs.Length; i++)
            {
                if (i > 0) sb.Append('\0');
                sb.Append(subs[i].ToString());
            }
            return sb.ToString();
        }

        public ScheduleData[] GetCustomerReportSchedules()
        {
            return GetSchedules("MeldeTo.ProX.Scheduler.Task.CustomerReport");
        }

        public ScheduleData[] GetCustomerReportSchedulesForCustomer(string customerId)
        {
            // Unlike the notification variant there is no match-all case: schedules without a
            // CustomerId parameter are skipped, and the rest match case-insensitively under the
            // current culture, so a null customerId matches nothing.
            ScheduleData[] sch = GetCustomerReportSchedules();
            ArrayList filtered = new ArrayList(sch.Length);
            for (int i = 0; i < sch.Length; i++)
            {
                // The cast assumes a present CustomerId parameter is a string; another type throws
                // InvalidCastException out of this method.
                string id = (string) sch[i].Parameters["CustomerId"];
                if (id == null) continue;
                if (id.Equals(customerId, StringComparison.CurrentCultureIgnoreCase)) filtered.Add(sch[i]);
            }

            return (ScheduleData[]) filtered.ToArray(typeof (ScheduleData));
        }

        public ScheduleData AddCustomerReportSchedule(
            string customerId, string from, string to, string cc, string bcc, string subj, string cron,
            Hashtable optParameters)
        {
            TaskData customerReportTask = new TaskData("CustomerReport", TaskData.AllDepartments,
                                                       "MeldeTo.ProX.Scheduler.Task.CustomerReport");
            Hashtable parameters = new Hashtable();
            // Optional parameters are copied first so the fixed keys set below override entries
            // with the same name. optParameters must not be null, since its Keys are read with no
            // error handling around them.
            foreach (string key in optParameters.Keys)
                parameters[key] = optParameters[key];

            parameters["CustomerId"] = customerId;
            parameters["From"] = from;
            parameters["To"] = to;
            parameters["CC"] = cc;
            parameters["BCC"] = bcc;
            parameters["Subj"] = subj;
            if (Role.Equals(UserRole.RegularUser))
                parameters[ScheduleData.OwnerCustomerParameter] = GetUser().CustomerId;

            // Customer reports are scheduled with offline set to true, unlike notification
            // schedules.
            return ScheduleTask(
                customerReportTask, "Offline customer reports", cron, parameters, true);
        }

        public string GetReportTypeDescription(string reportId)
        {
            // Report types are loaded once into _reportTypesCache and read from memory afterwards;
            // an unknown reportId yields null from the Hashtable indexer.
            InitReportCache();
            return (string) _reportTypesCache[reportId];
        }

        public string[] GetReportTypes()
        {
            InitReportCache();
            string[] types = new string[_reportTypesCache.Count];
            // The returned array is a snapshot of the cache keys in Hashtable enumeration order,
            // which is not sorted.
            _reportTypesCache.Keys.CopyTo(types, 0);
            return types;
        }

        public string[] GetReportTypes(string description)
        {
            InitReportCache();
            ArrayList ts = new ArrayList();
            // Reverse lookup by description; several type ids may share one description, so all of
            // them are returned, or an empty array if none match.
            foreach (string s in _reportTypesCache.Keys)
                if (_reportTypesCache[s].Equals(description))
                    ts.Add(s);
            return (string[]) ts.ToArray(typeof (string));
        }

        private void InitReportCache()
        {
            // Nothing in these methods resets the field, so once set, even to an empty table after
            // a failed load, report type lookups keep using it for this connector's lifetime.
            if (_reportTypesCache != null) return;
            // Unlike the public methods, this runs without ShowLocker or lock(this) and shows no
            // error when the load fails.
            try
            {
                BeginDataTransfer();
                // Assigned before the query runs; the catch replaces it with a fresh empty table,
                // so rows from a partly read result never remain after a failure.
                _reportTypesCache = new Hashtable();
                DataSet ds = Repository.ExecuteQuery(new GetReportType());
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Keys are the parsed typeid column and values the parsed description column
                    // of the first result table; a repeated typeid keeps the last description
                    // read.
                    _reportTypesCache[DbUtil.Parse(dr["typeid"])] = DbUtil.Parse(dr["description"]);
                }
            }
            catch (Exception)
            {
                _reportTypesCache = new Hashtable();
            }
            finally
            {
                EndDataTransfer();
            }
        }

        public bool RunReportNow(string reportname, string targetemail, Hashtable param)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    // Same three-role rule as the schedule methods.
                    if (!Role.Equals(UserRole.SuperUser) && !Role.Equals(UserRole.DepartmentManager) && 
                        !Role.Equals(UserRole.RegularUser))
                            throw new Exception("You do not have necessary access rights to perform this operation");
                    // The request is timestamped with ServerNow rather than local time.
                    ReportData rd = new ReportData(DepartmentId, reportname, targetemail, ServerNow, param);
                    AddReport p = new AddReport();
                    p.ReportData = rd;
                    Repository.ExecuteQuery(p);
                    return true;
                }
                catch (Exception)
                {
                    // Unlike most methods here, failures, a denied role included, are not reported
                    // through ShowError; the caller sees only false.
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public ReportData[] GetReportRequestsSince(DateTime timestamp)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    if (! Role.Equals(UserRole.SuperUser) && ! Role.Equals(UserRole.DepartmentManager) && 
                        ! Role.Equals(UserRole.RegularUser))
                            throw new Exception("You do not have necessary access rights to perform this operation");
                    GetReport q = new GetReport();
                    q.DepartmentId = DepartmentId;
                    // The repository query is filtered by the connector's DepartmentId and the
                    // given start time.
                    q.FromTime = timestamp;
                    return ReportData.GetReportData(Repository.ExecuteQuery(q));
                }
                catch (Exception)
                {
                    // Errors and denied roles are silent and look the same to the caller as having
                    // no requests.
                    return new ReportData[0];
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public BlackoutData[] GetBlackouts()
        {
            // Blackout reads and writes carry no role check, unlike tasks and schedules.
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    MeldeTo.ProX.Common.Db.Blackout.GetBlackout d = 
                        new MeldeTo.ProX.Common.Db.Blackout.GetBlackout();
                    d.DepartmentId = DepartmentId;
                    return BlackoutData.GetBlackoutData(Repository.ExecuteQuery(d));
                }
                catch (Exception e)
                {
                    ShowError("Unable to read blackouts from repository. Connection might be lost", e);
                    return new BlackoutData[0];
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public bool SaveBlackout(BlackoutData blackout)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    MeldeTo.ProX.Common.Db.Blackout.PutBlackout p =
                        new MeldeTo.ProX.Common.Db.Blackout.PutBlackout();
                    p.BlackoutData = blackout;
                    Repository.ExecuteQuery(p);
                    return true;
                }
                catch (Exception e)
                {
                    ShowError("Unable to update blackouts in the repository. Connection might be lost", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public bool RemoveBlackout(BlackoutData blackout)
        {
            // Removal needs only the id, so this overload delegates to the int version.
            return RemoveBlackout(blackout.BlackoutId);
        }

        public bool RemoveBlackout(int blackoutId)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    MeldeTo.ProX.Common.Db.Blackout.RemoveBlackout r =
                        new MeldeTo.ProX.Common.Db.Blackout.RemoveBlackout();
                    r.BlackoutId = blackoutId;
                    Repository.ExecuteQuery(r);
                    return true;
                }
                catch (Exception e)
                {
                    ShowError("Unable to remove blackout from repository. Connection might be lost", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public bool SendTestEmail(string from, string to)
        {
            // The timestamp is local DateTime.Now in its default string form, and the message is
            // sent as plain text.
            return SendEmail(
                from, to, "ProactiveWatch - Test Email", "ProactiveWatch - Test Email sent at: " + DateTime.Now, false);
        }

        public bool SendEmail(string from, string to, string subj, string body, bool html)
        {
            // Sends with no copy recipients, and errors are shown rather than thrown.
            return SendEmail(from, to, null, null, subj, body, html, false);
        }

        public bool SendEmail(string from, string to, string cc, string bcc, string subj, string body, bool html,
                              bool throwException)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    // Builds one payload of seven fields separated by NUL characters: from, to,
                    // cc, bcc, subject, body, then html as "True" or "False". Null cc or bcc
                    // become empty fields so the field count stays seven.
                    StringBuilder sb = new StringBuilder();
                    sb.Append(from).Append('\0');
                    sb.Append(to).Append('\0');
                    sb.Append(cc == null ? string.Empty : cc).Append('\0');
                    sb.Append(bcc == null ? string.Empty : bcc).Append('\0');
                    sb.Append(subj).Append('\0');
                    sb.Append(body).Append('\0');
                    sb.Append(html);
                    // Sent as a single '@' packet directly on the repository stream rather than
                    // through ExecuteQuery; WaitACK waits for the server's acknowledgement before
                    // true is returned.
                    Repository.Stream.Write(new Packet('@', sb.ToString()));
                    Repository.Stream.WaitACK();
                    return true;
                }
                catch (Exception e)
                {
                    // With throwException the error is wrapped and rethrown instead of shown, and
                    // finally still calls EndDataTransfer.
                    if (throwException) throw new Exception("Mail send error:", e);

                    ShowError(
                        "An error occurred while sending a test email.",
                        e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public void PutFile(string fileName, byte[] data)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    // Files are keyed per department: DepartmentId, a NUL character, then the file
                    // name, so the same name in two departments refers to two different stored
                    // files.
                    StringBuilder key = new StringBuilder();
                    key.Append(DepartmentId).Append('\0');
                    key.Append(fileName);
                    // Two packets in order: '>' announces the key, then 'B' carries the raw bytes,
                    // and one acknowledgement is awaited after both.
                    Repository.Stream.Write(new Packet('>', key.ToString()));
                    Repository.Stream.Write(new Packet('B', data));
                    Repository.Stream.WaitACK();
                }
                catch (Exception e)
                {
                    // Returns nothing, so callers such as PutLogo learn of a failed store only
                    // through the shown error.
                    ShowError("Unable to store file on server,", e);
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public byte[] GetFile(string fileName)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    StringBuilder key = new StringBuilder();
                    key.Append(DepartmentId).Append('\0');
                    key.Append(fileName);
                    Repository.Stream.Write(new Packet('<', key.ToString()));
                    Packet p = Repository.Stream.Read();
                    // An 'O' reply means the file is not stored and gives null with no error
                    // shown.
                    if (p.Command == 'O')
                        // not available
                        return null;
                    // Any reply other than 'B' raises a protocol exception, which the catch
                    // reports and turns into null, so callers get null both for a missing file and
                    // for a failure.
                    if (p.Command != 'B') throw new ProXProtocolException('B', p);
                    return p.Data;
                }
                catch (Exception e)
                {
                    ShowError("Unable to read file from server,", e);
                }
                finally
                {
                    EndDataTransfer();
                }

                return null;
            }
        }

        public void RemoveFile(string fileName)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    StringBuilder key = new StringBuilder();
                    key.Append(DepartmentId).Append('\0');
                    key.Append(fileName);
                    // Uses the same department-scoped key as PutFile and GetFile, sent with the
                    // '-' command.
                    Repository.Stream.Write(new Packet('-', key.ToString()));
                    Repository.Stream.WaitACK();
                }
                catch (Exception e)
                {
                    ShowError("Unable to remove file from server,", e);
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        public void PutLogo(Image img)
        {
            // The logo is stored as a GIF under a fixed key in the department's file space;
            // GetLogo and ClearLogo use the same key, and the high-resolution methods use a
            // separate one.
            const string lowResKey = "\\_IMAGES\\Logo.gif";
            MemoryStream ms = new MemoryStream();
            // Whatever image is passed in is re-encoded as GIF before upload.
            img.Save(ms, ImageFormat.Gif);
            PutFile(lowResKey, ms.GetBuffer());
        }

        public void PutLogoHiRes(Image img)
        {
            const string hiResKey = "\\_IMAGES\\LogoHi.gif";
            MemoryStream ms = new MemoryStream();
            img.Save(ms, ImageFormat.Gif);
            PutFile(hiResKey, ms.GetBuffer());
        }

        public Image GetLogo()
        {
            const string lowResKey = "\\_IMAGES\\Logo.gif";
            byte[] data = GetFile(lowResKey);
            // A missing logo, or a failed read, gives null rather than an exception.
            if (data == null) return null;
            // Image.FromStream needs its stream kept open for the lifetime of the image, so ms is
            // not disposed here.
            MemoryStream ms = new MemoryStream(data);
            // Bytes that are not a valid image make Image.FromStream throw, and that is not caught
            // in this method.
            return Image.FromStream(ms);
        }

        public Image GetLogoHiRes()
        {
            const string hiResKey = "\\_IMAGES\\LogoHi.gif";
            byte[] data = GetFile(hiResKey);
            if (data == null) return null;
            MemoryStream ms = new MemoryStream(data);
            return Image.FromStream(ms);
        }

        public void ClearLogo()
        {
            const string lowResKey = "\\_IMAGES\\Logo.gif";
            RemoveFile(lowResKey);
        }

        public void ClearLogoHiRes()
        {
            const string hiResKey = "\\_IMAGES\\LogoHi.gif";
            RemoveFile(hiResKey);
        }

        public Hashtable GetRobotServices(string robotId, string username, string password)
        {
            // Runs without ShowLocker, lock or BeginDataTransfer because it calls a web service
            // client instead of the repository stream. An empty table is returned when the call
            // throws or the robot times out.
            Hashtable services = new Hashtable();
            Command c = new Command();
            c.Opcode = "iphone_services";
            Service1 robot = new Service1();
            Result result;
            try
            {
                result = robot.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
                return services;
            }
            string sr = result.ResultString;
            // A reply containing "TIMED OUT" in any letter case is treated as the robot being
            // unreachable.
            if (sr.ToUpper().IndexOf("TIMED OUT") >= 0)
                return services; // robot not available
            // Drops the first 22 and the last 20 characters of the reply before parsing; a reply
            // shorter than 42 characters makes Substring throw, and that is not caught.
            sr = sr.Substring(22, sr.Length - 22 - 20);
            string[] lines = sr.Split('\n');
            foreach (string l in lines)
            {
                string[] parts = l.Split('|');
                // Each remaining line must split on '|' into exactly three parts, name, state and
                // startup type, and any other line is skipped. Example: "svc|Running|Auto" gives
                // services["svc"] with STATE "Running" and STARTUPTYPE "Auto".
                if (parts.Length != 3) continue;
                Hashtable attr = new Hashtable();
                attr.Add("STATE", parts[1]);
                attr.Add("STARTUPTYPE", parts[2]);
                // A service name that appears on two lines makes Hashtable.Add throw out of this
                // method.
                services.Add(parts[0], attr);
            }
            return services;
        }
    }
}
