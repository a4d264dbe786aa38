/*
 * Keeps one client for a ticketing web service, with in-memory tables of its accounts, resources,
 * contacts, tickets and pick-list labels, and answers lookups, filters and WinForms list and grid
 * views from those tables. Connect must run before any method that talks to the service, because
 * it creates the proxy that every query, create and update goes through. LoadCache then fills
 * accounts, resources, tickets, allocation codes and pick lists in that order; contacts and roles
 * load only through their own methods. Each ticket load is compared with the previous one, and new
 * or changed tickets are recorded in a modification table. The update methods change the passed
 * Ticket object in place and then send that same object.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MeldeTo.ProX.ProXiViewer.net.autotask.webservices;
using System.Net;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Security;

namespace MeldeTo.ProX.ProXiViewer
{
    /// <summary>
    /// All caches are instance fields, so code that goes through GetInstance shares one set of
    /// tables, while an instance made with the public constructor starts with empty ones.
    /// </summary>
    public class ATHelper
    {
        /// <summary>
        /// Set on the first GetInstance call and then returned by every later call.
        /// </summary>
        private static ATHelper _instance;
        /// <summary>
        /// Stays null until Connect runs, so any load, query, create or update called before
        /// Connect throws a NullReferenceException.
        /// </summary>
        private ATWS myservice;
        public static string VIEWMODE = "Viewing";
        public static string EDITMODE = "Working";

        /// <summary>
        /// The login name also identifies the current resource: LoadResources compares it with each
        /// resource's e-mail to find _myUserID.
        /// </summary>
        private string _user;
        private string _pwd;

        /// <summary>
        /// Stays 0 until LoadResources finds a resource whose e-mail equals the login name;
        /// AddTimeEntry books every time entry to this id.
        /// </summary>
        private long _myUserID = 0;

        /// <summary>
        /// Keys are account ids as boxed longs and values are whole Account entities, so lookups
        /// need a long key; a boxed int or a string with the same digits does not match.
        /// </summary>
        private Hashtable _accountLookup = new Hashtable();
        /// <summary>
        /// Only read and written through IsDirty; no method in this class sets it.
        /// </summary>
        private bool _isDirty = false;
        /// <summary>
        /// Filled by LoadResources with "first last" names; the keys are longs, which is why the
        /// string overload of GetResourceByID parses its argument first.
        /// </summary>
        private Hashtable _resources = new Hashtable();
        // long == resourceID, String == resourceFullName

        private Hashtable _tickets = new Hashtable();
        // long == ticketID, Ticket == Ticket
        
        private Hashtable _contacts = new Hashtable();
        /// <summary>
        /// Maps the pick-list value to its label, both held as strings. The priority, issue type,
        /// queue, note type, publish type and time entry type tables have the same shape and are
        /// all filled by LoadStatusCache.
        /// </summary>
        private Hashtable _status = new Hashtable();
        private Hashtable _priority = new Hashtable();
        private Hashtable _issuetype = new Hashtable();
        /// <summary>
        /// Has two levels: the parent issue-type value maps to its own Hashtable of sub-issue value
        /// to label, because each sub-issue pick-list entry carries the value of its parent.
        /// </summary>
        private Hashtable _subissuetype = new Hashtable();
        private Hashtable _queue = new Hashtable();
        private Hashtable _noteTypes = new Hashtable();
        private Hashtable _publishTypes = new Hashtable();
        /// <summary>
        /// Id text to name, filled by LoadAllocationCodes during LoadCache.
        /// </summary>
        private Hashtable _allocationCodes = new Hashtable();
        /// <summary>
        /// Filled only by LoadRoles, which LoadCache does not call, so this table stays empty
        /// unless a caller loads roles itself.
        /// </summary>
        private Hashtable _timeEntryRoles = new Hashtable();
        private Hashtable _timeEntryTypes = new Hashtable();

        public string DefaultTimeEntryRoleID = null;

        /// <summary>
        /// Starts as "0" and takes the value of the Status pick-list entry labelled exactly "New"
        /// once LoadStatusCache runs. GetNewTickets compares the text of each ticket's status
        /// against it.
        /// </summary>
        private string NEW_STATUSID = "0";

        /// <summary>
        /// Written only by LoadCache as it moves through its steps, so a UI can poll GetStatusMsg
        /// while the load runs.
        /// </summary>
        private string _statusMsg = "";

        //---------------------------------------------------
        // TICKETS THAT ARE NEW OR HAVE BEEN MODIFIED
        // long == ticketID, Ticket == Ticket
        //---------------------------------------------------
        private Hashtable _ticketModList = new Hashtable();

        public static int TICKETTIMEOUT = 10;

        public ATHelper()
        {

        }

        /// <summary>
        /// Creates the instance on the first call and hands back that same object afterwards, so a
        /// Connect or LoadCache done through one caller is seen by every other caller that uses
        /// this method.
        /// </summary>
        public static ATHelper GetInstance()
        {
            if (_instance == null)
                _instance = new ATHelper();

            return _instance;
        }

        /// <summary>
        /// Only stores the credentials and builds the proxy. Nothing is sent here, so a wrong user
        /// or password shows up first on the next query.
        /// </summary>
        public void Connect(string user, string pwd)
        {
            _user = user;
            _pwd = pwd;

            // The endpoint is read from the app settings key named after the proxy class, and a
            // built-in address is used when that key is absent.
            string URL = System.Configuration.ConfigurationManager.AppSettings["MeldeTo.ProX.ProXiViewer.net.autotask.webservices.ATWS"];
            if (URL == null)
                URL = "https://webservices.autotask.net/atservices/1.4/atws.asmx";
            // The credential cache ties the user and password to this URI with the Basic scheme,
            // so the proxy offers them for requests to that endpoint.
            NetworkCredential networkCredential = new NetworkCredential(_user, _pwd);
            CredentialCache credentialCache = new CredentialCache();
            credentialCache.Add(new Uri(URL), "Basic", networkCredential);

            myservice = new ATWS();
            myservice.Credentials = credentialCache;
            myservice.Url = URL;

        }

        /// <summary>
        /// Hands out the live table rather than a copy, so changes a caller makes show up in every
        /// account lookup here.
        /// </summary>
        public Hashtable AccountLookup
        {
            get
            {
                return _accountLookup;
            }
        }

        public bool IsDirty
        {
            get { return _isDirty; }
            set { _isDirty = value; }
        }

        public Hashtable Resources
        {
            get { return _resources; }
        }

        public Hashtable StatusList
        {
            get { return _status; }
        }
        public Hashtable Priority
        {
            get { return _priority; }
        }
        public Hashtable IssueType
        {
            get { return _issuetype; }
        }
        public Hashtable SubIssueType
        {
            get { return _subissuetype; }
        }
        public Hashtable QueueList
        {
            get { return _queue; }
        }
        public Hashtable NoteTypes
        {
            get { return _noteTypes; }
        }
        public Hashtable PublishTypes
        {
            get { return _publishTypes; }
        }
        public Hashtable AllocationCodes
        {
            get { return _allocationCodes; }
        }
        public Hashtable TimeEntryRoles
        {
            get { return _timeEntryRoles; }
        }
        public Hashtable TimeEntryTypes
        {
            get { return _timeEntryTypes; }
        }
        /// <summary>
        /// Reads "0" until LoadStatusCache has found a Status entry labelled "New".
        /// </summary>
        public string NewStatusID
        {
            get { return NEW_STATUSID; }
        }



        /// <summary>
        /// Polled during LoadCache. The allocation-code and pick-list steps still show the tickets
        /// message, because no new text is set before them, and the result is empty once the load
        /// ends.
        /// </summary>
        public string GetStatusMsg()
        {
            return _statusMsg;
        }

        /// <summary>
        /// The steps run in a fixed sequence. If any step throws, the steps after it do not run and
        /// _statusMsg keeps that step's text. Resources load before tickets, so _myUserID is known
        /// by the time tickets are shown.
        /// </summary>
        public void LoadCache()
        {
            _statusMsg = "Loading Accounts...";
            LoadAccounts();
            _statusMsg = "Loading Resources...";
            LoadResources();
            _statusMsg = "Loading Tickets...";
            LoadTicketCache();
            LoadAllocationCodes();
            LoadStatusCache(); 

            _statusMsg = "";
        }

        /// <summary>
        /// Works on the priority label, not its id. The text is compared case-insensitively, so
        /// "High" gives orange and "CRITICAL" gives red; any other label gives Transparent.
        /// </summary>
        public Color GetColorByPriority(string priority)
        {
            Color c = Color.Transparent;
            if (priority.ToLower().Equals("high"))
                return Color.Orange;
            else if (priority.ToLower().Equals("critical"))
                return Color.Red;

            return c;
        }

        /// <summary>
        /// Builds the label tables from field metadata for three entity types: Ticket (status,
        /// priority, issue, sub-issue, queue), TicketNote (publish, note type) and TimeEntry
        /// (type). Entries are overwritten but never cleared, so a value that the service has
        /// dropped stays in its table.
        /// </summary>
        public void LoadStatusCache()
        {

            EntityInfo[] einfo = myservice.getEntityInfo();


            String entity = "Ticket";
            // Each entity type takes its own GetFieldInfo call, and only fields marked as pick
            // lists are read.
            Field[] fields = myservice.GetFieldInfo(entity);

            foreach (Field f in fields)
            {
                if (f.IsPickList)
                {
                    string fieldname = f.Name;
                    if (fieldname.Equals("Status"))
                    {
                        PickListValue[] pickList = f.PicklistValues;

                        foreach (PickListValue pl in pickList)
                        {
                            // Adding "" turns the value and label into strings, and a null into an
                            // empty string. This matches the "" + id keys used by GetStatusByID
                            // and the list builders. For example, value 5 is stored under the key
                            // "5".
                            _status["" + pl.Value] = "" + pl.Label;
                            // If more than one status is labelled "New", the last one in the pick
                            // list wins.
                            if (pl.Label.Equals("New"))
                                NEW_STATUSID = pl.Value;
                        }

                    }
                    else if (fieldname.Equals("Priority"))
                    {
                        PickListValue[] pickList = f.PicklistValues;

                        foreach (PickListValue pl in pickList)
                        {
                            _priority["" + pl.Value] = "" + pl.Label;
                        }

                    }
                    else if (fieldname.Equals("IssueType"))
                    {
                        PickListValue[] pickList = f.PicklistValues;

                        foreach (PickListValue pl in pickList)
                        {
                            _issuetype["" + pl.Value] = "" + pl.Label;
                        }


                    }
                    else if (fieldname.Equals("SubIssueType"))
                    {
                        PickListValue[] pickList = f.PicklistValues;

                        foreach (PickListValue pl in pickList)
                        {
                            // An entry with no parent value is grouped under the empty-string key.
                            String parentValue = "" + pl.parentValue;
                            Hashtable subhash = null;
                            if (_subissuetype.ContainsKey(parentValue))
                            {
                                subhash = (Hashtable)_subissuetype[parentValue];
                            }
                            else
                            {
                                // The first sub-issue seen for a parent creates that parent's
                                // inner table, and later entries for the same parent add to it.
                                subhash = new Hashtable();
                            }
                            subhash["" + pl.Value] = "" + pl.Label;
                            _subissuetype[parentValue] = subhash;

                        }
                    }
                    else if (fieldname.Equals("QueueID"))
                    {
                        PickListValue[] pickList = f.PicklistValues;

                        foreach (PickListValue pl in pickList)
                        {
                            _queue["" + pl.Value] = ""+pl.Label;
                        }

                    }


                }
            }

            // The note pick lists feed NoteTypes and PublishTypes, which hold the values that
            // AddNote's noteType and publish arguments take.
            entity = "TicketNote";
            fields = myservice.GetFieldInfo(entity);

            foreach (Field f in fields)
            {
                if (f.IsPickList)
                {
                    string fieldname = f.Name;
                    if (fieldname.Equals("Publish"))
                    {
                        PickListValue[] pickList = f.PicklistValues;

                        foreach (PickListValue pl in pickList)
                        {
                            _publishTypes["" + pl.Value] = "" + pl.Label;
                        }

                    }
                    else if (fieldname.Equals("NoteType"))
                    {
                        PickListValue[] pickList = f.PicklistValues;

                        foreach (PickListValue pl in pickList)
                        {
                            _noteTypes["" + pl.Value] = ""+pl.Label;
                        }
                    }
                }

            }

            // Only the Type pick list is read for time entries; roles come from LoadRoles instead.
            entity = "TimeEntry";
            fields = myservice.GetFieldInfo(entity);

            foreach (Field f in fields)
            {
                if (f.IsPickList)
                {
                    string fieldname = f.Name;
                    if (fieldname.Equals("Type"))
                    {
                        PickListValue[] pickList = f.PicklistValues;

                        foreach (PickListValue pl in pickList)
                        {
                            _timeEntryTypes["" + pl.Value] = ""+pl.Label;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Nothing in this class removes entries, so a ticket id stays listed until a caller clears
        /// the returned table.
        /// </summary>
        public Hashtable TicketModList
        {
            get { return _ticketModList; }
        }

        /// <summary>
        /// After this, the next LoadTicketCache finds no old entry for any ticket and so records
        /// every returned ticket in TicketModList.
        /// </summary>
        public void ClearTicketCache()
        {
            _tickets.Clear();
        }

        /// <summary>
        /// Replaces the ticket cache with a fresh query result and records in TicketModList each
        /// ticket that is new or whose LastActivityDate has moved since the last load.
        /// </summary>
        public void LoadTicketCache()
        {
            String query;
            // load only records that are not closed, or records created after today
            DateTime date = DateTime.Now;
            // The two conditions are joined by OR: tickets with no completion date, or tickets
            // created after the current date written as month/day/year.
            query = "<queryxml><entity>Ticket</entity>" +
                "<query> <condition> <field>CompletedDate" +
                "<expression op=\"IsNull\"></expression>" +
                "</field> </condition> <condition operator=\"OR\"> <field>CreateDate" +
                "<expression op=\"GreaterThan\">" + date.ToString("MM/dd/yyyy") + "</expression>" +
                "</field> </condition></query></queryxml>";

            ATWSResponse response = myservice.query(query);
            // The load replaces the cache, so a ticket closed since the last load leaves it.
            Hashtable tickets = new Hashtable();
            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    Ticket ticket = (Ticket)e;
                    // The old entry is read from _tickets, which keeps the last load until the
                    // new one replaces it below.
                    Ticket oldTicket = (Ticket) _tickets[ticket.id];
                    if (oldTicket == null)
                    {
                        TicketModList[ticket.id] = ticket; // this is a new ticket
                    } else if (oldTicket.LastActivityDate == null)
                    {
                        if (ticket.LastActivityDate != null)
                            TicketModList[ticket.id] = ticket;
                    } else 
                    {
                        DateTime lastActivityDate = (DateTime)oldTicket.LastActivityDate;
                        // Equals with a boxed value from the new ticket is false when the new date
                        // is null, so a cleared date also counts as a change.
                        if (!lastActivityDate.Equals(ticket.LastActivityDate))
                            TicketModList[ticket.id] = ticket;
                    }
                    // The Entity stored here is the same object as ticket, so TicketModList and
                    // the cache hold shared references.
                    tickets[ticket.id] = e;
                }
            }
            // The new table is swapped in only after every row is compared, so all the comparisons
            // above read the previous load. Tickets that GetTicket fetched into the old table drop
            // out unless this query returned them too.
            _tickets = tickets;

            Console.WriteLine("LoadTicketCache: Loaded " + _tickets.Count + " tickets");

        }

        /// <summary>
        /// The id &gt; -1 condition matches every role. Names are stored under their id text for
        /// TimeEntryRoles.
        /// </summary>
        public void LoadRoles()
        {
            String query;
            query = "<queryxml><entity>Role</entity>" +
                "<query><field>id<expression op=\"GreaterThan\">-1</expression></field></query></queryxml>";
            ATWSResponse response = myservice.query(query);
            foreach (Entity e in response.EntityResults)
            {
                Role role = (Role)e;
                _timeEntryRoles["" + role.id] = role.Name;
            }
        }

        /// <summary>
        /// Same all-rows query as LoadRoles. Entries are added or overwritten but never removed.
        /// </summary>
        public void LoadAllocationCodes()
        {
            String query;
            query = "<queryxml><entity>AllocationCode</entity>" +
                "<query><field>id<expression op=\"GreaterThan\">-1</expression></field></query></queryxml>";
            ATWSResponse response = myservice.query(query);
            foreach (Entity e in response.EntityResults)
            {
                AllocationCode ac = (AllocationCode)e;
                _allocationCodes["" + ac.id] = ac.Name;
            }
        }

        /// <summary>
        /// Fetches every resource with an id above 0 and stores "first last" under the long id; a
        /// null name part becomes empty. The e-mail match with the login name is exact and
        /// case-sensitive, and if several resources match, the last one sets _myUserID.
        /// </summary>
        public void LoadResources()
        {
            String query;
            query = "<queryxml><entity>Resource</entity>" +
                "<query><field>id<expression op=\"GreaterThan\">0</expression></field></query></queryxml>";
            ATWSResponse response = myservice.query(query);
            foreach (Entity e in response.EntityResults)
            {
                Resource r = (Resource)e;
                _resources[r.id] = ""+r.FirstName +" "+r.LastName;
                if (r.Email.ToString().Equals(_user))
                    _myUserID = r.id;
            }
        }

        /// <summary>
        /// Stores whole Account entities under their long id. Accounts missing from a later load
        /// stay in the table because it is never cleared.
        /// </summary>
        public void LoadAccounts()
        {
            String query;
            query = "<queryxml><entity>Account</entity>" +
                "<query> <condition> <field>id<expression op=\"GreaterThan\">0</expression></field> </condition></query></queryxml>";
            ATWSResponse response = myservice.query(query);

            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    Account a = (Account)e;
                    _accountLookup[a.id] = a;
                }
            }
        }

        /// <summary>
        /// Pages through contacts by id: each pass asks for ids greater than lastContactID, which
        /// is the last id returned. The loop ends only when a pass returns no rows.
        /// </summary>
        public void LoadContactCache()
        {
            // Starts at 0, so the first pass asks for every id above 0. Contacts are keyed by
            // their id text, which matches GetContact's string lookup, and LoadCache does not call
            // this method, so contact lookups return null until it has run.
            long lastContactID = 0;

            bool done = false;
            while (!done)
            {
                String query = "<queryxml><entity>Contact</entity>" +
                    "<query> <condition> <field>id<expression op=\"GreaterThan\">" + lastContactID + "</expression>" +
                    "</field> </condition></query></queryxml>";

                ATWSResponse response = myservice.query(query);

                if (response.EntityResults.Length > 0)
                {
                    foreach (Entity e in response.EntityResults)
                    {
                        Contact o = (Contact)e;
                        _contacts["" + o.id] = o;
                        // After each row, lastContactID holds the id of the last row in the
                        // response order, and the next pass asks only for ids above it.
                        lastContactID = o.id;
                    }
                    done = false;
                }
                else
                {
                    done = true;
                }
            }

            Console.WriteLine("LoadContactCache: Loaded " + _contacts.Count + " contacts");
        }


        /// <summary>
        /// Returns one text line per ticket: its create time and its first response time, or "not
        /// set". The three conditions have no operator, so all must hold: created after begin,
        /// created before firstResponseAfter, and first answered after firstResponseAfter.
        /// </summary>
        public String GetOpenTicketsByDay(DateTime begin, DateTime firstResponseAfter)
        {
            StringBuilder sb = new StringBuilder();
            String query;

            // The begin date is sent without a time, while both firstResponseAfter values include
            // hours and minutes on a 12-hour clock.
            query = "<queryxml><entity>Ticket</entity>" +
                "<query> <condition> <field>CreateDate" +
                "<expression op=\"GreaterThan\">" + begin.ToString("MM/dd/yyyy")+"</expression>" +
                "</field> </condition>" + 
                 " <condition> <field>CreateDate" +
                 "<expression op=\"LessThan\">" + firstResponseAfter.ToString("MM/dd/yyyy hh:mm ttt") + "</expression>" +
                 "</field> </condition>" + 
                " <condition> <field>FirstResponseDateTime" +
                "<expression op=\"GreaterThan\">" + firstResponseAfter.ToString("MM/dd/yyyy hh:mm ttt") + 
                "</expression>" +
                "</field> </condition>" + 
                
                
                "</query></queryxml>";

            ATWSResponse response = myservice.query(query);
            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    Ticket ticket = (Ticket)e;
                    if (ticket.FirstResponseDateTime != null)
                        sb.Append("" + ticket.CreateDate + " responded: " + ticket.FirstResponseDateTime);
                    else
                        sb.Append("" + ticket.CreateDate + " responded: not set");

                    sb.AppendLine();
                }
            }
            return sb.ToString();
        }



        /// <summary>
        /// The note is sent first, and the status update runs either way: AddNote returns quietly
        /// on an empty note and only logs its own exceptions.
        /// </summary>
        public void QuickChangeStatus(Ticket ticket, long statusID, string note, long noteType, long publish)
        {
            AddNote(ticket.id, note, noteType, publish);
            SetTicketStatus(ticket, statusID);
        }

        /// <summary>
        /// Returns null on success, or a message on failure: the first error the service reports,
        /// or the message of any exception thrown while building or sending the entry.
        /// </summary>
        public string AddTimeEntry(long ticketid, DateTime dateworked, double hoursworked, string internalnotes, double offsethours, long roleid, string summarynotes, long tasktype, DateTime startTime, DateTime endTime)
        {
            try
            {
                ATWSResponse response = new ATWSResponse();

                Entity[] addEntities = new Entity[1];

                TimeEntry timeEntry = new TimeEntry();
                timeEntry.DateWorked = dateworked;
                timeEntry.TicketID = ticketid;
                timeEntry.HoursWorked = hoursworked;
                timeEntry.InternalNotes = internalnotes;
                timeEntry.OffsetHours = offsethours;
                timeEntry.RoleID = roleid;
                timeEntry.SummaryNotes = summarynotes;
                timeEntry.Type = tasktype;

                // The billed hours are the worked hours plus the offset. For example, 2 hours with
                // an offset of -0.5 gives 1.5; 1 hour with -1 gives 0, and a total of 0 or less is
                // sent as null instead.
                timeEntry.HoursToBill = hoursworked + offsethours;
                if (hoursworked + offsethours <= 0)
                {
                    timeEntry.HoursToBill = null;
                }

                timeEntry.StartDateTime = startTime;
                timeEntry.EndDateTime = endTime;
                // The entry is booked to the resource LoadResources matched to the login name, or
                // to 0 when none matched.
                timeEntry.ResourceID = _myUserID;

                addEntities[0] = timeEntry;

                response = myservice.create(addEntities);
                Console.WriteLine("AddTimeEntry: returnCode = " + response.ReturnCode);

                // The method returns inside the first pass of the loop, so only the first reported
                // error is printed and returned.
                foreach (ATWSError err in response.Errors)
                {
                    Console.WriteLine(" * " + err.Message);
                    return err.Message;
                }
                return null;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return e.Message;
            }
        }

        /// <summary>
        /// A null or empty note returns before any request is made. Every note is sent with the
        /// title "Note Added". Failures are only written to the console, and the caller gets no
        /// result.
        /// </summary>
        public void AddNote(long ticketID, String note, long noteType, long publish)
        {
            if (string.IsNullOrEmpty(note))
                return;
            try
            {
                ATWSResponse response = new ATWSResponse();

                Entity[] addEntities = new Entity[1];

                TicketNote ticketNote = new TicketNote();
                ticketNote.Description = note;
                ticketNote.TicketID = ticketID;
                ticketNote.Publish = publish;
                ticketNote.Title = "Note Added";
                ticketNote.NoteType = noteType;
                addEntities[0] = ticketNote;

                response = myservice.create(addEntities);
                Console.WriteLine("AddNote: returnCode = " + response.ReturnCode);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// Sends the whole ticket object with its new status. Only a return code of 1 keeps the
        /// change: any other code, or an exception, puts the previous status back on the object.
        /// </summary>
        public void SetTicketStatus(Ticket ticket, long statusID)
        {
            object oldStatus = ticket.Status;
            try
            {
                ATWSResponse response = new ATWSResponse();

                Entity[] updateEntities = new Entity[1];

                // update is the same object as ticket, so the caller's Ticket, and the cached one
                // when it came from _tickets, takes the new status; it gets the old one back when
                // the service doesn't store it.
                Ticket update = ticket;
                ticket.Status = statusID;

                updateEntities[0] = update;

                response = myservice.update(updateEntities);
                Console.WriteLine("SetTicketStatus: returnCode = " + response.ReturnCode);
                if (response.ReturnCode != 1)
                    ticket.Status = oldStatus;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                ticket.Status = oldStatus;
            }
        }

        /// <summary>
        /// Sets the title and description on the caller's object before sending it. These values
        /// stay on the object whether or not the update succeeds, and failures are only printed.
        /// </summary>
        public void UpdateTitleDescription(Ticket ticket, String title, String description)
        {
            try
            {
                ATWSResponse response = new ATWSResponse();

                Entity[] updateEntities = new Entity[1];

                Ticket update = ticket;
                ticket.Title = title;
                ticket.Description = description;

                updateEntities[0] = update;

                response = myservice.update(updateEntities);
                Console.WriteLine("UpdateTitleDescription: returnCode = " + response.ReturnCode);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        /// <summary>
        /// A negative id leaves that field unchanged, and a null or non-numeric priority, issue or
        /// sub-issue string does too. For example, a resourceID of -1 keeps the assignee and 42
        /// assigns resource 42. Errors the service reports are printed, and the changed values stay
        /// on the object either way.
        /// </summary>
        public void ModifyTicket(Ticket ticket, long accountID, long contactID, long allocID, long resourceID, string priority, string issue, string subissue, long statusid, long roleid, long queueid)
        {
            try
            {
                ATWSResponse response = new ATWSResponse();

                Entity[] updateEntities = new Entity[1];

                Ticket update = ticket;

                if (!(accountID < 0))
                    ticket.AccountID = accountID;

                if (!(contactID < 0))
                    ticket.ContactID = contactID;

                if (!(allocID < 0))
                    ticket.AllocationCodeID = allocID;

                if (!(resourceID < 0))
                    ticket.AssignedResourceID = resourceID;

                // -1000 is below 0, so the check above skipped it, and this is the only path that
                // clears the assignee.
                if (resourceID == -1000)
                    ticket.AssignedResourceID = null;

                if (!(queueid < 0))
                    ticket.QueueID = queueid;

                if (!(statusid < 0))
                    ticket.Status = statusid;

                if (!(roleid < 0))
                    ticket.AssignedResourceRoleID = roleid;

                // The three pick-list arguments are value strings such as the keys of Priority or
                // IssueType. They are parsed into a long, and a failed parse leaves that field
                // unchanged.
                long longValue;
                if (priority != null)
                {
                    if (Int64.TryParse(priority, out longValue))
                        ticket.Priority = longValue;
                }
                if (issue != null)
                {
                    if (Int64.TryParse(issue, out longValue))
                        ticket.IssueType = longValue;
                }
                if (subissue != null)
                {
                    if (Int64.TryParse(subissue, out longValue))
                        ticket.SubIssueType = longValue;
                }

                updateEntities[0] = update;

                response = myservice.update(updateEntities);
                Console.WriteLine("SetTicketStatus: returnCode = " + response.ReturnCode);

                foreach (ATWSError err in response.Errors)
                {
                    Console.WriteLine(err.Message);
                }


            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        
        
        /// <summary>
        /// Builds RTF text with \b and \b0 around the labels and \line for breaks, for a rich text
        /// control. The contact comes from the contact cache, so the contact lines appear only
        /// after LoadContactCache has loaded that contact, and the phone line only when a phone is
        /// set.
        /// </summary>
        public string GetEnhancedTicketHeader(Ticket ticket)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{\\rtf1\\ansi ");
            
            sb.Append("\\b Created: \\b0 ").Append(""+ticket.CreateDate).Append("      \\b Due: \\b0 ").Append(""+ticket.DueDateTime).Append(" \\line ");

            Contact contact = GetContact(""+ticket.ContactID);
            if (contact != null)
            {
                sb.AppendLine("\\b Contact: \\b0 "+contact.FirstName+" "+ contact.LastName+" ( "+ contact.EMailAddress+" ) ");
                if (contact.Phone != null)
                    sb.AppendLine("\\b Phone: \\b0 "+ contact.Phone + " \\line ");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each "\n" becomes the RTF \line control word so the breaks show in a rich text control.
        /// A "\r" is left as it is, and a null description becomes empty text.
        /// </summary>
        public string GetEnhancedTicketDescription(Ticket ticket)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("{\\rtf1\\ansi ");
            String tmpDesc = ""+ticket.Description;
            tmpDesc = tmpDesc.Replace("\n"," \\line ");
            sb.AppendLine(tmpDesc);
            return sb.ToString();
        }

        /// <summary>
        /// A status id that is not in the table gives null, not ""; the empty string comes back
        /// only when the lookup throws. GetPriorityByID and GetQueueByID behave the same way.
        /// </summary>
        public string GetStatusByID(string id)
        {
            try
            {
                return (string) _status["" + id];
            }
            catch (System.Exception e)
            {
                return "";
            }
        }

        public string GetPriorityByID(string id)
        {
            try
            {
                return (string) _priority["" + id];
            }
            catch(System.Exception e) {
                return "";
            }
        }
        public string GetQueueByID(string id)
        {
            try
            {
                return (string)_queue["" + id];
            }
            catch (System.Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// Parses the id to a long because _resources is keyed by longs. For example, "17" finds
        /// the entry for 17L, while text that is not a number returns "".
        /// </summary>
        public string GetResourceByID(string id)
        {
            long intID = -1;
            if (long.TryParse(id, out intID))
            {
                return GetResourceByID(intID);
            }
            return "";
        }

        /// <summary>
        /// An id that is not cached returns null.
        /// </summary>
        public string GetResourceByID(long id)
        {
            return (string)_resources[id];
        }


        public string GetAcctNameByID(string id)
        {
            long intID = -1;
            if (long.TryParse(id, out intID))
            {
                return GetAcctNameByID(intID);
            }
            return "";
        }

        /// <summary>
        /// Returns "" when the account is not cached or has no name, and also when the lookup
        /// throws.
        /// </summary>
        public string GetAcctNameByID(long id)
        {
            try
            {
                if (!_accountLookup.Contains(id))
                    return "";
                if (((Account)_accountLookup[id]).AccountName == null)
                    return "";
                return (string)((Account)_accountLookup[id]).AccountName;
            }
            catch (System.Exception e)
            {
                return "";
            }
        }

        /// <summary>
        /// Returns "" when the contact is not cached; a null first or last name shows as an empty
        /// part around the space.
        /// </summary>
        public string GetContactName(string id)
        {
            Contact contact = GetContact(id);
            if (contact == null)
                return "";
            return "" + contact.FirstName + " " + contact.LastName;
        }

        public Contact GetContact(string id)
        {
            if (_contacts.ContainsKey(id))
            {
                return (Contact) _contacts[id];
            }
            return null;
        }

        /// <summary>
        /// With usecache false, or on a cache miss, the ticket is fetched by id and written into
        /// the cache, replacing any cached copy; TicketModList is not updated. Any result count
        /// other than exactly one returns null.
        /// </summary>
        public Ticket GetTicket(long ticketnumber, bool usecache)
        {
            if (_tickets.ContainsKey(ticketnumber) && usecache)
            {
                return (Ticket)_tickets[ticketnumber];
            }

        
            String query = "<queryxml><entity>Ticket</entity>" +
                "<query> <condition> <field>id" +
                "<expression op=\"Equals\">" + ticketnumber + "</expression>" +
                "</field> </condition></query></queryxml>";

            ATWSResponse response = myservice.query(query);
            if (response.EntityResults.Length == 1)
            {
                Ticket e = (Ticket)response.EntityResults[0];
                _tickets[e.id] = e;
                return e;
            }
            return null;
        }

        public long GetMyUserID() { return _myUserID; }

        /// <summary>
        /// Compares the ids as text so a long argument matches the ticket's field whatever its
        /// runtime type. An unassigned ticket gives "", which never equals a number's text.
        /// </summary>
        public List<Ticket> GetTicketsByResource(long resourceID)
        {
            List<Ticket> list = new List<Ticket>();
            foreach (Ticket ticket in _tickets.Values)
            {
                if (("" + resourceID).Equals("" + ticket.AssignedResourceID))
                    list.Add(ticket);
            }
            return list;
        }

        /// <summary>
        /// Works only on the cached tickets, so it reflects the last LoadTicketCache plus any
        /// tickets GetTicket added since.
        /// </summary>
        public List<Ticket> GetOpenTickets()
        {
            List<Ticket> list = new List<Ticket>();
            foreach (Ticket ticket in _tickets.Values)
            {
                if (ticket.CompletedDate == null)
                    list.Add(ticket);
            }
            return list;   
        }
        public List<Ticket> GetFilteredTickets(String queueID)
        {
            return GetFilteredTickets(null, null, null, null, queueID);
        }
        public List<Ticket> GetFilteredTickets(String ticketNumber, String account, String contact, String resource)
        {
            return GetFilteredTickets(ticketNumber, account, contact, resource, null);
        }
        /// <summary>
        /// All the given filters must pass, and a null or empty filter is skipped. Ticket number,
        /// account, resource and contact match as case-insensitive substrings, while the queue id
        /// must match in full. Any exception drops only that ticket: for example, an unassigned
        /// ticket fails int.Parse("") whenever a resource filter is set, and an unknown resource
        /// name is null.
        /// </summary>
        public List<Ticket> GetFilteredTickets(String ticketNumber, String account, String contact, String resource, String queueID)
        {
            List<Ticket> list = new List<Ticket>();
            foreach (Ticket ticket in _tickets.Values)
            {
                try
                {
                    if (!String.IsNullOrEmpty(ticketNumber) && !ticket.TicketNumber.ToString().ToUpper().Contains(ticketNumber.ToUpper()))
                    {
                        continue;
                    }
                    if (!String.IsNullOrEmpty(account) && !GetAcctNameByID(int.Parse("" + ticket.AccountID)).ToUpper().Contains(account.ToUpper()))
                    {
                        continue;
                    }
                    if (!String.IsNullOrEmpty(resource) && !GetResourceByID(int.Parse("" + ticket.AssignedResourceID)).ToUpper().Contains(resource.ToUpper()))
                    {
                        continue;
                    }
                    if (!String.IsNullOrEmpty(queueID) && !(""+ticket.QueueID).ToUpper().Equals(queueID.ToUpper()))
                    {
                        continue;
                    }
                    // The contact name is built only after the cheaper filters pass. A contact
                    // missing from the cache gives an empty name, which fails any non-empty
                    // contact filter.
                    Contact contactObj = GetContact("" + ticket.ContactID);
                    String contactName = "";
                    if (contactObj != null)
                        contactName = "" + contactObj.FirstName + " " + contactObj.LastName;

                    if (!String.IsNullOrEmpty(contact) && !contactName.ToUpper().Contains(contact.ToUpper()))
                    {
                        continue;
                    }
                    list.Add(ticket);
                }
                catch (System.Exception e)
                {
                }
            }
            return list;
        }

        /// <summary>
        /// Applies case-insensitive substring filters to the cached contacts, where an empty filter
        /// matches all. A contact with a null field that is being filtered throws and is silently
        /// left out, and the account filter compares against the account name, not the id.
        /// </summary>
        public List<Contact> FilterContacts(String account, String firstName, String lastName, String email)
        {
            List<Contact> list = new List<Contact>();
            foreach (Contact contact in _contacts.Values)
            {
                try
                {
                   
                    if (!String.IsNullOrEmpty(firstName) && !contact.FirstName.ToString().ToUpper().Contains(firstName.ToUpper()))
                    {
                        continue;
                    }
                    if (!String.IsNullOrEmpty(lastName) && !contact.LastName.ToString().ToUpper().Contains(lastName.ToUpper()))
                    {
                        continue;
                    }
                    if (!String.IsNullOrEmpty(email) && !contact.EMailAddress.ToString().ToUpper().Contains(email.ToUpper()))
                    {
                        continue;
                    }
                    if (!String.IsNullOrEmpty(account) && !GetAcctNameByID("" + contact.AccountID).ToUpper().Contains(account.ToUpper()))
                    {
                        continue;
                    }
                    list.Add(contact);
                }
                catch (System.Exception e)
                {
                }
            }
            return list;
        }

        /// <summary>
        /// Before LoadStatusCache has run, this matches only tickets whose status text is "0".
        /// </summary>
        public List<Ticket> GetNewTickets()
        {
            List<Ticket> list = new List<Ticket>();
            foreach (Ticket ticket in _tickets.Values)
            {
                if (NEW_STATUSID.Equals(""+ticket.Status))
                    list.Add(ticket);
            }
            return list;
        }
        /// <summary>
        /// Rebuilds the list with one group per cached account and adds each open ticket that has a
        /// create date to its account's group. BeginUpdate and EndUpdate in finally stop redraws
        /// during the build; an exception stops adding items but still ends the update.
        /// </summary>
        public void LoadTicketsByAccount(ListView listview)
        {
            try
            {
                listview.BeginUpdate();
                listview.Groups.Clear();
                listview.Items.Clear();
                Hashtable accountLookup = new Hashtable();

                // The keys are cast to long, which is the type LoadAccounts stores. Groups are
                // looked up by id text so that they match "" + ticket.AccountID.
                foreach (long acctID in _accountLookup.Keys)
                {
                    ListViewGroup group = new ListViewGroup(GetAcctNameByID("" + acctID));
                    accountLookup["" + acctID] = group;
                    listview.Groups.Add(group);
                }

                DateTime dateCreated;

                foreach (Ticket ticket in _tickets.Values)
                {
                    if (ticket.CompletedDate != null)
                    {
                        continue;
                    }
                    if (ticket.CreateDate == null)
                    {
                        continue;
                    }
                    String acctname = GetAcctNameByID("" + ticket.AccountID);

                    // A ticket whose account is not cached gets a null group, so it shows outside
                    // every account group.
                    ListViewItem item = new ListViewItem("" + QuickIssue(ticket), (ListViewGroup)accountLookup["" + ticket.AccountID]);
                    item.Tag = "" + ticket.id;
                    item.ToolTipText = "" + ticket.Title + "\n" + ticket.Description;
                    SetTicketItemColor(item, "" + ticket.Priority);

                    dateCreated = (DateTime)ticket.CreateDate;
                    dateCreated = dateCreated.Date;
                    // Blue text for tickets created today replaces the foreground colour
                    // SetTicketItemColor just set, and the background stays the same.
                    if (dateCreated.Equals(DateTime.Now.Date))
                        item.ForeColor = Color.Blue;


                    ListViewGroup g = (ListViewGroup)accountLookup["" + ticket.AccountID];
                    // The item joined the group in its constructor, so the count already includes
                    // it; the third ticket for an account gives a header of "Name [ 3 ] ".
                    if (g != null)
                        g.Header = acctname + " [ " + g.Items.Count + " ] ";
                    listview.Items.Add(item);

                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                listview.EndUpdate();
            }
        }

        /// <summary>
        /// Builds "issue-subissue" from label tables, looking the sub-issue label up in the table
        /// of the ticket's issue type. For example, issue "3" and sub-issue "7" give
        /// _issuetype["3"] + "-" + _subissuetype["3"]["7"]. With no table for that issue type this
        /// throws, and the list builders catch it and stop adding items.
        /// </summary>
        private string QuickIssue(Ticket ticket)
        {
            StringBuilder sb = new StringBuilder();
            if (ticket.IssueType != null)
                sb.Append(_issuetype["" + ticket.IssueType]);
            if (ticket.SubIssueType != null)
            {
                Hashtable subhash = (Hashtable)_subissuetype["" + ticket.IssueType];
                sb.Append("-").Append(subhash["" + ticket.SubIssueType]);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Appends, without clearing the list, every open ticket of the given contact except the
        /// excluded ticket id. No date condition is sent. SecurityElement.Escape makes the ids safe
        /// to place inside the query XML.
        /// </summary>
        public void LoadOtherTicketsTodayBy(ListView listview, string id, string excludeTicketID)
        {
            string query;
            query = "<queryxml><entity>Ticket</entity>" +
                "<query> <condition> <field>CompletedDate" +
                "<expression op=\"IsNull\"></expression>" +
                "</field> </condition>" +
                " <condition> <field>id" +
                "<expression op=\"NotEqual\">" + SecurityElement.Escape(excludeTicketID) + "</expression>" +
                "</field> </condition>" +
                " <condition> <field>ContactID" +
                "<expression op=\"Equals\">" + SecurityElement.Escape(id) + "</expression>" +
                "</field> </condition>" +
                
                "</query></queryxml>";

            ATWSResponse response = myservice.query(query);
            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    Ticket ticket = (Ticket)e;
                    ListViewItem item = new ListViewItem(new String[] { ""+ticket.TicketNumber,""+ticket.Title});
                    item.Tag = "" + ticket.id;
                    SetTicketItemColor(item, "" + ticket.Priority);
                    listview.Items.Add(item);
                }
            }

        }

        /// <summary>
        /// Joins every note description of the ticket in the order the service returns them, with a
        /// line of tildes after each note.
        /// </summary>
        public string GetTicketNotes(string ticketid)
        {
            string query;
            query = "<queryxml><entity>TicketNote</entity>" +
                "<query> <condition> <field>TicketID" +
                "<expression op=\"Equals\">" + SecurityElement.Escape(ticketid) + "</expression>" +
                "</field> </condition></query></queryxml>";

            ATWSResponse response = myservice.query(query);
            StringBuilder sb = new StringBuilder();
            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    TicketNote note = (TicketNote)e;
                    sb.Append(note.Description).AppendLine().AppendLine("~~~~~~~~~~").AppendLine();

                }

            }
            return sb.ToString();

        }

        /// <summary>
        /// Builds one text block per time entry, with its summary, any internal notes and a tilde
        /// line. Array.Sort reorders the blocks by their creation times, oldest first; for example,
        /// entries created at 14:00 and then 09:00 come out with the 09:00 entry first.
        /// </summary>
        public string GetTimeEntries(string ticketid)
        {
            string query;
            query = "<queryxml><entity>TimeEntry</entity>" +
                "<query> <condition> <field>TicketID" +
                "<expression op=\"Equals\">" + SecurityElement.Escape(ticketid) + "</expression>" +
                "</field> </condition></query></queryxml>";

            ATWSResponse response = myservice.query(query);
            StringBuilder sb = new StringBuilder();
            if (response.EntityResults.Length > 0)
            {
                DateTime[] dates = new DateTime[response.EntityResults.Length];
                String[] sblist = new String[response.EntityResults.Length];
                int row = 0;
                foreach (Entity e in response.EntityResults)
                {

                    TimeEntry entry = (TimeEntry)e;
                    StringBuilder notes = new StringBuilder();
                    notes.Append(entry.SummaryNotes).AppendLine();
                    if (!String.IsNullOrEmpty(""+entry.InternalNotes))
                    {
                        notes.AppendLine().AppendLine("INTERNAL NOTES:").AppendLine(""+entry.InternalNotes);
                    }


                    notes.AppendLine("~~~~~~~~~~").AppendLine();

                    // Casting a null CreateDateTime throws, and this method does not catch it.
                    dates[row] = (DateTime) entry.CreateDateTime;
                    sblist[row++] = notes.ToString();
                }
                Array.Sort(dates,sblist);
                foreach (String s in sblist)
                {
                    sb.Append(s);
                }

            }
            return sb.ToString();

        }

        /// <summary>
        /// Returns the notes as entities in the order the service returns them, or an empty list
        /// when there are none.
        /// </summary>
        public List<TicketNote> GetTicketNotesList(string ticketid)
        {
            string query;
            query = "<queryxml><entity>TicketNote</entity>" +
                "<query> <condition> <field>TicketID" +
                "<expression op=\"Equals\">" + SecurityElement.Escape(ticketid) + "</expression>" +
                "</field> </condition></query></queryxml>";

            ATWSResponse response = myservice.query(query);
            List<TicketNote> list = new List<TicketNote>();
            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    TicketNote note = (TicketNote)e;
                    list.Add(note);
                }

            }
            return list;

        }

        public List<TimeEntry> GetTimeEntriesList(string ticketid)
        {
            string query;
            query = "<queryxml><entity>TimeEntry</entity>" +
                "<query> <condition> <field>TicketID" +
                "<expression op=\"Equals\">" + SecurityElement.Escape(ticketid) + "</expression>" +
                "</field> </condition></query></queryxml>";

            ATWSResponse response = myservice.query(query);
            List<TimeEntry> list = new List<TimeEntry>();
            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    TimeEntry entry = (TimeEntry)e;
                    list.Add(entry);
                }

            }
            return list;

        }

        /// <summary>
        /// Finds notes whose description contains the text, and prints each under its ticket's
        /// number and title. Every ticket not yet cached costs one GetTicket query, and that ticket
        /// is then added to the cache.
        /// </summary>
        public String NoteSearch(string queryString){
            StringBuilder sb = new StringBuilder();
            string query;
            query = "<queryxml><entity>TicketNote</entity>" +
                "<query> <condition> <field>Description" +
                "<expression op=\"Contains\">" + SecurityElement.Escape(queryString) + "</expression>" +
                "</field> </condition></query></queryxml>";

            ATWSResponse response = myservice.query(query);
            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    
                    TicketNote note = (TicketNote)e;
                    AppendticketSummary(sb,note.TicketID);
                    sb.Append(note.LastActivityDate.ToString()).Append(" - ").Append(note.Title).AppendLine();
                    sb.Append(note.Description).AppendLine();
                    sb.AppendLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");


                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// The two conditions are joined by OR, so an entry matches on either its summary or its
        /// internal notes.
        /// </summary>
        public String TimeEntrySearch(string queryString)
        {
            StringBuilder sb = new StringBuilder();
            string query;
            query = "<queryxml><entity>TimeEntry</entity>" +
                "<query> <condition> <field>SummaryNotes" +
                "<expression op=\"Contains\">" + SecurityElement.Escape(queryString) + "</expression>" +
                "</field> </condition>"+
                " <condition operator=\"OR\">"+
                " <field>InternalNotes" +
                "<expression op=\"Contains\">" + SecurityElement.Escape(queryString) + "</expression>" +
                "</field> </condition></query></queryxml>";

            ATWSResponse response = myservice.query(query);
            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    TimeEntry entry = (TimeEntry)e;
                    AppendticketSummary(sb, entry.TicketID);
                    
                    // A null ResourceID makes the cast throw, so that entry's date and resource
                    // line is skipped while its notes are still written.
                    try
                    {
                        sb.Append(entry.CreateDateTime.ToString()).Append(": ").Append(GetResourceByID((long)entry.ResourceID)).AppendLine();
                    }catch (Exception excep){
                        Console.WriteLine(excep);
                    }
                    sb.Append(entry.SummaryNotes).AppendLine();
                    if (!String.IsNullOrEmpty(""+entry.InternalNotes))
                    {
                        sb.AppendLine();
                        sb.Append("INTERNAL:").AppendLine();
                        sb.Append(entry.InternalNotes).AppendLine();
                        
                    }
                    sb.AppendLine("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~");


                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes "number - title" and a line break. If the id does not parse or GetTicket returns
        /// null, the exception is printed and nothing is appended.
        /// </summary>
        public void AppendticketSummary(StringBuilder sb, Object ticketid)
        {
            try
            {
                long id = long.Parse("" + ticketid);
                Ticket ticket = GetTicket(id,true);
                sb.Append(ticket.TicketNumber).Append(" - ").Append(ticket.Title);
                sb.AppendLine();
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }


        /// <summary>
        /// Adds one grid row per matching product, without clearing the grid. The inner condition
        /// group ORs notes, serial number and reference title, and the optional account condition
        /// is ANDed with it. Because sb is replaced for each row, the method returns the notes text
        /// of the last product, or "" when nothing matched.
        /// </summary>
        public String InstalledProdSearch(string queryString, string limitToAcct, DataGridView grid)
        {
            StringBuilder sb = new StringBuilder();
            string query;
            query = "<queryxml><entity>InstalledProduct</entity>" +
                "<query> <condition> <condition> <field>Notes" +
                "<expression op=\"Contains\">" + SecurityElement.Escape(queryString) + "</expression>" +
                "</field> </condition>" +
                " <condition operator=\"OR\">" +
                " <field>SerialNumber" +
                "<expression op=\"Contains\">" + SecurityElement.Escape(queryString) + "</expression>" +
                "</field> </condition>" +
                " <condition operator=\"OR\">" +
                " <field>ReferenceTitle" +
                "<expression op=\"Contains\">" + SecurityElement.Escape(queryString) + "</expression>" +
                "</field> </condition> </condition>";
                if (limitToAcct != null)
                {
                    query +=" <condition> <field>AccountID" +
                    "<expression op=\"Equals\">" + SecurityElement.Escape(limitToAcct) + "</expression>" +
                    "</field> </condition>";
                }

                query +="</query></queryxml>";

            ATWSResponse response = myservice.query(query);
            if (response.EntityResults.Length > 0)
            {
                foreach (Entity e in response.EntityResults)
                {
                    InstalledProduct prod = (InstalledProduct)e;
                    DataGridViewRow gridrow = new DataGridViewRow();
                    DataGridViewCell cell = new DataGridViewTextBoxCell();

                    cell.Value = "" + prod.ReferenceTitle;
                    gridrow.Cells.Add(cell);

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = "" + prod.SerialNumber;
                    gridrow.Cells.Add(cell);


                    sb = new StringBuilder();
                    sb.AppendLine("" + prod.Notes);

                    if (prod.Fields != null)
                    {
                        sb.AppendLine().AppendLine("Custom Fields:");
                        // Each custom field is appended as name, label and description with no
                        // line break between fields.
                        foreach (Field field in prod.Fields)
                        {
                            sb.Append(field.Name).Append(" = ").Append(field.Label).Append("  ").Append(field.Description);
                        }
                    }

                    cell = new DataGridViewTextBoxCell();
                    cell.Value = ""+sb.ToString();
                    gridrow.Cells.Add(cell);

                    grid.Rows.Add(gridrow);





                }
            }
            return sb.ToString();
        }



        /// <summary>
        /// Groups open, assigned tickets by resource and leaves out any ticket due more than 30
        /// days from now. For example, a ticket due in 31 days is skipped, while an overdue one or
        /// one with no due date is shown.
        /// </summary>
        public void LoadByEngineer(ListView listview)
        {
            try
            {
                listview.BeginUpdate();
                listview.Groups.Clear();
                listview.Items.Clear();
                Hashtable resourceLookup = new Hashtable();

                // The keys are cast to long, the type LoadResources stores, and the groups are
                // looked up by id text.
                foreach (long resID in _resources.Keys)
                {
                    ListViewGroup g = new ListViewGroup((String)_resources[resID]);
                    listview.Groups.Add(g);
                    resourceLookup["" + resID] = g;
                }

                DateTime dateDue;

                DateTime daysFuture = DateTime.Now.AddDays(30);

                foreach (Ticket ticket in _tickets.Values)
                {

                    if (ticket.CompletedDate != null)
                    {
                        continue;
                    }

                    if (ticket.AssignedResourceID == null)
                    {
                        continue;
                    }

                    ListViewGroup g = (ListViewGroup)resourceLookup["" + ticket.AssignedResourceID];


                    if (ticket.DueDateTime != null)
                    {
                        dateDue = (DateTime)ticket.DueDateTime;
                        if (dateDue.Subtract(daysFuture).TotalDays > 0)
                        {
                            continue;
                        }
                    }

                    ListViewItem item = new ListViewItem("" + QuickIssue(ticket)+" ("+GetAcctNameByID("" + ticket.AccountID)+")", g);
                    item.Tag = "" + ticket.id;
                    item.ToolTipText = "" + ticket.Title + "\n" + ticket.Description;
                    SetTicketItemColor(item, "" + ticket.Priority);



                    DateTime lastInteraction = (DateTime)ticket.CreateDate;
                    lastInteraction = lastInteraction.Date;
                    if (lastInteraction.Equals(DateTime.Now.Date))
                        item.ForeColor = Color.Blue;

                    listview.Items.Add(item);
                    // The header is refreshed after each item, so it ends with the resource's
                    // count of listed tickets.
                    if (g != null)
                        g.Header = "" + GetResourceByID("" + ticket.AssignedResourceID) + " [ " + g.Items.Count + " ] ";
                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                listview.EndUpdate();
            }
        }

        /// <summary>
        /// Sorts open tickets with no first response into five groups by hours since creation.
        /// Tickets due after midnight at the start of tomorrow are left out, while those with no
        /// due date are kept. A null CreateDate stops the build through the catch.
        /// </summary>
        public void LoadTicketAging(ListView listview)
        {
            try
            {
                listview.BeginUpdate();

                listview.Items.Clear();
                listview.Groups.Clear();
                ListViewGroup group1 = new ListViewGroup("< 1 hour");
                ListViewGroup group2 = new ListViewGroup("< 2 hours");
                ListViewGroup group3 = new ListViewGroup("< 3 hours");
                ListViewGroup group4 = new ListViewGroup("< 4 hours");
                ListViewGroup group5 = new ListViewGroup("> 4 hours");

                listview.Groups.Add(group1);
                listview.Groups.Add(group2);
                listview.Groups.Add(group3);
                listview.Groups.Add(group4);
                listview.Groups.Add(group5);


                DateTime now = DateTime.Now;
                DateTime daysFuture = DateTime.Now;
                daysFuture = daysFuture.AddDays(1);
                // This is tomorrow's date at midnight, the cut-off that due dates are compared
                // against.
                DateTime lastInteraction = daysFuture.Date;

                ListViewGroup group;
                DateTime createDate;
                double hours;

                ListViewItem item;



                foreach (Ticket ticket in _tickets.Values)
                {

                    if (ticket.CompletedDate != null)
                    {
                        continue;
                    }

                    if (ticket.FirstResponseDateTime != null)
                    {
                        continue;
                    }


                    if (ticket.DueDateTime != null)
                    {
                        daysFuture = (DateTime)ticket.DueDateTime;
                        if (daysFuture.CompareTo(lastInteraction) > 0)
                        {
                            continue;
                        }
                    }

                    group = group1;
                    createDate = (DateTime)ticket.CreateDate;
                    hours = now.Subtract(createDate).TotalHours;
                    // For example, 0.5 hours goes to "< 1 hour", 2.5 hours to "< 3 hours", and
                    // exactly 4.0 hours to "> 4 hours". A create time in the future gives negative
                    // hours and lands in the first group.
                    if (hours < 1)
                        group = group1;
                    else if (hours < 2)
                        group = group2;
                    else if (hours < 3)
                        group = group3;
                    else if (hours < 4)
                        group = group4;
                    else
                        group = group5;


                    item = new ListViewItem("" + QuickIssue(ticket) + " (" + GetAcctNameByID("" + ticket.AccountID) + ")", group);
                    item.Tag = "" + ticket.id;
                    item.ToolTipText = "" + ticket.Title + "\n" + ticket.Description;
                    SetTicketItemColor(item, "" + ticket.Priority);

                    daysFuture = (DateTime)ticket.CreateDate;
                    daysFuture = daysFuture.Date;
                    if (daysFuture.Equals(DateTime.Now.Date))
                        item.ForeColor = Color.Blue;

                    listview.Items.Add(item);

                }
            }
            catch (System.Exception e)
            {
                Console.WriteLine(e);
            }
            finally
            {
                listview.EndUpdate();
            }
        }

        /// <summary>
        /// Takes the priority value as text. A value other than these four, including "" for no
        /// priority, leaves the item's default colours.
        /// </summary>
        private void SetTicketItemColor(ListViewItem item, string severity)
        {
            if (severity.Equals("4"))
            {
                item.BackColor = Color.Red;
                item.ForeColor = Color.White;
            }
            else if (severity.Equals("1"))
            {
                item.BackColor = Color.Orange;
                item.ForeColor = Color.White;
            }
            else if (severity.Equals("2"))
            {
                item.BackColor = Color.White;
                item.ForeColor = Color.Black;
            }
            else if (severity.Equals("3"))
            {
                item.BackColor = Color.Blue;
                item.ForeColor = Color.White;
            }
        }
    }
}
