using System;
using System.Data;
using System.Collections;
using System.Text;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Department
{
	/// <summary>
	/// Gets one or all departments from the database.
	/// </summary>
	public class GetDepartment : NolockQuery
	{
		private static readonly string _dataSource = DataSources.Configuration;

		/// <summary>
		/// The id of the department to retrieve.
		/// </summary>
		public string DepartmentId
		{
			set { SetParameter("departmentid", value); }
			get { return (string)GetParameter("departmentid"); }
		}

		/// <summary>
		/// Executes the query. If "departmentid" is not set, all departments are returned. If it is set
		/// then the results of the query contain only that single department.
		/// </summary>
		/// <param name="transaction">The transaction to use to execute the query.</param>
		/// <returns>The departments found.</returns>
		public override DataSet Execute(StorageTransaction transaction)
		{
			ArrayList predicates = new ArrayList();
			// Get a specific department if the departmentid parameter is set.
			if (HasParameter("departmentid"))
			{
				// The id is passed through DbUtil.Encode before being placed inside the quoted
				// literal, because it is concatenated into the SQL text rather than bound as a
				// parameter.
				predicates.Add("departmentid='" + DbUtil.Encode(DepartmentId) + "'");
			}
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT * FROM pxc_department ");
			// With no predicates the query reads every row of pxc_department, which GetDepartments
			// relies on by never setting DepartmentId.
			sql.Append(GetWhereClause(predicates));
			return transaction.DataStorage.ExecuteQuery(sql.ToString(), _dataSource, transaction, "department");
		}

		///	<summary>
		///	A convenience method to get all department ids from the db.
		///	</summary>
		///	<param name="db">The datastorage object to use to execute the query.</param>
		///	<returns>All departmentids from the database, in no particular order.</returns>
		public static string[] GetDepartments(IDataStorage db)
		{
			DataSet ds = db.ExecuteQuery(new GetDepartment());
			// Capacity is sized to the row count so the list does not grow while rows are copied.
			ArrayList arr = new ArrayList(ds.Tables[0].Rows.Count);
			foreach (DataRow dr in ds.Tables[0].Rows)
			    arr.Add(DbUtil.Parse(dr["departmentid"]));
			// An empty department table yields an empty array, not null.
			return (string[])arr.ToArray(typeof(string));
		}
	}
}
