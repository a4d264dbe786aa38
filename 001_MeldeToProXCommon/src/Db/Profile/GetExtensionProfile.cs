/*
 * Reads extension profiles and their parameter rows from a per-department table pair,
 * pxp_ext_profile_N and pxp_ext_profile_param_N. N is the code GetDepartmentCode returns for
 * DepartmentId. Execute runs ExecuteSingle once, or once per client when ClientIds is set, merging
 * the results. The result holds "profile" and "profile_param" tables joined by a ProfileParam
 * relation on profileid.
 */
using System.Collections;
using System.Data;
using System.Text;

using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.Util;

namespace MeldeTo.ProX.Common.Db.Profile
{
	public class GetExtensionProfile : Query
	{
		private readonly string _dataSource = DataSources.Profile;

		public GetExtensionProfile()
		{
		}

		/// <summary>
		/// 尋找 departmentid
		/// </summary>
		public string DepartmentId
		{// {{{
			get
			{
				return (string)GetParameter("departmentid");
			}
			set
			{
				SetParameter("departmentid", value);
			}
		}// }}}
		
		/// <summary>
		/// 尋找 extid
		/// </summary>
		public string ExtensionId // ExtId
		{// {{{
			get
			{
				return (string)GetParameter("extid");
			}
			set
			{
				SetParameter("extid", value);
			}
		}// }}}

		/// <summary>
		/// 尋找 clientid
		/// </summary>
		public string ClientId
		{// {{{
			get
			{
				return (string)GetParameter("clientid");
			}
			set
			{
				SetParameter("clientid", value);
			}
		}// }}}
		/// <summary>
		/// 多个ClientId，用于sortbyalarm
		/// </summary>
		public string[] ClientIds
		{// {{{
			get
			{
				return (string[])GetParameter("clientids");
			}
			set
			{
				SetParameter("clientids", value);
			}
		}// }}}

		/// <summary>
		/// 尋找 profileid
		/// </summary>
		public int ProfileId
		{// {{{
			get
			{
				return (int)GetParameter("profileid");
			}
			set
			{
				SetParameter("profileid", value);
			}
		}// }}}

		/// <summary>
		/// 執行 GetExtensionProfile 指令
		/// </summary>
		public override DataSet Execute(StorageTransaction transaction)
		{// {{{
			int departmentCode = GetDepartmentCode.GetCode(
					DepartmentId, transaction.DataStorage);

			DataSet ds = new DataSet();

			// Get profile for all ClientIds, only enable if lookupalarm
			if (HasParameter("clientids"))
			{
				// An empty ClientIds list returns a DataSet with no tables at once, before the
				// relation step that needs both tables.
				if (ClientIds.Length == 0)
					return ds;
				// Each pass writes the current id into the ClientId parameter so ExecuteSingle
				// filters on it; after the loop, ClientId holds the last id of the list.
				foreach (string tmpClientId in ClientIds)
				{
					ClientId = tmpClientId;
					ds.Merge(ExecuteSingle(departmentCode, transaction));
				}
			}
			else
			{
				ds = ExecuteSingle(departmentCode, transaction);
			}

			DataColumn DataColumn1 = ds.Tables["profile"].Columns["profileid"];
			DataColumn DataColumn2 = ds.Tables["profile_param"].Columns["profileid"];
			// Passing false creates the relation without constraints, so parameter rows need no
			// unique matching parent.
			DataRelation HeaderDetail = new DataRelation("ProfileParam",
					DataColumn1, DataColumn2, false);

			ds.Relations.Add(HeaderDetail);
			return ds;
		}// }}}

		private DataSet ExecuteSingle(int table, StorageTransaction transaction)
		{
			ArrayList args = new ArrayList();

			if (HasParameter("profileid"))
			{
				args.Add("(profileid=" + ProfileId + ")");
			}
			if (HasParameter("extid"))
			{
				args.Add("(extid='" + DbUtil.Encode(ExtensionId) + "')");
			}
			if (HasParameter("clientid"))
			{
				args.Add("(clientid='" + DbUtil.Encode(ClientId) + "')");
			}


			StringBuilder sb = new StringBuilder();
			// The department code picks the table suffix, e.g. code 3 reads pxp_ext_profile_3 and
			// pxp_ext_profile_param_3.
			sb.Append("SELECT * FROM pxp_ext_profile_").Append(table).Append(" ");
			sb.Append(GetWhereClause(args));

			DataSet ds = transaction.DataStorage.ExecuteQuery(
					sb.ToString(), _dataSource, transaction, "profile");

			sb = new StringBuilder();
			sb.Append("SELECT * FROM pxp_ext_profile_param_").Append(table).Append(" ");
			// Parameter rows are limited by a subquery that reuses the same filters, keeping them
			// in step with the selected profile rows.
			sb.Append("WHERE profileid IN (");
			sb.Append("SELECT profileid FROM pxp_ext_profile_").Append(table).Append(" ");
			sb.Append(GetWhereClause(args)).Append(") ");

			ds.Merge(transaction.DataStorage.ExecuteQuery(sb.ToString(), _dataSource,
					transaction, "profile_param"));

			return ds;
		}
	}

}
