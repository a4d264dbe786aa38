using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Reads the response policies of a customer.
	/// </summary>
	public class GetResponsePolicyForCustomer : CustomerResponsePolicy
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			return Get(transaction);
		}
	}
}
