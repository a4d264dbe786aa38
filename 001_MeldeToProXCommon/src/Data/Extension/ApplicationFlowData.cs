/*
 * Holds one application flow record (department, name, type, start and end points, customer and
 * label) together with a table of named parameters. An instance is built either from explicit
 * values or from a row of the "application_flow" table. In the row case, its parameters come from
 * child rows reached through the "ApplicationFlowParam" relation. GetApplicationFlowData turns
 * each row of that table into one instance, keeping row order.
 */
using System;
using System.Data;
using System.Collections;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Data
{
    [Serializable]
    public sealed class ApplicationFlowData
    {
        private string _departmentId;
        private string _name;
        private string _type;
        private string _startPoint;
        private string _endPoint;
        private string _customerId;
        private string _label;
        /// <summary>
        /// Maps parameter name to value; when built from a DataRow, it is filled from the
        /// pname/pvalue columns of the child rows.
        /// </summary>
        private Hashtable _params;

        public string DepartmentId
        {
            get { return _departmentId; }
        }

        public string Name
        {
            get { return _name; }
        }

        public string Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public string StartPoint
        {
            get { return _startPoint; }
            set { _startPoint = value; }
        }

        public string EndPoint
        {
            get { return _endPoint; }
            set { _endPoint = value; }
        }

        public string CustomerId
        {
            get { return _customerId; }
            set { _customerId = value; }
        }

        public string Label
        {
            get { return _label; }
            set { _label = value; }
        }

        /// <summary>
        /// The setter stores the given table itself, whereas the eight-argument constructor stores
        /// a copy.
        /// </summary>
        public Hashtable Parameters
        {
            get { return _params; }
            set { _params = value; }
        }

        /// <summary>
        /// Starts the instance with an empty parameter table.
        /// </summary>
        public ApplicationFlowData(string departmentId, string name, string type,
            string startPoint, string endPoint, string customerId, string label)
            : this(departmentId, name, type, startPoint, endPoint, customerId, label, new Hashtable())
        {
        }

        public ApplicationFlowData(string departmentId, string name, string type,
            string startPoint, string endPoint, string customerId, string label, Hashtable param)
        {
            _departmentId = departmentId;
            _name = name;
            _type = type;
            _startPoint = startPoint;
            _endPoint = endPoint;
            _customerId = customerId;
            _label = label;
            // Copies the caller's table, so later additions to or removals from it do not reach
            // this instance; the keys and values themselves are shared.
            _params = new Hashtable(param);
        }

        public ApplicationFlowData(DataRow flow)
        {
            _departmentId = DbUtil.Parse(flow["departmentid"]);
            _name = DbUtil.Parse(flow["name"]);
            _type = DbUtil.Parse(flow["xtype"]);
            _startPoint = DbUtil.Parse(flow["startpoint"]);
            _endPoint = DbUtil.Parse(flow["endpoint"]);
            _label = DbUtil.Parse(flow["label"]);
            _customerId = DbUtil.Parse(flow["customerid"]);

            _params = new Hashtable();
            DataRow paramRow;
            String k, v;
            // GetChildRows follows the relation named "ApplicationFlowParam", so the row's DataSet
            // must define that relation.
            DataRow[] paramRows = flow.GetChildRows("ApplicationFlowParam");
            for (int i = 0; i < paramRows.Length; i++)
            {
                paramRow = paramRows[i];
                k = DbUtil.Parse(paramRow["pname"]);
                v = DbUtil.Parse(paramRow["pvalue"]);
                // Hashtable.Add throws ArgumentException on a repeated key, so two child rows with
                // the same pname abort construction.
                _params.Add(k, v);
            }
        }

        public static ApplicationFlowData[] GetApplicationFlowData(DataSet data)
        {
            // The array is sized to the row count, so a table with no rows yields an empty array.
            ApplicationFlowData[] descs =
                new ApplicationFlowData[data.Tables["application_flow"].Rows.Count];

            for (int i = 0; i < descs.Length; i++)
            {
                descs[i] = new ApplicationFlowData(
                    data.Tables["application_flow"].Rows[i]
                    );
            }

            return descs;
        }
    }
}
