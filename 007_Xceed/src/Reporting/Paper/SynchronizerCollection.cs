/*
 * A list of Synchronizers that ignores null on Add and Remove. Reset and Synchronize are passed on
 * to each member in insertion order.
 */
using System.Collections;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper
{
	internal class SynchronizerCollection : CollectionBase
	{
		public void Reset()
		{
			foreach( Synchronizer sync in List )
			{
				sync.Reset();
			}
		}

		public int Add( Synchronizer item )
		{
			int index = -1;

			if( item != null )
			{
				index = List.Add( item );
			}

			return index;
		}

		public void Remove( Synchronizer item )
		{
			if( item != null )
			{
				List.Remove( item );
			}
		}

		public void Synchronize( PageRenderer pageRenderer, ILayoutableRenderer rootRenderer, Environment environment )
		{
			foreach( Synchronizer sync in List )
			{
				sync.Synchronize( pageRenderer, rootRenderer, environment );
			}
		}
	}
}
