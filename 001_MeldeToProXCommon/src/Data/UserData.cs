using System;
using System.Data;
using System.Collections;

using MeldeTo.ProX.Common.Communication;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
	/// <summary>Simple data object holding user data</summary>
	/// <remarks>Thread Safe</remarks>
	[Serializable]
	public sealed class UserData
	{
		//Filtering parameters names
		public static readonly string CustomerIdField = "#CustomerID#";	//If a user is associated with a specific customer
		public static readonly string IsFilteredField = "#IsFiltered#";		//If filtering is on, i.e. only data from one customer of plantel type is considered by default
		public static readonly string FilterByField   = "#FilterBy#";		//owner value identifies the field name the parent table data is filtered on, e.g. IncidentPlantel
		public static readonly string FilterValueField= "#Filter#";		//entityId value identifies the filtering value, e.g. 270000009
        public static readonly string FmitUserIdField ="#FmitUserID#";	//If a user is associated FMIT user account
        public static readonly string FmitPasswordField = "#FmitPassword#";  //If a user is associated FMIT user account

		//Registry
        private string _userId;				//UserID of the user
		private string _departmentId;		//Id of the department
        private string _password;
		private UserRole _role;				//The role of the user
        private DateTime _lastLogin = DbUtil.NOT_SET;
		private ClientType _type;			//The name of the application
		private bool _enabled;				//Whether professional user is enabled or not
		private Hashtable _params;			//Additional arbitrary parameters

		/// <summary>User name</summary>
		public string UserId
		{
			get {return _userId;}
		}

        /// <summary>User department</summary>
		public string Department
		{
			get {return _departmentId;}
		}
		/// <summary>User password</summary>
		public string Password
		{
			get {return _password;}
			set {_password = value;}
		}

		/// <summary>User BusinessObject role</summary>
		public UserRole Role
		{
			get {return _role;}
			set {_role = value;}
		}

		/// <summary>User last login time</summary>
		public DateTime LastLoginTime
		{
			get {return _lastLogin;}
		}

		/// <summary>User clent application</summary>
		public ClientType Type
		{
			get {return _type;}
			set {_type = value;}
		}
		
		/// <summary>Whether the user is enabled or not</summary>
		public bool Enabled
		{
			get {return _enabled;}
			set {_enabled = value;}
		}

		/// <summary>Arbitrary parameter (BusinessObject specific)</summary>
		/// <param name="name">Parameter name</param>
		public string this[string name]
		{
			get
			{
				// A missing name gives null. A non-string value supplied through the constructor's
				// table makes this cast throw.
				return (string)_params[name];
			}
			set
			{
				_params[name] = value;
			}
		}

		/// <summary>List of user parameters</summary>
		public ICollection ParameterNames
		{
			get
			{
				// This is the table's own key collection, so setting a parameter while enumerating
				// it breaks the enumeration.
				return _params.Keys;
			}
		}




		/// <summary>Customer Id if any specified</summary>
		public string CustomerId
		{
			get
			{
                return (string)_params[CustomerIdField];
			}
			set
			{
                _params[CustomerIdField] = value;
			}
		}

		/// <summary>Whether the user is bound to a customer</summary>
		public bool IsRestrictedToCustomer
		{
			get
			{
				// An id made only of spaces counts as no customer, so such a user is not
				// restricted.
				return CustomerId!=null && CustomerId.Trim().Length>0;
			}
		}


		/// <summary>Whether the filtering is ON or OFF (select from ....where FilterBy = FilterValue)</summary>
		public bool IsFiltered
		{
			get
			{
                return DbUtil.ParseBool(_params[IsFilteredField]);
			}
			set
			{
                // The flag is stored as text among the other parameters, so it goes wherever the
                // parameter table goes.
                _params[IsFilteredField] = DbUtil.Encode(value);
			}
		}

		/// <summary>Filter Key field, e.g. IncidentPantel (only if IsFiltered is true)</summary>
		public string FilterBy
		{
			get
			{
				// Stored filter values are hidden while filtering is off, so both getters return
				// null even when values are present.
				if(!IsFiltered)
					return null;
                return (string)_params[FilterByField];
			}
		}

		/// <summary>Filter Key Value, e.g. 5234 (only if IsFiltered is true)</summary>
		public string FilterValue
		{
			get
			{
				if(!IsFiltered)
					return null;
                return (string)_params[FilterValueField];
			}
		}


		/// <summary>Updates the filter values, ON if both not null</summary>
		public void SetFilter(string filterBy, string filterValue)
		{
			if(filterBy!=null)
                _params[FilterByField] = filterBy;
			if(filterValue!=null)
                _params[FilterValueField] = filterValue;

			// An argument passed as null leaves the previously stored value in place but still
			// switches filtering off. For example, SetFilter("IncidentPlantel", null) keeps any
			// old filter value stored, yet FilterBy and FilterValue then return null.
			IsFiltered = filterBy!=null && filterValue!=null;
		}


        /// <summary>CustomerUser Id if any specified</summary>
        public string FmitUserId
        {
            get
            {
                return (string)_params[FmitUserIdField];
            }
            set
            {
                _params[FmitUserIdField] = value;
            }
        }

        /// <summary>CustomerUser Password if any specified</summary>
        public string FmitPassword
        {
            get
            {
                return (string)_params[FmitPasswordField];
            }
            set
            {
                _params[FmitPasswordField] = value;
            }
        }


		/// <summary>Constructor</summary>
		/// <param name="userId">User identification</param>
		/// <param name="department">Department identification</param>
		/// <param name="password">User plain password</param>
		/// <param name="role">User role</param>
		/// <param name="type">Client type</param>
		/// <remarks>The user is enabled by default</remarks>
		public UserData(string userId, string department, string password, UserRole role, ClientType type)
			:this(userId, department, password, role, type, true, new Hashtable())
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="userId">User identification</param>
		/// <param name="department">Department identification</param>
		/// <param name="password">User plain password</param>
		/// <param name="role">User role</param>
		/// <param name="type">Client type</param>
		/// <param name="enabled">Whether enabled or not</param>
		public UserData(string userId, string department, string password, UserRole role, ClientType type, bool enabled)
			:this(userId, department, password, role, type, enabled, new Hashtable())
		{
		}

		/// <summary>Constructor</summary>
		/// <param name="userId">User identification</param>
		/// <param name="department">Department identification</param>
		/// <param name="password">User plain password</param>
		/// <param name="role">User role</param>
		/// <param name="type">Client type</param>
		/// <param name="enabled">Whether enabled or not</param>
		/// <param name="parameters">Arbitrary parameters</param>
		public UserData(string userId, string department, string password, UserRole role, ClientType type, bool enabled, Hashtable parameters)
		{
			_userId = userId;
			_departmentId = department;
			// Only the password is checked for null here. The user and department ids may stay
			// null.
			if(password==null) throw new ArgumentNullException("password");
			_password = password;
			_role = role;
			_type = type;
			_enabled = enabled;
			// The table is copied, so changes the caller makes to its own table afterwards do not
			// reach this user. A null table throws here, so callers wanting no parameters pass an
			// empty one, as the shorter constructors do.
			_params = new Hashtable(parameters);
		}

		/// <summary>Builds a user data from the rows corresponding to fields 'user' and 'userparam' of 'bo_security' database tables received from server</summary>
        public UserData(DataRow row)
        {
            _userId = DbUtil.Parse(row["userid"]);
            _departmentId = DbUtil.Parse(row["departmentid"]);
            _password = DbUtil.Parse(row["pwd"]);
            _role = Authenticator.ParseUserRole(row["roleid"]);
            _type = Authenticator.ParseClientType(row["typeid"]);
            _enabled = DbUtil.ParseBool(row["enabled"]);
            // Only this constructor reads a login time. The other constructors leave it at
            // DbUtil.NOT_SET.
            _lastLogin = DbUtil.ParseDate(row["logintime"]);

            _params = new Hashtable();
            // The DataSet must define a relation named "UserParam" from the user table. If two
            // child rows share a pname, the later row overwrites the earlier one.
            DataRow[] pp = row.GetChildRows("UserParam");
            for(int i=0; i<pp.Length; i++)
            {
                DataRow p = pp[i];
                _params[DbUtil.Parse(p["pname"])] = DbUtil.Parse(p["pvalue"]);
            }
        }

		/// <summary>Builds an array of users from a BO_SECURITY database.</summary>
		public static UserData[] GetUserData(DataSet ds)
		{
			// The array has one entry per row of the "user" table, so an empty table gives an
			// empty array.
			UserData[] result = new UserData[ds.Tables["user"].Rows.Count];
			for(int i=0; i<result.Length; i++)
			{
				result[i] = new UserData(ds.Tables["user"].Rows[i]);
			}				
			return result;
		}
	}
}
