using System.Data;

namespace MeldeTo.ProX.Common.Db.Holiday {

    /// <summary>
    /// Summary description for Holiday.
    /// </summary>
    public class GetHoliday : Query {

        /// <summary>
        /// Holidays are read from the configuration data source.
        /// </summary>
        private static readonly string _dataSource = DataSources.Configuration;

        #region Query Overrides
        /// <summary>
        /// Called to execute the query
        /// </summary>
        public override System.Data.DataSet Execute(StorageTransaction transaction) {
            // Returns every row of the holiday table under the table name "holiday". There is no
            // filter by department.
            return transaction.DataStorage.ExecuteQuery("SELECT * FROM pxc_holidays", _dataSource, transaction, "holiday");
        
        }
        #endregion
    
    }
}
