using System.Drawing.Printing;
using Xceed.Reporting.Paper.Render;

namespace Xceed.Reporting.Paper.Print
{
	/// <summary>
	/// Prints a Paper report through System.Drawing.Printing: the report renderer is set up when
	/// printing begins, each PrintPage prepares, lays out and renders one sheet, and HasMorePages
	/// tells whether the report has content left. When the total number of pages is asked for, the
	/// report is first run through without output to count them.
	/// </summary>
	internal class ReportPrintDocument : PrintDocument
	{
		protected Report ReportInternal;
		protected Environment EnvironmentInternal;
		protected ReportRenderer RendererInternal;
		private bool m_pagesCounted;

		public ReportPrintDocument( Report report, Environment environment )
		{
			this.ReportInternal = report;
			this.EnvironmentInternal = environment;
		}

		public Report Report
		{
			get
			{
				return this.ReportInternal;
			}
			set
			{
				this.ReportInternal = value;
			}
		}

		public Environment Environment
		{
			get
			{
				return this.EnvironmentInternal;
			}
			set
			{
				this.EnvironmentInternal = value;
			}
		}

		protected override void OnBeginPrint( PrintEventArgs e )
		{
			base.OnBeginPrint( e );

			if( e.Cancel )
				return;

			if( this.EnvironmentInternal == null )
				this.EnvironmentInternal = new Environment();

			this.EnvironmentInternal.Cancel = false;
			this.EnvironmentInternal.Reset();
			this.RendererInternal = this.EnvironmentInternal.RendererFactory.CreateReportRenderer( this.ReportInternal );
			m_pagesCounted = false;

			// A report without pages prints nothing.
			if( this.RendererInternal == null || !this.StartRender() )
				e.Cancel = true;
		}

		/// <summary>
		/// The current page may set its own paper, margins, orientation and colour.
		/// </summary>
		protected override void OnQueryPageSettings( QueryPageSettingsEventArgs e )
		{
			base.OnQueryPageSettings( e );

			Page page = ( this.RendererInternal != null ) ? this.RendererInternal.CurrentPage : null;
			if( page == null )
				return;

			if( page.PaperSize != null )
				e.PageSettings.PaperSize = page.PaperSize;

			if( page.PaperMargins != null )
				e.PageSettings.Margins = page.PaperMargins;

			if( page.PaperSource != null )
				e.PageSettings.PaperSource = page.PaperSource;

			if( !page.IsLandscapeAuto() )
				e.PageSettings.Landscape = page.Landscape;

			if( !page.IsUseColorAuto() )
				e.PageSettings.Color = page.UseColor;
		}

		protected override void OnPrintPage( PrintPageEventArgs e )
		{
			base.OnPrintPage( e );

			Environment environment = this.EnvironmentInternal;
			environment.Graphics = e.Graphics;
			environment.MeasurementGraphics = e.Graphics;
			environment.MarginBounds = e.MarginBounds;

			if( !m_pagesCounted )
			{
				m_pagesCounted = true;

				if( this.ReportInternal.CalculateTotalNumberOfPages )
					this.CountPages();
			}

			environment.PageNumber++;

			bool inconclusive = false;

			if( !environment.Cancel && Engine.PrepareRender( environment, this.RendererInternal ) )
				this.PrintPageCore( e );

			e.HasMorePages = Engine.EndRender( environment, this.RendererInternal, ref inconclusive ) && !environment.Cancel;

			if( environment.Cancel )
				e.Cancel = true;
		}

		/// <summary>
		/// Renders the prepared sheet on the page's graphics.
		/// </summary>
		protected virtual void PrintPageCore( PrintPageEventArgs e )
		{
			while( Engine.Render( this.EnvironmentInternal, this.RendererInternal ) )
			{
			}
		}

		protected override void OnEndPrint( PrintEventArgs e )
		{
			if( this.RendererInternal != null )
			{
				Engine.CleanupRender( this.EnvironmentInternal, this.RendererInternal );
				this.RendererInternal = null;
			}

			base.OnEndPrint( e );
		}

		private bool StartRender()
		{
			bool retVal = Engine.SetupRender( this.EnvironmentInternal, this.RendererInternal );

			if( retVal )
				Engine.ResetRender( this.EnvironmentInternal, this.RendererInternal );

			return retVal;
		}

		/// <summary>
		/// Lays the whole report out, sheet by sheet, exporting to nothing; then starts it over so
		/// that printing begins again at the first page, now knowing the total.
		/// </summary>
		private void CountPages()
		{
			Environment environment = this.EnvironmentInternal;
			NullExporter exporter = new NullExporter();
			int pageCount = 0;
			bool morePages = true;

			while( morePages && !environment.Cancel )
			{
				environment.PageNumber = ++pageCount;

				bool inconclusive = false;

				if( Engine.PrepareRender( environment, this.RendererInternal ) )
				{
					while( Engine.Export( exporter, environment, this.RendererInternal ) )
					{
					}
				}

				morePages = Engine.EndRender( environment, this.RendererInternal, ref inconclusive );
			}

			Engine.CleanupRender( environment, this.RendererInternal );
			environment.Reset();

			if( this.StartRender() )
				this.RendererInternal.TotalNumberOfPages = pageCount;
		}
	}
}
