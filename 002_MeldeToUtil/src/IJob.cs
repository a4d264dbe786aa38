namespace MeldeTo.Util
{
	/// <summary>
	/// A unit of work run by a ThreadPool worker.
	/// </summary>
	public interface IJob
	{
		void Execute();
		/// <summary>
		/// Called (on another thread) when the pool gave up on the job because it ran too long.
		/// </summary>
		void OnThreadPreempted();
		/// <summary>
		/// Asks a running job to finish early.
		/// </summary>
		void Stop();
	}
}
