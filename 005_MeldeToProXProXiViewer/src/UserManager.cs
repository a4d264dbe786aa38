using MeldeTo.ProX.Common.Communication;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;
using System;
using System.Collections;

namespace MeldeTo.ProX.ProXiViewer {
    /// <summary>
    /// This class helps manage users and their data access.
    /// </summary>
    public class UserManager {
        /// <summary>
        /// Sets the active connector and loads the user associated with it.
        /// </summary>
        public static void SetUser(ProXiConnector pc) {
            // Both caches are cleared so systems allowed for a previous user are never returned
            // for the new one.
            _allowedSystems = null;
            _allowedSystemsList = null;
            _user = null;
            _pc = pc;
            _user = _pc.GetUser();
        }
        /// <summary>
        /// Determines if this user should only view data that is associated with his login.
        /// </summary>
        /// <remarks>True if the user's data should be filtered.</remarks>
        public static bool ViewIsLimited() {
            // With no user loaded, the view counts as limited.
            if (_user == null) return true;
            return _user.IsFiltered;
        }
        public static bool IsSuperUser() {
            if (_user == null) return false;
            if (_user.Role == UserRole.SuperUser) return true; else return false;
        }
        public static bool IsDepartmentManager() {
            if (_user == null) return false;
            if (_user.Role == UserRole.Administrator ||
                _user.Role == UserRole.SuperUser) 
                return true; 
            else 
                return false;
        }
        public static bool IsCustomer() {
            if (_user == null) return false;
            if (_user.Role == UserRole.Customer) return true; else return false;
        }
        /// <summary>
        /// Support is treated exactly as the Customer role.
        /// </summary>
        public static bool IsSupport() {
            return IsCustomer();
        }
        public static bool IsAdmin() {
            if (_user == null) return false;
            if (_user.Role == UserRole.CustomerAdmin) return true; else return false;
        }
        /// <summary>
        /// IsDepartmentManager already covers SuperUser, so this returns the same as
        /// IsDepartmentManager.
        /// </summary>
        public static bool IsMaster() {
            return IsDepartmentManager() || IsSuperUser();
        }
        /// <summary>
        /// If view is limited, we want to find out what the user enforces AS a criteria.
        /// </summary>
        public static string LimitFilterBy() {
            if (_user == null) return null;
            return _user.FilterBy;
        }
        /// <summary>
        /// If the view is limited, we want to know what filter value to enforce.
        /// </summary>
        public static string LimitFilter() {
            if (_user == null) return null;
            return _user.FilterValue;
        }
        /// <summary>
        /// Similar to GetAllowedSystems() but only returns the list of keys.
        /// </summary>
        public static ArrayList GetAllowedSystemsList() {
            // Only a non-null result is cached. When no filtering applies, the check runs again on
            // every call.
            if (_allowedSystemsList == null) {
                Hashtable allowedSystems = GetAllowedSystems();
                if (allowedSystems == null)
                    return null;
                _allowedSystemsList = new ArrayList(allowedSystems.Keys);
            }
            return _allowedSystemsList;
        }
        /// <summary>
        /// Hash of the allowed systems, keyed by client id.
        /// </summary>
        /// <remarks>NULL if no filtering is being performed.</remarks>
        public static Hashtable GetAllowedSystems() {
            // Null, meaning no filtering, is returned only when the view is not limited and no
            // customer restriction applies.
            bool restrictCustomer = RestrictToCustomer();
            if (!ViewIsLimited() && !restrictCustomer)
                return null;
            return GetAllowedSystemHash();
        }
        public static Hashtable GetAllowedSystemHash() {
            string customerId     = GetCustomerID();
            bool restrictCustomer = RestrictToCustomer();
            // The hash is built once and kept until SetUser or ClearAllowedSystemsCache. The
            // customer id and restriction read above are applied only on that first build.
            if (_allowedSystems == null) {
                Hashtable allowedSystems = new Hashtable();
                string filterValue = LimitFilter();
                string filterBy    = LimitFilterBy();
                // A filter column given as "By Site" is queried as "Site".
                if (filterBy != null && filterBy.StartsWith("By ")) filterBy = filterBy.Substring(3);
                // get appropriate clientids
                string [][] datas;
                // Result columns: 0 is the client id, 1 is the filter column (or customer when
                // there is no filter), 2 is the customer, and 3 is the agent type.
                datas = _pc.GetGridData(new string [] {
                    DbConnector.ClientIdColumn,
                    filterBy != null ? filterBy : DbConnector.CustomerColumn,
                    DbConnector.CustomerColumn,
                    DbConnector.ClientAgentTypeColumn},
                    -1, filterBy, filterValue, GetCustomerID(), true);
                for (int i = 0; i < datas.Length; ++i) {
                    bool mayAdd   = true;
                    string client = datas[i][0];
                    string type   = datas[i][3];
                    if (restrictCustomer) {
                        string cust = datas[i][2];
                        // When restricting by customer, rows with no customer are excluded.
                        if (cust == null || !cust.Equals(customerId)) mayAdd = false;
                    }
                    // Hashtable.Add throws ArgumentException if the data repeats a client id.
                    if (mayAdd) allowedSystems.Add(client, type);
                }
                _allowedSystems = allowedSystems;
            }
            return _allowedSystems;
        }
        /// <summary>
        /// Determines if the user is allowed to view data/alerts for a particular client.
        /// </summary>
        public static bool CanViewSystem(string clientID) {
            // Null means no filtering, so every client may be viewed.
            Hashtable allowedSystems = GetAllowedSystems();
            if (allowedSystems == null)
                return true;
            return allowedSystems.ContainsKey(clientID);
        }
        /// <summary>
        /// Forces the next allowed-systems query to reload from the connector.
        /// </summary>
        public static void ClearAllowedSystemsCache() {
            _allowedSystems = null;
            _allowedSystemsList = null;
        }
        public static string GetCustomerID() {
            if (_user == null) 
                return null;
            string id = _user.CustomerId;
            // An empty customer id is treated the same as none.
            if (id == null || id.Equals(string.Empty))
                id = null;
            return id;
        }
        public static bool RestrictToCustomer() {
            // With no user loaded, access is restricted to a customer.
            if (_user == null) 
                return true;
            string custID   = GetCustomerID();
            bool restrictCustomer = false;
            // A whitespace-only id does not restrict; for example, " " yields false.
            if (custID != null && !custID.Trim().Equals(string.Empty))
                restrictCustomer = true;
            return restrictCustomer;
        }
        private static UserData _user               = null;
        private static Hashtable _allowedSystems    = null;
        private static ArrayList _allowedSystemsList= null;
        private static ProXiConnector _pc           = null;
    }
}
