/*
 * Draws a ReportRow and reports each row's progress to the owning Report during layout, rendering
 * and export. Each pass casts its context to GridReportEnvironment. It then calls
 * ReportRowProgression with a phase status, the page number and the infinite-page flag. The
 * returned cancel flag is stored on the environment before the work is handed to GroupRenderer.
 */
using System;
using Xceed.Reporting.Paper;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Grid.Reporting
{
	internal class ReportRowRenderer : GroupRenderer
	{
		public ReportRow ReportRow
		{
			get
			{
				return ( ReportRow ) this.Element;
			}
		}

		/// <summary>
		/// The value is kept in the renderer's PropertyTable rather than a field. A missing key
		/// reads as true, so the border counts as empty until it is set to false.
		/// </summary>
		public bool IsTopBorderEmpty
		{
			get
			{
				return ( ! this.PropertyTable.Contains( IsTopBorderEmptyPropertyKey ) 
					|| ( this.PropertyTable[ IsTopBorderEmptyPropertyKey ] == PropertyManager.TrueValue ) );
			}
			set
			{
				this.PropertyTable[ IsTopBorderEmptyPropertyKey ] = ( value ? PropertyManager.TrueValue : PropertyManager.FalseValue ); 
			}
		}

		public bool IsBottomBorderEmpty
		{
			get
			{
				return ( ! this.PropertyTable.Contains( IsBottomBorderEmptyPropertyKey ) 
					|| ( this.PropertyTable[ IsBottomBorderEmptyPropertyKey ] == PropertyManager.TrueValue ) );
			}
			set
			{
				this.PropertyTable[ IsBottomBorderEmptyPropertyKey ] = ( value ? PropertyManager.TrueValue : PropertyManager.FalseValue ); 
			}
		}

		public ReportRowRenderer( ReportRow row ): base( row )
		{
		}

		#region Protected Methods

		/// <summary>
		/// Progress is reported before the base measurement runs. If cancellation was requested,
		/// minmax.Add is then called with double.MaxValue for both values.
		/// </summary>
		public override void GetMinMax( MinMax minmax, MinMax constraints, LayoutableCollection parentList, object context )
		{
			GridReportEnvironment environment = ( GridReportEnvironment ) context;
			Report report = environment.GridReport;
			environment.Cancel = report.ReportRowProgression( GenerateReportStatus.Preparing, environment.PageNumber, environment.IsCurrentPageInfinite() );

			base.GetMinMax( minmax, constraints, parentList, context );

			if( environment.Cancel )
				minmax.Add( double.MaxValue, double.MaxValue );
		}

		public override bool Render( Xceed.Reporting.Paper.Render.Environment environment )
		{
			GridReportEnvironment gridReportEnvironment = ( GridReportEnvironment ) environment;
			Report report = gridReportEnvironment.GridReport;
			// The status is Exporting when the environment is an export pass and Printing
			// otherwise.
			GenerateReportStatus status = ( gridReportEnvironment.IsExport ? GenerateReportStatus.Exporting : GenerateReportStatus.Printing );
			bool pageInfinite = gridReportEnvironment.IsCurrentPageInfinite();

			gridReportEnvironment.Cancel = report.ReportRowProgression( status, gridReportEnvironment.PageNumber, pageInfinite );

			return base.Render( environment );
		}

		public override bool Export( Exporter exporter, Xceed.Reporting.Paper.Render.Environment environment )
		{
			// Exports to a NullExporter skip progress reporting and leave Cancel unchanged, while
			// the base export still runs.
			if ( ! ( exporter is NullExporter ) )
			{
				GridReportEnvironment gridReportEnvironment = ( GridReportEnvironment ) environment;
				Report report = gridReportEnvironment.GridReport;
				gridReportEnvironment.Cancel = report.ReportRowProgression( GenerateReportStatus.Exporting, gridReportEnvironment.PageNumber, gridReportEnvironment.IsCurrentPageInfinite() );
			}
			return base.Export( exporter, environment );
		}

		#endregion Protected Methods

		#region PropertyManager constants

		/// <summary>
		/// These are plain object instances used only as PropertyTable keys, so lookups match by
		/// this exact reference.
		/// </summary>
		private static readonly object IsTopBorderEmptyPropertyKey = new object();
		private static readonly object IsBottomBorderEmptyPropertyKey = new object();

		#endregion //PropertyManager constants
	}
}
