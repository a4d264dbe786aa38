using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Adds the department-wide response policy of a subsystem (pxc_response_policy); the
	/// department-level Get, Update and Remove classes read and change it.
	/// </summary>
	public class AddResponsePolicy : ScopedResponsePolicy
	{
		protected override string Table { get { return "pxc_response_policy"; } }

		protected override string ScopeColumn { get { return null; } }

		public override DataSet Execute(StorageTransaction transaction)
		{
			return Add(transaction);
		}
	}
}
