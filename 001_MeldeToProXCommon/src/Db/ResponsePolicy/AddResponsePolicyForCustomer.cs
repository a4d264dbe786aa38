using System.Data;

namespace MeldeTo.ProX.Common.Db.ResponsePolicy
{
	/// <summary>
	/// Adds the response policy of a subsystem for one customer.
	/// </summary>
	public class AddResponsePolicyForCustomer : CustomerResponsePolicy
	{
		public override DataSet Execute(StorageTransaction transaction)
		{
			return Add(transaction);
		}
	}
}
