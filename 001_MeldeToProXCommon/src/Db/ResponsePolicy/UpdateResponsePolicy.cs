/*
 * Sets the action of the response policy stored for one department and subsystem type, with all
 * three values taken from the query's parameters. Only existing rows change: if no row has that
 * department and subsystem type, nothing is written and no row is added. Execute always returns
 * null.
 */
using System.Data;
using System.Text;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy {

    /// <summary>
    /// Summary description for UpdateResponsePolicy.
    /// </summary>
    public class UpdateResponsePolicy : Query {

        #region Query Parameters
        
        public string DepartmentId 
        {
            get { return (string)GetParameter("departmentid"); }
            set { SetParameter("departmentid", value); }
        }
        
        public string SubsystemType 
        {
            get { return (string)GetParameter("subsystem"); }
            set { SetParameter("subsystem", value);}
        }

        public string Action 
        {
           get { return (string)GetParameter("action"); }
           set { SetParameter("action", value); }
        }

        #endregion

        public override System.Data.DataSet Execute(StorageTransaction transaction) {

            StringBuilder sb = new StringBuilder();

            sb.Append("UPDATE pxc_response_policy SET ");
            // Each string value is passed through DbUtil.Encode before it is placed between quotes
            // in the statement.
            sb.Append("action = '").Append(MeldeTo.Util.DbUtil.Encode(Action)).Append("' ");
            sb.Append("WHERE departmentid = '").Append(MeldeTo.Util.DbUtil.Encode(DepartmentId)).Append("' ");
            sb.Append("AND subsystemtype = '").Append(MeldeTo.Util.DbUtil.Encode(SubsystemType)).Append("'");

            transaction.DataStorage.ExecuteQuery(sb.ToString(), DataSources.Configuration, transaction);

            return null;
        }
    }
}
