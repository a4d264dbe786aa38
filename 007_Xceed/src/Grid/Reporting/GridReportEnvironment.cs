/*
 * Render environment that carries the Report being generated and an IsExport flag, which starts
 * false.
 */
using System;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
  internal class GridReportEnvironment : Xceed.Reporting.Paper.Render.Environment
  {
    public Report GridReport;
    public bool IsExport;

    public GridReportEnvironment(Report gridReport) : base()
    {
	GridReport = gridReport;
	IsExport = false;
    }
    	
  }
}
