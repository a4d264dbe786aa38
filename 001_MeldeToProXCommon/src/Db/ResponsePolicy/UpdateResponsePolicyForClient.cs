using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Changes the action of a client's response policy.
	/// </summary>
	public class UpdateResponsePolicyForClient : ClientResponsePolicy
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			return Update(transaction);
		}
	}
}
