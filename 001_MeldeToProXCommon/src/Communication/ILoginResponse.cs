namespace MeldeTo.ProX.Common.Communication
{
	/// <summary>
	/// A login reply other than success (redirect, nack, shutdown); a successful login returns null.
	/// </summary>
	public interface ILoginResponse
	{
	}
}
