/*
 * Declares the delegate signature for report-generation progress handlers, taking a sender and
 * GenerateReportProgressionEventArgs.
 */
using Xceed.Grid;
using Xceed.Grid.Reporting;

namespace Xceed.Grid.Reporting
{
  public delegate void GenerateReportProgressionEventHandler( object sender, GenerateReportProgressionEventArgs e );
}
