/*
 * Turns a received packet into a Windows update record for one client and customer, and loads
 * update rows from query results. The constructor reads fixed positions from the packet's strings
 * and joins everything after the fifth into a newline-separated list. Each static loader walks one
 * named table of a DataSet. GetUpdateData yields one WindowsUpdatePatchData per row,
 * GetUpdateSummaryData yields one WindowsUpdatePatchSummaryData with status counts per row, and
 * GetIsManuallyPatched reduces its table to a single flag. Only Status can be changed after
 * construction.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data;

using MeldeTo.ProX.Common.Db;
using MeldeTo.ProX.Common.Db.Client;
using MeldeTo.ProX.Common.Communication;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
    [Serializable]
    public class WindowsUpdateData : PacketData
    {
        private string _customer;
        private StatusType _status;
        private string _listOfUpdates;

        public string Customer { get { return _customer; } }
        public StatusType Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public string ListOfUpdates { get { return _listOfUpdates; } }

        public WindowsUpdateData(Packet pkt)
        {
            String[] strings = pkt.GetStrings();
            // Five strings is the minimum: client, department, customer, two fields skipped here,
            // then zero or more update lines.
            if (strings.Length < 5)
                throw new ArgumentException("Malformed windows update packet", "pkt");

            _clientId = strings[0];
            _departmentId = strings[1];
            _customer = strings[2];
            // Starts empty so that a packet of exactly five strings gives an empty list rather
            // than null.
            _listOfUpdates = "";

            for (int i = 5; i < strings.Length; i++)
            {
                // Each update line gets a trailing newline, so strings {c, d, k, x, y, u1, u2}
                // give "u1\nu2\n".
                _listOfUpdates += strings[i] + "\n";
            }
        }
        #region Static Load Methods

        /// <summary>
        /// Builds one patch record per row of the windowsupdate table, in row order; an empty table
        /// gives an empty list.
        /// </summary>
        public static List<WindowsUpdatePatchData> GetUpdateData(DataSet ds)
        {
            List<WindowsUpdatePatchData> resultList = new List<WindowsUpdatePatchData>();

            string clientId, customer, guid, title, requiredString, category;
            bool required, exclusive;
            int failures;
            RebootType reboot;
            StatusType status;
            SeverityType severity;
            string statusString;

            foreach (DataRow row in ds.Tables["windowsupdate"].Rows)
            {
                clientId = DbUtil.Parse(row["clientid"]);
                customer = DbUtil.Parse(row["customer"]);
                guid = DbUtil.Parse(row["guid"]);
                title = DbUtil.Parse(row["title"]);
                requiredString = DbUtil.Parse(row["required"]);
                // Only the exact text False means not required, so "false", "0" or a null value
                // all count as required.
                required = (requiredString == "False") ? false : true;
                // Exclusive is not read from the row, so every record built here is not exclusive.
                exclusive = false;
                // Convert.ToInt32 turns a null string into 0 but throws FormatException on
                // non-numeric text.
                failures = Convert.ToInt32(DbUtil.Parse(row["failures"]));
                // Enum.Parse needs a defined RebootType name and throws on null, empty or unknown
                // text.
                reboot = (RebootType)Enum.Parse(typeof(RebootType), DbUtil.Parse(row["reboot"])); ;
                statusString = DbUtil.Parse(row["status"]);
                
                // first time we do this, it will be null
                if (statusString == null || statusString == String.Empty)
	            {                   
                    statusString = StatusType.NotReviewed.ToString();
                }

                // The NotReviewed default above keeps this parse from throwing on a blank status.
                status = (StatusType)Enum.Parse(typeof(StatusType), statusString);                
                severity = (SeverityType)Enum.Parse(typeof(SeverityType), DbUtil.Parse(row["severity"]));
                category = DbUtil.Parse(row["category"]);


                WindowsUpdatePatchData wudata = new WindowsUpdatePatchData(clientId, customer, guid, title, required, reboot, exclusive, severity, category, failures);
                // Status is not a constructor argument, so it is set after construction.
                wudata.Status = status;
                resultList.Add(wudata);
            }
            return resultList;
        }

        /// <summary>
        /// Builds one summary per row of the windowsupdatesummary table and maps the row's
        /// per-status counts into a dictionary.
        /// </summary>
        public static List<WindowsUpdatePatchSummaryData> GetUpdateSummaryData(DataSet ds)
        {
            List<WindowsUpdatePatchSummaryData> resultList = new List<WindowsUpdatePatchSummaryData>();

            string guid, title, category;
            bool required, exclusive;
            RebootType reboot;
            SeverityType severity;
            int approved, notReviewed, declined, ignored, failure, failureComputerCount;

            foreach (DataRow row in ds.Tables["windowsupdatesummary"].Rows)
            {
                guid = DbUtil.Parse(row["guid"]);
                title = DbUtil.Parse(row["title"]);
                required = (DbUtil.Parse(row["required"]) == "False") ? false : true;
                exclusive = false;
                reboot = (RebootType)Enum.Parse(typeof(RebootType), DbUtil.Parse(row["reboot"]));
                severity = (SeverityType)Enum.Parse(typeof(SeverityType), DbUtil.Parse(row["severity"]));
                category = DbUtil.Parse(row["category"]);

                // Unlike Convert.ToInt32 above, int.Parse throws on a null string, so every count
                // column must hold a number.
                approved = int.Parse(DbUtil.Parse(row["ApprovedCount"]));
                notReviewed = int.Parse(DbUtil.Parse(row["NotReviewedCount"]));
                declined = int.Parse(DbUtil.Parse(row["DeclinedCount"]));
                ignored = int.Parse(DbUtil.Parse(row["IgnoredCount"]));
                failure = int.Parse(DbUtil.Parse(row["FailureCount"]));
                failureComputerCount = int.Parse(DbUtil.Parse(row["FailureComputerCount"]));

                WindowsUpdatePatchSummaryData wudata = new WindowsUpdatePatchSummaryData();
                wudata.Guid = guid;
                wudata.Title = title;
                wudata.IsRequired = required;
                wudata.IsExclusive = exclusive;
                wudata.IsReboot = reboot;
                wudata.Severity = severity;
                wudata.Category = category;
                // Failures takes FailureCount, while the number of computers with failures goes to
                // FailedComputerCount below.
                wudata.Failures = failure;

                // A new dictionary per row holds exactly the four statuses; for example, counts 3,
                // 5, 0, 1 map to Approved 3, NotReviewed 5, Declined 0 and Ignored 1.
                Dictionary<StatusType, int> statusCounts = new Dictionary<StatusType, int>();
                statusCounts.Add(StatusType.Approved, approved);
                statusCounts.Add(StatusType.NotReviewed, notReviewed);
                statusCounts.Add(StatusType.Declined, declined);
                statusCounts.Add(StatusType.Ignored, ignored);
                wudata.StatusCounts = statusCounts;

                wudata.FailedComputerCount = failureComputerCount;

                resultList.Add(wudata);
            }
            return resultList;
        }

        /// <summary>
        /// Returns true as soon as any row's pxpatch is true, ignoring case, and returns false for
        /// an empty table.
        /// </summary>
        public static bool GetIsManuallyPatched(DataSet ds)
        {
            bool isManuallyPatched = false;
            string isPatched;

            foreach (DataRow row in ds.Tables["ismanuallypatched"].Rows)
            {
                isPatched = DbUtil.Parse(row["pxpatch"]);
                // ToUpper makes "True", "true" and "TRUE" all match; any other text leaves the
                // flag false.
                if (isPatched.ToUpper() == "TRUE")
                {
                    isManuallyPatched = true;
                    break;
                }
            }
            return isManuallyPatched;
        }
        #endregion


        public override string ToString()
        {
            StringBuilder buf = new StringBuilder();
            // For client c1 and customer cust1 this yields "WindowsUpdate   for c1/cust1/"; the
            // list of updates is not included.
            buf.Append("WindowsUpdate ").Append(" ");
            buf.Append(" for ").Append(_clientId).Append("/").Append(_customer).Append("/");

            return buf.ToString();
        }
    }
}
