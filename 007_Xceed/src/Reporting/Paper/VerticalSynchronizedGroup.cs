/*
 * A synchronized group preset to vertical mode, laid out by the horizontal layouter.
 */
namespace Xceed.Reporting.Paper
{
	internal class VerticalSynchronizedGroup : SynchronizedGroup
	{
		public VerticalSynchronizedGroup() : base( false )
		{
		}
	}
}
