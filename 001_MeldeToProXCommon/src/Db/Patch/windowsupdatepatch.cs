/*
 * Queries the per-department Windows Update table, whose name is built from the numeric code that
 * GetDepartmentCode returns. GetWindowsUpdatePatches returns raw rows, filtered by whichever of
 * client, customer, status, required flag and guid are set. The summary subclass keeps only the
 * client and customer filters. It returns one row per distinct patch, with per-status counts and
 * failure totals from correlated subqueries. Both classes rethrow any failure as an Exception
 * whose message includes the SQL text.
 */
using System;
using System.Data;
using System.Collections;
using System.Runtime.InteropServices;
using System.Text;
using MeldeTo.Util;
using MeldeTo.ProX.Common.Db.Department;
using MeldeTo.ProX.Common.Data;
namespace MeldeTo.ProX.Common.Db.Patch {
  public class GetWindowsUpdatePatches : Query {
    static private readonly string _dataSource = DataSources.Configuration;

    public string DepartmentId {
      get {
        return (string)GetParameter("departmentid");
      }
      set {
        SetParameter("departmentid", value);
      }
    }

    public string ClientId {
      get {
        return (string)GetParameter("clientid");
      }
      set {
        SetParameter("clientid", value);
      }
    }

    public string CustomerId {
      get {
        return (string)GetParameter("customerid");
      }
      set {
        SetParameter("customerid", value);
      }
    }

    public string Guid {
      get {
        return (string)GetParameter("Guid");
      }
      set {
        SetParameter("Guid", value);
      }
    }
    /// <summary>
    /// When status was never set this reads as NotReviewed, so by default the query returns only
    /// rows with an empty status. Set NotSpecified to get every status.
    /// </summary>
    public MeldeTo.ProX.Common.Data.StatusType Status {
      get {
        return (HasParameter("status") ? (MeldeTo.ProX.Common.Data.StatusType)GetParameter("status") : MeldeTo.ProX.Common.Data.StatusType.NotReviewed);
      }
      set {
        SetParameter("status", value);
      }
    }
    public bool GetRequired {
      get {
        return (bool)GetParameter("getrequired");
      }
      set {
        SetParameter("getrequired", value);
      }
    }

    public override DataSet Execute(StorageTransaction transaction) {

      DataSet patches = null;

      // build read query
      StringBuilder query = new StringBuilder();
      try {
        // Each department has its own table: a code of 7 gives pxc_client_update_7.
        int deptcode = MeldeTo.ProX.Common.Db.Department.GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
        string patchTableName = "pxc_client_update_" + deptcode;

        ArrayList queryatts = new ArrayList();
        // An empty client or customer id is treated the same as an unset one and adds no
        // condition.
        if (HasParameter("clientid") && ClientId.Length > 0)
          queryatts.Add("clientid='" + DbUtil.Encode(ClientId) + "' ");
        if (HasParameter("customerid") && CustomerId.Length > 0)
          queryatts.Add("customer='" + DbUtil.Encode(CustomerId) + "' ");
        // Only NotSpecified skips the status filter; the status is matched by its enum name,
        // except NotReviewed, which is stored as an empty status.
        if (Status != MeldeTo.ProX.Common.Data.StatusType.NotSpecified)
          queryatts.Add("status='" + (Status == MeldeTo.ProX.Common.Data.StatusType.NotReviewed ? "" : DbUtil.Encode("" + Status)) + "' ");
        // False or unset adds no condition; it does not select rows with required=0.
        if (HasParameter("getrequired") && GetRequired == true)
          queryatts.Add("required=1 ");
        if (HasParameter("Guid") && Guid.Length > 0)
          queryatts.Add("guid='" + DbUtil.Encode(Guid) + "' ");

        query.Append("SELECT * FROM " + patchTableName + " ");

        // Because of the Status default, the list is empty only when Status is NotSpecified and no
        // other filter applies.
        if (queryatts.Count > 0) {
          query.Append(Query.GetWhereClause(queryatts));
        }

        patches = transaction.DataStorage.ExecuteQuery(query.ToString(), _dataSource, transaction, "windowsupdate");
      }
      catch (Exception exc) {
        // The SQL text may be empty or partial if the department code lookup threw before the
        // query was built.
        throw new Exception("Error retrieving Windows Update Patches : " + query.ToString() + " , " + exc.Message + " ; " + exc.StackTrace);
      }

      return patches;
    }
  }

  /// <summary>
  /// Status, GetRequired and Guid are inherited but ignored here; only client and customer filter
  /// the outer rows.
  /// </summary>
  public class GetWindowsUpdatePatchesSummary : GetWindowsUpdatePatches {
    static private readonly string _dataSource = DataSources.Configuration;

    public override DataSet Execute(StorageTransaction transaction) {
      DataSet patches = null;

      // build read query
      StringBuilder query = new StringBuilder();
      try {
        int deptcode = MeldeTo.ProX.Common.Db.Department.GetDepartmentCode.GetCode(DepartmentId, transaction.DataStorage);
        string patchTableName = "pxc_client_update_" + deptcode;

        ArrayList queryatts = new ArrayList();
        if (HasParameter("clientid") && ClientId.Length > 0)
          queryatts.Add("clientid='" + DbUtil.Encode(ClientId) + "' ");
        if (HasParameter("customerid") && CustomerId.Length > 0)
          queryatts.Add("customer='" + DbUtil.Encode(CustomerId) + "' ");


        // DISTINCT over the patch columns collapses the per-client rows into one row per patch.
        query.Append("select distinct guid, title , required, reboot, exclusive, severity, category, ");
        // The subqueries are not restricted by the client or customer filter, so their counts
        // cover every row for that guid in the department table. The empty status counts as
        // NotReviewed, matching how the base query stores that state.
        query.Append("(select count(*) from " + patchTableName + " a where status = 'Approved' and a.guid = e.guid) as ApprovedCount, ");
        query.Append("( select count(*) from " + patchTableName + " b where status = '' and b.guid = e.guid) as NotReviewedCount, ");
        query.Append("( select count(*) from " + patchTableName + " c where status = 'Ignored' and c.guid = e.guid) as IgnoredCount, ");
        query.Append("( select count(*) from " + patchTableName + " d where status = 'Declined' and d.guid = e.guid) as DeclinedCount, ");
        // FailureCount sums failures over all clients. FailureComputerCount counts the clients
        // with at least one failure.
        query.Append("( select sum(failures) from " + patchTableName + " f where f.guid = e.guid) as FailureCount, ");
        query.Append("( select count(clientid) from " + patchTableName + " g where g.guid = e.guid and failures > 0) as FailureComputerCount ");
        query.Append("from " + patchTableName + " e ");

        if (queryatts.Count > 0) {
          query.Append(Query.GetWhereClause(queryatts));
        }

        patches = transaction.DataStorage.ExecuteQuery(query.ToString(), _dataSource, transaction, "windowsupdatesummary");
      }
      catch (Exception exc) {
        throw new Exception("Error retrieving Windows Update Patches : " + query.ToString() + " , " + exc.Message);

      }
      return patches;
    }
  }

}
