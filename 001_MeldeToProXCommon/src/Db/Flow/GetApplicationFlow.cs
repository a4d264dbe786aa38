/*
 * Loads application flows and their parameters from the configuration data source, filtering both
 * tables by department id and name when those parameters are set.
 */
using System.Text;
using System.Data;
using System.Collections;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Flow
{
	public class GetApplicationFlow : Query
	{
		private static readonly string _dataSource = DataSources.Configuration;
	
		public string DepartmentId
		{
			get{ return (string)GetParameter("departmentid");}
			set{ SetParameter("departmentid", value);}
		}
		
		public string Name
		{
			get{ return (string)GetParameter("name");}
			set{ SetParameter("name", value);}
		}
		
		public override DataSet Execute(StorageTransaction transaction)
		{
			// Only parameters actually set become conditions, so omitting both reads every flow.
			ArrayList whereClauses = new ArrayList();
	
			if( HasParameter("departmentid") )
			{
				whereClauses.Add( "departmentid='" + DbUtil.Encode( DepartmentId ) + "'");
			}
			if( HasParameter("name") )
			{
				whereClauses.Add( "name='" + DbUtil.Encode( Name ) + "'");
			}
			
			StringBuilder sb = new StringBuilder();
			sb.Append("SELECT * FROM pxc_app_flow ");
			sb.Append( GetWhereClause( whereClauses ) );
			// The result table is named application_flow so the relation below can find it.
			DataSet ds = transaction.DataStorage.ExecuteQuery( sb.ToString(), _dataSource, transaction, "application_flow");
		
			sb = new StringBuilder();
			sb.Append("SELECT * FROM pxc_app_flow_param ");
			if(whereClauses.Count > 0)
			{
				// The parameter query reuses the same clauses, so it returns parameters only for
				// the selected department and name.
				sb.Append( GetWhereClause( whereClauses) );
			}
			ds.Merge( transaction.DataStorage.ExecuteQuery( sb.ToString(), _dataSource, transaction, "application_flow_param") );
			
			// Links each flow to its parameters on the department id and name pair; false skips
			// creating constraints, so parameter rows without a matching flow row are allowed in
			// the set.
			ds.Relations.Add(
				"ApplicationFlowParam",
				new DataColumn[]{
					ds.Tables["application_flow"].Columns["departmentid"],
					ds.Tables["application_flow"].Columns["name"]},
				new DataColumn[]{
					ds.Tables["application_flow_param"].Columns["departmentid"],
					ds.Tables["application_flow_param"].Columns["name"]},
				false);
			return ds;
		}
	}
}
