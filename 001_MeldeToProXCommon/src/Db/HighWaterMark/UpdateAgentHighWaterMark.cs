using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.Data;

namespace MeldeTo.ProX.Common.Db.HighWaterMark {

    /// <summary>
    /// Summary description for UpdateHighWaterMark.
    /// </summary>
    public class UpdateAgentHighWaterMark : Query {

        private static readonly string _dataSource = DataSources.Configuration;

        #region Query Parameters
        
        public string DepartmentId 
        {
            get { return (string)GetParameter("departmentid"); }
            set { SetParameter("departmentid", value); }
        }
        
        #endregion
        
        /// <summary>
        /// Called to execute the query
        /// </summary>
        public override System.Data.DataSet Execute(StorageTransaction transaction) {

            //Get the usage data for the current value.
            System.DateTime currentTimeStamp = UsageData.GetTimeStamp(System.DateTime.Today);
            // Both usage records are for today's time stamp. The ordinary one and the NFR one are
            // read separately so they can be adjusted together.
            UsageData currentData = GetHighWaterMark.GetUsage(DepartmentId, currentTimeStamp, transaction);
            UsageData nfrData = GetNfrHighWaterMark.GetUsage(DepartmentId, currentTimeStamp, transaction);

            //Need to get the largest combination of these two values.
            UpdateHighWaterMark.UpdateAgentCount(currentData, nfrData, transaction);

            //Put it back.
            PutHighWaterMark put = new PutHighWaterMark();
            put.UsageData = currentData;
            // Both records are written back, because UpdateAgentCount may change either one. Both
            // writes run in the same transaction as the reads.
            transaction.DataStorage.ExecuteQuery(put, transaction);

            PutNfrHighWaterMark nfrPut = new PutNfrHighWaterMark();
            nfrPut.UsageData = nfrData;
            transaction.DataStorage.ExecuteQuery(nfrPut, transaction);

            return null;
        }
    }
}
