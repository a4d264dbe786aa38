namespace MeldeTo.ProX.ProXiViewer.Threading
{
	/// <summary>
	/// Create a ThreadRunner to set up a call to CollectData() on an ICollector object
	/// You can then use a ThreadStart delegate to begin collection.   
	/// </summary>
	internal class ThreadRunner
	{
		/// <summary>
		/// Create a Runner, attach us to the class we are going to run
		/// </summary>
		/// <param name="ic">ICollector object</param>
		public ThreadRunner(MeldeTo.ProX.ProXiViewer.Threading.ICollector ic)
		{
			// A null collector is accepted here but makes Execute throw.
			this.CollectorImpl = ic;
		}

		public MeldeTo.ProX.ProXiViewer.Threading.ICollector CollectorImpl
		{
			set{this.collectorImpl = value;}
			get{return this.collectorImpl;}
		}

		/// <summary>
		/// Takes no arguments and returns void, so it fits a ThreadStart delegate and runs
		/// CollectData on that thread.
		/// </summary>
		public void Execute()
		{
			CollectorImpl.CollectData();
		}
		private MeldeTo.ProX.ProXiViewer.Threading.ICollector collectorImpl;
	}

}
