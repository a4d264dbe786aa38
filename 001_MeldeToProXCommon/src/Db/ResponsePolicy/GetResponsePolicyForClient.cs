using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Reads the response policies of a client.
	/// </summary>
	public class GetResponsePolicyForClient : ClientResponsePolicy
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			return Get(transaction);
		}
	}
}
