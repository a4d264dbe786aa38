using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Adds the response policy of a subsystem for one client.
	/// </summary>
	public class AddResponsePolicyForClient : ClientResponsePolicy
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			return Add(transaction);
		}
	}
}
