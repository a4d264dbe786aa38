/*
 * A vertical group for grid reports whose only role is to bind itself to
 * ReportVerticalGroupRenderer through the DefaultRenderer attribute.
 */
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	[DefaultRenderer( typeof( ReportVerticalGroupRenderer ) )]
	internal class ReportVerticalGroup : VerticalGroup
	{
		#region Constructor

		public ReportVerticalGroup() : base()
		{
			 
		}
		#endregion Constructor
	}
}
