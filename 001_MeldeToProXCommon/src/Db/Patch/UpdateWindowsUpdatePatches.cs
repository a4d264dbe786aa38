/*
 * Sets one status on the Windows Update patch rows of a department's pxc_client_update_N table.
 * Client, customer and guid each add an equality condition only when not empty.
 */
using System.Collections;
using System.Data;

using MeldeTo.ProX.Common.Data;
using MeldeTo.ProX.Common.Db.Department;

namespace MeldeTo.ProX.Common.Db.Patch
{
	/// <summary>
	/// Sets the status of Windows Update patches in pxc_client_update_N. Client, customer and
	/// guid each narrow the change unless empty, as in GetWindowsUpdatePatches.
	/// </summary>
	public class UpdateWindowsUpdatePatches : Query
	{
		public string DepartmentId
		{
			get { return (string) GetParameter("departmentid"); }
			set { SetParameter("departmentid", value); }
		}

		public string CustomerId
		{
			// Unset filters read back as "", which the loop below treats as no condition.
			get { return (string) GetParameter("customer", ""); }
			set { SetParameter("customer", value); }
		}

		public string ClientId
		{
			get { return (string) GetParameter("clientid", ""); }
			set { SetParameter("clientid", value); }
		}

		public string Guid
		{
			get { return (string) GetParameter("guid", ""); }
			set { SetParameter("guid", value); }
		}

		public StatusType Status
		{
			get { return (StatusType) GetParameter("status"); }
			set { SetParameter("status", value); }
		}

		public override DataSet Execute(StorageTransaction transaction)
		{
			int deptCode = GetDepartmentCode.GetCode(DepartmentId, transaction);
			// A department code of -1 means there is no table, so nothing is updated.
			if (deptCode == -1) return null;

			Hashtable args = new Hashtable();
			ArrayList conditions = new ArrayList();
			// The parameter names are the column names.
			foreach (string column in new string[] { "clientid", "customer", "guid" })
			{
				// Reads the parameters by name rather than through the properties, which gives the
				// same values with "" as default.
				string value = (string) GetParameter(column, "");
				if (value.Length == 0) continue;
				conditions.Add(column + "=@" + column);
				args["@" + column] = value;
			}
			// The status is bound as its ToString() text.
			args["@status"] = Status.ToString();
			// The table name carries the department code and cannot be bound, so it is
			// concatenated.
			transaction.DataStorage.ExecuteQuery("UPDATE pxc_client_update_" + deptCode + " SET status=@status " + GetWhereClause(conditions),
				DataSources.Configuration, transaction, "windowsupdate", args);
			return null;
		}
	}
}
