/*
 * Holds one flow's descriptive strings and a keyed configuration table as plain get/set state,
 * with no checks or logic.
 */
using System.Collections;

namespace MeldeTo.ProX.ProXiViewer.AppFlow
{
    public class AppFlowData
    {
        #region Data
        /// <summary>
        /// Every string field starts as null until assigned, so readers must handle null.
        /// </summary>
        private string _name = null;
        private string _label = null;
        private string _varID = null;
        private string _customerID = null;
        private string _flowStart = null;
        private string _flowEnd = null;
        /// <summary>
        /// Starts as an empty table, so Config can be filled without a null check unless a caller
        /// replaces it.
        /// </summary>
        private Hashtable _cfg = new Hashtable();
        #endregion

        #region Public Properties

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }
        public string VarID
        {
            get { return _varID; }
            set { _varID = value; }
        }
        public string CustomerID
        {
            get { return _customerID; }
            set { _customerID = value; }
        }
        public string FlowStart
        {
            get { return _flowStart; }
            set { _flowStart = value; }
        }
        public string FlowEnd
        {
            get { return _flowEnd; }
            set { _flowEnd = value; }
        }
        public Hashtable Config
        {
            get { return _cfg; }
            // Stores the caller's table itself, so changes made through either reference show in
            // both; null is accepted.
            set { _cfg = value; }
        }
        #endregion
    }
}
