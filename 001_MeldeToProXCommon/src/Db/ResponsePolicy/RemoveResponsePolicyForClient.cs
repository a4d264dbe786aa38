using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Deletes response policies of a client.
	/// </summary>
	public class RemoveResponsePolicyForClient : ClientResponsePolicy
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			return Remove(transaction);
		}
	}
}
