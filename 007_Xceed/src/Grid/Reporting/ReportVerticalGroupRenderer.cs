/*
 * Draws a ReportVerticalGroup and passes keep-together failures on to the static
 * Report.OnKeepTogetherFailed.
 */
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	internal class ReportVerticalGroupRenderer : GroupRenderer
	{
		public ReportVerticalGroup ReportVerticalGroup
		{
			get
			{
				return ( ReportVerticalGroup ) this.Element;
			}
		}

		public ReportVerticalGroupRenderer( ReportVerticalGroup ReportVerticalGroup ): base( ReportVerticalGroup )
		{
			 
		}

		protected override void OnKeepTogetherFailed( Xceed.Reporting.Paper.GroupAreaResults sender, Xceed.Reporting.Paper.KeepTogetherEventArgs eventArgs )
		{
			base.OnKeepTogetherFailed( sender, eventArgs );
			// This runs after the base handler and receives the same sender and arguments
			// unchanged.
			Report.OnKeepTogetherFailed( sender, eventArgs ); 
		}
	}
}
