using System;
using System.Text;

namespace MeldeTo.ProX.Common.Data
{
    /// <summary>
    /// Contains information about microsoft updates (patches)
    /// </summary>
    [Serializable]
    public class WindowsUpdatePatchData : PacketData
    {
        private string _customer;
        private StatusType _status;
        private string _guid;
        private string _title;
        private bool _isRequired;
        private RebootType _isReboot;
        private bool _isExclusive;
        private SeverityType _severity;
        private string _category;
        private int _failures;

        /// <summary>
        /// Customer ID of the customer this packet was sent from
        /// </summary>
        public string Customer
        {
            // Customer has no setter. Only the full constructor sets it, so a packet built with
            // the parameterless constructor keeps a null customer.
            get { return _customer; }
        }

        /// <summary>
        /// Status of this update
        /// </summary>
        public StatusType Status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Property defines GUID (unique identifier) of microsoft update
        /// </summary>
        public string Guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        public string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        /// <summary>
        /// Property defines if this is requried update
        /// </summary>
        public bool IsRequired
        {
            get { return _isRequired; }
            set { _isRequired = value; }
        }

        /// <summary>
        /// Property defines if this update requires reboot for it to take effect, or will take effect without it.
        /// </summary>
        public RebootType IsReboot
        {
            get { return _isReboot; }
            set { _isReboot = value; }
        }
        /// <summary>
        /// Property defines if this update is exclusive
        /// </summary>
        public bool IsExclusive
        {
            get { return _isExclusive; }
            set { _isExclusive = value; }
        }

        /// <summary>
        /// Property defines severity of this update
        /// </summary>
        public SeverityType Severity
        {
            get { return _severity; }
            set { _severity = value; }
        }
        /// <summary>
        /// Property defines category the update falls under
        /// </summary>
        public string Category
        {
            get { return _category; }
            set { _category = value; }
        }

        public int Failures
        {
            get { return _failures; }  
            set { _failures = value; }  
        }

        /// <summary>
        /// Status is not a constructor argument, so it stays at StatusType's zero value until the
        /// property is set.
        /// </summary>
        public WindowsUpdatePatchData(string clientid, string customer, string guid, string title, bool isRequired, RebootType isReboot, bool isExclusive, SeverityType severity, string category, int failures)
        {
            // _clientId is a field of PacketData; this class does not declare it.
            _clientId = clientid;
            _customer = customer;
            _guid = guid;
            _title = title;
            _isRequired = isRequired;
            _isReboot = isReboot;
            _isExclusive = isExclusive;
            _severity = severity;
            _category = category;
            _failures = failures;
        }

        /// <summary>
        /// Leaves every field at its default: null strings, false flags, zero failures and each
        /// enum's zero value.
        /// </summary>
        public WindowsUpdatePatchData()
        {
        }

        /// <summary>
        /// Provides the update GUID along with the client and customer this packet belongs to.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Gives "WindowsUpdate G for C1/K/" for guid "G", client "C1" and customer "K", with a
            // trailing slash. A null value appends nothing and leaves its slot empty.
            StringBuilder buf = new StringBuilder();
            buf.Append("WindowsUpdate ").Append(_guid);
            buf.Append(" for ").Append(_clientId).Append("/").Append(_customer).Append("/");
            return buf.ToString();
        }
    }
}
