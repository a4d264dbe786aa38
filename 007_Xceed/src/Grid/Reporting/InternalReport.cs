/*
 * Report that carries a PropertyManager, so its renderer, InternalReportRenderer via the
 * DefaultRenderer attribute, can reach shared state such as DataRowIndex.
 */
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	[DefaultRenderer(typeof(InternalReportRenderer))]
	internal class InternalReport : Xceed.Reporting.Paper.Report
	{
		private PropertyManager m_properties;

		public InternalReport(PropertyManager properties, Page page) : base(page)
		{
			this.m_properties = properties;
		}

		public PropertyManager Properties
		{
			get
			{
				return this.m_properties;
			}
		}
	}
}
