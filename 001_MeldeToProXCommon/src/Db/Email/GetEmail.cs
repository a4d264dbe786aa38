/*
 * Selects rows from pxc_email, optionally narrowed to one email id and to rows created on or
 * before an end date; both filters can apply together. The date filter depends on the value, not
 * on HasParameter. CreationEndDate reads back DbUtil.NOT_SET when it is unset, and that value
 * suppresses the clause.
 */
using System;
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Email
{
	public class GetEmail : Query
	{
		public int EmailId
		{
			get
			{
				return (int) GetParameter("emailid");
			}
			set
			{
				SetParameter("emailid", value);
			}
		}
	
		public DateTime CreationEndDate
		{
			get
			{
				return (DateTime) GetParameter("createdateend", DbUtil.NOT_SET);
			}
			set
			{
				SetParameter("createdateend", value);
			}
		}

		/// <summary>Executes this query and returns the results.</summary>
		public override DataSet Execute(StorageTransaction transaction)
		{
			ArrayList clauses = new ArrayList();
			
			if (HasParameter("emailid"))
			{
				clauses.Add("(emailid=" + EmailId + ")");
			}

			if (!CreationEndDate.Equals(DbUtil.NOT_SET))
			{
				clauses.Add("(createtime <= '" + DbUtil.Encode(CreationEndDate) + "')");
			}
			
			StringBuilder sql = new StringBuilder();
			sql.Append("SELECT * FROM pxc_email ");
			sql.Append(GetWhereClause(clauses));
			return transaction.DataStorage.ExecuteQuery(sql.ToString(), DataSources.Configuration, transaction);
		}
	}
}
