using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Deletes response policies of a customer.
	/// </summary>
	public class RemoveResponsePolicyForCustomer : CustomerResponsePolicy
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			return Remove(transaction);
		}
	}
}
