/*
 * Runs one synchronization pass. The root renderer is measured first and the Root group after it,
 * each with infinite limits, and then Root's size limits are pushed into its elements. The Root
 * group is measured only when the renderer measurement returns true. Root must be set before Reset
 * or Synchronize is called, or those calls throw NullReferenceException.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal class Synchronizer
	{
		public SynchronizedGroup Root;

		public Synchronizer()
		{
			Initialize( null );
		}

		public Synchronizer( SynchronizedGroup root )
		{
			Initialize( root );
		}

		private void Initialize( SynchronizedGroup root )
		{
			Root = root;
		}

		public void Reset()
		{
			Root.Reset();
		}

		public bool Synchronize( PageRenderer pageRenderer, ILayoutableRenderer rootRenderer, Environment environment )
		{
			bool returnVal = true;

			ILayoutable target = rootRenderer;
			Layouter layouter = target.Area.Layouter;

            SizeD sl;
			// The measured size in sl is not used; only the success flag decides whether the group
			// step runs.
			returnVal = layouter.AskMinMax( environment, target, Limits.InfiniteSize, out sl );
			
			if( returnVal == true )
			{
				target = Root;
				layouter = target.Area.Layouter;
				returnVal = layouter.AskMinMax( environment, target, Limits.InfiniteSize, out sl );

				Root.SetElementSizeLimits();
			}

			return returnVal;
		}
	}
}
