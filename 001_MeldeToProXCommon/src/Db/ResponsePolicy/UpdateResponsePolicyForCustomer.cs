using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Changes the action of a customer's response policy.
	/// </summary>
	public class UpdateResponsePolicyForCustomer : CustomerResponsePolicy
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			return Update(transaction);
		}
	}
}
