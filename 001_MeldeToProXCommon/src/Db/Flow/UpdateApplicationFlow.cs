/*
 * Rewrites one stored application flow and its parameters from the ApplicationFlowData held in the
 * "flow" parameter. The flow row is updated where department id and name match. Then every
 * parameter row of that flow is deleted, and one row is inserted per key of Parameters, so the
 * stored parameters end up matching the collection. Every statement runs with the transaction
 * given to Execute, and the method returns null.
 */
using System;
using System.Data;
using System.Text;

namespace MeldeTo.ProX.Common.Db.Flow {
    /// <summary>
    /// Summary description for UpdateApplicationFlow.
    /// </summary>
    public class UpdateApplicationFlow : Query {

        private static readonly string _dataSource = DataSources.Configuration;

        #region Query Parameters

        /// <summary>
        /// Kept in the query's parameter set under the key "flow". Execute reads it for every
        /// statement, so it must be set first.
        /// </summary>
        public MeldeTo.ProX.Common.Data.ApplicationFlowData ApplicationFlowData
        {
            get { return (MeldeTo.ProX.Common.Data.ApplicationFlowData)GetParameter("flow");  }
            set { SetParameter("flow", value); }
        }
        
        #endregion
        
        #region Query Overrides
        /// <summary>
        /// Called to execute the query
        /// </summary>
        public override System.Data.DataSet Execute(StorageTransaction transaction) {

            StringBuilder sb = new StringBuilder();

            // Department id and name appear only in the WHERE clause, so this statement cannot
            // rename a flow. If no row matches, nothing is updated, but the parameter steps below
            // still run.
            sb.Append("UPDATE pxc_app_flow SET ");
            sb.Append("xtype='").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.Type)).Append("', ");
            sb.Append("startpoint='").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.StartPoint)).Append("', ");
            sb.Append("endpoint='").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.EndPoint)).Append("', ");
            sb.Append("customerid='").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.CustomerId)).Append("', ");            
            sb.Append("label='").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.Label)).Append("' ");

            sb.Append("WHERE departmentid='").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.DepartmentId)).Append("' ");
            sb.Append("AND name='").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.Name)).Append("' ");

            transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);

            // Deleting before inserting makes parameters that were dropped from the collection
            // disappear from storage. An empty collection leaves the flow with no parameter rows.
            sb = new StringBuilder();
            sb.Append("DELETE FROM pxc_app_flow_param ");
            sb.Append("WHERE departmentid='").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.DepartmentId)).Append("' ");
            sb.Append("AND name='").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.Name)).Append("'");

            transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);

            foreach (string key in ApplicationFlowData.Parameters.Keys) {
                sb = new StringBuilder();
                sb.Append("INSERT INTO pxc_app_flow_param (departmentid, name, pname, pvalue) VALUES (");
                sb.Append("'").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.DepartmentId)).Append("', ");
                sb.Append("'").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.Name)).Append("', ");
                sb.Append("'").Append(MeldeTo.Util.DbUtil.Encode(key)).Append("', ");
                // Each value is stored as the text its ToString returns.
                sb.Append("'").Append(MeldeTo.Util.DbUtil.Encode(ApplicationFlowData.Parameters[key].ToString())).Append("')");
                DataSet ds = transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction);
            }

            return null;
        }
        #endregion
    }
}
