using System;

namespace MeldeTo.ProX.Common
{
	/// <summary>
	/// Required interface to be implemented by Servers to create simple component (libraries/dll) based
	/// server functionallity
	/// </summary>
	public interface IServerComponent : IDisposable
	{
		/// <summary>
		/// Called once the component is created; cleanup belongs in Dispose, inherited from
		/// IDisposable.
		/// </summary>
		void Initialize();
	}
}
