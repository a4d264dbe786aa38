using System.Collections;
using System.Data;
using System.Text;

using System.Data.SqlClient;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;

namespace MeldeTo.ProX.Common.Db.Extension {
  public class RemoveExtensionProfile : Query {
    #region Properties ...
    // Required = { string : departmentid }
    public string DepartmentId {
      get { return (string) GetParameter("departmentid"); }
      set { SetParameter("departmentid", value); }
    }

    // user are able to delete multiple extprofiles as long as the clientid is provided and the extid is not provided
    // Required = { string : clientid }
    public string ClientId {
      get { return (string) GetParameter("clientid"); }
      set { SetParameter("clientid", value); }
    }
		public string ExtensionId {
      get { return (string) GetParameter("extid"); }
      set { SetParameter("extid", value); }
    }
    #endregion
    #region Query Implementation ...
    private static readonly string _dataSource = DataSources.Profile;

    public override DataSet Execute(StorageTransaction transaction) {
      // create an arraylist and add conditions with logical and operator
      ArrayList conds = new ArrayList();
      // With clientid and no extid, every extension profile of that client in the department table
      // is deleted.
      if (HasParameter("clientid"))
        // encode and remove spaces
				conds.Add("clientid = '" + DbUtil.Encode(ClientId) + "'");
			if (HasParameter("extid"))
        // encode and remove spaces
				conds.Add("extid = '" + DbUtil.Encode(ExtensionId) + "'");

			// Each department has its own profile table, named pxp_ext_profile_ plus this code,
			// e.g. code 3 gives pxp_ext_profile_3.
			int departmentCode = GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
			
			StringBuilder query = new StringBuilder();

			query.Append("DELETE FROM pxp_ext_profile_").Append(departmentCode).Append(" ");
			// If neither clientid nor extid is set, the condition list is empty and the delete
			// covers the whole department table, depending on what GetWhereClause returns for no
			// conditions.
			query.Append(GetWhereClause(conds));
			

			transaction.DataStorage.ExecuteQuery(query.ToString(), RemoveExtensionProfile._dataSource, transaction);

			return null;					
    }
  #endregion
  }
}
