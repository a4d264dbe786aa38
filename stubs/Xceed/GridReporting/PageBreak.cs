// Stand-in for the page-break setting of the Xceed.Grid library's row and group report styles
// (Xceed.Grid.Reporting namespace, inside the grid library); written from its callers in 007.
namespace Xceed.Grid.Reporting
{
	public enum PageBreak
	{
		None,
		Before,
		After,
		BeforeAndAfter,
		BeforeRow,
		AfterRow,
		BeforeAndAfterRow
	}
}
