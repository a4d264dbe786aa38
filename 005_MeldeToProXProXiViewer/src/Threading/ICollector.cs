namespace MeldeTo.ProX.ProXiViewer.Threading
{
	/// <summary>
	/// A view that polls its data on a thread of its own: StartCollecting starts the thread (a
	/// ThreadRunner calling CollectData), CollectData loops until StopCollecting ends it.
	/// </summary>
	public interface ICollector
	{
		void CollectData();
		void StartCollecting();
		void StopCollecting();
	}
}
