/*
 * Sends remote commands to a robot over the melbetoService web service and reads repository data
 * about component updates, Windows update patches and report delivery. The robot methods each
 * build a Command with an opcode and name/value parameters, then send it with
 * insertCommandWithCredentials. Readers parse the pipe-delimited, newline-separated text reply
 * into Hashtables. Every repository method calls ShowLocker, takes lock(this), and pairs
 * BeginDataTransfer with EndDataTransfer in a finally block. Failures go to ShowError and the
 * method returns null, an empty array or false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Patch;
using MeldeTo.ProX.Common.Db.Report;

namespace MeldeTo.ProX.Common.Db
{

    public abstract partial class DbConnector : IDisposable
    {
        /// <summary>
        /// Returns the robot's processes as a Hashtable keyed by the second field of each reply
        /// row. Each value is an inner Hashtable with NAME, OWNER, CPU and MEM. An unreachable
        /// robot, a timeout or a too-short reply gives an empty table, not an exception.
        /// </summary>
        public Hashtable GetRobotProcesses(
            string robotId,
            string username,
            string password)
        {
            // Created before the call so that every early return hands back the same empty table.
            Hashtable processes = new Hashtable();

            // The opcode string is the only thing that selects which report the robot sends back.
            // The rows parsed below depend on the reply to this exact opcode.
            melbetoService.Command c = new MeldeTo.ProX.Common.melbetoService.Command();
            c.Opcode = "iphone_procs";

            // A new service proxy is built per call, so robot calls share no connection state with
            // each other or with the repository methods.
            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                // Any exception from the web call is swallowed and the caller only sees an empty
                // result.
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
                return processes;
            }

            string resultString = result.ResultString;

            // The case-insensitive check means a reply containing "timed out" in any casing is
            // treated as no data.
            if (resultString.ToUpper().IndexOf("TIMED OUT") >= 0)
            {
                return processes;
            }

            // The substring below removes 36 characters in total, so a shorter reply would make
            // Substring throw. Such replies are treated as empty.
            if (resultString.Length < 36)
            {
                return processes;
            }

            // Strip out the header and footer
            resultString = resultString.Substring(19, resultString.Length - 36);

            // Splitting only on '\n' leaves any '\r' on the last field of a row, so the MEM value
            // may carry it.
            string[] rows = resultString.Split(new char[] { '\n' });
            foreach (string row in rows)
            {
                string[] fields = row.Split(new char[] { '|' });
                // Rows with any other field count are skipped silently, including blank lines and
                // header text left after the trim.
                if (fields.Length == 5)
                {
                    Hashtable procInfo = new Hashtable();
                    procInfo.Add("NAME", fields[0]);
                    procInfo.Add("OWNER", fields[2]);
                    procInfo.Add("CPU", fields[3]);
                    procInfo.Add("MEM", fields[4]);
                    
                    // The second field is the key. Two rows with the same key make Hashtable.Add
                    // throw ArgumentException, and nothing in this method catches it.
                    processes.Add(fields[1], procInfo);
                }
            }
            return processes;
        }


        /// <summary>
        /// Sends a kill request for one process id. The caller gets no result: failures and
        /// timeouts both end the method quietly.
        /// </summary>
        public void KillRobotProcess(
            string robotId,
            string username,
            string password,
            string pid)
        {
            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "Process Kill PID";
            // The parameter name "PID" is what the robot side reads. The value is passed through
            // as the caller's string, with no check that it is numeric.
            c.Parameters = new melbetoService.NV[1]
            {
                new melbetoService.NV() { N="PID", V=pid, O=new object() }
            };

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
                return;
            }

            string resultString = result.ResultString;

            // On timeout the method returns early. It would reach the end of the method either
            // way, so the caller cannot tell the two cases apart.
            if (resultString.ToUpper().IndexOf("TIMED OUT") >= 0)
            {
                return;
            }
        }

        /// <summary>
        /// Asks the robot to reset a user session by its id, using the same send-and-ignore pattern
        /// as KillRobotProcess.
        /// </summary>
        public void ResetRobotUserSession(
            string robotId,
            string username,
            string password,
            string sessionId)
        {
            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "Terminal Server Reset Session";
            // The session id goes under the parameter name "Session ID", spelled as shown here.
            c.Parameters = new melbetoService.NV[1]
            {
                new melbetoService.NV() { N="Session ID", V=sessionId, O=new object() }
            };

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
                return;
            }

            string resultString = result.ResultString;

            if (resultString.ToUpper().IndexOf("TIMED OUT") >= 0)
            {
                return;
            }
        }

        /// <summary>
        /// Asks the robot to stop the named service. Any exception from the call is discarded and
        /// the reply is not inspected.
        /// </summary>
        public void StopRobotService(
            string robotId,
            string username,
            string password,
            string serviceName)
        {
            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "Service Stop";
            c.Parameters = new melbetoService.NV[1]
            {
                new melbetoService.NV() { N="Service", V=serviceName, O=new object() }
            };

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Starts the named service on the robot. It differs from StopRobotService only in the
        /// opcode, and the reply is also not inspected.
        /// </summary>
        public void StartRobotService(
            string robotId,
            string username,
            string password,
            string serviceName)
        {
            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "Service Start";
            c.Parameters = new melbetoService.NV[1]
            {
                new melbetoService.NV() { N="Service", V=serviceName, O=new object() }
            };

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Restarts the named service on the robot with the "Service Restart" opcode. Errors are
        /// ignored, as in the other service methods.
        /// </summary>
        public void RestartRobotService(
            string robotId,
            string username,
            string password, 
            string serviceName)
        {
            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "Service Restart";
            c.Parameters = new melbetoService.NV[1]
            {
                new melbetoService.NV() { N="Service", V=serviceName, O=new object() }
            };

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the robot's user sessions keyed by the first reply field. Each value holds
        /// USERNAME and STATUS, and the reply is trimmed with the same 19/36 offsets as
        /// GetRobotProcesses.
        /// </summary>
        public Hashtable GetRobotUsers(
            string robotId,
            string username,
            string password)
        {
            Hashtable users = new Hashtable();

            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "iphone_users";

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
                return users;
            }

            string resultString = result.ResultString;

            if (resultString.ToUpper().IndexOf("TIMED OUT") >= 0)
            {
                return users;
            }

            // Same length guard as in GetRobotProcesses. A reply under 36 characters cannot be
            // trimmed, so the empty table is returned.
            if (resultString.Length < 36)
            {
                return users;
            }

            // Strip out the header and footer
            resultString = resultString.Substring(19, resultString.Length - 36);
            
            string[] rows = resultString.Split(new char[] { '\n' });
            foreach (string row in rows)
            {
                string[] fields = row.Split(new char[] { '|' });
                // Only rows with exactly three pipe-separated fields count. Trailing '\r'
                // characters would stay on the STATUS value.
                if (fields.Length == 3)
                {
                    Hashtable userInfo = new Hashtable();
                    userInfo.Add("USERNAME", fields[1]);
                    userInfo.Add("STATUS", fields[2]);
                    // A repeated first field throws ArgumentException from Hashtable.Add.
                    users.Add(fields[0], userInfo);
                }
            }
            
            return users;
        }
        
        /// <summary>
        /// Parses the robot's performance reply into a Hashtable. "PVM" and "PVC" rows build an
        /// ArrayList of values in reply order, and every other name maps to a single string.
        /// </summary>
        public Hashtable GetRobotPerformance(
            string robotId,
            string username,
            string password)
        {
            Hashtable perf = new Hashtable();

            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "iphone_task_manager";

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
                return perf;
            }

            string resultString = result.ResultString;

            // The reply must contain the end marker, or nothing is parsed. A timeout text or an
            // error text fails this check and returns the empty table.
            if (resultString.IndexOf("iPhone Perf|End") < 0)
            {
                return perf;
            }
            
            // Remove the header to "iPhone Perf"            
            int endIndex = resultString.IndexOf("iPhone Perf|End") - 18;
            // A marker starting before index 18 would give a negative length, and Substring would
            // throw. That case returns empty.
            if (endIndex < 0)
            {
                return perf;
            }
            resultString = resultString.Substring(18, endIndex);

            // Each body line is expected to be a name|value pair. Lines with other field counts,
            // such as the header remnant, are ignored.
            string[] rows = resultString.Split(new char[] { '\n' });
            foreach (string row in rows)
            {
                string[] fields = row.Split(new char[] { '|' });
                if (fields.Length == 2)
                {
                    string name = fields[0];
                    string value = fields[1];
                    
                    // Repeated PVM rows append to one list, so three such rows give an ArrayList
                    // of three strings in reply order.
                    if (name == "PVM")
                    {
                        if (!perf.ContainsKey(name))
                        {
                            perf.Add(name, new ArrayList());
                        }
                        ArrayList pm = (ArrayList)perf[name];
                        pm.Add(value);
                    }
                    else if (name == "PVC")
                    {
                        if (!perf.ContainsKey(name))
                        {
                            perf.Add(name, new ArrayList());
                        }
                        ArrayList pm = (ArrayList)perf[name];
                        pm.Add(value);
                    }
                    else
                    {
                        // Names other than PVM and PVC must be unique. A second row with the same
                        // name throws ArgumentException from Hashtable.Add.
                        perf.Add(name, value);
                    }
                }
            }

            return perf;
        }
        

        /// <summary>
        /// Sends an "rc-start" command with session id, option, server address and port. All values
        /// are sent as strings, so serverport 5900 travels as "5900".
        /// </summary>
        public void StartRemoteControl(
            string robotId,
            string sid,
            string option,
            string serverip,
            int serverport,
            string username,
            string password)
        {
            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "rc-start";
            // Prefixing with "" turns a null option or serverip into an empty string, and it
            // formats the int port as text.
            c.Parameters = new melbetoService.NV[4]
            {
                new melbetoService.NV() { N="SID", V=sid, O=new object() },
                new melbetoService.NV() { N="OPTION", V=""+option },
                new melbetoService.NV() { N="SVRIP", V=""+serverip },
                new melbetoService.NV() { N="SVRPORT", V=""+serverport }
            };

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends "rc-stop" for the given session id and option. Any exception from the web call is
        /// discarded.
        /// </summary>
        public void StopRemoteControl(
            string robotId,
            string sid,
            string option,
            string username,
            string password)            
        {
            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "rc-stop";
            // As in StartRemoteControl, the option is prefixed with "" so a null option is sent as
            // an empty string.
            c.Parameters = new melbetoService.NV[2]
            {
                new melbetoService.NV() { N="SID", V=sid },
                new melbetoService.NV() { N="OPTION", V=""+option }
            };

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sends "rc-reset" with only the session id. No option or server details are included.
        /// </summary>
        public void ResetRemoteControl(
            string robotId,
            string sid,
            string username,
            string password)
        {
            melbetoService.Command c = new melbetoService.Command();
            c.Opcode = "rc-reset";
            c.Parameters = new melbetoService.NV[1]
            {
                new melbetoService.NV() { N="SID", V=sid }
            };

            melbetoService.Service1 ws = new melbetoService.Service1();
            melbetoService.Result result;

            try
            {
                result = ws.insertCommandWithCredentials(robotId, c, username, password);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Builds a ticket email: the caller's body followed by an XML block with provider
        /// credentials, the customer mapping and the comma-joined alarm ids. It sends the mail
        /// through SendEmail.
        /// </summary>
        public void SubmitAutotaskTicket(string clientid,
            string customer,
            string subject,
            string ticketBody,
            List<string> alarmIds)
        {
            // Department parameters hold the provider credentials and the per-customer mappings.
            // System parameters supply the sender address.
            Hashtable parameters = GetDepartmentParameters(false);
            Hashtable systemParameters = GetSystemParameters();
            
            // Uses the configured SmtpFrom when present, and falls back to
            // ProXiVersion.DefaultFromAddress when the key is absent.
            string smtpFrom = (string)systemParameters["SmtpFrom"];
            if (smtpFrom == null)
                smtpFrom = ProXiVersion.DefaultFromAddress;
            
            string to = "addticket@autotask.net";

            string autotaskUser = (string)parameters["AutoTaskProviderID"];
            string autotaskPwd = (string)parameters["AutoTaskProviderPwd"];
            // The mapping keys are built as "AutoTaskMap|CustomerID|" or
            // "AutoTaskMap|CustomerEmail|" plus the customer. A missing mapping yields null, which
            // concatenates below as an empty attribute value.
            string autotaskCustomerId = (string)parameters["AutoTaskMap|CustomerID|" + customer];
            string autotaskCustomerEmail = (string)parameters["AutoTaskMap|CustomerEmail|" + customer];

            string tBody = ticketBody;

            string joinedAlarmIds = string.Empty;

            // Joins the ids with commas and no trailing separator. For ids "7" and "9" the result
            // is "7,9"; an empty list gives an empty string.
            foreach (string alarmId in alarmIds)
            {
                if (joinedAlarmIds != string.Empty)
                {
                    joinedAlarmIds += ",";
                }

                joinedAlarmIds += alarmId;
            }

            StringBuilder customXml = new StringBuilder("");
            // Values are inserted into the attribute text exactly as stored, without any XML
            // escaping.
            customXml.Append("<Autotask><ID name=\"" + autotaskUser + "\"/><PW name=\"" + autotaskPwd + "\"/><Customer name=\"" + autotaskCustomerId + "\"/><Email name=\"" + autotaskCustomerEmail + "\"/>");
            customXml.Append("<AlertID source=\"Proactive\" name=\"" + joinedAlarmIds + "\"/>");
            customXml.Append("</Autotask>");

            tBody += customXml.ToString();

            // The final argument false is passed straight to SendEmail.
            SendEmail(smtpFrom, to, subject, tBody, false);
        }

        /// <summary>
        /// Kept for older callers. It forwards to GetComponentUpdates with
        /// AddPatch.AgentComponentId.
        /// </summary>
        [System.Obsolete("Use GetComponentUpdates(string) instead.")]
        public UpdateData[] GetAgentUpdates()
        {
            return GetComponentUpdates(MeldeTo.ProX.Common.Db.Patch.AddPatch.AgentComponentId);
        }

        /// <summary>
        /// Loads the update records for a component in this department and matches each one to the
        /// stored patch with the same OS and type. It sets UpdateAvailable when that patch has a
        /// later FileId. On any failure it returns an empty array.
        /// </summary>
        public UpdateData[] GetComponentUpdates(string componentId)
        {
            // ShowLocker runs before the lock is taken. The lock on this serializes repository
            // access with the other methods of this class that lock the same way.
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();

                    GetAgentUpdate gau = new GetAgentUpdate();
                    gau.ComponentId = componentId;
                    gau.DepartmentId = DepartmentId;

                    // Update rows come from the department-scoped query. The patch query below is
                    // scoped only by component.
                    UpdateData[] updates = UpdateData.GetUpdateData(Repository.ExecuteQuery(gau));

                    GetPatch gp = new GetPatch();
                    gp.ComponentId = componentId;
                    PatchData[] patches = PatchData.GetPatchData(Repository.ExecuteQuery(gp));

                    // The table is presized to the patch count for the OS/type lookup that
                    // follows.
                    Hashtable patchHash = new Hashtable(patches.Length);
                    for (int i = 0; i < patches.Length; i++)
                    {
                        // The NUL separator keeps composite keys distinct: "ab"+"c" and "a"+"bc"
                        // become different keys. Two patches with the same OS and type make Add
                        // throw, and the catch then returns an empty array.
                        String key = patches[i].ComponentOs + "\x00" + patches[i].ComponentType;
                        patchHash.Add(key, patches[i]);
                    }

                    for (int i = 0; i < updates.Length; i++)
                    {
                        String key = updates[i].ComponentOs + "\x00" + updates[i].ComponentType;
                        PatchData patch = (PatchData)patchHash[key];

                        // Updates with no matching patch keep whatever UpdateAvailable value
                        // GetUpdateData gave them.
                        if (patch == null)
                        {
                            continue;
                        }
                        // FileId values are compared numerically when both parse as numbers, and
                        // as strings otherwise. An update is flagged only when the stored patch
                        // sorts strictly after its own file.
                        long patchFileId, updateFileId;
                        // For FileIds "10" and "9", the numeric path gives 10 > 9, so an update is
                        // flagged. A plain string CompareTo would put "10" before "9" and miss it.
                        if (long.TryParse(patch.FileId, out patchFileId) && long.TryParse(updates[i].FileId, out updateFileId))
                            updates[i].UpdateAvailable = (patchFileId > updateFileId);
                        else
                            updates[i].UpdateAvailable = (patch.FileId.CompareTo(updates[i].FileId) > 0);
                    }

                    return updates;
                }
                catch (Exception e)
                {
                    ShowError("Unable to read update information from repository. Connection might be lost", e);
                    // Callers get an empty array rather than null on failure, so they can loop
                    // over the result without a null check.
                    return new UpdateData[0];
                }
                finally
                {
                    // Runs on success and on failure, so every BeginDataTransfer is matched.
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Reads Windows update patches for one patch guid within a department and customer. It
        /// returns null if the query fails.
        /// </summary>
        public List<WindowsUpdatePatchData> GetWindowsUpdatePatchesByGuid( string department, string customer, string guid )
        {
            ShowLocker();
            lock( this )
            {
                try {
                    BeginDataTransfer();
                    GetWindowsUpdatePatches getPatches = new GetWindowsUpdatePatches();

                    // Null customer and guid are sent as empty strings. The department is passed
                    // through unchanged.
                    if (customer == null)
                    {
                        customer = String.Empty;
                    }

                    if (guid == null)
                    {
                        guid = String.Empty;
                    }

                    getPatches.DepartmentId = department;
                    getPatches.CustomerId = customer;
                    getPatches.Guid = guid;
                    // StatusType.NotSpecified is the status sent with this guid lookup.
                    getPatches.Status = StatusType.NotSpecified;

                    List<WindowsUpdatePatchData> patches = WindowsUpdateData.GetUpdateData(Repository.ExecuteQuery(getPatches));

                    return patches;
                }
                catch( Exception e )
                {
                    ShowError( "Unable to get list of windows update patches. Connection might be lost", e );
                    // Unlike the component methods, these list readers return null on error, so
                    // callers must check for it.
                    return null;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Reads patches for a department, customer and client, filtered by status. A null customer
        /// or client id is sent as an empty string, and the guid is always empty here.
        /// </summary>
        public List<WindowsUpdatePatchData> GetWindowsUpdatePatches( string department, string customer, string clientId, StatusType status, Boolean getRequired )
        {
            ShowLocker();
            lock( this )
            {
                try
                {
                    BeginDataTransfer();
                    GetWindowsUpdatePatches getPatches = new GetWindowsUpdatePatches();

                    if (customer == null)
                    {
                        customer = String.Empty;
                    }

                    if (clientId == null)
                    {
                        clientId = String.Empty;
                    }

                    getPatches.DepartmentId = department;
                    getPatches.CustomerId = customer;
                    getPatches.ClientId = clientId;
                    getPatches.Status = status;
                    getPatches.Guid = String.Empty;

                    // GetRequired is only assigned when true. When false, the query object keeps
                    // its own default.
                    if (getRequired)
                    {
                        getPatches.GetRequired = getRequired;
                    }

                    List<WindowsUpdatePatchData> patches = WindowsUpdateData.GetUpdateData(Repository.ExecuteQuery(getPatches));

                    return patches;
                }
                catch( Exception e )
                {
                    ShowError( "Unable to get list of windows update patches. Connection might be lost", e );
                    return null;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Returns per-patch summary rows for the given scope, parsed by
        /// WindowsUpdateData.GetUpdateSummaryData. It returns null on failure.
        /// </summary>
        public List<WindowsUpdatePatchSummaryData> GetWindowsUpdatePatchesSummary( string department, string customer, string clientId )
        {
            ShowLocker();
            lock( this )
            {
                try
                {
                    BeginDataTransfer();
                    GetWindowsUpdatePatchesSummary getPatches = new GetWindowsUpdatePatchesSummary();

                    if (customer == null)
                    {
                        customer = String.Empty;
                    }

                    if ( clientId == null )
                    {
                        clientId = String.Empty;
                    }

                    getPatches.DepartmentId = department;
                    getPatches.CustomerId = customer;
                    getPatches.ClientId = clientId;

                    List<WindowsUpdatePatchSummaryData> patchSummary = WindowsUpdateData.GetUpdateSummaryData( Repository.ExecuteQuery( getPatches ) );

                    return patchSummary;
                }
                catch( Exception e )
                {
                    ShowError( "Unable to get list of windows update patches. Connection might be lost", e );
                    return null;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Writes a new status for the patches matched by department, customer, client and guid.
        /// Null strings other than department are sent as empty.
        /// </summary>
        public void UpdateWindowsUpdatePatchStatus( string department, string customer, string clientId, String guid, StatusType status)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    UpdateWindowsUpdatePatches updatePatches = new UpdateWindowsUpdatePatches();

                    if (customer == null)
                    {
                        customer = String.Empty;
                    }

                    if (clientId == null)
                    {
                        clientId = String.Empty;
                    }
                
                    if (guid == null)
                    {
                        guid = String.Empty;
                    }
                
                    updatePatches.DepartmentId = department;
                    updatePatches.CustomerId = customer;
                    updatePatches.ClientId = clientId;
                    updatePatches.Guid = guid;
                    updatePatches.Status = status;

                    // The query result is not read. Success is only the absence of an exception,
                    // and failures are reported solely through ShowError.
                    Repository.ExecuteQuery(updatePatches);
                }
                catch (Exception e)
                {
                    ShowError("Unable to update status of windows update patches. Connection might be lost", e);
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Saves whether a report type is delivered for a department and customer, and to which
        /// address. A null customer or email is stored as an empty string.
        /// </summary>
        public void SetReportDelivery(string reportType, string department, string customer, bool enabled, string emailAddress)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    SetReportDelivery setReportDelivery = new SetReportDelivery();

                    if (customer == null)
                    {
                        customer = String.Empty;
                    }

                    if (emailAddress == null)
                    {
                        emailAddress = String.Empty;
                    }

                    setReportDelivery.DepartmentId = department;
                    setReportDelivery.CustomerId = customer;
                    setReportDelivery.ReportType = reportType;
                    setReportDelivery.Enabled = enabled;
                    setReportDelivery.Email = emailAddress;

                    // Report delivery goes through ExecuteReportingQuery, not the ExecuteQuery
                    // used for patch and update data.
                    Repository.ExecuteReportingQuery(setReportDelivery);
                }
                catch (Exception e)
                {
                    ShowError("Unable to update status of report delivery. Connection might be lost", e);
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Reads report delivery settings filtered by type, department and customer. Null arguments
        /// are sent as empty strings, and null is returned if the query fails.
        /// </summary>
        public List<ReportDeliveryData> GetReportDelivery(string reportType, string department, string customer)
        {
            ShowLocker();
            
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    GetReportDelivery getReportDelivery = new GetReportDelivery();

                    // Unlike SetReportDelivery, this reader also normalizes a null department.
                    if (department == null)
                    {
                        department = String.Empty;
                    }

                    if (customer == null)
                    {
                        customer = String.Empty;
                    }

                    if (reportType == null)
                    {
                        reportType = String.Empty;
                    }

                    getReportDelivery.DepartmentId = department;
                    getReportDelivery.CustomerId = customer;
                    getReportDelivery.ReportType = reportType;

                    List<ReportDeliveryData> reportDelivery = ReportDeliveryData.GetReportDeliveryData(Repository.ExecuteReportingQuery(getReportDelivery));

                    return reportDelivery;
                }
                catch (Exception e)
                {
                    ShowError("Unable to update status of report delivery. Connection might be lost", e);
                    return null;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Stores a report delivery name through the reporting query path. The name is passed
        /// through without null normalization.
        /// </summary>
        public void SetReportDeliveryName(string name)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    SetReportDeliveryName setReportDeliveryName = new SetReportDeliveryName();

                    setReportDeliveryName.Name = name;

                    Repository.ExecuteReportingQuery(setReportDeliveryName);
                }
                catch (Exception e)
                {
                    ShowError("Unable to update status of report delivery. Connection might be lost", e);
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Lists the stored report delivery names, parsed by
        /// ReportDeliveryData.GetReportDeliveryNamesData. It returns null on failure.
        /// </summary>
        public List<string> GetReportDeliveryNames()
        {
            ShowLocker();

            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    GetReportDeliveryNames getReportDeliveryNames = new GetReportDeliveryNames();

                    List<string> reportDeliveryNames = ReportDeliveryData.GetReportDeliveryNamesData(Repository.ExecuteReportingQuery(getReportDeliveryNames));
                    
                    return reportDeliveryNames;
                }
                catch (Exception e)
                {
                    ShowError("Unable to update status of report delivery. Connection might be lost", e);
                    return null;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }
        
        /// <summary>
        /// Persists one update record, for example after its UpdateAvailable flag or schedule was
        /// changed. It returns true on success and false after reporting the error.
        /// </summary>
        public bool SaveComponentUpdate(UpdateData update)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();
                    UpdateAgentUpdate q = new UpdateAgentUpdate();
                    q.UpdateData = update;
                    Repository.ExecuteQuery(q);
                    return true;
                }
                catch (Exception e)
                {
                    ShowError("Unable to schedule agent update. Connection might be lost", e);
                    return false;
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        /// <summary>
        /// Kept for older callers. It forwards to GetComponentPatches with
        /// AddPatch.AgentComponentId.
        /// </summary>
        [System.Obsolete("Use GetComponentPatches(string) instead.")]
        public PatchData[] GetAgentPatches()
        {
            return GetComponentPatches(MeldeTo.ProX.Common.Db.Patch.AddPatch.AgentComponentId);
        }

        /// <summary>
        /// Returns the stored patches, or an empty array if the read fails.
        /// </summary>
        public PatchData[] GetComponentPatches(string componentId)
        {
            ShowLocker();
            lock (this)
            {
                try
                {
                    BeginDataTransfer();

                    GetPatch getPatch = new GetPatch();
                    // A null componentId leaves ComponentId at the query's default instead of
                    // setting it to null.
                    if (componentId != null) getPatch.ComponentId = componentId;

                    return PatchData.GetPatchData(Repository.ExecuteQuery(getPatch));
                }
                catch (Exception e)
                {
                    ShowError("Unable to read patch data from repository. Connection might be lost", e);
                    return new PatchData[0];
                }
                finally
                {
                    EndDataTransfer();
                }
            }
        }

        
        /// <summary>
        /// Loads the extension column cache only if it is not loaded yet.
        /// </summary>
        private void InitExtensionColumnCache()
        {
            InitExtensionColumnCache(false);
        }
        /// <summary>
        /// With force set, it reloads even when a cache exists. Unlike the public readers, it
        /// queries _repository directly, without BeginDataTransfer/EndDataTransfer.
        /// </summary>
        private void InitExtensionColumnCache(bool force)
        {
            ShowLocker();
            lock (this)
            {
                // Without force, a cache that is already loaded is kept, even an empty one left by
                // an earlier failure.
                if (force || _extColumnsCache == null)
                {
                    try
                    {
                        MeldeTo.ProX.Common.Db.Extension.GetColumn q = new MeldeTo.ProX.Common.Db.Extension.GetColumn();
                        q.DepartmentId = DepartmentId;
                        _extColumnsCache = Data.Extension.ColumnData.GetColumnData(_repository.ExecuteQuery(q));
                    }
                    catch (Exception)
                    {
                        // On failure an existing cache is kept. If there was none, an empty array
                        // is set, so callers never see null after this method runs.
                        if (_extColumnsCache == null)
                            _extColumnsCache = new MeldeTo.ProX.Common.Data.Extension.ColumnData[0];
                    }
                }
            }
        }

        /// <summary>
        /// Clears both the extension column cache and the mapping cache, so the next
        /// InitExtensionColumnCache call queries the repository again.
        /// </summary>
        private void FlushExtensionColumnCache()
        {
            ShowLocker();
            lock (this)
            {
                _extColumnsCache = null;
                _mappingCache = null;
            }
        }
    }
}
