/*
 * Sets DataRowIndex back to 0 before the base setup, so every render pass starts from the first
 * data row.
 */
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	internal class InternalReportRenderer : ReportRenderer
	{
		public InternalReportRenderer(InternalReport internalReport) : base(internalReport)
		{
		}

		public override bool SetupRender(Environment environment)
		{
			((InternalReport)base.Report).Properties.DataRowIndex = 0;
			return base.SetupRender(environment);
		}
	}
}
