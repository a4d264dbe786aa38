/*
 * Inserts one application flow and its parameters into the configuration data source, inside the
 * caller's transaction. The flow row goes into pxc_app_flow first. Then each entry of the flow's
 * Parameters becomes one pxc_app_flow_param row, linked by department id and flow name. Execute
 * returns null.
 */
using System;
using System.Data;
using System.Text;

using MeldeTo.Util;
using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db;

//
// query which inserts a flow and its params
//
namespace MeldeTo.ProX.Common.Db.Flow
{
	public class AddApplicationFlow : Query
	{		
        private static readonly string _dataSource = DataSources.Configuration;

        /// <summary>
        /// Must be set before Execute, since every inserted field and parameter is read from it.
        /// </summary>
        public ApplicationFlowData ApplicationFlowData
		{
			get { return( (ApplicationFlowData) GetParameter( "flow" ) ); }
			set { SetParameter( "flow", value ); }
		}

		public override DataSet Execute( StorageTransaction transaction )
		{
			StringBuilder query = new StringBuilder();

            // insert flow
            query.Append( "INSERT INTO pxc_app_flow (departmentid, name, xtype, startpoint, endpoint, customerid, label) VALUES (" );
            query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.DepartmentId ) ).Append( "', " );
            query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.Name ) ).Append( "', " );
            query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.Type ) ).Append( "', " );
            query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.StartPoint ) ).Append( "', " );
            query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.EndPoint ) ).Append( "', " );
            query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.CustomerId ) ).Append( "', " );
            query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.Label ) ).Append( "')" );

            transaction.DataStorage.ExecuteQuery( query.ToString(), _dataSource, transaction );

            // An empty Parameters collection inserts only the flow row. The parameter rows carry
            // no key other than department id and name, so that pair is the only link back to the
            // flow row.
            foreach( string paramName in ApplicationFlowData.Parameters.Keys ) 
            {
                query = new StringBuilder();

                query.Append( "INSERT INTO pxc_app_flow_param (departmentid, name, pname, pvalue) VALUES (" );
                query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.DepartmentId ) ).Append( "', " );
                query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.Name ) ).Append( "', " );
                query.Append( "'" ).Append( DbUtil.Encode( paramName ) ).Append( "', " );
                // Values are stored as their ToString text, so a null value throws
                // NullReferenceException partway through the inserts.
                query.Append( "'" ).Append( DbUtil.Encode( ApplicationFlowData.Parameters[ paramName ].ToString() ) ).Append( "')" );

                DataSet res = transaction.DataStorage.ExecuteQuery( query.ToString(), _dataSource, transaction );
            }
						
			return( null );
		}
	}
}
