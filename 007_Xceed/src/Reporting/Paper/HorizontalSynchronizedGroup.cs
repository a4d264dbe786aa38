/*
 * A synchronized group preset to horizontal mode, laid out by the vertical layouter.
 */
namespace Xceed.Reporting.Paper
{
	internal class HorizontalSynchronizedGroup : SynchronizedGroup
	{
		public HorizontalSynchronizedGroup() : base( true )
		{
		}
	}
}
