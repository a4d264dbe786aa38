namespace Xceed.Reporting.Paper
{
	/// <summary>
	/// The group layoutable the renderers lay out their children with.
	/// </summary>
	internal class GenericReportingGroupLayoutable : GenericGroupLayoutable
	{
		public GenericReportingGroupLayoutable( GroupAreaResults groupAreaResults ) : base( groupAreaResults )
		{
		}
	}
}
