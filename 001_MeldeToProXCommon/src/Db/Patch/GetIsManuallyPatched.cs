/*
 * Reads the pxpatch column of a department's custom metadata table, optionally for one client, and
 * returns the rows in a table named "ismanuallypatched". The table name is built from the
 * department's numeric code, so code 7 reads pxc_metadata_custom_7.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Db.Department;


namespace MeldeTo.ProX.Common.Db.Patch {

    public class GetIsManuallyPatched : Query {

        private static readonly string _dataSource = DataSources.Configuration;
                
        #region Control Parameter

        public string DepartmentId {
            get { return (string)GetParameter("departmentid"); }
            set { SetParameter("departmentid", value); }
        }

		public string ClientId {
			get { return (string)GetParameter("clientid"); }
			set { SetParameter("clientid", value); }
		}

        #endregion

        public override System.Data.DataSet Execute(StorageTransaction transaction) {
            DataSet ds = null;
            StringBuilder sb = new System.Text.StringBuilder();

            try {
                int departmentCode = GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
                string tableName = "pxc_metadata_custom_" + departmentCode;

                ArrayList whereClauses = new ArrayList();

                // HasParameter is checked before ClientId is read. With no client id, or an empty
                // one, there is no WHERE clause and rows for every client are returned.
                if (HasParameter("clientid") && ClientId.Length > 0) {
						whereClauses.Add("clientid='" + DbUtil.Encode(ClientId) + "' ");
				}
					
                sb.Append("SELECT pxpatch FROM " + tableName + " ");

                if (whereClauses.Count > 0) {
                    sb.Append(Query.GetWhereClause(whereClauses));
                }

                ds = transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource, transaction, "ismanuallypatched");
            } 
			catch(Exception e) {
                // Any failure is rethrown as a plain Exception whose message holds the SQL built
                // so far, the cause's message and its stack trace. If the department code lookup
                // failed, the SQL part is empty.
                throw new System.Exception("Error retrieving Is Manually Patched : " + sb.ToString() + " , " + e.Message + " ; " + e.StackTrace);
            }

            return ds;
        }
    }
}
